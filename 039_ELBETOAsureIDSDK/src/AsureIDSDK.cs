/*
 * Exposes a static facade over the installed card application: it reads the install path from the
 * registry, stores database connection settings, sets the thread culture, opens the application
 * database and starts the program's card design view. AsureIDSDK.Initialize runs the startup
 * sequence in a fixed order (culture, PreOpen, optional update, Open, license tracking) and raises
 * InitializationEvent around any database update. A CardEncoding instance holds device names and
 * credentials, which EncodeCard applies to each technology object of the card's first template
 * card before it hands off to the printing-layer encoder. The static encoding helpers share one
 * device string format, "reader - port", which GetReadersAndPorts and GetDefaultDevice build and
 * ParseReaderAndPortFromDeviceString splits. The TalneVel helpers configure, reserve, fill and
 * flush one application on an iCLASS device from a TalneVelApplicationInfo.
 */
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Smartcard.CardEdge.Artemis;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.iDirector;
using ELBETO.UniversalProgrammer.Base;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;
using QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer;
using System;
using UserAuthentication = ELBETO.UniversalProgrammer.Base.UserAuthentication;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;

namespace ELBETO.AsureID.SDK
{
    /// <summary>
    /// Stateless entry points; all the state they touch lives in ConnectionParameters, the thread
    /// culture and the objects that Initialize opens.
    /// </summary>
    public static class AsureIDSDK
    {
        /// <summary>
        /// Fallback culture for Initialize when the language code passed in is null or empty.
        /// </summary>
        private const string DEFAULT_LANG_CODE = "en-US";

        /// <summary>
        /// Reads HKLM\SOFTWARE\ELBETO Global\Asure ID, value InstallPath, and returns the empty
        /// string at the first missing level.
        /// </summary>
        public static string InstallPath
        {
            get
            {
                var installPath = String.Empty;

                // Each key level is checked before it is opened. A missing key or InstallPath
                // value yields an empty string, which Launch treats as not installed. Key names
                // compare without case, as the registry does (Mono lists them in lower case).
                var sfKey = Registry.LocalMachine;
                if (sfKey.GetSubKeyNames().Contains("SOFTWARE", StringComparer.OrdinalIgnoreCase))
                {
                    sfKey = sfKey.OpenSubKey("SOFTWARE");
                    if (sfKey.GetSubKeyNames().Contains("ELBETO Global", StringComparer.OrdinalIgnoreCase))
                    {
                        sfKey = sfKey.OpenSubKey("ELBETO Global");
                        if (sfKey.GetSubKeyNames().Contains("Asure ID", StringComparer.OrdinalIgnoreCase))
                        {
                            sfKey = sfKey.OpenSubKey("Asure ID");
                            // The value is converted with ToString, so a value of any registry
                            // type becomes text.
                            if (sfKey.GetValue("InstallPath") != null)
                                installPath = sfKey.GetValue("InstallPath").ToString();
                        }
                    }
                }
                return installPath;
            }
        }

        /// <summary>
        /// Each Set*DataSource method first sets DBType, then fills in the fields that type uses,
        /// and writes to the registry last so that the stored values are complete. Fields that an
        /// earlier call set for another type stay as they were.
        /// </summary>
        public static void SetNativeAccessDataSource(string dbPath, string password)
        {
            ConnectionParameters.DBType = ConnectionParameters.DatabaseType.NativeAccess;
            ConnectionParameters.DataSource = dbPath;
            ConnectionParameters.DatabasePassword = password;
            // Persists the static ConnectionParameters values; without this call the settings last
            // only for the current process.
            ConnectionParameters.WriteValuesToRegistry();
        }

        public static void SetNativeMsSqlDataSource(string serverName, string initialCatalog, string userName, string password, bool useWindowsAuthentication)
        {
            ConnectionParameters.DBType = ConnectionParameters.DatabaseType.NativeMsSql;
            // With Windows authentication the stored user name and password are left unchanged;
            // SQL Server authentication turns integrated security off.
            if (!useWindowsAuthentication)
            {
                ConnectionParameters.DatabasePassword = password;
                ConnectionParameters.DatabaseUserID = userName;
                ConnectionParameters.UseIntegratedSecurity = false;
            }
            else
            {
                ConnectionParameters.UseIntegratedSecurity = true;
            }
            // The server name goes into DataSource and the catalog into DatabaseName for both
            // authentication modes.
            ConnectionParameters.DataSource = serverName;
            ConnectionParameters.DatabaseName = initialCatalog;
            ConnectionParameters.WriteValuesToRegistry();
        }

        public static void SetNativeOracleDataSource(string serverName, string sid, string port, string userName, string password)
        {
            // For Oracle the SID goes into DatabaseName, and the port is stored as the string the
            // caller passes.
            ConnectionParameters.DBType = ConnectionParameters.DatabaseType.NativeOracle;
            ConnectionParameters.DatabasePassword = password;
            ConnectionParameters.DatabaseUserID = userName;
            ConnectionParameters.DataSource = serverName;
            ConnectionParameters.DatabaseName = sid;
            ConnectionParameters.DataSourcePort = port;
            ConnectionParameters.WriteValuesToRegistry();
        }

		/// <summary>
		/// Returns the AsureID language code preference setting
		/// </summary>
		public static string GetAsureIdLangCode()
		{
			// The result is whatever is stored under "LanguageCode"; the parameterless Initialize
			// treats null or empty as en-US.
			return DA.Config.GetStringValue("LanguageCode");
		}

        /// <summary>
        /// This method returns the operating system's language code with region
        /// </summary>
        public static string GetOsLangCodeWithRegion()
        {
            return CultureInfo.CurrentUICulture.Name; // e.g. en-US
        }

        /// <summary>
        /// This method returns the operating system's major. language code
        /// </summary>
        public static string GetOsMajorLangCode()
        {
            // Only the text before the first hyphen is kept: "zh-Hans-CN" gives "zh". The
            // invariant culture, whose Name is empty, gives "".
            return CultureInfo.CurrentUICulture.Name.Split('-')[0]; // e.g. en
        }

        // We're going to create a custom type of event handler, that lets us provide details about what action is occurring with the SDK
        public static event EventHandler<InitializationEventArgs> InitializationEvent;

        // This is the custom EventArgs derived class
        public class InitializationEventArgs : EventArgs
        {
            /// <summary>
            /// Set once in the constructor and exposed read-only, so a handler cannot change the
            /// action it is told about.
            /// </summary>
            private readonly InitializationAction _initializationAction;

            public InitializationAction InitializationAction => _initializationAction;

            public InitializationEventArgs(InitializationAction Action)
            {
                _initializationAction = Action;
            }
        }

        /// <summary>
        /// An enumeration providing the various actions that can occur within the initialization process that may be useful to observe from a calling application
        /// </summary>
        public enum InitializationAction
        {
            DatabaseUpdateStarted,
            DatabaseUpdateComplete,
            NativeDatabaseOpen,
            LicenseCheckComplete,
        }

        /// <summary>
        /// Calling this method sets the language according to the AsureID language setting
        /// </summary>
        public static bool Initialize()
        {
            // Always sets the language: a stored code such as "fr-FR" becomes the culture, and an
            // empty stored value falls back to en-US.
            return Initialize(true, GetAsureIdLangCode());
        }

        /// <param name="setLanguage">set the language according to the passed in language code</param>
        /// <param name="langCode">If set to null, set to US English</param>
        public static bool Initialize(bool setLanguage, string langCode)
        {
            if (setLanguage)
            {
                // CultureInfo.GetCultureInfo throws CultureNotFoundException for a code it does
                // not recognise, so a bad code stops Initialize before the database is touched.
                Thread.CurrentThread.CurrentCulture = string.IsNullOrEmpty(langCode)
                    ? CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE)
                    : CultureInfo.GetCultureInfo(langCode);

                // The UI culture copies the formatting culture, so resources and number or date
                // formats follow the same code.
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            }

            // PreOpen comes before the update check, and Open comes after any update, so the
            // database is opened only once it is current.
            DA.Database.PreOpen();

            if (ApplicationDatabaseStatus.UpdateRequired == DA.Database.UpdateDatabaseRequired())
            {
                // The started and complete events frame the update call. If the update throws,
                // only the started event will have been raised.
                OnInitializationEvent(InitializationAction.DatabaseUpdateStarted);

                DA.Database.UpdateDatabaseAndTemplates(null);

                OnInitializationEvent(InitializationAction.DatabaseUpdateComplete);
            }

            DA.Database.Open();
            // License tracking starts after the database is open; the return value is the license
            // validity as it stands at that point.
            LicenseTracker.Instance.Initialize();

            return LicenseManager.LicenseValid;
        }

        private static void OnInitializationEvent(InitializationAction Action)
        {
            // The event is static, so the sender is null; with no subscribers nothing is raised.
            InitializationEvent?.Invoke(null, new InitializationEventArgs(Action));
        }
    }

    /// <summary>
    /// The three static properties are shared by all callers and keep their values between
    /// launches, so Launch(userID, password) reuses any AsureIDLocation set earlier.
    /// </summary>
    public class CardDesign
    {
        public static string AsureIDLocation { get; set; }
        public static string UserName { get; set; }
        public static string Password { get; set; }

        public static void Launch()
        {
            // An AsureIDLocation given is used; without one the install path comes from the
            // registry.
            var installPath = String.IsNullOrEmpty(AsureIDLocation) ? AsureIDSDK.InstallPath : AsureIDLocation;
            // Only the empty string counts as not installed: an unset registry value gives "",
            // which throws here before any process starts.
            if (installPath == string.Empty)
            {
                throw new Exception("Asure ID is not installed");
            }

            // The executable name is joined with a backslash, so a location such as "C:\Apps"
            // gives "C:\Apps\AsureID.exe".
            var asureIdExe = String.Format("{0}\\{1}", installPath, "AsureID.exe");
            // The credentials go on the command line without quoting, so a value containing a
            // space splits into separate arguments.
            // The option names are the ones AsureID.exe's CmdLineInfo parses.
            var argString = "-us=" + UserName + " " +
                                "-ps=" + Password + " " +
                                "-ap=" + "\"Card Design\"" + " " +
                                "-te=" + "" + " " +
                                "-kv=" + "";
            // Process.Start returns as soon as the program is started; Launch does not wait for it
            // or check its exit code.
            Process.Start(asureIdExe, argString);
        }

        public static void Launch(string userID, string password)
        {
            UserName = userID;
            Password = password;
            Launch();
        }


        public static void Launch(string asureIDLocation, string userID, string password)
        {
            AsureIDLocation = asureIDLocation;
            UserName = userID;
            Password = password;
            Launch();
        }
    }

    /// <summary>
    /// Wraps the printing-layer CardEncoding. Instance members carry per-encoder device choices and
    /// credentials, while static members query or configure iDirector drivers directly.
    /// </summary>
    public class CardEncoding
    {
        //properties we are using in the SDK
        public const string IDIR_CHIP_TYPE_PROX = "PROX";
        public const string IDIR_CHIP_TYPE_ICLASS = "iCLASS";
        public const string IDIR_CHIP_TYPE_MIFARE = "MiFare";
        internal const string IDIR_ELBETO_ACCESS_APP_NAME = "ELBETO Access Control";
        internal const string IDIR_READ_CSN_APP_NAME = "Read CSN";
        internal const string IDIR_CUSTOM_APP_NAME = "Custom";
        internal const string IDIR_MERGE_READER_NAME = "ELBETO Merge Reader";
        internal const string IDIR_MERGE_APP_NAME = "ELBETO Merge/SAM";
        internal const string IDIR_TALNEVEL_APP_NAME = "NorvoLio Playback";
        //Internal properties we are using. 
        internal const string IDIR_READ_CSN_FORMATS_PROP_NAME = "SerialNumber";


        //SDK classes
        private static bool IClassSeInitialized;
        /// <summary>
        /// Replaced by null in CancelEncoding; EncodeCard's finally block checks for that.
        /// </summary>
        ELBETO.AsureID.Printing.CardEncoding _cardEncoding;

        public event EventHandler<PasswordPromptEventArgs> PasswordPromptEventHandler;
        public event EventHandler<EncodingErrorEventArgs> EncodingErrorEventHandler;

        public string iClassDeviceName { get; set; }
        public string MiFareDeviceName { get; set; }
        public string ProxDeviceName { get; set; }
        public string CP1000DeviceName { get; set; }
        public string CkMiniDeviceName { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Write-only from outside; EncodeCard reads it to authenticate the user for iCLASS SE
        /// technology objects.
        /// </summary>
        public string Password { private get; set; }

        public CardEncoding()
        {
            // No user is passed here, so UserName and Password stay null unless the caller sets
            // them.
            _cardEncoding = new ELBETO.AsureID.Printing.CardEncoding();
        }
        public CardEncoding(string userName,string password)
        {
           // The same credentials go both to the inner encoder's User and to this object's
           // properties used by EncodeCard.
           _cardEncoding = new ELBETO.AsureID.Printing.CardEncoding(null,new User {UserID=userName,Password=password }); 
            UserName = userName;
            Password = password;
        }
        /// <summary>
        /// This method is for encoding Cards
        /// </summary>
        /// <param name="iClassSeDataManager">Data manager used for the iCLASS SE encoding</param>
        /// <param name="card">Pass in a card object with all the data you have in a template</param>
        /// <returns>True if encoding is successful otherwise false</returns>
        public bool EncodeCard(ELBETO.UniversalProgrammer.Base.IDataManager iClassSeDataManager, Card card)
        {

            // A null card returns false without attaching any handlers.
            if (card != null)
            {
                //For initializing the CardManager in AsureId
                card.CardManager.SetCurrentCardRecord(card);

                try
                {
                    // Caller handlers are attached only for this call and removed in finally, so
                    // repeated calls do not stack subscriptions.
                    _cardEncoding.PromptForSamPassword += PasswordPromptEventHandler;
                    _cardEncoding.EncodingErrorNotification += EncodingErrorEventHandler;

                    var cardTemplate = card.CardManager.CardTemplate;
                    // Only the first card of the template is configured and encoded.
                    var cardTech = cardTemplate.Cards[0];

                    foreach (var tech in cardTech.TechnologyObjects)
                    {
                        //Check if the object type is iDirector Template, if so, it would have access to setting the Encoder
                        if (tech is ITemplateIDirectorTechnology)
                        {
                            var techType = tech.TechType;
                            // For iDirector objects, the device name configured for the matching
                            // technology is written into every object of that type; an empty name
                            // falls back to the default device, or throws if there is none.
                            switch (techType)
                            {
                                case TechnologyType.iClass:
                                    SetDeviceForTechType(card.Template, TechnologyType.iClass, iClassDeviceName);
                                    break;

                                case TechnologyType.MiFare:
                                    SetDeviceForTechType(card.Template, TechnologyType.MiFare, MiFareDeviceName);
                                    break;

                                case TechnologyType.Prox:
                                    SetDeviceForTechType(card.Template, TechnologyType.Prox, ProxDeviceName);
                                    break;
                            }
                        }
                        else if (tech is TemplateIseTechnology)
                        {
                            if (!IClassSeInitialized)
                            {
                                // PluginManager gets its data directory before ReloadPlugins runs,
                                // so the plugins load from the user's application data path.
                                if (tech as TemplateIseTechnology != null)
                                {
                                    PluginManager.RootProgramDataDir = Global.AppDataUserPath;
                                    PluginManager.Instance.ReloadPlugins();

                                    IClassSeInitialized = true;
                                }
                            }
                            // Runs on every call for each SE object, even after plugins are
                            // loaded, using the stored UserName and Password.
                            UserAuthentication.AuthenticateAsureIdUser(UserName, Password, true);
                            //Since the IClass_SE will have passwords, it needs to go into another passwords dialog box that will have authentication credentials to connect to the IClass_SE
                            (tech as TemplateIseTechnology).SelectedEncoderName = CP1000DeviceName;
                        }
                        else if (tech is TemplateMiniTechnology)
                        {
                            (tech as TemplateMiniTechnology).SelectedEncoderName = CkMiniDeviceName;
                        }
                    }
                    // Encoding starts only once the technology passwords are obtained; if that
                    // step returns false, EncodeCard returns false without encoding.
                    if (_cardEncoding.GetTechnologyPasswords(cardTech.TechnologyObjects))
                    {
                        string outstring;

                        // The result of StandaloneSmartCardEncode is returned directly, and the
                        // out message is discarded.
                        return _cardEncoding.StandaloneSmartCardEncode(iClassSeDataManager, cardTech, false, false, 0,
                            out outstring);
                    }
                }
                catch (Exception exception)
                {
                    // Any exception from configuring or encoding is shown in a message box and
                    // turned into false, so callers see no exception.
                    MessageBox.Show(exception.Message, "Error");
                    return false;
                }
                finally
                {
                    // A cancel leaves no encoder to detach from.
                    if (_cardEncoding != null)
                    {
                        _cardEncoding.PromptForSamPassword -= PasswordPromptEventHandler;
                        _cardEncoding.EncodingErrorNotification -= EncodingErrorEventHandler;
                    }
                }
            }

            return false;
        }

        public void CancelEncoding()
        {
            // After cancelling, the encoder is dropped, so a second cancel does nothing.
            if (_cardEncoding != null)
            {
                _cardEncoding.CancelEncoding();
                _cardEncoding = null;
            }
        }

        #region Encoding Utility Functions

        /// <summary>
        /// This method gets of all of a technology's supported formats
        /// </summary>
        public static string[] GetSupportedFormats(TechnologyType techType)
        {
            try
            {
                // Opens the access-control application on the driver picked for the technology;
                // any failure, such as a missing driver, gives an empty array.
                var application = (DirDriverObject)DirRootObject.OpenApplication(GetDriverNameForTechType(techType), IDIR_ELBETO_ACCESS_APP_NAME);
                return application.SupportedConfigTypes;
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// This method gets a list of all the card reader devices that are configured for the machine
        /// </summary>
        public static string[] GetReadersAndPorts(TechnologyType techType)
        {
            var devices = new List<string>();

            // For iClass, MiFare and Prox each reader is listed once per port: reader "R1" with
            // ports "COM1" and "COM2" gives "R1 - COM1" and "R1 - COM2". A reader with no ports
            // adds nothing.
            foreach (var reader in GetReaders(techType))
            {
                if (techType == TechnologyType.iClass ||
                    techType == TechnologyType.MiFare ||
                    techType == TechnologyType.Prox)
                {
                    foreach (var port in GetPorts(techType, reader))
                    {
                        devices.Add($"{reader} - {port}");
                    }
                }
                else
                {
                    // Other technologies, such as iCLASS SE, list bare reader names, which have no
                    // " - port" part.
                    devices.Add(reader);
                }
            }
            return devices.ToArray();
        }

        /// <summary>
        /// This method returns a system iDirectory volume name for the technology enum
        /// </summary>
        public static string GetDriverNameForTechType(TechnologyType techType)
        {
            // Every type other than Prox and MiFare maps to the iCLASS driver, including iCLASS
            // SE.
            switch (techType)
            {
                case TechnologyType.Prox:
                    return IDIR_CHIP_TYPE_PROX;

                case TechnologyType.MiFare:
                    return IDIR_CHIP_TYPE_MIFARE;

                default:
                    return IDIR_CHIP_TYPE_ICLASS;
            }
        }

        /// <summary>
        /// This method returns a technology enum matching the provided system driver(volume) name
        /// </summary>
        public static TechnologyType GetTechTypeForDriverName(String driverName)
        {
            return TemplateIDirectorTechnology.GetTechTypeForDriverName(driverName);
        }

        /// <summary>
        /// This method gets a list of the card serial number formats supported
        /// by the Read CSN application
        /// </summary>
        public static string[] GetCardSerialNumberFormats()
        {
            // Not wrapped in try: a failure to open the application propagates to the caller.
            using (DirApplicationObject application = DirRootObject.OpenApplication(IDIR_CHIP_TYPE_ICLASS, IDIR_READ_CSN_APP_NAME))
            {
                var formats = new List<string>(3);

                // Property 1 is the same one ReadCardSerialNumber sets as the output format, so
                // its value list is the set of allowed formats.
                foreach (var format in (object[])application.GetProperty(1u).ValueList)
                {
                    formats.Add((string)format);
                }
                return formats.ToArray();
            }
        }

        /// <summary>
        /// This method returns the card's serial number in the selected format
        /// </summary>
        public static EncodeResult ReadCardSerialNumber(TechnologyType techType, string serialNumFormat, string device, out string cardSerialNumber)
        {
            // Starts empty, so every failed path returns an empty serial number.
            cardSerialNumber = string.Empty;
            try
            {
                string reader;
                string port;

                // A malformed device string throws here, and the general catch below turns that
                // into Failed.
                if (!ParseReaderAndPortFromDeviceString(device, out reader, out port))
                    throw new DirExceptionPortNotFound(device);

                using (DirDeviceObject driver = DirRootObject.OpenDevice(GetDriverNameForTechType(techType), reader, port))
                {
                    using (DirApplicationObject application = driver.OpenApplication(IDIR_READ_CSN_APP_NAME))
                    {
                        // set Serial Number format to output
                        application.GetProperty(1u).Value = serialNumFormat;

                        // Only the first object is used. If there are none, control falls through
                        // to Failed.
                        foreach (var o in application.GetObject(IDIR_READ_CSN_FORMATS_PROP_NAME))
                        {
                            cardSerialNumber = o.StringValue;
                            return EncodeResult.Success;
                        }
                    }
                }
            }
            catch (DirExceptionFailedConnectVolume)
            {
                return EncodeResult.FailedToConnect;
            }
            catch
            {
            }

            return EncodeResult.Failed;
        }

        /// <summary>
        /// This method returns application data reported by ELBETO Access Control(HAC)
        /// </summary>
        public static EncodeResult ReadELBETOAccessApplication(TechnologyType techType, string format, string device, out SortedList<string, object> formatValueTable)
        {
            // The table is created before any step that can fail, so callers get an empty table,
            // not null, on failure.
            formatValueTable = new SortedList<string, object>();
            DirApplicationObject application = null;
            try
            {
                string reader;
                string port;

                if (!ParseReaderAndPortFromDeviceString(device, out reader, out port))
                    throw new DirExceptionPortNotFound(device);

                var driver = DirRootObject.OpenDevice(GetDriverNameForTechType(techType), reader, port);
                if (driver != null)
                {
                    using (driver)
                    {
                        application = driver.OpenApplication(IDIR_ELBETO_ACCESS_APP_NAME);

                        if (application != null)
                        {
                            using (application)
                            {
                                // Authentication is tried with a null password, so only objects
                                // readable without one pass.
                                string pass = null;

                                // If Config rejects the format, the method returns Failed with an
                                // empty table.
                                if (application.Config(format, null))
                                {
                                    foreach (var objId in application.SubObjectIDs)
                                    {
                                        // obtain the current sub object
                                        var obj = application.GetObject(objId);
                                        // determine if it's readable and authorized
                                        if (obj.GetAccessLevel() != AccessLevel.Unreadable && !obj.ReadyAccess() && !obj.Authenticate(null, pass))
                                        {
                                            return EncodeResult.AuthorizationFaulure;
                                        }

                                        // SortedList keys are the object names, kept in sorted
                                        // order; a repeated name throws ArgumentException, which
                                        // none of the catch blocks here handle.
                                        formatValueTable.Add(obj.Name, obj.Value);
                                    }

                                    return EncodeResult.Success;
                                }

                            }
                        }


                    }
                }
            }
            catch (DirExceptionWrongPassword)
            {
                return EncodeResult.AuthorizationFaulure;
            }
            catch (DirExceptionFailedConnectVolume)
            {
                return EncodeResult.FailedToConnect;
            }
            return EncodeResult.Failed;
        }

        /// <summary>
        /// Configures the application for the target reader type, reserves its memory, applies the
        /// keystroke lists, writes the three credential fields and flushes. memLocationsWrittenMsg
        /// collects one block of memory locations for each field written.
        /// </summary>
        public static EncodeResult WriteTalneVelApplication(string targetReaderType, string device, TalneVelApplicationInfo talnevelAppInfo, string password, out string memLocationsWrittenMsg)
        {
            memLocationsWrittenMsg = string.Empty;
            try
            {
                string reader;
                string port;
                // The same password is used for every write-protected sub-object.
                string authPassword = password;

                if (!ParseReaderAndPortFromDeviceString(device, out reader, out port))
                    throw new DirExceptionPortNotFound(device);

                using (var driver = DirRootObject.OpenDevice(IDIR_CHIP_TYPE_ICLASS, reader, port))
                {
                    using (var application = driver.OpenApplication(IDIR_TALNEVEL_APP_NAME))
                    {
                        // If Config fails, Failed is returned with an empty message.
                        if (application.Config(targetReaderType, null))
                        {
                            if (application.Reserve(false))
                            {

                                // Keystroke properties are set before the sub-objects are written
                                // and flushed; null arrays leave the property unchanged.
                                SetTalneVelKeyStrokesProperties(application, "PreKeyStrokes of Credential1", talnevelAppInfo.Cred1PreKeyStrokes);
                                SetTalneVelKeyStrokesProperties(application, "PostKeyStrokes of Credential1", talnevelAppInfo.Cred1PostKeyStrokes);
                                SetTalneVelKeyStrokesProperties(application, "PreKeyStrokes of Credential2", talnevelAppInfo.Cred2PreKeyStrokes);
                                SetTalneVelKeyStrokesProperties(application, "PostKeyStrokes of Credential2", talnevelAppInfo.Cred2PostKeyStrokes);
                                SetTalneVelKeyStrokesProperties(application, "PreKeyStrokes of CardGone", talnevelAppInfo.CardGonePreKeyStrokes);
                                SetTalneVelKeyStrokesProperties(application, "PostKeyStrokes of CardGone", talnevelAppInfo.CardGonePostKeyStrokes);

                                foreach (var objId in application.SubObjectIDs)
                                {
                                    // obtain the current sub object
                                    var sObj = application.GetObject(objId);
                                    // determine if it's writable
                                    if (sObj.GetAccessLevel(AccessType.Write) != AccessLevel.Unreadable)
                                    {
                                        // The first object that cannot be authenticated ends the
                                        // method with AuthorizationFaulure, so objects already
                                        // assigned are not flushed.
                                        while (!sObj.ReadyAccess(AccessType.Write) && !sObj.Authenticate(null, authPassword, AccessType.Write))
                                        {
                                            memLocationsWrittenMsg += "Not authorized to write to this card.";
                                            return EncodeResult.AuthorizationFaulure;
                                        }

                                        switch (sObj.Name)
                                        {
                                            case "Credential1":
                                                sObj.Value = talnevelAppInfo.Credential1;
                                                break;

                                            case "Credential2":
                                                sObj.Value = talnevelAppInfo.Credential2;
                                                break;

                                            case "CardGone":
                                                sObj.Value = talnevelAppInfo.CardGone;
                                                break;

                                            default:
                                                // Names other than the three credential fields are
                                                // skipped before the memory report, so only written
                                                // fields appear in the message.
                                                continue;
                                        }

                                        //Get the memory information I wrote into.
                                        StringBuilder memLocInfSb = new StringBuilder();
                                        memLocInfSb.AppendLine($@"Field ""{sObj.Name}"" written to the following memory location(s):");
                                        // Each memory region the field maps to adds one line,
                                        // after a header line that names the field.
                                        foreach (var subSObj in sObj.MemoryMapByObjects)
                                        {
                                            memLocInfSb.AppendLine(subSObj.Description);
                                        }
                                        memLocationsWrittenMsg += memLocInfSb.ToString();

                                    }
                                }
                                // Flush runs once after every field is assigned, so values set on
                                // the sub-objects reach the card together.
                                application.Flush();
                                return EncodeResult.Success;
                            }
                            else
                                memLocationsWrittenMsg = "Unable to reserve memory space for TalneVel application.";
                            // Reached when Reserve fails; the message is replaced, not appended
                            // to.
                            return EncodeResult.Failed;

                        }
                    }
                }
            }
            catch (DirExceptionWrongPassword)
            {
                return EncodeResult.AuthorizationFaulure;
            }
            catch (DirExceptionFailedConnectVolume)
            {
                return EncodeResult.FailedToConnect;
            }
            catch (DirExceptionInvalidConfigType)
            {

            }
            return EncodeResult.Failed;
        }

        /// <summary>
        /// Errors are swallowed, so a missing or rejected keystroke property does not stop the
        /// write.
        /// </summary>
        private static void SetTalneVelKeyStrokesProperties(DirApplicationObject talnevelApp, string keyStrokePropName, string[] keyStrokeValues)
        {
            try
            {
                if (keyStrokeValues != null)
                {
                    //Configure key strokes
                    DirProperty p = talnevelApp.GetProperty(keyStrokePropName);
                    if (p != null)
                    {
                        p.Value = keyStrokeValues;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The list comes only from the Credential1 pre-keystroke property, and only when its range
        /// mode allows several values. Any failure gives an empty array.
        /// </summary>
        public static string[] GetTalneVelKeyStrokeList()
        {
            var keyStrokes = new List<string>();
            try
            {
                using (var application = DirRootObject.OpenApplication(IDIR_CHIP_TYPE_ICLASS, IDIR_TALNEVEL_APP_NAME))
                {
                    DirProperty p = application.GetProperty("PreKeyStrokes of Credential1");
                    if (p != null)
                    {
                        if (p.ValueRangeMode == DataRangeMode.Multiple || p.ValueRangeMode == DataRangeMode.LimitedMultiple)
                        {
                            // A null value list leaves the result empty; otherwise each allowed
                            // value is added through ToString.
                            if ((object[])p.ValueList != null)
                            {
                                foreach (var strokes in (object[])p.ValueList)
                                {
                                    keyStrokes.Add(strokes.ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return keyStrokes.ToArray();
        }

        /// <summary>
        /// This method returns the list of target reader types supported by the NorvoLio Playback
        /// applet.
        /// </summary>
        public static string[] GetTalneVelTargetReaderTypes()
        {
            try
            {
                using (var application = DirRootObject.OpenApplication(IDIR_CHIP_TYPE_ICLASS, IDIR_TALNEVEL_APP_NAME))
                {
                    return application.SupportedConfigTypes;
                }
            }
            catch { }
            return new string[0];
        }

        public static string[] GetConfigTypes(TechnologyType techType)
        {
            try
            {
                // Opens the technology's volume and reads its supported configuration types; any
                // failure, including a failed cast, gives an empty array.
                using (var device = DirRootObject.OpenVolume(GetDriverNameForTechType(techType)))
                {
                    return ((DirDriverObject)device).SupportedConfigTypes;
                }
            }
            catch { }
            return new string[0];
        }

        public static string AutoDetectConfigType(TechnologyType techType, string device)
        {
            var dirDriverName = GetDriverNameForTechType(techType);
            string reader;
            string port;

            // A malformed device string throws DirExceptionPortNotFound to the caller; a device
            // that yields no detected type returns the empty string.
            if (!ParseReaderAndPortFromDeviceString(device, out reader, out port))
                throw new DirExceptionPortNotFound(device);

            if (TemplateIDirectorTechnology.DetectDeviceConfigType(dirDriverName, reader, port, out string detectedConfigType, out _))
                return detectedConfigType;

            return string.Empty;
        }

        public static string GetMergeSamFormat()
        {
            return TemplateIDirectorTechnology.GetSamFormat();
        }

        public static bool GetMergeSamRequiresPassword()
        {
            using (var application = DirRootObject.OpenApplication(IDIR_CHIP_TYPE_ICLASS, IDIR_MERGE_APP_NAME))
            {
                // True when write access is not ready without authentication, meaning a password
                // has to be supplied first.
                return !application.ReadyAccess(AccessType.Write);
            }
        }

        /// <summary>
        /// This method sets the default iDirector device
        /// </summary>
        public static void SetDefaultDevice(TechnologyType techType, string device)
        {
            // verify this is a valid provider tech for iDirector plugin
            switch (techType)
            {
                case TechnologyType.Prox:
                case TechnologyType.iClass:
                case TechnologyType.MiFare:
                    {
                        string reader;
                        string port;

                        if (!ParseReaderAndPortFromDeviceString(device, out reader, out port))
                            throw new DirExceptionPortNotFound(device);

                        string driverName = GetDriverNameForTechType(techType);
                        // GetDefaultDevice reads the default back through its own
                        // TechnologyDeviceInfo built with the same arguments, so the two methods
                        // must keep these constructor arguments in step.
                        var deviceInfo = new TechnologyDeviceInfo(true, true, true, driverName, driverName, new Bitmap(48, 48), new Bitmap(16, 16));
                        deviceInfo.SetDefaultReader(reader);
                        deviceInfo.SetDefaultPort(port);
                        break;
                    }
            }
        }

        /// <summary>
        /// This method gets the default iDirector device
        /// </summary>
        public static string GetDefaultDevice(TechnologyType techType)
        {
            switch (techType)
            {
                case TechnologyType.Prox:
                case TechnologyType.iClass:
                case TechnologyType.MiFare:
                    string driverName = GetDriverNameForTechType(techType);
                    var deviceInfo = new TechnologyDeviceInfo(true, true, true, driverName, driverName, new Bitmap(48, 48), new Bitmap(16, 16));
                    string reader = deviceInfo.GetDefaultReader();
                    string port = deviceInfo.GetDefaultPort();
                    // Both parts must be non-empty; the result uses the same "reader - port" form
                    // that ParseReaderAndPortFromDeviceString accepts.
                    if (!string.IsNullOrEmpty(reader) && !string.IsNullOrEmpty(port))
                        return $"{reader} - {port}";
                    break;
            }
            // Null means no usable default, either from an unsupported type or a missing reader or
            // port.
            return null;
        }

        /// <summary>
        /// This method sets the technology device for all technologies specified their specified TechType
        /// matches the input TechType
        /// </summary>
        public static void SetDeviceForTechType(Template template, TechnologyType techType, string deviceName)
        {
            // Only the first card of the template is searched, and every object whose TechType
            // matches is updated.
            foreach (ITemplateTechnology techObj in template.CardTemplate.Cards[0].TechnologyObjects)
            {
                if (techObj.TechType == techType)
                {
                    if (string.IsNullOrEmpty(deviceName))
                    {
                        // The default replaces deviceName for the rest of the loop, so it is
                        // looked up at most once even with several matching objects.
                        deviceName = GetDefaultDevice(techObj.TechType);
                        if (string.IsNullOrEmpty(deviceName))
                            throw new Exception($"A \"{techObj.TechType}\" device must be selected or a default device must be set, before the encoding operation can be performed.");
                    }
                    var deviceInfo = techObj.GetDeviceInfo();
                    string reader;
                    string port;

                    if (!ParseReaderAndPortFromDeviceString(deviceName, out reader, out port))
                        throw new DirExceptionPortNotFound(deviceName);

                    // Port and reader are set on the object's own device info, which EncodeCard
                    // relies on to direct each technology to its encoder.
                    deviceInfo.ActivePort = port;
                    deviceInfo.ActiveReader = reader;
                }
            }
        }

        /// <summary>
        /// This method parses the technology device string into separate reader and port strings
        /// </summary>
        public static bool ParseReaderAndPortFromDeviceString(string device, out string reader, out string port)
        {
            //Sometimes this could come back null, because the Encoder list is empty. 
            if (!string.IsNullOrEmpty(device))
            {
                // Splits at the first hyphen only: "ReaderA - COM3" gives "ReaderA" and "COM3",
                // while "Reader-X - COM3" gives "Reader" and "X - COM3".
                var deviceComps = device.Split(new[] { "-" }, 2, StringSplitOptions.None);
                if (deviceComps.Length == 2)
                {
                    reader = deviceComps[0].Trim();
                    port = deviceComps[1].Trim();
                    return true;
                }
            }
            // Both out values are empty on failure, so callers that ignore the result still get
            // non-null strings.
            reader = string.Empty;
            port = string.Empty;
            return false;
        }

        private static string[] GetReaders(TechnologyType techType)
        {
            try
            {
                // if the tech is IClass_SE then retrieve
                // the list of devices from the hard coded
                // list
                if (techType == TechnologyType.IclassSe)
                    return TemplateIseTechnology.AvailableReaders.ToArray();

                // otherwise query iDirector for the device
                // list
                var devices = DirRootObject.GetSupportedDeviceNames(GetDriverNameForTechType(techType));
                // A null device list, or any exception, becomes an empty array, so
                // GetReadersAndPorts can iterate without null checks.
                return devices ?? new string[0];
            }
            catch
            {
                return new string[0];
            }
        }

        private static string[] GetPorts(TechnologyType techType, string reader)
        {
            try
            {
                // A null port list, or any exception, becomes an empty array, so a failing reader
                // adds no entries.
                return DirRootObject.GetSupportedPortNames(GetDriverNameForTechType(techType), reader) ?? new string[0];
            }
            catch
            {
                return new string[0];
            }
        }
        #endregion
    }

    /// <summary>
    /// Input for WriteTalneVelApplication. The three string fields are written to the sub-objects
    /// of the same name, and a null keystroke array leaves the matching property as it was.
    /// </summary>
    public class TalneVelApplicationInfo
    {
        /// <summary>
        /// Initialised to empty strings, so a field left unset is written as empty, not null.
        /// </summary>
        public string Credential1 = string.Empty;
        public string Credential2 = string.Empty;
        public string CardGone = string.Empty;


        public UInt16? CredentialSignature;


        public string[] Cred1PreKeyStrokes;
        public string[] Cred1PostKeyStrokes;

        public string[] Cred2PreKeyStrokes;
        public string[] Cred2PostKeyStrokes;

        public string[] CardGonePreKeyStrokes;
        public string[] CardGonePostKeyStrokes;
    }

}
