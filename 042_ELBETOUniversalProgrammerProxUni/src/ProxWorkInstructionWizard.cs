/*
 * Lets the user edit one work order instruction: choose read-only or read-write, pick a format
 * from the format store, fill in that format's parameters on a grid, and set whether existing data
 * may be overwritten. The constructor fills the controls from the given instruction. Moving
 * forward onto the parameter page loads the chosen format into the grid, and leaving that page
 * forward requires its parameters to validate. Instruction type and format store are kept on the
 * grid control, so the properties here only forward to it, and the instruction is written back
 * only when Finish is clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using ELBETO.PACSFormat;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.ProxUniversalPlugin.Properties;

namespace ELBETO.UniversalProgrammer.ProxUniversalPlugin
{
    public partial class ProxWorkInstructionWizard : XtraForm
    {
        public ITechnologyPlugin TechPlugin { get; private set; }

        public IWorkOrderInstruction WorkInstruction { get; private set; }

        public WorkInstructionType InstructionType
        {
            get { return formatGridControl1.InstructionType; }
            set { formatGridControl1.InstructionType = value; }
        }

        private IFormatStore FormatStore
        {
            get { return formatGridControl1.FormatStore; }
            set { formatGridControl1.FormatStore = value; }
        }

        public ProxWorkInstructionWizard()
        {
            InitializeComponent();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = "Blue";
        }

        public ProxWorkInstructionWizard(ITechnologyPlugin techPlugin, IList<IWorkOrderInstruction> previousWorkInstructions, IWorkOrderInstruction workOrderInstruction, IFormatStore formatStore)
            : this()
        {
            // Any exception during setup is logged and swallowed, so the form still opens with
            // whatever controls were filled before the failure.
            try
            {
                TechPlugin = techPlugin;
                WorkInstruction = workOrderInstruction;
                FormatStore = formatStore;

                formatSelectListBox.Items.Clear();
                formatSelectListBox.Items.AddRange(FormatStore.AvailableFormats.ToArray());
                
                formatGridControl1.InstructionType = workOrderInstruction.InstructionType;

                formatGridControl1.PreviousWorkInstructions = previousWorkInstructions;

                allowOverwriteCheckEdit.Checked = WorkInstruction.AllowOverwriteExistingData;

                // The enum value is used directly as the radio index, while the change handler
                // maps index 0 back to ReadOnly and any other index to ReadWrite. Other
                // instruction types leave the radio group at its designer default.
                if ((WorkInstruction.InstructionType == WorkInstructionType.ReadOnly) || (WorkInstruction.InstructionType == WorkInstructionType.ReadWrite))
                {
                    instructionTypeRadioGroup.SelectedIndex = ((int)WorkInstruction.InstructionType);
                }

                // Keeps the instruction's saved format if the store still lists it, otherwise
                // falls back to the first listed format. With an empty list nothing is selected,
                // and the forward check below then refuses to enter the parameter page.
                if (formatSelectListBox.Items.Contains(WorkInstruction.FormatInfo.FormatName))
                {
                    formatSelectListBox.SelectedItem = WorkInstruction.FormatInfo.FormatName;
                }
                else if (formatSelectListBox.Items.Count > 0)
                {
                    formatSelectListBox.SelectedIndex = 0;
                }
            }
            catch(Exception exp)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, exp);
            }
        }

        private void instructionTypeRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any index other than 0, including -1 for no selection, yields ReadWrite.
            InstructionType = instructionTypeRadioGroup.SelectedIndex == 0 ? 
                WorkInstructionType.ReadOnly : WorkInstructionType.ReadWrite;            
        }

        private void wizardControl1_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (e.Direction == Direction.Forward)
            {
                // The description is chosen here rather than in the designer because it depends on
                // the instruction type picked on the previous page.
                if (e.Page == formatParamDefWizardPage)
                {
                    formatParamDefWizardPage.DescriptionText = InstructionType == WorkInstructionType.ReadOnly ? 
                        Resources.ReadOnlyFormatWizardDescription : Resources.DefineFormatParameterSpecifics;

                    // When the selected name matches the saved format, the saved FormatInfo is
                    // passed to the grid so its earlier parameter values are shown again.
                    // Otherwise a new Format is built from the store's field info for the selected
                    // name.
                    if (WorkInstruction.FormatInfo != null && WorkInstruction.FormatInfo.FormatName == formatSelectListBox.SelectedItem as string)
                    {
                        formatGridControl1.SetSelectedFormat(WorkInstruction.FormatInfo);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(formatSelectListBox.SelectedItem as string))
                        {
                            XtraMessageBox.Show(Resources.NoFormatSelectedWarning, Resources.NoFormatSelectedCaption);
                            e.Cancel = true;
                            return;
                        }

                        var errorMsg = string.Empty;
                        var selectedFormatName = formatSelectListBox.SelectedItem as string;
                        formatGridControl1.SetSelectedFormat(new Format(selectedFormatName, FormatStore.GetFormatFieldInfo(selectedFormatName, out errorMsg)));
                    }
                }

                // Leaving the parameter page forward requires the grid's parameters to validate,
                // and cancelling keeps the user on that page. Moving backward skips both this
                // check and the format loading above.
                if (e.PrevPage == formatParamDefWizardPage)
                {
                    var errorMsg = string.Empty;
                    if (!formatGridControl1.ValidateSelectedFormatParameters(out errorMsg))
                    {
                        XtraMessageBox.Show(errorMsg, Resources.InvalidAction, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Besides the user's choices, the instruction is given fixed values: Card credential, PACS
        /// data, empty custom data, no memory map and no PIN entry.
        /// </summary>
        private void wizardControl1_FinishClick(object sender, CancelEventArgs e)
        {
            WorkInstruction.FormatInfo = formatGridControl1.SelectedFormat;
            WorkInstruction.InstructionType = InstructionType;
            WorkInstruction.CredentialType = CredentialType.Card;
            WorkInstruction.DataType = DataType.PACS;
            WorkInstruction.CustomInfo = new CustomDataInfo(string.Empty, 0, DBNull.Value);
            WorkInstruction.MemoryMapConfig = null;
            WorkInstruction.AllowOverwriteExistingData = allowOverwriteCheckEdit.Checked;
            WorkInstruction.SupportsPINEntry = false;
        }

        private void addFormatHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            FormatStore.SelectAndInstallFormatFile(this);

            // The list is rebuilt from the store so a newly installed format can be selected.
            formatSelectListBox.Items.Clear();
            formatSelectListBox.Items.AddRange(FormatStore.AvailableFormats.ToArray());
        }
    }
}
