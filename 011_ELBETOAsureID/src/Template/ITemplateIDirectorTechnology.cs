using System;
using System.Collections.Generic;

using ELBETO.iDirector;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.Template
{
    /// <summary>
    /// Defines base properties common to all iDirector Technologies.
    /// </summary>
    public interface ITemplateIDirectorTechnology : ITemplateTechnology, ICloneable
    {
        #region Events

        /// <summary>
        /// Handler used to signal that a password needs to be entered for a data object.
        /// </summary>
        EventHandler<PasswordPromptEventArgs> PasswordPromptEventHandler { get; set; }

        #endregion Events

        #region Properties

        /// <summary>
        /// Version of this technology object.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Configuration type of the underlying iDirector driver for this technology object.
        /// </summary>
        string ConfigType { get; }

        /// <summary>
        /// Configuration parameter for the underlying iDirector driver for this technology object.
        /// </summary>
        object ConfigParam { get; }

        /// <summary>
        /// The underlying iDirector object driving the needs of the technology object.
        /// </summary>
        DirDeviceObject TechnologyDriver { get; }

        /// <summary>
        /// The description of the underlying iDirector object driving the needs of the technology object.
        /// </summary>
        String Description { get; }

        /// <summary>
        /// A dictionary (keyed by application ids) of the directory objects driving the needs of the technology object.
        /// </summary>
        SortedList<UInt32, DirApplicationObject> ActiveApplicationObjects { get; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Sets the configuration of the underlying iDirector driver for this technology object.
        /// </summary>
        /// <param name="configType">The type of configuration</param>
        /// <param name="configParam">The parameters of the configuration</param>
        /// <returns>True if the configuration is successful.</returns>
        bool Config(string configType, object configParam);

        /// <summary>
        /// When the SAM PIN has not been changed from the default it is forced to change.
        /// </summary>
        /// <returns>True if the SAM PIN was changed or no SAM exists.</returns>
        bool SamForcePasswordChange();

        /// <summary>
        /// Determines if a SAM is required to encode the underlying iClass device.
        /// </summary>
        bool UsesSam();

        /// <summary>
        /// Determines if an iClass device's card format is locked.
        /// </summary>
        bool FormatLocked();

        /// <summary>
        /// Adds an active application specified by directory applicaton object.
        /// </summary>
        /// <param name="appObj"></param>
        bool AddActiveApplication(DirApplicationObject appObj);

        /// <summary>
        /// Removes an application field of the specified application.
        /// </summary>
        /// <param name="appID"></param>
        /// <param name="selectedField"></param>
        void RemoveApplicationField(UInt32 appID, DirObject selectedField);

        /// <summary>
        /// Retrieve an application field by specified ID.
        /// </summary>
        /// <param name="appID"></param>
        /// <param name="appFieldID"></param>
        DirObject GetApplicationField(UInt32 appID, UInt32 appFieldID);

        /// <summary>
        /// Retrieve application field names.
        /// </summary>
        /// <param name="appID"></param>
        List<DirObject> GetApplicationFields(UInt32 appID);

        /// <summary>
        /// Determines if an application field is set to ReadOnly.
        /// </summary>
        /// <param name="appID">The application id.</param>
        /// <param name="fieldObj">The application field.</param>
        /// <returns>True if the field is set to ReadOnly.</returns>
        bool GetApplicationFieldIsReadOnly(uint appID, DirObject fieldObj);

        /// <summary>
        /// Determines the access settings for the specified application ID and application field ID.
        /// </summary>
        /// <param name="appID">The application ID to query.</param>
        /// <param name="fieldID">The application field ID to query.</param>
        /// <returns>The access type.</returns>
        FieldAccess GetFieldReadWriteAccess(uint appID, uint fieldID);

        /// <summary>
        /// Sets the data field name linked to the specified application ID and application field.
        /// </summary>
        /// <param name="appID"></param>
        /// <param name="fieldObj"></param>
        /// <param name="dataFieldName"></param>
        void SetDataFieldName(uint appID, DirObject fieldObj, string dataFieldName);

        /// <summary>
        /// Sets the data field info for a particular application id and field.
        /// </summary>
        /// <param name="appID">Application Id</param>
        /// <param name="fieldObj">Application field</param>
        /// <param name="dataFieldName">Data field name</param>
        /// <param name="accessType">Security access type</param>
        void SetDataFieldInfo(uint appID, DirObject fieldObj, string dataFieldName, FieldAccess accessType);

        /// <summary>
        /// Sets a password on the dirObj.
        /// </summary>
        /// <param name="passwordType">The password type of the password.</param>
        /// <param name="dirObj">The directory object the password is to be set on (Must be ISecurity type).</param>
        /// <param name="password">The password to be set (clear text).</param>
        /// <param name="convertType">How the password is converted to bytes.</param>
        /// <param name="active">Whether the password is active.</param>
        void SetPassword(PasswordType passwordType, IDirSecurity dirObj, string password, ByteConvertType convertType, bool active);

        /// <summary>
        /// Retreives an (possibly encrypted) password in clear text.
        /// </summary>
        /// <param name="passwordType">The password type of the password to retrieve.</param>
        /// <param name="dirObj">The directory object the password is stored on (Must be ISecurity type).</param>
        /// <returns>A PasswordInfo object (which exposes a PasswordValue property).</returns>
        PasswordInfo GetPassword(PasswordType passwordType, IDirSecurity dirObj);

        /// <summary>
        /// Removes a password from the dirObj.
        /// </summary>
        /// <param name="passwordType">The password type of the password to remove.</param>
        /// <param name="dirObj">The directory object the password is stored on (must be an ISecurity type).</param>
        void RemovePassword(PasswordType passwordType, IDirSecurity dirObj);

        /// <summary>
        /// Returns whether the user should be prompted to change a password before continuing.
        /// </summary>
        bool ForcePasswordChangePrompt();
        #endregion Public Methods
    }
}
