/*
 * Shows a caption, a message and a 0 to 100 bar in a modal window with no close box, optionally
 * with a Cancel button that closes it with DialogResult.Cancel. The bar either follows
 * PercentComplete or, after StartProgressCycle, advances on a UI timer and wraps around. Setting
 * PercentComplete stops the cycling, closing the form stops the timer, and disposing frees it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.UniversalProgrammer.Core
{
    /// <summary>
    /// A modal progress window: a message, a progress bar (driven by PercentComplete, or cycling on
    /// a timer through StartProgressCycle) and, when allowed, a Cancel button.
    /// </summary>
    public class ProgressDialog : Form
    {
        private readonly Label _messageLabel = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ProgressBar _progressBar = new ProgressBar { Dock = DockStyle.Top, Minimum = 0, Maximum = 100 };
        private readonly Button _cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Visible = false };
        private readonly Timer _cycleTimer = new Timer();
        private int _cycleStep;

        public ProgressDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 100);
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(_cancelButton);
            Controls.Add(buttons);
            Controls.Add(_progressBar);
            Controls.Add(_messageLabel);
            // The modulus is Maximum + 1, so 100 itself is shown before wrapping: with a step of
            // 10 the values run 0, 10, …, 100, then 110 % 101 = 9.
            _cycleTimer.Tick += (s, e) => _progressBar.Value = (_progressBar.Value + _cycleStep) % (_progressBar.Maximum + 1);
            FormClosed += (s, e) => _cycleTimer.Stop();
        }

        public string Message
        {
            get { return _messageLabel.Text; }
            set { _messageLabel.Text = value; }
        }

        public uint PercentComplete
        {
            get { return (uint)_progressBar.Value; }
            set
            {
                _cycleTimer.Stop();
                // Values above 100 are clamped to 100 rather than throwing.
                _progressBar.Value = (int)Math.Min(value, 100u);
            }
        }

        public bool AllowCancel
        {
            get { return _cancelButton.Visible; }
            set { _cancelButton.Visible = value; }
        }

        /// <summary>
        /// Fills the bar once per cycle of the given length, a step every interval.
        /// </summary>
        public void StartProgressCycle(int cycleMilliseconds, int intervalMilliseconds)
        {
            // The step is the share of 100 that one interval covers, at least 1. A 3000 ms cycle
            // at 100 ms gives 3 per tick. A 5000 ms cycle at 10 ms gives 0, raised to 1, so that
            // cycle takes about 101 ticks (1 s) instead of 5 s.
            _cycleStep = Math.Max(1, 100 * intervalMilliseconds / Math.Max(cycleMilliseconds, 1));
            _cycleTimer.Interval = Math.Max(intervalMilliseconds, 1);
            _progressBar.Value = 0;
            _cycleTimer.Start();
        }

        public ProgressDialog(string caption) : this()
        {
            Text = caption;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _cycleTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
