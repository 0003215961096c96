using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.AsureID.DataEntry
{
    /// <summary>
    /// The window that shows the print batches running.
    /// </summary>
    public class BatchPrintingForm : DevExpress.XtraEditors.XtraForm
    {
        public BatchPrintingForm()
        {
            BatchControl = new BatchPrintingControl();
            BatchControl.Dock = DockStyle.Fill;
            Controls.Add(BatchControl);
            ClientSize = new Size(520, 160);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Batch Printing";
        }

        /// <summary>
        /// Gets the control listing the batches
        /// </summary>
        public BatchPrintingControl BatchControl { get; private set; }
    }
}
