namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    partial class TextFileConnection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextFileConnection));
            this.lblDelimiter = new DevExpress.XtraEditors.LabelControl();
            this.txtTextDelimiter = new DevExpress.XtraEditors.TextEdit();
            this.lblPath = new DevExpress.XtraEditors.LabelControl();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.txtTextFileDBPath = new DevExpress.XtraEditors.TextEdit();
            this.CheckEditHeaderRow = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTextDelimiter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTextFileDBPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckEditHeaderRow.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDelimiter
            // 
            resources.ApplyResources(this.lblDelimiter, "lblDelimiter");
            this.lblDelimiter.Name = "lblDelimiter";
            // 
            // txtTextDelimiter
            // 
            resources.ApplyResources(this.txtTextDelimiter, "txtTextDelimiter");
            this.txtTextDelimiter.Name = "txtTextDelimiter";
            this.txtTextDelimiter.Properties.AccessibleDescription = resources.GetString("txtTextDelimiter.Properties.AccessibleDescription");
            this.txtTextDelimiter.Properties.AccessibleName = resources.GetString("txtTextDelimiter.Properties.AccessibleName");
            this.txtTextDelimiter.Properties.AutoHeight = ((bool)(resources.GetObject("txtTextDelimiter.Properties.AutoHeight")));
            this.txtTextDelimiter.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtTextDelimiter.Properties.Mask.AutoComplete")));
            this.txtTextDelimiter.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtTextDelimiter.Properties.Mask.BeepOnError")));
            this.txtTextDelimiter.Properties.Mask.EditMask = resources.GetString("txtTextDelimiter.Properties.Mask.EditMask");
            this.txtTextDelimiter.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtTextDelimiter.Properties.Mask.IgnoreMaskBlank")));
            this.txtTextDelimiter.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtTextDelimiter.Properties.Mask.MaskType")));
            this.txtTextDelimiter.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtTextDelimiter.Properties.Mask.PlaceHolder")));
            this.txtTextDelimiter.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtTextDelimiter.Properties.Mask.SaveLiteral")));
            this.txtTextDelimiter.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtTextDelimiter.Properties.Mask.ShowPlaceHolders")));
            this.txtTextDelimiter.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtTextDelimiter.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtTextDelimiter.Properties.MaxLength = 1;
            this.txtTextDelimiter.Properties.NullValuePrompt = resources.GetString("txtTextDelimiter.Properties.NullValuePrompt");
            this.txtTextDelimiter.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtTextDelimiter.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.Name = "lblPath";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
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
            // TextFileConnection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CheckEditHeaderRow);
            this.Controls.Add(this.lblDelimiter);
            this.Controls.Add(this.txtTextDelimiter);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtTextFileDBPath);
            this.Name = "TextFileConnection";
            ((System.ComponentModel.ISupportInitialize)(this.txtTextDelimiter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTextFileDBPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckEditHeaderRow.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblDelimiter;
        private DevExpress.XtraEditors.TextEdit txtTextDelimiter;
        private DevExpress.XtraEditors.LabelControl lblPath;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private DevExpress.XtraEditors.TextEdit txtTextFileDBPath;
        private DevExpress.XtraEditors.CheckEdit CheckEditHeaderRow;
    }
}
