using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// Asks which printer with a laser module (printer settings with laser support 1, the level
    /// the printing path treats as a laser) takes the card; OK closes with <see cref="SelectedPrinter"/> set.
    /// </summary>
    public class PrintLaserSelectionForm : XtraForm
    {
        private readonly ListBoxControl printerListBox = new ListBoxControl();

        public PrintLaserSelectionForm()
        {
            Text = "Select Laser Printer";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 220);
            printerListBox.Name = "printerListBox";
            printerListBox.SetBounds(12, 12, 296, 160);
            DA.Database.Open();
            foreach (Printer printer in DA.Printer.GetList())
            {
                if (printer.LaserSupport == 1)
                {
                    printerListBox.Items.Add(printer.Name);
                }
            }
            if (printerListBox.ItemCount > 0)
            {
                printerListBox.SelectedIndex = 0;
            }
            var okButton = new SimpleButton { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Enabled = printerListBox.ItemCount > 0 };
            okButton.SetBounds(152, 184, 75, 26);
            var cancelButton = new SimpleButton { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancelButton.SetBounds(233, 184, 75, 26);
            Controls.AddRange(new Control[] { printerListBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            printerListBox.DoubleClick += (sender, e) => okButton.PerformClick();
        }

        /// <summary>
        /// The chosen printer's name; null when none is chosen.
        /// </summary>
        public string SelectedPrinter
        {
            get { return printerListBox.SelectedItem as string; }
        }
    }
}
