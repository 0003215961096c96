using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Asks how many records to add (or adds one at once) and shows the progress of the add.
    /// </summary>
    public class AddRecordsForm : DevExpress.XtraEditors.XtraForm
    {
        private LabelControl messageLabel;
        private SpinEdit numRecordsEdit;
        private ProgressBarControl progressBarControl1;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        /// <summary>
        /// Does the add work and raises the progress and completion events this form listens to.
        /// </summary>
        private IEntryControlRecordAdder m_entryControl;
        private bool m_singleRecord;

        /// <summary>
        /// Initializes the add records form
        /// </summary>
        /// <param name="entryControl">Data entry control whose add function is used</param>
        /// <param name="singleRecord">true adds one record as soon as the form shows</param>
        public AddRecordsForm(IEntryControlRecordAdder entryControl, bool singleRecord = false)
        {
            InitializeComponent();

            m_entryControl = entryControl;
            m_singleRecord = singleRecord;
            // Unsubscribed again in AddRecordsComplete.
            m_entryControl.RecordAddProgressNotification += new EventHandler<ProgressNotificationEventArgs>(AddRecordProgressNotification);
            m_entryControl.NotifyRecordAddComplete += new EventHandler(AddRecordsComplete);
        }

        /// <summary>
        /// Gets the number of records to add
        /// </summary>
        public int NumberOfRecords
        {
            get { return m_singleRecord ? 1 : (int)numRecordsEdit.Value; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (m_singleRecord)
                btnOK_Click(this, EventArgs.Empty);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The form can't be closed while the records are added. It closes itself on completion.
            numRecordsEdit.Visible = false;
            progressBarControl1.Visible = true;
            messageLabel.Text = Properties.Resources.strAddingRecords;
            btnOK.Enabled = false;
            btnCancel.Enabled = false;
            this.ControlBox = false;

            m_entryControl.AddRecords(NumberOfRecords);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
        }

        private void AddRecordProgressNotification(object sender, ProgressNotificationEventArgs e)
        {
            progressBarControl1.EditValue = e.PercentComplete * 100.0;
        }

        private void AddRecordsComplete(object sender, EventArgs e)
        {
            m_entryControl.RecordAddProgressNotification -= AddRecordProgressNotification;
            m_entryControl.NotifyRecordAddComplete -= AddRecordsComplete;

            DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.messageLabel = new LabelControl();
            this.numRecordsEdit = new SpinEdit();
            this.progressBarControl1 = new ProgressBarControl();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.messageLabel.Location = new Point(12, 12);
            this.messageLabel.Text = Properties.Resources.strAddRecords.TrimEnd('.');
            this.numRecordsEdit.Location = new Point(12, 36);
            this.numRecordsEdit.Size = new Size(120, 20);
            this.numRecordsEdit.Properties.MinValue = 1;
            this.numRecordsEdit.Value = 1;
            this.progressBarControl1.Location = new Point(12, 36);
            this.progressBarControl1.Size = new Size(260, 18);
            this.progressBarControl1.Visible = false;
            this.btnOK.Location = new Point(116, 70);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(197, 70);
            this.btnCancel.Text = Properties.Resources.strCancel;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(284, 104);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.messageLabel, this.numRecordsEdit, this.progressBarControl1, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.strAddRecords.TrimEnd('.');
            this.ResumeLayout(false);
        }
    }
}
