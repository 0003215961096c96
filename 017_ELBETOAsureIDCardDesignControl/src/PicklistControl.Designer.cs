namespace ELBETO.AsureID.CardDesign.Control
{
    partial class PicklistControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PicklistControl));
            this.picklistItemsListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.addItemHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.removeItemHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.removeAllItemsHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.picklistItemsListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addItemHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeItemHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeAllItemsHyperLink.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // picklistItemsListBox
            // 
            resources.ApplyResources(this.picklistItemsListBox, "picklistItemsListBox");
            this.picklistItemsListBox.Name = "picklistItemsListBox";
            // 
            // addItemHyperLink
            // 
            resources.ApplyResources(this.addItemHyperLink, "addItemHyperLink");
            this.addItemHyperLink.Name = "addItemHyperLink";
            this.addItemHyperLink.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.addItemHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.addItemHyperLink.Properties.Appearance.Options.UseTextOptions = true;
            this.addItemHyperLink.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.addItemHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.addItemHyperLink.Properties.Mask.EditMask = resources.GetString("addItemHyperLink.Properties.Mask.EditMask");
            this.addItemHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.addItemHyperLink_OpenLink);
            // 
            // removeItemHyperLink
            // 
            resources.ApplyResources(this.removeItemHyperLink, "removeItemHyperLink");
            this.removeItemHyperLink.Name = "removeItemHyperLink";
            this.removeItemHyperLink.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.removeItemHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.removeItemHyperLink.Properties.Appearance.Options.UseTextOptions = true;
            this.removeItemHyperLink.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.removeItemHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.removeItemHyperLink.Properties.Mask.EditMask = resources.GetString("removeItemHyperLink.Properties.Mask.EditMask");
            this.removeItemHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.removeItemHyperLink_OpenLink);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // removeAllItemsHyperLink
            // 
            resources.ApplyResources(this.removeAllItemsHyperLink, "removeAllItemsHyperLink");
            this.removeAllItemsHyperLink.Name = "removeAllItemsHyperLink";
            this.removeAllItemsHyperLink.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.removeAllItemsHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.removeAllItemsHyperLink.Properties.Appearance.Options.UseTextOptions = true;
            this.removeAllItemsHyperLink.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.removeAllItemsHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.removeAllItemsHyperLink.Properties.Mask.EditMask = resources.GetString("removeAllItemsHyperLink.Properties.Mask.EditMask");
            this.removeAllItemsHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.removeAllItemsHyperLink_OpenLink);
            // 
            // PicklistControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.removeAllItemsHyperLink);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.removeItemHyperLink);
            this.Controls.Add(this.addItemHyperLink);
            this.Controls.Add(this.picklistItemsListBox);
            this.Name = "PicklistControl";
            ((System.ComponentModel.ISupportInitialize)(this.picklistItemsListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addItemHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeItemHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeAllItemsHyperLink.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.ListBoxControl picklistItemsListBox;
        private DevExpress.XtraEditors.HyperLinkEdit addItemHyperLink;
        private DevExpress.XtraEditors.HyperLinkEdit removeItemHyperLink;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.HyperLinkEdit removeAllItemsHyperLink;

    }
}
