/*
 * Edits one laser text pen in a modal ribbon dialog. Each constructor picks or clones the pen,
 * sets the spin editor limits from TextPenConfig, copies the pen's values into the controls, and
 * builds the LaserSettings and PenDelay drop-downs from the same pen object. Apply reads the
 * controls back into that pen, refuses a name already held by a pen with another ID, and then adds
 * or updates the pen through LaserTextPens, setting DialogResult to match. Restore defaults swaps
 * in a fresh pen that keeps the ID and rebuilds the drop-downs. Callers read the edited pen
 * through LaserTextPens.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Core.Enums;
using ELBETO.AsureID.Core.Common.Leonardo;
using ELBETO.AsureID.Common.Properties;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.AsureID.Common.Controls.Laser
{
  public partial class PenText : RibbonForm
  {
    private int _fastSpin = 0;

    #region protected fields
    //Pen Definitions
    private bool _addPen;

    /// <summary>
    /// The two drop-down panels are built from _laserTextPen in SetDropDowns and are disposed and
    /// rebuilt whenever that field is replaced.
    /// </summary>
    private LaserSettings _laserSettings;
    private PenDelay _penDelay;
    private LaserTextPen _laserTextPen;
    #endregion

    /// <summary>
    /// Returns the working pen. When the dialog was opened with a pen, this is the object Clone
    /// produced, not the caller's argument.
    /// </summary>
    public LaserTextPen LaserTextPens
    {
      get { return _laserTextPen; }
    }

    /// <summary>
    /// This is add mode. Limits are set before values, so the editors already hold the configured
    /// limits when the pen's values arrive.
    /// </summary>
    public PenText()
    {
      InitializeComponent();
      _laserTextPen = new LaserTextPen();
      _laserTextPen.Name = GetNextPenName();
      _addPen = true;
      SetRangesToUiFields();
      AssignValuesToUiFields();
      SetDropDowns();
    }

    public PenText(LaserTextPen pen)
    {
      InitializeComponent();
      // pen must not be null. If Clone returns something that is not a LaserTextPen, `as` gives
      // null, and the dialog falls back to add mode with a new pen.
      _laserTextPen = pen.Clone() as LaserTextPen;
      if (_laserTextPen == null)
      {
        _laserTextPen = new LaserTextPen();
        _laserTextPen.Name = GetNextPenName();
        _addPen = true;
      }
      else
      {
        _addPen = false;
      }
      SetRangesToUiFields();
      AssignValuesToUiFields();
      SetDropDowns();
    }

    /// <summary>
    /// Returns string.Empty when the store fails to open, so the name box starts blank.
    /// </summary>
    private string GetNextPenName()
    {
      LaserTextPens da = new LaserTextPens();
      if (da.Open(false))
      {
        return da.GetNextName();
      }
      return string.Empty;
    }

    /// <summary>
    /// Must run after _laserTextPen is set, since both panels are constructed from it. Their popup
    /// containers become the drop-downs of the two Engraver buttons.
    /// </summary>
    private void SetDropDowns()
    {
      _laserSettings = new LaserSettings(_laserTextPen);
      _penDelay = new PenDelay(_laserTextPen);
      barButtonItem_AdvLaserSettings.DropDownControl = _laserSettings.popupContainer_intensity;
      barButtonItem_markingDelays.DropDownControl = _penDelay.popupContainer_markingDelays;
    }

    private void AssignValuesToUiFields()
    {
      #region laser settings
      textEdit_penName.Text = _laserTextPen.Name;
      spinEdit_laserPower.Text = Convert.ToString(_laserTextPen.Power);
      spinEdit_laserSpeed.Text = Convert.ToString(_laserTextPen.Speed);
      spinEdit_laserFrequency.Text = Convert.ToString(_laserTextPen.Frequency);
      spinEdit_beamComp.Text = Convert.ToString(_laserTextPen.BeamComp);
      checkBox_markContour.Checked = _laserTextPen.MarkContour;
      checkBox_markHatch.Checked = _laserTextPen.MarkHatch;
      spinEdit_charSpacing.Text = Convert.ToString(_laserTextPen.CharSpacing);
      spinEdit_hatchDistance.Text = Convert.ToString(_laserTextPen.HatchDistance);
      // The enum member name becomes the combo text. Apply parses it back with Enum.Parse, so the
      // text must match a member name.
      comboBox_hatchStyle.Text = Convert.ToString(_laserTextPen.HatchStyle);
      #endregion
    }
    #region events

    /// <summary>
    /// DoValidate commits text that is still being typed, so the reads below see it. For example,
    /// editing pen ID 5 and keeping its name: GetByName returns pen 5, the IDs match, and the save
    /// goes ahead. A different pen with that name shows the warning and returns without saving.
    /// </summary>
    private void barButtonItem_apply_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      spinEdit_laserPower.DoValidate();
      spinEdit_laserSpeed.DoValidate();
      spinEdit_laserFrequency.DoValidate();
      spinEdit_beamComp.DoValidate();
      spinEdit_charSpacing.DoValidate();
      spinEdit_hatchDistance.DoValidate();
      LaserTextPens da = new LaserTextPens();
      da.Open(false);
      LaserTextPen existingPen = da.GetByName(textEdit_penName.Text);
      if (existingPen != null && existingPen.ID != _laserTextPen.ID)
      {
        if (XtraMessageBox.Show(Resources.TheSamePenNameMessage, Resources.WarningCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
        {
          return;
        }
      }
      _laserTextPen.Name = textEdit_penName.Text;
      _laserTextPen.Power = Convert.ToInt32(spinEdit_laserPower.Text);
      // The numeric values are read instead of the display text, so the group separators that
      // the display format can put in large values, such as "20,000" or "20.000", do not matter.
      _laserTextPen.Speed = Convert.ToInt32(spinEdit_laserSpeed.Value);
      _laserTextPen.Frequency = Convert.ToInt32(spinEdit_laserFrequency.Value);
      // The "#0.00" mask displays in the current culture, and float.Parse also reads the current
      // culture, so the decimal separator matches.
      _laserTextPen.BeamComp = float.Parse(spinEdit_beamComp.Text);
      _laserTextPen.MarkContour = checkBox_markContour.Checked;
      _laserTextPen.MarkHatch = checkBox_markHatch.Checked;
      _laserTextPen.CharSpacing = float.Parse(spinEdit_charSpacing.Text);
      _laserTextPen.HatchDistance = float.Parse(spinEdit_hatchDistance.Text);
      _laserTextPen.HatchStyle = (LaserTextPenHatchStyle)Enum.Parse(typeof(LaserTextPenHatchStyle), comboBox_hatchStyle.Text);
      // On success, `_addPen` chooses between Add and Update. A store failure sets Cancel, which
      // closes the modal dialog without OK.
      if (_addPen)
      {
        if (!da.Add(_laserTextPen))
        {
          DialogResult = DialogResult.Cancel;
          return;
        }
      }
      else if (!da.Update(_laserTextPen))
      {
        DialogResult = DialogResult.Cancel;
        return;
      }
      this.DialogResult = DialogResult.OK;
    }

    private void barButtonItem_cancel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// The ID is kept, so `_addPen` and the following Update still target the stored record. The
    /// name becomes whatever a new LaserTextPen defaults to, not the next free name.
    /// </summary>
    private void barButtonItem_restoreDefaults_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      //Get Pen ID back for updates
      long id = _laserTextPen.ID;

      _laserTextPen = new LaserTextPen();
      _laserTextPen.ID = id;

      AssignValuesToUiFields();
      // The old panels were built on the replaced pen, so they are disposed before new ones are
      // attached.
      _laserSettings.Dispose();
      _penDelay.Dispose();
      SetDropDowns();
    }

    #endregion
    #region Private Methods
    /// <summary>
    /// These TextPenConfig limits replace the ones set in the designer, for example power 1 to 100.
    /// </summary>
    private void SetRangesToUiFields()
    {
      spinEdit_laserPower.Properties.MinValue = Convert.ToDecimal(TextPenConfig.Power_min);
      spinEdit_laserPower.Properties.MaxValue = Convert.ToDecimal(TextPenConfig.Power_max);

      spinEdit_laserSpeed.Properties.MinValue = Convert.ToDecimal(TextPenConfig.Speed_min);
      spinEdit_laserSpeed.Properties.MaxValue = Convert.ToDecimal(TextPenConfig.Speed_max);

      spinEdit_laserFrequency.Properties.MinValue = Convert.ToDecimal(TextPenConfig.Frequency_min);
      spinEdit_laserFrequency.Properties.MaxValue = Convert.ToDecimal(TextPenConfig.Frequency_max);

      spinEdit_beamComp.Properties.MinValue = Convert.ToDecimal(TextPenConfig.BeamCompensation_min);
      spinEdit_beamComp.Properties.MaxValue = Convert.ToDecimal(TextPenConfig.BeamCompensation_max);

      spinEdit_charSpacing.Properties.MinValue = Convert.ToDecimal(TextPenConfig.CharSpacing_min);
      spinEdit_charSpacing.Properties.MaxValue = Convert.ToDecimal(TextPenConfig.CharSpacing_max);

      spinEdit_hatchDistance.Properties.MinValue = Convert.ToDecimal(TextPenConfig.HatchDistance_min);
      spinEdit_hatchDistance.Properties.MaxValue = Convert.ToDecimal(TextPenConfig.HatchDistance_max);
    }
    #endregion
  }
}
