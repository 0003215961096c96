using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Asks whether the focused or the selected records are deleted and shows the progress of the
    /// delete.
    /// </summary>
    public class DeleteRecordForm : DevExpress.XtraEditors.XtraForm
    {
        private LabelControl messageLabel;
        private RadioGroup radioGroup1;
        private ProgressBarControl progressBarControl1;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        /// <summary>
        /// Does the delete work and raises the progress and completion events this form listens to.
        /// </summary>
        private IEntryControlRecordDeleter m_entryControl;

        /// <summary>
        /// Initializes the delete record form
        /// </summary>
        /// <param name="entryControl">Data entry control used to get reference to delete function</param>
        /// <param name="focusedRow">0 based value containing currently focused row</param>
        /// <param name="numSelected">The number of objects currently selected</param>
        public DeleteRecordForm(IEntryControlRecordDeleter entryControl, int focusedRow, int numSelected)
        {
            InitializeComponent();

            m_entryControl = entryControl;
            // Unsubscribed again in DeleteRecordsComplete.
            m_entryControl.RecordDeleteProgressNotification += new EventHandler<ProgressNotificationEventArgs>(DeleteRecordProgressNotification);
            m_entryControl.NotifyRecordDeleteComplete += new EventHandler(DeleteRecordsComplete);

            radioGroup1.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(OperableRecords.Current, Properties.Resources.strDeleteQuestion, focusedRow >= 0),
                new RadioGroupItem(OperableRecords.Selected, String.Format(Properties.Resources.strSelected_0_Records, numSelected), numSelected > 0) });
            radioGroup1.SelectedIndex = focusedRow < 0 ? 1 : 0;
        }

        /// <summary>
        /// Gets whether the focused record (rather than the selected ones) is deleted
        /// </summary>
        public bool DeleteFocused
        {
            get { return radioGroup1.SelectedIndex == 0; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The form can't be closed while deleting runs. It closes itself on completion.
            radioGroup1.Visible = false;
            progressBarControl1.Visible = true;
            messageLabel.Text = Properties.Resources.strDeletingRecords;
            btnOK.Enabled = false;
            btnCancel.Enabled = false;
            this.ControlBox = false;

            if (DeleteFocused)
                m_entryControl.DeleteFocusedRecord();
            else
                m_entryControl.DeleteSelectedRecords();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
        }

        private void DeleteRecordProgressNotification(object sender, ProgressNotificationEventArgs e)
        {
            progressBarControl1.EditValue = e.PercentComplete * 100.0;
        }

        private void DeleteRecordsComplete(object sender, EventArgs e)
        {
            m_entryControl.RecordDeleteProgressNotification -= DeleteRecordProgressNotification;
            m_entryControl.NotifyRecordDeleteComplete -= DeleteRecordsComplete;

            DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.messageLabel = new LabelControl();
            this.radioGroup1 = new RadioGroup();
            this.progressBarControl1 = new ProgressBarControl();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.messageLabel.Location = new Point(12, 12);
            this.messageLabel.Text = Properties.Resources.strDeleteQuestion + "?";
            this.radioGroup1.Location = new Point(12, 34);
            this.radioGroup1.Size = new Size(260, 52);
            this.progressBarControl1.Location = new Point(12, 44);
            this.progressBarControl1.Size = new Size(260, 18);
            this.progressBarControl1.Visible = false;
            this.btnOK.Location = new Point(116, 96);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(197, 96);
            this.btnCancel.Text = Properties.Resources.strCancel;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(284, 130);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.messageLabel, this.radioGroup1, this.progressBarControl1, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.strDeleteRecords.TrimEnd('.');
            this.ResumeLayout(false);
        }
    }
}
