namespace ELBETO.AsureID.CardDesign.Control
{
  partial class FieldChooserControl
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldChooserControl));
      this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.removeFieldButton = new DevExpress.XtraEditors.SimpleButton();
      this.addFieldButton = new DevExpress.XtraEditors.SimpleButton();
      this.activeFieldsListBox = new DevExpress.XtraEditors.ListBoxControl();
      this.availableFieldsListBox = new DevExpress.XtraEditors.ListBoxControl();
      this.createDataFieldHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
      this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
      this.createTextLabelHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
      this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
      this.createPhotoHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
      this.groupControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.activeFieldsListBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.availableFieldsListBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.createDataFieldHyperLink.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
      this.groupControl2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.createTextLabelHyperLink.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.createPhotoHyperLink.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // groupControl1
      // 
      this.groupControl1.Controls.Add(this.labelControl2);
      this.groupControl1.Controls.Add(this.labelControl1);
      this.groupControl1.Controls.Add(this.removeFieldButton);
      this.groupControl1.Controls.Add(this.addFieldButton);
      this.groupControl1.Controls.Add(this.activeFieldsListBox);
      this.groupControl1.Controls.Add(this.availableFieldsListBox);
      resources.ApplyResources(this.groupControl1, "groupControl1");
      this.groupControl1.Name = "groupControl1";
      // 
      // labelControl2
      // 
      resources.ApplyResources(this.labelControl2, "labelControl2");
      this.labelControl2.Name = "labelControl2";
      // 
      // labelControl1
      // 
      resources.ApplyResources(this.labelControl1, "labelControl1");
      this.labelControl1.Name = "labelControl1";
      // 
      // removeFieldButton
      // 
      resources.ApplyResources(this.removeFieldButton, "removeFieldButton");
      this.removeFieldButton.Appearance.Font = new System.Drawing.Font("Arial", 7.25F);
      this.removeFieldButton.Appearance.Options.UseFont = true;
      this.removeFieldButton.Name = "removeFieldButton";
      this.removeFieldButton.Click += new System.EventHandler(this.removeFieldButton_Click);
      // 
      // addFieldButton
      // 
      resources.ApplyResources(this.addFieldButton, "addFieldButton");
      this.addFieldButton.Appearance.Font = new System.Drawing.Font("Arial", 7.25F);
      this.addFieldButton.Appearance.Options.UseFont = true;
      this.addFieldButton.Name = "addFieldButton";
      this.addFieldButton.Click += new System.EventHandler(this.addFieldButton_Click);
      // 
      // activeFieldsListBox
      // 
      resources.ApplyResources(this.activeFieldsListBox, "activeFieldsListBox");
      this.activeFieldsListBox.Name = "activeFieldsListBox";
      this.activeFieldsListBox.DoubleClick += new System.EventHandler(this.activeFieldsListBox_DoubleClick);
      // 
      // availableFieldsListBox
      // 
      resources.ApplyResources(this.availableFieldsListBox, "availableFieldsListBox");
      this.availableFieldsListBox.Name = "availableFieldsListBox";
      this.availableFieldsListBox.DoubleClick += new System.EventHandler(this.availableFieldsListBox_DoubleClick);
      // 
      // createDataFieldHyperLink
      // 
      resources.ApplyResources(this.createDataFieldHyperLink, "createDataFieldHyperLink");
      this.createDataFieldHyperLink.Name = "createDataFieldHyperLink";
      this.createDataFieldHyperLink.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.createDataFieldHyperLink.Properties.Appearance.Options.UseBackColor = true;
      this.createDataFieldHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.createDataFieldHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.createDataFieldHyperLink_OpenLink);
      // 
      // groupControl2
      // 
      this.groupControl2.Controls.Add(this.createPhotoHyperLink);
      this.groupControl2.Controls.Add(this.createTextLabelHyperLink);
      this.groupControl2.Controls.Add(this.createDataFieldHyperLink);
      resources.ApplyResources(this.groupControl2, "groupControl2");
      this.groupControl2.Name = "groupControl2";
      // 
      // createTextLabelHyperLink
      // 
      resources.ApplyResources(this.createTextLabelHyperLink, "createTextLabelHyperLink");
      this.createTextLabelHyperLink.Name = "createTextLabelHyperLink";
      this.createTextLabelHyperLink.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.createTextLabelHyperLink.Properties.Appearance.Options.UseBackColor = true;
      this.createTextLabelHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.createTextLabelHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.createTextLabelHyperLink_OpenLink);
      // 
      // panelControl1
      // 
      this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      resources.ApplyResources(this.panelControl1, "panelControl1");
      this.panelControl1.Name = "panelControl1";
      // 
      // createPhotoHyperLink
      // 
      resources.ApplyResources(this.createPhotoHyperLink, "createPhotoHyperLink");
      this.createPhotoHyperLink.Name = "createPhotoHyperLink";
      this.createPhotoHyperLink.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.createPhotoHyperLink.Properties.Appearance.Options.UseBackColor = true;
      this.createPhotoHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.createPhotoHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.createPhotoHyperLink_OpenLink);
      // 
      // FieldChooserControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupControl1);
      this.Controls.Add(this.panelControl1);
      this.Controls.Add(this.groupControl2);
      this.Name = "FieldChooserControl";
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
      this.groupControl1.ResumeLayout(false);
      this.groupControl1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.activeFieldsListBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.availableFieldsListBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.createDataFieldHyperLink.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
      this.groupControl2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.createTextLabelHyperLink.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.createPhotoHyperLink.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private DevExpress.XtraEditors.GroupControl groupControl1;
    private DevExpress.XtraEditors.SimpleButton removeFieldButton;
    private DevExpress.XtraEditors.SimpleButton addFieldButton;
    private DevExpress.XtraEditors.ListBoxControl activeFieldsListBox;
    private DevExpress.XtraEditors.ListBoxControl availableFieldsListBox;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.HyperLinkEdit createDataFieldHyperLink;
    private DevExpress.XtraEditors.GroupControl groupControl2;
    private DevExpress.XtraEditors.HyperLinkEdit createTextLabelHyperLink;
    private DevExpress.XtraEditors.PanelControl panelControl1;
    private DevExpress.XtraEditors.HyperLinkEdit createPhotoHyperLink;
  }
}
