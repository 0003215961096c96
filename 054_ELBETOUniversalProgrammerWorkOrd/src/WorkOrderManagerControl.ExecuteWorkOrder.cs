/*
 * Runs the open work order against each selected grid row and writes the results back into that
 * row. For each row it decides whether to run everything, only instructions the row has not
 * recorded yet, or, in read-back mode, a single read instruction. It copies the row's cell data
 * into each instruction and hands the instruction to a background encoding thread while a modal
 * progress dialog waits for the outcome. When a card printer is chosen, each instruction first
 * docks a card, either through a docking thread or an asynchronous sync-monitor job. Afterwards
 * the card is printed, ejected or the job is cancelled. Progress and failure pass between steps
 * through instance fields, mainly _workOderExecutionErrorOrCancel and the _asyncEncode* flags, and
 * some of these are reset at the start of every call.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Drawing.Printing;

using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid;

using DevExpress.XtraBars;
using DevExpress.XtraTab;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Printing;
using ELBETO.Laser.Synchronizer;
using ELBETO.PACSFormat;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.Asn1.Messaging.Artemis;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;
using Logging = ELBETO.UniversalProgrammer.Base.Logging;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    public partial class WorkOrderManagerControl : UserControl, IUniversalEncoderControl, ICrossAppDomainProgressNotifier
    {
        /// <summary>
        /// Executes the current Work Order
        /// </summary>
        public void ExecuteWorkOrder(string SecureChannelKey, bool readBack)
        {
            // Without a selected encoder nothing can run, so the user is warned and the method
            // returns before any run state is reset.
            if (string.IsNullOrEmpty(SelectedEncoderName))
            {
                XtraMessageBox.Show(Properties.Resources.ConnectEncoder, Properties.Resources.NoEncoderSelected, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // This resets per-run state so that a printer choice, card id or error flag from an
            // earlier call cannot carry into this run. Only the printer prompt below can set the
            // printer fields again.
            _currentWorkOrderPrinterSetting = null;
            _printerSettings = null;
            _lastEncodedUniqueCardId = NO_CARD_ON_READER;

            // This flag is the single stop signal for the whole run. The row loop and the
            // instruction loop both check it, and the cleanup after each row uses it to choose
            // between printing and eject or cancel.
            _workOderExecutionErrorOrCancel = false;

            // These key caches are cleared at the start of each execution.
            _knownKeys = null;
            _keySetItems = null;
            _customKeys = null;

            // PostEditor commits a value still being edited in a grid cell, so the cell reads
            // further down see what the user just typed.
            gridView1.PostEditor();

            #region Prompt for Card Printer Settings
            // The printer prompt appears only when the encoder name contains this text. For every
            // other encoder the printer fields stay null, and all printer steps later in the
            // method are skipped.
            if (SelectedEncoderName != null && SelectedEncoderName.Contains("5127"))
            {
                // The license level controls two things: whether the dialog is built in its
                // restricted mode (the constructor receives !fullFunction), and how much of the
                // saved setting is preloaded into it.
                bool fullFunction = LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.FullFunction;

                using (PrinterSelectForm dlg = new PrinterSelectForm(!fullFunction))
                {
                    // The saved setting is looked up by the most recently opened work order ID. A
                    // null result means nothing was saved, and the dialog opens with its own
                    // defaults.
                    WorkOrderPrinterSetting wosetting = WorkOrderPrinterSettings.GetPrinterSettingByWorkOrderID(this.MostRecentlyOpenedWorkOrderID);
                    if (wosetting != null)
                    {
                        // With a full license the whole saved setting is preloaded. Otherwise only
                        // the saved printer name is offered.
                        if (fullFunction)
                        {
                            dlg.WorkOrderPrinterSetting = wosetting;
                        }
                        else
                        {
                            dlg.SelectedPrinterName = wosetting.PrinterName;
                        }
                    }

                    if (dlg.ShowDialog(this.ParentForm) == DialogResult.OK)
                    {
                        // Two separate objects are kept. The work-order setting supplies the
                        // printer name for the docking lookups and the print option, and the
                        // Windows PrinterSettings supplies the name passed to the sync monitor and
                        // shown while printing.
                        _currentWorkOrderPrinterSetting = dlg.WorkOrderPrinterSetting;
                        _printerSettings = dlg.WindowsPrinterSettings;

                        // The chosen setting is persisted by serializing the whole
                        // WorkOrderPrinterSettings collection to XML and storing it under one
                        // config key. If saving fails, the exception is only logged, and the run
                        // still uses the settings just chosen.
                        try
                        {
                            XmlSerializer xs = new XmlSerializer(typeof(WorkOrderPrinterSettings));

                            // The setting is stamped with the work order ID before it is stored,
                            // so that the lookup above finds it the next time this work order
                            // runs.
                            _currentWorkOrderPrinterSetting.WorkOrderID = this.MostRecentlyOpenedWorkOrderID;
                            this.WorkOrderPrinterSettings.SetPrinterSettingByWorkOrderID(this.MostRecentlyOpenedWorkOrderID, _currentWorkOrderPrinterSetting);

                            using (MemoryStream stream = new MemoryStream())
                            {
                                using (XmlTextWriter xw = new XmlTextWriter(stream, Encoding.UTF8))
                                {
                                    xs.Serialize(xw, this.WorkOrderPrinterSettings);
                                    // The bytes are decoded with UTF-8, the same encoding the
                                    // XmlTextWriter was created with.
                                    string xml = Encoding.UTF8.GetString(stream.ToArray());
                                    AsureID.AppData.DA.Config.Update("WorkOrderPrinterSettings", xml);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        }
                    }
                    else
                    {
                        // Cancelling the printer dialog ends the method before any row is touched.
                        // The post-run steps at the end are skipped as well.
                        return;
                    }
                }
            }
            #endregion

            // Rows run in the order of the handles the grid returns. With no selection the loop
            // body never runs, but the post-run block at the end still runs for a normal run.
            int[] selectedRowHandles = gridView1.GetSelectedRows();
            for (int i = 0; i < selectedRowHandles.Length; i++)
            {
                // Once any step sets the error-or-cancel flag, the remaining rows are skipped.
                if (_workOderExecutionErrorOrCancel)
                {
                    break;
                }
                // Before every row except the first, the user may be asked to place the next card.
                // The prompt appears only when the work order has instructions, the first
                // instruction's plugin is loaded and the prompt option is on. Choosing Cancel
                // returns at once, which also skips the post-run steps.
                if (i > 0)
                {
                    if (_currentWorkOrder.WorkInstructions.Count > 0 &&
                        PluginManager.Instance.PluginList.ContainsKey(_currentWorkOrder.WorkInstructions[0].PluginID) &&
                        PromptUserDuringBatchExecuteCheckEdit &&
                        XtraMessageBox.Show(Properties.Resources.ExecutionCompletePlaceNextCardOnReader, Properties.Resources.NextCard, MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                }
                int rowHand = selectedRowHandles[i];

                #region Execution of Single Selected Work Order Entry
                // A null or DBNull Encode_Count counts as zero. Any value above zero marks the row
                // as already encoded.
                object encodeCount = gridView1.GetRowCellValue(rowHand, _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("Encode_Count"));
                // Convert.ToUInt32 throws for a negative or non-numeric value, and that exception
                // leaves this method. For example, a stored value of 2 gives 2, which sends a
                // normal run into the re-encode check below.
                uint currentEncodeCount = encodeCount != DBNull.Value ? Convert.ToUInt32(encodeCount) : 0;

                // This list holds the IDs already recorded on the row. It is filled only on the
                // re-encode path, and the instruction loop uses it to skip instructions that
                // already ran.
                List<UInt32> currentEncodedInstructionIds = new List<UInt32>();
                bool reissueWarningOKed = false;
                // whatsNew becomes true when the work order has at least one instruction whose ID
                // is not recorded on the row. In that case only those missing instructions run,
                // with no warning shown.
                Boolean whatsNew = false;
                // The re-encode check applies only to a normal run on a row that has already been
                // encoded. Read-back runs and rows never encoded go straight to execution.
                if (!readBack && currentEncodeCount > 0)
                {
                    bool issuedCredential = false;
                    object encodedIds = gridView1.GetRowCellValue(rowHand, _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("Encoded_Work_Instruction_Ids"));
                    if (encodedIds != null && encodedIds is string)
                    {
                        // The cell holds a comma-separated ID list, and entries that fail uint
                        // parsing are dropped. For example, "3,7,x" yields [3, 7].
                        string[] encodedIdsArray = (encodedIds as string).Split(new char[] { ',' });
                        foreach (string encodedId in encodedIdsArray)
                        {
                            uint id;
                            if (uint.TryParse(encodedId, out id))
                            {
                                currentEncodedInstructionIds.Add(id);
                            }
                        }
                    }
                    // A single pass sets both flags. issuedCredential is true if any instruction
                    // is of type Encode, and it only chooses which warning text is shown.
                    foreach (IWorkOrderInstruction inst in _currentWorkOrder.WorkInstructions)
                    {
                        if (!currentEncodedInstructionIds.Contains(inst.InstructionID))
                        {
                            whatsNew = true;
                        }
                        if (inst.InstructionType == WorkInstructionType.Encode)
                        {
                            issuedCredential = true;
                        }
                    }

                    // When every instruction is already recorded, the user must confirm
                    // overwriting. OK re-runs all instructions. Cancel returns from the whole
                    // method, so any remaining selected rows are not run.
                    if (!whatsNew)
                    {
                        DialogResult result = XtraMessageBox.Show(issuedCredential
                            ? Properties.Resources.CredentialIssuedOverrideWarning
                            : Properties.Resources.CredentialDataRecordOverrideWarning, Properties.Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            reissueWarningOKed = true;
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                // A row runs when it is read back, has never been encoded, has unrecorded
                // instructions, or the user confirmed re-issuing it.
                if ((readBack || currentEncodeCount == 0) || whatsNew || reissueWarningOKed)
                {
                    List<IWorkOrderInstruction> allInstructions = new List<IWorkOrderInstruction>();

                    // Create list of instructions to execute
                    if (readBack)
                    {
                        // iterate over instructions, pulling out last read allowed instruction
                        IWorkOrderInstruction readInstruction = GetBestReadBackInstruction();

                        // Read-back runs exactly one instruction. If no suitable instruction
                        // exists, a message is shown and the method returns; this happens before
                        // the try block, so no printer cleanup runs.
                        if (readInstruction != null)
                        {
                            allInstructions.Add(readInstruction);
                        }
                        else
                        {
                            XtraMessageBox.Show("Work Order contains no Work Instructions which can not be read back.", Properties.Resources.Error);
                            return;
                        }
                    }
                    else
                    {
                        // A normal run copies every instruction in work-order order. Instructions
                        // that are already recorded are filtered out inside the loop.
                        allInstructions.AddRange(_currentWorkOrder.WorkInstructions);
                    }

                    try
                    {
                        // This counts positions in allInstructions, including skipped ones, and is
                        // used to pass the instructions that precede the current one to the
                        // encoding thread. For example, the third instruction has number 2, so
                        // GetRange(0, 2) passes the first two; the first instruction passes null.
                        int currentInstructionNumber = 0;
                        // This is reset for each row. After the first docking in a row, every
                        // later docking in the same row uses the minimum delay.
                        bool printEncodeThreadStarted = false;

                        foreach (IWorkOrderInstruction cwoi in allInstructions)
                        {
                            if (_workOderExecutionErrorOrCancel) break;

                            // An instruction already recorded is skipped, but the counter still
                            // advances so that GetRange above stays aligned with work-order
                            // positions.
                            if (whatsNew && currentEncodedInstructionIds.Contains(cwoi.InstructionID))
                            {
                                // Already executed - skip
                                currentInstructionNumber++;
                                continue;
                            }

                            // Read-back changes InstructionType on the instruction object itself.
                            // The finally block below restores this saved type so the work order
                            // is left unchanged.
                            WorkInstructionType originalInstructionType = cwoi.InstructionType;
                            try
                            {
                                // Every instruction receives the secure channel key before it is
                                // run.
                                cwoi.SecureChannelKey = SecureChannelKey;

                                // An instruction whose plugin is not loaded only shows a message.
                                // The error flag is not set, so the loop moves on to the next
                                // instruction.
                                if (PluginManager.Instance.PluginList.ContainsKey(cwoi.PluginID))
                                {
                                    _currentWorkInstructionTechPlugin = PluginManager.Instance.PluginList[cwoi.PluginID];

                                    // If the applet DLL for this data type does not exist on the SAM, then start a background process to upload it.
                                    if (!PluginManager.Instance.AppletDllsExistOnSam(SelectedEncoderName, (_currentWorkInstructionTechPlugin.PluginName)))
                                    {
                                        // The upload runs on its own thread, and this method does
                                        // not wait for it before continuing.
                                        StartUploadingPluginAppletDllsToSamThread(new List<string> { _currentWorkInstructionTechPlugin.PluginName } );
                                    }

                                    if (_currentWorkOrderPrinterSetting != null && !string.IsNullOrEmpty(_currentWorkOrderPrinterSetting.PrinterName))
                                    {
                                        // Setup for docking card
                                        _printerDbSettings = CardEncoding.GetPrinterSettings(_currentWorkOrderPrinterSetting.PrinterName, _currentWorkOrderPrinterSetting.PrinterName);
                                        // Printer database settings are fetched again for each
                                        // instruction, so a work order with several instructions
                                        // goes through docking once per instruction. When the
                                        // lookup returns null, docking is skipped.
                                        if (_printerDbSettings != null)
                                        {
                                            // The delay is raised to 100 when it is below 100, and
                                            // it is set to 100 for every docking after the first
                                            // in this row. For example, a configured 3000 is used
                                            // for the first instruction, and the next instruction
                                            // in the same row uses 100.
                                            if (printEncodeThreadStarted || _printerDbSettings.EncodeDelay < 100)
                                            {
                                                // ARTEMIS equipped printers have a delay on card detection after card insert and this propagates for asynchronous encode, also some printer models
                                                // have an eject to dock delay that needs this.
                                                _printerDbSettings.EncodeDelay = 100;
                                            }                                                                                    

                                            // Set up asynchronous encoding before card docking if supported.
                                            if (_printerDbSettings.EncodeAsync == true)
                                            {
                                                // This path initializes the sync monitor and
                                                // subscribes the three handlers each time it runs.
                                                SyncMonitor.Initialize();
                                                SyncMonitor.SyncCommunicationEvent += new EventHandler<SyncCommunicationEventArgs>(SyncMonitor_SyncCommunicationEvent);
                                                SyncMonitor.SyncPrinterErrorEvent += new EventHandler<PrinterEventArgs>(SyncMonitor_SyncPrinterErrorEvent);
                                                SyncMonitor.SyncPrinterCancelEvent += new EventHandler<PrinterEventArgs>(SyncMonitor_SyncPrinterCancelEvent);

                                                // The job type is chosen from the plugin name:
                                                // "Prox" selects proximity, the two MIFARE names
                                                // select Mifare, and every other plugin selects a
                                                // smart card operation. The print flag is OR-ed in
                                                // unless the print option is NoPrint.
                                                SyncJobType jobType = SyncJobType.PerformSmartCardOperation;
                                                if (_currentWorkInstructionTechPlugin.PluginName == "Prox")
                                                {
                                                    jobType = SyncJobType.ProximityCardCommand;
                                                }
                                                else if (_currentWorkInstructionTechPlugin.PluginName == "MIFARE Classic" || _currentWorkInstructionTechPlugin.PluginName == "MIFARE DESFire EV1")
                                                {
                                                    jobType = SyncJobType.PerformMifareOperation;
                                                }
                                                if (_currentWorkOrderPrinterSetting.PrintOption != PrintMode.NoPrint)
                                                {
                                                    jobType |= SyncJobType.PrintOnly;
                                                }

                                                // The three flags are reset before the job begins.
                                                // This method only waits for docked and ready to
                                                // become true and never sets them to true itself.
                                                _asyncEncodeInProgress = true;
                                                _asyncEncodeCardDocked = false;
                                                _asyncEncodePrinterReady = false;

                                                try
                                                {
                                                    // The job is started with the Windows printer name.
                                                    // If starting it fails, the message and log are
                                                    // followed by a return from inside the try, so the
                                                    // finally block still runs, and with the error flag
                                                    // unset it takes the normal wait-and-print path.
                                                    _asyncEncodeJobId = SyncMonitor.BeginJob(_printerSettings.PrinterName, jobType);
                                                }
                                                catch (Exception ex)
                                                {
                                                    XtraMessageBox.Show(string.Format(Properties.Resources.ErrorStartingPrintEncodeJob, ex.Message), Properties.Resources.Error);
                                                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                //Card Docking Thread
                                                Thread pct = new Thread(PrinterCardDockingThread) { Name = "Work Order Manager Printer Card Docking Thread" };
                                                // The synchronous path starts a docking thread and
                                                // does not join it. The progress dialog below is
                                                // what gives the thread its delay.
                                                pct.Start();
                                            }
                                            // Progress dialog for readerop
                                            _progressDlg = new ProgressDialog(string.Format(Properties.Resources.DockingCardToPrinter_0, _currentWorkOrderPrinterSetting.PrinterName));
                                            // The user may cancel the docking wait.
                                            _progressDlg.AllowCancel = true;
                                            _progressDlg.Text = Properties.Resources.DockingCard;
                                            // The delay is passed as both the cycle length and,
                                            // divided by 20, the step. Because of the floor of
                                            // 100, the step is at least 5, using integer division.
                                            _progressDlg.StartProgressCycle(_printerDbSettings.EncodeDelay, _printerDbSettings.EncodeDelay / 20);
                                            // Cancelling sets the error flag and returns. The
                                            // finally block below then performs the eject or job
                                            // cancel for this row.
                                            if (_progressDlg.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
                                            {
                                                _workOderExecutionErrorOrCancel = true;
                                                return;
                                            }
                                            printEncodeThreadStarted = true;
                                            if (_printerDbSettings.EncodeAsync == true)
                                            {
                                                // The sync monitor is told that docking is complete
                                                // only after the docking dialog has closed without a
                                                // cancel.
                                                SyncMonitor.IssueSyncCommand(_asyncEncodeJobId, ApplicationToSyncCommand.CardDockingComplete);
                                            }
                                        }
                                    }

                                    // The switch to Execute is undone in the finally block at the
                                    // end of this instruction.
                                    if (readBack)
                                    {
                                        // Read back is performed as an execute instruction.
                                        cwoi.InstructionType = WorkInstructionType.Execute;
                                    }

                                    // Encode instructions take their data from the current row.
                                    // Access-format instructions fill their format parameters, and
                                    // all other instructions fill raw bytes from their custom
                                    // field.
                                    if (cwoi.InstructionType == WorkInstructionType.Encode)
                                    {
                                        if (cwoi.DataType == DataType.ElbetoAccessFormat || cwoi.CustomInfo.UseElbetoAccessFormat == true)
                                        {
                                            // Each format parameter that has a matching grid
                                            // column gets that row's value as UInt64. Parameters
                                            // without a column keep whatever value they already
                                            // had.
                                            for (int j = 0; j < cwoi.FormatInfo.FormatParams.Count; j++)
                                            {
                                                // The format is read, changed and assigned back
                                                // through the property on every pass, so the setter
                                                // receives the updated parameters.
                                                Format workOrderFormat = cwoi.FormatInfo;
                                                if (gridView1.Columns.ColumnByFieldName(_dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(workOrderFormat.FormatParams[j].ParamName)) != null)
                                                {
                                                    object data = gridView1.GetRowCellValue(rowHand, _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(workOrderFormat.FormatParams[j].ParamName));
                                                    if (data != null && data != System.DBNull.Value)
                                                    {
                                                        try
                                                        {
                                                            // For example, a cell value of 12345 becomes 12345.
                                                            // A value such as "abc" fails the conversion, and
                                                            // the catch reports the field and stops the run.
                                                            workOrderFormat.FormatParams[j].CurrentValue = Convert.ToUInt64(data);
                                                            // Set 'objPrint' for GENERIC CARD NUMBER PRINTING
                                                            // Send current Work Order Entry Card Number only
                                                            if (_currentWorkOrderPrinterSetting != null && _currentWorkOrderPrinterSetting.PrintOption == PrintMode.PrintCardNumber)
                                                            {
                                                                if (workOrderFormat.FormatParams[j].IsCardNumber)
                                                                {
                                                                    // When printing card numbers, the value of the
                                                                    // parameter marked as card number becomes the print
                                                                    // value. If several parameters are marked, the last
                                                                    // one wins.
                                                                    _printObject = workOrderFormat.FormatParams[j].CurrentValue;
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            _workOderExecutionErrorOrCancel = true;
                                                            XtraMessageBox.Show(string.Format("{0} \"{1}\"", Properties.Resources.InvalidDataInFormatField, workOrderFormat.FormatParams[j].ParamName), Properties.Resources.Error);
                                                            return;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // An empty cell in a mapped format column is treated
                                                        // the same as invalid data: the flag is set, a
                                                        // message is shown and the method returns through
                                                        // the finally block.
                                                        _workOderExecutionErrorOrCancel = true;
                                                        XtraMessageBox.Show(string.Format("{0} \"{1}\"", Properties.Resources.InvalidDataInFormatField, workOrderFormat.FormatParams[j].ParamName), Properties.Resources.Error);
                                                        return;
                                                    }
                                                }
                                                cwoi.FormatInfo = workOrderFormat;
                                            }
                                        }
                                        else
                                        {
                                            // Custom data must arrive as a byte array. A null,
                                            // DBNull or value of any other type ends the run with
                                            // an error.
                                            object data = gridView1.GetRowCellValue(rowHand, _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(cwoi.CustomInfo.FieldName));
                                            if (data != null && data is byte[])
                                            {
                                                // The custom info is copied, given the row's bytes
                                                // and assigned back through the property.
                                                CustomDataInfo cdi = cwoi.CustomInfo;
                                                cdi.CurrentValue = data as byte[];
                                                cwoi.CustomInfo = cdi;
                                            }
                                            else
                                            {
                                                _workOderExecutionErrorOrCancel = true;
                                                XtraMessageBox.Show(string.Format("{0} \"{1}\"", Properties.Resources.ErrorNoDataInCustomField, cwoi.CustomInfo.FieldName), Properties.Resources.Error);
                                                return;
                                            }
                                        }

                                        // Check for pin entry
                                        if (cwoi.SupportsPINEntry && !string.IsNullOrEmpty(cwoi.DefaultPIN))
                                        {
                                            // The PIN is read only when a "User PIN" column
                                            // exists. Without that column cwoi.PIN keeps its
                                            // current value, and an empty cell stops the run.
                                            string pinColName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("User PIN"); ;
                                            if (gridView1.Columns.ColumnByFieldName(pinColName) != null)
                                            {
                                                object pinCol = gridView1.GetRowCellValue(rowHand, pinColName);
                                                if (pinCol == null || pinCol == System.DBNull.Value)
                                                {
                                                    _workOderExecutionErrorOrCancel = true;
                                                    XtraMessageBox.Show(Properties.Resources.ErrorInvalidPinValue, Properties.Resources.Error);
                                                    return;
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        cwoi.PIN = pinCol.ToString();
                                                    }
                                                    catch
                                                    {
                                                        _workOderExecutionErrorOrCancel = true;
                                                        XtraMessageBox.Show(Properties.Resources.ErrorInvalidPinValue, Properties.Resources.Error);
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    try
                                    {
                                        // If asynchronous, ensure card is docked before proceeding
                                        if (_asyncEncodeInProgress)
                                        {
                                            // The calling thread polls every 250 ms for up to one
                                            // minute, waiting for the docked flag that only other
                                            // code sets. If the job stops or the minute runs out,
                                            // the error flag is set and the method returns.
                                            // _asyncEncodeInProgress is left true so the finally
                                            // block takes the asynchronous cleanup path.
                                            DateTime asyncDockCardWaitStart = DateTime.Now;
                                            TimeSpan asyncDockCardWait = new TimeSpan(0, 1, 0);
                                            while (!_asyncEncodeCardDocked)
                                            {
                                                if (!_asyncEncodeInProgress || (DateTime.Now - asyncDockCardWaitStart) > asyncDockCardWait)
                                                {
                                                    _asyncEncodeInProgress = true;
                                                    _workOderExecutionErrorOrCancel = true;
                                                    return;
                                                }
                                                Thread.Sleep(250);
                                            }
                                        }

                                        Logging.Instance.LogEvent(this, TraceEventType.Information, string.Format("{0} \"{1}\"", Properties.Resources.WorkOrderInstructionExecuting, cwoi.Description));
                                        // A new dialog is created for each instruction. Its title
                                        // shows either read-back or the row's position in the
                                        // batch, such as 2 of 5 for the second of five selected
                                        // rows.
                                        _encodingProgressDlg = new ProgressDialog();
                                        _encodingProgressDlg.Text = (readBack ? Properties.Resources.ReadBack : String.Format(Properties.Resources.EncodingCard_0_of_1, (i + 1), selectedRowHandles.Length));
                                        // For an Encode instruction with format info, the dialog
                                        // tag shows the first card-number parameter as "name:
                                        // value".
                                        if (cwoi.DataType == DataType.ElbetoAccessFormat || cwoi.CustomInfo.UseElbetoAccessFormat == true)
                                        {
                                            // Set a text for execute progress dialog
                                            if (cwoi.InstructionType == WorkInstructionType.Encode && cwoi.FormatInfo != null)
                                            {
                                                foreach (FormatParameter fp in cwoi.FormatInfo.FormatParams)
                                                {
                                                    if (fp.IsCardNumber)
                                                    {
                                                        _encodingProgressDlg.Tag = fp.ParamName + ": " + fp.CurrentValue;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // The status is reported with progress 0 before the
                                        // encoding thread starts.
                                        Notify(readBack ? Properties.Resources.ReadingBackCard : String.Format(Properties.Resources.DetectingCard, _currentWorkInstructionTechPlugin.PluginName), 0);

                                        // The instruction is run on a separate thread, which
                                        // receives the plugin, the instruction, the read-back
                                        // flag, the dialog and the preceding instructions. The
                                        // result of the modal dialog is taken as the outcome.
                                        Thread encodeThread = new Thread(ExecuteWorkOrderEncoding) { Name = "Encoding Execution Thread" };
                                        encodeThread.Start(new EncodeInfo(_currentWorkInstructionTechPlugin, cwoi, readBack, _encodingProgressDlg, (currentInstructionNumber == 0 ? null : _currentWorkOrder.WorkInstructions.GetRange(0, currentInstructionNumber))));

                                        // The using block disposes the dialog when it closes,
                                        // although the field still refers to it afterwards.
                                        using (_encodingProgressDlg)
                                        {
                                            _encodingProgressDlg.StartProgressCycle(10000, 500);
                                            if (_encodingProgressDlg.ShowDialog(this.ParentForm) == System.Windows.Forms.DialogResult.OK)
                                            {
                                                // On success, read-back only locates the matching
                                                // record. A normal run writes the card serial
                                                // number, date, count and instruction IDs into the
                                                // row.
                                                if (readBack)
                                                {
                                                    // Locate the read back instruction
                                                    LocateRecord(cwoi);
                                                }
                                                else
                                                {
                                                    // When no column name is found, the card serial
                                                    // number is not stored. The other columns are still
                                                    // updated.
                                                    string columnName = GetCaseSensitiveColumnName(CreateCsnNameForWorkInstruction(cwoi));
                                                    if (!String.IsNullOrEmpty(columnName))
                                                    {
                                                        gridView1.SetRowCellValue(rowHand, columnName, Helper.ByteArrayToHexString(cwoi.CardSerialNumber));
                                                    }

                                                    // Set 'objPrint' for GENERIC CARD NUMBER PRINTING
                                                    // Send current Work Order Entry CSN only
                                                    if (_currentWorkOrderPrinterSetting != null && _currentWorkOrderPrinterSetting.PrintOption == PrintMode.PrintCSN)
                                                    {
                                                        // When the print option is PrintCSN, the hex card
                                                        // serial number becomes the print value.
                                                        _printObject = Helper.ByteArrayToHexString(cwoi.CardSerialNumber);
                                                    }

                                                    // The encode date is stored as DateTime ticks.
                                                    gridView1.SetRowCellValue(rowHand, _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("Encode_Date"), DateTime.Now.Ticks);
                                                    // The count comes from the value read before this
                                                    // row's instructions ran, so every successful
                                                    // instruction writes the same number. For example, a
                                                    // row with count 2 and three instructions ends with
                                                    // count 3.
                                                    gridView1.SetRowCellValue(rowHand, _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("Encode_Count"), currentEncodeCount + 1);
                                                    bool encodedInstructionIdFound = false;
                                                    // The ID list is rebuilt with this instruction
                                                    // first, followed by the existing IDs. For example,
                                                    // "3,7" with ID 9 becomes "9,3,7". If 9 is already
                                                    // present, the loop stops and the cell is left
                                                    // unchanged.
                                                    StringBuilder encodedInstructionIdString = new StringBuilder(cwoi.InstructionID.ToString());
                                                    object encodedIds = gridView1.GetRowCellValue(rowHand, _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("Encoded_Work_Instruction_Ids"));
                                                    if (encodedIds != null && encodedIds is string)
                                                    {
                                                        string[] encodedIdsArray = (encodedIds as string).Split(new char[] { ',' });
                                                        foreach (string encodedId in encodedIdsArray)
                                                        {
                                                            uint id;
                                                            if (uint.TryParse(encodedId, out id))
                                                            {
                                                                if (id == cwoi.InstructionID)
                                                                {
                                                                    encodedInstructionIdFound = true;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    encodedInstructionIdString.Append("," + id);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (!encodedInstructionIdFound)
                                                    {
                                                        gridView1.SetRowCellValue(rowHand, _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("Encoded_Work_Instruction_Ids"), encodedInstructionIdString.ToString());
                                                    }
                                                    // Execute instructions, including read-back, copy
                                                    // the data read from the card into the row. Custom
                                                    // data is written raw to its field, and other data
                                                    // is parsed into format parameters and written per
                                                    // parameter column.
                                                    if (cwoi.InstructionType == WorkInstructionType.Execute)
                                                    {
                                                        if (cwoi.DataType == DataType.CustomData && !cwoi.CustomInfo.UseElbetoAccessFormat)
                                                        {
                                                            if (cwoi.Data != null && cwoi.Data != null)
                                                            {
                                                                gridView1.SetRowCellValue(rowHand, _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(cwoi.CustomInfo.FieldName), cwoi.Data);
                                                            }
                                                        }
                                                        else if (cwoi.Data != null && cwoi.Data != null)
                                                        {
                                                            string errorMsg;
                                                            // The parsed values are keyed by parameter ID. A
                                                            // parameter missing from the result leaves its
                                                            // column unchanged.
                                                            IDictionary<string, ulong> paramDict = DataManager.FormatManager.ParseFormatDataBytes(cwoi.Data, cwoi.FormatInfo.FormatName, out errorMsg);
                                                            foreach (FormatParameter fp in cwoi.FormatInfo.FormatParams)
                                                            {
                                                                if (paramDict.ContainsKey(fp.ParamID))
                                                                {
                                                                    gridView1.SetRowCellValue(rowHand, _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(fp.ParamName), paramDict[fp.ParamID]);

                                                                    // Set 'objPrint' for GENERIC CARD NUMBER PRINTING
                                                                    // Send current Work Order Entry Card Number only
                                                                    if (_currentWorkOrderPrinterSetting != null && _currentWorkOrderPrinterSetting.PrintOption == PrintMode.PrintCardNumber)
                                                                    {
                                                                        if (fp.IsCardNumber)
                                                                        {
                                                                            // For PrintCardNumber, the value read for the
                                                                            // card-number parameter becomes the print value.
                                                                            _printObject = paramDict[fp.ParamID];
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            // Check for pin entry
                                                            if (cwoi.SupportsPINEntry && !string.IsNullOrEmpty(cwoi.DefaultPIN))
                                                            {
                                                                // The PIN is written back only when the "User PIN"
                                                                // column exists.
                                                                string pinColName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("User PIN");
                                                                if (gridView1.Columns.ColumnByFieldName(pinColName) != null)
                                                                {
                                                                    gridView1.SetRowCellValue(rowHand, _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(pinColName), cwoi.PIN);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Any dialog result other than OK sets the error
                                                // flag. This stops the remaining instructions and
                                                // rows and sends the cleanup below down the error
                                                // path.
                                                _workOderExecutionErrorOrCancel = true;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // An exception at this stage is logged and shown in the
                                        // status bar. The error flag is not set, so the loop
                                        // continues with the next instruction.
                                        UpdateStatusBar(Properties.Resources.WorkOrderInstructionFailure);
                                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                                    }
                                }
                                else
                                {
                                    // The unknown plugin ID is shown, and the loop continues.
                                    XtraMessageBox.Show(String.Format("Plugin with ID=\"{0}\" does not exist.", cwoi.PluginID));
                                }
                            }
                            finally
                            {
                                if (readBack)
                                {
                                    // This puts back the type that read-back replaced, even when
                                    // an exception or return leaves the try block.
                                    cwoi.InstructionType = originalInstructionType;
                                }
                            }
                            // The counter advances after every instruction that was attempted.
                            currentInstructionNumber++;
                        }
                    }
                    finally
                    {
                        // This block runs once per row whenever the instruction loop ends,
                        // including every return taken inside it. Its printer steps apply only
                        // when a printer name was chosen.
                        if (_currentWorkOrderPrinterSetting != null && !string.IsNullOrEmpty(_currentWorkOrderPrinterSetting.PrinterName))
                        {
                            if (!_workOderExecutionErrorOrCancel)
                            {
                                // Wait for asynchronous print-encode to complete
                                DateTime asyncWaitStart = DateTime.Now;
                                // When an asynchronous job is active, the method polls every 250
                                // ms for up to one minute until the printer reports ready. A
                                // timeout sets the error flag. Without an asynchronous job the
                                // loop does not run.
                                TimeSpan asyncWait = new TimeSpan(0, 1, 0);
                                while (_asyncEncodeInProgress && !_asyncEncodePrinterReady)
                                {
                                    if ((DateTime.Now - asyncWaitStart) > asyncWait)
                                    {
                                        _workOderExecutionErrorOrCancel = true;
                                        break;
                                    }
                                    Thread.Sleep(250);
                                }
                            }
                    
                            if (!_workOderExecutionErrorOrCancel)
                            {
                                // Printing runs on its own thread. The dialog gives it a 60-second
                                // cycle and allows cancelling, and a cancel sets the error flag.
                                if (_currentWorkOrderPrinterSetting.PrintOption != PrintMode.NoPrint)
                                {
                                    Thread pct = new Thread(PrintCardNumberThread) { Name = "Work Order Manager Print Thread" };
                                    pct.Start();

                                    // Progress dialog for Print PrintCardNumberThread()
                                    _progressDlg = new ProgressDialog(String.Format(Properties.Resources.Printing_0_OnPrinter_1, GenerateCardNumberString(_currentWorkOrderPrinterSetting, _printObject), _printerSettings.PrinterName));
                                    _progressDlg.AllowCancel = true;
                                    _progressDlg.Text = Properties.Resources.Printing;
                                    _progressDlg.StartProgressCycle(60000, 500);
                                    if (_progressDlg.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
                                    {
                                        _workOderExecutionErrorOrCancel = true;
                                    }
                                }
                            }
                            // After an error or cancel during an asynchronous job, the printer
                            // gets 5 more seconds to become ready. If it is ready, an eject
                            // document is printed and EjectCard is issued. Otherwise the job is
                            // cancelled and the asynchronous operation is shut down.
                            if (_workOderExecutionErrorOrCancel && _asyncEncodeInProgress)
                            {
                                if (!_asyncEncodePrinterReady)
                                {
                                    Thread.Sleep(5000);
                                }
                                if (_asyncEncodePrinterReady)
                                {
                                    // Process the eject card cleanup
                                    PrintDocument ejectCardDocument = new PrintDocument();
                                    ejectCardDocument.PrintController = new StandardPrintController();
                                    ejectCardDocument.PrinterSettings.PrinterName = _currentWorkOrderPrinterSetting.PrinterName;
                                    // The document name combines a fixed prefix with the current
                                    // print job ID.
                                    ejectCardDocument.DocumentName = "GetCardInfoEjectCard_" + _cnPrintJobId;
                                    ejectCardDocument.Print();
                                    SyncMonitor.IssueSyncCommand(_asyncEncodeJobId, ApplicationToSyncCommand.EjectCard);
                                }
                                else
                                {
                                    SyncMonitor.CancelJob(_asyncEncodeJobId);
                                    ShutdownAsynchronousPrintEncodeOperation();
                                }
                            }
                            else if (!_asyncEncodeInProgress)
                            {
                                // Without an asynchronous job, the printer's eject command bytes
                                // are sent directly, whether or not an error occurred. This
                                // happens only when both the Windows settings and the printer
                                // lookup are present.
                                Printer info = AsureID.Printing.CardEncoding.GetPrinterSettings(_currentWorkOrderPrinterSetting.PrinterName, _currentWorkOrderPrinterSetting.PrinterName);
                                if (_printerSettings != null && info != null)
                                {
                                    PrinterHelper.SendBytesToPrinter(_currentWorkOrderPrinterSetting.PrinterName, "", info.EjectCmd);
                                }
                            }
                        }
                    }
                }
                #endregion
            }

            // Handle "GOTO NEW ROW" for "Automatic new row for Work Order execution" option
            if (!readBack && !_workOderExecutionErrorOrCancel)
            {
                // The post-run steps apply only to a normal run that ended without error or
                // cancel. A new empty row is added when the focused row is the last one.
                if (AutoAddRowAfterWorkOrderExecution)
                {
                    if (!readBack && gridView1.IsLastRow)
                    {
                        // One row is added, with an empty list of starting values.
                        AddRecords(1, false, new SortedList<string, ulong>(0));
                    }
                }

                if (AutoFocusNextRowInWorkOrder)
                {
                    // The focus moves to the next row only when exactly one row was run and it is
                    // not the last row.
                    if (!readBack && selectedRowHandles.Length == 1) //Only move cursor if one row was executed.
                    {
                        if (!gridView1.IsLastRow)
                        {
                            gridView1.MoveNext();
                        }
                    }
                }

                // The credit check runs for the first Encode or AddOn instruction only and then
                // returns, so it runs at most once per call.
                foreach (IWorkOrderInstruction cwoi in WorkInstructions)
                {
                    if (cwoi.InstructionType == WorkInstructionType.Encode || cwoi.InstructionType == WorkInstructionType.AddOn)
                    {
                        try
                        {
                            // Each counter column's value from the first row of the counters table
                            // is parsed as int. A value that cannot be parsed, or a table with no
                            // rows, gives 0 for that column.
                            Dictionary<string, int> additionalData = new Dictionary<string, int>();
                            // If the grid's data source is not a DataTable, counterTable is null,
                            // and the resulting exception is caught and logged below.
                            System.Data.DataTable counterTable = activeCountersVGridControl.DataSource as System.Data.DataTable;

                            foreach (System.Data.DataColumn counterTableCol in counterTable.Columns)
                            {
                                try
                                {
                                    additionalData.Add(counterTableCol.ColumnName, int.Parse(counterTable.Rows[0][counterTableCol.ColumnName].ToString()));
                                }
                                catch
                                {
                                    additionalData.Add(counterTableCol.ColumnName, 0);
                                }
                            }

                            // The credit manager is built from the current work order, encoder and
                            // key. It loads the counters read before encoding, then compares them
                            // with the counters read afterwards.
                            Core.CreditManager creditManager = new CreditManager(CurrentWorkOrder, SelectedEncoderName, SecureChannelKey);
                            // A low-credit message is shown as a warning box.
                            creditManager.LowCreditWarningHandler += delegate(string lowCreditMessage)
                            {
                                XtraMessageBox.Show(lowCreditMessage, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            };
                            creditManager.LoadExistingCountersPreEncoding(SelectedTechPlugin.PluginName, additionalData);

                            // Check for low credits AFTER writing to sam
                            IDictionary<string, int> counters = UpdateStatusInfo(StatusFlags.CredentialCounter, false);
                            // The counters read after encoding are checked against the configured
                            // low-credit threshold, using the selected tech plugin's name.
                            creditManager.CheckForLowCountersPostEncoding(SelectedTechPlugin.PluginName, counters, DataManager.EncoderConfigDataMan.LowCredentialCreditWarningThreshold);
                        }
                        catch (Exception ex)
                        {
                            // A failure anywhere in the credit check is only logged, and the
                            // method still returns.
                            Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        }
                        return;
                    }
                }
            }
        }

    }
}
