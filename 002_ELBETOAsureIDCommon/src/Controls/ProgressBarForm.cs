using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// A small modal window showing that work is going on: a caption (Text), an optional line of
    /// text, a progress bar and, when <see cref="AllowCancel"/>, a Cancel button that closes it
    /// with DialogResult.Cancel. The worker closes it (with OK) when done.
    /// </summary>
    public class ProgressBarForm : XtraForm
    {
        private readonly LabelControl progressLabel = new LabelControl();
        private readonly ProgressBarControl progressBar = new ProgressBarControl();
        private readonly SimpleButton cancelButton = new SimpleButton();
        private readonly Timer cycleTimer = new Timer { Interval = 50 };

        public ProgressBarForm()
        {
            Text = "Please wait";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 104);

            progressLabel.Name = "progressLabel";
            progressLabel.Location = new Point(12, 12);
            progressBar.Name = "progressBar";
            progressBar.SetBounds(12, 36, 336, 20);
            cancelButton.Name = "cancelButton";
            cancelButton.Text = "Cancel";
            cancelButton.SetBounds(273, 68, 75, 26);
            cancelButton.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { progressLabel, progressBar, cancelButton });
            CancelButton = cancelButton;

            cycleTimer.Tick += (sender, e) => progressBar.Position = progressBar.Position >= 100 ? 0 : progressBar.Position + 2;
            FormClosed += (sender, e) => cycleTimer.Stop();
        }

        /// <summary>
        /// Shows the Cancel button (the default).
        /// </summary>
        public bool AllowCancel
        {
            get { return cancelButton.Visible; }
            set { cancelButton.Visible = value; }
        }

        /// <summary>
        /// The line of text above the bar.
        /// </summary>
        public string ProgressText
        {
            get { return progressLabel.Text; }
            set { progressLabel.Text = value; }
        }

        /// <summary>
        /// The bar's position, 0 to 100. Setting it stops the cycling that StartProgressCycle began.
        /// </summary>
        public int ProgressBarPercent
        {
            get { return progressBar.Position; }
            set
            {
                cycleTimer.Stop();
                progressBar.Position = Math.Max(0, Math.Min(100, value));
            }
        }

        /// <summary>
        /// Runs the bar round and round while the length of the work is unknown.
        /// </summary>
        public void StartProgressCycle()
        {
            cycleTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                cycleTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
