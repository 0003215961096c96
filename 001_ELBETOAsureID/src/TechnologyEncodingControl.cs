/*
 * Lets the user choose how a technology device encodes: which reader and port pair to use, and
 * whether to use the printer's internal encoder with a printer settings profile or a standalone
 * encoder. Initialize fills both drop-downs, builds a TechnologySettings from the device's
 * defaults and selects the matching entries. After that, the selection and check-box events write
 * each change back into that same settings object, which callers read through
 * GetCurrentTechSettings. A saved reader and port pair that is no longer available stays in the
 * list but is drawn gray with a disconnected suffix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID
{
    /// <summary>
    /// UserControl used to handle technology encoding settings
    /// </summary>
    public partial class TechnologyEncodingControl : UserControl
    {
        /// <summary>
        /// The device this control edits. Initialize reads its defaults and whether it needs reader
        /// and port settings, so it must be set by the second constructor or by TechDeviceInfo
        /// before Initialize runs.
        /// </summary>
        private TechnologyDeviceInfo _deviceInfo;
        /// <summary>
        /// The settings object the event handlers write into. It stays null until Initialize
        /// creates it, so the handlers skip their work before then.
        /// </summary>
        private TechnologySettings _techSettings;
        /// <summary>
        /// Guards Initialize so the drop-downs are filled only once; later calls return without
        /// reloading anything.
        /// </summary>
        private bool _initialized = false;
        /// <summary>
        /// Driver name copied at construction and used for the reader and port lookups. Assigning
        /// TechDeviceInfo afterwards does not change it.
        /// </summary>
        private string _selectedDriverName = string.Empty;

        public TechnologyEncodingControl()
        {
            InitializeComponent();
        }

        public TechnologyEncodingControl(TechnologyDeviceInfo techDeviceInfo)
            : this()
        {
            _deviceInfo = techDeviceInfo;
            this._selectedDriverName = techDeviceInfo.DriverName;
        }

        public bool Initialized
        {
            get { return _initialized; }
        }

        public TechnologyDeviceInfo TechDeviceInfo
        {
            get
            {
                return _deviceInfo;
            }
            set
            {
                _deviceInfo = value;
            }
        }

        /// <summary>
        /// Resource text for the placeholder entry at index 0 of the printer list. It is read once,
        /// when the class is first used.
        /// </summary>
        private static string PRINTER_AUTOMATIC = Properties.Resources.PrinterOptionsAutomatic;

        /// <summary>
        /// TECHNOLOGY: reads the local printer list and loads it into the given ComboBox input object
        /// </summary>
        /// <param name="targetComboBox"></param>
        internal static void LoadPrintersIntoComboBox(DevExpress.XtraEditors.ComboBoxEdit targetComboBox)
        {
            // Clearing first keeps repeated calls from adding duplicates. The placeholder always
            // lands at index 0, which Initialize falls back to when no saved profile matches.
            targetComboBox.Properties.Items.Clear();
            // add a placeholder for Automatic printer settings
            targetComboBox.Properties.Items.Add(PRINTER_AUTOMATIC);
            // load everything from the printer settings table
            // add everything in the table as a printer optionsave
            System.Collections.Generic.List<Printer> printers = AppData.DA.Printer.GetList();
            // Entries after the placeholder are ordered with Printer.ComparePrinterByName rather
            // than listed in table order.
            printers.Sort(new Comparison<Printer>(Printer.ComparePrinterByName));
            foreach (Printer p in printers)
            {
                targetComboBox.Properties.Items.Add(p.Name);
            }
        }

        /// <summary>
        /// TECHNOLOGY: loads user interface objects with the installed printers and MSR encoders
        /// </summary>
        public void Initialize()
        {
            // Load the drop down box for encoders
            if (!_initialized)
            {
                this.ddlTechEncoder.Properties.Items.Clear();
                this.ddlTechPrinter.Properties.Items.Clear();

                // Each reader is paired with every port the driver reports for it, giving entries
                // such as "R1 - P1" and "R1 - P2". The selection handler later splits these joined
                // strings apart again.
                if (_deviceInfo.RequiresReaderAndPortSettings)
                {
                    // get all reader and port combinations available. works for serial
                    // ports as well as IDTech readers
                    var readers = TemplateIDirectorTechnology.AvailableReaders(this._selectedDriverName);
                    foreach (string reader in readers)
                    {
                        var ports = TemplateIDirectorTechnology.AvailablePorts(this._selectedDriverName, reader);
                        foreach (string port in ports)
                        {
                            this.ddlTechEncoder.Properties.Items.Add(reader + " - " + port);
                        }
                    }
                }
                // When the device needs no reader or port, the list holds at most a saved pair and
                // the drop-down is disabled.
                this.ddlTechEncoder.Enabled = this._deviceInfo.RequiresReaderAndPortSettings;

                // load up the printers list box
                LoadPrintersIntoComboBox(this.ddlTechPrinter);

                var currentReaderAndPort = string.Empty;
                // Defaults come from the device only when no settings exist yet. The object must
                // exist before the selections below, because their change events write into it.
                if (this._techSettings == null)
                {
                    this._techSettings = new TechnologySettings(this._deviceInfo);
                    this._techSettings.Reader = this._deviceInfo.GetDefaultReader();
                    this._techSettings.Port = this._deviceInfo.GetDefaultPort();
                    this._techSettings.UsesStandaloneEncoder = this._deviceInfo.GetUsesStandAloneEncoder();
                    this._techSettings.PrinterSettingsUsed = this._deviceInfo.GetPrinterSettingsUsed();
                }

                // Built in the same "reader - port" form as the list entries so the two can be
                // compared as strings. With an empty reader or port, nothing is added at the next
                // step.
                currentReaderAndPort = this._techSettings.Reader + " - " + this._techSettings.Port;

                // A saved pair the driver no longer reports, for example an unplugged USB encoder,
                // is appended anyway and remembered as disabled so the drawing handlers can mark
                // it.
                if (!string.IsNullOrEmpty(this._techSettings.Reader) && !string.IsNullOrEmpty(this._techSettings.Port) && !ddlTechEncoder.Properties.Items.Contains(currentReaderAndPort))
                {
                    ddlTechEncoder.Properties.Items.Add(currentReaderAndPort);
                    this._techSettings.DisabledReaderAndPort = currentReaderAndPort;
                }

                if (ddlTechEncoder.Properties.Items.Contains(currentReaderAndPort))
                {
                    // Setting the index fires ddlTechEncoder_SelectedIndexChanged. That handler
                    // writes the same reader and port back, and turns the text gray if the pair is
                    // the disabled one.
                    this.ddlTechEncoder.SelectedIndex = ddlTechEncoder.Properties.Items.IndexOf(currentReaderAndPort);
                }

                // These assignments may raise the check-box handlers, which enable or disable the
                // printer list and store the standalone choice in the settings.
                this.usePrintersEncoderCheckEdit.Checked = !this._techSettings.UsesStandaloneEncoder;
                this.techStandAloneCheckEdit.Checked = this._techSettings.UsesStandaloneEncoder;
                // IndexOf gives -1 when the stored profile name is not in the list, such as an
                // empty or removed profile. The fallback below then picks an entry.
                this.ddlTechPrinter.SelectedIndex = this.ddlTechPrinter.Properties.Items.IndexOf(this._techSettings.PrinterSettingsUsed);

                if (ddlTechEncoder.SelectedIndex < 0)
                {
                    // Falls back to the first listed pair when nothing saved matched.
                    ddlTechEncoder.SelectedIndex = 0;
                }

                if (ddlTechPrinter.SelectedIndex < 0)
                {
                    // Index 0 is the Automatic placeholder. Selecting it fires
                    // ddlTechPrinter_SelectedIndexChanged, so PrinterSettingsUsed becomes the
                    // placeholder text.
                    ddlTechPrinter.SelectedIndex = 0;
                }

                _initialized = true;
            }
        }

        /// <summary>
        /// Returns null until Initialize has run. After that it returns the same object the
        /// handlers keep updating.
        /// </summary>
        public TechnologySettings GetCurrentTechSettings()
        {
            return this._techSettings;
        }

        private void ddlTechEncoder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ddlTechEncoder.SelectedItem != null)
            {
                var techSettings = this.GetCurrentTechSettings();
                if (techSettings != null)
                {
                    var combinedReaderAndPort = this.ddlTechEncoder.SelectedItem != null ? ddlTechEncoder.SelectedItem.ToString() : string.Empty;
                    // Reverses the join done in Initialize: "R1 - P1" becomes Reader "R1" and Port
                    // "P1".
                    var readerAndPort = combinedReaderAndPort.Split(new[] { " - " }, StringSplitOptions.None);
                    techSettings.Reader = readerAndPort[0];
                    techSettings.Port = readerAndPort[1];

                    // The disabled pair keeps gray text in the edit box. Any other selection, or
                    // no selection at all, ends at the black reset below.
                    if (combinedReaderAndPort == techSettings.DisabledReaderAndPort)
                    {
                        ddlTechEncoder.Properties.Appearance.ForeColor = Color.Gray;
                        return;
                    }
                }
            }
            ddlTechEncoder.Properties.Appearance.ForeColor = Color.Black;
        }

        private void usePrintersEncoderCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The printer profile applies only to the internal encoder, so the list is usable only
            // while that option is checked. Checking it writes the current profile back;
            // unchecking it leaves the stored value alone.
            this.ddlTechPrinter.Enabled = this.usePrintersEncoderCheckEdit.Checked;
            var techSettings = this.GetCurrentTechSettings();
            if (techSettings != null && this.usePrintersEncoderCheckEdit.Checked)
            {
                techSettings.PrinterSettingsUsed = this.ddlTechPrinter.SelectedItem != null ? this.ddlTechPrinter.SelectedItem as string : string.Empty;
            }
        }

        private void techStandAloneCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            var techSettings = this.GetCurrentTechSettings();
            if (techSettings != null)
            {
                // The standalone flag is set only here; the other radio option's handler leaves it
                // untouched.
                techSettings.UsesStandaloneEncoder = this.techStandAloneCheckEdit.Checked;
            }
        }

        /// <summary>
        /// device settings:printer setting selected has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlTechPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            var techSettings = this.GetCurrentTechSettings();
            if (techSettings != null)
            {
                // This runs even while the list is disabled. An empty string stands for no
                // selection.
                techSettings.PrinterSettingsUsed = this.ddlTechPrinter.SelectedItem != null ? this.ddlTechPrinter.SelectedItem as string : string.Empty;
            }
        }

        private void ddlTechEncoder_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if (e.Item != null)
            {
                var item = e.Item.ToString();
                if (item != string.Empty)
                {
                    var techSettings = this.GetCurrentTechSettings();
                    // Only the disabled pair is drawn here. All other items keep the default
                    // painting because Handled stays false for them.
                    if (techSettings != null && e.Item.ToString() == techSettings.DisabledReaderAndPort)
                    {
                        // As the selected row, it gets its background filled with the row's back
                        // color and its text drawn in the row's fore color. Otherwise its text is
                        // drawn gray on the existing background. Both branches add the
                        // disconnected suffix.
                        if (e.State == DrawItemState.Selected)
                        {
                            e.Cache.FillRectangle(new SolidBrush(e.Appearance.BackColor), e.Bounds);
                            e.Cache.DrawString(item + " " + Properties.Resources.OptionsEncodingDisconnected, e.Appearance.Font, new SolidBrush(e.Appearance.ForeColor), e.Bounds, e.Appearance.GetStringFormat());
                        }
                        else
                        {
                            e.Cache.DrawString(item + " " + Properties.Resources.OptionsEncodingDisconnected, e.Appearance.Font, Brushes.Gray, e.Bounds, e.Appearance.GetStringFormat());
                        }
                        // Stops the editor from drawing the item again over the custom text.
                        e.Handled = true;
                    }
                }
            }
        }

        private void ddlTechEncoder_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            if (e.Value != null && e.Value.ToString() != string.Empty)
            {
                var techSettings = this.GetCurrentTechSettings();
                if (techSettings != null && e.Value.ToString() == techSettings.DisabledReaderAndPort)
                {
                    // Changes only the text that is shown. The item value stays the plain pair, so
                    // the string comparisons in the other handlers still match.
                    e.DisplayText = e.Value + " " + Properties.Resources.OptionsEncodingDisconnected;
                }
            }
        }
    }

    /// <summary>
    /// Holds the encoding choices for one device: reader, port, printer settings profile name,
    /// standalone flag, and the pair listed as disconnected. TechnologyEncodingControl.Initialize
    /// builds it, and callers read it back through GetCurrentTechSettings.
    /// </summary>
    public class TechnologySettings
    {
        internal TechnologySettings(TechnologyDeviceInfo deviceInfo)
        {
            this.DeviceInfo = deviceInfo;
        }

        #region PROPERTIES
        internal TechnologyDeviceInfo DeviceInfo { get; set; }

        internal string Reader { get; set; }

        internal string Port { get; set; }

        internal string PrinterSettingsUsed { get; set; }

        internal bool UsesStandaloneEncoder { get; set; }

        /// <summary>
        /// The joined "reader - port" text of a saved pair that was not found among the available
        /// devices. It stays unset when the saved pair was found.
        /// </summary>
        internal string DisabledReaderAndPort { get; set; }
        #endregion

    }
}
