using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.AsureID.Common.Controls
{
  partial class TaskDialog
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
    private DevExpress.XtraEditors.LabelControl taskDescriptionLabel;
    private System.Windows.Forms.Timer tmrProgress;
    private DevExpress.XtraEditors.SimpleButton btnCancel;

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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskDialog));
      this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
      this.taskDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
      this.tmrProgress = new System.Windows.Forms.Timer(this.components);
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // progressBarControl1
      //
      resources.ApplyResources(this.progressBarControl1, "progressBarControl1");
      this.progressBarControl1.Name = "progressBarControl1";
      this.progressBarControl1.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
      this.progressBarControl1.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
      this.progressBarControl1.Properties.StartColor = System.Drawing.SystemColors.HighlightText;
      this.progressBarControl1.Properties.Step = 1;
      // 
      // taskDescriptionLabel
      // 
      resources.ApplyResources(this.taskDescriptionLabel, "taskDescriptionLabel");
      this.taskDescriptionLabel.Name = "taskDescriptionLabel";
      // 
      // tmrProgress
      // 
      this.tmrProgress.Interval = 25;
      this.tmrProgress.Tick += new System.EventHandler(this.tmrProgress_Tick);
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // TaskDialog
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ControlBox = false;
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.taskDescriptionLabel);
      this.Controls.Add(this.progressBarControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "TaskDialog";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Load += new System.EventHandler(this.TaskDialog_Load);
      ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
