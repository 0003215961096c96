/*
 * Hosts a rich-text editor together with font, color, style, alignment, rotation, scaling and
 * word-wrap editors, and exposes each setting as a property that reads from or writes to its
 * editor. Font-name, size and style changes rebuild a Font and apply it to the current selection
 * in the rich text box, and color changes set the selection color. Horizontal and vertical
 * alignment are kept in fields, and the alignment buttons are always redrawn from those fields. OK
 * and Cancel buttons carry dialog results that a host can use as its accept and cancel buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing.Text;
using System.Collections.Generic;

using DevExpress.XtraTab;


namespace ELBETO.AsureID.CardDesign.Control
{

    public class RTFTextPropertiesControl : DevExpress.XtraEditors.XtraUserControl, IPropertiesControl
    {
        /// <summary>
        /// Starts as HorizontalAlignment.Left, the enum's zero value, which matches the left button
        /// the designer checks at startup.
        /// </summary>
        private System.Windows.Forms.HorizontalAlignment m_hAlign;
        /// <summary>
        /// Starts as StringAlignment.Near, which matches the top button checked at startup. It is
        /// only stored and mirrored on the buttons; it never reaches the rich text box.
        /// </summary>
        private System.Drawing.StringAlignment m_vAlign;
        private DataSourceManager m_dataSourceManager;

        /// <summary>
        /// Chains to the parameterless constructor, so the child controls exist before the manager
        /// is stored.
        /// </summary>
        public RTFTextPropertiesControl(DataSourceManager dataSourceManager)
            : this()
        {
            DataSourceManager = dataSourceManager;
        }

        public RTFTextPropertiesControl()
        {
            InitializeComponent();
        }

        #region Public Properties - With Manual Bindings

        public string PropertyCaption
        {
            get { return Properties.Resources.PropertyCaptionRTF; }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        public System.Windows.Forms.IButtonControl AcceptButton
        {
            get { return okButton; }
        }

        public System.Windows.Forms.IButtonControl CancelButton
        {
            get { return cancelButton; }
        }

        public DataSourceManager DataSourceManager
        {
            get { return m_dataSourceManager; }
            set { m_dataSourceManager = value; }
        }

        /// <summary>
        /// Reads and writes the whole document as RTF markup. Formatting applied earlier through
        /// the selection is part of this string.
        /// </summary>
        public string RTF
        {
            get { return richTextBox1.Rtf; }
            set { richTextBox1.Rtf = value; }
        }

        public string FontName
        {
            get { return fontEdit1.EditValue as string; }
            set { fontEdit1.EditValue = value; }
        }

        /// <summary>
        /// Parses the size chosen in the combo box with the current culture. A null or non-numeric
        /// value gives 12, for example "10.5" gives 10.5 and an empty selection gives 12.
        /// </summary>
        public float FontHeight
        {
            get
            {
                float height = 12;
                if (!float.TryParse(comboBoxEdit1.EditValue as string, out height))
                    height = 12;
                return height;
            }
            // Writes with ToString, so the getter's parse uses the same culture to read the value
            // back.
            set { comboBoxEdit1.EditValue = value.ToString(); }
        }

        public Color FontColor
        {
            get { return colorDropdownControl1.SelectedColor; }
            set { colorDropdownControl1.SelectedColor = value; }
        }

        /// <summary>
        /// Combines the four toggle buttons into one flag set, for example Bold with Underline
        /// gives Bold|Underline (value 5). That set goes through GetSafeStyleForFontFamily together
        /// with the current font name.
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                FontStyle style = FontStyle.Regular;

                if (boldCheckButton.Checked)
                    style = style | FontStyle.Bold;
                if (italicCheckButton.Checked)
                    style = style | FontStyle.Italic;
                if (underlineCheckButton.Checked)
                    style = style | FontStyle.Underline;
                if (strikethruCheckButton.Checked)
                    style = style | FontStyle.Strikeout;

                return ELBETO.AsureID.Template.TextDraw.GetSafeStyleForFontFamily(FontName, style);
            }
            // Sets each toggle from its own flag. Each change raises StyleButtonStateChange, which
            // rebuilds the selection font.
            set
            {
                boldCheckButton.Checked = (value & FontStyle.Bold) != 0;
                italicCheckButton.Checked = (value & FontStyle.Italic) != 0;
                underlineCheckButton.Checked = (value & FontStyle.Underline) != 0;
                strikethruCheckButton.Checked = (value & FontStyle.Strikeout) != 0;
            }
        }

        public System.Windows.Forms.HorizontalAlignment HAlign
        {
            get { return m_hAlign; }
            // Stores the value, applies it to the selected paragraphs, then redraws the three
            // buttons so only the matching one is checked.
            set
            {
                m_hAlign = value;
                richTextBox1.SelectionAlignment = value;
                SetHAlignButtonsCheckedState();
            }
        }

        public System.Drawing.StringAlignment VAlign
        {
            get { return m_vAlign; }
            set
            {
                m_vAlign = value;
                SetVAlignButtonsCheckedState();
            }
        }

        public bool AutoScaleFont
        {
            get { return autoScaleFontSizeCheckEdit.Checked; }
            set { autoScaleFontSizeCheckEdit.Checked = value; }
        }

        public bool WordWrap
        {
            get { return wordWrapCheckEdit.Checked; }
            set { wordWrapCheckEdit.Checked = value; }
        }

        /// <summary>
        /// Reads the spin editor's value through its string form. If parsing fails, TryParse leaves
        /// 0. The designer limits the editor to whole numbers with a maximum of 360.
        /// </summary>
        public int RotationAngle
        {
            get
            {
                int val = 0;
                Int32.TryParse(rotateSpinEdit.EditValue.ToString(), out val);

                return val;
            }
            set { rotateSpinEdit.EditValue = value; }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Moves focus to the rich text box before selecting, so the selection is visible at once.
        /// </summary>
        public void HighlightAllText()
        {
            ActiveControl = richTextBox1;
            richTextBox1.SelectAll();
        }

        #endregion


        #region Private Methods
        /// <summary>
        /// Builds the font from the current FontName, FontHeight and FontStyle getters and applies
        /// it only to the selected text or insertion point. It runs on every change to the font
        /// name, the size or any style toggle.
        /// </summary>
        private void CreateFont()
        {
            richTextBox1.SelectionFont = new Font(FontName, FontHeight, FontStyle);
            richTextBox1.Refresh();
        }


        #endregion

        #region Private Event Handlers
        /// <summary>
        /// Derives every button state from HAlign, so a button's own toggle can't leave the group
        /// out of step with the stored value.
        /// </summary>
        private void SetHAlignButtonsCheckedState()
        {
            leftAlignCheckButton.Checked = (HAlign == System.Windows.Forms.HorizontalAlignment.Left);
            centerAlignCheckButton.Checked = (HAlign == System.Windows.Forms.HorizontalAlignment.Center);
            rightAlignCheckButton.Checked = (HAlign == System.Windows.Forms.HorizontalAlignment.Right);
        }


        /// <summary>
        /// Vertical counterpart of the method above: Near maps to top, Center to middle and Far to
        /// bottom.
        /// </summary>
        private void SetVAlignButtonsCheckedState()
        {
            vTopAlignCheckButton.Checked = (VAlign == System.Drawing.StringAlignment.Near);
            vCenterAlignCheckButton.Checked = (VAlign == System.Drawing.StringAlignment.Center);
            vBottomAlignCheckButton.Checked = (VAlign == System.Drawing.StringAlignment.Far);
        }

        #endregion

        /// <summary>
        /// Routes through the HAlign setter, so the field, the rich text box and the buttons change
        /// together.
        /// </summary>
        private void leftAlignCheckButton_Click(object sender, EventArgs e)
        {
            HAlign = System.Windows.Forms.HorizontalAlignment.Left;
        }

        private void centerAlignCheckButton_Click(object sender, EventArgs e)
        {
            HAlign = System.Windows.Forms.HorizontalAlignment.Center;
        }

        private void rightAlignCheckButton_Click(object sender, EventArgs e)
        {
            HAlign = System.Windows.Forms.HorizontalAlignment.Right;
        }

        private void TextPropertiesControl_Enter(object sender, System.EventArgs e)
        {

        }

        private void textEditBox_Enter(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Raised when a different font family is picked. The selection is re-fonted with the
        /// current size and style.
        /// </summary>
        private void fontEdit1_EditValueChanged(object sender, EventArgs e)
        {
            CreateFont();
        }

        private void comboBoxEdit1_EditValueChanged(object sender, EventArgs e)
        {
            CreateFont();
        }

        /// <summary>
        /// Wired to the color dropdown's ColorChanged event. Only the color of the selected text
        /// changes.
        /// </summary>
        private void colorEdit1_EditValueChanged(object sender, EventArgs e)
        {
            richTextBox1.SelectionColor = FontColor;
        }


        /// <summary>
        /// Shared by all four style toggles through CheckedChanged, so any toggle, whether set by a
        /// click or by the FontStyle setter, re-fonts the selection.
        /// </summary>
        private void StyleButtonStateChange(object sender, EventArgs e)
        {
            CreateFont();
        }

        /// <summary>
        /// Shared CheckedChanged handler of the three horizontal buttons. It re-asserts the state
        /// held in HAlign.
        /// </summary>
        private void hAlignButtonCheckedChanged(object sender, EventArgs e)
        {
            SetHAlignButtonsCheckedState();
        }

        /// <summary>
        /// Only the stored VAlign changes here. The text box itself has no vertical alignment to
        /// update.
        /// </summary>
        private void vTopAlignCheckButton_Click(object sender, EventArgs e)
        {
            VAlign = System.Drawing.StringAlignment.Near;
        }

        private void vCenterAlignCheckButton_Click(object sender, EventArgs e)
        {
            VAlign = System.Drawing.StringAlignment.Center;
        }

        private void vBottomAlignCheckButton_Click(object sender, EventArgs e)
        {
            VAlign = System.Drawing.StringAlignment.Far;
        }

        /// <summary>
        /// Shared CheckedChanged handler of the three vertical buttons, keeping them in line with
        /// VAlign.
        /// </summary>
        private void vAlignCheckChanged(object sender, EventArgs e)
        {
            SetVAlignButtonsCheckedState();
        }

        /// <summary>
        /// Wired to the check editor's Click event. It copies the checkbox state to the rich text
        /// box's WordWrap.
        /// </summary>
        private void wordWrapCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            richTextBox1.WordWrap = WordWrap;
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container only on explicit disposal and not from the
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RTFTextPropertiesControl));
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.textTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.rotateSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.autoScaleFontSizeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.wordWrapCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.colorDropdownControl1 = new ColorDropdownControl();
            this.strikethruCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.underlineCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.italicCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.boldCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.fontEdit1 = new DevExpress.XtraEditors.FontEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.vBottomAlignCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.vCenterAlignCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.vTopAlignCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.rightAlignCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.centerAlignCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.leftAlignCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.textTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotateSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoScaleFontSizeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wordWrapCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.textTabPage;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.textTabPage});
            // 
            // textTabPage
            // 
            this.textTabPage.Controls.Add(this.groupControl5);
            this.textTabPage.Controls.Add(this.groupControl4);
            this.textTabPage.Controls.Add(this.groupControl1);
            this.textTabPage.Controls.Add(this.groupControl3);
            this.textTabPage.Controls.Add(this.groupControl2);
            this.textTabPage.Name = "textTabPage";
            resources.ApplyResources(this.textTabPage, "textTabPage");
            // 
            // groupControl5
            // 
            this.groupControl5.Controls.Add(this.labelControl7);
            this.groupControl5.Controls.Add(this.rotateSpinEdit);
            resources.ApplyResources(this.groupControl5, "groupControl5");
            this.groupControl5.Name = "groupControl5";
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // rotateSpinEdit
            // 
            resources.ApplyResources(this.rotateSpinEdit, "rotateSpinEdit");
            this.rotateSpinEdit.Name = "rotateSpinEdit";
            this.rotateSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rotateSpinEdit.Properties.IsFloatValue = false;
            this.rotateSpinEdit.Properties.Mask.EditMask = resources.GetString("rotateSpinEdit.Properties.Mask.EditMask");
            this.rotateSpinEdit.Properties.MaxValue = new decimal(new int[] {
            360,
            0,
            0,
            0});
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.autoScaleFontSizeCheckEdit);
            this.groupControl4.Controls.Add(this.wordWrapCheckEdit);
            resources.ApplyResources(this.groupControl4, "groupControl4");
            this.groupControl4.Name = "groupControl4";
            // 
            // autoScaleFontSizeCheckEdit
            // 
            resources.ApplyResources(this.autoScaleFontSizeCheckEdit, "autoScaleFontSizeCheckEdit");
            this.autoScaleFontSizeCheckEdit.Name = "autoScaleFontSizeCheckEdit";
            this.autoScaleFontSizeCheckEdit.Properties.Caption = resources.GetString("autoScaleFontSizeCheckEdit.Properties.Caption");
            // 
            // wordWrapCheckEdit
            // 
            resources.ApplyResources(this.wordWrapCheckEdit, "wordWrapCheckEdit");
            this.wordWrapCheckEdit.Name = "wordWrapCheckEdit";
            this.wordWrapCheckEdit.Properties.Caption = resources.GetString("wordWrapCheckEdit.Properties.Caption");
            this.wordWrapCheckEdit.Click += new System.EventHandler(this.wordWrapCheckEdit_CheckedChanged);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.colorDropdownControl1);
            this.groupControl1.Controls.Add(this.strikethruCheckButton);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.underlineCheckButton);
            this.groupControl1.Controls.Add(this.italicCheckButton);
            this.groupControl1.Controls.Add(this.boldCheckButton);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.comboBoxEdit1);
            this.groupControl1.Controls.Add(this.fontEdit1);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // colorDropdownControl1
            // 
            resources.ApplyResources(this.colorDropdownControl1, "colorDropdownControl1");
            this.colorDropdownControl1.Name = "colorDropdownControl1";
            this.colorDropdownControl1.SelectedColor = System.Drawing.Color.Empty;
            this.colorDropdownControl1.ColorChanged += new System.EventHandler(this.colorEdit1_EditValueChanged);
            // 
            // strikethruCheckButton
            // 
            this.strikethruCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("strikethruCheckButton.Appearance.Font")));
            this.strikethruCheckButton.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.strikethruCheckButton, "strikethruCheckButton");
            this.strikethruCheckButton.LookAndFeel.SkinName = "Money Twins";
            this.strikethruCheckButton.Name = "strikethruCheckButton";
            this.strikethruCheckButton.CheckedChanged += new System.EventHandler(this.StyleButtonStateChange);
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // underlineCheckButton
            // 
            this.underlineCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("underlineCheckButton.Appearance.Font")));
            this.underlineCheckButton.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.underlineCheckButton, "underlineCheckButton");
            this.underlineCheckButton.Name = "underlineCheckButton";
            this.underlineCheckButton.CheckedChanged += new System.EventHandler(this.StyleButtonStateChange);
            // 
            // italicCheckButton
            // 
            this.italicCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("italicCheckButton.Appearance.Font")));
            this.italicCheckButton.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.italicCheckButton, "italicCheckButton");
            this.italicCheckButton.Name = "italicCheckButton";
            this.italicCheckButton.CheckedChanged += new System.EventHandler(this.StyleButtonStateChange);
            // 
            // boldCheckButton
            // 
            this.boldCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("boldCheckButton.Appearance.Font")));
            this.boldCheckButton.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.boldCheckButton, "boldCheckButton");
            this.boldCheckButton.Name = "boldCheckButton";
            this.boldCheckButton.CheckedChanged += new System.EventHandler(this.StyleButtonStateChange);
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // comboBoxEdit1
            // 
            resources.ApplyResources(this.comboBoxEdit1, "comboBoxEdit1");
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit1.Properties.Buttons"))))});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            resources.GetString("comboBoxEdit1.Properties.Items"),
            resources.GetString("comboBoxEdit1.Properties.Items1"),
            resources.GetString("comboBoxEdit1.Properties.Items2"),
            resources.GetString("comboBoxEdit1.Properties.Items3"),
            resources.GetString("comboBoxEdit1.Properties.Items4"),
            resources.GetString("comboBoxEdit1.Properties.Items5"),
            resources.GetString("comboBoxEdit1.Properties.Items6"),
            resources.GetString("comboBoxEdit1.Properties.Items7"),
            resources.GetString("comboBoxEdit1.Properties.Items8"),
            resources.GetString("comboBoxEdit1.Properties.Items9"),
            resources.GetString("comboBoxEdit1.Properties.Items10"),
            resources.GetString("comboBoxEdit1.Properties.Items11"),
            resources.GetString("comboBoxEdit1.Properties.Items12"),
            resources.GetString("comboBoxEdit1.Properties.Items13"),
            resources.GetString("comboBoxEdit1.Properties.Items14")});
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.EditValueChanged += new System.EventHandler(this.comboBoxEdit1_EditValueChanged);
            // 
            // fontEdit1
            // 
            resources.ApplyResources(this.fontEdit1, "fontEdit1");
            this.fontEdit1.Name = "fontEdit1";
            this.fontEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("fontEdit1.Properties.Buttons"))))});
            this.fontEdit1.Properties.ShowOnlyRegularStyleFonts = false;
            this.fontEdit1.EditValueChanged += new System.EventHandler(this.fontEdit1_EditValueChanged);
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.labelControl6);
            this.groupControl3.Controls.Add(this.vBottomAlignCheckButton);
            this.groupControl3.Controls.Add(this.vCenterAlignCheckButton);
            this.groupControl3.Controls.Add(this.vTopAlignCheckButton);
            this.groupControl3.Controls.Add(this.labelControl5);
            this.groupControl3.Controls.Add(this.rightAlignCheckButton);
            this.groupControl3.Controls.Add(this.centerAlignCheckButton);
            this.groupControl3.Controls.Add(this.leftAlignCheckButton);
            resources.ApplyResources(this.groupControl3, "groupControl3");
            this.groupControl3.Name = "groupControl3";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // vBottomAlignCheckButton
            // 
            this.vBottomAlignCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("vBottomAlignCheckButton.Appearance.Font")));
            this.vBottomAlignCheckButton.Appearance.Options.UseFont = true;
            this.vBottomAlignCheckButton.ImageOptions.Image = global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.AlignBottom;
            resources.ApplyResources(this.vBottomAlignCheckButton, "vBottomAlignCheckButton");
            this.vBottomAlignCheckButton.LookAndFeel.SkinName = "Money Twins";
            this.vBottomAlignCheckButton.Name = "vBottomAlignCheckButton";
            this.vBottomAlignCheckButton.CheckedChanged += new System.EventHandler(this.vAlignCheckChanged);
            this.vBottomAlignCheckButton.Click += new System.EventHandler(this.vBottomAlignCheckButton_Click);
            // 
            // vCenterAlignCheckButton
            // 
            this.vCenterAlignCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("vCenterAlignCheckButton.Appearance.Font")));
            this.vCenterAlignCheckButton.Appearance.Options.UseFont = true;
            this.vCenterAlignCheckButton.ImageOptions.Image = global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.AlignMiddle;
            resources.ApplyResources(this.vCenterAlignCheckButton, "vCenterAlignCheckButton");
            this.vCenterAlignCheckButton.LookAndFeel.SkinName = "Money Twins";
            this.vCenterAlignCheckButton.Name = "vCenterAlignCheckButton";
            this.vCenterAlignCheckButton.CheckedChanged += new System.EventHandler(this.vAlignCheckChanged);
            this.vCenterAlignCheckButton.Click += new System.EventHandler(this.vCenterAlignCheckButton_Click);
            // 
            // vTopAlignCheckButton
            // 
            this.vTopAlignCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("vTopAlignCheckButton.Appearance.Font")));
            this.vTopAlignCheckButton.Appearance.Options.UseFont = true;
            this.vTopAlignCheckButton.Checked = true;
            this.vTopAlignCheckButton.ImageOptions.Image = global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.AlignTop;
            resources.ApplyResources(this.vTopAlignCheckButton, "vTopAlignCheckButton");
            this.vTopAlignCheckButton.LookAndFeel.SkinName = "Money Twins";
            this.vTopAlignCheckButton.Name = "vTopAlignCheckButton";
            this.vTopAlignCheckButton.CheckedChanged += new System.EventHandler(this.vAlignCheckChanged);
            this.vTopAlignCheckButton.Click += new System.EventHandler(this.vTopAlignCheckButton_Click);
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // rightAlignCheckButton
            // 
            this.rightAlignCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("rightAlignCheckButton.Appearance.Font")));
            this.rightAlignCheckButton.Appearance.Options.UseFont = true;
            this.rightAlignCheckButton.ImageOptions.Image = global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.Right_align;
            resources.ApplyResources(this.rightAlignCheckButton, "rightAlignCheckButton");
            this.rightAlignCheckButton.LookAndFeel.SkinName = "Money Twins";
            this.rightAlignCheckButton.Name = "rightAlignCheckButton";
            this.rightAlignCheckButton.CheckedChanged += new System.EventHandler(this.hAlignButtonCheckedChanged);
            this.rightAlignCheckButton.Click += new System.EventHandler(this.rightAlignCheckButton_Click);
            // 
            // centerAlignCheckButton
            // 
            this.centerAlignCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("centerAlignCheckButton.Appearance.Font")));
            this.centerAlignCheckButton.Appearance.Options.UseFont = true;
            this.centerAlignCheckButton.ImageOptions.Image = global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.Middle_align;
            resources.ApplyResources(this.centerAlignCheckButton, "centerAlignCheckButton");
            this.centerAlignCheckButton.LookAndFeel.SkinName = "Money Twins";
            this.centerAlignCheckButton.Name = "centerAlignCheckButton";
            this.centerAlignCheckButton.CheckedChanged += new System.EventHandler(this.hAlignButtonCheckedChanged);
            this.centerAlignCheckButton.Click += new System.EventHandler(this.centerAlignCheckButton_Click);
            // 
            // leftAlignCheckButton
            // 
            this.leftAlignCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("leftAlignCheckButton.Appearance.Font")));
            this.leftAlignCheckButton.Appearance.Options.UseFont = true;
            this.leftAlignCheckButton.Checked = true;
            this.leftAlignCheckButton.ImageOptions.Image = global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.Left_align;
            resources.ApplyResources(this.leftAlignCheckButton, "leftAlignCheckButton");
            this.leftAlignCheckButton.LookAndFeel.SkinName = "Money Twins";
            this.leftAlignCheckButton.Name = "leftAlignCheckButton";
            this.leftAlignCheckButton.CheckedChanged += new System.EventHandler(this.hAlignButtonCheckedChanged);
            this.leftAlignCheckButton.Click += new System.EventHandler(this.leftAlignCheckButton_Click);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.richTextBox1);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // richTextBox1
            // 
            this.richTextBox1.AcceptsTab = true;
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.Name = "richTextBox1";
            // 
            // RTFTextPropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "RTFTextPropertiesControl";
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.textTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            this.groupControl5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotateSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.autoScaleFontSizeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wordWrapCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Designer container for non-visual components. It stays null unless the designer adds
        /// one, which the null check in Dispose allows for.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SimpleButton cancelButton;
        private SimpleButton okButton;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage textTabPage;
        private GroupControl groupControl5;
        private LabelControl labelControl7;
        private SpinEdit rotateSpinEdit;
        private GroupControl groupControl4;
        private CheckEdit autoScaleFontSizeCheckEdit;
        private CheckEdit wordWrapCheckEdit;
        private GroupControl groupControl3;
        private LabelControl labelControl6;
        private DevExpress.XtraEditors.CheckButton vBottomAlignCheckButton;
        private DevExpress.XtraEditors.CheckButton vCenterAlignCheckButton;
        private DevExpress.XtraEditors.CheckButton vTopAlignCheckButton;
        private LabelControl labelControl5;
        private DevExpress.XtraEditors.CheckButton rightAlignCheckButton;
        private DevExpress.XtraEditors.CheckButton centerAlignCheckButton;
        private DevExpress.XtraEditors.CheckButton leftAlignCheckButton;
        private GroupControl groupControl2;
        private GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckButton strikethruCheckButton;
        private LabelControl labelControl4;
        private DevExpress.XtraEditors.CheckButton underlineCheckButton;
        private DevExpress.XtraEditors.CheckButton italicCheckButton;
        private DevExpress.XtraEditors.CheckButton boldCheckButton;
        private LabelControl labelControl3;
        private LabelControl labelControl2;
        private LabelControl labelControl1;
        /// <summary>
        /// Font-size picker whose items come from resources. Its text editor is disabled, so sizes
        /// come from the list or from the FontHeight setter.
        /// </summary>
        private ComboBoxEdit comboBoxEdit1;
        private FontEdit fontEdit1;
        /// <summary>
        /// Holds the edited document. Every formatting handler acts on its current selection.
        /// </summary>
        private System.Windows.Forms.RichTextBox richTextBox1;
        private ELBETO.AsureID.CardDesign.Control.ColorDropdownControl colorDropdownControl1;
    }
}
