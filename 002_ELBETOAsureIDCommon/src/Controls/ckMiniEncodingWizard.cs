/*
 * A three-page wizard dialog (welcome, options, summary) that gathers settings for a
 * MiniEncodingApplication: a card technology, which data to read (CSN and/or the access
 * application), multi-tech support, an add-field flag, and a card format from the formats the
 * iClassSeFormatManager lists. Checkbox and combo handlers keep the CSN box and the format list
 * enabled or disabled to match each other. Moving forward onto the summary page checks the choices
 * and fills its labels. Finish then copies the control values onto AddedApplication, building its
 * Format from the manager's field info.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using ELBETO.AsureID.Common.Properties;
using ELBETO.AsureID.Template;
using ELBETO.PACSFormat;
using ELBETO.UniversalProgrammer.Core;

namespace ELBETO.AsureID.Common.Controls
{
    [Serializable]
    public class ckMiniEncodingWizard : XtraForm
    {
        public ckMiniEncodingWizard()
        {
            // Controls must exist before the manager fills the list. Setting CardTechCmbBox to
            // index 0 raises CardTechCmbBox_SelectedIndexChanged, so the wizard opens with CSN
            // reading unchecked and disabled.
            InitializeComponent();
            _formatManager = new iClassSeFormatManager();
            AddedApplication = new MiniEncodingApplication();
            LoadFormatTypes();
            CardTechCmbBox.SelectedIndex = 0;
            formatSelectListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Holds the wizard's result. The handlers fill it only when Finish is clicked.
        /// </summary>
        public MiniEncodingApplication AddedApplication
        {
            get { return _miniEncodingApplication; }
            set { _miniEncodingApplication = value; }
        }

        public CardTechnology SelectedTechType { get; set; }

        private Format selectedformat
        {
            get; set;
        }

        private iClassSeFormatManager _formatManager;

        private MiniEncodingApplication _miniEncodingApplication;

        private IContainer components;
        private WizardControl wizardControl1;
        private WelcomeWizardPage welcomeWizardPage1;
        private WizardPage formatSelectPage;
        private WizardPage formatSelectWizardPage;
        private GroupControl optionsGroupControl;
        private ComboBoxEdit CardTechCmbBox;
        private GroupControl ElbetoAccessAppGroup;
        private PanelControl formatControlsPanel;
        private LabelControl labelControl3;
        private ListBoxControl formatSelectListBox;
        private HyperLinkEdit addFormatHyperLink;
        private LabelControl elbetoAccessControlAppFormatLabel;
        private CompletionWizardPage completionWizardPage1;
        private CheckBox chkDataField;
        private FormatGridControl formatGridControl1;
        private GroupControl dataTypeGroupControl;
        private CheckEdit chkReadCSN;
        private CheckEdit chkElbetoAccessApp;
        private Label lblCardTech;
        private Label lblFormat;
        private Label lblDataType;
        private GroupControl groupControl1;
        private CheckEdit cbSupportMultiTechCards;

        private void wizardControl1_FinishClick(object sender, CancelEventArgs e)
        {
            AddedApplication.Addfield = chkDataField.Checked;
            // The combo's position is cast straight to the enum, so the item order in the
            // resources must match the CardTechnology values, with index 0 mapping to value 0.
            AddedApplication.SelectedTechType = (CardTechnology)CardTechCmbBox.SelectedIndex;
            AddedApplication.ReadCSN = chkReadCSN.Checked;
            AddedApplication.ReadElbetoAccessApp = chkElbetoAccessApp.Checked;
            // Capture the Multi-Tech setting
            AddedApplication.SupportMultiTechCards = cbSupportMultiTechCards.Checked;
            //Add format to the application.
            if (formatSelectListBox.SelectedIndex > -1)
            {
                string formatPath;
                // The field parameters are looked up by the format's display name, the same string
                // that names the new Format.
                List<FormatParameter> param = _formatManager.GetFormatFieldInfo(formatSelectListBox.SelectedItem.ToString(), out formatPath);
                selectedformat = new Format(formatSelectListBox.SelectedItem.ToString(), param);
                AddedApplication.Format = selectedformat = new Format(formatSelectListBox.SelectedItem.ToString(), param);
            }
            else
            {
                // SelectedIndex is -1 after the CSN-only path on the summary page cleared it, so a
                // CSN-only application carries no Format.
                AddedApplication.Format = null;
            }
        }

        private void LoadFormatTypes()
        {
            formatSelectListBox.Items.AddRange(_formatManager.AvailableFormats.ToArray<string>());
        }

        /// <summary>
        /// After a format file is installed, the list is cleared and refilled from the manager, so
        /// names already shown are not added twice.
        /// </summary>
        private void addFormatHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            _formatManager.SelectAndInstallFormatFile(this);
            formatSelectListBox.Items.Clear();
            formatSelectListBox.Items.AddRange(_formatManager.AvailableFormats.ToArray<string>());
        }

        private void CardTechCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Technology index 0 cannot read CSN. The box is unchecked before it is disabled so it
            // is never left checked while disabled. Any other index enables it again but leaves it
            // unchecked.
            if (chkReadCSN.Checked && CardTechCmbBox.SelectedIndex == 0)
                chkReadCSN.Checked = false;
            chkReadCSN.Enabled = (CardTechCmbBox.SelectedIndex == 0) ? false : true;
        }

        private void wizardControl1_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // Only forward moves onto the summary page are checked. Going back, or onto other
            // pages, passes unchecked.
            if (e.Page == completionWizardPage1 && e.Direction == Direction.Forward)
            {
                if (!chkReadCSN.Checked && !chkElbetoAccessApp.Checked)
                {
                    XtraMessageBox.Show(Resources.NoDataTypeSelected, Resources.NoDataTypeSelectedCaption);
                    // Cancelling keeps the user on the options page until at least one data type
                    // is ticked.
                    e.Cancel = true;
                    return;
                }
                lblCardTech.Text = string.Format("Card Technology: {0}", CardTechCmbBox.SelectedItem.ToString());
                string data = chkElbetoAccessApp.Checked ? "ELBETO Access Application" : "";
                // Builds the summary text. Both checked gives "ELBETO Access Application/CSN",
                // and CSN alone gives "CSN".
                data += !String.IsNullOrEmpty(data) && chkReadCSN.Checked ? "/CSN" : 
                    String.IsNullOrEmpty(data) && chkReadCSN.Checked ? "CSN" : "";
                lblDataType.Text = string.Format("Data Type: {0}", data);
                // CSN alone needs no format, so the list selection and the format label are
                // cleared and no format check is made.
                if (chkReadCSN.Checked && !chkElbetoAccessApp.Checked)
                {
                    formatSelectListBox.SelectedIndex = -1;
                    lblFormat.Text = "";
                    return;
                }
                // SelectedItem as string is null when nothing is selected, which blocks the move.
                if (string.IsNullOrEmpty(formatSelectListBox.SelectedItem as string))
                {
                    XtraMessageBox.Show(Resources.NoFormatSelectedWarning, Resources.NoFormatSelectedCaption);
                    e.Cancel = true;
                    return;
                }
                lblFormat.Text = string.Format("Format: {0}", formatSelectListBox.SelectedItem.ToString());
            }
        }

        private void chkReadCSN_CheckedChanged(object sender, EventArgs e)
        {
            // The format list is disabled only when CSN is the sole data type, because only the
            // access application uses a format.
            if (chkReadCSN.Checked && !chkElbetoAccessApp.Checked)
                formatSelectListBox.Enabled = false;
            else
                formatSelectListBox.Enabled = true;
        }

        private void chkElbetoAccessApp_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the access application with CSN also unchecked leaves the list's state as
            // it was.
            if (chkElbetoAccessApp.Checked)
                formatSelectListBox.Enabled = true;
            else if (chkReadCSN.Checked)
                formatSelectListBox.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The page order is welcome, format selection, completion, and all event
        /// handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ckMiniEncodingWizard));
            this.wizardControl1 = new WizardControl();
            this.welcomeWizardPage1 = new WelcomeWizardPage();
            this.formatSelectPage = new WizardPage();
            this.formatSelectWizardPage = new WizardPage();
            this.groupControl1 = new GroupControl();
            this.cbSupportMultiTechCards = new CheckEdit();
            this.dataTypeGroupControl = new GroupControl();
            this.chkReadCSN = new CheckEdit();
            this.chkElbetoAccessApp = new CheckEdit();
            this.optionsGroupControl = new GroupControl();
            this.CardTechCmbBox = new ComboBoxEdit();
            this.ElbetoAccessAppGroup = new GroupControl();
            this.formatControlsPanel = new PanelControl();
            this.labelControl3 = new LabelControl();
            this.formatSelectListBox = new ListBoxControl();
            this.addFormatHyperLink = new HyperLinkEdit();
            this.elbetoAccessControlAppFormatLabel = new LabelControl();
            this.completionWizardPage1 = new CompletionWizardPage();
            this.lblFormat = new Label();
            this.lblDataType = new Label();
            this.lblCardTech = new Label();
            this.chkDataField = new CheckBox();
            ((ISupportInitialize)(this.wizardControl1)).BeginInit();
            this.wizardControl1.SuspendLayout();
            this.formatSelectPage.SuspendLayout();
            this.formatSelectWizardPage.SuspendLayout();
            ((ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((ISupportInitialize)(this.cbSupportMultiTechCards.Properties)).BeginInit();
            ((ISupportInitialize)(this.dataTypeGroupControl)).BeginInit();
            this.dataTypeGroupControl.SuspendLayout();
            ((ISupportInitialize)(this.chkReadCSN.Properties)).BeginInit();
            ((ISupportInitialize)(this.chkElbetoAccessApp.Properties)).BeginInit();
            ((ISupportInitialize)(this.optionsGroupControl)).BeginInit();
            this.optionsGroupControl.SuspendLayout();
            ((ISupportInitialize)(this.CardTechCmbBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.ElbetoAccessAppGroup)).BeginInit();
            this.ElbetoAccessAppGroup.SuspendLayout();
            ((ISupportInitialize)(this.formatControlsPanel)).BeginInit();
            this.formatControlsPanel.SuspendLayout();
            ((ISupportInitialize)(this.formatSelectListBox)).BeginInit();
            ((ISupportInitialize)(this.addFormatHyperLink.Properties)).BeginInit();
            this.completionWizardPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl1.Controls.Add(this.formatSelectPage);
            this.wizardControl1.Controls.Add(this.completionWizardPage1);
            resources.ApplyResources(this.wizardControl1, "wizardControl1");
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.Pages.AddRange(new BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.formatSelectPage,
            this.completionWizardPage1});
            this.wizardControl1.SelectedPageChanging += new WizardPageChangingEventHandler(this.wizardControl1_SelectedPageChanging);
            this.wizardControl1.FinishClick += new CancelEventHandler(this.wizardControl1_FinishClick);
            // 
            // welcomeWizardPage1
            // 
            resources.ApplyResources(this.welcomeWizardPage1, "welcomeWizardPage1");
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            // 
            // formatSelectPage
            // 
            this.formatSelectPage.Controls.Add(this.formatSelectWizardPage);
            resources.ApplyResources(this.formatSelectPage, "formatSelectPage");
            this.formatSelectPage.Name = "formatSelectPage";
            // 
            // formatSelectWizardPage
            // 
            this.formatSelectWizardPage.Controls.Add(this.groupControl1);
            this.formatSelectWizardPage.Controls.Add(this.dataTypeGroupControl);
            this.formatSelectWizardPage.Controls.Add(this.optionsGroupControl);
            this.formatSelectWizardPage.Controls.Add(this.ElbetoAccessAppGroup);
            resources.ApplyResources(this.formatSelectWizardPage, "formatSelectWizardPage");
            this.formatSelectWizardPage.Name = "formatSelectWizardPage";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.cbSupportMultiTechCards);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // cbSupportMultiTechCards
            // 
            resources.ApplyResources(this.cbSupportMultiTechCards, "cbSupportMultiTechCards");
            this.cbSupportMultiTechCards.Name = "cbSupportMultiTechCards";
            this.cbSupportMultiTechCards.Properties.Caption = resources.GetString("cbSupportMultiTechCards.Properties.Caption");
            this.cbSupportMultiTechCards.TabStop = false;
            // 
            // dataTypeGroupControl
            // 
            this.dataTypeGroupControl.Controls.Add(this.chkReadCSN);
            this.dataTypeGroupControl.Controls.Add(this.chkElbetoAccessApp);
            resources.ApplyResources(this.dataTypeGroupControl, "dataTypeGroupControl");
            this.dataTypeGroupControl.Name = "dataTypeGroupControl";
            // 
            // chkReadCSN
            // 
            resources.ApplyResources(this.chkReadCSN, "chkReadCSN");
            this.chkReadCSN.Name = "chkReadCSN";
            this.chkReadCSN.Properties.Caption = resources.GetString("chkReadCSN.Properties.Caption");
            this.chkReadCSN.TabStop = false;
            this.chkReadCSN.CheckedChanged += new EventHandler(this.chkReadCSN_CheckedChanged);
            // 
            // chkElbetoAccessApp
            // 
            resources.ApplyResources(this.chkElbetoAccessApp, "chkElbetoAccessApp");
            this.chkElbetoAccessApp.Name = "chkElbetoAccessApp";
            this.chkElbetoAccessApp.Properties.Caption = resources.GetString("chkElbetoAccessApp.Properties.Caption");
            this.chkElbetoAccessApp.TabStop = false;
            this.chkElbetoAccessApp.CheckedChanged += new EventHandler(this.chkElbetoAccessApp_CheckedChanged);
            // 
            // optionsGroupControl
            // 
            this.optionsGroupControl.Controls.Add(this.CardTechCmbBox);
            resources.ApplyResources(this.optionsGroupControl, "optionsGroupControl");
            this.optionsGroupControl.Name = "optionsGroupControl";
            // 
            // CardTechCmbBox
            // 
            resources.ApplyResources(this.CardTechCmbBox, "CardTechCmbBox");
            this.CardTechCmbBox.Name = "CardTechCmbBox";
            this.CardTechCmbBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("CardTechCmbBox.Properties.Buttons"))))});
            this.CardTechCmbBox.Properties.Items.AddRange(new object[] {
            resources.GetString("CardTechCmbBox.Properties.Items"),
            resources.GetString("CardTechCmbBox.Properties.Items1"),
            resources.GetString("CardTechCmbBox.Properties.Items2"),
            resources.GetString("CardTechCmbBox.Properties.Items3"),
            resources.GetString("CardTechCmbBox.Properties.Items4")});
            this.CardTechCmbBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.CardTechCmbBox.SelectedIndexChanged += new EventHandler(this.CardTechCmbBox_SelectedIndexChanged);
            // 
            // ElbetoAccessAppGroup
            // 
            this.ElbetoAccessAppGroup.Controls.Add(this.formatControlsPanel);
            resources.ApplyResources(this.ElbetoAccessAppGroup, "ElbetoAccessAppGroup");
            this.ElbetoAccessAppGroup.Name = "ElbetoAccessAppGroup";
            // 
            // formatControlsPanel
            // 
            this.formatControlsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.formatControlsPanel.Controls.Add(this.labelControl3);
            this.formatControlsPanel.Controls.Add(this.formatSelectListBox);
            this.formatControlsPanel.Controls.Add(this.addFormatHyperLink);
            this.formatControlsPanel.Controls.Add(this.elbetoAccessControlAppFormatLabel);
            resources.ApplyResources(this.formatControlsPanel, "formatControlsPanel");
            this.formatControlsPanel.Name = "formatControlsPanel";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // formatSelectListBox
            // 
            resources.ApplyResources(this.formatSelectListBox, "formatSelectListBox");
            this.formatSelectListBox.Name = "formatSelectListBox";
            // 
            // addFormatHyperLink
            // 
            resources.ApplyResources(this.addFormatHyperLink, "addFormatHyperLink");
            this.addFormatHyperLink.Name = "addFormatHyperLink";
            this.addFormatHyperLink.Properties.Appearance.BackColor = Color.Transparent;
            this.addFormatHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.addFormatHyperLink.Properties.Appearance.Options.UseTextOptions = true;
            this.addFormatHyperLink.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.addFormatHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.addFormatHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.addFormatHyperLink_OpenLink);
            // 
            // elbetoAccessControlAppFormatLabel
            // 
            resources.ApplyResources(this.elbetoAccessControlAppFormatLabel, "elbetoAccessControlAppFormatLabel");
            this.elbetoAccessControlAppFormatLabel.Appearance.Options.UseTextOptions = true;
            this.elbetoAccessControlAppFormatLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.elbetoAccessControlAppFormatLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.elbetoAccessControlAppFormatLabel.AutoEllipsis = true;
            this.elbetoAccessControlAppFormatLabel.Name = "elbetoAccessControlAppFormatLabel";
            // 
            // completionWizardPage1
            // 
            this.completionWizardPage1.Controls.Add(this.lblFormat);
            this.completionWizardPage1.Controls.Add(this.lblDataType);
            this.completionWizardPage1.Controls.Add(this.lblCardTech);
            this.completionWizardPage1.Controls.Add(this.chkDataField);
            resources.ApplyResources(this.completionWizardPage1, "completionWizardPage1");
            this.completionWizardPage1.Name = "completionWizardPage1";
            // 
            // lblFormat
            // 
            resources.ApplyResources(this.lblFormat, "lblFormat");
            this.lblFormat.BackColor = Color.White;
            this.lblFormat.Name = "lblFormat";
            // 
            // lblDataType
            // 
            resources.ApplyResources(this.lblDataType, "lblDataType");
            this.lblDataType.BackColor = Color.White;
            this.lblDataType.Name = "lblDataType";
            // 
            // lblCardTech
            // 
            resources.ApplyResources(this.lblCardTech, "lblCardTech");
            this.lblCardTech.BackColor = Color.White;
            this.lblCardTech.Name = "lblCardTech";
            // 
            // chkDataField
            // 
            resources.ApplyResources(this.chkDataField, "chkDataField");
            this.chkDataField.BackColor = Color.White;
            this.chkDataField.Checked = true;
            this.chkDataField.CheckState = CheckState.Checked;
            this.chkDataField.Name = "chkDataField";
            this.chkDataField.UseVisualStyleBackColor = false;
            // 
            // ckMiniEncodingWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.wizardControl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ckMiniEncodingWizard";
            ((ISupportInitialize)(this.wizardControl1)).EndInit();
            this.wizardControl1.ResumeLayout(false);
            this.formatSelectPage.ResumeLayout(false);
            this.formatSelectWizardPage.ResumeLayout(false);
            ((ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.cbSupportMultiTechCards.Properties)).EndInit();
            ((ISupportInitialize)(this.dataTypeGroupControl)).EndInit();
            this.dataTypeGroupControl.ResumeLayout(false);
            ((ISupportInitialize)(this.chkReadCSN.Properties)).EndInit();
            ((ISupportInitialize)(this.chkElbetoAccessApp.Properties)).EndInit();
            ((ISupportInitialize)(this.optionsGroupControl)).EndInit();
            this.optionsGroupControl.ResumeLayout(false);
            ((ISupportInitialize)(this.CardTechCmbBox.Properties)).EndInit();
            ((ISupportInitialize)(this.ElbetoAccessAppGroup)).EndInit();
            this.ElbetoAccessAppGroup.ResumeLayout(false);
            ((ISupportInitialize)(this.formatControlsPanel)).EndInit();
            this.formatControlsPanel.ResumeLayout(false);
            this.formatControlsPanel.PerformLayout();
            ((ISupportInitialize)(this.formatSelectListBox)).EndInit();
            ((ISupportInitialize)(this.addFormatHyperLink.Properties)).EndInit();
            this.completionWizardPage1.ResumeLayout(false);
            this.completionWizardPage1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
