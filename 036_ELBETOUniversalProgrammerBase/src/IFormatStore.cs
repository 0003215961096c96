using System;
using System.Collections.Generic;
using ELBETO.PACSFormat;
using System.Windows.Forms;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// IFormatStore defines the interface for any class that will manage the on-disk storage of formats that
    /// are used by various plugin classes. IFormatStore also defines the helper functions that a plugin
    /// relies on when reading or writing a format.
    /// </summary>
    public interface IFormatStore
    {
        // Directory where cdf files will be installed
        string FORMAT_FILE_DIR { get; }
        /// <summary>
        /// A second format directory alongside FORMAT_FILE_DIR. These are upper-case like constants
        /// but are interface properties, so each implementation supplies its own values.
        /// </summary>
        string FORMAT_FILE_DIR_ALT { get; }

        // File extension for Util2 CDF files
        string FORMAT_FILE_EXTENSION { get; }

        /// <summary>
        /// Creates a List containing FormatParameter objects that describe the fields in the specified format. The order
        /// of the objects in the list is the same as the order of fields in the format.
        /// </summary>
        List<FormatParameter> GetFormatFieldInfo(string formatName, out string errorMsg);

        /// <summary>
        /// Returns the contents of of the specified format file.
        /// </summary>
        byte[] GetEncryptedFormatBytes(string formatName);

        /// <summary>
        /// Returns the format
        /// </summary>
        CDFFileParser GetFormatInfo(string formatName, out string errorMsg);

        /// <summary>
        /// Generates the Format data for a specified format
        /// </summary>
        bool[] GenerateFormatData(Format format);

        /// <summary>
        /// Returns the byte string that should be loaded into the reader to program a prox card with
        /// the supplied format bits.
        /// </summary>
        /// <param name="formatName">Name of the pacs format used to create the resulting formatBits pattern.</param>
        /// <param name="formatBits">Format bits used to create the proximatry read/write string</param>
        /// <param name="errorMsg">Returns any error message that occurred while simulating DecodeIDataCPI</param>
        string GenerateProxPacsWriteByteString(string formatName, List<Boolean> formatBits, out string errorMsg);

        /// <summary>
        /// Parse the bit string and return a table with the format's fields and values.
        /// </summary>
        /// <param name="formatData">The bit array to be parsed using the supplied format</param>
        /// <param name="formatName">Format name.</param>
        /// <param name="errorMsg">Error message returned</param>
        IDictionary<string, ulong> ParseFormatDataBytes(byte[] formatData, string formatName, out string errorMsg);

		/// <summary>
		/// Launches an OpenFileDialog allowing the user to select a file to install, installs the file if
		/// the user clicks OK.
		/// </summary>
        /// <param name="parentForm">Form to be used as the parent when showing the file open dialog and result messageboxes</param>
		/// <returns>the format install status</returns>
        FormatInstallResult SelectAndInstallFormatFile(IWin32Window parentForm);

        /// <summary>
        /// Launches an OpenFileDialog allowing the user to select one or more files to install, installs the files if
        /// the user clicks OK.
        /// </summary>
        /// <param name="parentForm">Form to be used as the parent when showing the file open dialog and result messageboxes</param>
        /// <param name="installedFormatNames">array containing the names of the installed formats (in message friendly format)</param>
        /// <returns>the format install status</returns>
        FormatInstallResult SelectAndInstallFormatFile(IWin32Window parentForm, out string[] installedFormatNames);

		/// <summary>
		/// Install a specified CDF format file
		/// </summary>
		/// <param name="formatFilePath">The complete format file path+name to install</param>
        /// <param name="formatName">name of installed format (in message friendly form)</param>
		/// <returns>Format install status</returns>
		bool InstallFormatFile(string formatFilePath, out string formatName);

        /// <summary>
        /// Installs the supplied format data
        /// </summary>
        bool InstallFormat(byte[] formatFileBytes, string realitveWritePath);

        /// <summary>
        /// Remove a specified CDF format file.
        /// Returns true if the file is successfully deleted. Otherwise false.
        /// </summary>
        bool RemoveFormat(string formatName);

        /// <summary>
        /// Loads the available formats
        /// </summary>
        void LoadFormats();

        /// <summary>
        /// List of available formats
        /// </summary>
        List<string> AvailableFormats { get; }
		
    }
}
