using System;
using System.Collections.Generic;
using System.Linq;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Defines the required interface for the card design 'technology information' object
    /// </summary>
    /// <remarks>
    /// This object defines the interface between card design and a technology (such as iCLASS
    /// and SmartCard), exposing properties in the technology control.  The technology control
    /// will (via this interface) easily allow users to change chip, application, and field
    /// information.
    /// </remarks>
    public interface IDesignObjectTechnology
    {
        /// <summary>
        /// Gets the object this design objectcontrols (internal template technology object)
        /// </summary>
        ITemplateTechnology TechObject { get; }
        /// <summary>
        /// Gets the device driver name
        /// </summary>
        string DriverName { get; }
        /// <summary>
        /// Gets the localized driver/chip name
        /// </summary>
        string LocalizedName { get; }
        /// <summary>
        /// Gets the device information
        /// </summary>
        /// <returns>An object that contains the device information</returns>
        TechnologyDeviceInfo GetDeviceInfo();
        /// <summary>
        /// Gets all of the available applications
        /// </summary>
        /// <returns>A collection of information about all of the available applications</returns>
        List<TechnologyApplicationInfo> GetAvailableApplications();
        /// <summary>
        /// Gets information about the active application specified
        /// </summary>
        /// <param name="appID">ID of the active application for which information is desired</param>
        /// <returns>
        /// Information about the specified active application
        /// </returns>
        TechnologyApplicationInfo GetActiveApplicationInfo(uint appID);
        /// <summary>
        /// Gets information about all of the active applications
        /// </summary>
        /// <returns>A collection of information about active applications</returns>
        List<TechnologyApplicationInfo> GetActiveApplicationInfoObjects();
        /// <summary>
        /// Gets information about all of the fields for the application specified
        /// </summary>
        /// <param name="appID">The ID of the active application for which information is desired</param>
        /// <returns>A collection of information about the fields in the active application specified</returns>
        List<TechnologyFieldInfo> GetApplicationFieldInfoObjects(uint appID);
        /// <summary>
        /// Removes the application and all of its linked fields from the chip
        /// </summary>
        /// <param name="appID">The ID of the active application to delete</param>
        void RemoveActiveApplication(uint appID);
        /// <summary>
        /// Shows properties about the selected chip
        /// </summary>
        /// <param name="dataSourceManager">User's DataSourceManager</param>
        /// <param name="addingObject">Whether we're in the process of adding the chip to a card</param>
        /// <returns>Indicates whether the user clicked "OK"</returns>
        bool ShowProperties(DataSourceManager dataSourceManager, bool addingObject);
        /// <summary>
        /// Displays properties about the specified application
        /// </summary>
        /// <param name="dataSourceManager">DataSourceManager to use when launching options</param>
        /// <param name="appID">ID of the application for which properties are desired</param>
        /// <returns>Indicates whether the user clicked "OK"</returns>
        bool ShowApplicationProperties(DataSourceManager dataSourceManager, uint appID);
        /// <summary>
        /// Displays properties about the specified field
        /// </summary>
        /// <param name="dataSourceManager">DataSourceManager to use when launching options</param>
        /// <param name="appID">ID of the application containing the field for which properties are desired</param>
        /// <param name="fieldID">ID of the field for which properties are desired</param>
        /// <returns>Indicates whether the user clicked "OK"</returns>
        bool ShowFieldProperties(DataSourceManager dataSourceManager, uint appID, uint fieldID);
        /// <summary>
        /// Adds a new application to the follow the DefaultSecurityObject properties and the
        /// attached driver
        /// </summary>
        /// <param name="DataSourceManager">DataSourceManager for this user</param>
        /// <remarks>
        /// This operation will only add an application if the application will not overlap
        /// with existing applications on the card.
        /// </remarks>
        TechnologyApplicationInfo AddApplicationToChip(DataSourceManager DataSourceManager);
        /// <summary>
        /// Links the specified field in the specified application to the data field
        /// populated by the user
        /// </summary>
        /// <param name="DataSourceManager">User's DataSourceManager</param>
        /// <param name="appID">ID of the application containing the field to link</param>
        /// <param name="fieldID">ID of the field to link</param>
        /// <param name="dataFieldName">Name of the data field</param>
        void LinkApplicationField(DataSourceManager DataSourceManager, uint appID, uint fieldID, string dataFieldName);
        /// <summary>
        /// Changes the access after linking the specified field to a data field
        /// </summary>
        /// <param name="DataSourceManager">User's DataSourceManager</param>
        /// <param name="fieldInfo">Object that contains the fields whose access
        /// is to be changed</param>
        /// <param name="fieldAccess">New field access</param>
        void ChangeApplicationFieldAccess(DataSourceManager DataSourceManager, FieldTagInfo fieldInfo, FieldAccess fieldAccess);
        /// <summary>
        /// Gets a human-readable list of the access on the iCLASS field
        /// </summary>
        /// <param name="appID">Application id of the field whose access the user wants</param>
        /// <param name="fieldID">Field id of the field whose access the user wants</param>
        /// <returns>The human readable access string</returns>
        string GetFieldAccessDescription(uint appID, uint fieldID);
    }
}
