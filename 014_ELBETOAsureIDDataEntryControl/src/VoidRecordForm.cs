using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Contains methods and properties needed for the void dialog form
    /// </summary>
    public partial class VoidRecordForm : DevExpress.XtraEditors.XtraForm
    {
        private bool m_voidFocused;
        private bool m_voidSelected;
        /// <summary>
        /// Does the void work and raises the progress and completion events this form listens to.
        /// </summary>
        private IEntryControlRecordVoider m_entryControl;

        /// <summary>
        /// Initializes void record form
        /// </summary>
        /// <param name="entryControl">Data entry control used to get reference to void function</param>
        /// <param name="focusedRow">0 based value containing currently focused row</param>
        /// <param name="numSelected">The number of objects currently selected</param>
        public VoidRecordForm(IEntryControlRecordVoider entryControl, int focusedRow, int numSelected)
        {
            // Initialize UI
            InitializeComponent();

            m_entryControl = entryControl;
            // Unsubscribed again in VoidRecordsComplete.
            m_entryControl.RecordVoidProgressNotification += new EventHandler<ProgressNotificationEventArgs>(VoidRecordProgressNotification);
            m_entryControl.NotifyRecordVoidComplete += new EventHandler(VoidRecordsComplete);

            //set the button options
            radioGroup1.Visible = numSelected > 0;
            // With no focused row (focusedRow < 0), the focused-row option is disabled and the
            // selection option is preselected.
            radioGroup1.Properties.Items[0].Enabled = focusedRow < 0? false : true;
            // The second item's text is a format string; {0} receives the selection count, e.g. 3.
            radioGroup1.Properties.Items[1].Description = String.Format(radioGroup1.Properties.Items[1].Description, numSelected.ToString());
            // The void flags are set only by radioGroup1_SelectedIndexChanged, not here.
            radioGroup1.SelectedIndex = focusedRow < 0 ? 1 : 0;
        }

        /// <summary>
        /// Gets or sets flag indicating if the void operation should completed on the
        /// currently focused row
        /// </summary>
        public bool VoidFocused
        {
            get { return m_voidFocused; }
            set { m_voidFocused = value; }
        }

        /// <summary>
        /// Gets or sets flag indicating if the void operation should be completed on selected rows
        /// </summary>
        public bool VoidSelected
        {
            get { return m_voidSelected; }
            set { m_voidSelected = value; }
        }

        /// <summary>
        /// Event handler for the OK button.
        /// Triggers the void record functions of the data entry control
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Make changes in UI to signify the update
            radioGroup1.Visible = false;
            // The buttons and ControlBox are disabled so the form can't be closed while voiding
            // runs. It closes itself on completion.
            progressBarControl1.Visible = true;
            messageLabel.Text = Properties.Resources.strVoidingRecords;
            btnOK.Enabled = false;
            btnCancel.Enabled = false;
            this.ControlBox = false;

            // Call void record methods
            if (VoidFocused)
                m_entryControl.VoidFocusedRecord();
            else
                m_entryControl.VoidSelectedRecords();
        }

        /// <summary>
        /// Event handler for the cancel button for canceling the action.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The cancel button yields No. Closing through the title bar yields Cancel. Only
            // completion yields Yes.
            DialogResult = DialogResult.No;
        }

        /// <summary>
        /// Event handler for the radio button options.
        /// Sets flag for focus and select void operations
        /// </summary>
        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the focused row and index 1 the selected rows. When VoidFocused is false,
            // btnOK_Click voids the selected records.
            VoidFocused = (radioGroup1.SelectedIndex == 0);
            VoidSelected = (radioGroup1.SelectedIndex == 1);
        }

        /// <summary>
        /// Event handler for a click on the message label
        /// </summary>
        private void messageLabel_Click(object sender, EventArgs e)
        {

        }

        #region Progress Events

        /// <summary>
        /// Event handler for the record voider progress notification.
        /// Updates the progress bar
        /// </summary>
        private void VoidRecordProgressNotification(object sender, ProgressNotificationEventArgs e)
        {
            // PercentComplete is a fraction scaled to the 0–100 bar: 0.25 gives 25.
            progressBarControl1.EditValue = e.PercentComplete * 100.0;
        }

        /// <summary>
        /// Event handler for the record voider NotifyRecordVoidComplete event.
        /// Clears events and closes form
        /// </summary>
        private void VoidRecordsComplete(object sender, EventArgs e)
        {
            // Clear events
            m_entryControl.RecordVoidProgressNotification -= VoidRecordProgressNotification;
            // Detached before closing so later voids on the same control don't reach this closed
            // form.
            m_entryControl.NotifyRecordVoidComplete -= VoidRecordsComplete;

            // Close Form
            DialogResult = DialogResult.Yes;
            // Yes tells the caller the void finished.
            this.Close();
        }

        #endregion
    }
}
