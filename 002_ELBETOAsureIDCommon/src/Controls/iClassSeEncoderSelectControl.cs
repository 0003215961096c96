using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Template.Objects;
using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// User Control for selecting the active reader among the available readers listed in <see cref="TemplateIseTechnology.AvailableReaders"/>.
    /// Stores last selected reader in the database. Reader name/type is exposed by the read-only <see cref="SelectedEncoderName"/> property.
    /// </summary>
    public partial class iClassSeEncoderSelectControl : XtraUserControl, IEncoderSelectControl
    {
        private TemplateIseTechnology _iseTechObj;

        /// <summary>
        /// Name of the active reader selected in control.
        /// </summary>
        public string SelectedEncoderName => encoderComboBox.SelectedItem as string;

        public iClassSeEncoderSelectControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The template object receives the reader name only when SelectActiveEncoder is called;
        /// picking in the combo does not change it.
        /// </summary>
        public iClassSeEncoderSelectControl(TemplateIseTechnology iseTechObj) : this()
        {
            this._iseTechObj = iseTechObj;
        }

        /// <summary>
        /// Load and select last used reader (from database) in <see cref="encoderComboBox"/> initially, 
        /// where <see cref="encoderComboBox"/> list items are from <see cref="TemplateIseTechnology.AvailableReaders"/>.
        /// </summary>
        private void Initialize()
        {
            // This runs from Load, not the constructor, so the list reflects AvailableReaders when
            // the control is first shown. Text editing is disabled, so only listed names can be
            // chosen.
            this.encoderComboBox.Properties.Items.AddRange(TemplateIseTechnology.AvailableReaders);
            //Retrieve last selected reader from database
            string localLastSelectedEncoder = DA.Config.GetStringValue("LastSelectediClassSeEncoder");
            // A stored name that is no longer offered, or no stored value at all, falls back to
            // the first reader. With no readers, nothing is selected and SelectedEncoderName is
            // null.
            if (this.encoderComboBox.Properties.Items.Contains(localLastSelectedEncoder))
            {
                this.encoderComboBox.SelectedItem = localLastSelectedEncoder;
            }
            else
            {
                //if 'localLastSelectedEncoder' item can't be found in 'AvailableReaderNames' (reader removed after version upgrade), 
                //select the first reader on the list by default
                if (this.encoderComboBox.Properties.Items.Count > 0) this.encoderComboBox.SelectedIndex = 0;
            }
        }

        private void iClassSeEncoderSelectControl_Load(object sender, EventArgs e)
        {
            this.Initialize();
        }

        /// <summary>
        /// Assigns the encoder name selected in <see cref="encoderComboBox"/> to the SelectedEncoderName property of the card technology object.
        /// </summary>
        public void SelectActiveEncoder()
        {
            // With nothing selected, the template keeps its current encoder name.
            if (this.encoderComboBox.SelectedItem != null)
                _iseTechObj.SelectedEncoderName = this.encoderComboBox.SelectedItem as string;
        }

        //~Start~Explicit IEncoderSelectControl members
        Control IEncoderSelectControl.ActiveControl
        {
            get { return this; }
        }
        //~~End~~
        
        /// <summary>
        /// Update the last selected reader name to database
        /// </summary>
        private void encoderComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This also fires for the selection made in Initialize, so a stale stored name is
            // replaced by the fallback reader.
            DA.Config.Update("LastSelectediClassSeEncoder", this.encoderComboBox.SelectedItem as string);
        }
    }
}
