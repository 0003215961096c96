/*
 * Edits one work order's print settings in a dialog: which printer to use, whether and how to
 * print, the font, prefix and suffix, padding and text position, with a live preview. Each public
 * property reads or writes one designer control directly. WorkOrderPrinterSetting builds a fresh
 * snapshot from those properties and its setter pushes a snapshot back into them. Every editing
 * event calls UpdatePreview, which invalidates the picture so previewPictureEdit_Paint redraws
 * from the current snapshot. The printer list is filled lazily, with a placeholder at index 0, and
 * printer settings are cached in one static field shared by every instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.UniversalProgrammer.Base;
using System.Diagnostics;
using ELBETO.UniversalProgrammer.WorkOrderControl.Properties;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template;
using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    public partial class PrinterSelectForm : XtraForm
    {
        #region Local Variables
        /// <summary>
        /// Static, so all PrinterSelectForm instances share it. WindowsPrinterSettings and
        /// printPropertiesButton_Click rebuild it whenever its PrinterName differs from the current
        /// selection.
        /// </summary>
        static System.Drawing.Printing.PrinterSettings _ps;
        /// <summary>
        /// Pointer from PrinterHelper.GlobalLock for the devmode, passed by ref to the driver
        /// dialog. Zero means none is held.
        /// </summary>
        private IntPtr _printerDevmode = IntPtr.Zero;
        /// <summary>
        /// collapseButton_Click compares Width with this value exactly. Any other width, including
        /// the form's starting width, counts as expanded, so the first click collapses the form.
        /// </summary>
        const int COLLAPSED_WIDTH = 428;
        const int COLLAPSED_HEIGHT = 127;
        const int EXPANDED_WIDTH = 827;
        #endregion
        #region Constructors
        public PrinterSelectForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Printer-only mode shrinks the form to its collapsed size. It hides the toggle so the
        /// form cannot be expanded, and selects print option index 0.
        /// </summary>
        public PrinterSelectForm(bool selectPrinterOnly)
            : this()
        {
            if (selectPrinterOnly)
            {
                 
                // MinimumSize is set before Width and Height so the collapsed size is allowed.
                this.MinimumSize = new Size(COLLAPSED_WIDTH,COLLAPSED_HEIGHT);
                this.Width = COLLAPSED_WIDTH;
                this.Height = COLLAPSED_HEIGHT;
                this.collapseButton.Visible = false;
                this.printOptionRadioGroup.SelectedIndex = 0;
                
            }
        }
        public bool SelectPrinterSelectionOnly
        {
            set {
               
            }
        }
       

        #endregion
        #region Properties
        /// <summary>
        /// Casts the radio index straight to the enum, so the enum's values must match the order of
        /// the four radio items.
        /// </summary>
        public TextPosition TextPosition
        {
            get { return (TextPosition)textPosRadioGroup.SelectedIndex; }
            set{textPosRadioGroup.SelectedIndex = (int)value;}
        }

        public string FontName
        {
            // Returns null when the selected item is not a string.
            get {return fontEdit1.SelectedItem as string;}
            // Exceptions from assigning the name are swallowed. A setting with an unavailable font
            // therefore does not abort the WorkOrderPrinterSetting setter.
            set {try{fontEdit1.SelectedItem = value;}catch{}}
 

        }

        public Color FontColor
        {
            get { return colorEdit1.Color; }
            set { colorEdit1.Color = value; }
        }

        public int FontSize
        {
            // The spin value is a decimal that allows whole numbers up to 24, and it is truncated
            // to int.
            get { return (int)fontSizeSpinEdit.Value; }
            set { fontSizeSpinEdit.Value = value; }
        }

        public FontStyle FontStyle
        {
            get {
                // Starts at Regular (0) and ORs in one flag per checked button, so bold and italic
                // give Bold|Italic. The result then goes through
                // TextDraw.GetSafeStyleForFontFamily for the current FontName.
                FontStyle style = FontStyle.Regular;
                if (boldCheckButton.Checked)
                    style |= FontStyle.Bold;
                if (italicCheckButton.Checked)
                    style |= FontStyle.Italic;
                if (underlineCheckButton.Checked)
                    style |= FontStyle.Underline;
                if (strikethruCheckButton.Checked)
                    style |= FontStyle.Strikeout;

                return TextDraw.GetSafeStyleForFontFamily(FontName, style); ;
            }

            set
            {
                // Each flag is tested on its own, so Regular clears all four buttons.
                boldCheckButton.Checked = ((value & FontStyle.Bold) != 0);
                italicCheckButton.Checked = ((value & FontStyle.Italic) != 0);
                underlineCheckButton.Checked = ((value & FontStyle.Underline) != 0);
                strikethruCheckButton.Checked = ((value & FontStyle.Strikeout) != 0);
            }
        }

        public string SelectedPrinterName
        {
            get 
            {
                // Index 0 is the NoPrinterSelected placeholder. Choosing it, or choosing nothing,
                // yields an empty string rather than the placeholder text.
                if (printersComboBox.SelectedItem == null || printersComboBox.SelectedIndex <= 0)
                    return String.Empty;

                return printersComboBox.SelectedItem as string; 
            }

            set
            {
                // Fills the list on first use so this setter works before Load runs. A name not in
                // the list is ignored and the current selection stays.
                if (printersComboBox.Properties.Items.Count == 0)
                {
                    printersComboBox.Properties.Items.Add(Resources.NoPrinterSelected);
                    printersComboBox.Properties.Items.AddRange(PrinterHelper.GetPrintersNames());
                }

                if (printersComboBox.Properties.Items.Contains(value))
                    printersComboBox.SelectedItem = value;
            }
        }
        public PrintMode PrintOption
        {
            // Maps the radio index to PrintMode the same way TextPosition does.
            get { return (PrintMode)printOptionRadioGroup.SelectedIndex; }
            set { printOptionRadioGroup.SelectedIndex = (int)value; }
        }

        public string Prefix
        {
            get { return prefixTextBox.Text; }
            set { prefixTextBox.Text = value; }
        }

        public bool UsePrefix
        {
            get { return prefixCheckEdit.Checked; }
            set { prefixCheckEdit.Checked = value; }
        }

        public string Suffix
        {
            get { return suffixTextBox.Text; }
            set { suffixTextBox.Text = value; }
        }

        public bool UseSuffix
        {
            get { return suffixCheckBox.Checked; }
            set { suffixCheckBox.Checked = value; }
        }

        /// <summary>
        /// Limited to 24 by the designer, and truncated to int.
        /// </summary>
        public int MaxCharacters
        {
            get { return (int)maxCharsSpinEdit.Value; }
            set { maxCharsSpinEdit.Value = value; }
        }

        public char FillUnusedLeadingSpaceChar
        {
            // Uses only the first character, and falls back to a space when the box is empty. The
            // designer limits the box to one character.
            get {return fillUnusedTextBox.Text.Length > 0 ? fillUnusedTextBox.Text[0] : ' '; }
            set { fillUnusedTextBox.Text = new string(value, 1); }
        }

        public bool FillUnusedLeadingSpace
        {
            get { return fillUnusedCheckEdit.Checked; }
            set { fillUnusedCheckEdit.Checked = value; }
        }
        /// <summary>
        /// Creates landscape settings for the selected printer when none are cached or the cached
        /// printer differs. Because the field is static, another instance may have replaced it in
        /// the meantime.
        /// </summary>
        public System.Drawing.Printing.PrinterSettings WindowsPrinterSettings
        {
            get
            {
                if (_ps == null || _ps.PrinterName != SelectedPrinterName)
                {
                    _ps = new System.Drawing.Printing.PrinterSettings();
                    _ps.PrinterName = SelectedPrinterName;
                    _ps.DefaultPageSettings.Landscape = true;
                }
                return _ps;
            }
        }

        public WorkOrderPrinterSetting WorkOrderPrinterSetting
        {
            get
            {
                // Builds a new object on every call. The preview paint calls this on every
                // repaint.
                return new WorkOrderPrinterSetting
                {
                    FillUnusedLeadingSpace = this.FillUnusedLeadingSpace,
                    FillUnusedLeadingSpaceChar = this.FillUnusedLeadingSpaceChar,
                    FontColor = this.FontColor,
                    FontName = this.FontName,
                    FontSize = this.FontSize,
                    FontStyle = this.FontStyle,
                    MaxCharacters = this.MaxCharacters,
                    Prefix = this.Prefix,
                    PrintOption = this.PrintOption,
                    PrinterName = this.SelectedPrinterName,
                    Suffix = this.Suffix,
                    TextPosition = this.TextPosition,
                    UsePrefix = this.UsePrefix,
                    UseSuffix = this.UseSuffix,
                    WorkOrderID = this.WorkOrderID
                };
            }

            // A null value throws on the first line. Each assignment can raise the control's
            // change event, and setting PrintOption also enables or disables the editing groups.
            set {
                this.FillUnusedLeadingSpace = value.FillUnusedLeadingSpace;
                this.FillUnusedLeadingSpaceChar = value.FillUnusedLeadingSpaceChar;
                this.FontColor = value.FontColor;
                this.FontName = value.FontName;
                this.FontSize = value.FontSize;
                this.FontStyle = value.FontStyle;
                this.MaxCharacters = value.MaxCharacters;
                this.Prefix = value.Prefix;
                this.PrintOption = value.PrintOption;
                this.SelectedPrinterName = value.PrinterName;
                this.Suffix = value.Suffix;
                this.TextPosition = value.TextPosition;
                this.UsePrefix = value.UsePrefix;
                this.UseSuffix = value.UseSuffix;
                this.WorkOrderID = value.WorkOrderID;
            }
        }
        /// <summary>
        /// No control holds this value, so it only passes through the snapshot unchanged.
        /// </summary>
        public int WorkOrderID { get; set; }
        #endregion

        #region Controls
        /// <summary>
        /// Only schedules a repaint; the drawing happens in previewPictureEdit_Paint.
        /// </summary>
        private void UpdatePreview()
        {
            this.previewPictureEdit.Invalidate();
        }

        /// <summary>
        /// Fills the printer list if the SelectedPrinterName setter has not done so, then selects
        /// the placeholder when nothing is selected. Exceptions are logged and not rethrown, so the
        /// form still opens.
        /// </summary>
        private void PrinterSelectForm_Load(object sender, EventArgs e)
        {
            try
            {
                

                if (printersComboBox.Properties.Items.Count == 0)
                {
                    printersComboBox.Properties.Items.Add(Resources.NoPrinterSelected);
                    printersComboBox.Properties.Items.AddRange(PrinterHelper.GetPrintersNames());
                }

                if (printersComboBox.Properties.Items.Count > 0 && printersComboBox.SelectedIndex < 0)
                    printersComboBox.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
        }

        private void printPropertiesButton_Click(object sender, EventArgs e)
        {
            // Does nothing when the placeholder is selected.
            if (!String.IsNullOrEmpty(this.SelectedPrinterName))
            {
                // The cached settings belong to another printer, so their devmode is released and
                // the cache is discarded before a new one is built.
                if (_ps != null && _ps.PrinterName != this.SelectedPrinterName)
                {
                    _printerDevmode = _ps.GetHdevmode();
                    PrinterHelper.GlobalUnlock(_printerDevmode);
                    _printerDevmode = IntPtr.Zero;
                    _ps = null;
                }
                if (_ps == null)
                {
                    _ps = new System.Drawing.Printing.PrinterSettings();
                    _ps.PrinterName = SelectedPrinterName;
                    _ps.DefaultPageSettings.Landscape = true;
                }

                // Locks the devmode for the current page settings and lets the driver dialog edit
                // it. On a true result the edited devmode is copied into both the printer settings
                // and the default page settings.
                var devmode = _ps.GetHdevmode(_ps.DefaultPageSettings);
                _printerDevmode = PrinterHelper.GlobalLock(devmode);
                if (PrinterHelper.DisplayPrinterDriver(this.SelectedPrinterName, this.Handle, ref _printerDevmode, true))
                {
                    _ps.SetHdevmode(_printerDevmode);
                    _ps.DefaultPageSettings.SetHdevmode(_printerDevmode);
                }
            }
        }

        private void prefixCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            prefixTextBox.Enabled = prefixCheckEdit.Checked;
            UpdatePreview();
        }

        private void suffixCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            suffixTextBox.Enabled = suffixCheckBox.Checked;
            UpdatePreview();
        }

        private void fillUnusedCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The fill character and the maximum length both matter only when filling is on, so
            // both are enabled together.
            this.fillUnusedTextBox.Enabled = this.maxCharsSpinEdit.Enabled =  fillUnusedCheckEdit.Checked;
            UpdatePreview();
        }

        private void collapseButton_Click(object sender, EventArgs e)
        {
            // Exactly COLLAPSED_WIDTH expands the form; any other width collapses it. The caption
            // arrows show which way the next click goes.
            if (this.Width == COLLAPSED_WIDTH)
            {
                this.Width = EXPANDED_WIDTH;
                this.collapseButton.Text = "<<";
            }
            else
            {
                this.Width = COLLAPSED_WIDTH;
                this.collapseButton.Text = ">>";
            }
        }
        #endregion

 

        private void textPosRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void previewPictureEdit_Paint(object sender, PaintEventArgs e)
        {
            char fillChar = '\0';

            if (FillUnusedLeadingSpace)
                fillChar = FillUnusedLeadingSpaceChar;
            // Preview width in display units (hundredths of an inch), converted to tenths of a
            // millimetre, then to millimetres. The int overload and integer division apply: 200
            // units becomes 508, then 50.
            double xOne = System.Drawing.Printing.PrinterUnitConvert.Convert(previewPictureEdit.Width, System.Drawing.Printing.PrinterUnit.Display, System.Drawing.Printing.PrinterUnit.TenthsOfAMillimeter) /10;

            // Always clears to white, so DoNotPrint shows a blank preview.
            e.Graphics.Clear(Color.White);
          
            if (PrintOption != PrintMode.DoNotPrint)
            {
                // A wider preview gives a proportionally larger scale; xOne 50 gives about 0.588.
                e.Graphics.PageScale = (float)(xOne/ 85);//Why 85? that just what I chose.  The scale is a really large number to deal with
                // Draws sample number 1 for PrintCardNumber and 12345678 for the other printing
                // mode.
                WorkOrderManagerControl.RenderCardNumber(e.Graphics, this.WorkOrderPrinterSetting,PrintOption==PrintMode.PrintCardNumber?1:12345678);
               
            }
             
        }

        /// <summary>
        /// Repaints the preview in the same way as the handlers below.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        /// <summary>
        /// Each of these handlers only repaints; the paint reads the current control values through
        /// the properties.
        /// </summary>
        private void boldCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void italicCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void underlineCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void strikethruCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void fontEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }
        private void colorEdit1_EditValueChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void fontSizeSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void maxCharsSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void printOptionRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // DoNotPrint disables the font, formatting and text position editors, and any other
            // option enables them.
            fontGroupControl.Enabled =  formattingGroupControl.Enabled = textPosRadioGroup.Enabled = (this.PrintOption == PrintMode.DoNotPrint ? false : true);
            UpdatePreview();
        }

 
    }
}
