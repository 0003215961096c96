/*
 * Shows running print batches in a grid, one row per batch, and keeps each row's batch id and
 * counts in the row's Tag. The owner adds a row for each batch and then updates it by id through
 * DecrementBatch, SetCurrentStatus and SetCurrentActivity until it removes the row. Calls with an
 * unknown id do nothing. Pressing a row's button raises CancelBatchRequestedEvent with that batch
 * id, and the row stays until the owner calls RemoveBatch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.DataEntry
{
    /// <summary>
    /// One row per running print batch: printer, cards left, status and current activity, with a
    /// cancel button.
    /// </summary>
    public class BatchPrintingControl : XtraUserControl
    {
        /// <summary>
        /// Names the batch whose cancel button was pressed.
        /// </summary>
        public class CancelBatchRequestedEventArgs : EventArgs
        {
            public CancelBatchRequestedEventArgs(int batchId)
            {
                BatchId = batchId;
            }

            public int BatchId { get; private set; }
        }

        /// <summary>
        /// Column indexes follow the order in which InitializeComponent adds the columns. The
        /// button column is index 4.
        /// </summary>
        private const int ColPrinter = 0, ColRemaining = 1, ColStatus = 2, ColActivity = 3;
        private DataGridView batchGrid;

        /// <summary>
        /// Occurs when the user asks to cancel a batch
        /// </summary>
        public event EventHandler<CancelBatchRequestedEventArgs> CancelBatchRequestedEvent;

        public BatchPrintingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Cards cell shows remaining over initial, for example "7 / 10". Status and activity
        /// start empty.
        /// </summary>
        public void AddBatch(string printerName, int batchId, int initialCardCount, int cardsRemaining)
        {
            int index = batchGrid.Rows.Add(printerName, String.Format("{0} / {1}", cardsRemaining, initialCardCount), String.Empty, String.Empty, "Cancel");
            // The Tag holds batchId, initialCardCount and cardsRemaining. FindBatch reads index 0
            // and DecrementBatch rewrites index 2.
            batchGrid.Rows[index].Tag = new int[] { batchId, initialCardCount, cardsRemaining };
        }

        public void RemoveBatch(int batchId)
        {
            DataGridViewRow row = FindBatch(batchId);
            if (row != null)
                batchGrid.Rows.Remove(row);
        }

        public void DecrementBatch(int batchId)
        {
            DataGridViewRow row = FindBatch(batchId);
            if (row != null)
            {
                int[] counts = (int[])row.Tag;
                // The count never drops below zero. For example, "1 / 10" becomes "0 / 10", and a
                // further call leaves "0 / 10".
                counts[2] = Math.Max(0, counts[2] - 1);
                row.Cells[ColRemaining].Value = String.Format("{0} / {1}", counts[2], counts[1]);
            }
        }

        public void SetCurrentStatus(int batchId, string status)
        {
            DataGridViewRow row = FindBatch(batchId);
            if (row != null)
                row.Cells[ColStatus].Value = status;
        }

        public void SetCurrentActivity(int batchId, string activity)
        {
            DataGridViewRow row = FindBatch(batchId);
            if (row != null)
                row.Cells[ColActivity].Value = activity;
        }

        /// <summary>
        /// Linear search that returns the first row with this id, or null.
        /// </summary>
        private DataGridViewRow FindBatch(int batchId)
        {
            foreach (DataGridViewRow row in batchGrid.Rows)
            {
                if (((int[])row.Tag)[0] == batchId)
                    return row;
            }
            return null;
        }

        private void batchGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks (row -1) and clicks outside the button column are ignored. Nothing is
            // raised when no handler is attached.
            if (e.RowIndex >= 0 && batchGrid.Columns[e.ColumnIndex] is DataGridViewButtonColumn && CancelBatchRequestedEvent != null)
                CancelBatchRequestedEvent(this, new CancelBatchRequestedEventArgs(((int[])batchGrid.Rows[e.RowIndex].Tag)[0]));
        }

        private void InitializeComponent()
        {
            this.batchGrid = new DataGridView();
            this.SuspendLayout();
            this.batchGrid.AllowUserToAddRows = false;
            this.batchGrid.AllowUserToDeleteRows = false;
            this.batchGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.batchGrid.Dock = DockStyle.Fill;
            this.batchGrid.RowHeadersVisible = false;
            this.batchGrid.Columns.Add("Printer", "Printer");
            this.batchGrid.Columns.Add("Cards", "Cards");
            this.batchGrid.Columns.Add("Status", "Status");
            this.batchGrid.Columns.Add("Activity", "Activity");
            this.batchGrid.Columns.Add(new DataGridViewButtonColumn { Name = "Cancel", HeaderText = String.Empty });
            this.batchGrid.CellContentClick += new DataGridViewCellEventHandler(this.batchGrid_CellContentClick);
            this.Controls.Add(this.batchGrid);
            this.Size = new Size(520, 160);
            this.ResumeLayout(false);
        }
    }
}
