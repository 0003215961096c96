/*
 * Links a template to a card technology served through the DirRootObject driver registry, named by
 * its volume type. The serialized state is the driver name, the configuration as text, the active
 * applications with their field links, and the passwords. The open device and application objects
 * are not serialized: they are opened on demand through TechnologyDriver and
 * ActiveApplicationObjects, which also reopen saved applications. The designer adds applications,
 * links fields and sets passwords. Encode opens a device on the chosen reader, authenticates each
 * application, then writes or reads its linked fields, and Dispose closes the cached objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ELBETO.iDirector;
using ELBETO.AsureID.Core.Properties;
using ELBETO.AsureID.Template.DataField;
using ELBETO.UniversalProgrammer.Core;

namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// A card technology served by an iDirector driver, named by its volume type (iCLASS, MIFARE,
    /// Prox, ...). The template keeps the active applications, which data field each application
    /// field is linked to and how, and the passwords set on them; encoding opens the application
    /// on the reader and writes or reads the linked fields.
    /// </summary>
    [XmlRoot("TemplateObjectTechnology")]
    [XmlType("TemplateObjectTechnology")]
    public class TemplateIDirectorTechnology : SerializableObject, ITemplateIDirectorTechnology
    {
        /// <summary>
        /// An active application as the template stores it.
        /// </summary>
        public class ApplicationLink
        {
            /// <summary>
            /// ID keys the application in ActiveApplicationObjects and matches
            /// PasswordLink.ObjectID; Name is what OpenApplication reopens it by.
            /// </summary>
            public uint ID { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Starts empty so a new link can take field links at once.
            /// </summary>
            public List<FieldLink> Fields { get; set; } = new List<FieldLink>();
        }

        /// <summary>
        /// The data field an application field is linked to.
        /// </summary>
        public class FieldLink
        {
            public uint ID { get; set; }
            public string Name { get; set; }
            public string DataFieldName { get; set; }
            /// <summary>
            /// In Encode, Read means the chip value is copied into the data field on read back; any
            /// other access writes the data field's value to the chip.
            /// </summary>
            public FieldAccess Access { get; set; }
        }

        /// <summary>
        /// A password set on an application or field (ObjectID 0 for the driver root).
        /// </summary>
        public class PasswordLink
        {
            public PasswordType PasswordType { get; set; }
            public uint ObjectID { get; set; }
            public string Password { get; set; }
            public ByteConvertType ConvertType { get; set; }
            /// <summary>
            /// Only active passwords are sent when Authenticate runs during Encode.
            /// </summary>
            public bool Active { get; set; }
        }

        /// <summary>
        /// Opened lazily by TechnologyDriver and closed by Dispose; being private, XmlSerializer
        /// leaves it out.
        /// </summary>
        private DirDeviceObject m_driver;
        /// <summary>
        /// Holds the open application objects by application ID, filled by AddActiveApplication and
        /// ActiveApplicationObjects. Entries removed from it are disposed here, so this class owns
        /// them.
        /// </summary>
        private readonly SortedList<uint, DirApplicationObject> m_appObjects = new SortedList<uint, DirApplicationObject>();
        /// <summary>
        /// Set by CancelEncoding, cleared at the start of Encode and checked before each
        /// application, so a cancel takes effect between applications, not inside one.
        /// </summary>
        private bool m_cancel;

        /// <summary>
        /// XmlSerializer needs a parameterless constructor to deserialize, as Clone does.
        /// </summary>
        public TemplateIDirectorTechnology()
        {
        }

        public TemplateIDirectorTechnology(string driverName)
        {
            DriverName = driverName;
        }

        #region Statics

        /// <summary>
        /// One entry per volume type the iDirector registry knows; none while iDirector refuses
        /// its registry (no licence or trial for it), so the card designer that lists them still
        /// opens.
        /// </summary>
        public static List<TechnologyDeviceInfo> DeviceInfoList
        {
            get
            {
                List<TechnologyDeviceInfo> list = new List<TechnologyDeviceInfo>();
                string[] volumeTypes;
                try
                {
                    volumeTypes = DirRootObject.GetSupportedVolumeTypes();
                }
                catch (DirException)
                {
                    return list;
                }
                foreach (string volumeType in volumeTypes)
                {
                    // Both the name and the description of each entry are the volume type string.
                    list.Add(new TechnologyDeviceInfo(true, true, true, volumeType, volumeType,
                        Resources.GenuineElbetoLogo48x48, Resources.GenuineELBETO16x16));
                }
                return list;
            }
        }

        /// <summary>
        /// The readers (iDirector devices) that serve the technology.
        /// </summary>
        public static List<string> AvailableReaders(string driverName)
        {
            // Unlike AvailablePorts, this lets a DirException from the registry reach the caller.
            return new List<string>(DirRootObject.GetSupportedDeviceNames(driverName));
        }

        /// <summary>
        /// The ports of a reader found now; empty when none is attached.
        /// </summary>
        public static List<string> AvailablePorts(string driverName, string readerName)
        {
            try
            {
                return new List<string>(DirRootObject.GetSupportedPortNames(driverName, readerName));
            }
            catch (DirException)
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Reads the configuration of the card in front of the reader; false when there is no
        /// card, reader or configuration.
        /// </summary>
        public static bool DetectDeviceConfigType(string driverName, string readerName, string port, out string configType, out object configValue)
        {
            configType = string.Empty;
            configValue = null;
            try
            {
                // The device is opened only to read its configuration and is closed by using
                // straight after.
                using (DirDeviceObject dev = DirRootObject.OpenDevice(driverName, readerName, port))
                {
                    configType = dev.ConfigType;
                    configValue = dev.ConfigParam;
                }
            }
            catch (DirException)
            {
                return false;
            }
            // True only for a non-empty config type; a device that opens but has no configuration
            // gives false.
            return !string.IsNullOrEmpty(configType);
        }

        /// <summary>
        /// As DetectDeviceConfigType, for an application of the card.
        /// </summary>
        public static bool DetectApplicationConfigType(string driverName, string readerName, string port, uint appID, out string configType, out object configValue)
        {
            configType = string.Empty;
            configValue = null;
            try
            {
                using (DirDeviceObject dev = DirRootObject.OpenDevice(driverName, readerName, port))
                {
                    // Each supported application is opened and checked in turn, and using disposes
                    // it even when break ends the search. No match leaves configType empty, so the
                    // result is false.
                    foreach (string name in DirRootObject.GetSupportedApplicationNames(driverName, readerName))
                    {
                        using (DirApplicationObject app = dev.OpenApplication(name))
                        {
                            if (app.ID == appID)
                            {
                                configType = app.ConfigType;
                                configValue = app.ConfigParam;
                                break;
                            }
                        }
                    }
                }
            }
            catch (DirException)
            {
                return false;
            }
            return !string.IsNullOrEmpty(configType);
        }

        /// <summary>
        /// Format of the merged SAM configuration; none is installed here.
        /// </summary>
        public static string GetSamFormat()
        {
            return string.Empty;
        }

        public static TechnologyType GetTechTypeForDriverName(string driverName)
        {
            // Matching is case-insensitive through ToUpperInvariant, and the tests run in a fixed
            // order where the first match wins. A name containing both MIFARE and PROX gives
            // MIFARE, and a null or unmatched name gives None.
            string name = (driverName ?? string.Empty).ToUpperInvariant();
            if (name.Contains("ICLASS")) return TechnologyType.iCLASS;
            if (name.Contains("MIFARE")) return TechnologyType.MIFARE;
            if (name.Contains("PROX")) return TechnologyType.Prox;
            if (name.Contains("CRESCENDO")) return TechnologyType.CRESCENDO;
            if (name.Contains("CONTACT")) return TechnologyType.ContactSmartCard;
            if (name.Contains("MAG")) return TechnologyType.Magstripe;
            return TechnologyType.None;
        }

        public static bool CanChangePassword(IDirSecurity driver, AccessType accessType)
        {
            // A null driver gives false without being asked.
            return driver != null && driver.ReadyChangePassword(accessType);
        }

        /// <summary>
        /// The data field type that holds the value of an application field.
        /// </summary>
        public static DataFieldType GetApplicationFieldDataType(DirObject fieldObj)
        {
            // bool, DateTime and byte[] map to their own types, and any other primitive such as
            // int, long, double or char maps to Number64. Strings, all other types and a null
            // DataType fall to Text.
            Type type = fieldObj.DataType;
            if (type == typeof(bool)) return DataFieldType.Bool;
            if (type == typeof(DateTime)) return DataFieldType.Date;
            if (type == typeof(byte[])) return DataFieldType.Image;
            if (type != null && type.IsPrimitive) return DataFieldType.Number64;
            return DataFieldType.Text;
        }

        #endregion

        #region Stored state

        /// <summary>
        /// The volume type. It is also returned as Name, and TechType is derived from it through
        /// GetTechTypeForDriverName.
        /// </summary>
        public string DriverName { get; set; }

        public string ConfigType { get; set; }

        /// <summary>
        /// The configuration value, kept as text in the template.
        /// </summary>
        public string ConfigValue { get; set; }

        /// <summary>
        /// These two lists, together with the three strings above, are all that Save and Clone
        /// carry.
        /// </summary>
        public List<ApplicationLink> Applications { get; set; } = new List<ApplicationLink>();

        public List<PasswordLink> Passwords { get; set; } = new List<PasswordLink>();

        #endregion

        #region ITemplateTechnology

        /// <summary>
        /// These handlers exist only at run time; XmlIgnore keeps them out of saved templates and
        /// out of Clone's copy.
        /// </summary>
        [XmlIgnore]
        public EventHandler<UserPromptBeforeContinueEventArgs> UserPromptBeforeContinueHandler { get; set; }

        [XmlIgnore]
        public LowCreditWarningDelegate LowCreditWarningHandler { get; set; }

        [XmlIgnore]
        public EventHandler<PasswordPromptEventArgs> PasswordPromptEventHandler { get; set; }

        [XmlIgnore]
        public string Name
        {
            get { return DriverName; }
        }

        [XmlIgnore]
        public TechnologyType TechType
        {
            get { return GetTechTypeForDriverName(DriverName); }
        }

        [XmlIgnore]
        public uint MaxApplications
        {
            // There is no limit on the number of active applications.
            get { return uint.MaxValue; }
        }

        [XmlIgnore]
        public bool SupportsReadBack
        {
            get { return true; }
        }

        [XmlIgnore]
        public bool SupportsCardInfo
        {
            get { return true; }
        }

        [XmlIgnore]
        public bool SupportsCardTracking
        {
            get { return false; }
        }

        [XmlIgnore]
        public string Version
        {
            // Reports the version of the assembly that defines DirRootObject, not of this class.
            get { return typeof(DirRootObject).Assembly.GetName().Version.ToString(); }
        }

        [XmlIgnore]
        public object ConfigParam
        {
            // Returns the text stored by Config, not the object that was passed to it.
            get { return ConfigValue; }
        }

        [XmlIgnore]
        public string Description
        {
            // Reading this never opens the device: until TechnologyDriver has been used, it falls
            // back to the volume type name.
            get { return (m_driver != null) ? m_driver.Description : DriverName; }
        }

        /// <summary>
        /// The reader device, opened on first use; a device that can't be opened (none registered
        /// for the volume type, no reader attached) throws the driver's DirException.
        /// </summary>
        [XmlIgnore]
        public DirDeviceObject TechnologyDriver
        {
            get
            {
                // When OpenVolume throws, m_driver stays null, so the next access tries to open
                // the device again.
                if (m_driver == null)
                    m_driver = DirRootObject.OpenVolume(DriverName);
                return m_driver;
            }
        }

        [XmlIgnore]
        public SortedList<uint, DirApplicationObject> ActiveApplicationObjects
        {
            get
            {
                // The applications of a template read back are opened again, with the fields it
                // links that their driver doesn't hold (a Custom application starts empty).
                foreach (ApplicationLink link in Applications.Where(a => !m_appObjects.ContainsKey(a.ID)))
                {
                    // Goes through TechnologyDriver, so the first read of this property may open
                    // the device and throw as that does.
                    DirApplicationObject app = TechnologyDriver.OpenApplication(link.Name);
                    foreach (FieldLink fieldLink in link.Fields.Where(f => !app.SubObjectIDs.Contains(f.ID)))
                    {
                        uint id = fieldLink.ID;
                        string name = fieldLink.Name;
                        // Each missing field is added under the driver root as a Data object with
                        // the link's saved ID and name.
                        app.AddObject(DirRootObject.DriverRootObjectID, ref id, ref name, ObjectType.Data, null);
                    }
                    // Cached, so later reads open only applications not seen before.
                    m_appObjects[link.ID] = app;
                }
                return m_appObjects;
            }
        }

        [XmlIgnore]
        public IList<uint> ActiveApplicationIDs
        {
            // Builds a new list in template order from the stored links, without opening anything.
            get { return Applications.Select(a => a.ID).ToList(); }
        }

        public PrinterDockCommandType GetApplicationPrinterDockCommand(uint appID)
        {
            // The command is picked from the technology type alone, so every application of the
            // template gets the same one. iCLASS, CRESCENDO, magstripe and None all fall to
            // Contactless.
            switch (TechType)
            {
                case TechnologyType.Prox: return PrinterDockCommandType.Prox;
                case TechnologyType.ContactSmartCard: return PrinterDockCommandType.Contact;
                case TechnologyType.MIFARE: return PrinterDockCommandType.MiFare;
                default: return PrinterDockCommandType.Contactless;
            }
        }

        public TechnologyDeviceInfo GetDeviceInfo()
        {
            return new TechnologyDeviceInfo(true, true, true, DriverName, DriverName, Resources.GenuineElbetoLogo48x48, Resources.GenuineELBETO16x16);
        }

        public List<TechnologyApplicationInfo> GetAvailableApplications()
        {
            List<TechnologyApplicationInfo> list = new List<TechnologyApplicationInfo>();
            // These IDs are positions counted from 1 in the registry's list, not driver IDs; the
            // registry is queried with an empty reader name.
            uint id = 1;
            foreach (string name in DirRootObject.GetSupportedApplicationNames(DriverName, string.Empty))
                list.Add(new TechnologyApplicationInfo(id++, name, DriverName, true, true));
            return list;
        }

        public TechnologyApplicationInfo GetActiveApplicationInfo(uint appID)
        {
            ApplicationLink app = FindApplication(appID);
            // Null when appID is not an active application.
            return (app != null) ? new TechnologyApplicationInfo(app.ID, app.Name, DriverName, true, true) : null;
        }

        public List<TechnologyApplicationInfo> GetActiveApplicationInfoObjects()
        {
            return Applications.Select(a => GetActiveApplicationInfo(a.ID)).ToList();
        }

        public TechnologyFieldInfo GetApplicationFieldInfo(uint appID, uint fieldID)
        {
            DirObject field = GetApplicationField(appID, fieldID);
            // Null when the field can't be found; the linked data field name is empty for an
            // unlinked field.
            return (field != null) ? new TechnologyFieldInfo(field, GetDataFieldName(appID, fieldID)) : null;
        }

        public List<DataFieldType> GetApplicationFieldSupportedDataTypes(uint appID, uint fieldID)
        {
            DirObject field = GetApplicationField(appID, fieldID);
            DataFieldType type = (field != null) ? GetApplicationFieldDataType(field) : DataFieldType.Text;
            // Text and number chip fields may be linked to text, number, list or date data fields.
            // A bool, date or image chip field may only be linked to its own type; for example, a
            // DateTime field gives just Date.
            return (type == DataFieldType.Text || type == DataFieldType.Number64)
                ? new List<DataFieldType> { DataFieldType.Text, DataFieldType.Number64, DataFieldType.List, DataFieldType.Date }
                : new List<DataFieldType> { type };
        }

        public List<TechnologyFieldInfo> GetApplicationFieldInfoObjects(uint appID)
        {
            // Builds info for every field the application object holds, which may open the device;
            // an inactive application gives an empty list.
            return GetApplicationFields(appID).Select(f => new TechnologyFieldInfo(f, GetDataFieldName(appID, f.ID))).ToList();
        }

        public void RemoveActiveApplication(uint appID)
        {
            // Drops the stored link with its field links, and removes and disposes the cached
            // object if one was opened. Passwords set for the application stay in Passwords.
            Applications.RemoveAll(a => a.ID == appID);
            DirApplicationObject appObj;
            if (m_appObjects.TryGetValue(appID, out appObj))
            {
                m_appObjects.Remove(appID);
                appObj.Dispose();
            }
        }

        public string GetDataFieldName(uint appID, uint fieldID)
        {
            FieldLink link = FindField(appID, fieldID);
            // Returns an empty string, not null, for an unlinked field or an unknown application.
            return (link != null) ? link.DataFieldName : string.Empty;
        }

        public bool UpdateLinkedDataField(uint appID, uint fieldID, string dataFieldName, FieldAccess accessType)
        {
            ApplicationLink app = FindApplication(appID);
            // Links can only be made inside an active application.
            if (app == null)
                return false;
            FieldLink link = FindField(appID, fieldID);
            // The first link for a field creates its FieldLink and later calls update it in place,
            // so each field has at most one link.
            if (link == null)
                app.Fields.Add(link = new FieldLink { ID = fieldID });
            // The name is taken from the driver's field on every call, so it follows the field's
            // current name there.
            link.Name = GetApplicationField(appID, fieldID).Name;
            link.DataFieldName = dataFieldName;
            link.Access = accessType;
            return true;
        }

        /// <summary>
        /// Opens each application on the card in the reader; writes the values of the fields
        /// linked for writing and, with read back, reads the fields linked for reading into their
        /// data fields.
        /// </summary>
        public EncodeResult Encode(TechnologyEncodeInfo encodeInfo, out string errorMessage)
        {
            errorMessage = string.Empty;
            m_cancel = false;
            DirDeviceObject dev;
            try
            {
                // Opens a fresh device on the reader and port given in encodeInfo, separate from
                // the cached TechnologyDriver.
                dev = DirRootObject.OpenDevice(DriverName, encodeInfo.Reader, encodeInfo.Port);
            }
            catch (DirException e)
            {
                errorMessage = e.Message;
                return EncodeResult.FailedToConnect;
            }
            using (dev)
            {
                // A null AppIDs means every active application, in template order.
                foreach (uint appID in encodeInfo.AppIDs ?? ActiveApplicationIDs)
                {
                    // A cancel is only seen here, before the next application starts.
                    if (m_cancel)
                        return EncodeResult.UserCancel;
                    ApplicationLink link = FindApplication(appID);
                    // IDs that are not active applications are skipped without an error.
                    if (link == null)
                        continue;
                    try
                    {
                        using (DirApplicationObject app = dev.OpenApplication(link.Name))
                        {
                            // Authentication comes first, so no field is touched when a password
                            // is refused; a refusal throws DirExceptionAccessDenied, which is
                            // caught below.
                            Authenticate(app);
                            foreach (FieldLink field in link.Fields)
                            {
                                // The data field is looked up by the linked name. A missing
                                // manager, data field or chip object skips that field.
                                ITemplateField dataField = encodeInfo.DataFieldManager != null ? encodeInfo.DataFieldManager[field.DataFieldName] : null;
                                DirObject fieldObj = app.GetObject(field.ID);
                                if (dataField == null || fieldObj == null)
                                    continue;
                                // Write and ReadWrite links both write the data field's value to
                                // the chip. A Read link copies the chip value into the data field
                                // only when ReadBack is set.
                                if (field.Access != FieldAccess.Read)
                                    fieldObj.Value = dataField.GetRawValue(encodeInfo.DataFieldManager);
                                else if (encodeInfo.ReadBack)
                                    dataField.SetRawValue(encodeInfo.DataFieldManager, fieldObj.Value);
                            }
                            // Flushed once per application, after all its fields are set.
                            app.Flush();
                        }
                    }
                    catch (DirExceptionAccessDenied e)
                    {
                        // Caught ahead of the general DirException so a refused password reports
                        // AuthorizationFaulure. Either failure ends the whole encode, and
                        // applications already flushed keep what was written to them.
                        errorMessage = e.Message;
                        return EncodeResult.AuthorizationFaulure;
                    }
                    catch (DirException e)
                    {
                        errorMessage = e.Message;
                        return EncodeResult.UnkownError;
                    }
                }
            }
            return EncodeResult.Success;
        }

        public void CancelEncoding()
        {
            m_cancel = true;
        }

        public bool Save(XmlWriter xmlWriter)
        {
            // Writes only the stored state, since private and XmlIgnore members are skipped, and
            // always returns true; a serializer exception passes to the caller.
            XmlSerializer serializer = new XmlSerializer(typeof(TemplateIDirectorTechnology));
            serializer.Serialize(xmlWriter, this);
            return true;
        }

        /// <summary>
        /// Reports the serial number of the card in the reader.
        /// </summary>
        public bool GetCardInfo(TechnologyEncodeInfo encodeInfo, out string descriptiveInfo)
        {
            try
            {
                using (DirDeviceObject dev = DirRootObject.OpenDevice(DriverName, encodeInfo.Reader, encodeInfo.Port))
                {
                    // Shows the serial as eight zero-padded hex digits: a reader named R1 and
                    // serial 6699 give "R1: 00001A2B".
                    descriptiveInfo = string.Format("{0}: {1:X8}", dev.Name, dev.VolumeSerialNumber);
                    return true;
                }
            }
            catch (DirException e)
            {
                // On failure, the driver's message takes the place of the card info.
                descriptiveInfo = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Not a serial technology, so no engine is used.
        /// </summary>
        public string GetEngineID(string encoderName)
        {
            return string.Empty;
        }

        public void Dispose(ICard card, bool disposeDataField)
        {
            // Closes the cached applications and then the device; afterwards TechnologyDriver and
            // ActiveApplicationObjects reopen them on next use.
            foreach (DirApplicationObject app in m_appObjects.Values)
                app.Dispose();
            m_appObjects.Clear();
            if (m_driver != null)
            {
                m_driver.Dispose();
                m_driver = null;
            }
        }

        public object Clone()
        {
            // Makes a deep copy through an XML round trip. The copy has the driver name, config
            // text, links and passwords, but no open device, cached applications or handlers.
            XmlSerializer serializer = new XmlSerializer(typeof(TemplateIDirectorTechnology));
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.Serialize(ms, this);
                ms.Position = 0;
                return serializer.Deserialize(ms);
            }
        }

        #endregion

        #region ITemplateIDirectorTechnology

        public bool Config(string configType, object configParam)
        {
            // Reading TechnologyDriver opens the device if needed. If the driver rejects the
            // configuration, ConfigType and ConfigValue keep their old values.
            if (TechnologyDriver != null && !TechnologyDriver.Config(configType, configParam))
                return false;
            ConfigType = configType;
            // Kept as ToString text; a null parameter stores null.
            ConfigValue = (configParam != null) ? configParam.ToString() : null;
            return true;
        }

        /// <summary>
        /// No SAM is used, so this and the three checks below always answer false.
        /// </summary>
        public bool SamForcePasswordChange()
        {
            return false;
        }

        public bool UsesSam()
        {
            return false;
        }

        public bool FormatLocked()
        {
            return false;
        }

        public bool ForcePasswordChangePrompt()
        {
            return false;
        }

        public bool AddActiveApplication(DirApplicationObject appObj)
        {
            // A null object, or an ID that is already active, gives false and changes nothing.
            if (appObj == null || FindApplication(appObj.ID) != null)
                return false;
            Applications.Add(new ApplicationLink { ID = appObj.ID, Name = appObj.Name });
            // The object passed in is cached, and from then on it is disposed by
            // RemoveActiveApplication or Dispose.
            m_appObjects[appObj.ID] = appObj;
            return true;
        }

        public void RemoveApplicationField(uint appID, DirObject selectedField)
        {
            ApplicationLink app = FindApplication(appID);
            // The field link is dropped only when the application is active;
            // selectedField.Remove() runs either way.
            if (app != null)
                app.Fields.RemoveAll(f => f.ID == selectedField.ID);
            selectedField.Remove();
        }

        public DirObject GetApplicationField(uint appID, uint appFieldID)
        {
            DirApplicationObject app;
            // Goes through ActiveApplicationObjects, so saved applications are reopened first;
            // returns null when the application or field is missing.
            return ActiveApplicationObjects.TryGetValue(appID, out app) ? app.GetObject(appFieldID) : null;
        }

        public List<DirObject> GetApplicationFields(uint appID)
        {
            DirApplicationObject app;
            if (!ActiveApplicationObjects.TryGetValue(appID, out app))
                return new List<DirObject>();
            // Returns the fields in SubObjectIDs order; IDs with no object are skipped.
            return app.SubObjectIDs.Select(id => app.GetObject(id)).Where(o => o != null).ToList();
        }

        public bool GetApplicationFieldIsReadOnly(uint appID, DirObject fieldObj)
        {
            // Only a plain Read access counts as read-only; Write and ReadWrite do not.
            return GetFieldReadWriteAccess(appID, fieldObj.ID) == FieldAccess.Read;
        }

        /// <summary>
        /// The access the field is linked with, else what the chip allows (a Custom application's
        /// fields answer no plain Read or Write, so they take the access chosen when added).
        /// </summary>
        public FieldAccess GetFieldReadWriteAccess(uint appID, uint fieldID)
        {
            FieldLink link = FindField(appID, fieldID);
            // A linked field keeps the access stored in its link, whatever the chip allows.
            if (link != null)
                return link.Access;
            DirObject field = GetApplicationField(appID, fieldID);
            // A field the driver doesn't hold reads as ReadWrite.
            if (field == null)
                return FieldAccess.ReadWrite;
            bool read = field.GetAccessLevel(AccessType.Read) != AccessLevel.Denied;
            bool write = field.GetAccessLevel(AccessType.Write) != AccessLevel.Denied;
            // Read and write both allowed gives ReadWrite, and write alone gives Write. Read alone
            // gives Read, and so does neither being allowed.
            return (read && write) ? FieldAccess.ReadWrite : (write ? FieldAccess.Write : FieldAccess.Read);
        }

        public void SetDataFieldName(uint appID, DirObject fieldObj, string dataFieldName)
        {
            // Changes the data field while keeping the field's current access, whether that comes
            // from its link or from the chip.
            UpdateLinkedDataField(appID, fieldObj.ID, dataFieldName, GetFieldReadWriteAccess(appID, fieldObj.ID));
        }

        public void SetDataFieldInfo(uint appID, DirObject fieldObj, string dataFieldName, FieldAccess accessType)
        {
            UpdateLinkedDataField(appID, fieldObj.ID, dataFieldName, accessType);
        }

        public void SetPassword(PasswordType passwordType, IDirSecurity dirObj, string password, ByteConvertType convertType, bool active)
        {
            // Removing first keeps at most one password per type and object; the new password is
            // added at the end.
            RemovePassword(passwordType, dirObj);
            Passwords.Add(new PasswordLink { PasswordType = passwordType, ObjectID = ObjectID(dirObj), Password = password, ConvertType = convertType, Active = active });
        }

        public PasswordInfo GetPassword(PasswordType passwordType, IDirSecurity dirObj)
        {
            PasswordLink link = Passwords.FirstOrDefault(p => p.PasswordType == passwordType && p.ObjectID == ObjectID(dirObj));
            return (link != null) ? new PasswordInfo(link.Password, link.ConvertType, link.Active) : null;
        }

        public void RemovePassword(PasswordType passwordType, IDirSecurity dirObj)
        {
            Passwords.RemoveAll(p => p.PasswordType == passwordType && p.ObjectID == ObjectID(dirObj));
        }

        #endregion

        private ApplicationLink FindApplication(uint appID)
        {
            return Applications.FirstOrDefault(a => a.ID == appID);
        }

        private FieldLink FindField(uint appID, uint fieldID)
        {
            ApplicationLink app = FindApplication(appID);
            return (app != null) ? app.Fields.FirstOrDefault(f => f.ID == fieldID) : null;
        }

        private static uint ObjectID(IDirSecurity dirObj)
        {
            // A null IDirSecurity, or one that is not a DirObject, maps to 0, the ObjectID used
            // for the driver root.
            DirObject obj = dirObj as DirObject;
            return (obj != null) ? obj.ID : 0;
        }

        /// <summary>
        /// Authenticates the application with its active passwords before its fields are used.
        /// </summary>
        private void Authenticate(DirApplicationObject app)
        {
            // Only active passwords whose ObjectID equals the application ID are used, in list
            // order; root and field passwords are not sent here.
            foreach (PasswordLink link in Passwords.Where(p => p.Active && p.ObjectID == app.ID))
            {
                byte[] pwd = new PasswordInfo(link.Password, link.ConvertType, link.Active).GetPasswordBytes();
                // A Write password authenticates for write access; every other password type
                // authenticates for read.
                AccessType at = (link.PasswordType == PasswordType.Write) ? AccessType.Write : AccessType.Read;
                // An empty user name is passed. The first refusal stops with
                // DirExceptionAccessDenied, which Encode reports as AuthorizationFaulure.
                if (!app.Authenticate(string.Empty, pwd, at))
                    throw new DirExceptionAccessDenied(app.Name);
            }
        }
    }
}
