namespace ELBETO.AsureID.CardDesign.Control
{
    partial class ShapePropertiesControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShapePropertiesControl));
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.lineStyleComboBox = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.lineWidthSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.colorGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.fillColorDropdown = new ELBETO.AsureID.CardDesign.Control.ColorDropdownControl();
            this.strokeColorDropdown = new ELBETO.AsureID.CardDesign.Control.ColorDropdownControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.lineGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.lineStyleImageCollection = new System.Windows.Forms.ImageList(this.components);
            this.roundedCornersGroup = new DevExpress.XtraEditors.GroupControl();
            this.roundedCornerSizeControl1 = new ELBETO.AsureID.CardDesign.Control.RoundedCornerSizeControl();
            this.dbFieldOptionsControl1 = new ELBETO.AsureID.CardDesign.Control.DBFieldOptionsControl();
            this.ObjectPositionControl = new ELBETO.AsureID.CardDesign.Control.ObjectPositionControl();
            ((System.ComponentModel.ISupportInitialize)(this.lineStyleComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineWidthSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorGroupControl)).BeginInit();
            this.colorGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lineGroupControl)).BeginInit();
            this.lineGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.roundedCornersGroup)).BeginInit();
            this.roundedCornersGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // lineStyleComboBox
            // 
            resources.ApplyResources(this.lineStyleComboBox, "lineStyleComboBox");
            this.lineStyleComboBox.Name = "lineStyleComboBox";
            this.lineStyleComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lineStyleComboBox.Properties.Buttons"))))});
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl6.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl5.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // lineWidthSpinEdit
            // 
            resources.ApplyResources(this.lineWidthSpinEdit, "lineWidthSpinEdit");
            this.lineWidthSpinEdit.Name = "lineWidthSpinEdit";
            this.lineWidthSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.lineWidthSpinEdit.Properties.IsFloatValue = false;
            this.lineWidthSpinEdit.Properties.Mask.EditMask = resources.GetString("lineWidthSpinEdit.Properties.Mask.EditMask");
            this.lineWidthSpinEdit.Properties.MaxLength = 2;
            this.lineWidthSpinEdit.Properties.MaxValue = new decimal(new int[] {
            39,
            0,
            0,
            0});
            this.lineWidthSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // colorGroupControl
            // 
            this.colorGroupControl.Controls.Add(this.fillColorDropdown);
            this.colorGroupControl.Controls.Add(this.strokeColorDropdown);
            this.colorGroupControl.Controls.Add(this.labelControl7);
            this.colorGroupControl.Controls.Add(this.labelControl8);
            resources.ApplyResources(this.colorGroupControl, "colorGroupControl");
            this.colorGroupControl.Name = "colorGroupControl";
            // 
            // fillColorDropdown
            // 
            resources.ApplyResources(this.fillColorDropdown, "fillColorDropdown");
            this.fillColorDropdown.Name = "fillColorDropdown";
            this.fillColorDropdown.SelectedColor = System.Drawing.Color.Empty;
            // 
            // strokeColorDropdown
            // 
            resources.ApplyResources(this.strokeColorDropdown, "strokeColorDropdown");
            this.strokeColorDropdown.Name = "strokeColorDropdown";
            this.strokeColorDropdown.SelectedColor = System.Drawing.Color.Empty;
            this.strokeColorDropdown.ColorChanged += new System.EventHandler(strokeColorDropdown_ColorChanged);
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl7.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl8.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // lineGroupControl
            // 
            this.lineGroupControl.Controls.Add(this.lineStyleComboBox);
            this.lineGroupControl.Controls.Add(this.labelControl6);
            this.lineGroupControl.Controls.Add(this.lineWidthSpinEdit);
            this.lineGroupControl.Controls.Add(this.labelControl5);
            resources.ApplyResources(this.lineGroupControl, "lineGroupControl");
            this.lineGroupControl.Name = "lineGroupControl";
            // 
            // lineStyleImageCollection
            // 
            this.lineStyleImageCollection.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.lineStyleImageCollection, "lineStyleImageCollection");
            this.lineStyleImageCollection.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // roundedCornersGroup
            // 
            this.roundedCornersGroup.Controls.Add(this.roundedCornerSizeControl1);
            resources.ApplyResources(this.roundedCornersGroup, "roundedCornersGroup");
            this.roundedCornersGroup.Name = "roundedCornersGroup";
            // 
            // roundedCornerSizeControl1
            // 
            resources.ApplyResources(this.roundedCornerSizeControl1, "roundedCornerSizeControl1");
            this.roundedCornerSizeControl1.Name = "roundedCornerSizeControl1";
            this.roundedCornerSizeControl1.ObjectGraphicsUnit = System.Drawing.GraphicsUnit.Document;
            this.roundedCornerSizeControl1.ObjectSize = new System.Drawing.Size(0, 0);
            this.roundedCornerSizeControl1.ViewGraphicsUnit = System.Drawing.GraphicsUnit.Inch;
            // 
            // dbFieldOptionsControl1
            // 
            this.dbFieldOptionsControl1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("dbFieldOptionsControl1.Appearance.BackColor")));
            this.dbFieldOptionsControl1.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.dbFieldOptionsControl1, "dbFieldOptionsControl1");
            this.dbFieldOptionsControl1.Name = "dbFieldOptionsControl1";
            this.dbFieldOptionsControl1.NonPrintableEntryCheckboxEnabled = false;
            this.dbFieldOptionsControl1.ShowPrintOnFPanelCheckbox = true;
            this.dbFieldOptionsControl1.ShowPrintOnKPanelCheckbox = true;
            this.dbFieldOptionsControl1.ShowLaserEngraveFields = false;
            // 
            // ObjectPositionControl
            // 
            this.ObjectPositionControl.EnablePositionControls = true;
            resources.ApplyResources(this.ObjectPositionControl, "ObjectPositionControl");
            this.ObjectPositionControl.Name = "ObjectPositionControl";
            this.ObjectPositionControl.ObjectGraphicsUnit = System.Drawing.GraphicsUnit.Document;
            this.ObjectPositionControl.ObjectLocation = new System.Drawing.Point(0, 0);
            this.ObjectPositionControl.ObjectPosition = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ObjectPositionControl.ObjectSize = new System.Drawing.Size(0, 0);
            this.ObjectPositionControl.Panel = ELBETO.AsureID.Template.PanelType.Front;
            this.ObjectPositionControl.ViewGraphicsUnit = System.Drawing.GraphicsUnit.Inch;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.roundedCornersGroup);
            this.Controls.Add(this.lineGroupControl);
            this.Controls.Add(this.ObjectPositionControl);
            this.Controls.Add(this.colorGroupControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dbFieldOptionsControl1);
            this.Name = "ShapePropertiesControl";
            this.Load += new System.EventHandler(ShapePropertiesControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lineStyleComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineWidthSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorGroupControl)).EndInit();
            this.colorGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lineGroupControl)).EndInit();
            this.lineGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.roundedCornersGroup)).EndInit();
            this.roundedCornersGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		protected ObjectPositionControl ObjectPositionControl;
		protected DBFieldOptionsControl dbFieldOptionsControl1;
		protected DevExpress.XtraEditors.GroupControl colorGroupControl;
		protected DevExpress.XtraEditors.GroupControl lineGroupControl;
		protected DevExpress.XtraEditors.SimpleButton cancelButton;
		protected DevExpress.XtraEditors.SimpleButton okButton;
        protected ColorDropdownControl fillColorDropdown;
        private System.Windows.Forms.ImageList lineStyleImageCollection;
		protected ColorDropdownControl strokeColorDropdown;
		protected DevExpress.XtraEditors.SpinEdit lineWidthSpinEdit;
		protected DevExpress.XtraEditors.ImageComboBoxEdit lineStyleComboBox;
		protected DevExpress.XtraEditors.LabelControl labelControl6;
		protected DevExpress.XtraEditors.LabelControl labelControl5;
		protected DevExpress.XtraEditors.LabelControl labelControl7;
		protected DevExpress.XtraEditors.LabelControl labelControl8;
        private RoundedCornerSizeControl roundedCornerSizeControl1;
        protected DevExpress.XtraEditors.GroupControl roundedCornersGroup;
	}
}
