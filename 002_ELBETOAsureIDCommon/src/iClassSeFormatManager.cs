/*
 * Keeps the list of PACS format names known to the iCLASS SE encoder and supplies their encrypted
 * bytes to the format parser. A format can live as a database record, as a .EFI file in
 * FORMAT_FILE_DIR, or as a .EFI file in FORMAT_FILE_DIR_ALT; lookups try these in that order.
 * LoadFormats merges all three sources into one name list without duplicates. Installing saves
 * file bytes as a database record and reloads the list, and removal deletes the record and one
 * matching file. The parsing methods fetch a format's bytes by name and hand them to FormatUtils.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ELBETO.PACSFormat;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;

namespace ELBETO.AsureID.Common
{
    public class iClassSeFormatManager : IFormatStore
    {
        /// <summary>
        /// Static, so every instance shares one list. Each constructor call, install and successful
        /// removal clears and refills it.
        /// </summary>
        private static List<string> _availableFormats = new List<string>();
        /// <summary>
        /// Created lazily by FileOpenDialog and shared by all instances.
        /// </summary>
        private static OpenFileDialog _fileOpenDlg = null;

        public iClassSeFormatManager()
        {
            // The database is prepared and the format table opened first, because LoadFormats
            // reads that table.
            Database.PreOpen();
            iClassSeFormat.Open();
            LoadFormats();
        }

        #region Properties

        public string FORMAT_FILE_EXTENSION
        {
            get { return ".EFI"; }
        }

        public string FORMAT_FILE_DIR
        {
            get
            {
                // Joins "\\ELBETO Global\\Asure ID\\" with "\\Format Files", which gives a doubled
                // separator. LoadFormats strips directory prefixes using this exact string, so the
                // two must be built alike.
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ELBETO Global\\Asure ID\\" + "\\Format Files";
            }
        }
        public string FORMAT_FILE_DIR_ALT
        {
	        get 
	        { 
		        return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + 
                        "\\ELBETO Global\\iCLASS SE Encoder\\" + "\\Format Files"; 
	        }
        }

        public static string OLD_FORMAT_FILE_DIR
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ELBETO Global\\iCLASS SE Encoder\\" + "\\EFF Files";
            }
        }

        private static OpenFileDialog FileOpenDialog
        {
            get
            {
                // The first call creates the dialog with the Personal folder as its start. Later
                // calls Reset it to defaults, after which the filter and Multiselect are set
                // again.
                if (_fileOpenDlg == null)
                {
                    _fileOpenDlg = new OpenFileDialog();
                    _fileOpenDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    _fileOpenDlg.Reset();
                }
                _fileOpenDlg.Filter = "EFI Format Files (*.EFI)|*.EFI|All Files (*.*)|*.*";

                _fileOpenDlg.Multiselect = true;
                return _fileOpenDlg;
            }
        }

        public List<string> AvailableFormats
        {
            get
            {
                // An empty list triggers a reload on every read, so when no source holds any
                // format, each access rescans the database and both folders.
                if (_availableFormats.Count == 0)
                {
                    LoadFormats();
                }
                return _availableFormats;
            }
        }

        #endregion

        #region IFormatStore Members

        public byte[] GetEncryptedFormatBytes(string formatName)
        {
            // A database record wins over files; the folders are consulted only when no record has
            // this name.
            iClassSeFormatData iclassSeFormat = iClassSeFormat.Get(formatName);

            if (iclassSeFormat != null)
            {
                return iclassSeFormat.EncryptedBytes;
            }
            else
            {
                // Example: for the name Corp26, the first candidate is FORMAT_FILE_DIR + separator
                // + Corp26.EFI, and the second is the same under FORMAT_FILE_DIR_ALT.
                string[] formatFileNames = { FORMAT_FILE_DIR + Path.DirectorySeparatorChar + formatName + FORMAT_FILE_EXTENSION, 
                                               FORMAT_FILE_DIR_ALT + Path.DirectorySeparatorChar + formatName + FORMAT_FILE_EXTENSION};

                foreach (String fileName in formatFileNames) {
                    if (File.Exists(fileName)) {
                        // A read failure is logged and the next candidate is tried, so an
                        // unreadable file in the first folder does not hide a readable one in the
                        // second.
                        try {
                            return File.ReadAllBytes(fileName);
                        }
                        catch (Exception ex) {
                            Logging.Instance.LogException(this, TraceEventType.Error, ex);
                            continue;
                        }
                    }
                }
                // An empty array, not null, signals that no source held the format; callers pass
                // it on to FormatUtils unchanged.
                return new byte[0];
            }
        }

        public void LoadFormats()
        {
            // Database names go in first, so a file with the same name as a record is skipped.
            // This matches the record-first lookup in GetEncryptedFormatBytes.
            _availableFormats.Clear();

            foreach (iClassSeFormatData iCLASSSeFormat in iClassSeFormat.GetList())
            {
                _availableFormats.Add(iCLASSSeFormat.Name);
            }

            if (Directory.Exists(FORMAT_FILE_DIR))
            {
                foreach (string file in Directory.GetFiles(FORMAT_FILE_DIR, "*" + FORMAT_FILE_EXTENSION))
                {
                    // Removing the extension text and then the directory prefix turns
                    // FORMAT_FILE_DIR + "\\Corp26.EFI" into Corp26.
                    var formatNameFromFileName = file.Replace(FORMAT_FILE_EXTENSION, "").
                        Replace(FORMAT_FILE_DIR + Path.DirectorySeparatorChar, "");
                    if (!_availableFormats.Contains(formatNameFromFileName)) {
                        _availableFormats.Add(formatNameFromFileName);
                    }
                }
            }
            if (Directory.Exists(FORMAT_FILE_DIR_ALT))
            {
                foreach (string file in Directory.GetFiles(FORMAT_FILE_DIR_ALT, "*" + FORMAT_FILE_EXTENSION))
                {
                    var formatNameFromFileName = file.Replace(FORMAT_FILE_EXTENSION, "").
                        Replace(FORMAT_FILE_DIR_ALT + Path.DirectorySeparatorChar, "");
                    if (!_availableFormats.Contains(formatNameFromFileName))
                    {
                        _availableFormats.Add(formatNameFromFileName);
                    }
                }
            }
        }

        public FormatInstallResult SelectAndInstallFormatFile(IWin32Window parentForm)
        {
            string[] installedFormatNames;
            return SelectAndInstallFormatFile(parentForm, out installedFormatNames);
        }

        public FormatInstallResult SelectAndInstallFormatFile(IWin32Window parentForm, out string[] installedFormatNames)
        {
            List<string> failedInstalls = new List<string>();
            OpenFileDialog fileOpenDlg = FileOpenDialog;
            installedFormatNames = new string[0];

            // Only OK continues; any other dialog result is reported as USER_CANCELLED.
            if (fileOpenDlg.ShowDialog(parentForm) == DialogResult.OK)
            {
                // One failing file makes the overall result FAILED, but the remaining selected
                // files are still installed.
                FormatInstallResult overallResult = FormatInstallResult.SUCCESSFUL;

                foreach (string filePath in fileOpenDlg.FileNames)
                {
                    string installedFormatName;
                    if (!InstallFormatFile(filePath, out installedFormatName))
                    {
                        // If InstallFormatFile threw, this name is the empty string. If only the
                        // save failed, it is the parsed customer name or the file name.
                        failedInstalls.Add(installedFormatName);
                        overallResult = FormatInstallResult.FAILED;
                    }
                }

                // The out array receives only the names collected for failed installs, so it is
                // empty when every file succeeds.
                installedFormatNames = failedInstalls.ToArray();
                return overallResult;
            }

            //user canceled
            return FormatInstallResult.USER_CANCELLED;
        }

        public bool InstallFormatFile(string formatFilePath, out string formatName)
        {
            try {
                string errorMsg;
                string formatNameFromFileName = Path.GetFileNameWithoutExtension(formatFilePath);

                byte[] formatFileBytes = File.ReadAllBytes(formatFilePath);
                CDFFileParser parsedCustomCardFile = FormatUtils.GetFormatInfo(formatFileBytes, out errorMsg);

                // The reported name is the parsed customer name when parsing succeeds, else the
                // file name. The record itself is always saved under the file name.
                formatName = parsedCustomCardFile != null ? parsedCustomCardFile.CustomerName : formatNameFromFileName;
                
                return InstallFormat(formatFileBytes, formatNameFromFileName);
            } catch (Exception ex) {
                formatName = string.Empty;
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }
             
        }

        public bool InstallFormat(byte[] formatFileBytes, string formatName)
        {
            try {
                var newFormat = new iClassSeFormatData()
                    {
                        EncryptedBytes = formatFileBytes,
                        Name = formatName
                    };
                // The list is reloaded only after Save returns; a thrown save is logged and
                // reported as false.
                newFormat.Save();
                LoadFormats();
                return true;
            }
            catch (Exception ex) {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }

        }

        public bool RemoveFormat(string formatName)
        {
            try {
                bool wasAnyPartOfFormatRemoved = false;

                var iclassSeFormatData = iClassSeFormat.Get(formatName);
                if (iclassSeFormatData != null) {
                    try {
                        iclassSeFormatData.Delete();
                        wasAnyPartOfFormatRemoved = true;
                    } catch (Exception ex) {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        // A failed record delete returns false before any file is touched.
                        return false;
                    }
                }
                //  - NOTE: implying the Format on the hard disk may be in addition OR INSTEAD of the Format on DB ...
                //  - NOTE: so the order of these two code blocks can't be reversed. 
                if (System.IO.File.Exists(FORMAT_FILE_DIR + Path.DirectorySeparatorChar + formatName + FORMAT_FILE_EXTENSION)) {
                    try {
                        System.IO.File.Delete(FORMAT_FILE_DIR + Path.DirectorySeparatorChar + formatName + FORMAT_FILE_EXTENSION);
                        wasAnyPartOfFormatRemoved = true;
                    } catch (Exception ex) {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        return false;
                    }
                }
                else if (System.IO.File.Exists(FORMAT_FILE_DIR_ALT + Path.DirectorySeparatorChar + formatName + FORMAT_FILE_EXTENSION)) {
                    // The alternate folder is checked only when the primary folder has no file of
                    // that name, so at most one file is deleted per call.
                    try {
                        System.IO.File.Delete(FORMAT_FILE_DIR_ALT + Path.DirectorySeparatorChar + formatName + FORMAT_FILE_EXTENSION);
                        wasAnyPartOfFormatRemoved = true;
                    } catch (Exception ex) {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        return false;
                    }
                }

                // False when nothing matched, and also, through the early returns, when a delete
                // failed. The list is refreshed only after something was removed.
                if (wasAnyPartOfFormatRemoved) {
                    LoadFormats();
                }
                return wasAnyPartOfFormatRemoved;
            }
            catch (Exception ex) {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }
        }

        #endregion
        #region Configuration Card Generation Functions

        #region PACS Format Parsing APIs

        public IDictionary<String, UInt64> ParseFormatDataBytes(byte[] formatData, string formatName, out string errorMsg)
        {
            errorMsg = String.Empty;
            // The lookup's errorMsg is overwritten by the parse call, and a null format is passed
            // on to FormatUtils as is.
            CDFFileParser format = GetFormatInfo(formatName, out errorMsg);
            return FormatUtils.ParseFormatDataBytes(formatData, format, out errorMsg);
        }

        public string GenerateProxPacsWriteByteString(string formatName, List<bool> formatBits, out string errorMsg)
        {
            // An unknown name yields an empty byte array here, which goes to FormatUtils
            // unchanged.
            byte[] formatBytes = GetEncryptedFormatBytes(formatName);
            return FormatUtils.GenerateProxPacsWriteByteString(formatBytes, formatBits, out errorMsg);
        }

        public List<FormatParameter> GetFormatFieldInfo(string formatName, out string errorMsg)
        {
            try {
                errorMsg = String.Empty;
                CDFFileParser format = GetFormatInfo(formatName, out errorMsg);

                // A null parse result returns null, leaving errorMsg as GetFormatInfo set it.
                if (format == null) {
                    return null;
                }

                return FormatUtils.GetFormatFieldInfo(format, out errorMsg);
            } catch (Exception ex) {
                errorMsg = ex.Message;
                return null;
            }
        }

        public CDFFileParser GetFormatInfo(string formatName, out string errorMsg)
        {
            try {
                errorMsg = String.Empty;
                // Any exception from fetching or parsing becomes a null result, with its message
                // placed in errorMsg.
                return FormatUtils.GetFormatInfo(GetEncryptedFormatBytes(formatName), out errorMsg);
            } catch (Exception ex) {
                errorMsg = ex.Message;
                return null;
            }
        }

        //base on the formatBits which are used for formatting the data for the encoder to be written on the card
        public bool[] GenerateFormatData(Format format)
        {
            try {
                string unused;
                // The lookup's error message is discarded. Any exception is rethrown as a plain
                // Exception carrying only the message, without the original exception type.
                return FormatUtils.GenerateFormatData(format, GetFormatInfo(format.FormatName, out unused));
            } catch (Exception ex) {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #endregion
    }
}
