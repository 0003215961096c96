using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.ActivIdentity;
namespace ELBETO.AsureID.Common.Controls
{
	partial class SaveTemplateDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected DevExpress.XtraEditors.SimpleButton cancelButton;
		protected DevExpress.XtraEditors.SimpleButton okButton;
		protected DevExpress.XtraEditors.ImageListBoxControl templateItemListBox;
		private DevExpress.XtraEditors.TextEdit templateNameTextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveTemplateDialog));
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.templateItemListBox = new DevExpress.XtraEditors.ImageListBoxControl();
            this.templateNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.templateItemListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateNameTextEdit.Properties)).BeginInit();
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
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // templateItemListBox
            // 
            resources.ApplyResources(this.templateItemListBox, "templateItemListBox");
            this.templateItemListBox.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("templateItemListBox.Appearance.BackColor")));
            this.templateItemListBox.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("templateItemListBox.Appearance.GradientMode")));
            this.templateItemListBox.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("templateItemListBox.Appearance.Image")));
            this.templateItemListBox.Appearance.Options.UseBackColor = true;
            this.templateItemListBox.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Skinned;
            this.templateItemListBox.HotTrackItems = true;
            this.templateItemListBox.HotTrackSelectMode = DevExpress.XtraEditors.HotTrackSelectMode.SelectItemOnHotTrackEx;
            this.templateItemListBox.Name = "templateItemListBox";
            this.templateItemListBox.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.templateItemListBox.SelectedIndexChanged += new System.EventHandler(this.templateItemListBox_SelectedIndexChanged);
            this.templateItemListBox.DoubleClick += new System.EventHandler(this.templateItemListBox_DoubleClick);
            this.templateItemListBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.templateItemListBox_KeyPress);
            // 
            // templateNameTextEdit
            // 
            resources.ApplyResources(this.templateNameTextEdit, "templateNameTextEdit");
            this.templateNameTextEdit.Name = "templateNameTextEdit";
            this.templateNameTextEdit.Properties.AccessibleDescription = resources.GetString("templateNameTextEdit.Properties.AccessibleDescription");
            this.templateNameTextEdit.Properties.AccessibleName = resources.GetString("templateNameTextEdit.Properties.AccessibleName");
            this.templateNameTextEdit.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("templateNameTextEdit.Properties.Appearance.BackColor")));
            this.templateNameTextEdit.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("templateNameTextEdit.Properties.Appearance.GradientMode")));
            this.templateNameTextEdit.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("templateNameTextEdit.Properties.Appearance.Image")));
            this.templateNameTextEdit.Properties.Appearance.Options.UseBackColor = true;
            this.templateNameTextEdit.Properties.AutoHeight = ((bool)(resources.GetObject("templateNameTextEdit.Properties.AutoHeight")));
            this.templateNameTextEdit.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("templateNameTextEdit.Properties.Mask.AutoComplete")));
            this.templateNameTextEdit.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("templateNameTextEdit.Properties.Mask.BeepOnError")));
            this.templateNameTextEdit.Properties.Mask.EditMask = resources.GetString("templateNameTextEdit.Properties.Mask.EditMask");
            this.templateNameTextEdit.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("templateNameTextEdit.Properties.Mask.IgnoreMaskBlank")));
            this.templateNameTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("templateNameTextEdit.Properties.Mask.MaskType")));
            this.templateNameTextEdit.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("templateNameTextEdit.Properties.Mask.PlaceHolder")));
            this.templateNameTextEdit.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("templateNameTextEdit.Properties.Mask.SaveLiteral")));
            this.templateNameTextEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("templateNameTextEdit.Properties.Mask.ShowPlaceHolders")));
            this.templateNameTextEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("templateNameTextEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.templateNameTextEdit.Properties.NullValuePrompt = resources.GetString("templateNameTextEdit.Properties.NullValuePrompt");
            this.templateNameTextEdit.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("templateNameTextEdit.Properties.NullValuePromptShowForEmptyValue")));
            this.templateNameTextEdit.EditValueChanged += new System.EventHandler(this.templateNameTextEdit_EditValueChanged);
            this.templateNameTextEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.templateNameTextEdit_KeyPress);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // SaveTemplateDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = cancelButton;
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.templateNameTextEdit);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.templateItemListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveTemplateDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.templateItemListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateNameTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
