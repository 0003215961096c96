/*
 * A WinForms user control that edits six pixel-map zone values of the IImagePen passed to its
 * constructor, using six spin editors in a popup container. The constructor applies per-zone
 * ranges from ImagePenConfig and then, if all six pen zones are non-negative, shows them and
 * enables the editors. Each editor's ValueChanged handler writes the number back to the pen and
 * shades a swatch panel gray in proportion to it. The _assignValue flag is shared by all methods:
 * while it is false, code can set editor text without those handlers touching the pen. Add/Reset
 * loads the PixelMapConfig presets, and Remove zeroes and disables the editors, then writes the
 * ImagePenConfig defaults to the pen.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Core;

namespace ELBETO.AsureID.Common.Controls.Laser
{
  public class PixelMap : UserControl
  {
    /// <summary>
    /// Shown in every editor after Remove; _assignValue is false while it is written, so it never
    /// reaches the pen.
    /// </summary>
    private const int defaultZoneUiValue = 0;
    /// <summary>
    /// Gate read by every ValueChanged handler; while false, editor changes reach neither _pen nor
    /// the swatches. Each method that clears it sets it back to true before returning.
    /// </summary>
    private bool _assignValue;
    /// <summary>
    /// The pen whose zone properties are read at construction and written on every gated edit and
    /// on Remove.
    /// </summary>
    private IImagePen _pen;

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraBars.BarManager barManager_PixelMap;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    /// <summary>
    /// Holds every editor, swatch and button; InitializeComponent leaves it hidden.
    /// </summary>
    public DevExpress.XtraBars.PopupControlContainer popupContainer_PixelMap;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.LabelControl labelControl6;
    private DevExpress.XtraEditors.SpinEdit spinEdit_Zone1;
    private DevExpress.XtraEditors.LabelControl labelControl5;
    private DevExpress.XtraEditors.SpinEdit spinEdit_Zone2;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraEditors.SpinEdit spinEdit_Zone4;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.SpinEdit spinEdit_Zone3;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.SpinEdit spinEdit_Zone0;
    private DevExpress.XtraEditors.SpinEdit spinEdit_Zone5;
    private DevExpress.XtraEditors.LabelControl labelControl7;
    private DevExpress.XtraEditors.SimpleButton simpleButton_Remove;
    private DevExpress.XtraEditors.SimpleButton simpleButton_Add;
    private System.Windows.Forms.Panel panel_Zone5;
    private System.Windows.Forms.Panel panel_Zone4;
    private System.Windows.Forms.Panel panel_Zone3;
    private System.Windows.Forms.Panel panel_Zone2;
    private System.Windows.Forms.Panel panel_Zone1;
    private System.Windows.Forms.Panel panel_Zone0;

    public PixelMap(IImagePen pen)
    {
      // Must run first, since every later call uses the editors it creates.
      InitializeComponent();
      
      _pen = pen;
      // Ranges are set before values so an editor's limits are already in place when SetZoneValues
      // assigns text.
      SetRangesToUiFields();
      SetZoneValues();
    }

    private void SetZoneValues()
    {
      // A negative value in any zone skips all six, leaving the editors disabled at the designer
      // value 0. The gate is open here, so each assignment goes through the ValueChanged handlers
      // back into _pen and the swatches.
      if ((_pen.PixelMapZone0 >= 0) && (_pen.PixelMapZone1 >= 0) && (_pen.PixelMapZone2 >= 0) && (_pen.PixelMapZone3 >= 0) && (_pen.PixelMapZone4 >= 0) && (_pen.PixelMapZone5 >= 0))
      {
        spinEdit_Zone0.Text = Convert.ToString(_pen.PixelMapZone0);
        spinEdit_Zone1.Text = Convert.ToString(_pen.PixelMapZone1);
        spinEdit_Zone2.Text = Convert.ToString(_pen.PixelMapZone2);
        spinEdit_Zone3.Text = Convert.ToString(_pen.PixelMapZone3);
        spinEdit_Zone4.Text = Convert.ToString(_pen.PixelMapZone4);
        spinEdit_Zone5.Text = Convert.ToString(_pen.PixelMapZone5);

        EnableZoneFields(true);
      }
    }

    private void InitWithPredefinedSettings()
    {
      // The first pass writes -1 with the gate closed, so nothing reaches _pen; the second pass
      // writes the presets with the gate open, so each one is stored in the pen and recolors its
      // swatch.
      _assignValue = false;
      spinEdit_Zone0.Text = Convert.ToString(-1);
      spinEdit_Zone1.Text = Convert.ToString(-1);
      spinEdit_Zone2.Text = Convert.ToString(-1);
      spinEdit_Zone3.Text = Convert.ToString(-1);
      spinEdit_Zone4.Text = Convert.ToString(-1);
      spinEdit_Zone5.Text = Convert.ToString(-1);
      _assignValue = true;
      
      spinEdit_Zone0.Text = Convert.ToString(Core.Common.Leonardo.PixelMapConfig.Zone0);
      spinEdit_Zone1.Text = Convert.ToString(Core.Common.Leonardo.PixelMapConfig.Zone1);
      spinEdit_Zone2.Text = Convert.ToString(Core.Common.Leonardo.PixelMapConfig.Zone2);
      spinEdit_Zone3.Text = Convert.ToString(Core.Common.Leonardo.PixelMapConfig.Zone3);
      spinEdit_Zone4.Text = Convert.ToString(Core.Common.Leonardo.PixelMapConfig.Zone4);
      spinEdit_Zone5.Text = Convert.ToString(Core.Common.Leonardo.PixelMapConfig.Zone5);
    }

    private void SetRangesToUiFields()
    {
      //Because of this method - must disable updating values in fields
      //because minvalue generaet ValueChanged event and assign zero as default 
      _assignValue = false;

      // Each zone gets its own minimum and maximum from ImagePenConfig.
      spinEdit_Zone0.Properties.MinValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone0_min;
      spinEdit_Zone0.Properties.MaxValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone0_max;

      spinEdit_Zone1.Properties.MinValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone1_min;
      spinEdit_Zone1.Properties.MaxValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone1_max;

      spinEdit_Zone2.Properties.MinValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone2_min;
      spinEdit_Zone2.Properties.MaxValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone2_max;

      spinEdit_Zone3.Properties.MinValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone3_min;
      spinEdit_Zone3.Properties.MaxValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone3_max;

      spinEdit_Zone4.Properties.MinValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone4_min;
      spinEdit_Zone4.Properties.MaxValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone4_max;

      spinEdit_Zone5.Properties.MinValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone5_min;
      spinEdit_Zone5.Properties.MaxValue = Core.Common.Leonardo.ImagePenConfig.PixelMapZone5_max;

      _assignValue = true;
    }

    private void spinEdit_Zone0_ValueChanged(object sender, EventArgs e)
    {
      if (_assignValue)
      {
        // Commas are stripped before parsing, so text "1,000" becomes 1000.
        _pen.PixelMapZone0 = Convert.ToInt32(spinEdit_Zone0.Text.Replace(",", ""));
        // Integer math maps the percentage to a gray level: 0 gives 0 (black), 50 gives 127, 100
        // gives 255. Color.FromArgb accepts only 0 to 255 per channel, so the value must stay
        // within 0 to 100.
        Int32 tmpGrayscaleValue = 255 * _pen.PixelMapZone0 / 100;
        panel_Zone0.BackColor = Color.FromArgb(tmpGrayscaleValue, tmpGrayscaleValue, tmpGrayscaleValue);
        panel_Zone0.Refresh();
      }
    }

    private void spinEdit_Zone1_ValueChanged(object sender, EventArgs e)
    {
      // Same steps as the zone 0 handler, for zone 1.
      if (_assignValue)
      {
        _pen.PixelMapZone1 = Convert.ToInt32(spinEdit_Zone1.Text.Replace(",", ""));
        Int32 tmpGrayscaleValue = 255 * _pen.PixelMapZone1 / 100;
        panel_Zone1.BackColor = Color.FromArgb(tmpGrayscaleValue, tmpGrayscaleValue, tmpGrayscaleValue);
        panel_Zone1.Refresh();
      }
    }

    private void spinEdit_Zone2_ValueChanged(object sender, EventArgs e)
    {
      // Same steps as the zone 0 handler, for zone 2.
      if (_assignValue)
      {
        _pen.PixelMapZone2 = Convert.ToInt32(spinEdit_Zone2.Text.Replace(",", ""));
        Int32 tmpGrayscaleValue = 255 * _pen.PixelMapZone2 / 100;
        panel_Zone2.BackColor = Color.FromArgb(tmpGrayscaleValue, tmpGrayscaleValue, tmpGrayscaleValue);
        panel_Zone2.Refresh();
      }
    }

    private void spinEdit_Zone3_ValueChanged(object sender, EventArgs e)
    {
      // Same steps as the zone 0 handler, for zone 3.
      if (_assignValue)
      {
        _pen.PixelMapZone3 = Convert.ToInt32(spinEdit_Zone3.Text.Replace(",", ""));
        Int32 tmpGrayscaleValue = 255 * _pen.PixelMapZone3 / 100;
        panel_Zone3.BackColor = Color.FromArgb(tmpGrayscaleValue, tmpGrayscaleValue, tmpGrayscaleValue);
        panel_Zone3.Refresh();
      }
    }

    private void spinEdit_Zone4_ValueChanged(object sender, EventArgs e)
    {
      // Same steps as the zone 0 handler, for zone 4.
      if (_assignValue)
      {
        _pen.PixelMapZone4 = Convert.ToInt32(spinEdit_Zone4.Text.Replace(",", ""));
        Int32 tmpGrayscaleValue = 255 * _pen.PixelMapZone4 / 100;
        panel_Zone4.BackColor = Color.FromArgb(tmpGrayscaleValue, tmpGrayscaleValue, tmpGrayscaleValue);
        panel_Zone4.Refresh();
      }
    }

    private void spinEdit_Zone5_ValueChanged(object sender, EventArgs e)
    {
      // Same steps as the zone 0 handler, for zone 5.
      if (_assignValue)
      {
        _pen.PixelMapZone5 = Convert.ToInt32(spinEdit_Zone5.Text.Replace(",", ""));
        Int32 tmpGrayscaleValue = 255 * _pen.PixelMapZone5 / 100;
        panel_Zone5.BackColor = Color.FromArgb(tmpGrayscaleValue, tmpGrayscaleValue, tmpGrayscaleValue);
        panel_Zone5.Refresh();
      }
    }

    private void simpleButton_Add_Click(object sender, EventArgs e)
    {
      // Presets are loaded before the editors are enabled; the handlers still store them in the
      // pen because only _assignValue gates them.
      InitWithPredefinedSettings();
      EnableZoneFields(true);
    }

    private void simpleButton_Remove_Click(object sender, EventArgs e)
    {
      // The editors are zeroed with the gate closed, and the pen then gets ImagePenConfig defaults
      // directly, so afterwards the editors show 0 while the pen holds the defaults, and the
      // swatches keep their last colors.
      ClearZoneFields();
      EnableZoneFields(false);
      SetDefaultValues();
    }

    private void ClearZoneFields()
    {
      _assignValue = false;
      spinEdit_Zone0.Text = Convert.ToString(defaultZoneUiValue);
      spinEdit_Zone1.Text = Convert.ToString(defaultZoneUiValue);
      spinEdit_Zone2.Text = Convert.ToString(defaultZoneUiValue);
      spinEdit_Zone3.Text = Convert.ToString(defaultZoneUiValue);
      spinEdit_Zone4.Text = Convert.ToString(defaultZoneUiValue);
      spinEdit_Zone5.Text = Convert.ToString(defaultZoneUiValue);
      _assignValue = true;
    }

    /// <summary>
    /// Only the six editors change state; both buttons stay enabled.
    /// </summary>
    private void EnableZoneFields(bool enable)
    {
      spinEdit_Zone0.Enabled = enable;
      spinEdit_Zone1.Enabled = enable;
      spinEdit_Zone2.Enabled = enable;
      spinEdit_Zone3.Enabled = enable;
      spinEdit_Zone4.Enabled = enable;
      spinEdit_Zone5.Enabled = enable;
    }

    /// <summary>
    /// Writes straight to the pen, bypassing the editors and swatches.
    /// </summary>
    private void SetDefaultValues()
    {
      _pen.PixelMapZone0 = Core.Common.Leonardo.ImagePenConfig.PixelMapZone0;
      _pen.PixelMapZone1 = Core.Common.Leonardo.ImagePenConfig.PixelMapZone1;
      _pen.PixelMapZone2 = Core.Common.Leonardo.ImagePenConfig.PixelMapZone2;
      _pen.PixelMapZone3 = Core.Common.Leonardo.ImagePenConfig.PixelMapZone3;
      _pen.PixelMapZone4 = Core.Common.Leonardo.ImagePenConfig.PixelMapZone4;
      _pen.PixelMapZone5 = Core.Common.Leonardo.ImagePenConfig.PixelMapZone5;
    }

    protected override void Dispose(bool disposing)
    {
      // The bar manager and popup container were created with this container, so disposing it
      // disposes them.
      if (disposing && (components != null))
        components.Dispose();
      
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: the editors start disabled at value 0 with an integer mask "d", the
    /// swatches start as WindowText, and the labels 0 to 100 sit beside the zone editors.
    /// ValueChanged handlers are attached here, before the constructor sets ranges or values.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.barManager_PixelMap = new DevExpress.XtraBars.BarManager(this.components);
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.popupContainer_PixelMap = new DevExpress.XtraBars.PopupControlContainer(this.components);
      this.panel_Zone0 = new System.Windows.Forms.Panel();
      this.panel_Zone5 = new System.Windows.Forms.Panel();
      this.panel_Zone4 = new System.Windows.Forms.Panel();
      this.panel_Zone3 = new System.Windows.Forms.Panel();
      this.panel_Zone2 = new System.Windows.Forms.Panel();
      this.panel_Zone1 = new System.Windows.Forms.Panel();
      this.simpleButton_Remove = new DevExpress.XtraEditors.SimpleButton();
      this.simpleButton_Add = new DevExpress.XtraEditors.SimpleButton();
      this.spinEdit_Zone5 = new DevExpress.XtraEditors.SpinEdit();
      this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
      this.spinEdit_Zone1 = new DevExpress.XtraEditors.SpinEdit();
      this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
      this.spinEdit_Zone2 = new DevExpress.XtraEditors.SpinEdit();
      this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
      this.spinEdit_Zone4 = new DevExpress.XtraEditors.SpinEdit();
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.spinEdit_Zone3 = new DevExpress.XtraEditors.SpinEdit();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.spinEdit_Zone0 = new DevExpress.XtraEditors.SpinEdit();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      ((System.ComponentModel.ISupportInitialize)(this.barManager_PixelMap)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupContainer_PixelMap)).BeginInit();
      this.popupContainer_PixelMap.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone5.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone4.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone3.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone0.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // barManager_PixelMap
      // 
      this.barManager_PixelMap.DockControls.Add(this.barDockControlTop);
      this.barManager_PixelMap.DockControls.Add(this.barDockControlBottom);
      this.barManager_PixelMap.DockControls.Add(this.barDockControlLeft);
      this.barManager_PixelMap.DockControls.Add(this.barDockControlRight);
      this.barManager_PixelMap.Form = this;
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
      this.barDockControlTop.Manager = this.barManager_PixelMap;
      this.barDockControlTop.Margin = new System.Windows.Forms.Padding(2);
      this.barDockControlTop.Size = new System.Drawing.Size(181, 0);
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.barDockControlBottom.Location = new System.Drawing.Point(0, 261);
      this.barDockControlBottom.Manager = this.barManager_PixelMap;
      this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(2);
      this.barDockControlBottom.Size = new System.Drawing.Size(181, 0);
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
      this.barDockControlLeft.Manager = this.barManager_PixelMap;
      this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(2);
      this.barDockControlLeft.Size = new System.Drawing.Size(0, 261);
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
      this.barDockControlRight.Location = new System.Drawing.Point(181, 0);
      this.barDockControlRight.Manager = this.barManager_PixelMap;
      this.barDockControlRight.Margin = new System.Windows.Forms.Padding(2);
      this.barDockControlRight.Size = new System.Drawing.Size(0, 261);
      // 
      // popupContainer_PixelMap
      //
      this.popupContainer_PixelMap.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.popupContainer_PixelMap.Controls.Add(this.panel_Zone0);
      this.popupContainer_PixelMap.Controls.Add(this.panel_Zone5);
      this.popupContainer_PixelMap.Controls.Add(this.panel_Zone4);
      this.popupContainer_PixelMap.Controls.Add(this.panel_Zone3);
      this.popupContainer_PixelMap.Controls.Add(this.panel_Zone2);
      this.popupContainer_PixelMap.Controls.Add(this.panel_Zone1);
      this.popupContainer_PixelMap.Controls.Add(this.simpleButton_Remove);
      this.popupContainer_PixelMap.Controls.Add(this.simpleButton_Add);
      this.popupContainer_PixelMap.Controls.Add(this.spinEdit_Zone5);
      this.popupContainer_PixelMap.Controls.Add(this.labelControl7);
      this.popupContainer_PixelMap.Controls.Add(this.labelControl6);
      this.popupContainer_PixelMap.Controls.Add(this.spinEdit_Zone1);
      this.popupContainer_PixelMap.Controls.Add(this.labelControl5);
      this.popupContainer_PixelMap.Controls.Add(this.spinEdit_Zone2);
      this.popupContainer_PixelMap.Controls.Add(this.labelControl4);
      this.popupContainer_PixelMap.Controls.Add(this.spinEdit_Zone4);
      this.popupContainer_PixelMap.Controls.Add(this.labelControl3);
      this.popupContainer_PixelMap.Controls.Add(this.spinEdit_Zone3);
      this.popupContainer_PixelMap.Controls.Add(this.labelControl2);
      this.popupContainer_PixelMap.Controls.Add(this.spinEdit_Zone0);
      this.popupContainer_PixelMap.Controls.Add(this.labelControl1);
      this.popupContainer_PixelMap.Location = new System.Drawing.Point(0, 0);
      this.popupContainer_PixelMap.Manager = this.barManager_PixelMap;
      this.popupContainer_PixelMap.Margin = new System.Windows.Forms.Padding(2);
      this.popupContainer_PixelMap.Name = "popupContainer_PixelMap";
      this.popupContainer_PixelMap.Padding = new System.Windows.Forms.Padding(10);
      this.popupContainer_PixelMap.Size = new System.Drawing.Size(181, 261);
      this.popupContainer_PixelMap.TabIndex = 5;
      this.popupContainer_PixelMap.Visible = false;
      this.panel_Zone0.BackColor = System.Drawing.SystemColors.WindowText;
      this.panel_Zone0.Location = new System.Drawing.Point(145, 71);
      this.panel_Zone0.Name = "panel_Zone0";
      this.panel_Zone0.Size = new System.Drawing.Size(20, 20);
      this.panel_Zone0.TabIndex = 15;
      this.panel_Zone5.BackColor = System.Drawing.SystemColors.WindowText;
      this.panel_Zone5.Location = new System.Drawing.Point(145, 185);
      this.panel_Zone5.Name = "panel_Zone5";
      this.panel_Zone5.Size = new System.Drawing.Size(20, 20);
      this.panel_Zone5.TabIndex = 19;
      // 
      // panel_Zone4
      // 
      this.panel_Zone4.BackColor = System.Drawing.SystemColors.WindowText;
      this.panel_Zone4.Location = new System.Drawing.Point(145, 162);
      this.panel_Zone4.Name = "panel_Zone4";
      this.panel_Zone4.Size = new System.Drawing.Size(20, 20);
      this.panel_Zone4.TabIndex = 18;
      // 
      // panel_Zone3
      // 
      this.panel_Zone3.BackColor = System.Drawing.SystemColors.WindowText;
      this.panel_Zone3.Location = new System.Drawing.Point(145, 139);
      this.panel_Zone3.Name = "panel_Zone3";
      this.panel_Zone3.Size = new System.Drawing.Size(20, 20);
      this.panel_Zone3.TabIndex = 17;
      // 
      // panel_Zone2
      // 
      this.panel_Zone2.BackColor = System.Drawing.SystemColors.WindowText;
      this.panel_Zone2.Location = new System.Drawing.Point(145, 116);
      this.panel_Zone2.Name = "panel_Zone2";
      this.panel_Zone2.Size = new System.Drawing.Size(20, 20);
      this.panel_Zone2.TabIndex = 16;
      // 
      // panel_Zone1
      // 
      this.panel_Zone1.BackColor = System.Drawing.SystemColors.WindowText;
      this.panel_Zone1.Location = new System.Drawing.Point(145, 94);
      this.panel_Zone1.Name = "panel_Zone1";
      this.panel_Zone1.Size = new System.Drawing.Size(20, 20);
      this.panel_Zone1.TabIndex = 16;
      // 
      // simpleButton_Remove
      // 
      this.simpleButton_Remove.Location = new System.Drawing.Point(16, 225);
      this.simpleButton_Remove.Name = "simpleButton_Remove";
      this.simpleButton_Remove.Size = new System.Drawing.Size(149, 23);
      this.simpleButton_Remove.TabIndex = 14;
      this.simpleButton_Remove.Text = "Remove";
      this.simpleButton_Remove.Click += new System.EventHandler(this.simpleButton_Remove_Click);
      // 
      // simpleButton_Add
      // 
      this.simpleButton_Add.Location = new System.Drawing.Point(16, 20);
      this.simpleButton_Add.Name = "simpleButton_Add";
      this.simpleButton_Add.Size = new System.Drawing.Size(149, 23);
      this.simpleButton_Add.TabIndex = 13;
      this.simpleButton_Add.Text = "Add / Reset";
      this.simpleButton_Add.Click += new System.EventHandler(this.simpleButton_Add_Click);
      // 
      // spinEdit_Zone5
      // 
      this.spinEdit_Zone5.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
      this.spinEdit_Zone5.Enabled = false;
      this.spinEdit_Zone5.Location = new System.Drawing.Point(46, 185);
      this.spinEdit_Zone5.Margin = new System.Windows.Forms.Padding(2);
      this.spinEdit_Zone5.MenuManager = this.barManager_PixelMap;
      this.spinEdit_Zone5.Name = "spinEdit_Zone5";
      this.spinEdit_Zone5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit_Zone5.Properties.Mask.EditMask = "d";
      this.spinEdit_Zone5.Size = new System.Drawing.Size(94, 20);
      this.spinEdit_Zone5.TabIndex = 12;
      this.spinEdit_Zone5.ValueChanged += new System.EventHandler(this.spinEdit_Zone5_ValueChanged);
      // 
      // labelControl7
      // 
      this.labelControl7.Location = new System.Drawing.Point(16, 188);
      this.labelControl7.Margin = new System.Windows.Forms.Padding(2);
      this.labelControl7.Name = "labelControl7";
      this.labelControl7.Size = new System.Drawing.Size(18, 13);
      this.labelControl7.TabIndex = 11;
      this.labelControl7.Text = "100";
      // 
      // labelControl6
      // 
      this.labelControl6.Location = new System.Drawing.Point(56, 54);
      this.labelControl6.Margin = new System.Windows.Forms.Padding(2);
      this.labelControl6.Name = "labelControl6";
      this.labelControl6.Size = new System.Drawing.Size(74, 13);
      this.labelControl6.TabIndex = 10;
      this.labelControl6.Text = "% of Grayscale";
      // 
      // spinEdit_Zone1
      // 
      this.spinEdit_Zone1.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
      this.spinEdit_Zone1.Enabled = false;
      this.spinEdit_Zone1.Location = new System.Drawing.Point(46, 94);
      this.spinEdit_Zone1.Margin = new System.Windows.Forms.Padding(2);
      this.spinEdit_Zone1.MenuManager = this.barManager_PixelMap;
      this.spinEdit_Zone1.Name = "spinEdit_Zone1";
      this.spinEdit_Zone1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit_Zone1.Properties.Mask.EditMask = "d";
      this.spinEdit_Zone1.Size = new System.Drawing.Size(94, 20);
      this.spinEdit_Zone1.TabIndex = 9;
      this.spinEdit_Zone1.ValueChanged += new System.EventHandler(this.spinEdit_Zone1_ValueChanged);
      // 
      // labelControl5
      // 
      this.labelControl5.Location = new System.Drawing.Point(22, 97);
      this.labelControl5.Margin = new System.Windows.Forms.Padding(2);
      this.labelControl5.Name = "labelControl5";
      this.labelControl5.Size = new System.Drawing.Size(12, 13);
      this.labelControl5.TabIndex = 8;
      this.labelControl5.Text = "20";
      // 
      // spinEdit_Zone2
      // 
      this.spinEdit_Zone2.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
      this.spinEdit_Zone2.Enabled = false;
      this.spinEdit_Zone2.Location = new System.Drawing.Point(46, 116);
      this.spinEdit_Zone2.Margin = new System.Windows.Forms.Padding(2);
      this.spinEdit_Zone2.MenuManager = this.barManager_PixelMap;
      this.spinEdit_Zone2.Name = "spinEdit_Zone2";
      this.spinEdit_Zone2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit_Zone2.Properties.Mask.EditMask = "d";
      this.spinEdit_Zone2.Size = new System.Drawing.Size(94, 20);
      this.spinEdit_Zone2.TabIndex = 7;
      this.spinEdit_Zone2.ValueChanged += new System.EventHandler(this.spinEdit_Zone2_ValueChanged);
      // 
      // labelControl4
      // 
      this.labelControl4.Location = new System.Drawing.Point(22, 119);
      this.labelControl4.Margin = new System.Windows.Forms.Padding(2);
      this.labelControl4.Name = "labelControl4";
      this.labelControl4.Size = new System.Drawing.Size(12, 13);
      this.labelControl4.TabIndex = 6;
      this.labelControl4.Text = "40";
      // 
      // spinEdit_Zone4
      // 
      this.spinEdit_Zone4.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
      this.spinEdit_Zone4.Enabled = false;
      this.spinEdit_Zone4.Location = new System.Drawing.Point(46, 162);
      this.spinEdit_Zone4.Margin = new System.Windows.Forms.Padding(2);
      this.spinEdit_Zone4.MenuManager = this.barManager_PixelMap;
      this.spinEdit_Zone4.Name = "spinEdit_Zone4";
      this.spinEdit_Zone4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit_Zone4.Properties.Mask.EditMask = "d";
      this.spinEdit_Zone4.Size = new System.Drawing.Size(94, 20);
      this.spinEdit_Zone4.TabIndex = 5;
      this.spinEdit_Zone4.ValueChanged += new System.EventHandler(this.spinEdit_Zone4_ValueChanged);
      // 
      // labelControl3
      // 
      this.labelControl3.Location = new System.Drawing.Point(22, 165);
      this.labelControl3.Margin = new System.Windows.Forms.Padding(2);
      this.labelControl3.Name = "labelControl3";
      this.labelControl3.Size = new System.Drawing.Size(12, 13);
      this.labelControl3.TabIndex = 4;
      this.labelControl3.Text = "80";
      // 
      // spinEdit_Zone3
      // 
      this.spinEdit_Zone3.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
      this.spinEdit_Zone3.Enabled = false;
      this.spinEdit_Zone3.Location = new System.Drawing.Point(46, 139);
      this.spinEdit_Zone3.Margin = new System.Windows.Forms.Padding(2);
      this.spinEdit_Zone3.MenuManager = this.barManager_PixelMap;
      this.spinEdit_Zone3.Name = "spinEdit_Zone3";
      this.spinEdit_Zone3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit_Zone3.Properties.Mask.EditMask = "d";
      this.spinEdit_Zone3.Size = new System.Drawing.Size(94, 20);
      this.spinEdit_Zone3.TabIndex = 3;
      this.spinEdit_Zone3.ValueChanged += new System.EventHandler(this.spinEdit_Zone3_ValueChanged);
      // 
      // labelControl2
      // 
      this.labelControl2.Location = new System.Drawing.Point(22, 142);
      this.labelControl2.Margin = new System.Windows.Forms.Padding(2);
      this.labelControl2.Name = "labelControl2";
      this.labelControl2.Size = new System.Drawing.Size(12, 13);
      this.labelControl2.TabIndex = 2;
      this.labelControl2.Text = "60";
      // 
      // spinEdit_Zone0
      // 
      this.spinEdit_Zone0.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
      this.spinEdit_Zone0.Enabled = false;
      this.spinEdit_Zone0.Location = new System.Drawing.Point(46, 71);
      this.spinEdit_Zone0.Margin = new System.Windows.Forms.Padding(2);
      this.spinEdit_Zone0.MenuManager = this.barManager_PixelMap;
      this.spinEdit_Zone0.Name = "spinEdit_Zone0";
      this.spinEdit_Zone0.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit_Zone0.Properties.Mask.EditMask = "d";
      this.spinEdit_Zone0.Size = new System.Drawing.Size(94, 20);
      this.spinEdit_Zone0.TabIndex = 1;
      this.spinEdit_Zone0.ValueChanged += new System.EventHandler(this.spinEdit_Zone0_ValueChanged);
      // 
      // labelControl1
      // 
      this.labelControl1.Location = new System.Drawing.Point(28, 74);
      this.labelControl1.Margin = new System.Windows.Forms.Padding(2);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(6, 13);
      this.labelControl1.TabIndex = 0;
      this.labelControl1.Text = "0";
      // 
      // PixelMap
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.popupContainer_PixelMap);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Margin = new System.Windows.Forms.Padding(2);
      this.Name = "PixelMap";
      this.Size = new System.Drawing.Size(181, 261);
      ((System.ComponentModel.ISupportInitialize)(this.barManager_PixelMap)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupContainer_PixelMap)).EndInit();
      this.popupContainer_PixelMap.ResumeLayout(false);
      this.popupContainer_PixelMap.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone5.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone4.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone3.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_Zone0.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
