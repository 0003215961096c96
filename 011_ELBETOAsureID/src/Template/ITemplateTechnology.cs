using System;
using System.Collections.Generic;
using System.Xml;

using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Template.DataField;
using ELBETO.UniversalProgrammer.Core;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Defines base properties common to all Technologies.
	/// </summary>
	public interface ITemplateTechnology : ICloneable
	{
        #region Events

        /// <summary>
        /// Handler used to signal to the host application that a prompt should be displayed before continuing with
        /// the technology object's task.
        /// </summary>
        EventHandler<UserPromptBeforeContinueEventArgs> UserPromptBeforeContinueHandler { get; set; }

        /// <summary>
        /// Called when encoding credits run low.
        /// </summary>
        LowCreditWarningDelegate LowCreditWarningHandler { get; set; }

        #endregion Events

		#region Properties

        string Name
        {
            get; 
        }

        string DriverName
        {
            get;
        }

        TechnologyType TechType
        {
            get;
        }

        /// <summary>
        /// Upper limit on how many applications can be active at once on this technology.
        /// </summary>
        UInt32 MaxApplications
        {
            get;
        }

        bool SupportsReadBack
        {
            get;
        }

        bool SupportsCardInfo
        {
            get;
        }

        bool SupportsCardTracking
        {
            get;
        }

        #endregion Properties

        /// <summary>
        /// Gives the printer dock command an application needs before encoding.
        /// </summary>
        PrinterDockCommandType GetApplicationPrinterDockCommand(UInt32 appID);
        TechnologyDeviceInfo GetDeviceInfo();

		#region Method Definitions

        /// <summary>
		/// Returns a collection of IDs representing the application on the technology that are
		/// active and can have field set. 
		 /// </summary>
        IList<uint> ActiveApplicationIDs { get; }

		/// <summary>
		/// Returns a list of available applications that can be active on this technology driver.
		/// </summary>
        List<TechnologyApplicationInfo> GetAvailableApplications();

        /// <summary>
        /// Gets the technology application info represented by the specified AID. Returns null if the AID is not active.
        /// </summary>
        TechnologyApplicationInfo GetActiveApplicationInfo(uint appID);

        /// <summary>
        /// Returns list of technology application info objects that are representative of the active applications on this technology driver.
        /// </summary>
        List<TechnologyApplicationInfo> GetActiveApplicationInfoObjects();

		/// <summary>
		/// Get the application field info
		/// </summary>
		/// <param name="appID">Application ID</param>
		/// <param name="fieldID">Field ID</param>
		TechnologyFieldInfo GetApplicationFieldInfo(UInt32 appID, UInt32 fieldID);

        /// <summary>
        /// Lists which data field types may be linked to the given application field.
        /// </summary>
        List<DataFieldType> GetApplicationFieldSupportedDataTypes(UInt32 appID, UInt32 fieldID);
		/// <summary>
		/// Gets a list of application field info objects for all application fields 
		/// </summary>
		/// <param name="appID">The AID you are interested in seing the fields for.</param>
		List<TechnologyFieldInfo> GetApplicationFieldInfoObjects(UInt32 appID);

		/// <summary>
		/// Removes the specified application (by ID) from active application list.
		/// </summary>
		void RemoveActiveApplication(UInt32 appID);

        /// <summary>
        /// Retrieves the field name linked to the specified field.
        /// </summary>
        string GetDataFieldName(UInt32 appID, UInt32 fieldID);

        /// <summary>
        /// Updates the linkage information between the specified technology and host fields.
        /// </summary>
        bool UpdateLinkedDataField(UInt32 appID, UInt32 fieldID, string dataFieldName, FieldAccess accessType);

		/// <summary>
		/// Encodes the technology object using the specified encodeInfo.
		/// </summary>
		/// <param name="encodeInfo">Contains, the control mode, whether to take ownership, card/smart card IO objects, call back object, and field-value pair.</param>
		/// <param name="errorMessage"></param>
		EncodeResult Encode(TechnologyEncodeInfo encodeInfo, out string errorMessage);
	    
        /// <summary>
        /// Requests that an encode in progress stop.
        /// </summary>
        void CancelEncoding();

        /// <summary>
		/// Saves the current state of the technology to the specified xml writer.
		/// </summary>
		/// <param name="xmlWriter"></param>
		/// <returns>
		/// <c>true</c> if the save succeeds.
		/// </returns>
		bool Save(XmlWriter xmlWriter);

        /// <summary>
        /// Retrieves general card info.
        /// </summary>
        bool GetCardInfo(TechnologyEncodeInfo encodeInfo, out string descriptiveInfo);

        /// <summary>
        /// Returns the engine ID reported for the named encoder.
        /// </summary>
        string GetEngineID(string encoderName);

        /// <summary>
		/// Performs technology level disposal logic.
		/// </summary>
		/// <param name="card">The card the technology object may belong to.</param>
		/// <param name="disposeDataField">Determines if the data field should be disposed.</param>
		void Dispose(ICard card, bool disposeDataField);
        #endregion Method Definitions
	}
}
