using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.Core.Reader_Configuration
{
    /// <summary>
    /// The reader configuration screen: a dock panel with the encoder, the installed reader
    /// configuration plug-ins and the stored configurations, and the selected plug-in's own control.
    /// Configurations are opened, saved and written to config cards through the selected plug-in;
    /// the plug-ins and configurations come from ReaderConfigPluginManager's data manager.
    /// </summary>
    public class ReaderConfigControl : UserControl
    {
        /// <summary>
        /// The size and visibility of the dock panel after the user changed it.
        /// </summary>
        public class DockPanelPropertiesEventArgs : EventArgs
        {
            public Size Size { get; private set; }
            public string Visibility { get; private set; }

            public DockPanelPropertiesEventArgs(Size size, string visibility)
            {
                Size = size;
                Visibility = visibility;
            }
        }

        public event EventHandler<UpdateEvent> StatusUpdate;
        public event EventHandler<DockPanelPropertiesEventArgs> DockPanelSelectedEventChanged;

        private readonly DockPanel dockPanel1 = new DockPanel { Dock = DockingStyle.Left, Width = 220, Text = "Reader Configuration" };
        private readonly ComboBoxEdit encoderCombo = new ComboBoxEdit { Name = "encoderCombo", Dock = DockStyle.Top };
        private readonly ImageComboBoxEdit pluginCombo = new ImageComboBoxEdit { Name = "pluginCombo", Dock = DockStyle.Top };
        private readonly ComboBoxEdit configurationCombo = new ComboBoxEdit { Name = "configurationCombo", Dock = DockStyle.Top };
        private readonly SpinEdit creditsEdit = new SpinEdit { Name = "creditsEdit", Dock = DockStyle.Top };
        private readonly PanelControl pluginPanel = new PanelControl { Dock = DockStyle.Fill };
        private readonly List<IReaderConfigPlugin> _plugins = new List<IReaderConfigPlugin>();
        private string _selectedEncoder;
        private bool _pluginsLoaded;

        public ReaderConfigControl()
        {
            AddLabelled(creditsEdit, "Credits on config card");
            AddLabelled(configurationCombo, "Configuration");
            AddLabelled(pluginCombo, "Reader plugin");
            AddLabelled(encoderCombo, "Encoder");
            Controls.Add(pluginPanel);
            Controls.Add(dockPanel1);
            pluginCombo.SelectedIndexChanged += (s, e) => ShowPlugin(pluginCombo.EditValue as IReaderConfigPlugin);
            encoderCombo.SelectedIndexChanged += (s, e) => SelectedEncoder = encoderCombo.SelectedItem as string;
            dockPanel1.VisibilityChanged += (s, e) => OnDockPanelChanged();
            dockPanel1.SizeChanged += (s, e) => OnDockPanelChanged();
        }

        private void AddLabelled(Control edit, string caption)
        {
            dockPanel1.Controls.Add(edit);
            dockPanel1.Controls.Add(new LabelControl { Text = caption, Dock = DockStyle.Top });
        }

        /// <summary>
        /// The data manager every applet shares through ReaderConfigPluginManager.
        /// </summary>
        public IDataManager DataManager
        {
            get { return ReaderConfigPluginManager.Instance.DataManager; }
        }

        /// <summary>
        /// The encoder the plug-ins work against; null when none is selected.
        /// </summary>
        public string SelectedEncoder
        {
            get { return _selectedEncoder; }
            set
            {
                if (_selectedEncoder == value)
                    return;
                _selectedEncoder = value;
                encoderCombo.Text = value ?? string.Empty;
                if (SelectedPlugin != null && value != null)
                    SelectedPlugin.SetCurrentReader(value);
            }
        }

        private IReaderConfigPlugin SelectedPlugin
        {
            get { return pluginCombo.EditValue as IReaderConfigPlugin; }
        }

        /// <summary>
        /// Loads the plug-ins on first use and lists the encoders and stored configurations.
        /// </summary>
        public void ControlSelected()
        {
            Enabled = true;
            if (!_pluginsLoaded)
                ReloadPlugins();
            encoderCombo.Properties.Items.Clear();
            encoderCombo.Properties.Items.AddRange(UEReaderManager.GetAvailableReaders().ToArray());
            if (_selectedEncoder == null && encoderCombo.Properties.Items.Count > 0)
                encoderCombo.SelectedIndex = 0;
            ListConfigurations();
        }

        public void ControlDeselected()
        {
            Enabled = false;
        }

        /// <summary>
        /// Loads every enabled plug-in the setup manager lists, from its file (relative ones from
        /// the plug-in folder); a plug-in that fails to load is logged and left out.
        /// </summary>
        public void ReloadPlugins()
        {
            _pluginsLoaded = true;
            string selectedName = SelectedPlugin == null ? null : SelectedPlugin.Name;
            ShowPlugin(null);
            _plugins.Clear();
            foreach (ReaderConfigPluginInfo info in DataManager.ReaderConfigSetupMan.ListAll(true).Values)
            {
                try
                {
                    string path = Path.IsPathRooted(info.FileLocation) ? info.FileLocation : PluginManager.PLUGIN_INSTALL_DIRECTORY + info.FileLocation;
                    IReaderConfigPlugin plugin = (IReaderConfigPlugin)Assembly.LoadFrom(path).CreateInstance(info.FullClassName);
                    plugin.InitializePlugin();
                    _plugins.Add(plugin);
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
            }
            pluginCombo.Properties.Items.Clear();
            foreach (IReaderConfigPlugin plugin in _plugins)
                pluginCombo.Properties.Items.Add(new ImageComboBoxItem(plugin.Name, plugin));
            int index = _plugins.FindIndex(p => p.Name == selectedName);
            pluginCombo.SelectedIndex = index >= 0 ? index : (_plugins.Count > 0 ? 0 : -1);
            OnStatusUpdate(string.Format("{0} reader plugin(s) loaded.", _plugins.Count));
        }

        private void ShowPlugin(IReaderConfigPlugin plugin)
        {
            pluginPanel.Controls.Clear();
            if (plugin == null)
                return;
            if (_selectedEncoder != null)
                plugin.SetCurrentReader(_selectedEncoder);
            if (plugin.Control != null)
            {
                plugin.Control.Dock = DockStyle.Fill;
                pluginPanel.Controls.Add(plugin.Control);
            }
        }

        private void ListConfigurations()
        {
            string text = configurationCombo.Text;
            configurationCombo.Properties.Items.Clear();
            foreach (IConfigCard card in DataManager.ReaderConfigDataMan.ListAll())
                configurationCombo.Properties.Items.Add(card.ConfigName);
            configurationCombo.Text = text;
        }

        /// <summary>
        /// Loads the configuration named in the configuration box into the plug-in that saved it.
        /// </summary>
        public bool OpenReaderConfig()
        {
            IConfigCard card = DataManager.ReaderConfigDataMan.LoadReaderConfig(configurationCombo.Text);
            IReaderConfigPlugin plugin = card == null ? null : _plugins.Find(p => p.GetType().FullName == card.FullClassName);
            if (plugin == null)
            {
                OnStatusUpdate(card == null ? "No configuration of that name is stored." : "The reader plugin of this configuration is not installed.");
                return false;
            }
            pluginCombo.EditValue = plugin;
            bool loaded = plugin.LoadConfiguration(card.ConfigData);
            OnStatusUpdate(loaded ? string.Format("Configuration {0} opened.", card.ConfigName) : "The reader plugin could not load the configuration.");
            return loaded;
        }

        /// <summary>
        /// Stores the selected plug-in's configuration under the name in the configuration box,
        /// over a stored one of the same name.
        /// </summary>
        public bool SaveReaderConfig()
        {
            string name = configurationCombo.Text;
            if (SelectedPlugin == null || string.IsNullOrEmpty(name))
            {
                OnStatusUpdate(SelectedPlugin == null ? "Please select a reader plugin." : "Please enter a configuration name.");
                return false;
            }
            IConfigCard card = DataManager.ReaderConfigDataMan.LoadReaderConfig(name) ?? DataManager.ReaderConfigDataMan.GenerateConfigCard(name);
            card.FullClassName = SelectedPlugin.GetType().FullName;
            card.ConfigData = SelectedPlugin.SaveConfiguration();
            card.Save();
            ListConfigurations();
            OnStatusUpdate(string.Format("Configuration {0} saved.", name));
            return true;
        }

        /// <summary>
        /// Writes the selected plug-in's configuration to the card on the encoder, with the number
        /// of credits entered.
        /// </summary>
        public bool CreateConfigCard()
        {
            if (!EncoderAttached() || SelectedPlugin == null)
            {
                if (SelectedPlugin == null && EncoderAttached())
                    OnStatusUpdate("Please select a reader plugin.");
                return false;
            }
            bool written = SelectedPlugin.ProgramConfigCard(_selectedEncoder, (int)creditsEdit.Value);
            OnStatusUpdate(written ? "Config card created." : "The config card could not be created. See the log for details.");
            return written;
        }

        /// <summary>
        /// Reads the credential counters of the card on the encoder through the technology
        /// plug-ins.
        /// </summary>
        public bool ScanCardForCredits()
        {
            if (!EncoderAttached())
                return false;
            string secureChannelKey = SamAuthentication.CurrentSam == null ? null : SamAuthentication.CurrentSam.GetSecureChannelKey();
            List<string> found = new List<string>();
            foreach (ITechnologyPlugin plugin in PluginManager.Instance.PluginList.Values)
            {
                Dictionary<string, int> counters;
                if (plugin.GetCredentialCounters(_selectedEncoder, secureChannelKey, out counters) && counters != null)
                {
                    foreach (KeyValuePair<string, int> counter in counters)
                        found.Add(string.Format("{0} {1}: {2}", plugin.PluginName, counter.Key, counter.Value));
                }
            }
            OnStatusUpdate(found.Count == 0 ? "No credits found on the card." : string.Join(", ", found));
            return found.Count > 0;
        }

        /// <summary>
        /// Checks that the encoder's SAM answers after applets were loaded to it, and selects it.
        /// </summary>
        public bool VerifySamIsGoodToGo(string encoderName)
        {
            SelectedEncoder = encoderName;
            return EncoderAttached();
        }

        private bool EncoderAttached()
        {
            if (string.IsNullOrEmpty(_selectedEncoder) || SamManager.GetSamEngineID(_selectedEncoder) == null)
            {
                OnStatusUpdate("No encoder attached.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies a stored dock layout; an empty size keeps the current one.
        /// </summary>
        public void LoadDockPanel(DockVisibility visibility, Size size)
        {
            if (!size.IsEmpty)
                dockPanel1.Size = size;
            dockPanel1.Visibility = visibility;
        }

        private void OnDockPanelChanged()
        {
            if (DockPanelSelectedEventChanged != null)
                DockPanelSelectedEventChanged(this, new DockPanelPropertiesEventArgs(dockPanel1.Size, dockPanel1.Visibility.ToString()));
        }

        private void OnStatusUpdate(string message)
        {
            if (StatusUpdate != null)
                StatusUpdate(this, new UpdateEvent(message));
        }
    }
}
