/*
 * Holds constants, shared static flags, path builders and small helpers used across the
 * application; there are no instance members. Each path property is rebuilt on every read by
 * joining the application base directory, the user's Personal folder or the common application
 * data folder with a fixed subfolder name. The helpers cache the bytes of the null image, look for
 * replacement images in folders, build title-bar captions, map license levels to resource text and
 * parse docking-layout text into a dictionary. They also read and write the install date in two
 * places: the registry, where the value is encoded, and the settings table, where it is stored as
 * plain text. Every field is static, so all windows and threads see and change the same values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Dynamic;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.CardData;
using System.Windows.Forms;
using System.Drawing.Imaging;
using ELBETO.AsureID.Core.Properties;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Common
{
    /// <summary>
    /// Used only through the class name; every member is static or const.
    /// </summary>
    public class Global
    {
        #region Constants

        internal const Int32 MinRecords = 50;
        internal const string NATIVE_DATABASE_NAME = "AsureID";
        /// <summary>
        /// Has the same text as NEW_TEMPLATE_NAME. TemplateField.IsClonedField compares a field's
        /// TableName with this marker, so a field whose table is still the marker counts as cloned
        /// whatever the template is called.
        /// </summary>
        internal const string CLONED_TABLE_MARKER = "#NEW#TEMPLATE#";
        internal const string NEW_TEMPLATE_NAME = "#NEW#TEMPLATE#";
        /// <summary>
        /// Each display name below has a DB_ partner holding the column name. SystemFields and
        /// DBSystemFields list four of these pairs in the same order, so the same index picks
        /// matching entries in both lists.
        /// </summary>
        internal const string RECORD_ID_NAME = "Record ID";
        internal const string DB_RECORD_ID_NAME = "RecordID";
        internal const string PRINT_COUNT_NAME = "Print Count";
        internal const string DB_PRINT_COUNT_NAME = "PrintCount";
        internal const string PRINT_DATE_NAME = "Print Date";
        internal const string DB_PRINT_DATE_NAME = "PrintDateTime";
        internal const string PRINT_BY_NAME = "Print By";
        internal const string DB_PRINT_BY_NAME = "PrintBy";
        internal const string VOIDED_NAME = "Voided";
        internal const string DB_VOIDED_NAME = "VoidFlag";
        internal const string VOID_DATE_NAME = "Void Date";
        internal const string DB_VOID_DATE_NAME = "VoidDateTime";
        internal const string VOID_BY_NAME = "Void By";
        internal const string DB_VOID_BY_NAME = "VoidBy";

        internal const string PELVERO_PHOTO_NAME = "Photo";
        internal const string PELVERO_DB_PHOTO_NAME = "#PHOTO#";
        internal const string PELVERO_DB_EMPID_NAME = "EMPID";

        internal const string PELVERO_LIST_KEY_NAME = "KEY";
        internal const string PELVERO_LIST_VALUE_NAME = "VALUE";

        internal const string FOLDER_TABLE_NAME = "#FOLDER#";

        internal const string DATA_VIEW_TEMPLATE_NAME = "Template Name";
        internal const string DATA_VIEW_DB_TEMPLATE_NAME = "#TEMPLATE#NAME#";
        
        internal const string GEPP_PHOTO_NAME = "Photo";
        internal const string GEPP_DB_PHOTO_NAME = "#PHOTO#";
        internal const string GEPP_SIGNATURE_NAME = "Signature";
        internal const string GEPP_DB_SIGNATURE_NAME = "#SIGNATURE#";
        /// <summary>
        /// Used as the registry value name in the install-date methods and also as the key looked
        /// up in the settings table.
        /// </summary>
        internal const string INSTALL_DATE = "InstallDate";
        
        /// <summary>
        /// These are static fields rather than const, so other code can change the limits at run
        /// time and every reader sees the new value.
        /// </summary>
        internal static int MaxRecords = 500000;
        internal static int MaxQueryRecords = 5000;
        
        public const string INVALID_LIST_VALUE_PREFIX = "*[";
        public const string INVALID_LIST_VALUE_SUFFIX = "]";
        #endregion

        #region Paths
        /// <summary>
        /// Stays null until GetNullImageBytes first runs; after that the same array is returned on
        /// every call.
        /// </summary>
        private static byte[] _nullImageBytes = null;
        /// <summary>
        /// Read once, when the class is first used. The base directory normally ends with a
        /// separator, and the path properties below depend on this because they append folder names
        /// directly.
        /// </summary>
        private static string basePath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// UserPath is per user (the Personal folder), while AppUserPath is shared by all users
        /// (common application data). Both end with a backslash, so the properties below append
        /// subfolder names with no separator.
        /// </summary>
        private static string UserPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\ELBETO Global\\Asure ID\\";
        private static string AppUserPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\ELBETO Global\\Asure ID\\";
        // Note that these roots are identical for 32 bit and 64 bit. 
        private static string ELBETOMachinePath = "HKEY_LOCAL_MACHINE\\Software\\ELBETO Global\\";
        
        /// <summary>
        /// Shared UI state that other code sets and reads. Because the fields are static, a flag
        /// that is left set stays set for every window until something resets it.
        /// </summary>
        public static object TheDataFieldTree = null;
        public static List<string> DraggingFieldNames = new List<string>();
        public static bool systemFieldsTemplateSpecialCase = false;
        public static bool TemplateIsLoading = false;
        public static bool MassDelete = false;
        public static bool IgnoreAppletModified = false;
        public static bool EntryControlPopulated = false;

        /// <summary>
        /// ELBETO Standard Registry HKEY for AsureID
        /// </summary>
        public static string UserRegPath = "HKEY_LOCAL_MACHINE\\Software\\ELBETO Global\\Asure ID\\";
        public static string CurrentUserID = string.Empty;
        public static string PelveRoTenantID = string.Empty;

        /// <summary>
        /// AppPath and ProviderPath both return the same base directory. AppUserRegPath returns the
        /// public, writable UserRegPath field, so assigning that field also moves the key that
        /// GetInstallDateFromRegistry reads.
        /// </summary>
        static internal string AppPath => basePath;
        static internal string AppUserRegPath => UserRegPath;
        static internal string ProviderPath => basePath;
        /// <summary>
        /// Has no trailing separator. A base of C:\App\ gives C:\App\Database, so callers must add
        /// a separator before a file name.
        /// </summary>
        public static string DatabasePath => basePath + "Database";
     
        /// <summary>
        /// Gallery templates sit in the shared data folder, while UserTemplatePath below sits in
        /// the per-user Personal folder.
        /// </summary>
        static internal string TemplateGalleryPath =>  AppUserPath + "Templates\\Gallery";

        static internal string UserTemplatePath => UserPath + "Templates";

        static internal string GarderioBackgroundPath => AppUserPath + "Images\\Asure ID Backgrounds";

        /// <summary>
        /// File-wide path to shared user data; feature originally introduced for scenario where 
        /// users wish to keep template files on shared server location.
        /// </summary>
        public static string AppDataUserPath => AppUserPath;

        public static string AsureIDCompanyLogoDirectory => AppPath + "Images\\CompanyLogo";
        /// <summary>
        /// GetOverrideImage scans these wizard folders and the splash-screen folder below for a
        /// replacement image.
        /// </summary>
        public static string AsureIDWizardSidebarImageDirectory => AppPath + "Images\\Wizard\\Sidebar";
        public static string AsureIDWizardHeaderImageDirectory => AppPath + "Images\\Wizard\\Header";

        public static string AsureIDSplashScreenImageDirectory => AppPath + "Images\\SplashScreen";

        /// <summary>
        /// Currently only called from the Device Manager
        /// </summary>
        public static string AsureIDSmartChipImageLocation => AppPath + "Images\\SmartChip";

        /// <summary>
        /// Calls Config.GetStringValue on every access and stores nothing, so each read reflects
        /// the configuration at that moment.
        /// </summary>
        public static string DorneNorCMSPath => Config.GetStringValue("DorneNorCMSURL");

        #endregion

        #region System and DB nomenclature
        /// <summary>
        /// These lists are mutable and shared. Adding to one list without adding to the other
        /// breaks the index pairing with DBSystemFields.
        /// </summary>
        public static List<string> SystemFields = new List<string>() { PRINT_COUNT_NAME, PRINT_DATE_NAME, PRINT_BY_NAME, RECORD_ID_NAME };
        public static List<string> DBSystemFields = new List<string>() { DB_PRINT_COUNT_NAME, DB_PRINT_DATE_NAME, DB_PRINT_BY_NAME, DB_RECORD_ID_NAME };

        #endregion

        #region Product Naming
        public static string LDAP_KEY_NAME = "distinguishedName";
        public static string LDAP_OBJECT_CLASS = "person";
        public static string AD_OBJECT_CLASS = "organizationalPerson";
        /// <summary>
        /// 389 and 636 are the well-known ports for plain LDAP and for LDAP over TLS, matching the
        /// two protocol prefixes below.
        /// </summary>
        public static string LDAP_PORT = "389";
        public static string LDAP_SECURE_PORT = "636";
        public static string LDAP_PROTOCOL_NAME = "LDAP://";
        public static string LDAP_SECURE_PROTOCOL_NAME = "LDAPS://";
        public static string LDAP_DOMAIN = string.Empty;
        public static string LDAP_SITE = string.Empty;
        /// <summary>
        /// Taken from resources once, during static initialization, so a later change of UI culture
        /// does not update it.
        /// </summary>
        public static string AsureIDProductName = Core.Properties.Resources.AsureIDProductName;

        public static string AsureIDNameWithVersion
        {
            get
            {
                return string.Format("{0} {1}", AsureIDProductName, 
                    Assembly.GetExecutingAssembly().GetName().Version.ToString().Substring(0,1) /*Major*/);
            }
        }
        #endregion

        #region Product Constants
 
        /// <summary>
        /// A public static field, so other code can switch it at run time.
        /// </summary>
        public static bool LASER_FUNCTIONALITY_DISABLED = true;

        #endregion

        #region Reserverd Control Messages

        /// <summary>
        /// These messages are plain string identifiers. Any code that matches on them compares the
        /// text, so changing a value changes what every receiver matches.
        /// </summary>
        public const string TemplateDeletedMessage = "TemplateDeleted";
        public const string TemplateRenamedMessage = "TemplateRenamed";

        public const string KeyManagementRefresh = "KeyManagementRefresh";
        public const string InstallEncoderConfigPackage = "InstallEncoderConfigPackage";
        public const string InstallPluginPackage = "InstallPluginPackage";
        public const string CheckSamFirmwareUpgradeRequired = "CheckSamFirmwareUpgradeRequired";

        public const string iClassSeCheckUnsecuredEncoder = "iClassSeCheckUnsecuredEncoder";
		public const string iClassSeSelectedEncoderChanged = "iClassSeSelectedEncoderChanged";

        public const string ImportKeysFromCP1000 = "ImportKeysFromCP1000";
        public const string SyncStandardCP1000Keysets = "SyncStandardCP1000Keysets";
        public const string WorkOrderManagerReloadPlugins = "WorkOrderManagerReloadPlugins";
        public const string ReaderConfigReloadPlugins = "ReaderConfigReloadPlugins";
        public const string ReaderConfigLoadApplets = "ReaderConfigLoadApplets";
        public const string DockPanelChanged = "DockPanelChanged";

		#endregion

		#region Registry and database methods
        /// <summary>
        /// On the first call, saves the NullImage resource into a memory stream and keeps the
        /// bytes. Every later call returns that same array instance, so a caller that modifies the
        /// array modifies it for everyone.
        /// </summary>
        public static byte[] GetNullImageBytes()
        {
            if (_nullImageBytes == null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // RawFormat keeps the encoding the resource was stored in, instead of
                    // converting the image to another format.
                    Core.Properties.Resources.NullImage.Save(stream, Core.Properties.Resources.NullImage.RawFormat);
                    _nullImageBytes = stream.ToArray();
                }
            }
            return _nullImageBytes;
        }


        public static Bitmap getLocalizedDecoratedSideBarImage()
        {
            // Returns the Side_Bar resource unchanged.
            return Core.Properties.Resources.Side_Bar;
        }
        
        public static Bitmap getWizardHeaderIcon()
        {
            return Core.Properties.Resources.Icon;
        }

        /// <summary>
        /// Picks the folder for the requested image kind and returns the first file that exists and
        /// loads as an image. It returns null for an unknown kind, for a folder that is missing or
        /// unreadable, or when no file loads.
        /// </summary>
        public static Image GetOverrideImage(ImageOverrideType imageType)
        {
            string[] filePaths = new string[] { };
            try
            {
                switch (imageType)
                {
                    case ImageOverrideType.SplashScreen:
                        filePaths = System.IO.Directory.GetFiles(Global.AsureIDSplashScreenImageDirectory);
                        break;

                    case ImageOverrideType.WizardSidebar:
                        filePaths = System.IO.Directory.GetFiles(Global.AsureIDWizardSidebarImageDirectory);
                        break;

                    case ImageOverrideType.WizardHeader:
                        filePaths = System.IO.Directory.GetFiles(Global.AsureIDWizardHeaderImageDirectory);
                        break;

                    default:
                        return null;
                }
            }
            catch
            {
                // Directory.GetFiles throws when the folder is missing or access is denied; either
                // case is treated as having no override.
                return null;
            }
            
            // Files are tried in the order Directory.GetFiles returns them, and that order is not
            // guaranteed to be sorted. A file that is not an image throws inside Image.FromFile
            // and is skipped.
            foreach (string filePath in filePaths)
                try
                {
                    if (System.IO.File.Exists(filePath))
                        return Image.FromFile(filePath);
                }
                catch { } 

           
            return null;
        }

        /// <summary>
        /// Uses the text after the last directory separator as the template name. For example, path
        /// C:\T\Badge.xml with applet "Design" gives "Design - Badge.xml - &lt;product&gt;". With a
        /// null or empty path the result is "Design - &lt;product&gt;", or only the product name
        /// when the applet name is empty.
        /// </summary>
        public static string CreateAsureIDTitleBarCaption(string activeTemplatePath, string activeAppletName)
        {
            int lastIndexOfPathSeperator = activeTemplatePath == null ? -1 : activeTemplatePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            // If the path has no separator, or ends with one, the whole path is kept as the
            // template name; for example, "C:\T\" stays "C:\T\".
            string templateName = (lastIndexOfPathSeperator >= 0 && lastIndexOfPathSeperator < (activeTemplatePath.Length - 1))
                                   ?
                                   activeTemplatePath.Substring(lastIndexOfPathSeperator + 1)
                                   :
                                   activeTemplatePath;
            return (activeTemplatePath == null || (activeTemplatePath.Length == 0))
                ? (activeAppletName.Equals(string.Empty) ? string.Format("{0}", AsureIDProductName) : string.Format("{0} - {1}", activeAppletName, AsureIDProductName))
                : string.Format("{0} - {1} - {2}", activeAppletName, templateName, AsureIDProductName);
        }

        /// <summary>
        /// Passes straight to Data.DataField.CreateValidDBName. TemplateField builds its
        /// card-record keys through this method, so its output decides which record column a field
        /// reads and writes.
        /// </summary>
        public static string CreateValidDBName(string fieldName)
        {
            return Data.DataField.CreateValidDBName(fieldName);
        }

        /// <summary>
        /// Maps each listed level to its localized resource string. Any other level falls back to
        /// the enum member name.
        /// </summary>
        public static string GetLicenseLevelString(AsureIDLicenseLevel level)
        {
            switch (level)
            {
                case AsureIDLicenseLevel.Solo:
                    return Core.Properties.Resources.LicenseLevelSolo;

                case AsureIDLicenseLevel.Express:
                    return Core.Properties.Resources.LicenseLevelExpress;

                case AsureIDLicenseLevel.Enterprise:
                    return Core.Properties.Resources.LicenseLevelEnterprise;

                case AsureIDLicenseLevel.Exchange:
                    return Core.Properties.Resources.LicenseLevelExchange;

                case AsureIDLicenseLevel.Embedded:
                    return Core.Properties.Resources.LicenseLevelEmbedded;

                case AsureIDLicenseLevel.DeveloperEncoding:
                    return Core.Properties.Resources.LicenseLevelDeveloperExchange;

                case AsureIDLicenseLevel.DorneNor:
                    return Core.Properties.Resources.LicenseLevelDorneNor;

                case AsureIDLicenseLevel.CP1000_Edition:
                    return Core.Properties.Resources.LicenseLevelCP1000;

                default:
                    return level.ToString();
            }
        }

        /// <summary>
        /// Processes a string extracted from docking layout config file and returns visibility state and size parameters.
        /// </summary>
        /// <param name="stringFile"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetDockingPropertiesValueForLoad(string stringFile)
        {
            // Builds a dictionary in which each visibility entry maps a panel name to the text
            // after the first colon. Width and Height go under the fixed keys "Width" and
            // "Height".
            Dictionary<string, string> dockingLayoutProperties = new Dictionary<string, string>();
            // Get pairs that contain Visibility-Size settings and remove whitespaces.
            string[] byteDockingLayout = stringFile.Split('|').Select(a => a.Trim()).Where(a => a.Contains("Visibility") || a.Contains("Size")).ToArray();
            foreach (var item in byteDockingLayout) {
                // A segment that mentions both words goes down the Visibility branch. Visibility
                // entries use Add, so the same panel name appearing twice throws an
                // ArgumentException.
                if (item.Contains("Visibility")) {
                    // Format eg -> 'PeopleandServices.Toolbox.ed8c6549-bc88-4f28-ac2b-608d4b61248f:Visibility=True'
                    string[] visibilityPart = item.Split(':');
                    if (visibilityPart[1] != null) {
                        // Get name:visiblity
                        dockingLayoutProperties.Add(visibilityPart[0].Trim(), visibilityPart[1].Trim());
                    }
                } else if (item.Contains("Size")) {
                    string[] sizePart = item.Split(':');
                    // For a segment such as "Size:{Width=198,Height=1058}", the text after the
                    // first colon splits on commas into "{Width=198" and "Height=1058}".
                    string[] widthHeightValue = sizePart[1].Split(',');
                    foreach (var v in widthHeightValue) {
                        if (v.Contains("Width")) {
                            // Format eg -> {Width=198,Height=1058}
                            string[] widthValue = v.Split('=');
                            if (!string.IsNullOrEmpty(widthValue[1])) {
                                // Strips the opening brace from the key, so "{Width=198" is stored
                                // as Width -> 198. Later Size segments overwrite this entry
                                // instead of throwing.
                                dockingLayoutProperties[widthValue[0].Replace("{","").Trim()] = widthValue[1].Trim();
                            }
                        } else if (v.Contains("Height")) {
                            string[] heightValue = v.Split('=');
                            if (!string.IsNullOrEmpty(heightValue[1])) {
                                // Strips the closing brace from the value, so "Height=1058}" is
                                // stored as Height -> 1058.
                                dockingLayoutProperties[heightValue[0].Trim()] = heightValue[1].Replace("}", "").Trim();
                            }
                        }
                    }
                }
            }
            return dockingLayoutProperties;
        }
        #endregion

        #region iClassSE
        /// <summary>
        /// Return the initial install date read from the registry, or <see cref="DateTime.MinValue"/>
        /// if no value is stored there.
        /// </summary>
        /// <returns></returns>
        public static DateTime GetInstallDateFromRegistry()
        {
            // Registry.GetValue returns the supplied default when the value is missing and null
            // when the key is missing. Convert.ToString turns both into an empty string, which
            // gives DateTime.MinValue.
            String installDateString = Convert.ToString(Registry.GetValue(UserRegPath, INSTALL_DATE, string.Empty));
            // Otherwise, the stored text is decoded with License.KeyEncoder.Decode, parsed as an
            // Int64 and turned back into a DateTime with FromBinary, which reverses
            // GetInstallDateToSave. Decoding and parsing errors reach the caller.
            if (String.IsNullOrEmpty(installDateString))
                return DateTime.MinValue;

            // Exctract the date value from encrypted string of registy value for install date.
            //It is expected that, if there is any exception occurred in decoding(decrypt) string, it will be handled by the caller method.
            return DateTime.FromBinary(Int64.Parse((License.KeyEncoder.Decode(installDateString))));
        }

        /// <summary>
        /// Put the initial install date to registry.
        /// </summary>
        /// <param name="installDate">The date value to store in the registry.</param>
        public static void PutInstallDateToRegistry(DateTime installDate)
        {
            // Any exception is logged at Information level and not rethrown, so callers cannot
            // tell whether the value was written.
            try
            {
                // This subkey is written as a literal relative to LocalMachine. Reassigning
                // UserRegPath changes where the date is read from but not where it is written.
                RegistryKey hkSecKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ELBETO Global\\Asure ID", true);
                // Registry values should be encrypted.
                string installDateString = GetInstallDateToSave(installDate);
                // An empty encoded string is not written, so the existing registry value is left
                // as it was.
                if (!String.IsNullOrEmpty(installDateString))
                    hkSecKey.SetValue(INSTALL_DATE, installDateString);
            }
            catch (Exception excep)
            {
                Logging.Instance.LogException(null, System.Diagnostics.TraceEventType.Information, excep);
            }
        }

        /// <summary>
        /// Get the Date value stored in settings table in the database.
        /// </summary>
        /// <returns>Date value stored in settings table of database.</returns>
        public static DateTime GetInstallDateFromSettings()
        {
            // Returns DateTime.MinValue when the setting or its value is missing. Unlike the
            // registry path, the value here is not decoded.
            AppData.Config setting = Settings.GetSetting(INSTALL_DATE);
            if (setting == null)
                return DateTime.MinValue;

            string installDateString = setting.ConfigValue;
            if (String.IsNullOrEmpty(installDateString))
                return DateTime.MinValue;

            // Try to parse in native language.
            long binaryDate;
            // A plain integer is read as DateTime.ToBinary output, which is the form
            // GetInstallDateToSave produces before encoding.
            if (Int64.TryParse(installDateString, out binaryDate))
                return DateTime.FromBinary(binaryDate);
            else
            {
                // Text that is not an integer is tried first with en-US date formats and then with
                // the current culture. If both attempts fail, the exception from the second one
                // reaches the caller.
                DateTime retValue;
                try
                {
                    // Try to parse in U.S format
                    retValue = DateTime.Parse(installDateString, System.Globalization.CultureInfo.GetCultureInfo("en-US").DateTimeFormat);
                }
                catch
                {
                    // Try to parse in current culture info
                    retValue = DateTime.Parse(installDateString);
                }

                return retValue;
            }
        }

        /// <summary>
        /// Convert the install date value to armoured string.
        /// </summary>
        /// <param name="installDate">Date value which should be converted to string to save.</param>
        /// <returns>Armoured string from <paramref name="installDate"/>.</returns>
        public static string GetInstallDateToSave(DateTime installDate)
        {
            // Turns the date into its ToBinary Int64, writes that number as decimal text and
            // encodes it. GetInstallDateFromRegistry reverses these steps.
            return License.KeyEncoder.Encode(Convert.ToString(installDate.ToBinary()));
        }
        #endregion
    }
}
