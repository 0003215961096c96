using System;
using System.Globalization;
using System.Windows.Forms;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Core.Common.Leonardo;

namespace ELBETO.AsureID.Common.Controls.Laser
{
    /// <summary>
    /// User control for editing the settings of a laser pen.
    /// </summary>
    public partial class LaserSettings : UserControl
    {
        /// <summary>
        /// While false, change events from the spin edits are ignored, so values the control puts
        /// into its own fields are not written back to the pen.
        /// </summary>
        bool _assignValue = false;

        private IPen _pen;

        /// <summary>
        /// Initializes a new instance of the <see cref="LaserSettings"/> class.
        /// </summary>
        /// <param name="pen"> lase pen </param>
        public LaserSettings(IPen pen)
        {
            InitializeComponent();
            _pen = pen;

            // Ranges go in before InitWithPenSettings fills the fields. A pen that is neither type
            // keeps the designer ranges, and those limit only the loop count, to 1 through 10.
            if (_pen is LaserTextPen)
            {
                SetTextRangesToUiFields();
            }
            else if (_pen is LaserImagePen)
            {
                SetImageRangesToUiFields();
            }

            InitWithPenSettings();
        }

        /// <summary>
        /// Sets the values of all the fields
        /// </summary>
        public void InitWithPenSettings()
        {
            // Filling the fields raises their change events. With the flag off, none of those
            // events writes to the pen.
            _assignValue = false;

            spinEdit_pulseLength.Text = Convert.ToString(_pen.PulseLength);
            spinEdit_firstPulse.Text = Convert.ToString(_pen.FirstPulse);
        
            this.spinEdit_jumpSpeed.Text = Convert.ToString(_pen.JumpSpeed);
            this.spinEdit_loopCount.Text = Convert.ToString(_pen.LoopCount);
            
            // From here on, every user edit goes straight to the pen.
            _assignValue = true;
        }

        /// <summary>
        /// Handles the value change of the spinEdit_pulseLength control
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="args">The event args</param>
        private void SpinEdit_pulseLength_ValueChanged(object sender, EventArgs args)
        {
            // There is no separate apply step; each accepted edit replaces the pen value at once.
            if (!_assignValue) { return; }

            // The edit text can hold group separators, so "1,500" becomes 1500 before parsing.
            int value;
            if (TryParseSpinText(this.spinEdit_pulseLength.Text, out value)) { _pen.PulseLength = value; }
        }

        private void SpinEdit_jumpSpeed_ValueChanged(object sender, EventArgs e)
        {
            if (!_assignValue) { return; }

            int value;
            if (TryParseSpinText(this.spinEdit_jumpSpeed.Text, out value)) { _pen.JumpSpeed = value; }
        }

        /// <summary>
        /// Handles the value change of the spinEdit_firstPulse control
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event args</param>
         private void SpinEdit_firstPulse_ValueChanged(object sender, EventArgs e)
        {
            if (!_assignValue) { return; }

            int value;
            if (TryParseSpinText(this.spinEdit_firstPulse.Text, out value)) { _pen.FirstPulse = value; }
        }

        /// <summary>
        /// Spin Edit loop count value change event
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event Args</param>
        private void spinEdit_loopCount_ValueChanged(object sender, EventArgs e)
        {
            if (!_assignValue) { return; }

            int value;
            if (TryParseSpinText(this.spinEdit_loopCount.Text, out value)) { _pen.LoopCount = value; }
        }

        private static bool TryParseSpinText(string text, out int value)
        {
            decimal parsed;
            bool ok = decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out parsed)
                && parsed >= int.MinValue && parsed <= int.MaxValue;
            value = ok ? Convert.ToInt32(parsed) : 0;
            return ok;
        }

        /// <summary>
        /// Sets the fields with the text pen ranges
        /// </summary>
        private void SetTextRangesToUiFields()
        {
            // Writes to the pen stay off while the limits are set, so no change event raised here
            // reaches the pen.
            _assignValue = false;
            spinEdit_pulseLength.Properties.MinValue = TextPenConfig.PulseLength_min;
            spinEdit_pulseLength.Properties.MaxValue = TextPenConfig.PulseLength_max;

            spinEdit_firstPulse.Properties.MinValue = TextPenConfig.FirstPulse_min;
            spinEdit_firstPulse.Properties.MaxValue = TextPenConfig.FirstPulse_max;

            spinEdit_jumpSpeed.Properties.MinValue = TextPenConfig.JumpSpeed_min;
            spinEdit_jumpSpeed.Properties.MaxValue = TextPenConfig.JumpSpeed_max;

            spinEdit_loopCount.Properties.MinValue = TextPenConfig.LoopCount_min;
            spinEdit_loopCount.Properties.MaxValue = TextPenConfig.LoopCount_max;
            _assignValue = true;
        }

        /// <summary>
        /// Sets the fields with the image pen ranges
        /// </summary>
        private void SetImageRangesToUiFields()
        {
            _assignValue = false;
            spinEdit_pulseLength.Properties.MinValue = ImagePenConfig.PulseLength_min;
            spinEdit_pulseLength.Properties.MaxValue = ImagePenConfig.PulseLength_max;

            spinEdit_firstPulse.Properties.MinValue = ImagePenConfig.FirstPulse_min;
            spinEdit_firstPulse.Properties.MaxValue = ImagePenConfig.FirstPulse_max;
      
            spinEdit_jumpSpeed.Properties.MinValue = ImagePenConfig.JumpSpeed_min;
            spinEdit_jumpSpeed.Properties.MaxValue = ImagePenConfig.JumpSpeed_max;

            spinEdit_loopCount.Properties.MinValue = ImagePenConfig.LoopCount_min;
            spinEdit_loopCount.Properties.MaxValue = ImagePenConfig.LoopCount_max;
            _assignValue = true;
        }
    }
}
