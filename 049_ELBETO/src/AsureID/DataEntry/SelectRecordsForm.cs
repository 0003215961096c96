/*
 * The caller sets or reads RecordRange and shows the form. OK parses the text through
 * GetRecordList and closes only when parsing succeeds with no negative rows. The caller then calls
 * GetRecordList again to get the zero-based rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.DataEntry
{
    /// <summary>
    /// Asks for a range of record numbers ("1-5, 8, 11-13", counted from 1) to select.
    /// </summary>
    public class SelectRecordsForm : DevExpress.XtraEditors.XtraForm
    {
        private LabelControl rangeLabel;
        private TextEdit rangeTextEdit;
        private SimpleButton okButton;
        private SimpleButton cancelButton;

        public SelectRecordsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the range text
        /// </summary>
        public string RecordRange
        {
            get { return rangeTextEdit.Text; }
            set { rangeTextEdit.Text = value; }
        }

        /// <summary>
        /// Gets the rows (0 based) the range names, in the order given
        /// </summary>
        public List<int> GetRecordList()
        {
            List<int> rows = new List<int>();
            // Parts are split on commas or semicolons, and each part is either N or N-M. For
            // example, "1-3; 7" gives 0, 1, 2, 6. A reversed range such as "5-3" adds nothing,
            // duplicates are kept, and empty text gives an empty list.
            foreach (string part in RecordRange.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] bounds = part.Split('-');
                // Int32.Parse throws FormatException on text that is not a number. For example,
                // "-2" splits into an empty first bound.
                int first = Int32.Parse(bounds[0].Trim());
                int last = bounds.Length > 1 ? Int32.Parse(bounds[1].Trim()) : first;
                for (int record = first; record <= last; record++)
                    rows.Add(record - 1);
            }
            return rows;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Record 0 maps to row -1, so it is rejected in the same way as unparsable text.
                if (GetRecordList().Exists(row => row < 0))
                    throw new FormatException();
                DialogResult = DialogResult.OK;
            }
            catch (FormatException)
            {
                // Warns and keeps the form open for correction.
                XtraMessageBox.Show(Properties.Resources.NoRecordsSelected, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void InitializeComponent()
        {
            this.rangeLabel = new LabelControl();
            this.rangeTextEdit = new TextEdit();
            this.okButton = new SimpleButton();
            this.cancelButton = new SimpleButton();
            this.SuspendLayout();
            this.rangeLabel.Location = new Point(12, 12);
            this.rangeLabel.Text = "Records (e.g. 1-5, 8, 11-13):";
            this.rangeTextEdit.Location = new Point(12, 34);
            this.rangeTextEdit.Size = new Size(300, 20);
            this.okButton.Location = new Point(156, 66);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(237, 66);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(324, 100);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.rangeLabel, this.rangeTextEdit, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.strSelect;
            this.ResumeLayout(false);
        }
    }
}
