using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System;

using DevExpress.XtraEditors;

using ELBETO.AsureID.Template;
using ELBETO.AsureID.Common.Controls;


namespace ELBETO.AsureID.CardDesign.Control
{
    partial class NewTemplateControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewTemplateControl));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.templateOperationButtonList = new ELBETO.AsureID.Common.Controls.ScrollableControlList(this.components);
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cardPropertiesGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.magneticLabel = new DevExpress.XtraEditors.LabelControl();
            this.magneticStaticLabel = new DevExpress.XtraEditors.LabelControl();
            this.technologiesLabel = new DevExpress.XtraEditors.LabelControl();
            this.technologiesStaticLabel = new DevExpress.XtraEditors.LabelControl();
            this.doubleSidedLabel = new DevExpress.XtraEditors.LabelControl();
            this.orientationLabel = new DevExpress.XtraEditors.LabelControl();
            this.cardSizeLabel = new DevExpress.XtraEditors.LabelControl();
            this.doubleSidedStaticLabel = new DevExpress.XtraEditors.LabelControl();
            this.orientationStaticLabel = new DevExpress.XtraEditors.LabelControl();
            this.cardSizeStaticLabel = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.createNewTemplateControl1 = new ELBETO.AsureID.CardDesign.Control.CreateNewTemplateControl();
            this.recentTemplatesControl = new ELBETO.AsureID.CardDesign.Control.LoadTemplateControl();
            this.loadTemplateGalleryControl = new ELBETO.AsureID.CardDesign.Control.LoadTemplateControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cardPropertiesGroupControl)).BeginInit();
            this.cardPropertiesGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.templateOperationButtonList);
            this.groupControl1.Name = "groupControl1";
            // 
            // templateOperationButtonList
            // 
            resources.ApplyResources(this.templateOperationButtonList, "templateOperationButtonList");
            this.templateOperationButtonList.Name = "templateOperationButtonList";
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
            // cardPropertiesGroupControl
            // 
            resources.ApplyResources(this.cardPropertiesGroupControl, "cardPropertiesGroupControl");
            this.cardPropertiesGroupControl.Controls.Add(this.magneticLabel);
            this.cardPropertiesGroupControl.Controls.Add(this.magneticStaticLabel);
            this.cardPropertiesGroupControl.Controls.Add(this.technologiesLabel);
            this.cardPropertiesGroupControl.Controls.Add(this.technologiesStaticLabel);
            this.cardPropertiesGroupControl.Controls.Add(this.doubleSidedLabel);
            this.cardPropertiesGroupControl.Controls.Add(this.orientationLabel);
            this.cardPropertiesGroupControl.Controls.Add(this.cardSizeLabel);
            this.cardPropertiesGroupControl.Controls.Add(this.doubleSidedStaticLabel);
            this.cardPropertiesGroupControl.Controls.Add(this.orientationStaticLabel);
            this.cardPropertiesGroupControl.Controls.Add(this.cardSizeStaticLabel);
            this.cardPropertiesGroupControl.Name = "cardPropertiesGroupControl";
            // 
            // magneticLabel
            // 
            this.magneticLabel.AutoEllipsis = true;
            resources.ApplyResources(this.magneticLabel, "magneticLabel");
            this.magneticLabel.Name = "magneticLabel";
            // 
            // magneticStaticLabel
            // 
            resources.ApplyResources(this.magneticStaticLabel, "magneticStaticLabel");
            this.magneticStaticLabel.Name = "magneticStaticLabel";
            // 
            // technologiesLabel
            // 
            this.technologiesLabel.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisWord;
            this.technologiesLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.technologiesLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.technologiesLabel.AutoEllipsis = true;
            resources.ApplyResources(this.technologiesLabel, "technologiesLabel");
            this.technologiesLabel.Name = "technologiesLabel";
            // 
            // technologiesStaticLabel
            // 
            resources.ApplyResources(this.technologiesStaticLabel, "technologiesStaticLabel");
            this.technologiesStaticLabel.Name = "technologiesStaticLabel";
            // 
            // doubleSidedLabel
            // 
            this.doubleSidedLabel.AutoEllipsis = true;
            resources.ApplyResources(this.doubleSidedLabel, "doubleSidedLabel");
            this.doubleSidedLabel.Name = "doubleSidedLabel";
            // 
            // orientationLabel
            // 
            this.orientationLabel.AutoEllipsis = true;
            resources.ApplyResources(this.orientationLabel, "orientationLabel");
            this.orientationLabel.Name = "orientationLabel";
            // 
            // cardSizeLabel
            // 
            this.cardSizeLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.cardSizeLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cardSizeLabel.AutoEllipsis = true;
            resources.ApplyResources(this.cardSizeLabel, "cardSizeLabel");
            this.cardSizeLabel.Name = "cardSizeLabel";
            // 
            // doubleSidedStaticLabel
            // 
            resources.ApplyResources(this.doubleSidedStaticLabel, "doubleSidedStaticLabel");
            this.doubleSidedStaticLabel.Name = "doubleSidedStaticLabel";
            // 
            // orientationStaticLabel
            // 
            resources.ApplyResources(this.orientationStaticLabel, "orientationStaticLabel");
            this.orientationStaticLabel.Name = "orientationStaticLabel";
            // 
            // cardSizeStaticLabel
            // 
            resources.ApplyResources(this.cardSizeStaticLabel, "cardSizeStaticLabel");
            this.cardSizeStaticLabel.Name = "cardSizeStaticLabel";
            // 
            // groupControl2
            // 
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // createNewTemplateControl1
            // 
            resources.ApplyResources(this.createNewTemplateControl1, "createNewTemplateControl1");
            this.createNewTemplateControl1.Name = "createNewTemplateControl1";
            this.createNewTemplateControl1.ItemDoubleClicked += new System.EventHandler(this.createNewTemplateControl1_ItemDoubleClicked);
            this.createNewTemplateControl1.CheckedStateChanged += new System.EventHandler(this.createNewTemplateControl1_CheckedStateChanged);
            // 
            // recentTemplatesControl
            // 
            resources.ApplyResources(this.recentTemplatesControl, "recentTemplatesControl");
            this.recentTemplatesControl.Name = "recentTemplatesControl";
            this.recentTemplatesControl.TemplateFolderPath = "";
            this.recentTemplatesControl.ItemDoubleClicked += new System.EventHandler(this.recentTemplatesControl_ItemDoubleClicked);
            this.recentTemplatesControl.CheckedStateChanged += new System.EventHandler(this.recentTemplatesControl_CheckedStateChanged);
            // 
            // loadTemplateGalleryControl
            // 
            resources.ApplyResources(this.loadTemplateGalleryControl, "loadTemplateGalleryControl");
            this.loadTemplateGalleryControl.Name = "loadTemplateGalleryControl";
            this.loadTemplateGalleryControl.TemplateFolderPath = "";
            this.loadTemplateGalleryControl.ItemDoubleClicked += new System.EventHandler(this.loadTemplateGalleryControl_ItemDoubleClicked);
            this.loadTemplateGalleryControl.CheckedStateChanged += new System.EventHandler(this.loadTemplateGalleryControl_CheckedStateChanged);
            // 
            // NewTemplateControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cardPropertiesGroupControl);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.createNewTemplateControl1);
            this.Controls.Add(this.recentTemplatesControl);
            this.Controls.Add(this.loadTemplateGalleryControl);
            this.Name = "NewTemplateControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cardPropertiesGroupControl)).EndInit();
            this.cardPropertiesGroupControl.ResumeLayout(false);
            this.cardPropertiesGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Continers & Controls
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.GroupControl cardPropertiesGroupControl;
        private DevExpress.XtraEditors.LabelControl magneticLabel;
        private DevExpress.XtraEditors.LabelControl magneticStaticLabel;
        private DevExpress.XtraEditors.LabelControl technologiesLabel;
        private DevExpress.XtraEditors.LabelControl technologiesStaticLabel;
        private DevExpress.XtraEditors.LabelControl doubleSidedLabel;
        private DevExpress.XtraEditors.LabelControl orientationLabel;
        private DevExpress.XtraEditors.LabelControl cardSizeLabel;
        private DevExpress.XtraEditors.LabelControl doubleSidedStaticLabel;
        private DevExpress.XtraEditors.LabelControl orientationStaticLabel;
        private DevExpress.XtraEditors.LabelControl cardSizeStaticLabel;
        private CreateNewTemplateControl createNewTemplateControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private LoadTemplateControl recentTemplatesControl;
        private LoadTemplateControl loadTemplateGalleryControl;
        private ELBETO.AsureID.Common.Controls.ScrollableControlList templateOperationButtonList;
        #endregion
    }//class
}//ns
