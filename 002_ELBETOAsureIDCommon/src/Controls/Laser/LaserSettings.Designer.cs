namespace ELBETO.AsureID.Common.Controls.Laser
{
    partial class LaserSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DevExpress.XtraBars.PopupControlContainer popupContainer_intensity;
        private System.Windows.Forms.Label label_firstPulseDesc;
        private System.Windows.Forms.Label label_pulseLengthDesc;
        private DevExpress.XtraEditors.SpinEdit spinEdit_pulseLength;
        private DevExpress.XtraEditors.LabelControl label_firstPulse;
        private DevExpress.XtraEditors.LabelControl label_pulseLength;
        private DevExpress.XtraEditors.SpinEdit spinEdit_firstPulse;
        private DevExpress.XtraBars.BarManager barManager_laserSettings;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.Label label_jumpSpeedDesc;
        private DevExpress.XtraEditors.SpinEdit spinEdit_jumpSpeed;
        private DevExpress.XtraEditors.LabelControl label_jumpSpeed;
        private System.Windows.Forms.Label label_loopCountDesc;
        private DevExpress.XtraEditors.SpinEdit spinEdit_loopCount;
        private DevExpress.XtraEditors.LabelControl label_loopCount;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaserSettings));
            this.popupContainer_intensity = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.label_jumpSpeedDesc = new System.Windows.Forms.Label();
            this.spinEdit_jumpSpeed = new DevExpress.XtraEditors.SpinEdit();
            this.label_jumpSpeed = new DevExpress.XtraEditors.LabelControl();
            this.label_firstPulseDesc = new System.Windows.Forms.Label();
            this.label_pulseLengthDesc = new System.Windows.Forms.Label();
            this.spinEdit_pulseLength = new DevExpress.XtraEditors.SpinEdit();
            this.label_firstPulse = new DevExpress.XtraEditors.LabelControl();
            this.label_pulseLength = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit_firstPulse = new DevExpress.XtraEditors.SpinEdit();
            this.barManager_laserSettings = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.label_loopCountDesc = new System.Windows.Forms.Label();
            this.spinEdit_loopCount = new DevExpress.XtraEditors.SpinEdit();
            this.label_loopCount = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainer_intensity)).BeginInit();
            this.popupContainer_intensity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_jumpSpeed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_pulseLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_firstPulse.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager_laserSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_loopCount.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // popupContainer_intensity
            // 
            this.popupContainer_intensity.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupContainer_intensity.Controls.Add(this.label_loopCountDesc);
            this.popupContainer_intensity.Controls.Add(this.spinEdit_loopCount);
            this.popupContainer_intensity.Controls.Add(this.label_loopCount);
            this.popupContainer_intensity.Controls.Add(this.label_jumpSpeedDesc);
            this.popupContainer_intensity.Controls.Add(this.spinEdit_jumpSpeed);
            this.popupContainer_intensity.Controls.Add(this.label_jumpSpeed);
            this.popupContainer_intensity.Controls.Add(this.label_firstPulseDesc);
            this.popupContainer_intensity.Controls.Add(this.label_pulseLengthDesc);
            this.popupContainer_intensity.Controls.Add(this.spinEdit_pulseLength);
            this.popupContainer_intensity.Controls.Add(this.label_firstPulse);
            this.popupContainer_intensity.Controls.Add(this.label_pulseLength);
            this.popupContainer_intensity.Controls.Add(this.spinEdit_firstPulse);
            resources.ApplyResources(this.popupContainer_intensity, "popupContainer_intensity");
            this.popupContainer_intensity.Manager = this.barManager_laserSettings;
            this.popupContainer_intensity.Name = "popupContainer_intensity";
            // 
            // label_jumpSpeedDesc
            // 
            resources.ApplyResources(this.label_jumpSpeedDesc, "label_jumpSpeedDesc");
            this.label_jumpSpeedDesc.Name = "label_jumpSpeedDesc";
            // 
            // spinEdit_jumpSpeed
            // 
            resources.ApplyResources(this.spinEdit_jumpSpeed, "spinEdit_jumpSpeed");
            this.spinEdit_jumpSpeed.Name = "spinEdit_jumpSpeed";
            this.spinEdit_jumpSpeed.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit_jumpSpeed.Properties.Buttons"))))});
            this.spinEdit_jumpSpeed.Properties.IsFloatValue = false;
            this.spinEdit_jumpSpeed.Properties.Mask.EditMask = resources.GetString("spinEdit_jumpSpeed.Properties.Mask.EditMask");
            this.spinEdit_jumpSpeed.ValueChanged += new System.EventHandler(this.SpinEdit_jumpSpeed_ValueChanged);
            // 
            // label_jumpSpeed
            // 
            resources.ApplyResources(this.label_jumpSpeed, "label_jumpSpeed");
            this.label_jumpSpeed.Name = "label_jumpSpeed";
            // 
            // label_firstPulseDesc
            // 
            resources.ApplyResources(this.label_firstPulseDesc, "label_firstPulseDesc");
            this.label_firstPulseDesc.Name = "label_firstPulseDesc";
            // 
            // label_pulseLengthDesc
            // 
            resources.ApplyResources(this.label_pulseLengthDesc, "label_pulseLengthDesc");
            this.label_pulseLengthDesc.Name = "label_pulseLengthDesc";
            // 
            // spinEdit_pulseLength
            // 
            resources.ApplyResources(this.spinEdit_pulseLength, "spinEdit_pulseLength");
            this.spinEdit_pulseLength.Name = "spinEdit_pulseLength";
            this.spinEdit_pulseLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit_pulseLength.Properties.Buttons"))))});
            this.spinEdit_pulseLength.Properties.IsFloatValue = false;
            this.spinEdit_pulseLength.Properties.Mask.EditMask = resources.GetString("spinEdit_pulseLength.Properties.Mask.EditMask");
            this.spinEdit_pulseLength.EditValueChanged += new System.EventHandler(this.SpinEdit_pulseLength_ValueChanged);
            // 
            // label_firstPulse
            // 
            resources.ApplyResources(this.label_firstPulse, "label_firstPulse");
            this.label_firstPulse.Name = "label_firstPulse";
            // 
            // label_pulseLength
            // 
            resources.ApplyResources(this.label_pulseLength, "label_pulseLength");
            this.label_pulseLength.Name = "label_pulseLength";
            // 
            // spinEdit_firstPulse
            // 
            resources.ApplyResources(this.spinEdit_firstPulse, "spinEdit_firstPulse");
            this.spinEdit_firstPulse.Name = "spinEdit_firstPulse";
            this.spinEdit_firstPulse.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit_firstPulse.Properties.Buttons"))))});
            this.spinEdit_firstPulse.Properties.IsFloatValue = false;
            this.spinEdit_firstPulse.Properties.Mask.EditMask = resources.GetString("spinEdit_firstPulse.Properties.Mask.EditMask");
            this.spinEdit_firstPulse.EditValueChanged += new System.EventHandler(this.SpinEdit_firstPulse_ValueChanged);
            // 
            // barManager_laserSettings
            // 
            this.barManager_laserSettings.DockControls.Add(this.barDockControlTop);
            this.barManager_laserSettings.DockControls.Add(this.barDockControlBottom);
            this.barManager_laserSettings.DockControls.Add(this.barDockControlLeft);
            this.barManager_laserSettings.DockControls.Add(this.barDockControlRight);
            this.barManager_laserSettings.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager_laserSettings;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager_laserSettings;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager_laserSettings;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager_laserSettings;
            // 
            // label_loopCountDesc
            // 
            resources.ApplyResources(this.label_loopCountDesc, "label_loopCountDesc");
            this.label_loopCountDesc.Name = "label_loopCountDesc";
            // 
            // spinEdit_loopCount
            // 
            resources.ApplyResources(this.spinEdit_loopCount, "spinEdit_loopCount");
            this.spinEdit_loopCount.Name = "spinEdit_loopCount";
            this.spinEdit_loopCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit_loopCount.Properties.Buttons"))))});
            this.spinEdit_loopCount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit_loopCount.Properties.IsFloatValue = false;
            this.spinEdit_loopCount.Properties.Mask.EditMask = resources.GetString("spinEdit_loopCount.Properties.Mask.EditMask");
            this.spinEdit_loopCount.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinEdit_loopCount.Properties.Mask.UseMaskAsDisplayFormat")));
            this.spinEdit_loopCount.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.spinEdit_loopCount.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinEdit_loopCount.ValueChanged += new System.EventHandler(this.spinEdit_loopCount_ValueChanged);
            // 
            // label_loopCount
            // 
            resources.ApplyResources(this.label_loopCount, "label_loopCount");
            this.label_loopCount.Name = "label_loopCount";
            // 
            // LaserSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupContainer_intensity);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "LaserSettings";
            ((System.ComponentModel.ISupportInitialize)(this.popupContainer_intensity)).EndInit();
            this.popupContainer_intensity.ResumeLayout(false);
            this.popupContainer_intensity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_jumpSpeed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_pulseLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_firstPulse.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager_laserSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_loopCount.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
