namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    partial class ExcelFileConnection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExcelFileConnection));
            this.txtTextFileDBPath = new DevExpress.XtraEditors.TextEdit();
            this.lblPath = new DevExpress.XtraEditors.LabelControl();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.CheckEditHeaderRow = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTextFileDBPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckEditHeaderRow.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtTextFileDBPath
            // 
            resources.ApplyResources(this.txtTextFileDBPath, "txtTextFileDBPath");
            this.txtTextFileDBPath.Name = "txtTextFileDBPath";
            this.txtTextFileDBPath.Properties.AccessibleDescription = resources.GetString("txtTextFileDBPath.Properties.AccessibleDescription");
            this.txtTextFileDBPath.Properties.AccessibleName = resources.GetString("txtTextFileDBPath.Properties.AccessibleName");
            this.txtTextFileDBPath.Properties.AutoHeight = ((bool)(resources.GetObject("txtTextFileDBPath.Properties.AutoHeight")));
            this.txtTextFileDBPath.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtTextFileDBPath.Properties.Mask.AutoComplete")));
            this.txtTextFileDBPath.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtTextFileDBPath.Properties.Mask.BeepOnError")));
            this.txtTextFileDBPath.Properties.Mask.EditMask = resources.GetString("txtTextFileDBPath.Properties.Mask.EditMask");
            this.txtTextFileDBPath.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtTextFileDBPath.Properties.Mask.IgnoreMaskBlank")));
            this.txtTextFileDBPath.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtTextFileDBPath.Properties.Mask.MaskType")));
            this.txtTextFileDBPath.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtTextFileDBPath.Properties.Mask.PlaceHolder")));
            this.txtTextFileDBPath.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtTextFileDBPath.Properties.Mask.SaveLiteral")));
            this.txtTextFileDBPath.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtTextFileDBPath.Properties.Mask.ShowPlaceHolders")));
            this.txtTextFileDBPath.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtTextFileDBPath.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtTextFileDBPath.Properties.NullValuePrompt = resources.GetString("txtTextFileDBPath.Properties.NullValuePrompt");
            this.txtTextFileDBPath.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtTextFileDBPath.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("lblPath.Appearance.DisabledImage")));
            this.lblPath.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblPath.Appearance.GradientMode")));
            this.lblPath.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("lblPath.Appearance.HoverImage")));
            this.lblPath.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("lblPath.Appearance.Image")));
            this.lblPath.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("lblPath.Appearance.PressedImage")));
            this.lblPath.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPath.Name = "lblPath";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // CheckEditHeaderRow
            // 
            resources.ApplyResources(this.CheckEditHeaderRow, "CheckEditHeaderRow");
            this.CheckEditHeaderRow.Name = "CheckEditHeaderRow";
            this.CheckEditHeaderRow.Properties.AccessibleDescription = resources.GetString("CheckEditHeaderRow.Properties.AccessibleDescription");
            this.CheckEditHeaderRow.Properties.AccessibleName = resources.GetString("CheckEditHeaderRow.Properties.AccessibleName");
            this.CheckEditHeaderRow.Properties.AutoHeight = ((bool)(resources.GetObject("CheckEditHeaderRow.Properties.AutoHeight")));
            this.CheckEditHeaderRow.Properties.Caption = resources.GetString("CheckEditHeaderRow.Properties.Caption");
            this.CheckEditHeaderRow.Properties.DisplayValueChecked = resources.GetString("CheckEditHeaderRow.Properties.DisplayValueChecked");
            this.CheckEditHeaderRow.Properties.DisplayValueGrayed = resources.GetString("CheckEditHeaderRow.Properties.DisplayValueGrayed");
            this.CheckEditHeaderRow.Properties.DisplayValueUnchecked = resources.GetString("CheckEditHeaderRow.Properties.DisplayValueUnchecked");
            // 
            // ExcelFileConnection
            // 
            resources.ApplyResources(this, "$this");
            this.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("ExcelFileConnection.Appearance.GradientMode")));
            this.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("ExcelFileConnection.Appearance.Image")));
            this.Appearance.Options.UseTextOptions = true;
            this.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CheckEditHeaderRow);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.txtTextFileDBPath);
            this.Name = "ExcelFileConnection";
            ((System.ComponentModel.ISupportInitialize)(this.txtTextFileDBPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckEditHeaderRow.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.TextEdit txtTextFileDBPath;
        private DevExpress.XtraEditors.LabelControl lblPath;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private DevExpress.XtraEditors.CheckEdit CheckEditHeaderRow;
    }
}
