/*
 * Asks whether a batch operation applies to the current record, the selected records or all
 * records, and reports the choice through OperableRecords once the dialog closes.
 * InitializeComponent builds the controls, and then the constructor fills the radio group with
 * items that each carry an OperableRecords value. OK and Cancel set DialogResult directly, so
 * neither needs a click handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Asks on which records (current, selected, all) a batch operation runs.
    /// </summary>
    public class BatchOperationDialog : DevExpress.XtraEditors.XtraForm
    {
        private RadioGroup radioGroup1;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        /// <param name="numSelected">The number of records currently selected</param>
        /// <param name="selectionEnabled">Whether the selected records may be chosen</param>
        public BatchOperationDialog(int numSelected, bool selectionEnabled)
        {
            InitializeComponent();
            // This has to run after InitializeComponent, because radioGroup1 is only created
            // there.
            radioGroup1.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(OperableRecords.Current, "Current record"),
                new RadioGroupItem(OperableRecords.Selected, String.Format(Properties.Resources.strSelected_0_Records, numSelected), selectionEnabled),
                new RadioGroupItem(OperableRecords.All, Properties.Resources.strAll) });
            // Index 1 is the "Selected" item because of the order in AddRange above, so reordering
            // the items changes which one is preselected. When selection is disabled, "Current" is
            // preselected instead.
            radioGroup1.SelectedIndex = selectionEnabled ? 1 : 0;
        }

        /// <summary>
        /// Gets the records the operation runs on
        /// </summary>
        public OperableRecords OperableRecords
        {
            // Casts the Value of the item at SelectedIndex back to the enum. The constructor
            // always sets an index, so some item is selected.
            get { return (OperableRecords)radioGroup1.Properties.Items[radioGroup1.SelectedIndex].Value; }
        }

        private void InitializeComponent()
        {
            this.radioGroup1 = new RadioGroup();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.radioGroup1.Location = new Point(12, 12);
            this.radioGroup1.Size = new Size(260, 76);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(116, 98);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 98);
            this.btnCancel.Text = Properties.Resources.strCancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 132);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.radioGroup1, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
