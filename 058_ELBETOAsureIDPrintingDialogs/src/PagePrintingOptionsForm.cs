/*
 * Shows a modal dialog for choosing a printer, paper, orientation, card size, and the margins and
 * spacing used to lay several cards on one sheet, and returns the result as a
 * SheetPrintingSettings. ShowForm checks the printer, builds the form and shows it. Only when OK
 * was pressed does it rebuild the settings from the controls and store them as the shared defaults
 * for the next opening. The constructor loads either a copy of those defaults or fresh defaults
 * for the printer and template, fills the controls, and attaches the change handlers last. While
 * the dialog is open, the handlers keep a working SheetPrintingSettings in step with the controls,
 * converting lengths between document units and the ruler unit read from configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using ELBETO;
using ELBETO.AsureID;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Printing.Dialogs.Properties;
using ELBETO.AsureID.Template;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace ELBETO.AsureID.Printing.Dialogs
{
    /// <summary>
    /// The constructor is private, so the form is only created through the static ShowForm methods.
    /// </summary>
    public class PagePrintingOptionsForm : XtraForm
    {
        /// <summary>
        /// Maps each paper name shown in ddlPaperSize to the PaperSize the printer reported, so a
        /// selection can be turned back into the object the settings need. BindPaperSizeSource
        /// refills it on every printer change.
        /// </summary>
        private Dictionary<string, PaperSize> _paperSizes = new Dictionary<string, PaperSize>();
        /// <summary>
        /// The same mapping for the ddlPaperSource names and their PaperSource objects.
        /// </summary>
        private Dictionary<string, PaperSource> _paperSources = new Dictionary<string, PaperSource>();

        /// <summary>
        /// Only btnOK_Click sets this. ShowForm reads it instead of DialogResult, so any other way
        /// of closing the form counts as a cancel.
        /// </summary>
        private bool _OK;
        private ITemplate _cardTemplate;
        private string _printerName;
        private string _portName;
        /// <summary>
        /// DEVMODE buffer handed in by the caller. It is passed by reference to the driver
        /// properties dialog and copied back to the caller only when OK is pressed.
        /// </summary>
        private IntPtr _pDevmode;
        private PrinterSettings _printerSettings;
        /// <summary>
        /// Unit the length boxes are shown in. Stored lengths are in GraphicsUnit.Document and are
        /// converted to and from this unit.
        /// </summary>
        private GraphicsUnit _graphicUnit;

        /// <summary>
        /// The numeric edit mask (such as "f3"), the format used for the print area text (such as
        /// "0.000") and the unit label text, all set together by SetMask.
        /// </summary>
        private string _mask;
        private string _maskToString;
        private string _unit;

        /// <summary>
        /// Working settings that the change handlers edit while the dialog is open. They are
        /// replaced by a fresh object built from the controls when OK is pressed.
        /// </summary>
        private SheetPrintingSettings _sheetPrintingSettings;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupPrinter;
        private DevExpress.XtraEditors.LabelControl lblComment;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl lblWhere;
        private DevExpress.XtraEditors.LabelControl lblType;
        private DevExpress.XtraEditors.LabelControl lblStatus;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnProperties;
        private SplitContainer splitContainer1;
        private DevExpress.XtraEditors.GroupControl groupPaper;
        private DevExpress.XtraEditors.ComboBoxEdit ddlPaperSource;
        private DevExpress.XtraEditors.ComboBoxEdit ddlPaperSize;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.GroupControl groupOrientation;
        private DevExpress.XtraEditors.RadioGroup radioOrientation;
        private PictureBox pictureBoxPortrait;
        private SplitContainer splitContainer2;
        private DevExpress.XtraEditors.GroupControl groupCardSize;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.ComboBoxEdit ddlCardSize;
        private DevExpress.XtraEditors.GroupControl groupPrintSides;
        private DevExpress.XtraEditors.TextEdit txtCardHeight;
        private DevExpress.XtraEditors.TextEdit txtCardWidth;
        private DevExpress.XtraEditors.RadioGroup radioPrintSides;
        private SplitContainer splitContainer3;
        private DevExpress.XtraEditors.GroupControl groupPrintPosition;
        private DevExpress.XtraEditors.TextEdit txtTopMargin;
        private DevExpress.XtraEditors.TextEdit txtLeftMargin;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.GroupControl groupLayout;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.TextEdit txtVerticalSpace;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.TextEdit txtCardsDown;
        private DevExpress.XtraEditors.TextEdit txtHorizontalSpace;
        private DevExpress.XtraEditors.TextEdit txtCardsAcross;
        private DevExpress.XtraEditors.TextEdit txtPrintArea;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl lblUnits2;
        private DevExpress.XtraEditors.LabelControl lblUnits1;
        private DevExpress.XtraEditors.LabelControl lblUnits4;
        private DevExpress.XtraEditors.LabelControl lblUnits3;
        private DevExpress.XtraEditors.LabelControl lblUnits6;
        private DevExpress.XtraEditors.LabelControl lblUnits5;
        private DevExpress.XtraEditors.ComboBoxEdit ddlPrinters;

        /// <summary>
        /// Loads the printer list and the initial settings into the controls. The order of the
        /// steps matters, because several helpers read fields set by earlier ones.
        /// </summary>
        private PagePrintingOptionsForm(ITemplate Card, string PrinterName)
        {
            InitializeComponent();

            ddlPrinters.Properties.Items.Clear();
            ddlPrinters.Properties.Items.AddRange(PrinterHelper.GetPrintersNames());

            // With no printers installed, the form reports the error and closes before any
            // settings are loaded.
            if (ddlPrinters.Properties.Items.Count < 1)
            {
                XtraMessageBox.Show(Resources.ErrorNoPrintersFound,
                    Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                DialogResult = DialogResult.Cancel;
                return;
            }

            // The printer is chosen in this order: the one last confirmed in this dialog, then the
            // one passed in, then the system default if that name is empty.
            _printerName = SheetPrinting.DefaultPrinter;
            if (!PrinterHelper.CheckPrinterExists(_printerName))
            {
                _printerName = PrinterName;
            }

            if (String.IsNullOrEmpty(_printerName))
            {
                string defaultprintername = PrinterHelper.GetDefaultPrinterName();
                ddlPrinters.SelectedIndex = ddlPrinters.Properties.Items.IndexOf(defaultprintername);
            }
            else
            {
                ddlPrinters.SelectedIndex = ddlPrinters.Properties.Items.IndexOf(_printerName);
            }

            // Must be set before BindDropDownCardSize, which reads the template's card size.
            _cardTemplate = Card;

            // _printerSettings is the source of the paper size and source lists, and it follows
            // the printer chosen in ddlPrinters.
            _printerSettings = new PrinterSettings();
            _printerSettings.PrinterName = ddlPrinters.SelectedItem.ToString();

            BindDropDownCardSize();

            // When no printer name was given, the name of the printer actually selected is used
            // for the settings and the info labels.
            if (String.IsNullOrEmpty(_printerName))
            {
                _printerName = _printerSettings.PrinterName;
            }
            // Start from a copy of the last confirmed settings across openings. Otherwise build
            // defaults for this printer and template.
            if (SheetPrinting.DefaultSettings != null)
            {
                SheetPrintingSettings defaults = SheetPrinting.DefaultSettings;
                _sheetPrintingSettings = new SheetPrintingSettings(defaults.PrinterName);
                _sheetPrintingSettings.PaperSize = defaults.PaperSize;
                _sheetPrintingSettings.PaperSource = defaults.PaperSource;
                _sheetPrintingSettings.Landscape = defaults.Landscape;
                _sheetPrintingSettings.CardSize = defaults.CardSize;
                _sheetPrintingSettings.PrintFront = defaults.PrintFront;
                _sheetPrintingSettings.PrintBack = defaults.PrintBack;
                _sheetPrintingSettings.LeftMargin = defaults.LeftMargin;
                _sheetPrintingSettings.TopMargin = defaults.TopMargin;
                _sheetPrintingSettings.CardsAcross = defaults.CardsAcross;
                _sheetPrintingSettings.HorizontalSpace = defaults.HorizontalSpace;
                _sheetPrintingSettings.CardsDown = defaults.CardsDown;
                _sheetPrintingSettings.VerticalSpace = defaults.VerticalSpace;
            }
            else
            {
                _sheetPrintingSettings = SheetPrinting.GetDefaultSettings
                    (_printerName, _cardTemplate);
            }
            
            // Index 0 is "Custom": a stored card size other than the template's own is shown and
            // can be edited; the template's own size is shown as its card size (index 1).
            ddlCardSize.SelectedIndex = _sheetPrintingSettings.CardSize == (SizeF)_cardTemplate.Cards[0].CardSides[0].CardSize ? 1 : 0;

            // SetMask fixes the unit and formats that BindCalcFields uses, so it has to run first.
            SetMask();
            BindPrinterDisplayInfo(_printerName);
            BindPaperSizeSource();

            // Reselects the stored paper size and source by name.
            // ddlPaperSize_SelectedIndexChanged is not attached yet, so these selections do not
            // recalculate the loaded settings.
            ddlPaperSize.SelectedIndex = ddlPaperSize.Properties.Items.IndexOf(_sheetPrintingSettings.PaperSize.PaperName);
            ddlPaperSource.SelectedIndex = ddlPaperSource.Properties.Items.IndexOf(_sheetPrintingSettings.PaperSource.SourceName);

            // The icon follows the loaded orientation (its handler is attached below).
            if (_sheetPrintingSettings.Landscape)
            {
                radioOrientation.SelectedIndex = 1;
                pictureBoxPortrait.Image = Resources.Landscape_Icon;
            }
            else
            {
                radioOrientation.SelectedIndex = 0;
            }

            // Print sides is fixed to the second choice and disabled. BuildSheetPrintingSettngs
            // reads index 1 as front only, with PrintFront true and PrintBack false.
            radioPrintSides.SelectedIndex = 1;
            radioPrintSides.Enabled = false;

            BindCalcFields();

            // The width and height boxes are editable only when Custom is chosen.
            SetControlsEnabled(ddlCardSize.SelectedIndex == 0);

            // The handlers are attached after all the initial selections and text values, so the
            // programmatic changes above do not run them and overwrite the loaded settings.
            this.ddlPaperSize.SelectedIndexChanged += new System.EventHandler(this.ddlPaperSize_SelectedIndexChanged);
            this.radioOrientation.SelectedIndexChanged += new System.EventHandler(this.radioOrientation_SelectedIndexChanged);
            this.ddlCardSize.SelectedIndexChanged += new System.EventHandler(this.ddlCardSize_SelectedIndexChanged);
            this.txtLeftMargin.TextChanged += new System.EventHandler(this.txtCalc_TextChanged);
            this.txtTopMargin.TextChanged += new System.EventHandler(this.txtCalc_TextChanged);
            this.txtHorizontalSpace.TextChanged += new System.EventHandler(this.txtCalc_TextChanged);
            this.txtVerticalSpace.TextChanged += new System.EventHandler(this.txtCalc_TextChanged);
            this.txtCardHeight.TextChanged += new System.EventHandler(this.txtCalc_TextChanged);
            this.txtCardWidth.TextChanged += new System.EventHandler(this.txtCalc_TextChanged);
            ddlPrinters.SelectedIndexChanged += new System.EventHandler(ddlPrinters_SelectedIndexChanged);
        }

        /// <summary>
        /// Switches to another printer. It refreshes the info labels and refills the paper lists
        /// from the new printer's PaperSizes and PaperSources, which also resets both lists to
        /// their first entry.
        /// </summary>
        private void ddlPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            _printerName = ddlPrinters.SelectedItem.ToString();
            _printerSettings.PrinterName = ddlPrinters.SelectedItem.ToString();
            BindPrinterDisplayInfo(_printerName);
            this.BindPaperSizeSource();
        }

        /// <summary>
        /// Overload for callers that need no DEVMODE. It starts with a zero pointer and frees any
        /// buffer the dialog returns with Marshal.FreeHGlobal, so the caller never sees it.
        /// </summary>
        public static bool ShowForm(ITemplate Card, string PrinterName)
        {
            IntPtr devMode = new IntPtr();

            bool result = ShowForm(Card, PrinterName, ref devMode,
                out _);

            if (devMode != IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(devMode);
            }
            return result;
        }

        /// <summary>
        /// If the given printer is not installed, this falls back to the system default; if that is
        /// missing too, it shows an error and returns false with null settings. It returns true
        /// only when OK was pressed. Settings is assigned either way, and on cancel it holds the
        /// working copy the handlers edited.
        /// </summary>
        public static bool ShowForm(ITemplate Card, string PrinterName, ref IntPtr DevMode,
            out SheetPrintingSettings Settings)
        {
            if (!PrinterHelper.CheckPrinterExists(PrinterName))
            {
                PrinterName = PrinterHelper.GetDefaultPrinterName();

                if (!PrinterHelper.CheckPrinterExists(PrinterName))
                {
                    XtraMessageBox.Show(Resources.ErrorNoPrintersFound,
                        Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Settings = null;
                    return false;
                }
            }

            PagePrintingOptionsForm pPF = new PagePrintingOptionsForm(Card, PrinterName);
            // Set after construction but before ShowDialog, so btnProperties_Click can pass the
            // caller's buffer to the driver dialog.
            pPF._pDevmode = DevMode;

            bool result = false;

            // A form shown with ShowDialog is hidden, not disposed, when it closes, so
            // BuildSheetPrintingSettngs below can still read its controls.
            pPF.ShowDialog();

            if (pPF._OK)
            {
                DevMode = pPF._pDevmode;
                pPF.BuildSheetPrintingSettngs();
                result = true;
                // Storing the result and the printer name makes the next opening start from these
                // values.
                SheetPrinting.DefaultSettings = pPF._sheetPrintingSettings;
                SheetPrinting.DefaultPrinter = pPF._sheetPrintingSettings.PrinterName;
            }

            Settings = pPF._sheetPrintingSettings;
            return result;
        }

        /// <summary>
        /// Fills the status, driver, location and comment labels from the printer's PRINTER_INFO_2.
        /// The name of the status enum member is used as a resource key for the status text, and
        /// Enum.GetName gives null when no single member matches. Any failure is swallowed and
        /// leaves the labels as they were.
        /// </summary>
        private void BindPrinterDisplayInfo(string PrinterName)
        {
            if (String.IsNullOrEmpty(PrinterName))
            {
                return;
            }
            try
            {
                PrinterHelper.PRINTER_INFO_2 printerInfo =
                    PrinterHelper.GetPrinter(PrinterName);

                _portName = printerInfo.pPortName;
                string printerStatus = Enum.GetName(((object)printerInfo.Status).GetType(), printerInfo.Status);
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager("ELBETO.AsureID.Printing.Dialogs.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
                this.lblStatus.Text = resources.GetString(printerStatus);
                this.lblType.Text = printerInfo.pDriverName;
                this.lblWhere.Text = printerInfo.pLocation;
                this.lblComment.Text = printerInfo.pComment;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds both paper lists and their lookup dictionaries from _printerSettings. A name
        /// reported more than once is added only the first time, which keeps Dictionary.Add from
        /// throwing on a duplicate key, so the first object with that name wins.
        /// </summary>
        private void BindPaperSizeSource()
        {
            ddlPaperSize.Properties.Items.Clear();
            ddlPaperSource.Properties.Items.Clear();

            _paperSizes.Clear();
            _paperSources.Clear();

            // BeginUpdate and EndUpdate batch the item additions into one repaint.
            this.ddlPaperSize.Properties.Items.BeginUpdate();
            foreach (PaperSize paperSize in _printerSettings.PaperSizes)
            {
                if (!ddlPaperSize.Properties.Items.Contains(paperSize.PaperName))
                {
                    ddlPaperSize.Properties.Items.Add(paperSize.PaperName);
                    _paperSizes.Add(paperSize.PaperName, paperSize);
                }
            }
            this.ddlPaperSize.Properties.Items.EndUpdate();

            this.ddlPaperSource.Properties.Items.BeginUpdate();
            foreach (PaperSource paperSource in _printerSettings.PaperSources)
            {
                if (!ddlPaperSource.Properties.Items.Contains(paperSource.SourceName))
                {
                    ddlPaperSource.Properties.Items.Add(paperSource.SourceName);
                    _paperSources.Add(paperSource.SourceName, paperSource);
                }
            }
            this.ddlPaperSource.Properties.Items.EndUpdate();

            // Both lists end on their first entry. Callers that need another selection set it
            // afterwards.
            ddlPaperSize.SelectedIndex = 0;
            ddlPaperSource.SelectedIndex = 0;
        }

        /// <summary>
        /// Item 0 is always Custom and item 1 is the name of the template's card size. The list
        /// starts on item 1.
        /// </summary>
        private void BindDropDownCardSize()
        {
            this.ddlCardSize.Properties.Items.BeginUpdate();
            ddlCardSize.Properties.Items.Clear();
            ddlCardSize.Properties.Items.Add(Resources.Custom);
            ddlCardSize.Properties.Items.Add(CardSizeName.Of(_cardTemplate.Cards[0].CardSize));
            ddlCardSize.SelectedIndex = 1;
            ddlCardSize.Properties.Items.EndUpdate();
        }

        /// <summary>
        /// Writes the working settings into the boxes. The print area is the page size converted
        /// from document units to the display unit and formatted with _maskToString, so an 8.5 by
        /// 11 page in inches reads "8.500", the unit, "x 11.000" and the unit. Once the handlers
        /// are attached, each SetValue here raises txtCalc_TextChanged, which reads all four margin
        /// and spacing boxes back into the settings.
        /// </summary>
        private void BindCalcFields()
        {
            SizeF sz = new SizeF();
            sz = UnitConverter.ConvertUnits
                (null, _sheetPrintingSettings.PageSize, GraphicsUnit.Document, _graphicUnit);
            
            txtPrintArea.Text = sz.Width.ToString(_maskToString) + " " + _unit +
                " x " + sz.Height.ToString(_maskToString) + " " + _unit;

            SetValue(txtCardHeight, _sheetPrintingSettings.CardSize.Height);
            SetValue(txtCardWidth, _sheetPrintingSettings.CardSize.Width);
  
            SetValue(txtLeftMargin, _sheetPrintingSettings.LeftMargin);
            SetValue(txtTopMargin, _sheetPrintingSettings.TopMargin);
            SetValue(txtHorizontalSpace, _sheetPrintingSettings.HorizontalSpace);
            SetValue(txtVerticalSpace, _sheetPrintingSettings.VerticalSpace);
            // Card counts are shown as plain numbers, without unit conversion.
            SetValue(txtCardsAcross, _sheetPrintingSettings.CardsAcross);
            SetValue(txtCardsDown, _sheetPrintingSettings.CardsDown);
        }

        /// <summary>
        /// Swaps the icon and the Landscape flag, then calls CalcCardsAcrossDown on the settings
        /// and refreshes the boxes from the result.
        /// </summary>
        private void radioOrientation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (radioOrientation.SelectedIndex == 0)
            {
                pictureBoxPortrait.Image =
                    Resources.Portrait_Icon;
                _sheetPrintingSettings.Landscape = false;
            }
            else
            {
                pictureBoxPortrait.Image =
                    Resources.Landscape_Icon;
                _sheetPrintingSettings.Landscape = true;
            }
            _sheetPrintingSettings.CalcCardsAcrossDown();
            BindCalcFields();
        }

        /// <summary>
        /// Setting _OK before closing is what makes ShowForm accept the result.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            _OK = true;
            this.Close();
        }

        /// <summary>
        /// Closes without setting _OK, so ShowForm returns false and leaves the stored defaults
        /// alone.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Custom (index 0) unlocks width and height and keeps their current values as a starting
        /// point. The template size (index 1) locks them and refills them from the template's first
        /// card side.
        /// </summary>
        private void ddlCardSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetControlsEnabled(ddlCardSize.SelectedIndex == 0);
            if (ddlCardSize.SelectedIndex == 1)
            {
                SetValue(txtCardHeight, (float)_cardTemplate.Cards[0].CardSides[0].CardSize.Height);
                SetValue(txtCardWidth, (float)_cardTemplate.Cards[0].CardSides[0].CardSize.Width);
            }
        }

        /// <summary>
        /// Looks up the chosen name in _paperSizes. The list's text editor is disabled, so the
        /// selected item is one of the names added by BindPaperSizeSource. It then calls
        /// CalcCardsAcrossDown for the new page and refreshes the boxes.
        /// </summary>
        private void ddlPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            _sheetPrintingSettings.PaperSize = _paperSizes[ddlPaperSize.SelectedItem.ToString()];
            _sheetPrintingSettings.CalcCardsAcrossDown();
            BindCalcFields();
        }


        /// <summary>
        /// All six length boxes share this handler, but it writes back only the margins and
        /// spacings. Card width and height are read only when OK builds the final settings.
        /// </summary>
        private void txtCalc_TextChanged(object sender, System.EventArgs e)
        {
            _sheetPrintingSettings.LeftMargin = ConvertToAsure(txtLeftMargin);
            _sheetPrintingSettings.TopMargin = ConvertToAsure(txtTopMargin);
            _sheetPrintingSettings.HorizontalSpace = ConvertToAsure(txtHorizontalSpace);
            _sheetPrintingSettings.VerticalSpace = ConvertToAsure(txtVerticalSpace);
        }

        /// <summary>
        /// The width and height boxes are always enabled or disabled together.
        /// </summary>
        private void SetControlsEnabled(bool Enabled)
        {
            txtCardWidth.Enabled = txtCardHeight.Enabled = Enabled;
        }

        /// <summary>
        /// Reads the ruler unit from the "CardDesignRulerUnits" configuration value and applies the
        /// matching numeric mask and unit label to the six length boxes. A missing or unparsable
        /// value leaves Inch. A unit that parses but has no case of its own, such as Pixel, also
        /// falls back to Inch.
        /// </summary>
        private void SetMask()
        {
            // The two arrays are paired by index, and each box gets the unit label at the same
            // position, so both must keep the same order and length.
            TextEdit[] tbx = new TextEdit[]
            {txtLeftMargin, txtTopMargin, txtHorizontalSpace, 
                txtVerticalSpace, txtCardHeight, txtCardWidth }; 
            LabelControl[] lbl = new LabelControl[]
            {lblUnits1, lblUnits2, lblUnits3, 
                lblUnits4, lblUnits5, lblUnits6 }; 

            string rulerUnitsString = AppData.DA.Config.GetStringValue("CardDesignRulerUnits");
            GraphicsUnit units = GraphicsUnit.Inch;
            try
            {
                // Enum.Parse throws on a null or unknown name, and the empty catch keeps the Inch
                // preset.
                units = (GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), rulerUnitsString);
            }
            catch
            {
            }
            _graphicUnit = units;

            // Decimal places follow the size of the unit: three for inches, one for points and
            // millimeters, and none for document units.
            switch (units)
            {
                case GraphicsUnit.Point:
                    {
                        _graphicUnit = GraphicsUnit.Point;
                        _mask = "f1";
                        _maskToString = "0.0";
                        _unit = Resources.Points;
                        break;
                    }
                case GraphicsUnit.Inch:
                    {
                        _graphicUnit = GraphicsUnit.Inch;
                        _mask = "f3";
                        _maskToString = "0.000";
                        _unit = Resources.Inches;
                        break;
                    }
                case GraphicsUnit.Millimeter:
                    {
                        _graphicUnit = GraphicsUnit.Millimeter;
                        _mask = "f1";
                        _maskToString = "0.0";
                        _unit = Resources.Millimeters;
                        break;
                    }
                case GraphicsUnit.Document:
                    {
                        _graphicUnit = GraphicsUnit.Document;
                        _mask = "f0";
                        _maskToString = "0";
                        _unit = Resources.DocumentUnits;
                        break;
                    }
                default:
                    {
                        _graphicUnit = GraphicsUnit.Inch;
                        _mask = "f3";
                        _maskToString = "0.000";
                        _unit = Resources.Inches;
                        break;
                    }

            }
            for (int i = 0; i < tbx.Length; i++)
            {
                tbx[i].Properties.Mask.MaskType = MaskType.Numeric;
                tbx[i].Properties.Mask.EditMask = _mask;
                tbx[i].Properties.Mask.ShowPlaceHolders = false;
                // With the mask used as the display format, the raw number written by SetValue is
                // shown rounded to the mask's decimals.
                tbx[i].Properties.Mask.UseMaskAsDisplayFormat = true;
                lbl[i].Text = _unit;
            }
        }

        /// <summary>
        /// Converts a stored length from document units to the display unit before showing it. The
        /// vertical orientation is passed to UnitConverter for every length.
        /// </summary>
        private void SetValue(TextEdit TextBox, float Value)
        {
            TextBox.Text =
                UnitConverter.ConvertUnits(null, System.Windows.Forms.Orientation.Vertical, Value,
                GraphicsUnit.Document, _graphicUnit).ToString();
        }
        /// <summary>
        /// Counts are written as they are.
        /// </summary>
        private void SetValue(TextEdit TextBox, int Value)
        {
            TextBox.Text = Value.ToString();
        }

        /// <summary>
        /// Opens the printer driver's own properties dialog, owned by this form. _pDevmode is
        /// passed by reference so the dialog can replace the buffer, and the latest value goes back
        /// to the caller on OK.
        /// </summary>
        private void btnProperties_Click(object sender, System.EventArgs e)
        {
            PrinterHelper.DisplayPrinterDriver(_printerName, this.Handle, ref _pDevmode, true);
        }

        /// <summary>
        /// Builds a fresh SheetPrintingSettings from the current controls, replacing the working
        /// copy. A paper size or source with nothing selected keeps whatever the new object holds.
        /// Print sides map from the radio index: 0 gives front and back, 1 front only, 2 back only.
        /// </summary>
        private void BuildSheetPrintingSettngs()
        {
            _sheetPrintingSettings =
                new SheetPrintingSettings(_printerName);

            if (ddlPaperSize.SelectedItem != null)
            {
                _sheetPrintingSettings.PaperSize = _paperSizes[ddlPaperSize.SelectedItem.ToString()];
            }

            if (ddlPaperSource.SelectedItem != null)
            {
                _sheetPrintingSettings.PaperSource = _paperSources[ddlPaperSource.SelectedItem.ToString()];
            }

            _sheetPrintingSettings.Landscape =
                (radioOrientation.SelectedIndex == 1);
            // The template's own size is kept as it is: read back from the shown text it comes
            // out a little off (636.9999 for 637) and reopens as Custom.
            _sheetPrintingSettings.CardSize = ddlCardSize.SelectedIndex == 1 ? (SizeF)_cardTemplate.Cards[0].CardSides[0].CardSize
                : new SizeF(ConvertToAsure(txtCardWidth), ConvertToAsure(txtCardHeight));
            _sheetPrintingSettings.PrintFront =
                (radioPrintSides.SelectedIndex < 2);
            _sheetPrintingSettings.PrintBack =
                (radioPrintSides.SelectedIndex != 1);
            _sheetPrintingSettings.LeftMargin =
                ConvertToAsure(txtLeftMargin);
            _sheetPrintingSettings.TopMargin =
                ConvertToAsure(txtTopMargin);
            // Card counts are parsed as whole numbers with Convert.ToInt32.
            _sheetPrintingSettings.CardsAcross =
                Convert.ToInt32(txtCardsAcross.Text);
            _sheetPrintingSettings.HorizontalSpace =
                ConvertToAsure(txtHorizontalSpace);
            _sheetPrintingSettings.CardsDown =
                Convert.ToInt32(txtCardsDown.Text);
            _sheetPrintingSettings.VerticalSpace =
                ConvertToAsure(txtVerticalSpace);
        }

        /// <summary>
        /// Parses the box text as a float in the display unit and converts it to document units.
        /// Text that does not parse, including an empty box, counts as 0.
        /// </summary>
        private float ConvertToAsure(TextEdit textEdit)
        {
            float value;
            float.TryParse(textEdit.Text, out value);
            return
                UnitConverter.ConvertUnits(null, System.Windows.Forms.Orientation.Vertical,
                value, _graphicUnit, GraphicsUnit.Document);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is released only when disposing from code. The
            // base form disposes the controls.
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the designer layout, taking control placement, captions and the radio choices
        /// from the form's resource file. Only the three button clicks are wired here, and the
        /// other handlers are attached at the end of the constructor. The paper size, paper source,
        /// card size and printer lists have their text editor disabled, so only listed items can be
        /// chosen.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PagePrintingOptionsForm));
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            groupPaper = new DevExpress.XtraEditors.GroupControl();
            ddlPaperSource = new DevExpress.XtraEditors.ComboBoxEdit();
            ddlPaperSize = new DevExpress.XtraEditors.ComboBoxEdit();
            labelControl7 = new DevExpress.XtraEditors.LabelControl();
            labelControl6 = new DevExpress.XtraEditors.LabelControl();
            groupOrientation = new DevExpress.XtraEditors.GroupControl();
            pictureBoxPortrait = new PictureBox();
            radioOrientation = new DevExpress.XtraEditors.RadioGroup();
            splitContainer2 = new SplitContainer();
            groupCardSize = new DevExpress.XtraEditors.GroupControl();
            lblUnits6 = new DevExpress.XtraEditors.LabelControl();
            lblUnits5 = new DevExpress.XtraEditors.LabelControl();
            txtCardHeight = new DevExpress.XtraEditors.TextEdit();
            txtCardWidth = new DevExpress.XtraEditors.TextEdit();
            labelControl9 = new DevExpress.XtraEditors.LabelControl();
            labelControl8 = new DevExpress.XtraEditors.LabelControl();
            ddlCardSize = new DevExpress.XtraEditors.ComboBoxEdit();
            groupPrintSides = new DevExpress.XtraEditors.GroupControl();
            radioPrintSides = new DevExpress.XtraEditors.RadioGroup();
            splitContainer3 = new SplitContainer();
            groupPrintPosition = new DevExpress.XtraEditors.GroupControl();
            lblUnits2 = new DevExpress.XtraEditors.LabelControl();
            lblUnits1 = new DevExpress.XtraEditors.LabelControl();
            labelControl16 = new DevExpress.XtraEditors.LabelControl();
            txtPrintArea = new DevExpress.XtraEditors.TextEdit();
            txtTopMargin = new DevExpress.XtraEditors.TextEdit();
            txtLeftMargin = new DevExpress.XtraEditors.TextEdit();
            labelControl10 = new DevExpress.XtraEditors.LabelControl();
            labelControl11 = new DevExpress.XtraEditors.LabelControl();
            groupLayout = new DevExpress.XtraEditors.GroupControl();
            lblUnits4 = new DevExpress.XtraEditors.LabelControl();
            lblUnits3 = new DevExpress.XtraEditors.LabelControl();
            labelControl14 = new DevExpress.XtraEditors.LabelControl();
            labelControl15 = new DevExpress.XtraEditors.LabelControl();
            labelControl12 = new DevExpress.XtraEditors.LabelControl();
            txtVerticalSpace = new DevExpress.XtraEditors.TextEdit();
            labelControl13 = new DevExpress.XtraEditors.LabelControl();
            txtCardsDown = new DevExpress.XtraEditors.TextEdit();
            txtHorizontalSpace = new DevExpress.XtraEditors.TextEdit();
            txtCardsAcross = new DevExpress.XtraEditors.TextEdit();
            groupPrinter = new DevExpress.XtraEditors.GroupControl();
            ddlPrinters = new ComboBoxEdit();
            lblComment = new DevExpress.XtraEditors.LabelControl();
            labelControl5 = new DevExpress.XtraEditors.LabelControl();
            lblWhere = new DevExpress.XtraEditors.LabelControl();
            lblType = new DevExpress.XtraEditors.LabelControl();
            lblStatus = new DevExpress.XtraEditors.LabelControl();
            labelControl4 = new DevExpress.XtraEditors.LabelControl();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            btnProperties = new DevExpress.XtraEditors.SimpleButton();
            btnOK = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(groupPaper)).BeginInit();
            groupPaper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ddlPaperSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ddlPaperSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(groupOrientation)).BeginInit();
            groupOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxPortrait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radioOrientation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitContainer2)).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(groupCardSize)).BeginInit();
            groupCardSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtCardHeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtCardWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ddlCardSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(groupPrintSides)).BeginInit();
            groupPrintSides.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(radioPrintSides.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitContainer3)).BeginInit();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(groupPrintPosition)).BeginInit();
            groupPrintPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtPrintArea.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtTopMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtLeftMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(groupLayout)).BeginInit();
            groupLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtVerticalSpace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtCardsDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtHorizontalSpace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtCardsAcross.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(groupPrinter)).BeginInit();
            groupPrinter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ddlPrinters.Properties)).BeginInit();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(groupPaper);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(groupOrientation);
            // 
            // groupPaper
            // 
            groupPaper.Controls.Add(ddlPaperSource);
            groupPaper.Controls.Add(ddlPaperSize);
            groupPaper.Controls.Add(labelControl7);
            groupPaper.Controls.Add(labelControl6);
            resources.ApplyResources(groupPaper, "groupPaper");
            groupPaper.Name = "groupPaper";
            // 
            // ddlPaperSource
            // 
            resources.ApplyResources(ddlPaperSource, "ddlPaperSource");
            ddlPaperSource.Name = "ddlPaperSource";
            ddlPaperSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("ddlPaperSource.Properties.Buttons")) });
            // 
            // ddlPaperSize
            // 
            resources.ApplyResources(ddlPaperSize, "ddlPaperSize");
            ddlPaperSize.Name = "ddlPaperSize";
            ddlPaperSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("ddlPaperSize.Properties.Buttons")) });
            ddlPaperSize.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl7
            // 
            resources.ApplyResources(labelControl7, "labelControl7");
            labelControl7.Name = "labelControl7";
            // 
            // labelControl6
            // 
            resources.ApplyResources(labelControl6, "labelControl6");
            labelControl6.Name = "labelControl6";
            // 
            // groupOrientation
            // 
            groupOrientation.Controls.Add(pictureBoxPortrait);
            groupOrientation.Controls.Add(radioOrientation);
            resources.ApplyResources(groupOrientation, "groupOrientation");
            groupOrientation.Name = "groupOrientation";
            // 
            // pictureBoxPortrait
            // 
            resources.ApplyResources(pictureBoxPortrait, "pictureBoxPortrait");
            pictureBoxPortrait.Image = Resources.Portrait_Icon;
            pictureBoxPortrait.Name = "pictureBoxPortrait";
            pictureBoxPortrait.TabStop = false;
            // 
            // radioOrientation
            // 
            resources.ApplyResources(radioOrientation, "radioOrientation");
            radioOrientation.Name = "radioOrientation";
            radioOrientation.Properties.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("radioOrientation.Properties.Appearance.BackColor");
            radioOrientation.Properties.Appearance.Options.UseBackColor = true;
            radioOrientation.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            radioOrientation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioOrientation.Properties.Items"), resources.GetString("radioOrientation.Properties.Items1")), new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioOrientation.Properties.Items2"), resources.GetString("radioOrientation.Properties.Items3")) });
            // 
            // splitContainer2
            // 
            resources.ApplyResources(splitContainer2, "splitContainer2");
            splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1.Controls.Add(groupCardSize);
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.Controls.Add(groupPrintSides);
            // 
            // groupCardSize
            // 
            groupCardSize.Controls.Add(lblUnits6);
            groupCardSize.Controls.Add(lblUnits5);
            groupCardSize.Controls.Add(txtCardHeight);
            groupCardSize.Controls.Add(txtCardWidth);
            groupCardSize.Controls.Add(labelControl9);
            groupCardSize.Controls.Add(labelControl8);
            groupCardSize.Controls.Add(ddlCardSize);
            resources.ApplyResources(groupCardSize, "groupCardSize");
            groupCardSize.Name = "groupCardSize";
            // 
            // lblUnits6
            // 
            resources.ApplyResources(lblUnits6, "lblUnits6");
            lblUnits6.Name = "lblUnits6";
            // 
            // lblUnits5
            // 
            resources.ApplyResources(lblUnits5, "lblUnits5");
            lblUnits5.Name = "lblUnits5";
            // 
            // txtCardHeight
            // 
            resources.ApplyResources(txtCardHeight, "txtCardHeight");
            txtCardHeight.Name = "txtCardHeight";
            // 
            // txtCardWidth
            // 
            resources.ApplyResources(txtCardWidth, "txtCardWidth");
            txtCardWidth.Name = "txtCardWidth";
            // 
            // labelControl9
            // 
            resources.ApplyResources(labelControl9, "labelControl9");
            labelControl9.Name = "labelControl9";
            // 
            // labelControl8
            // 
            resources.ApplyResources(labelControl8, "labelControl8");
            labelControl8.Name = "labelControl8";
            // 
            // ddlCardSize
            // 
            resources.ApplyResources(ddlCardSize, "ddlCardSize");
            ddlCardSize.Name = "ddlCardSize";
            ddlCardSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("ddlCardSize.Properties.Buttons")) });
            ddlCardSize.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // groupPrintSides
            // 
            groupPrintSides.Controls.Add(radioPrintSides);
            resources.ApplyResources(groupPrintSides, "groupPrintSides");
            groupPrintSides.Name = "groupPrintSides";
            // 
            // radioPrintSides
            // 
            resources.ApplyResources(radioPrintSides, "radioPrintSides");
            radioPrintSides.Name = "radioPrintSides";
            radioPrintSides.Properties.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("radioPrintSides.Properties.Appearance.BackColor");
            radioPrintSides.Properties.Appearance.Options.UseBackColor = true;
            radioPrintSides.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            radioPrintSides.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioPrintSides.Properties.Items"), resources.GetString("radioPrintSides.Properties.Items1")), new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioPrintSides.Properties.Items2"), resources.GetString("radioPrintSides.Properties.Items3")), new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioPrintSides.Properties.Items4"), resources.GetString("radioPrintSides.Properties.Items5")) });
            // 
            // splitContainer3
            // 
            resources.ApplyResources(splitContainer3, "splitContainer3");
            splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            splitContainer3.Panel1.Controls.Add(groupPrintPosition);
            // 
            // splitContainer3.Panel2
            // 
            splitContainer3.Panel2.Controls.Add(groupLayout);
            // 
            // groupPrintPosition
            // 
            groupPrintPosition.Controls.Add(lblUnits2);
            groupPrintPosition.Controls.Add(lblUnits1);
            groupPrintPosition.Controls.Add(labelControl16);
            groupPrintPosition.Controls.Add(txtPrintArea);
            groupPrintPosition.Controls.Add(txtTopMargin);
            groupPrintPosition.Controls.Add(txtLeftMargin);
            groupPrintPosition.Controls.Add(labelControl10);
            groupPrintPosition.Controls.Add(labelControl11);
            resources.ApplyResources(groupPrintPosition, "groupPrintPosition");
            groupPrintPosition.Name = "groupPrintPosition";
            // 
            // lblUnits2
            // 
            resources.ApplyResources(lblUnits2, "lblUnits2");
            lblUnits2.Name = "lblUnits2";
            // 
            // lblUnits1
            // 
            resources.ApplyResources(lblUnits1, "lblUnits1");
            lblUnits1.Name = "lblUnits1";
            // 
            // labelControl16
            // 
            resources.ApplyResources(labelControl16, "labelControl16");
            labelControl16.Name = "labelControl16";
            // 
            // txtPrintArea
            // 
            resources.ApplyResources(txtPrintArea, "txtPrintArea");
            txtPrintArea.Name = "txtPrintArea";
            // 
            // txtTopMargin
            // 
            resources.ApplyResources(txtTopMargin, "txtTopMargin");
            txtTopMargin.Name = "txtTopMargin";
            // 
            // txtLeftMargin
            // 
            resources.ApplyResources(txtLeftMargin, "txtLeftMargin");
            txtLeftMargin.Name = "txtLeftMargin";
            txtLeftMargin.Properties.Mask.EditMask = resources.GetString("txtLeftMargin.Properties.Mask.EditMask");
            txtLeftMargin.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("txtLeftMargin.Properties.Mask.MaskType");
            // 
            // labelControl10
            // 
            resources.ApplyResources(labelControl10, "labelControl10");
            labelControl10.Name = "labelControl10";
            // 
            // labelControl11
            // 
            resources.ApplyResources(labelControl11, "labelControl11");
            labelControl11.Name = "labelControl11";
            // 
            // groupLayout
            // 
            groupLayout.Controls.Add(lblUnits4);
            groupLayout.Controls.Add(lblUnits3);
            groupLayout.Controls.Add(labelControl14);
            groupLayout.Controls.Add(labelControl15);
            groupLayout.Controls.Add(labelControl12);
            groupLayout.Controls.Add(txtVerticalSpace);
            groupLayout.Controls.Add(labelControl13);
            groupLayout.Controls.Add(txtCardsDown);
            groupLayout.Controls.Add(txtHorizontalSpace);
            groupLayout.Controls.Add(txtCardsAcross);
            resources.ApplyResources(groupLayout, "groupLayout");
            groupLayout.Name = "groupLayout";
            // 
            // lblUnits4
            // 
            resources.ApplyResources(lblUnits4, "lblUnits4");
            lblUnits4.Name = "lblUnits4";
            // 
            // lblUnits3
            // 
            resources.ApplyResources(lblUnits3, "lblUnits3");
            lblUnits3.Name = "lblUnits3";
            // 
            // labelControl14
            // 
            resources.ApplyResources(labelControl14, "labelControl14");
            labelControl14.Name = "labelControl14";
            // 
            // labelControl15
            // 
            resources.ApplyResources(labelControl15, "labelControl15");
            labelControl15.Name = "labelControl15";
            // 
            // labelControl12
            // 
            resources.ApplyResources(labelControl12, "labelControl12");
            labelControl12.Name = "labelControl12";
            // 
            // txtVerticalSpace
            // 
            resources.ApplyResources(txtVerticalSpace, "txtVerticalSpace");
            txtVerticalSpace.Name = "txtVerticalSpace";
            // 
            // labelControl13
            // 
            resources.ApplyResources(labelControl13, "labelControl13");
            labelControl13.Name = "labelControl13";
            // 
            // txtCardsDown
            // 
            resources.ApplyResources(txtCardsDown, "txtCardsDown");
            txtCardsDown.Name = "txtCardsDown";
            txtCardsDown.Properties.Mask.EditMask = resources.GetString("txtCardsDown.Properties.Mask.EditMask");
            txtCardsDown.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("txtCardsDown.Properties.Mask.MaskType");
            // 
            // txtHorizontalSpace
            // 
            resources.ApplyResources(txtHorizontalSpace, "txtHorizontalSpace");
            txtHorizontalSpace.Name = "txtHorizontalSpace";
            // 
            // txtCardsAcross
            // 
            resources.ApplyResources(txtCardsAcross, "txtCardsAcross");
            txtCardsAcross.Name = "txtCardsAcross";
            txtCardsAcross.Properties.Mask.EditMask = resources.GetString("txtCardsAcross.Properties.Mask.EditMask");
            txtCardsAcross.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("txtCardsAcross.Properties.Mask.MaskType");
            // 
            // groupPrinter
            // 
            groupPrinter.Controls.Add(ddlPrinters);
            groupPrinter.Controls.Add(lblComment);
            groupPrinter.Controls.Add(labelControl5);
            groupPrinter.Controls.Add(lblWhere);
            groupPrinter.Controls.Add(lblType);
            groupPrinter.Controls.Add(lblStatus);
            groupPrinter.Controls.Add(labelControl4);
            groupPrinter.Controls.Add(labelControl3);
            groupPrinter.Controls.Add(labelControl2);
            groupPrinter.Controls.Add(labelControl1);
            groupPrinter.Controls.Add(btnProperties);
            resources.ApplyResources(groupPrinter, "groupPrinter");
            groupPrinter.Name = "groupPrinter";
            // 
            // ddlPrinters
            // 
            resources.ApplyResources(ddlPrinters, "ddlPrinters");
            ddlPrinters.Name = "ddlPrinters";
            ddlPrinters.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("ddlPrinters.Properties.Buttons")) });
            ddlPrinters.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblComment
            // 
            resources.ApplyResources(lblComment, "lblComment");
            lblComment.Name = "lblComment";
            // 
            // labelControl5
            // 
            resources.ApplyResources(labelControl5, "labelControl5");
            labelControl5.Name = "labelControl5";
            // 
            // lblWhere
            // 
            resources.ApplyResources(lblWhere, "lblWhere");
            lblWhere.Name = "lblWhere";
            // 
            // lblType
            // 
            resources.ApplyResources(lblType, "lblType");
            lblType.Name = "lblType";
            // 
            // lblStatus
            // 
            resources.ApplyResources(lblStatus, "lblStatus");
            lblStatus.Name = "lblStatus";
            // 
            // labelControl4
            // 
            resources.ApplyResources(labelControl4, "labelControl4");
            labelControl4.Name = "labelControl4";
            // 
            // labelControl3
            // 
            resources.ApplyResources(labelControl3, "labelControl3");
            labelControl3.Name = "labelControl3";
            // 
            // labelControl2
            // 
            resources.ApplyResources(labelControl2, "labelControl2");
            labelControl2.Name = "labelControl2";
            // 
            // labelControl1
            // 
            resources.ApplyResources(labelControl1, "labelControl1");
            labelControl1.Name = "labelControl1";
            // 
            // btnProperties
            // 
            resources.ApplyResources(btnProperties, "btnProperties");
            btnProperties.Name = "btnProperties";
            btnProperties.Click += new System.EventHandler(btnProperties_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Name = "btnOK";
            btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // PagePrintingOptionsForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(splitContainer3);
            Controls.Add(splitContainer2);
            Controls.Add(splitContainer1);
            Controls.Add(groupPrinter);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "PagePrintingOptionsForm";
            ShowInTaskbar = false;
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(groupPaper)).EndInit();
            groupPaper.ResumeLayout(false);
            groupPaper.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(ddlPaperSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ddlPaperSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(groupOrientation)).EndInit();
            groupOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBoxPortrait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radioOrientation.Properties)).EndInit();
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer2)).EndInit();
            splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(groupCardSize)).EndInit();
            groupCardSize.ResumeLayout(false);
            groupCardSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(txtCardHeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtCardWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ddlCardSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(groupPrintSides)).EndInit();
            groupPrintSides.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(radioPrintSides.Properties)).EndInit();
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer3)).EndInit();
            splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(groupPrintPosition)).EndInit();
            groupPrintPosition.ResumeLayout(false);
            groupPrintPosition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(txtPrintArea.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtTopMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtLeftMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(groupLayout)).EndInit();
            groupLayout.ResumeLayout(false);
            groupLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(txtVerticalSpace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtCardsDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtHorizontalSpace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtCardsAcross.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(groupPrinter)).EndInit();
            groupPrinter.ResumeLayout(false);
            groupPrinter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(ddlPrinters.Properties)).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
