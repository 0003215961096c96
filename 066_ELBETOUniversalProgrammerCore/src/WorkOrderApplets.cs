using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.RibbonApp;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.WorkOrderControl;
using QuaroFen.Smartcard.CardEdge.Artemis;
using Config = ELBETO.AsureID.AppData.DA.Config;

namespace ELBETO.UniversalProgrammer.Core
{
    /// <summary>
    /// Shows a status text of the encoder side (SAM and firmware steps) in the host's status bar;
    /// callable from any thread.
    /// </summary>
    public interface IStatusMessenger
    {
        void UpdateStatusMessage(string statusMessage);
    }

    /// <summary>
    /// Checks the firmware of the encoder's SAM once per session: reads its version through the
    /// encoder and reports it (or that no encoder answers) through the messenger. Firmware
    /// itself is installed as a package (PackageInstallType.Firmware).
    /// </summary>
    public class SamFirmwareUpgradeManager
    {
        private readonly IWin32Window _owner;
        private readonly IStatusMessenger _messenger;

        public SamFirmwareUpgradeManager(IWin32Window owner, IStatusMessenger messenger)
        {
            _owner = owner;
            _messenger = messenger;
        }

        /// <summary>
        /// The SAM firmware version as "major.minor", or null when the encoder does not answer;
        /// nothing is done when the user chose to ignore upgrade checks.
        /// </summary>
        public string CheckForAndPerformFirmwareUpgrade(SamAuthentication sam, ref bool ignoreFirmwareUpgradeRequired)
        {
            if (ignoreFirmwareUpgradeRequired || sam == null)
                return null;
            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(sam.ReaderName))
                using (ArtemisSam artemisSam = dispatcher.GetArtemisSam())
                {
                    SamVersionInfo info = artemisSam.GetVersionInfo();
                    string version = info.Version[0] + "." + info.Version[1];
                    _messenger.UpdateStatusMessage("SAM firmware " + version);
                    return version;
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                _messenger.UpdateStatusMessage("The SAM firmware could not be read: " + ex.Message);
                return null;
            }
        }
    }

    /// <summary>
    /// The work order page of the options dialog: start-up and batch execution settings, written
    /// to the settings when the dialog closes with OK.
    /// </summary>
    public class WorkOrderOptionsControl : UserControl, IOptionsDialogControl
    {
        private readonly WorkOrderManagerControl _workOrderManagerControl;
        private readonly CheckBox _loadLastCheckBox = new CheckBox { Text = "Open the last work order at start-up", Dock = DockStyle.Top, AutoSize = true };
        private readonly CheckBox _autoAddRowCheckBox = new CheckBox { Text = "Add a new record after a work order is executed", Dock = DockStyle.Top, AutoSize = true };
        private readonly CheckBox _autoFocusCheckBox = new CheckBox { Text = "Move to the next record after a card is executed", Dock = DockStyle.Top, AutoSize = true };
        private readonly CheckBox _promptBetweenCardsCheckBox = new CheckBox { Text = "Prompt between cards when executing a batch", Dock = DockStyle.Top, AutoSize = true };

        public WorkOrderOptionsControl(IWin32Window owner, WorkOrderManagerControl workOrderManagerControl)
        {
            _workOrderManagerControl = workOrderManagerControl;
            Size = new Size(400, 120);
            Controls.Add(_promptBetweenCardsCheckBox);
            Controls.Add(_autoFocusCheckBox);
            Controls.Add(_autoAddRowCheckBox);
            Controls.Add(_loadLastCheckBox);
            _loadLastCheckBox.Checked = Config.GetBoolValue("LoadLastWorkOrderAtStartup");
            _autoAddRowCheckBox.Checked = workOrderManagerControl.AutoAddRowAfterWorkOrderExecution;
            _autoFocusCheckBox.Checked = workOrderManagerControl.AutoFocusNextRowInWorkOrder;
            _promptBetweenCardsCheckBox.Checked = workOrderManagerControl.PromptUserDuringBatchExecuteCheckEdit;
        }

        public string OptionName
        {
            get { return "Work Orders"; }
        }

        public Control OptionControl
        {
            get { return this; }
        }

        public void OnOptionControlSelected(bool selected)
        {
        }

        public void OnOptionsDialogClosing(DialogResult dialogResult)
        {
            if (dialogResult != DialogResult.OK)
                return;
            Config.Update("LoadLastWorkOrderAtStartup", _loadLastCheckBox.Checked);
            Config.Update("iClassSeAutoAddNewRow", _autoAddRowCheckBox.Checked);
            Config.Update("iClassSeAutoFocusNextRow", _autoFocusCheckBox.Checked);
            Config.Update("iClassSePromptBetweenCardsInBatch", _promptBetweenCardsCheckBox.Checked);
            _workOrderManagerControl.LoadLastWorkOrderAtStartup = _loadLastCheckBox.Checked;
        }
    }
}
