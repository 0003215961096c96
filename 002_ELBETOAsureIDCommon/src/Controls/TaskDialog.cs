/*
 * Busy indicator dialog. Once the form loads, a 25 ms timer steps a progress bar through its range
 * over and over. An optional Cancel button closes the dialog with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.AsureID.Common.Controls
{
  public partial class TaskDialog : XtraForm
  {
    int i = 0;

    public string TaskDescription
    {
      get { return taskDescriptionLabel.Text; }
      set { taskDescriptionLabel.Text = value; }
    }

    public TaskDialog()
    {
      InitializeComponent();
    }

    public TaskDialog(bool ShowCancelButton)
    {
      InitializeComponent();
      btnCancel.Visible = ShowCancelButton;
    }

    private void tmrProgress_Tick(object sender, EventArgs e)
    {
      // The counter returns to Minimum once it reaches Maximum, so the bar cycles for as long as
      // the dialog stays open.
      if (i >= progressBarControl1.Properties.Maximum)
        i = progressBarControl1.Properties.Minimum;
      progressBarControl1.Text = Convert.ToString(i++);
    }

    private void TaskDialog_Load(object sender, EventArgs e)
    {
      tmrProgress.Start();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      Close();
    }
  }
}
