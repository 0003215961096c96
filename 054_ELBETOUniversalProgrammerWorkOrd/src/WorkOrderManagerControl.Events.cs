/*
 * Adds and removes work order records, reads card information from the selected encoder, and
 * packages key and format data for running a work order. New rows are filled in, saved to the
 * database and then reloaded into the grid; deletions go to the database in batches before the
 * grid is reloaded. Reading card info runs on the UI thread up to a modal progress dialog. A
 * worker thread closes that dialog when it finishes. When a printer is involved, a card is first
 * docked into it and afterwards ejected or returned. Shared fields such as the printer setting,
 * the error/cancel flag and the async encode flags carry state between these steps, the worker
 * thread and the sync-monitor event handlers.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Threading;

/*Universal Encoders, Technology Plugins, Etc*/
using ELBETO.AsureID;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;

/*Devexpress*/
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Data;
using DevExpress.Utils;

using ELBETO.UniversalProgrammer.WorkOrderControl.Properties;


using Logging = ELBETO.UniversalProgrammer.Base.Logging;
using Printer = ELBETO.AsureID.AppData.Printer;
using ELBETO.AsureID.Printing;
using ELBETO.Laser.Synchronizer;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    public partial class WorkOrderManagerControl : UserControl, IUniversalEncoderControl, ICrossAppDomainProgressNotifier
    {
        #region Public Functions

        /// <summary>
        /// Does nothing unless the current work order table has columns. Otherwise it appends
        /// numRecords rows, saves the whole table with WorkOrderID as the key column, and reloads
        /// the grid. For example, numRecords = 3 adds three rows. A value of 0 or less adds no rows
        /// but still saves and reloads.
        /// </summary>
        public void AddRecords(Int32 numRecords, Boolean clearStatusMessage, SortedList<string, UInt64> columnStartRangeNumbers)
        {
            if (clearStatusMessage) UpdateStatusBar(String.Empty);

            //Commit data in edit mode
            gridView1.PostEditor();

            if (_dtCurrentWorkOrder.Columns.Count > 0)
            {
                // This is the caller's own SortedList, not a copy, so changes made to it during
                // row setup are visible to the caller afterwards.
                SortedList<string, UInt64> columnRanges = columnStartRangeNumbers;
                for (var i = 0; i < numRecords; i++)
                {
                    var newRow = _dtCurrentWorkOrder.NewRow();
                    // Passed by ref, so whatever InitializeNewRow leaves in columnRanges is what
                    // the next row's call receives.
                    InitializeNewRow(newRow, ref columnRanges);
                    _dtCurrentWorkOrder.Rows.Add(newRow);
                }

                //Add to DB.
                _dataManager.DynamicWorkOrderDataMan.AddRecords(_dtCurrentWorkOrder, "WorkOrderID");

                // Reloading happens before the grid moves to the last visible row, so the move
                // lands on the rows just saved.
                RefreshWorkOrderData();
                //Ensure that the newly added data is displayed.
                gridView1.MoveLastVisible();
            }
        }

        /// <summary>
        /// Runs only after the user answers Yes. The selected IDs are deleted in chunks of at most
        /// 100 per database call. An empty selection skips the loop but still reloads the grid.
        /// </summary>
        public void RemoveRecord()
        {
            if (XtraMessageBox.Show(Resources.RemoveRecordsPrompt, Resources.Question, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
            {
                var selectedWorkOrderIDType = GetSelectedWorkOrderIDs();

                while (selectedWorkOrderIDType.Count > 0)
                {
                    // Chunk size is the smaller of the remaining count and 100. For example, 250
                    // selected IDs give chunks of 100, 100 and 50, so three RemoveRecords calls.
                    var numWorkOrderIDs = (selectedWorkOrderIDType.Count < 100) ? selectedWorkOrderIDType.Count : 100;
                    var workOrderIDsToDelete = new object[numWorkOrderIDs];
                    selectedWorkOrderIDType.CopyTo(0, workOrderIDsToDelete, 0, numWorkOrderIDs);
                    // Dropping the copied IDs from the front of the list is what makes the loop
                    // end once every chunk has been sent.
                    selectedWorkOrderIDType.RemoveRange(0, numWorkOrderIDs);
                    _dataManager.DynamicWorkOrderDataMan.RemoveRecords(_currentWorkOrder.Name, "WorkOrderID", new List<object>(workOrderIDsToDelete));
                }

                RefreshWorkOrderData();
            }
        }

        /// <summary>
        /// Skipped entirely unless both an encoder name and a technology plugin are selected.
        /// Pending keys and missing plugin applets are uploaded first. For encoder names containing
        /// "5127", the user then picks printer settings. If a named printer setting is present, a
        /// card is docked, the card is read on a worker thread, and the finally block ejects or
        /// returns the card.
        /// </summary>
        public void GetCardInfo()
        {
            if ((!String.IsNullOrEmpty(SelectedEncoderName)) && (SelectedTechPlugin != null))
            {
                EncoderKeyManager samKeyMan = new EncoderKeyManager(DataManager, SelectedEncoderEngineID(), SelectedEncoderName);
                samKeyMan.UploadUnloadedDbKeysToEncoderOnThread(this.ParentForm, new List<String>(0));


                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    if (!PluginManager.Instance.AppletDllsExistOnSam(SelectedEncoderName, SelectedTechPlugin.PluginName))
                        StartUploadingPluginAppletDllsToSamThread(new List<String>(new String[] { SelectedTechPlugin.PluginName }));

                    // Only an OK result stores the chosen setting and clears the error/cancel
                    // flag. Any other result returns from the method here, before the docking
                    // stage and before the cleanup in the later finally block.
                    if (SelectedEncoderName != null && SelectedEncoderName.Contains("5127"))
                    {
                        using (PrinterSelectForm psettings = new PrinterSelectForm(true))
                        {
                            WorkOrderPrinterSetting selectedSetting = WorkOrderPrinterSettings.GetPrinterSettingByWorkOrderID(MostRecentlyOpenedWorkOrderID);
                            if (selectedSetting != null)
                            {
                                psettings.WorkOrderPrinterSetting = selectedSetting;
                            }
                            if(psettings.ShowDialog(this.ParentForm) == DialogResult.OK)
                            {
                                _workOderExecutionErrorOrCancel = false;
                                _currentWorkOrderPrinterSetting = psettings.WorkOrderPrinterSetting;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Failures in key upload, applet upload or printer selection are only logged.
                    // Execution then continues into the docking stage.
                    Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
                }

                //Docking card to printer stage
                try
                {
                    // Docking happens only with a printer setting that has a printer name. Without
                    // one, control goes straight to reading the card.
                    if (_currentWorkOrderPrinterSetting != null && !String.IsNullOrEmpty(_currentWorkOrderPrinterSetting.PrinterName))
                    {
                        _printerDbSettings = ELBETO.AsureID.Printing.CardEncoding.GetPrinterSettings(_currentWorkOrderPrinterSetting.PrinterName, _currentWorkOrderPrinterSetting.PrinterName);

                        if (_printerDbSettings != null)
                        {
                            // EncodeAsync chooses between the sync-monitor job path and a
                            // dedicated docking thread.
                            if (_printerDbSettings.EncodeAsync)
                            {
                                SyncMonitor.Initialize();
                                SyncMonitor.SyncCommunicationEvent += new EventHandler<SyncCommunicationEventArgs>(SyncMonitor_SyncCommunicationEvent);
                                SyncMonitor.SyncPrinterErrorEvent += new EventHandler<PrinterEventArgs>(SyncMonitor_SyncPrinterErrorEvent);
                                SyncMonitor.SyncPrinterCancelEvent += new EventHandler<PrinterEventArgs>(SyncMonitor_SyncPrinterCancelEvent);

                                // The job type starts as UndockCard. "Prox" switches it to
                                // ReadProxCSN, and the two MIFARE plugin names switch it to
                                // ReadMifareCSN. Print is then OR-ed in unless the print mode is
                                // NoPrint, so "Prox" with printing gives ReadProxCSN | Print.
                                SyncJobType syncJobType = SyncJobType.UndockCard;
                                if (SelectedTechPlugin.PluginName == "Prox")
                                {
                                    syncJobType = SyncJobType.ReadProxCSN;
                                }
                                else if (SelectedTechPlugin.PluginName == "MIFARE Classic" || SelectedTechPlugin.PluginName == "MIFARE DESFire EV1")
                                {
                                    syncJobType = SyncJobType.ReadMifareCSN;
                                }

                                if (_currentWorkOrderPrinterSetting.PrintOption != PrintMode.NoPrint)
                                {
                                    syncJobType |= SyncJobType.Print;
                                }

                                //Set member variables that callbacks will update to indicate printer status.
                                _asyncEncodeInProgress = true;
                                // These flags are reset before BeginJob, so the wait loop below
                                // never reads a value left over from an earlier run.
                                _asyncEncodeCardDocked = false;
                                _asyncEncodePrinterReady = false;

                                try
                                {
                                    // If BeginJob throws, the method returns with the error flag
                                    // set and the in-progress flag still true. The finally block
                                    // then cancels all jobs at the printer and resets it.
                                    _asyncEncodeJobId = SyncMonitor.BeginJob(_currentWorkOrderPrinterSetting.PrinterName, syncJobType);
                                }
                                catch (Exception ex)
                                {
                                    _workOderExecutionErrorOrCancel = true;
                                    XtraMessageBox.Show(String.Format(Resources.ErrorStartingPrintEncodeJob, ex.Message), Resources.Error);
                                    Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
                                    return;
                                }
                            }
                            else
                            {
                                // The docking thread takes no arguments, so the plugin is passed
                                // to it through this field.
                                _currentWorkInstructionTechPlugin = SelectedTechPlugin;

                                //Sync Docking
                                Thread printerCardDockingThread = new Thread(
                                             new ThreadStart(PrinterCardDockingThread));
                                printerCardDockingThread.Name = "Work Order Manager Printer Card Docking Thread";
                                printerCardDockingThread.Start();
                            }

                            _progressDlg = new ProgressDialog(String.Format(Resources.DockingCardToPrinter_0, _currentWorkOrderPrinterSetting.PrinterName));
                            _progressDlg.AllowCancel = true;
                            _progressDlg.Text = Resources.DockingCard;
                            // The cycle length is EncodeDelay and the step is EncodeDelay / 20.
                            // For example, 4000 gives steps of 200.
                            _progressDlg.StartProgressCycle(_printerDbSettings.EncodeDelay, _printerDbSettings.EncodeDelay / 20);

                            if (_progressDlg.ShowDialog(this) == DialogResult.Cancel)
                            {
                                // Returning here still runs the finally block, where the set flag
                                // selects the cancel or eject branch.
                                _workOderExecutionErrorOrCancel = true;
                                return;
                            }

                            if (_printerDbSettings.EncodeAsync)
                            {
                                // After the dialog, the monitor is asked to take cards out. The
                                // loop then polls every 250 ms, for at most one minute, until a
                                // callback marks the card docked.
                                SyncMonitor.IssueSyncCommand(_asyncEncodeJobId, ApplicationToSyncCommand.TakeCardsOut);
                                DateTime start = DateTime.Now;
                                TimeSpan max = new TimeSpan(0, 1, 0);

                                while (!_asyncEncodeCardDocked)
                                {
                                    if (!_asyncEncodeInProgress || DateTime.Now - start > max)
                                    {
                                        // The in-progress flag is forced back to true so that the
                                        // finally block takes its error branch. That branch
                                        // cancels the jobs, resets the printer and shuts the async
                                        // operation down.
                                        _asyncEncodeInProgress = true;
                                        _workOderExecutionErrorOrCancel = true;
                                        return;
                                    }
                                    Thread.Sleep(250);
                                }
                            }
                        }
                    }

                    Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Information,
                        "Getting card info for {0}.", SelectedTechPlugin.PluginName);
                    // The dialog must exist before the worker thread starts, because that thread
                    // closes it through this field.
                    _encodingProgressDlg = new ProgressDialog(String.Format(Resources.DetectingCard, SelectedTechPlugin.PluginName));
                    Thread getCardInfoThread = new Thread(new ThreadStart(GetCardInfoInternal));
                    getCardInfoThread.Name = "Get Card Info Thread";
                    getCardInfoThread.Start();
                    using (_encodingProgressDlg)
                    {
                        _encodingProgressDlg.StartProgressCycle(10000, 500);
                        // ShowDialog blocks here until the worker closes the dialog or the user
                        // cancels. Cancel is only logged; nothing here signals the worker thread.
                        if (_encodingProgressDlg.ShowDialog(this.ParentForm) == DialogResult.Cancel)
                        {
                            Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Information,
                                "Cancelled getting card info for {0}.", SelectedTechPlugin.PluginName);
                        }
                    }

                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;

                    // Cleanup applies only to "5127" encoders with a named printer. With no error,
                    // a print job named with _cnPrintJobId is sent, and an async job is also told
                    // to return cards and shut down. An error with an async job cancels and resets
                    // the printer. An error without an async job sends the printer's eject
                    // command.
                    if (SelectedEncoderName != null && SelectedEncoderName.Contains("5127") && _currentWorkOrderPrinterSetting != null && !String.IsNullOrEmpty(_currentWorkOrderPrinterSetting.PrinterName))
                    {
                        if(!_workOderExecutionErrorOrCancel)
                        {
                            PrintDocument pdoc = new PrintDocument();
                            pdoc.PrintController = new StandardPrintController();
                            pdoc.PrinterSettings.PrinterName = _currentWorkOrderPrinterSetting.PrinterName;
                            pdoc.DocumentName = "GetCardInfoEjectCard_" + _cnPrintJobId.ToString();
                            pdoc.Print();

                            if(_asyncEncodeInProgress)
                            {
                                SyncMonitor.IssueSyncCommand(_asyncEncodeJobId, ApplicationToSyncCommand.ReturnCards);
                                ShutdownAsynchronousPrintEncodeOperation();
                            }
                        }
                        else if (_workOderExecutionErrorOrCancel && _asyncEncodeInProgress)
                        {
                            SyncMonitor.CancelAllJobsAtPrinter(_currentWorkOrderPrinterSetting.PrinterName);
                            SyncMonitor.ResetPrinter(_currentWorkOrderPrinterSetting.PrinterName);
                            ShutdownAsynchronousPrintEncodeOperation();
                        }
                        else if(!_asyncEncodeInProgress)
                        {
                            // Settings are fetched again by printer name because this branch needs
                            // the stored eject command bytes.
                            Printer PrinterSettings = ELBETO.AsureID.Printing.CardEncoding.GetPrinterSettings(_currentWorkOrderPrinterSetting.PrinterName, _currentWorkOrderPrinterSetting.PrinterName);
                            if (PrinterSettings != null)
                            {
                                PrinterHelper.SendBytesToPrinter(_currentWorkOrderPrinterSetting.PrinterName, "", PrinterSettings.EjectCmd);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread. If the SAM communication mutex is not obtained, nothing runs
        /// and the progress dialog stays open until the user cancels it. An empty secure channel
        /// key skips the reads, but the finally block still closes the dialog and releases the
        /// mutex.
        /// </summary>
        private void GetCardInfoInternal()
        {
            //Get the SAM communication mutex first so that the thread will block until other threads release their
            //communication with the encoder device.
            if (GetSamCommunicationMutex())
            {
                try
                {
                    string secureChannelKey = SamAuthentication.CurrentSam.GetSecureChannelKey();

                    if (!String.IsNullOrEmpty(secureChannelKey))
                    {
                        //the following gets the card info, csn, etc.
                        string csnHexString = Helper.ByteArrayToHexString(SelectedTechPlugin.ReadCSN(SelectedEncoderName, secureChannelKey));
                        string configDesc = SelectedTechPlugin.GetCardConfigurationDescription(SelectedEncoderName, secureChannelKey);
                        string cardInfo;
                        SelectedTechPlugin.GetCardInfo(SelectedEncoderName, secureChannelKey, out cardInfo);
                        // The configuration description and the card info are joined with a
                        // newline into the detail text of the message.
                        string finalCardInfo = String.Format("{0}{1}{2}", configDesc, Environment.NewLine, cardInfo);

                        // Closing the dialog first means the result box appears only after the
                        // progress dialog is gone.
                        CloseProgressDialog(_encodingProgressDlg, DialogResult.OK);

                        // Invoke runs the message box on the UI thread and waits for it. The
                        // worker therefore keeps the SAM mutex until the user dismisses the box.
                        this.Invoke(new MethodInvoker(delegate()
                        {
                            // The "unable to connect" message is chosen only when both the CSN and
                            // the configuration description are empty. An empty card info alone
                            // still shows the result box.
                            if (String.IsNullOrEmpty(csnHexString) && String.IsNullOrEmpty(configDesc))
                            {
                                XtraMessageBox.Show("Unable to connect to \"" + SelectedTechPlugin.PluginName + "\" card.",
                                    Resources.CardInfoCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                XtraMessageBox.Show(String.Format(Resources.CardInfoMessage, csnHexString, Environment.NewLine, finalCardInfo),
                                    Resources.CardInfoCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }));
                    }
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
                }
                finally
                {
                    CloseProgressDialog(_encodingProgressDlg, DialogResult.OK);
                    ReleaseSamCommunicationMutex();
                }
            }
        }

        /// <summary>
        /// Collects, for the SAM engine ID of the selected encoder, all known keys, key set items
        /// and customer keys. These are bundled with the encoder name, the format manager and this
        /// control itself. The engine ID is looked up once for each of the three key queries.
        /// </summary>
        private WorkOrderExecuteInfo BuildWorkOrderExecuteInfo()
        {
            var crossAppDomainWODM = new WorkOrderExecuteInfo(
                    SelectedEncoderName,
                    DataManager.KeyManager.RetrieveAllKnownKeys(SamManager.GetSamEngineID(SelectedEncoderName)),
                    DataManager.KeyManager.RetrieveAllKeySetItems(SamManager.GetSamEngineID(SelectedEncoderName)),
                    ELBETO.UniversalProgrammer.Base.Key.RetrieveAllCustomerKeys(SamManager.GetSamEngineID(SelectedEncoderName),
                        DataManager.KeyManager, SelectedEncoderName, true),
                    DataManager.FormatManager,
                    this);

            return crossAppDomainWODM;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// ExecuteWorkOrder acts on the grid selection, so selecting every row first makes it run
        /// over all records in the work order.
        /// </summary>
        public void ExecuteAllRecordsInWorkOrder(String secureChannelKey)
        {
            gridView1.SelectAll();
            ExecuteWorkOrder(secureChannelKey,false);
        }
        #endregion

    }
}
