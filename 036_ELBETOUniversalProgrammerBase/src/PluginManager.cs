/*
 * Keeps one process-wide set of technology plug-ins read from PluginConfig.xml, kept in a
 * SortedList by ID, and installs, removes and uploads them. Instance makes the single manager on
 * first use; PluginList loads on first read, and ReloadPlugins only drops the list so the next
 * read loads it again. Install and uninstall edit the same XML file under RootProgramDataDir and
 * extract package files under its Plugins folder, while the SAM methods each open a dispatcher for
 * the named encoder, exchange text commands with its SAM and dispose both. Failures are logged and
 * turned into false, null or a result code instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Xml;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// The technology plug-ins of the work-order encoder, by plug-in ID, as PluginConfig.xml in
    /// the program data folder lists them:
    /// &lt;Plugins&gt;&lt;Plugin Name="iCLASS" Dll="..." Class="..." ID="1" /&gt;&lt;/Plugins&gt;.
    /// A Dll value without a folder is looked for in the plug-in folder, then beside this assembly.
    /// </summary>
    public class PluginManager
    {
        /// <summary>
        /// Default root under the common application data folder; the setter below may replace it
        /// before the plug-ins load.
        /// </summary>
        private static string _rootProgramDataDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\ELBETO Global\Asure ID\";
        private static PluginManager _instance = null;
        private SortedList<uint, ITechnologyPlugin> _pluginList = null;

        /// <summary>
        /// Raised while plug-in assemblies go to the SAM.
        /// </summary>
        public event EventHandler<ProgressDialogEventArgs> PluginUploadProgressNotification;

        public static string RootProgramDataDir
        {
            get { return _rootProgramDataDir; }
            // Adds a trailing backslash when neither separator ends the value, e.g. "D:\Data"
            // becomes "D:\Data\" and "D:/Data/" stays as is; a null value throws. Changing it does
            // not reload plug-ins already loaded.
            set { _rootProgramDataDir = value.EndsWith(@"\") || value.EndsWith("/") ? value : value + @"\"; }
        }

        public static string PLUGIN_INSTALL_DIRECTORY
        {
            // Built on each get, so it follows RootProgramDataDir changes.
            get { return RootProgramDataDir + @"Plugins\"; }
        }

        public static string PLUGIN_CONFIG_FILE_DIRECTORY
        {
            get { return RootProgramDataDir; }
        }

        public static PluginManager Instance
        {
            get
            {
                // Made on the first get and kept for the life of the process.
                if (_instance == null)
                {
                    _instance = new PluginManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Loaded on first use; ReloadPlugins reads the config again.
        /// </summary>
        public SortedList<uint, ITechnologyPlugin> PluginList
        {
            get
            {
                if (_pluginList == null)
                {
                    _pluginList = LoadPlugins();
                }
                return _pluginList;
            }
        }

        public void ReloadPlugins()
        {
            // Only drops the cached list; assemblies loaded by LoadFrom stay loaded in the
            // process.
            _pluginList = null;
        }

        /// <summary>
        /// The file version of the plug-in of that name; null when none is loaded.
        /// </summary>
        public Version GetPluginVersion(string pluginName)
        {
            // Searches in ID order and takes the first exact, case-sensitive name match; the
            // version returned is the assembly version of the plug-in's type.
            foreach (ITechnologyPlugin plugin in PluginList.Values)
            {
                if (plugin.PluginName == pluginName)
                {
                    return plugin.GetType().Assembly.GetName().Version;
                }
            }
            return null;
        }

        /// <summary>
        /// Whether the applet assemblies of the plug-in are on the encoder's SAM.
        /// </summary>
        public bool AppletDllsExistOnSam(string encoderName, string pluginName)
        {
            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(encoderName))
                using (QuaroFen.Smartcard.CardEdge.Artemis.ArtemisSam sam = dispatcher.GetArtemisSam())
                {
                    // Any non-empty answer to the APPLET query counts as present; an exception,
                    // such as no encoder, is logged and also gives false.
                    return !string.IsNullOrEmpty(sam.Exchange("APPLET " + pluginName));
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }
        }

        /// <summary>
        /// Sends the applet assemblies of the plug-in to the encoder's SAM.
        /// </summary>
        public AssemblyUploadResult UploadAppletDllsToSam(string encoderName, string pluginName)
        {
            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(encoderName))
                using (QuaroFen.Smartcard.CardEdge.Artemis.ArtemisSam sam = dispatcher.GetArtemisSam())
                {
                    // Every .dll directly in Plugins\<pluginName>, without subfolders, is sent
                    // whole as one hex-encoded UPLOAD exchange; a missing folder throws and gives
                    // Error, and files sent before a failure stay on the SAM.
                    foreach (string dll in Directory.GetFiles(PLUGIN_INSTALL_DIRECTORY + pluginName, "*.dll"))
                    {
                        // The progress event is raised before each file, with its name and 0; the
                        // null check covers having no handlers.
                        if (PluginUploadProgressNotification != null)
                            PluginUploadProgressNotification(this, new ProgressDialogEventArgs(Path.GetFileName(dll), 0));
                        sam.Exchange("UPLOAD " + Helper.ByteArrayToHexString(File.ReadAllBytes(dll)));
                    }
                }
                return AssemblyUploadResult.Success;
            }
            catch (QuaroFen.Smartcard.CardEdge.Artemis.ArtemisMessageException ex)
            {
                // SamManager decides whether the encoder's message means out of memory; any other
                // encoder message is a plain Error.
                return SamManager.ProcessOutOfMemoryExceptions(ex, encoderName) ? AssemblyUploadResult.OutOfMemory : AssemblyUploadResult.Error;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return AssemblyUploadResult.Error;
            }
        }

        /// <summary>
        /// Removes the applet assemblies the encoder does not need from its SAM.
        /// </summary>
        public void ClearAllNonEssentialAssembliesFromSam(string encoderName)
        {
            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(encoderName))
                using (QuaroFen.Smartcard.CardEdge.Artemis.ArtemisSam sam = dispatcher.GetArtemisSam())
                {
                    // One command does all of the clearing; a failure is only logged.
                    sam.Exchange("CLEARAPPLETS");
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
        }

        /// <summary>
        /// Installs a plug-in package: a zip holding the plug-in's files and a PluginConfig.xml with
        /// its Plugin entries, which join the installed config. restartRequired when the plug-in
        /// was loaded already (its assembly stays loaded until the program restarts).
        /// </summary>
        public PluginInstallResult InstallPluginPackage(IFormatStore formatStore, string encoderName, string packagePath, bool overwriteExisting, out string pluginName, out bool restartRequired)
        {
            // Defaults to the package file name, e.g. "iCLASS.zip" gives "iCLASS"; each Plugin
            // entry below replaces it, so the last entry's Name is returned.
            pluginName = Path.GetFileNameWithoutExtension(packagePath);
            restartRequired = false;
            try
            {
                using (ZipArchive package = ZipFile.OpenRead(packagePath))
                {
                    ZipArchiveEntry configEntry = package.GetEntry("PluginConfig.xml");
                    // Returns before the installed config or any file is touched.
                    if (configEntry == null)
                        return PluginInstallResult.ConfigMissingFile;
                    XmlDocument packageConfig = new XmlDocument();
                    using (Stream stream = configEntry.Open())
                        packageConfig.Load(stream);

                    XmlDocument installed = new XmlDocument();
                    // The installed config must already exist; a load failure ends in UnkownError.
                    installed.Load(PLUGIN_CONFIG_FILE_DIRECTORY + "PluginConfig.xml");
                    foreach (XmlElement plugin in packageConfig.DocumentElement.SelectNodes("Plugin"))
                    {
                        pluginName = plugin.GetAttribute("Name");
                        // An installed entry matches by its ID attribute, e.g. a package Plugin
                        // with ID="1" replaces the installed ID 1.
                        XmlNode existing = installed.DocumentElement.SelectSingleNode(string.Format("Plugin[@ID='{0}']", plugin.GetAttribute("ID")));
                        if (existing != null)
                        {
                            // Returning here discards the in-memory merge: the config is saved and
                            // files are extracted only after this loop.
                            if (!overwriteExisting)
                                return PluginInstallResult.FileAlreadyExists;
                            installed.DocumentElement.RemoveChild(existing);
                            restartRequired = true;
                        }
                        installed.DocumentElement.AppendChild(installed.ImportNode(plugin, true));
                    }

                    foreach (ZipArchiveEntry entry in package.Entries)
                    {
                        // Entries with an empty Name are zip folders; the config entry is merged
                        // instead of copied. Other files keep their zip paths under the plug-in
                        // folder and overwrite existing ones.
                        if (entry.Name.Length > 0 && entry != configEntry)
                        {
                            string target = Path.Combine(PLUGIN_INSTALL_DIRECTORY, entry.FullName);
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            entry.ExtractToFile(target, true);
                        }
                    }
                    // Saved last, so if an extraction throws the installed config stays as it was,
                    // while files already extracted remain.
                    installed.Save(PLUGIN_CONFIG_FILE_DIRECTORY + "PluginConfig.xml");
                }
                return PluginInstallResult.Success;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return PluginInstallResult.UnkownError;
            }
        }

        /// <summary>
        /// Loads an encoder configuration file (counters, credits) onto the encoder, or keeps it
        /// for later when the encoder is not there.
        /// </summary>
        public bool InstallEncoderConfigPackage(IDataManager dataManager, string encoderName, string packagePath)
        {
            UploadResult result = ConfigFileManager.UploadConfigFile(dataManager.EncoderConfigDataMan, encoderName, packagePath);
            // Stored in the database for later and already uploaded count as success along with a
            // direct upload.
            return result == UploadResult.Success || result == UploadResult.CounterStoredInDB || result == UploadResult.CounterAlreadyUploaded;
        }

        /// <summary>
        /// Takes the plug-in out of the installed config; it is gone after ReloadPlugins.
        /// </summary>
        public bool UninstallPlugin(string encoderName, ITechnologyPlugin plugin)
        {
            try
            {
                XmlDocument installed = new XmlDocument();
                installed.Load(PLUGIN_CONFIG_FILE_DIRECTORY + "PluginConfig.xml");
                // The entry is found by the plug-in's ID; false when the config has none. Only the
                // config entry goes, and the plug-in's files stay in the folder.
                XmlNode entry = installed.DocumentElement.SelectSingleNode(string.Format("Plugin[@ID='{0}']", plugin.PluginID));
                if (entry == null)
                    return false;
                installed.DocumentElement.RemoveChild(entry);
                installed.Save(PLUGIN_CONFIG_FILE_DIRECTORY + "PluginConfig.xml");
                // Clears the cache so the next PluginList read leaves the plug-in out.
                ReloadPlugins();
                return true;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }
        }

        private SortedList<uint, ITechnologyPlugin> LoadPlugins()
        {
            SortedList<uint, ITechnologyPlugin> plugins = new SortedList<uint, ITechnologyPlugin>();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(PLUGIN_CONFIG_FILE_DIRECTORY + "PluginConfig.xml");
                foreach (XmlNode node in xmlDoc.DocumentElement.SelectNodes("Plugin"))
                {
                    try
                    {
                        string dll = node.Attributes["Dll"].Value;
                        // A Dll value holding a separator is used as given; a bare name is tried
                        // in the plug-in folder, then beside this assembly, e.g. "Mifare.dll"
                        // gives Plugins\Mifare.dll and otherwise <assembly folder>\Mifare.dll.
                        string path = dll.Contains(@"\") || dll.Contains("/") ? dll : PLUGIN_INSTALL_DIRECTORY + dll;
                        if (!File.Exists(path))
                        {
                            path = Path.Combine(Path.GetDirectoryName(typeof(PluginManager).Assembly.Location), dll);
                        }
                        // CreateInstance ignores case in the class name; each entry has its own
                        // try, so a bad entry, or a second one with an ID already added (Add
                        // throws), is logged and skipped while the rest load.
                        ITechnologyPlugin plugin = (ITechnologyPlugin)Assembly.LoadFrom(path).CreateInstance(node.Attributes["Class"].Value, true);
                        plugin.SetProgramDataRootDirectory(RootProgramDataDir);
                        plugins.Add(uint.Parse(node.Attributes["ID"].Value), plugin);
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing or unreadable config gives an empty list, which PluginList caches
                // until ReloadPlugins.
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
            return plugins;
        }
    }
}
