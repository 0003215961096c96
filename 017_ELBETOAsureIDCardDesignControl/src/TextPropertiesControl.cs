/*
 * Properties panel for a text field, with a name box, a memo box holding the text, OK and Cancel
 * buttons and an embedded TextFormattingControl. Font, alignment, frame, fill, position,
 * visibility, display condition and data source properties are forwarded to that control, so it
 * holds their state. The name and text stay in this control's own editors. PropertiesDialogClosing
 * has the shape of a FormClosing handler and blocks an OK close when the name is empty or has been
 * changed to one the DataSourceManager already contains. Formatting changes raised by the embedded
 * control are copied onto the memo box, so the typed text previews the chosen font, wrapping and
 * horizontal alignment.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using ELBETO.AsureID.CardDesign.Control;
using ELBETO.AsureID.Core;
using ELBETO.AsureID.Template;
using DataField = ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class TextPropertiesControl : DevExpress.XtraEditors.XtraUserControl, ICancelablePropertiesControl, IPropertiesControl, ITextPropertiesControl, ITextFieldProperties, IDrawnObjectProperties
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.MemoEdit textEditBox;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.TextEdit nameTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private TextFormattingControl textFormattingControl1;

        /// <summary>
        /// First non-empty name given to FieldName; PropertiesDialogClosing compares against it so
        /// the field's own unchanged name passes the uniqueness check.
        /// </summary>
        string m_originalFieldName = "";

        /// <summary>
        /// Chains to the parameterless constructor first, so textFormattingControl1 exists before
        /// the manager is forwarded to it.
        /// </summary>
        public TextPropertiesControl(DataSourceManager dataSourceManager)
            : this()
        {
            this.DataSourceManager = dataSourceManager;
        }

        /// <summary>
        /// DataSourceManager stays null here; it must be set before an OK close with a changed
        /// name, because the name check calls it.
        /// </summary>
        public TextPropertiesControl()
        {
            InitializeComponent();
        }

        #region ICancelablePropertiesControl Members

        public string PropertyCaption
        {
            get { return ELBETO.AsureID.CardDesign.Control.Properties.Resources.PropertyCaptionText; }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        /// <summary>
        /// okButton's DialogResult is OK, so clicking it closes the host form with the result that
        /// PropertiesDialogClosing checks.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get { return this.okButton; }
        }

        public IButtonControl CancelButton
        {
            get { return this.cancelButton; }
        }

        /// <summary>
        /// Only OK closes are validated, and the sender must be the Form. Example: original name
        /// "A", user types "B", which the manager holds, so a warning shows and the close is
        /// cancelled. Typing "A" back passes even though the manager contains it.
        /// </summary>
        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            if ((sender as Form).DialogResult == DialogResult.OK)
            {
                // An empty name always fails; a non-empty name fails only when it differs from the
                // original and already exists.
                if (nameTextEdit.Text.Length == 0 || (!nameTextEdit.Text.Equals(m_originalFieldName) && this.DataSourceManager.ContainsFieldWithName(nameTextEdit.Text)))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(ELBETO.AsureID.CardDesign.Control.Properties.Resources.FieldNameChangeWarning,
                                                ELBETO.AsureID.CardDesign.Control.Properties.Resources.WarningDialogCaption,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                    nameTextEdit.Focus();
                    nameTextEdit.SelectAll();
                    // Keeps the dialog open with the offending name selected for editing.
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region ICancelablePropertiesControl Members


        /// <summary>
        /// Not stored here; reads and writes go straight to the formatting control.
        /// </summary>
        public DataSourceManager DataSourceManager
        {
            get { return textFormattingControl1.DataSourceManager; }
            set { textFormattingControl1.DataSourceManager = value; }
        }

        #endregion

        #region IPropertiesControl Members

        public ICancelablePropertiesControl Control
        {
            get { return this; }
        }

        #endregion

        #region ITextFieldProperties Members

        /// <summary>
        /// The setter records m_originalFieldName only while it is still empty, so later sets never
        /// move the baseline. A first set with "" leaves the baseline open for the next set.
        /// </summary>
        public string FieldName
        {
            get { return nameTextEdit.Text; }
            set 
            { 
                nameTextEdit.Text = value;
                if (m_originalFieldName.Length == 0)
                {
                    m_originalFieldName = value;
                }
            }
        }

        /// <summary>
        /// Always reports Char; assignments are ignored.
        /// </summary>
        public DataField.DataFieldType FieldType
        {
            get { return DataField.DataFieldType.Char; }
            set { }
        }

        public TemplateBooleanExpression DisplayCondition
        {
            get { return textFormattingControl1.DisplayCondition; }
            set { textFormattingControl1.DisplayCondition = value; }
        }

        public FieldVisibility Visibility
        {
            get { return textFormattingControl1.Visibility; }
            set { textFormattingControl1.Visibility = value; }
        }
        

        /// <summary>
        /// The text lives in the memo box, not in the formatting control.
        /// </summary>
        public string TextString
        {
            get { return this.textEditBox.Text; }
            set { this.textEditBox.Text = value; }
        }

        public string FontName
        {
            get { return textFormattingControl1.FontName; }
            set { textFormattingControl1.FontName = value; }
        }

        public float FontHeight
        {
            get { return textFormattingControl1.FontHeight; }
            set { textFormattingControl1.FontHeight = value; }
        }

        public Color FontColor
        {
            get { return textFormattingControl1.FontColor; }
            set { textFormattingControl1.FontColor = value; }
        }

        public FontStyle FontStyle
        {
            get { return textFormattingControl1.FontStyle; }
            set { textFormattingControl1.FontStyle = value; }
        }

        public StringAlignment HAlign
        {
            get { return textFormattingControl1.HAlign; }
            set { textFormattingControl1.HAlign = value; }
        }

        public StringAlignment VAlign
        {
            get { return textFormattingControl1.VAlign; }
            set { textFormattingControl1.VAlign = value; }
        }

        public bool AutoSizeStaticText
        {
            get { return textFormattingControl1.AutoSizeStaticText; }
            set { textFormattingControl1.AutoSizeStaticText = value; }
        }

        /// <summary>
        /// Always false, and assignments are discarded rather than passed to the formatting
        /// control.
        /// </summary>
        public bool ReduceFontSizeToFit
        {
            get { return false; }
            set { }
        }

        public bool WordWrap
        {
            get { return textFormattingControl1.WordWrap; }
            set { textFormattingControl1.WordWrap = value; }
        }

        public int RotationAngle
        {
            get { return textFormattingControl1.RotationAngle; }
            set { textFormattingControl1.RotationAngle = value; }
        }
        
        /// <summary>
        /// Nullable, so a missing frame colour can be told apart from a set one.
        /// </summary>
        public Color? FrameColor
        {
            get { return textFormattingControl1.FrameColor; }
            set { textFormattingControl1.FrameColor = value; }
        }

        public uint FrameWidth
        {
            get { return textFormattingControl1.FrameWidth; }
            set { textFormattingControl1.FrameWidth = value; }
        }

        public Color? FillColor
        {
            get { return textFormattingControl1.FillColor; }
            set { textFormattingControl1.FillColor = value; }
        }


        /// <summary>
        /// The designer starts this at inches on the formatting control.
        /// </summary>
        public GraphicsUnit ViewGraphicsUnit
        {
            get { return textFormattingControl1.ViewGraphicsUnit; }
            set { textFormattingControl1.ViewGraphicsUnit = value; }
        }

        public Rectangle Coordinates
        {
            get { return textFormattingControl1.Coordinates; }
            set { textFormattingControl1.Coordinates = value; }
        }

        public PanelType Panel
        {
            get { return textFormattingControl1.Panel; }
            set { textFormattingControl1.Panel = value; }
        }

        public long PenId
        {
            get { return textFormattingControl1.PenId; }
            set { textFormattingControl1.PenId = value; }
        }
        #endregion

        #region IPropertiesControl Members


        /// <summary>
        /// Runs once the host form is visible, so focusing and selecting take effect; typing then
        /// replaces the whole text.
        /// </summary>
        public void ParentFormShown(Form form)
        {
            HighlightAllText();
        }

        #endregion Members

        #region UI methods

        void HighlightAllText()
        {
            // HideSelection is false in the designer, so this highlight stays visible even when
            // focus later leaves the memo box.
            textEditBox.Select(0, TextString.Length);
            textEditBox.Focus();
        }

        public void HideLaserFunctionalities()
        {
            textFormattingControl1.HideLaserFunctionalities();
        }

        /// <summary>
        /// Wired in InitializeComponent to the formatting control's change event. It reads the
        /// values back through this control's forwarding properties. Only font, word wrap and
        /// horizontal alignment reach the preview; vertical alignment, colour and rotation do not.
        /// </summary>
        void textFormattingControl1_FormattingPropertyChanged(object sender, System.EventArgs e)
        {
            //Set the simulation text box fonts equal to the design element
            this.textEditBox.Font = new System.Drawing.Font(FontName, FontHeight, FontStyle);
            this.textEditBox.Properties.WordWrap = this.WordWrap;
            
            // StringAlignment has only Near, Center and Far, so each value maps to its DevExpress
            // counterpart.
            switch (textFormattingControl1.HAlign)
            {
                case StringAlignment.Near:
                    this.textEditBox.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
                    break;
                case StringAlignment.Center:
                    this.textEditBox.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                    break;
                case StringAlignment.Far:
                    this.textEditBox.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
                    break;
            }
            // Forces an immediate redraw so the new font and alignment show at once.
            this.textEditBox.Refresh();
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer gives the formatting control Arial 12 regular, which matches the memo box
        /// font, so the preview agrees before any formatting event fires. The okButton and
        /// cancelButton DialogResults set here drive PropertiesDialogClosing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextPropertiesControl));
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.nameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.textEditBox = new DevExpress.XtraEditors.MemoEdit();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.textFormattingControl1 = new TextFormattingControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.labelControl10);
            this.groupControl2.Controls.Add(this.nameTextEdit);
            this.groupControl2.Controls.Add(this.labelControl9);
            this.groupControl2.Controls.Add(this.textEditBox);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl10.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
            // 
            // nameTextEdit
            // 
            resources.ApplyResources(this.nameTextEdit, "nameTextEdit");
            this.nameTextEdit.Name = "nameTextEdit";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl9.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // textEditBox
            // 
            resources.ApplyResources(this.textEditBox, "textEditBox");
            this.textEditBox.Name = "textEditBox";
            this.textEditBox.Properties.Appearance.Font = new System.Drawing.Font("Arial", 12F);
            this.textEditBox.Properties.Appearance.Options.UseFont = true;
            this.textEditBox.Properties.HideSelection = false;
            this.textEditBox.Properties.WordWrap = false;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // textFormattingControl1
            // 
            this.textFormattingControl1.AutoSizeStaticText = false;
            this.textFormattingControl1.AutoSizingMode = AutoSizingMode.AutoSize;
            this.textFormattingControl1.Coordinates = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.textFormattingControl1.DataSourceManager = null;
            this.textFormattingControl1.DisplayCondition = null;
            resources.ApplyResources(this.textFormattingControl1, "textFormattingControl1");
            this.textFormattingControl1.EnablePositionControls = true;
            this.textFormattingControl1.FillColor = System.Drawing.Color.Empty;
            this.textFormattingControl1.FontColor = System.Drawing.Color.Empty;
            this.textFormattingControl1.FontHeight = 12F;
            this.textFormattingControl1.FontName = "Arial";
            this.textFormattingControl1.FontStyle = System.Drawing.FontStyle.Regular;
            this.textFormattingControl1.FrameColor = System.Drawing.Color.Empty;
            this.textFormattingControl1.FrameWidth = ((uint)(0u));
            this.textFormattingControl1.HAlign = System.Drawing.StringAlignment.Near;
            this.textFormattingControl1.Name = "textFormattingControl1";
            this.textFormattingControl1.Panel = default(PanelType);
            this.textFormattingControl1.ReduceFontSizeToFit = false;
            this.textFormattingControl1.RotationAngle = 0;
            this.textFormattingControl1.ShowPrintOptions = true;
            this.textFormattingControl1.VAlign = System.Drawing.StringAlignment.Near;
            this.textFormattingControl1.ViewGraphicsUnit = System.Drawing.GraphicsUnit.Inch;
            this.textFormattingControl1.Visibility = default(FieldVisibility);
            this.textFormattingControl1.WordWrap = true;
            this.textFormattingControl1.WordWrapEnabled = true;
            this.textFormattingControl1.FormattingPropertyChanged += new System.EventHandler(this.textFormattingControl1_FormattingPropertyChanged);
            // 
            // TextPropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textFormattingControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.groupControl2);
            this.Name = "TextPropertiesControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditBox.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
