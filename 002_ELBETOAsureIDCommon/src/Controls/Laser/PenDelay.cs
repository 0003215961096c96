using System;
using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Core.Common.Leonardo;
using ELBETO.RibbonApp;

namespace ELBETO.AsureID.Common.Controls.Laser
{
    /// <summary>
    /// Class for Laser Pen Delay control
    /// </summary>
    public partial class PenDelay : System.Windows.Forms.UserControl
    {
        #region Defs

        /// <summary>
        /// Keep this false while the control writes to its own editors. Setting an editor's text or
        /// range can raise the change handlers, and those would otherwise copy the value back into
        /// the pen.
        /// </summary>
        private bool _assignValue;
        /// <summary>
        /// The pen being edited. Every change handler writes straight into this object.
        /// </summary>
        private IPen _pen;

        #endregion

        #region Constructor

        /// <summary>
        /// PenDelay class constructor
        /// </summary>
        /// <param name="pen">LazerPen object </param>
        public PenDelay(IPen pen)
        {
            // This creates the spin editors, so it must run before anything below touches them.
            InitializeComponent();
            _pen = pen;
            // A pen that is neither a text pen nor an image pen gets no ranges here. Its editors
            // keep their designer limits.
            if (_pen is LaserTextPen)
            {
                SetTextRangesToUiFields();
            }
            else if (_pen is LaserImagePen)
            {
                SetImageRangesToUiFields();
            }
            // The pen values are loaded after the ranges. Range updates happen with the flag off,
            // so they cannot overwrite the pen before its own values are shown.
            InitWithPenSettings();
        }

        #endregion

        /// <summary>
        /// Inits the applicable controls (lazer pen settings)
        /// </summary>
        public void InitWithPenSettings()
        {
            // Filling the editors raises their change events. With the flag off, reading the pen
            // does not write back into it.
            _assignValue = false;
            spinEdit_jumpDelay.Text = Convert.ToString(_pen.JumpDelay);
            spinEdit_markDelay.Text = Convert.ToString(_pen.MarkDelay);
            spinEdit_polyDelay.Text = Convert.ToString(_pen.PolyDelay);
            spinEdit_laserOnDelay.Text = Convert.ToString(_pen.LaserOnDelay);
            spinEdit_laserOffDelay.Text = Convert.ToString(_pen.LaserOffDelay);
            // From here on, only edits by the user reach the pen.
            _assignValue = true;
        }

        #region Event Handlers

        #region MarkingDelays

        #region Value Changed

        /// <summary>
        /// Handles the ValueChanged event of the SpinEdit_polyDelay control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SpinEdit_polyDelay_ValueChanged(object sender, EventArgs e)
        {
            if (_assignValue)
            {
                // The numeric value is read instead of the display text, so group separators
                // and empty text do not matter.
                _pen.PolyDelay = Convert.ToInt32(spinEdit_polyDelay.Value);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the SpinEdit_laserOffDelay control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SpinEdit_laserOffDelay_ValueChanged(object sender, EventArgs e)
        {
            if (_assignValue)
            {
                _pen.LaserOffDelay = Convert.ToInt32(spinEdit_laserOffDelay.Value);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the SpinEdit_LaserOnDelay control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SpinEdit_laserOnDelay_ValueChanged(object sender, EventArgs e)
        {
            if (_assignValue)
            {
                _pen.LaserOnDelay = Convert.ToInt32(spinEdit_laserOnDelay.Value);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the SpinEdit_markDelay control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SpinEdit_markDelay_ValueChanged(object sender, EventArgs e)
        {
            if (_assignValue)
            {
                _pen.MarkDelay = Convert.ToInt32(spinEdit_markDelay.Value);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the SpinEdit_jumpDelay control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SpinEdit_jumpDelay_ValueChanged(object sender, EventArgs e)
        {
            if (_assignValue)
            {
                _pen.JumpDelay = Convert.ToInt32(spinEdit_jumpDelay.Value);
            }
        }

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Sets the text ranges to UI fields.
        /// </summary>
        private void SetTextRangesToUiFields()
        {
            // Changing MinValue or MaxValue can move the current value and fire the change
            // handlers. The flag keeps that from reaching the pen.
            _assignValue = false;
            spinEdit_jumpDelay.Properties.MinValue = TextPenConfig.JumpDelay_min;
            spinEdit_jumpDelay.Properties.MaxValue = TextPenConfig.JumpDelay_max;
            spinEdit_markDelay.Properties.MinValue = TextPenConfig.MarkDelay_min;
            spinEdit_markDelay.Properties.MaxValue = TextPenConfig.MarkDelay_max;
            spinEdit_polyDelay.Properties.MinValue = TextPenConfig.PolyDelay_min;
            spinEdit_polyDelay.Properties.MaxValue = TextPenConfig.PolyDelay_max;
            spinEdit_laserOnDelay.Properties.MinValue = TextPenConfig.LaserOnDelay_min;
            spinEdit_laserOnDelay.Properties.MaxValue = TextPenConfig.LaserOnDelay_max;
            spinEdit_laserOffDelay.Properties.MinValue = TextPenConfig.LaserOffDelay_min;
            spinEdit_laserOffDelay.Properties.MaxValue = TextPenConfig.LaserOffDelay_max;
            _assignValue = true;
        }

        /// <summary>
        /// Sets the image ranges to UI fields.
        /// </summary>
        private void SetImageRangesToUiFields()
        {
            // Same rule as for the text ranges: no write-back while the limits change.
            _assignValue = false;
            spinEdit_jumpDelay.Properties.MinValue = ImagePenConfig.JumpDelay_min;
            spinEdit_jumpDelay.Properties.MaxValue = ImagePenConfig.JumpDelay_max;
            spinEdit_markDelay.Properties.MinValue = ImagePenConfig.MarkDelay_min;
            spinEdit_markDelay.Properties.MaxValue = ImagePenConfig.MarkDelay_max;
            spinEdit_polyDelay.Properties.MinValue = ImagePenConfig.PolyDelay_min;
            spinEdit_polyDelay.Properties.MaxValue = ImagePenConfig.PolyDelay_max;
            spinEdit_laserOnDelay.Properties.MinValue = ImagePenConfig.LaserOnDelay_min;
            spinEdit_laserOnDelay.Properties.MaxValue = ImagePenConfig.LaserOnDelay_max;
            spinEdit_laserOffDelay.Properties.MinValue = ImagePenConfig.LaserOffDelay_min;
            spinEdit_laserOffDelay.Properties.MaxValue = ImagePenConfig.LaserOffDelay_max;
            _assignValue = true;
        }

        private void spinEdit_jumpDelay_Leave(object sender, EventArgs e)
        {
            // Validates the typed value when focus leaves the jump delay editor.
            spinEdit_jumpDelay.DoValidate();
        }
    }
}
