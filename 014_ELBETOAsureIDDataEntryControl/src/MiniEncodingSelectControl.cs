/*
 * Lets the user pick the reader a mini-encoding technology uses and remembers the last pick in the
 * "LastSelectedMiniEncoder" config value. OnLoad fills the list and restores the saved choice, and
 * only then subscribes to SelectedIndexChanged, so the restored selection is not written back.
 * Changing the combo box only updates the config value; the technology object receives the choice
 * only when SelectActiveEncoder is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Selects the reader a mini-encoding technology encodes with, among
    /// <see cref="TemplateMiniTechnology.AvailableReaders"/>; the last one used is kept in the database.
    /// </summary>
    public class MiniEncodingSelectControl : XtraUserControl, IEncoderSelectControl
    {
        /// <summary>
        /// This is the technology object that SelectActiveEncoder writes the chosen reader name
        /// into.
        /// </summary>
        private TemplateMiniTechnology _miniTechObj;
        private LabelControl encoderLabel;
        private ComboBoxEdit encoderComboBox;

        public MiniEncodingSelectControl(TemplateMiniTechnology miniTechObj)
        {
            _miniTechObj = miniTechObj;
            InitializeComponent();
        }

        /// <summary>
        /// Name of the reader selected in the control.
        /// </summary>
        public string SelectedEncoderName => encoderComboBox.SelectedItem as string;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            encoderComboBox.Properties.Items.AddRange(TemplateMiniTechnology.AvailableReaders);
            string lastSelectedEncoder = DA.Config.GetStringValue("LastSelectedMiniEncoder");
            // A saved name that is no longer among the readers falls back to the first reader. An
            // empty reader list leaves nothing selected, and SelectedEncoderName then returns
            // null.
            if (encoderComboBox.Properties.Items.Contains(lastSelectedEncoder))
                encoderComboBox.SelectedItem = lastSelectedEncoder;
            else if (encoderComboBox.Properties.Items.Count > 0)
                encoderComboBox.SelectedIndex = 0;
            encoderComboBox.SelectedIndexChanged += encoderComboBox_SelectedIndexChanged;
        }

        /// <summary>
        /// Gives the technology object the reader selected in the combo box.
        /// </summary>
        public void SelectActiveEncoder()
        {
            // With nothing selected, the technology keeps whatever encoder name it already had.
            if (encoderComboBox.SelectedItem != null)
                _miniTechObj.SelectedEncoderName = encoderComboBox.SelectedItem as string;
        }

        /// <summary>
        /// Returns the control itself as the one the host displays.
        /// </summary>
        System.Windows.Forms.Control IEncoderSelectControl.ActiveControl
        {
            get { return this; }
        }

        private void encoderComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each change is saved to the config right away, not when the dialog closes.
            DA.Config.Update("LastSelectedMiniEncoder", encoderComboBox.SelectedItem as string);
        }

        private void InitializeComponent()
        {
            this.encoderLabel = new LabelControl();
            this.encoderComboBox = new ComboBoxEdit();
            this.SuspendLayout();
            this.encoderLabel.Location = new Point(8, 8);
            this.encoderLabel.Text = Properties.Resources.strEncoder + ":";
            this.encoderComboBox.Location = new Point(90, 5);
            this.encoderComboBox.Size = new Size(220, 20);
            this.encoderComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.Controls.Add(this.encoderLabel);
            this.Controls.Add(this.encoderComboBox);
            this.Size = new Size(320, 32);
            this.ResumeLayout(false);
        }
    }
}
