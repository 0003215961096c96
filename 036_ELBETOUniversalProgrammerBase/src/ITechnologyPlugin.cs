using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;

namespace ELBETO.UniversalProgrammer.Base
{
	/// <summary>
	/// Status update callback is used to provide information about the operation in progress.
    /// It supplies a single string parameter with the pertinent information about the progress
    /// of the current operation.
	/// </summary>
    /// <param name="message">Message describing the progress of the current operation.</param>
    public delegate void TechnologyStatusUpdate(string message);

    /// <summary>
    /// Defines the Technology Mode (i.e. read or write)
    /// </summary>
    public enum TechnologyMode
    {
        /// <summary>
        /// Read is 0, so a default-initialised TechnologyMode is Read.
        /// </summary>
        Read        = 0,
        Write       = 1,
    }
    
    /// <summary>
    /// ITechnologyPlugin describes the interface that is used to communicate
    /// with any technology component. A Technology component (which may be a 
    /// DLL or Applet) provides an implementation that completes the well defined
    /// steps necessary to:
    /// - Generate an ISO7816 packet that when sent to a card will perform the 
    ///   specified operation that is read or write credential information.
    /// - Generate any bytes that need to be sent to the card as part of the 
    ///   execution of the packet
    /// - Process any results returned by the card and store the resulting data
    ///   in a common structure that can then be used by client applications.
    /// </summary>
    /// <remarks>Technology plug-ins are further broken down into three family
    /// types, indentitiy technologies (Seos, Prox, etc),
    /// document technologies (PIV, CAC, etc) and other (which is not yet fully defined).</remarks>
    public interface ITechnologyPlugin
    {
        /// <summary>
        /// Unsigned; IWorkOrderInstruction exposes a PluginID of the same type, also get-only.
        /// </summary>
        uint PluginID { get; }
        string PluginName { get;}
        string PluginDescription { get; }

        string AppletDefinedFormatName { get; }
        
        /// <summary>
        /// Supplies a larger version of the plug-in icon.
        /// </summary>
        Image LargePluginImage { get; }

		/// <summary>
		/// The Supports flags are get-only. Callers read them to learn what the plug-in can do;
		/// they cannot change them.
		/// </summary>
		bool SupportsLegacyCredentials { get; }

        bool SupportsCustomData { get; }

        bool SupportsKeyCreation { get; }

        bool SupportsMemoryMapping { get; }

        /// <summary>
        /// A per-plug-in flag. IWorkOrderInstruction.SupportsPINEntry is separate and settable per
        /// instruction.
        /// </summary>
        bool SupportsElbetoAppPinEntry { get; }

        bool SupportsUniqueCSN { get; }

        /// <summary>
		/// Gets the credential counters from the connected card. The success of this operation will be determined
		/// by the plugin's ability to connect to the card as well as the ability for the reader to communicate
		/// with the card.
		/// </summary>
		/// <param name="readerName">The name of the reader that is connected to the card being queried for information.</param>
        /// <param name="secureChannelKey">SCP key to use to authenticate with card</param>
		/// <param name="counterList">A dictionary of containing the name of the counter and its value.</param>
		/// <returns>false if the plugin fails to retrieve any of the counters, otherwise true.</returns>
        bool GetCredentialCounters(string readerName, string secureChannelKey, out Dictionary<string, int> counterList);

        /// <summary>
        /// Gets the applet version loaded on the card.
        /// </summary>
        Version GetAppletVersion(string readerName);
               
        /// <summary>
        /// Creates a new KeySet object to be used by this Technology Plug-in.
        /// </summary>
        IKeySet CreateKeySet();

        /// <summary>
        /// Creates a new MemoryMapConfiguration Object to be used by this technology plug-in. If the media
        /// does not require the use of a data map object, this function will return null.
        /// </summary>
        IMemoryMapConfig CreateMemoryMapConfiguration();
        
        /// <summary>
        /// Creates a new WorkOrderInstruction object.
        /// </summary>
        IWorkOrderInstruction CreateWorkOrderInstruction();

        /// <summary>
        /// Asks the technology plugin to edit a previously created work order instruction.
        /// </summary>
        /// <param name="previousWorkInstructions">a list of any instructions previously created as part of this work order (in the case of an issuance job, this is should reflect the ordering of the
        /// instructions.. e.g. if we are editing instruction C, instructions A and B should be supplied in this list, if available</param>
        /// <param name="workInstruction">A reference to the instruction to be edited.</param>
        /// <param name="executeInfo">host encoder system information</param>
        IWorkOrderInstruction EditWorkOrderInstruction(IList<IWorkOrderInstruction> previousWorkInstructions,
                IWorkOrderInstruction workInstruction, WorkOrderExecuteInfo executeInfo);

        /// <summary>
		/// Allows the plugin to create a set of work order instructions that configure the card with the reader configuration.
		/// </summary>
		bool CreateConfigCardInstructionSet(out string configCardXml);

		/// <summary>
		/// Allows the plugin to execute a series of work instructions that are used to read or write changes to a PICC card.
		/// </summary>
		/// <param name="targetReaderPcscName">The target card to be configured.</param>
		/// <param name="configCardXml">Undefined</param>
		bool ExecuteConfigCardInstructionSet(string targetReaderPcscName, string configCardXml);

		/// <summary>
		/// This method is used to pull the CSN the device.
		/// </summary>
		byte[] ReadCSN(string readerName, string secureChannelKey);
		
		/// <summary>
		/// This method is used to pull the PICC ID from the device.
		/// </summary>
		bool ConnectToCard(string readerName, string secureChannelKey, out byte[] uniqueCardId);

        /// <summary>
		/// This method returns the card configuration description from a unique PICC ID.
		/// </summary>
		string GetCardConfigurationDescription(string readerName, string SecureChannelKey);

        /// <summary>
        /// Assign the database Connection string for the plugin
        /// </summary>
        void SetDatabaseConnString(string ConnString);

        /// <summary>
        /// Sets the  log file path.
        /// </summary>
        /// <param name="logFilePath">The log file path.</param>
        void SetProgramDataRootDirectory(string logFilePath);

        /// <summary>
        /// This method returns the card infomation of non PIV format application.
        /// </summary>
        bool GetCardInfo(string readerName, string secureChannelKey, out string Info);
	}
}
