/*
 * Lets the user pick a reader, and then one of that reader's ports, for an iDirector device, and
 * writes the pick back to the device info. The constructor stores the device info before it builds
 * the controls, because the reader label's text is read from it during layout. On load the reader
 * list is filled and a reader is selected, which raises the selection handler that refills the
 * port list for that reader. SelectActiveEncoder later copies both selections onto the device info
 * and its driver defaults.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.Common.Controls.iDirector
{
    /// <summary>
    /// Selects the reader and port an iDirector technology encodes with, among the readers and ports
    /// its driver offers (<see cref="TemplateIDirectorTechnology.AvailableReaders"/>); the choice is
    /// kept as the driver's default reader and port.
    /// </summary>
    public class iDirectorEncoderSelectControl : XtraUserControl, IEncoderSelectControl
    {
        private TechnologyDeviceInfo _deviceInfo;
        private LabelControl readerLabel;
        private ComboBoxEdit readerComboBox;
        private ComboBoxEdit portComboBox;

        public iDirectorEncoderSelectControl(TechnologyDeviceInfo deviceInfo)
        {
            // Must be set before InitializeComponent, which reads LocalizedName for the label
            // text.
            _deviceInfo = deviceInfo;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            readerComboBox.Properties.Items.AddRange(TemplateIDirectorTechnology.AvailableReaders(_deviceInfo.DriverName));
            // Keeps the previously active reader when the driver still offers it, and otherwise
            // takes the first one. With no readers nothing is selected, the handler never runs,
            // and the port list stays empty.
            readerComboBox.SelectedItem = _deviceInfo.ActiveReader;
            if (readerComboBox.SelectedIndex < 0 && readerComboBox.Properties.Items.Count > 0)
                readerComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Gives the device info (and the driver's defaults) the reader and port selected.
        /// </summary>
        public void SelectActiveEncoder()
        {
            if (readerComboBox.SelectedItem != null)
            {
                _deviceInfo.ActiveReader = readerComboBox.SelectedItem as string;
                _deviceInfo.SetDefaultReader(_deviceInfo.ActiveReader);
            }
            if (portComboBox.SelectedItem != null)
            {
                _deviceInfo.ActivePort = portComboBox.SelectedItem as string;
                _deviceInfo.SetDefaultPort(_deviceInfo.ActivePort);
            }
        }

        System.Windows.Forms.Control IEncoderSelectControl.ActiveControl
        {
            // The host gets the control itself to place on its form.
            get { return this; }
        }

        private void readerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so that ports of the previously selected reader never remain. The
            // active port is kept only when the new reader offers it; otherwise the first port is
            // chosen, or none when the reader has no ports.
            portComboBox.Properties.Items.Clear();
            if (readerComboBox.SelectedItem != null)
                portComboBox.Properties.Items.AddRange(TemplateIDirectorTechnology.AvailablePorts(_deviceInfo.DriverName, (string)readerComboBox.SelectedItem));
            portComboBox.SelectedItem = _deviceInfo.ActivePort;
            if (portComboBox.SelectedIndex < 0 && portComboBox.Properties.Items.Count > 0)
                portComboBox.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.readerLabel = new LabelControl();
            this.readerComboBox = new ComboBoxEdit();
            this.portComboBox = new ComboBoxEdit();
            this.SuspendLayout();
            this.readerLabel.Location = new Point(8, 8);
            this.readerLabel.Text = _deviceInfo.LocalizedName + ":";
            this.readerComboBox.Location = new Point(120, 5);
            this.readerComboBox.Size = new Size(180, 20);
            this.readerComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.readerComboBox.SelectedIndexChanged += new EventHandler(this.readerComboBox_SelectedIndexChanged);
            this.portComboBox.Location = new Point(306, 5);
            this.portComboBox.Size = new Size(90, 20);
            this.portComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.Controls.Add(this.readerLabel);
            this.Controls.Add(this.readerComboBox);
            this.Controls.Add(this.portComboBox);
            this.Size = new Size(404, 32);
            this.ResumeLayout(false);
        }
    }
}
