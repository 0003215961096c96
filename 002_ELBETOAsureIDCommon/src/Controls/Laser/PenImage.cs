/*
 * Edits a single LaserImagePen in a ribbon dialog. Each constructor either works on a clone of the
 * given pen or starts a new pen named from the pen store. It then fills the editors, sets their
 * ranges from ImagePenConfig, and attaches three dropdown popups, each built from the working pen.
 * Apply checks that the name is not taken, copies the editor values back into the working pen,
 * adds or updates it in the store, and sets DialogResult. Restore defaults swaps in a fresh pen
 * that keeps the old ID and rebuilds the popups.
 */
#region

using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Common.Properties;
using ELBETO.AsureID.Core.Common.Leonardo;

#endregion

namespace ELBETO.AsureID.Common.Controls.Laser
{
    public partial class PenImage : RibbonForm
    {
        /// <summary>
        /// Set only by the constructors; decides whether Apply calls Add or Update on the pen
        /// store.
        /// </summary>
        private readonly bool _addPen;
        /// <summary>
        /// Popup owners behind the ribbon dropdowns, recreated by SetDropDowns so they always wrap
        /// the current _laserImagePen.
        /// </summary>
        private LaserSettings _laserSettings;
        private PenDelay _penDelay;
        private PixelMap _pixelMap;
        /// <summary>
        /// Working copy of the pen being edited; restore defaults replaces it with a new instance.
        /// </summary>
        private LaserImagePen _laserImagePen;

        /// <summary>
        /// Once Apply has set DialogResult.OK, this holds the values written from the form.
        /// </summary>
        public LaserImagePen LaserImagePen
        {
            get { return _laserImagePen; }
        }

        /// <summary>
        /// Constructor method for when no laser pen is being edited
        /// and a new pen is to be added to the database
        /// </summary>
        public PenImage()
        {
            InitializeComponent();
            // A new pen takes the next free name from the store, or an empty name if the store
            // cannot be opened.
            _laserImagePen = new LaserImagePen();
            _laserImagePen.Name = GetNextPenName();
            _addPen = true;
            AssignValuesToUiFields();
            SetRangesToUiFields();
            SetDropDowns();
        }

        /// <summary>
        /// Constuctor  when editting a laser pen
        /// </summary>
        /// <param name="pen"></param>
        public PenImage(LaserImagePen pen)
        {
            InitializeComponent();

            // The `as` cast yields null when Clone does not return a LaserImagePen, and the form
            // then falls back to adding a new pen.
            _laserImagePen = pen.Clone() as LaserImagePen;
            if (_laserImagePen == null)
            {
                _laserImagePen = new LaserImagePen();
                _laserImagePen.Name = GetNextPenName();
                _addPen = true;
            }
            else
            {
                _addPen = false;
            }
            // SetDropDowns runs last because it builds the popups from whichever pen was settled
            // on above.
            AssignValuesToUiFields();
            SetRangesToUiFields();
            SetDropDowns();
        }

        /// <summary>
        /// Returns string.Empty when Open fails, so the name box then starts blank.
        /// </summary>
        private string GetNextPenName()
        {
            LaserImagePens penDa = new LaserImagePens();
            if (penDa.Open(false))
            {
                return penDa.GetNextName();
            }
            return string.Empty;
        }

        /// <summary>
        /// Called by both constructors and again after restore defaults, so each call replaces all
        /// three popup owners and the ribbon buttons' dropdown controls.
        /// </summary>
        private void SetDropDowns()
        {
            _laserSettings = new LaserSettings(_laserImagePen);
            _penDelay = new PenDelay(_laserImagePen);
            _pixelMap = new PixelMap(_laserImagePen);

            barButtonItem_AdvLaserSettings.DropDownControl = _laserSettings.popupContainer_intensity;
            barButtonItem_markingDelays.DropDownControl = _penDelay.popupContainer_markingDelays;
            barButtonItem_PixelMap.DropDownControl = _pixelMap.popupContainer_PixelMap;
        }

        /// <summary>
        /// The boolean flags map to combo text: ScanDirection true shows "Vertical" and ImageMode
        /// true shows "Monochrome"; Apply reverses this mapping.
        /// </summary>
        private void AssignValuesToUiFields()
        {
            textEdit_penName.Text = _laserImagePen.Name;
            spinEdit_laserPower.Text = Convert.ToString(_laserImagePen.Power);
            spinEdit_laserSpeed.Text = Convert.ToString(_laserImagePen.Speed);
            spinEdit_laserFrequency.Text = Convert.ToString(_laserImagePen.Frequency);
            comboBox_scanDirection.Text = _laserImagePen.ScanDirection ? "Vertical" : "Horizontal";
            checkBox_bidirectional.Checked = _laserImagePen.Bidirectional;
            
            spinEdit_brightness.Text = Convert.ToString(_laserImagePen.Brightness);
            spinEdit_intensity.Text = Convert.ToString(_laserImagePen.Intensity);
            spinEdit_ditherstep.Text = Convert.ToString(_laserImagePen.Ditherstep);
            comboBox_imageMode.Text = _laserImagePen.ImageMode ? "Monochrome" : "Grayscale";
            checkBox_invertImage.Checked = _laserImagePen.InvertImage;
        }

        /// <summary>
        /// Method to apply fields to pen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem_apply_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // DoValidate commits any text still being typed into each editor's value before the
            // values are read below.
            spinEdit_laserPower.DoValidate();
            spinEdit_laserSpeed.DoValidate();
            spinEdit_laserFrequency.DoValidate();

            spinEdit_brightness.DoValidate();
            spinEdit_intensity.DoValidate();
            spinEdit_ditherstep.DoValidate();

            LaserImagePens penDa = new LaserImagePens();
            penDa.Open(false);

            // A name match is only a conflict when it belongs to a different ID. For example,
            // while editing pen 5 named "A", finding pen 5 lets the save go on, but finding pen 7
            // named "A" shows the warning and leaves the dialog open.
            LaserImagePen pen = penDa.GetByName(textEdit_penName.Text);
            if (pen != null)
            {
                if (pen.ID != _laserImagePen.ID)
                {
                    if (DevExpress.XtraEditors.XtraMessageBox.Show(Resources.TheSamePenNameMessage, Resources.WarningCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        return;
                    }
                }
            }

            _laserImagePen.Name = textEdit_penName.Text;
            // The numeric values are read instead of the display text, so group separators
            // such as those of 20,000 or 20.000 do not matter.
            _laserImagePen.Power = Convert.ToInt32(spinEdit_laserPower.Value);
            _laserImagePen.Speed = Convert.ToInt32(spinEdit_laserSpeed.Value);
            _laserImagePen.Frequency = Convert.ToInt32(spinEdit_laserFrequency.Value);
            // Any text other than "Horizontal", including empty text, stores true; the image mode
            // check below works the same way against "Grayscale".
            _laserImagePen.ScanDirection = comboBox_scanDirection.Text == "Horizontal" ? false: true;
            _laserImagePen.Bidirectional = checkBox_bidirectional.Checked;
            // The float fields are parsed from the editor text, which the masks format as #0.00 or
            // #0.000, using the current culture.
            _laserImagePen.Brightness = float.Parse(spinEdit_brightness.Text);
            _laserImagePen.Intensity = float.Parse(spinEdit_intensity.Text);
            _laserImagePen.Ditherstep = float.Parse(spinEdit_ditherstep.Text);
            _laserImagePen.ImageMode = comboBox_imageMode.Text == "Grayscale" ? false : true;
            _laserImagePen.InvertImage = checkBox_invertImage.Checked;

            // If the store rejects the add or update, DialogResult.Cancel closes the dialog just
            // as a cancel would.
            if (_addPen)
            {
                if (!penDa.Add(_laserImagePen))
                {
                    DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            else
            {
                if (!penDa.Update(_laserImagePen))
                {
                    DialogResult = DialogResult.Cancel;
                    return;
                }
            }

            // Setting DialogResult closes the modal dialog; the caller then reads LaserImagePen.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Exit the dialog and do nothing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem_cancel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Setting DialogResult closes the dialog, and nothing is written to the store.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Restore the pen's values back to system defaults
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem_restoreDefaults_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only the ID survives, so a later Apply on an edited pen still updates the same
            // record; the name and all settings take the LaserImagePen constructor defaults.
            long id = _laserImagePen.ID;
            _laserImagePen = new LaserImagePen();
            _laserImagePen.ID = id;
            AssignValuesToUiFields();

            //If the popups have been opened then need to rebuild them to
            //reflect the changes made via the restore defaults
            _laserSettings.Dispose();
            _penDelay.Dispose();
            SetDropDowns();
        }

        /// <summary>
        /// Set the min, max, and defaults values for the spin edit fields
        /// </summary>
        private void SetRangesToUiFields()
        {
            // These values replace the minimum and maximum set in the designer. The float limits
            // are converted to decimal because the SpinEdit ranges are decimal.
            spinEdit_laserPower.Properties.MinValue = ImagePenConfig.Power_min;
            spinEdit_laserPower.Properties.MaxValue = ImagePenConfig.Power_max;

            spinEdit_laserSpeed.Properties.MinValue = ImagePenConfig.Speed_min;
            spinEdit_laserSpeed.Properties.MaxValue = ImagePenConfig.Speed_max;

            spinEdit_laserFrequency.Properties.MinValue = ImagePenConfig.Frequency_min;
            spinEdit_laserFrequency.Properties.MaxValue = ImagePenConfig.Frequency_max;

            spinEdit_brightness.Properties.MinValue = Convert.ToDecimal(ImagePenConfig.Brightness_min);
            spinEdit_brightness.Properties.MaxValue = Convert.ToDecimal(ImagePenConfig.Brightness_max);

            spinEdit_intensity.Properties.MinValue = Convert.ToDecimal(ImagePenConfig.Intensity_min);
            spinEdit_intensity.Properties.MaxValue = Convert.ToDecimal(ImagePenConfig.Intensity_max);

            spinEdit_ditherstep.Properties.MinValue = Convert.ToDecimal(ImagePenConfig.Ditherstep_min);
            spinEdit_ditherstep.Properties.MaxValue = Convert.ToDecimal(ImagePenConfig.Ditherstep_max);
        }
    }
}
