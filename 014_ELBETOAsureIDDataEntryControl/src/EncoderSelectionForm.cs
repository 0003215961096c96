/*
 * A dialog that collects three choices before encoding: a printer, which records to operate on,
 * and one encoder per supported technology on the card template. On Load it fills the printer list
 * from the installed printers and preselects the name stored under the
 * "StandaloneLaserLastPrinterUsed" config key. It also adds one selection control per recognised
 * technology object on the template's first card. Every printer change is written straight back to
 * config. The encode button asks each added control to select its active encoder, and its OK
 * DialogResult then closes the dialog. Callers read SelectedPrinter and OperableRecords
 * afterwards.
 */
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Common.Controls.iDirector;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.AsureID.DataEntry.Control
{
    public class EncoderSelectionForm : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton encodeButton;

        private DevExpress.XtraEditors.PanelControl recordSelectPanel;
        private DevExpress.XtraEditors.PanelControl encoderSelectPanel;

        public EncoderSelectionForm()
        {
            InitializeComponent();
        }

        public EncoderSelectionForm(CardTemplate activeTemplate)
            : this()
        {
            this.ActiveTemplate = activeTemplate;
        }

        #region Properties

        /// <summary>
        /// Only the template constructor sets this, and it must be non-null before Load runs,
        /// because Load reads Cards[0] from it.
        /// </summary>
        private CardTemplate ActiveTemplate { get; set; }
        /// <summary>
        /// Holds the encoder selection controls added on Load, in template order, so the encode
        /// button can reach each one without searching the panel.
        /// </summary>
        private List<IEncoderSelectControl> _encoderSelectionControlList = new List<IEncoderSelectControl>(0);

        // Printing
        public string SelectedPrinter
        {
            // The result is null both for the default entry and when nothing is selected, because
            // SelectedItem is null at index -1; a real printer name comes back only for index 1 or
            // higher.
            get
            {
                // Index 0 is the default option, ie, do not set the printer in CardProperties explicitly
                if (printerSelectComboBox.SelectedIndex != 0)
                    return this.printerSelectComboBox.SelectedItem as string;

                return null;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the card select radio buttons.
        /// </summary>
        /// <value>
        ///   <c>true</c> if show card select radio buttons; otherwise, <c>false</c>.
        /// </value>
        public bool ShowRecordSelectRadioButtons
        {
            // Hiding the panel does not change which radio is checked, so OperableRecords still
            // reports the checked option.
            get { return this.recordSelectPanel.Visible; }
            set { this.recordSelectPanel.Visible = value; }
        }


        /// <summary>
        /// The three check edits share RadioGroupIndex 1, so checking one unchecks the others.
        /// </summary>
        public OperableRecords OperableRecords
        {
            get
            {
                // All takes priority, then Selected; Current is the fallback, even when no radio
                // is checked.
                if (this.allRecordsCheckEdit.Checked)
                    return OperableRecords.All;
                
                return this.selectedRecordsCheckEdit.Checked ? OperableRecords.Selected : OperableRecords.Current;
            }
            set
            {
                // A value outside the three named members leaves the current check state
                // unchanged.
                switch (value)
                {
                    case OperableRecords.All:
                        this.allRecordsCheckEdit.Checked = true;
                        break;
                    case OperableRecords.Current:
                        this.currentRecordCheckEdit.Checked = true;
                        break;
                    case OperableRecords.Selected:
                        this.selectedRecordsCheckEdit.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Relabelling does not change the button's role: it stays the AcceptButton with an OK
        /// DialogResult.
        /// </summary>
        public string EncodeButtonText
        {
            get { return this.encodeButton.Text; }
            set { this.encodeButton.Text = value; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The printer block sits in its own try so that a failure while reading printers is only
        /// logged and the encoder controls below are still added.
        /// </summary>
        private void ImageCaptureCancelForm_Load(object sender, EventArgs e)
        {
            // Load Printers
            try
            {
                // Printing - Set Printer Name for Issuance
                var printerName = Config.GetStringValue("StandaloneLaserLastPrinterUsed");

                // Names are appended after the single designer item, so index 0 stays the default
                // entry. SelectedPrinter and the change handler both rely on that.
                this.printerSelectComboBox.Properties.Items.AddRange(PrinterHelper.GetPrintersNames());

                // A stored name that is no longer installed, or the empty string saved for the
                // default, falls back to index 0.
                if (this.printerSelectComboBox.Properties.Items.Contains(printerName))
                    this.printerSelectComboBox.SelectedIndex = this.printerSelectComboBox.Properties.Items.IndexOf(printerName);
                else
                    this.printerSelectComboBox.SelectedIndex = 0;
            }
            catch (Exception x)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, x);
            }

            // Load Encoders
            foreach (ITemplateTechnology techObj in this.ActiveTemplate.Cards[0].TechnologyObjects)
            {
                if (techObj is TemplateIDirectorTechnology)
                {
                    // The iDirector control is built from the technology's device info, while the
                    // other two controls receive the technology object itself.
                    var iDirControl = new iDirectorEncoderSelectControl(techObj.GetDeviceInfo());
                    // Each control is docked to the top, so the controls stack vertically in the
                    // panel.
                    iDirControl.Dock = DockStyle.Top;
                    this.encoderSelectPanel.Controls.Add(iDirControl);
                    this._encoderSelectionControlList.Add(iDirControl);
                    continue;
                }

                if (techObj is TemplateIseTechnology)
                {
                    var iClassSEControl = new iClassSeEncoderSelectControl(techObj as TemplateIseTechnology);
                    iClassSEControl.Dock = DockStyle.Top;
                    this.encoderSelectPanel.Controls.Add(iClassSEControl);
                    this._encoderSelectionControlList.Add(iClassSEControl);
                    continue;
                }

                if (techObj is TemplateMiniTechnology)
                {
                    var miniEncControl = new MiniEncodingSelectControl(techObj as TemplateMiniTechnology);
                    miniEncControl.Dock = DockStyle.Top;
                    this.encoderSelectPanel.Controls.Add(miniEncControl);
                    this._encoderSelectionControlList.Add(miniEncControl);
                    continue;
                }
            }
        }

        /// <summary>
        /// With no recognised technologies the list is empty and nothing is selected, but the
        /// button still closes the dialog with OK.
        /// </summary>
        private void encodeButton_Click(object sender, EventArgs e)
        {
            foreach (IEncoderSelectControl encoderControl in this._encoderSelectionControlList)
            {
                encoderControl.SelectActiveEncoder();
            }
        }

        #endregion


        private void printerSelectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The default entry is stored as an empty string, which Load later fails to find and
            // maps back to index 0. The value is saved even if the dialog is then cancelled.
            var printerName = this.printerSelectComboBox.SelectedIndex == 0 ? string.Empty : this.printerSelectComboBox.SelectedItem as string;
            Config.Update("StandaloneLaserLastPrinterUsed", printerName);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EncoderSelectionForm));
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.encodeButton = new DevExpress.XtraEditors.SimpleButton();
            this.recordSelectPanel = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.allRecordsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.selectedRecordsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.currentRecordCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.encoderSelectPanel = new DevExpress.XtraEditors.PanelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.printerSelectComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.recordSelectPanel)).BeginInit();
            this.recordSelectPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allRecordsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedRecordsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentRecordCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.encoderSelectPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printerSelectComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            // 
            // encodeButton
            // 
            this.encodeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.encodeButton, "encodeButton");
            this.encodeButton.Name = "encodeButton";
            this.encodeButton.Click += new System.EventHandler(this.encodeButton_Click);
            // 
            // recordSelectPanel
            // 
            this.recordSelectPanel.Controls.Add(this.labelControl1);
            this.recordSelectPanel.Controls.Add(this.allRecordsCheckEdit);
            this.recordSelectPanel.Controls.Add(this.selectedRecordsCheckEdit);
            this.recordSelectPanel.Controls.Add(this.currentRecordCheckEdit);
            resources.ApplyResources(this.recordSelectPanel, "recordSelectPanel");
            this.recordSelectPanel.Name = "recordSelectPanel";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // allRecordsCheckEdit
            // 
            resources.ApplyResources(this.allRecordsCheckEdit, "allRecordsCheckEdit");
            this.allRecordsCheckEdit.Name = "allRecordsCheckEdit";
            this.allRecordsCheckEdit.Properties.Caption = resources.GetString("allRecordsCheckEdit.Properties.Caption");
            this.allRecordsCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.allRecordsCheckEdit.Properties.RadioGroupIndex = 1;
            this.allRecordsCheckEdit.TabStop = false;
            // 
            // selectedRecordsCheckEdit
            // 
            resources.ApplyResources(this.selectedRecordsCheckEdit, "selectedRecordsCheckEdit");
            this.selectedRecordsCheckEdit.Name = "selectedRecordsCheckEdit";
            this.selectedRecordsCheckEdit.Properties.Caption = resources.GetString("selectedRecordsCheckEdit.Properties.Caption");
            this.selectedRecordsCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.selectedRecordsCheckEdit.Properties.RadioGroupIndex = 1;
            this.selectedRecordsCheckEdit.TabStop = false;
            // 
            // currentRecordCheckEdit
            // 
            resources.ApplyResources(this.currentRecordCheckEdit, "currentRecordCheckEdit");
            this.currentRecordCheckEdit.Name = "currentRecordCheckEdit";
            this.currentRecordCheckEdit.Properties.Caption = resources.GetString("currentRecordCheckEdit.Properties.Caption");
            this.currentRecordCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.currentRecordCheckEdit.Properties.RadioGroupIndex = 1;
            // 
            // encoderSelectPanel
            // 
            resources.ApplyResources(this.encoderSelectPanel, "encoderSelectPanel");
            this.encoderSelectPanel.Name = "encoderSelectPanel";
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.cancelButton);
            this.panelControl2.Controls.Add(this.encodeButton);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.printerSelectComboBox);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // printerSelectComboBox
            // 
            resources.ApplyResources(this.printerSelectComboBox, "printerSelectComboBox");
            this.printerSelectComboBox.Name = "printerSelectComboBox";
            this.printerSelectComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("printerSelectComboBox.Properties.Buttons"))))});
            this.printerSelectComboBox.Properties.Items.AddRange(new object[] {
            resources.GetString("printerSelectComboBox.Properties.Items")});
            this.printerSelectComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.printerSelectComboBox.SelectedIndexChanged += new System.EventHandler(this.printerSelectComboBox_SelectedIndexChanged);
            // 
            // EncoderSelectionForm
            // 
            this.AcceptButton = this.encodeButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.recordSelectPanel);
            this.Controls.Add(this.encoderSelectPanel);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EncoderSelectionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ImageCaptureCancelForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.recordSelectPanel)).EndInit();
            this.recordSelectPanel.ResumeLayout(false);
            this.recordSelectPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allRecordsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedRecordsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentRecordCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.encoderSelectPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printerSelectComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// These three radio-style check edits back the OperableRecords property.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit selectedRecordsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit currentRecordCheckEdit;
        private DevExpress.XtraEditors.CheckEdit allRecordsCheckEdit;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit printerSelectComboBox;

    }
}
