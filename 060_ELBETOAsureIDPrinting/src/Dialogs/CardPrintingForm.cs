using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using ELBETO.AsureID.Template;
using CommonResources = ELBETO.AsureID.Common.Properties.Resources;

namespace ELBETO.AsureID.Printing.Dialogs
{
    /// <summary>
    /// The card printing dialog: the printer, the number of copies and the records to print, then
    /// the print job (a sheet of cards on a page printer when the options ask for a page layout).
    /// </summary>
    public class CardPrintingForm : Form
    {
        private readonly CardPrintingOptions _options;
        private readonly ComboBox _printerComboBox = new ComboBox();
        private readonly NumericUpDown _copiesUpDown = new NumericUpDown();
        private readonly RadioButton _currentRadio = new RadioButton();
        private readonly RadioButton _allRadio = new RadioButton();
        private readonly RadioButton _selectedRadio = new RadioButton();

        private CardPrintingForm(CardPrintingOptions options)
        {
            _options = options;
            this.Text = options.Template.TemplateName;
            // A tool window, as the sheet settings dialog, keeps its caption where no window
            // manager draws one.
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(320, 190);

            _printerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _printerComboBox.SetBounds(72, 12, 236, 21);
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                _printerComboBox.Items.Add(printer);
            }
            _printerComboBox.SelectedItem = CardPrinting.GetLastPrinterUsed(options.Template.TemplateName);
            if (_printerComboBox.SelectedIndex < 0 && _printerComboBox.Items.Count > 0)
            {
                _printerComboBox.SelectedItem = new PrinterSettings().PrinterName;
            }

            _copiesUpDown.SetBounds(72, 42, 80, 21);
            _copiesUpDown.Minimum = 1;
            _copiesUpDown.Maximum = 999;

            _currentRadio.Text = CommonResources.PrintCurrentCard;
            _allRadio.Text = CommonResources.PrintAllCards;
            _selectedRadio.Text = CommonResources.PrintSelectedCards;
            _currentRadio.SetBounds(12, 72, 296, 20);
            _allRadio.SetBounds(12, 94, 296, 20);
            _selectedRadio.SetBounds(12, 116, 296, 20);
            bool dataBound = options.Template.IsDataBound;
            _allRadio.Enabled = _selectedRadio.Enabled = dataBound;
            switch (dataBound ? options.PrintCardRecords : PrintCardRecords.CurrentCard)
            {
                case PrintCardRecords.AllCards:
                    _allRadio.Checked = true;
                    break;
                case PrintCardRecords.SelectedCards:
                    _selectedRadio.Checked = true;
                    break;
                default:
                    _currentRadio.Checked = true;
                    break;
            }

            Button printButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            printButton.SetBounds(152, 152, 75, 25);
            cancelButton.SetBounds(233, 152, 75, 25);
            this.AcceptButton = printButton;
            this.CancelButton = cancelButton;

            Label printerLabel = new Label { Text = "Printer:", AutoSize = true, Location = new Point(12, 15) };
            Label copiesLabel = new Label { Text = "Copies:", AutoSize = true, Location = new Point(12, 45) };
            this.Controls.AddRange(new Control[] { printerLabel, _printerComboBox, copiesLabel, _copiesUpDown, _currentRadio, _allRadio, _selectedRadio, printButton, cancelButton });
            if (options.ShowPageLayout)
            {
                // The sheet layout (paper, orientation, cards across and down) is set in the sheet
                // settings dialog, for the printer chosen here.
                Button layoutButton = new Button { Text = "Layout..." };
                layoutButton.SetBounds(12, 152, 75, 25);
                layoutButton.Click += (sender, e) => PagePrintingOptionsForm.ShowForm(options.Template, (string)_printerComboBox.SelectedItem);
                this.Controls.Add(layoutButton);
            }
        }

        private PrintRange SelectedRange
        {
            get
            {
                return _allRadio.Checked ? PrintRange.AllRecords : _selectedRadio.Checked ? PrintRange.SelectedRecords : PrintRange.CurrentRecord;
            }
        }

        /// <summary>
        /// Shows the dialog and prints what it is set to.
        /// </summary>
        /// <returns>The records printed; PrintRange.None when the dialog was cancelled.</returns>
        public static PrintRange ShowForm(CardPrintingOptions options)
        {
            using (CardPrintingForm form = new CardPrintingForm(options))
            {
                if (form.ShowDialog(options.ParentForm) != DialogResult.OK || form._printerComboBox.SelectedItem == null)
                {
                    return PrintRange.None;
                }
                return Print(options, (string)form._printerComboBox.SelectedItem, (int)form._copiesUpDown.Value, form.SelectedRange);
            }
        }

        /// <summary>
        /// Prints at once to the printer last used for the template, with the options' records.
        /// </summary>
        public static PrintRange QuickPrint(CardPrintingOptions options)
        {
            PrintRange range = !options.Template.IsDataBound ? PrintRange.CurrentRecord :
                options.PrintCardRecords == PrintCardRecords.AllCards ? PrintRange.AllRecords :
                options.PrintCardRecords == PrintCardRecords.SelectedCards ? PrintRange.SelectedRecords : PrintRange.CurrentRecord;
            string printer = CardPrinting.GetLastPrinterUsed(options.Template.TemplateName);
            return Print(options, string.IsNullOrEmpty(printer) ? new PrinterSettings().PrinterName : printer, 1, range);
        }

        private static PrintRange Print(CardPrintingOptions options, string printerName, int copies, PrintRange range)
        {
            CardPrinting.SaveLastPrinterUsed(options.Template.TemplateName, printerName);
            if (options.ShowPageLayout)
            {
                SheetPrinting sheetPrinting = new SheetPrinting(options.Template);
                sheetPrinting.SheetPrintingSettings = SheetPrinting.DefaultSettings;
                sheetPrinting.PrinterName = printerName;
                sheetPrinting.Copies = copies;
                switch (range)
                {
                    case PrintRange.AllRecords:
                        sheetPrinting.PrintAllCards();
                        break;
                    case PrintRange.SelectedRecords:
                        sheetPrinting.PrintSelectedCards();
                        break;
                    default:
                        sheetPrinting.PrintCard();
                        break;
                }
                return range;
            }

            CardPrinting cardPrinting = new CardPrinting(options.Template);
            cardPrinting.PrinterName = printerName;
            cardPrinting.Copies = copies;
            cardPrinting.CardPrintRange = range;
            cardPrinting.User = options.LoggedInUser;
            cardPrinting.IClassSeDataManager = options.DataManager;
            if (options.KeysProgrammed != null)
            {
                cardPrinting.PrintingCompleteEvent += options.KeysProgrammed;
            }
            if (options.Template.IsDataBound)
            {
                // Data-bound jobs go through the queue, which prints a batch per printer at a time
                // on its own copy of the template, which has no ticks: the current card and the
                // selected cards are named by their keys, per copy.
                if (range != PrintRange.AllRecords)
                {
                    IEnumerable<object> keys = range == PrintRange.SelectedRecords ? options.Template.CardDatabase.GetSelectedKeyValueList().Cast<object>() : new[] { options.CurrentKeyValue };
                    if (!keys.Any())
                    {
                        // No record ticked: nothing is queued (an empty key list prints a blank card).
                        return PrintRange.None;
                    }
                    try
                    {
                        cardPrinting.SetRecordsToPrint(Enumerable.Repeat(keys, copies).SelectMany(k => k).ToList());
                    }
                    catch (PrintingVoidedCardException ex)
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, CommonResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return PrintRange.None;
                    }
                }
                CardPrintingManager.AddPrintJob(cardPrinting, options.QueryContext);
            }
            else
            {
                try
                {
                    cardPrinting.Print();
                }
                catch (Exception e) when (e is SmartCardNotSupportedException || e is LaserEngravingNotSupportedException)
                {
                    // The licence level refuses the chip or laser job: the user reads why.
                    DevExpress.XtraEditors.XtraMessageBox.Show(e.Message, CommonResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return PrintRange.None;
                }
            }
            return range;
        }
    }
}
