using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Common.Controls;
using System.Drawing;

namespace ELBETO.AsureID.CardDesign.Control
{
    partial class LoadTemplateControl
    {
        private System.ComponentModel.IContainer components		= null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadTemplateControl));
            this.groupControl1                      = new DevExpress.XtraEditors.GroupControl();
            this.loadingLabelPanel                  = new DevExpress.XtraEditors.PanelControl();
            this.loadingLabel                       = new DevExpress.XtraEditors.LabelControl();
            this.templateControlList                = new ScrollableControlList();
            this.loadTimer                          = new System.Windows.Forms.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingLabelPanel)).BeginInit();
            this.loadingLabelPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.loadingLabelPanel);
            this.groupControl1.Controls.Add(this.templateControlList);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name                     = "groupControl1";
            // 
            // loadingLabelPanel
            // 
            this.loadingLabelPanel.Controls.Add(this.loadingLabel);
            resources.ApplyResources(this.loadingLabelPanel, "loadingLabelPanel");
            this.loadingLabelPanel.Name                 = "loadingLabelPanel";
            // 
            // loadingLabel
            // 
            resources.ApplyResources(this.loadingLabel, "loadingLabel");
            this.loadingLabel.Name                      = "loadingLabel";
            // 
            // templateControlList
            // 
            resources.ApplyResources(this.templateControlList, "templateControlList");
            this.templateControlList.Name = "templateControlList";
            // 
            // loadTimer
            // 
            this.loadTimer.Enabled                      = true;
            this.loadTimer.Interval                     = 500;
            this.loadTimer.Tick                        += new System.EventHandler(this.loadTimer_Tick);
            // 
            // LoadTemplateControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode                          = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name                                   = "LoadTemplateControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.loadingLabelPanel)).EndInit();
            this.loadingLabelPanel.ResumeLayout(false);
            this.loadingLabelPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private ScrollableControlList templateControlList;
        private DevExpress.XtraEditors.PanelControl loadingLabelPanel;
        private LabelControl loadingLabel;
        private System.Windows.Forms.Timer loadTimer;
    }
}
