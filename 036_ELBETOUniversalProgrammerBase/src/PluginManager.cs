using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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
            set { _rootProgramDataDir = value.EndsWith(@"\") || value.EndsWith("/") ? value : value + @"\"; }
        }

        public static string PLUGIN_INSTALL_DIRECTORY
        {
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
            _pluginList = null;
        }

        /// <summary>
        /// The file version of the plug-in of that name; null when none is loaded.
        /// </summary>
        public Version GetPluginVersion(string pluginName)
        {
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
                    return !string.IsNullOrEmpty(sam.Exchange("APPLET " + pluginName));
                }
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
                        string path = dll.Contains(@"\") || dll.Contains("/") ? dll : PLUGIN_INSTALL_DIRECTORY + dll;
                        if (!File.Exists(path))
                        {
                            path = Path.Combine(Path.GetDirectoryName(typeof(PluginManager).Assembly.Location), dll);
                        }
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
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
            return plugins;
        }
    }
}
