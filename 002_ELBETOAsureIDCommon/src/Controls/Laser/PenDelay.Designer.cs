namespace ELBETO.AsureID.Common.Controls.Laser
{
    partial class PenDelay
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PenDelay));
            this.barManager_penDelay = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.label_polyDelayDesc = new System.Windows.Forms.Label();
            this.label_markDelayDesc = new System.Windows.Forms.Label();
            this.label_jumpDelayDesc = new System.Windows.Forms.Label();
            this.label_jumpDelay = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit_jumpDelay = new DevExpress.XtraEditors.SpinEdit();
            this.spinEdit_markDelay = new DevExpress.XtraEditors.SpinEdit();
            this.label_markDelay = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit_polyDelay = new DevExpress.XtraEditors.SpinEdit();
            this.label_polyDelay = new DevExpress.XtraEditors.LabelControl();
            this.popupContainer_markingDelays = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.label_laserOffDelayDesc = new System.Windows.Forms.Label();
            this.label_laserOnDelayDesc = new System.Windows.Forms.Label();
            this.spinEdit_laserOnDelay = new DevExpress.XtraEditors.SpinEdit();
            this.label_laserOnDelay = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit_laserOffDelay = new DevExpress.XtraEditors.SpinEdit();
            this.label_laserOffDelay = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager_penDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_jumpDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_markDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_polyDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainer_markingDelays)).BeginInit();
            this.popupContainer_markingDelays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserOnDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserOffDelay.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager_penDelay
            // 
            this.barManager_penDelay.DockControls.Add(this.barDockControlTop);
            this.barManager_penDelay.DockControls.Add(this.barDockControlBottom);
            this.barManager_penDelay.DockControls.Add(this.barDockControlLeft);
            this.barManager_penDelay.DockControls.Add(this.barDockControlRight);
            this.barManager_penDelay.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager_penDelay;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager_penDelay;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager_penDelay;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager_penDelay;
            // 
            // label_polyDelayDesc
            // 
            resources.ApplyResources(this.label_polyDelayDesc, "label_polyDelayDesc");
            this.label_polyDelayDesc.Name = "label_polyDelayDesc";
            // 
            // label_markDelayDesc
            // 
            resources.ApplyResources(this.label_markDelayDesc, "label_markDelayDesc");
            this.label_markDelayDesc.Name = "label_markDelayDesc";
            // 
            // label_jumpDelayDesc
            // 
            resources.ApplyResources(this.label_jumpDelayDesc, "label_jumpDelayDesc");
            this.label_jumpDelayDesc.Name = "label_jumpDelayDesc";
            // 
            // label_jumpDelay
            // 
            resources.ApplyResources(this.label_jumpDelay, "label_jumpDelay");
            this.label_jumpDelay.Name = "label_jumpDelay";
            // 
            // spinEdit_jumpDelay
            // 
            resources.ApplyResources(this.spinEdit_jumpDelay, "spinEdit_jumpDelay");
            this.spinEdit_jumpDelay.Name = "spinEdit_jumpDelay";
            this.spinEdit_jumpDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit_jumpDelay.Properties.Buttons"))))});
            this.spinEdit_jumpDelay.Properties.IsFloatValue = false;
            this.spinEdit_jumpDelay.Properties.Mask.EditMask = resources.GetString("spinEdit_jumpDelay.Properties.Mask.EditMask");
            this.spinEdit_jumpDelay.EditValueChanged += new System.EventHandler(this.SpinEdit_jumpDelay_ValueChanged);
            this.spinEdit_jumpDelay.Leave += new System.EventHandler(this.spinEdit_jumpDelay_Leave);
            // 
            // spinEdit_markDelay
            // 
            resources.ApplyResources(this.spinEdit_markDelay, "spinEdit_markDelay");
            this.spinEdit_markDelay.Name = "spinEdit_markDelay";
            this.spinEdit_markDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit_markDelay.Properties.Buttons"))))});
            this.spinEdit_markDelay.Properties.IsFloatValue = false;
            this.spinEdit_markDelay.Properties.Mask.EditMask = resources.GetString("spinEdit_markDelay.Properties.Mask.EditMask");
            this.spinEdit_markDelay.EditValueChanged += new System.EventHandler(this.SpinEdit_markDelay_ValueChanged);
            // 
            // label_markDelay
            // 
            resources.ApplyResources(this.label_markDelay, "label_markDelay");
            this.label_markDelay.Name = "label_markDelay";
            // 
            // spinEdit_polyDelay
            // 
            resources.ApplyResources(this.spinEdit_polyDelay, "spinEdit_polyDelay");
            this.spinEdit_polyDelay.Name = "spinEdit_polyDelay";
            this.spinEdit_polyDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit_polyDelay.Properties.Buttons"))))});
            this.spinEdit_polyDelay.Properties.IsFloatValue = false;
            this.spinEdit_polyDelay.Properties.Mask.EditMask = resources.GetString("spinEdit_polyDelay.Properties.Mask.EditMask");
            this.spinEdit_polyDelay.EditValueChanged += new System.EventHandler(this.SpinEdit_polyDelay_ValueChanged);
            // 
            // label_polyDelay
            // 
            resources.ApplyResources(this.label_polyDelay, "label_polyDelay");
            this.label_polyDelay.Name = "label_polyDelay";
            // 
            // popupContainer_markingDelays
            // 
            this.popupContainer_markingDelays.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupContainer_markingDelays.Controls.Add(this.label_laserOffDelayDesc);
            this.popupContainer_markingDelays.Controls.Add(this.label_laserOnDelayDesc);
            this.popupContainer_markingDelays.Controls.Add(this.spinEdit_laserOnDelay);
            this.popupContainer_markingDelays.Controls.Add(this.label_laserOnDelay);
            this.popupContainer_markingDelays.Controls.Add(this.spinEdit_laserOffDelay);
            this.popupContainer_markingDelays.Controls.Add(this.label_laserOffDelay);
            this.popupContainer_markingDelays.Controls.Add(this.label_polyDelayDesc);
            this.popupContainer_markingDelays.Controls.Add(this.label_polyDelay);
            this.popupContainer_markingDelays.Controls.Add(this.spinEdit_polyDelay);
            this.popupContainer_markingDelays.Controls.Add(this.label_markDelayDesc);
            this.popupContainer_markingDelays.Controls.Add(this.label_jumpDelayDesc);
            this.popupContainer_markingDelays.Controls.Add(this.label_markDelay);
            this.popupContainer_markingDelays.Controls.Add(this.label_jumpDelay);
            this.popupContainer_markingDelays.Controls.Add(this.spinEdit_jumpDelay);
            this.popupContainer_markingDelays.Controls.Add(this.spinEdit_markDelay);
            resources.ApplyResources(this.popupContainer_markingDelays, "popupContainer_markingDelays");
            this.popupContainer_markingDelays.Manager = this.barManager_penDelay;
            this.popupContainer_markingDelays.Name = "popupContainer_markingDelays";
            // 
            // label_laserOffDelayDesc
            // 
            resources.ApplyResources(this.label_laserOffDelayDesc, "label_laserOffDelayDesc");
            this.label_laserOffDelayDesc.Name = "label_laserOffDelayDesc";
            // 
            // label_laserOnDelayDesc
            // 
            resources.ApplyResources(this.label_laserOnDelayDesc, "label_laserOnDelayDesc");
            this.label_laserOnDelayDesc.Name = "label_laserOnDelayDesc";
            // 
            // spinEdit_laserOnDelay
            // 
            resources.ApplyResources(this.spinEdit_laserOnDelay, "spinEdit_laserOnDelay");
            this.spinEdit_laserOnDelay.Name = "spinEdit_laserOnDelay";
            this.spinEdit_laserOnDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit_laserOnDelay.Properties.Buttons"))))});
            this.spinEdit_laserOnDelay.Properties.IsFloatValue = false;
            this.spinEdit_laserOnDelay.Properties.Mask.EditMask = resources.GetString("spinEdit_laserOnDelay.Properties.Mask.EditMask");
            this.spinEdit_laserOnDelay.ValueChanged += new System.EventHandler(this.SpinEdit_laserOnDelay_ValueChanged);
            // 
            // label_laserOnDelay
            // 
            resources.ApplyResources(this.label_laserOnDelay, "label_laserOnDelay");
            this.label_laserOnDelay.Name = "label_laserOnDelay";
            // 
            // spinEdit_laserOffDelay
            // 
            resources.ApplyResources(this.spinEdit_laserOffDelay, "spinEdit_laserOffDelay");
            this.spinEdit_laserOffDelay.Name = "spinEdit_laserOffDelay";
            this.spinEdit_laserOffDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit_laserOffDelay.Properties.Buttons"))))});
            this.spinEdit_laserOffDelay.Properties.IsFloatValue = false;
            this.spinEdit_laserOffDelay.Properties.Mask.EditMask = resources.GetString("spinEdit_laserOffDelay.Properties.Mask.EditMask");
            this.spinEdit_laserOffDelay.ValueChanged += new System.EventHandler(this.SpinEdit_laserOffDelay_ValueChanged);
            // 
            // label_laserOffDelay
            // 
            resources.ApplyResources(this.label_laserOffDelay, "label_laserOffDelay");
            this.label_laserOffDelay.Name = "label_laserOffDelay";
            // 
            // PenDelay
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupContainer_markingDelays);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PenDelay";
            ((System.ComponentModel.ISupportInitialize)(this.barManager_penDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_jumpDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_markDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_polyDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainer_markingDelays)).EndInit();
            this.popupContainer_markingDelays.ResumeLayout(false);
            this.popupContainer_markingDelays.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserOnDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserOffDelay.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager_penDelay;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.Label label_polyDelayDesc;
        private System.Windows.Forms.Label label_markDelayDesc;
        private System.Windows.Forms.Label label_jumpDelayDesc;
        private DevExpress.XtraEditors.LabelControl label_jumpDelay;
        private DevExpress.XtraEditors.SpinEdit spinEdit_jumpDelay;
        private DevExpress.XtraEditors.SpinEdit spinEdit_markDelay;
        private DevExpress.XtraEditors.LabelControl label_markDelay;
        private DevExpress.XtraEditors.SpinEdit spinEdit_polyDelay;
        private DevExpress.XtraEditors.LabelControl label_polyDelay;
        public DevExpress.XtraBars.PopupControlContainer popupContainer_markingDelays;
        private System.Windows.Forms.Label label_laserOffDelayDesc;
        private System.Windows.Forms.Label label_laserOnDelayDesc;
        private DevExpress.XtraEditors.SpinEdit spinEdit_laserOnDelay;
        private DevExpress.XtraEditors.LabelControl label_laserOnDelay;
        private DevExpress.XtraEditors.SpinEdit spinEdit_laserOffDelay;
        private DevExpress.XtraEditors.LabelControl label_laserOffDelay;
    }
}
