/*
 * Runs the worker-thread side of a work-order control: docking a card at a printer's encoding
 * station, printing a card number and waiting for its spooler job, and encoding or reading back a
 * card through a card-technology plugin under a shared SAM mutex. It also matches read-back data
 * to a grid row. Workers report through the shared progress dialog, closing it with OK or Cancel,
 * and through the status bar. Shared flags link them: _workOderExecutionErrorOrCancel stops the
 * card-wait loop, and _asyncEncodeInProgress decides whether a finished print is reported to
 * SyncMonitor or awaited in the spooler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template;
using ELBETO.Laser.Synchronizer;
using ELBETO.PACSFormat;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;
using Logging = ELBETO.UniversalProgrammer.Base.Logging;
using ELBETO.UniversalProgrammer.WorkOrderControl.Properties;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;



namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    public partial class WorkOrderManagerControl : UserControl, IUniversalEncoderControl, ICrossAppDomainProgressNotifier
    {
        #region Private Methods

        #region Worker Thread Functions

        /// <summary>
        /// Moves a card to the encoding station for the current plugin's technology and then closes
        /// the progress dialog. Nothing is moved when no plugin is selected or the error/cancel
        /// flag is already set, but the final close with OK at the end of the method is still
        /// reached on every path.
        /// </summary>
        private void PrinterCardDockingThread()
        {
            if (_currentWorkInstructionTechPlugin != null && _workOderExecutionErrorOrCancel == false )
            {
                // Starts as Unknown, so any plugin name other than the three matched below is
                // passed on as Unknown; the names are compared exactly, including case.
                var dockCommand = PrinterDockCommandType.Unknown;
                if (_currentWorkInstructionTechPlugin.PluginName == "Prox")
                {
                    dockCommand = PrinterDockCommandType.ProxEncode;
                }
                else if (_currentWorkInstructionTechPlugin.PluginName == "MIFARE Classic" ||
                         _currentWorkInstructionTechPlugin.PluginName == "MIFARE DESFire EV1")
                {
                    // Both MIFARE plugins share the ISO dock command: "MIFARE DESFire EV1" yields
                    // IsoEncode, while "Prox" yields ProxEncode.
                    dockCommand = PrinterDockCommandType.IsoEncode;
                }
                // Cleared before docking, so when PrintCardNumberThread next checks this flag it
                // takes the spooler-polling path instead of sending PrintCompleted to SyncMonitor.
                _asyncEncodeInProgress = false;
                if (!CardEncoding.MoveCardToEncodingStation(dockCommand, _currentWorkOrderPrinterSetting.PrinterName,
                                                            _printerDbSettings))
                {
                    // A failed move closes the dialog with Cancel first; the OK close after this
                    // block follows on the same run.
                    CloseProgressDialog(_progressDlg, DialogResult.Cancel);
                }
                
            }
            CloseProgressDialog(_progressDlg, DialogResult.OK);
            
        }

        /// <summary>
        /// Prints one card number on the work order's printer. It then either hands completion to
        /// SyncMonitor or polls the spooler until the job is gone before closing the progress
        /// dialog. The page content is drawn by printCardNumber_PrintPage. _cnPrintJobId ties the
        /// document name to the job being waited for and is bumped after every run.
        /// </summary>
        private void PrintCardNumberThread()
        {
            // StandardPrintController sends the job without the printing-status window that
            // PrintDocument's default controller shows.
            var printDocument = new PrintDocument {PrintController = new StandardPrintController()};

            printDocument.PrintPage += printCardNumber_PrintPage;
            // The job id makes the spooler name unique per run, e.g. _cnPrintJobId 7 gives
            // "PrintCardNumber_7"; the wait loop below searches the queue for exactly this name.
            printDocument.DocumentName = "PrintCardNumber_" + _cnPrintJobId;
            // Landscape matches the drawing coordinates in RenderCardNumber, where X runs up to 82
            // mm and Y up to 52 mm, so the long side is the X axis.
            printDocument.DefaultPageSettings.Landscape = true;
            printDocument.PrinterSettings.Copies = 1;
            printDocument.PrinterSettings.Collate = false;
            printDocument.PrinterSettings.Duplex = Duplex.Simplex; //Card Printers are not duplex...
            printDocument.PrinterSettings.PrinterName = _currentWorkOrderPrinterSetting.PrinterName;

            //copy printer settings from the calibration dialog printer settings
            printDocument.PrinterSettings = _printerSettings;

            // PrintPage is raised once, because printCardNumber_PrintPage never sets HasMorePages,
            // so one page is sent.
            printDocument.Print();

            // In asynchronous print-and-encode mode the synchronizer is told the print is done and
            // the progress dialog stays open; SyncMonitor_SyncCommunicationEvent closes it when
            // the printer reports completion.
            if (_asyncEncodeInProgress)
            {
                SyncMonitor.IssueSyncCommand(_asyncEncodeJobId, ApplicationToSyncCommand.PrintCompleted);   
            }
            else
            {
                //ensure print job finished properly
                var jobName = "PrintCardNumber_" + _cnPrintJobId;
                bool jobIsComplete = false;
                // The loop has no delay or time limit; it repeats as fast as GetJobs returns until
                // the job leaves the queue or GetJobs throws.
                while (!jobIsComplete)
                {
                    try
                    {
                        // Each pass assumes completion and is proved wrong by any queued job whose
                        // document name equals jobName; the first pass that finds none, including
                        // an empty queue, ends the loop.
                        jobIsComplete = true;
                        // Reads the jobs queued on the work order's printer as JOB_INFO_2 records,
                        // whose pDocument holds the document name set above.
                        PrinterHelper.JOB_INFO_2[] jobs = PrinterHelper.GetJobs(_currentWorkOrderPrinterSetting.PrinterName);

                        foreach (var job in jobs)
                        {

                            if (job.pDocument == jobName)
                                jobIsComplete = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // If the queue cannot be read, the wait is abandoned after logging and the
                        // dialog is still closed with OK below.
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        break;
                    }
                }

                CloseProgressDialog(_progressDlg, DialogResult.OK);
            }
            // Incremented after every print in both modes, so the next run's document name differs
            // from any job still queued under the old name.
            _cnPrintJobId++;    
        }

        /// <summary>
        /// Reacts to synchronizer messages during asynchronous print-and-encode. The three
        /// PrinterComplete variants all mark the card as docked and close the dialog with OK.
        /// DoPrintCompleteNotify only records that the printer is ready. A load-card-feeder request
        /// closes the dialog and ends the asynchronous session, and any other command is ignored.
        /// </summary>
        void SyncMonitor_SyncCommunicationEvent(object sender, SyncCommunicationEventArgs e)
        {
            switch (e.Command)
            {
                case SyncToApplicationCommand.PrinterCompleteLeftEmptyHopper:
                case SyncToApplicationCommand.PrinterCompleteLeftFullHopper:
                case SyncToApplicationCommand.PrinterCompleteNotifyLeftFull:
                    _asyncEncodeCardDocked = true;
                    CloseProgressDialog(_progressDlg, DialogResult.OK);    
                    break;
                case SyncToApplicationCommand.DoPrintCompleteNotify:
                    // Only the flag changes here; the progress dialog stays open.
                    _asyncEncodePrinterReady = true;
                    break;
                case SyncToApplicationCommand.PrinterLoadCardFeederWithCards:
                    CloseProgressDialog(_progressDlg, DialogResult.OK);
                    // Called after closing the dialog, so the dialog result is OK even though the
                    // session is torn down and this handler unhooks itself.
                    ShutdownAsynchronousPrintEncodeOperation();
                    break;

            }
        }

        /// <summary>
        /// Ends the asynchronous print-and-encode session. It stops SyncMonitor, clears
        /// _asyncEncodeInProgress so later prints use the spooler wait, and detaches all three
        /// handlers so no further synchronizer events reach this control. It is called from the
        /// cancel and error handlers and from the load-card-feeder command.
        /// </summary>
        private void ShutdownAsynchronousPrintEncodeOperation()
        {
            SyncMonitor.Shutdown();
            _asyncEncodeInProgress = false;
//unhook event handlers from worker thread
            SyncMonitor.SyncCommunicationEvent -= SyncMonitor_SyncCommunicationEvent;
            SyncMonitor.SyncPrinterErrorEvent -= SyncMonitor_SyncPrinterErrorEvent;
            SyncMonitor.SyncPrinterCancelEvent -= SyncMonitor_SyncPrinterCancelEvent;
        }

        void SyncMonitor_SyncPrinterCancelEvent(object sender, PrinterEventArgs e)
        {
            // Logs the printer's cancel report (name, location, error code) at Information level
            // and tears down the session; the progress dialog is not closed here.
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Asynchronous print cancel event from printer \"{0}\" at location \"{1}\" with error code: {2}", e.PrinterName, e.Location, e.ErrorCode);
            ShutdownAsynchronousPrintEncodeOperation();
        }

        void SyncMonitor_SyncPrinterErrorEvent(object sender, PrinterEventArgs e)
        {
            // Same as the cancel handler but for printer error reports; the error code is only
            // logged, not shown to the user.
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Asynchronous print error event from printer \"{0}\" at location \"{1}\" with error code: {2}", e.PrinterName, e.Location, e.ErrorCode);
            ShutdownAsynchronousPrintEncodeOperation();
        }

        #endregion

        //Receive print notification events and draw on graphics object
        private void printCardNumber_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Draws the current _printObject with the work order's printer settings onto the page
            // graphics supplied by the print job.
            RenderCardNumber(e.Graphics, _currentWorkOrderPrinterSetting, _printObject);
        }

        /// <summary>
        /// Builds the printed text: the value's ToString, left-padded to MaxCharacters when
        /// FillUnusedLeadingSpace is set, then the prefix, then the suffix. For example 1234 with
        /// MaxCharacters 6, fill '0', prefix "ID" and suffix "-A" gives "001234", then "ID001234",
        /// then "ID001234-A". A null cardNumberObject throws on ToString.
        /// </summary>
        internal static string GenerateCardNumberString(WorkOrderPrinterSetting workOrderPrinterSetting,
                                                        object cardNumberObject)
        {
            string text = cardNumberObject.ToString();

            if (workOrderPrinterSetting.FillUnusedLeadingSpace)
            {
                // Padding counts only the value's own characters, not the prefix or suffix. A
                // value already as long as or longer than MaxCharacters gives a zero or negative
                // count, so nothing is added and nothing is cut.
                var numFill = workOrderPrinterSetting.MaxCharacters - text.Length;
                for (int i = 0; i < numFill; i++)
                {
                    // Each pass prepends one fill character, building the padding from the right.
                    text = workOrderPrinterSetting.FillUnusedLeadingSpaceChar + text;
                }
            }

            // Prefix and suffix go outside the padding, so they never reduce the fill count.
            if (workOrderPrinterSetting.UsePrefix)
            {
                text = workOrderPrinterSetting.Prefix + text;
            }
            if (workOrderPrinterSetting.UseSuffix)
            {
                text = text + workOrderPrinterSetting.Suffix;
            }

            return text;
        }

        /// <summary>
        /// Draws the card number text at one of four corners of the card, in millimetres. The text
        /// is measured first so right- and bottom-aligned positions can subtract its width or
        /// height. Font and brush are disposed after drawing.
        /// </summary>
        internal static void RenderCardNumber(Graphics g, WorkOrderPrinterSetting workOrderPrinterSetting, object cardNumberObject)
        {
            // Switching the page unit to millimetres makes every coordinate and the MeasureString
            // result below millimetres, so the 2, 82 and 52 constants are positions on the card.
            g.PageUnit = GraphicsUnit.Millimeter;
            using (var textFont = new Font(workOrderPrinterSetting.FontName, workOrderPrinterSetting.FontSize, workOrderPrinterSetting.FontStyle))
            {
                using (var textBrush = new SolidBrush(workOrderPrinterSetting.FontColor))
                {
                    string card = GenerateCardNumberString(workOrderPrinterSetting, cardNumberObject);
                    // The measured size drives both right alignment and bottom alignment.
                    var sizeF = g.MeasureString(card, textFont);
                    // Starts at (0,0); a TextPosition outside the four handled values leaves both
                    // coordinates at zero, the top-left corner.
                    var pointF = new PointF();

                    switch (workOrderPrinterSetting.TextPosition)
                    {
                        case TextPosition.LowerLeft:
                            pointF.X = 2.0f; //border 2mm
                            break;
                        case TextPosition.LowerRight:
                            // Right alignment ends the text at X 82: a 30 mm wide string starts at
                            // 52 mm.
                            pointF.X = 82.0f - sizeF.Width; //wcard width 82mm - border 2mm
                            break;
                        case TextPosition.TopLeft:
                            pointF.X = 2.0f; //border 2mm
                            break;
                        case TextPosition.TopRight:
                            pointF.X = 82.0f - sizeF.Width; //wcard width 82mm - border 2mm
                            break;
                    }

                    switch (workOrderPrinterSetting.TextPosition)
                    {
                        case TextPosition.LowerLeft:
                        case TextPosition.LowerRight:
                            // Bottom alignment ends the text at Y 52: a 5 mm tall string starts at
                            // 47 mm.
                            pointF.Y = 52.0f - sizeF.Height; //card height 52mm - 2mm border
                            break;
                        case TextPosition.TopLeft:
                        case TextPosition.TopRight:
                            pointF.Y = 2.0f;
                            break;

                    }



                    // DrawString treats pointF as the top-left of the text, which is why the width
                    // and height were subtracted for the right and lower positions.
                    g.DrawString(card, textFont, textBrush, pointF);
                }
            }
        }


        /// <summary>
        /// For a read-back instruction, finds the grid row that matches the data read from the
        /// card, then selects and focuses it. A message box reports a full match, a partial match
        /// (value matched but not the card serial number) or a failure. Inline or access-format
        /// data is decoded into format-parameter values and matched on every parameter. Other data
        /// goes through a custom-format plugin and is matched on one configured field, with an
        /// optional CSN check. Any other instruction type does nothing.
        /// </summary>
        private void LocateRecord(IWorkOrderInstruction workInstruction)
        {
            if (workInstruction.InstructionType == WorkInstructionType.ReadBack)
            {
                // Inline data and data using the access-format option are decoded by format
                // parameters; everything else is treated as a custom format in the else branch.
                if (workInstruction.DataType == DataType.Inline || workInstruction.CustomInfo.UseElbetoAccessFormat)
                {
                    if (workInstruction.Data != null && workInstruction.Data != null)
                    {
                        string formatErrorMessage;
                        // Decodes the raw card data by the instruction's format name into values
                        // keyed by ParamID; on failure formatErrorMessage carries the reason shown
                        // below.
                        var formatDdictionary = DataManager.FormatManager.ParseFormatDataBytes(
                                    workInstruction.Data,
                                    workInstruction.FormatInfo.FormatName,
                                    out formatErrorMessage);

                        // The decode is only used when it yields exactly one value per format
                        // parameter; a null result or any count mismatch takes the error branch
                        // instead.
                        if (formatDdictionary != null && formatDdictionary.Count == workInstruction.FormatInfo.FormatParams.Count)
                        {
                            // Only the first parameter flagged as card number is searched on:
                            // every path inside that branch leaves the loop or the method.
                            foreach (FormatParameter fp in workInstruction.FormatInfo.FormatParams)
                            {
                                //use the Card Number value in the format to locate the record
                                if (fp.IsCardNumber)
                                {
                                    //must find the format parameter in the dictionary
                                    if (!formatDdictionary.ContainsKey(fp.ParamID) )
                                    {
                                        // A card-number parameter missing from the decoded values
                                        // ends the search with no message at all.
                                        break;
                                    }

                                    var rowLocated = false;

                                    //locate by display text requires a starting row
                                    var currentRow = gridView1.GetRowHandle(0);

                                    //get valid column name
                                    var columnName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(fp.ParamName);

                                    //get column reference
                                    var column = gridView1.Columns.ColumnByFieldName(columnName);
                                    // Without a grid column for the card-number parameter, no row
                                    // is searched and the failure message below is shown.
                                    if (column != null)
                                    {
                                        // Each pass finds the next row from currentRow whose
                                        // card-number cell shows the decoded value and checks the
                                        // remaining parameters on it. On a mismatch it moves to
                                        // the next visible row and searches again, which handles
                                        // several rows sharing one card number.
                                        while (gridView1.IsValidRowHandle(currentRow))
                                        {
                                            currentRow = gridView1.LocateByDisplayText(
                                                currentRow,
                                                column,
                                                formatDdictionary[fp.ParamID].ToString()
                                                );

                                            if (gridView1.IsValidRowHandle(currentRow))
                                            {
                                                // Set on the card-number hit and cleared by the
                                                // first other parameter whose displayed cell text
                                                // differs from the decoded value's ToString.
                                                rowLocated = true;
                                                //LocateByDisplayText uses the first record in the table that equals the search string
                                                //need to iterate through all the equal records since the additional format values may need to match
                                                foreach (FormatParameter fp2 in workInstruction.FormatInfo.FormatParams)
                                                {
                                                    if (fp2.IsCardNumber == false)
                                                    {
                                                        //get value from actual data
                                                        var actualValue = formatDdictionary[fp2.ParamID].ToString();
                                                        //get row value 
                                                                    //Gridview has an issue with column names that overlap and are cut off
                                                                    //column names are expected to be a unquie
                                                        var columnName2 = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(fp2.ParamName);
                                                        var tableCell = gridView1.GetRowCellDisplayText(currentRow, columnName2);
                                                        // The comparison is on display text, so a cell
                                                        // formatted differently from the decoded number's
                                                        // ToString, such as with leading zeros, counts as a
                                                        // mismatch.
                                                        if (tableCell != actualValue)
                                                        {
                                                            //not a match continue search for a record
                                                            rowLocated = false;
                                                            break;
                                                        }
                                                    }
                                                }

                                                if (rowLocated)
                                                {
                                                    // The previous selection is cleared so only the
                                                    // matched row ends up selected and focused.
                                                    gridView1.ClearSelection();
                                                    gridView1.FocusedRowHandle = currentRow;
                                                    gridView1.SelectRow(currentRow);

                                                    string dataInfo = BuildFormatValueDescriptionString(workInstruction, formatDdictionary);
                                                    // The plugin may be absent from PluginManager; a
                                                    // null plugin is handled in the message choice
                                                    // below.
                                                    var plugin = PluginManager.Instance.PluginList.ContainsKey(workInstruction.PluginID) ? PluginManager.Instance.PluginList[workInstruction.PluginID] : null;
                                                    object csnColValue = null;
                                                    // When no CSN column exists for this instruction,
                                                    // csnColValue stays null and only the plugin check
                                                    // can give full success.
                                                    var csnColName = GetCaseSensitiveColumnName(CreateCsnNameForWorkInstruction(workInstruction));
                                                    if (!string.IsNullOrEmpty(csnColName))
                                                    {
                                                        csnColValue = gridView1.GetRowCellValue(currentRow, csnColName);
                                                    }

                                                    // && binds tighter than ||, so full success means
                                                    // either a known plugin that does not support unique
                                                    // CSNs, or a CSN cell string equal to the hex string
                                                    // of the card's serial number. Anything else, such
                                                    // as an empty or different CSN cell, is reported as
                                                    // partial success.
                                                    if (plugin != null && !plugin.SupportsUniqueCSN ||
                                                        (csnColValue != null && csnColValue != DBNull.Value && csnColValue is string && (csnColValue as string) == Helper.ByteArrayToHexString(workInstruction.CardSerialNumber)))
                                                    {
                                                        // Reaching here with a null plugin requires the CSN
                                                        // match, so the CSN message is shown; a plugin
                                                        // without unique CSN support gets the plain success
                                                        // message.
                                                        if(plugin == null || plugin.SupportsUniqueCSN)
                                                            XtraMessageBox.Show(ParentForm,string.Format("{0}: {1}\n\n{2}", Resources.ReadBackSuccessWithMatchingCSN, csnColValue, dataInfo), Resources.Success);
                                                        else
                                                            XtraMessageBox.Show(ParentForm, string.Format("{0}:\n\n{1}", Resources.ReadBackSuccess, dataInfo), Resources.Success);
                                                    }
                                                    else
                                                    {
                                                        XtraMessageBox.Show(ParentForm, string.Format("{0}: \n\n{1}", Resources.ReadBackPartialSuccess, dataInfo), Resources.Success);
                                                    }

                                                    // Leaves the row-search loop; the break after it
                                                    // then exits the parameter loop and the method ends.
                                                    break;
                                                }
                                            }

                                            // Continues after the rejected row, so a later row
                                            // with the same card number but matching other
                                            // parameters can still be found.
                                            currentRow = gridView1.GetNextVisibleRow(currentRow);
                                        }
                                    }

                                    if (rowLocated)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        // Shown when no row passed the full comparison; the
                                        // decoded values are listed so the user can compare them
                                        // with the grid.
                                        string dataInfo = BuildFormatValueDescriptionString(workInstruction, formatDdictionary);
                                        XtraMessageBox.Show(ParentForm,string.Format("{0}:\n\n{1}",Resources.ReadBackFailed, dataInfo),Resources.ReadBackWorkOrder);
                                    }

                                    // Only reached after the failure message, since the success
                                    // path breaks out above.
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // A null decode or a value-count mismatch shows the parser's message
                            // as an error, and no row is searched.
                            XtraMessageBox.Show(string.Format("{0} {1}",formatErrorMessage, Resources.SeeLogFileForDetails),Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                else //custom format:  use the configurable field to find a match
                {
                    if (workInstruction.Data != null && workInstruction.Data != null)
                    {
                        // The custom data plugin is looked up by the instruction's custom
                        // PluginID; its formatter turns the raw data into the single text value to
                        // search for.
                        var customFormatInfo = CustomDataPluginManager.CustomDataPluginTable[workInstruction.CustomInfo.PluginID];
                        var customFormat = customFormatInfo.GetCustomFormatter();
                        // Called with a null format string, the raw data, and the formatter itself
                        // as the third argument; the result is the display text searched for in
                        // the grid.
                        var searchForValue = customFormat.Format(null, workInstruction.Data, customFormat);

                        var columnMatchFound = false;
                        var csnMatchFound = false;
                        // -1 is not a valid row handle; it is replaced by a real handle whenever a
                        // value match is found.
                        var searchRowHandle = -1;
                        // Holds the CSN string of the last row checked; it is only shown after a
                        // CSN match, when it equals the card's hex serial number.
                        var csnLocatedByCsnValue = string.Empty;

                        //use the custom info, use format and configurable field to locate the record - Must use List Name as well if present
                        var columnName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(workInstruction.CustomInfo.FieldName);
                        var column = gridView1.Columns.ColumnByFieldName(columnName);
                        //get column reference
                        if (column != null)
                        {
                            // An empty CSN column name means the plugin stores no CSN, so the
                            // first value match is accepted.
                            var csnColName = GetCaseSensitiveColumnName(CreateCsnNameForWorkInstruction(workInstruction));

                            var currentRow = gridView1.GetRowHandle(0);
                            // The search continues past rows whose value matches but whose CSN
                            // does not, keeping the latest such row in searchRowHandle as a
                            // fallback.
                            while(gridView1.IsValidRowHandle(currentRow))
                            {
                                currentRow = gridView1.LocateByDisplayText(
                                    currentRow,
                                    column,
                                    searchForValue
                                    );
                                //if the CSN compare doesn't work out, we'll match at least the column value
                                if (gridView1.IsValidRowHandle(currentRow))
                                {
                                    columnMatchFound = true;
                                    searchRowHandle = currentRow;

                                    if (string.IsNullOrEmpty(csnColName))
                                    {
                                        //this plugin doesn't (didn't) place the CSN into a column.
                                        //nothing more to compare against
                                        break;
                                    }

                                    var csnObj = gridView1.GetRowCellValue(currentRow, csnColName);
                                    // Only a string CSN cell is compared; null, DBNull or other
                                    // types just move the search on.
                                    if (csnObj != null)
                                    {
                                        if (csnObj is string)
                                        {
                                            csnLocatedByCsnValue = (string)csnObj;
                                            if (csnLocatedByCsnValue == Helper.ByteArrayToHexString(workInstruction.CardSerialNumber))
                                            {
                                                csnMatchFound = true;
                                                searchRowHandle = currentRow;
                                                break;
                                            }
                                        }
                                    }
                                    // Moves the start one handle past the row just checked before
                                    // the next locate.
                                    currentRow++;
                                }
                            }
                        }

                        // A value match alone is enough to select a row; the CSN result only
                        // decides which message is shown.
                        if (csnMatchFound || columnMatchFound)
                        {
                            gridView1.ClearSelection();
                            gridView1.FocusedRowHandle = searchRowHandle;
                            gridView1.SelectRow(searchRowHandle);

                            var plugin = PluginManager.Instance.PluginList.ContainsKey(workInstruction.PluginID) ? PluginManager.Instance.PluginList[workInstruction.PluginID] : null;
                            if (csnMatchFound)
                            {
                                XtraMessageBox.Show(ParentForm,
                                                    string.Format("{0}: {1}\n\n{2}={3}",Resources.ReadBackSuccessWithMatchingCSN,
                                                                                        csnLocatedByCsnValue,
                                                                                        columnName,
                                                                                        searchForValue), 
                                                    Resources.Success);
                                
                            }
                            else
                            {
                                //if plugin doesn't use CSN
                                if (columnMatchFound && plugin != null && plugin.SupportsUniqueCSN == false)
                                {
                                    XtraMessageBox.Show(ParentForm,
                                                        string.Format("{0}:\n\n{1}={2}",Resources.ReadBackSuccess,
                                                                                            columnName,
                                                                                            searchForValue),
                                                        Resources.Success);
                                }
                                else
                                {
                                    XtraMessageBox.Show(ParentForm,
                                                        string.Format("{0}:\n\n{1}={2}",Resources.ReadBackPartialSuccess,
                                                                                                  columnName,
                                                                                                  searchForValue),
                                                        Resources.Success);
                                }
                            }



                        }
                        else
                        {
                            // No row matched the value, or the configured field has no grid
                            // column.
                            XtraMessageBox.Show(ParentForm,
                                                string.Format("{0}:\n\n{1}={2}",Resources.ReadBackFailed,
                                                                                columnName,
                                                                                searchForValue),
                                                Resources.ReadBackWorkOrder);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists each format parameter as Name=value on its own line, with an empty value when the
        /// decoded values lack its ParamID, then an optional PIN line without a trailing newline.
        /// For example, parameters FC and CN decoded as 10 and 12345 give "FC=10" and "CN=12345" on
        /// two lines.
        /// </summary>
        private string BuildFormatValueDescriptionString(IWorkOrderInstruction workInstruction, IDictionary<string, ulong> formatDic)
        {
            var sb = new StringBuilder();
            foreach (var fp2 in workInstruction.FormatInfo.FormatParams)
            {
                sb.Append(string.Format("{0}={1}{2}",
                    fp2.ParamName,
                    formatDic.ContainsKey(fp2.ParamID) ? formatDic[fp2.ParamID].ToString() : string.Empty,
                    Environment.NewLine));
            }
            // The PIN is only listed for instructions that support PIN entry; a null PIN prints as
            // "PIN=".
            if (workInstruction.SupportsPINEntry)
            {
                sb.Append(string.Format("PIN={0}",
                    workInstruction.PIN != null ? workInstruction.PIN : string.Empty));
            }

            return sb.ToString();
        }
        #endregion



        //********************************************
        //
        //    WORKER THREAD
        //
        //********************************************
        #region Worker Thread

        private void ExecuteWorkOrderEncoding(object encodeInfoObj)
        {
            // Worker-thread body for one work instruction. It takes the SAM mutex, makes sure the
            // encoder holds the keys the instruction needs, and waits up to a minute for a
            // suitable card. It then runs the instruction and reports the result through the
            // status bar and the progress dialog. Any argument that is not an EncodeInfo is
            // ignored, and every exception is caught and logged so none escapes the thread.
            try
            {
                string errorMsg = string.Empty;
                bool successful = false;

                if (encodeInfoObj is EncodeInfo)
                {
                    var timedOut = false;
                    var encoderEngineSelectedId = SelectedEncoderEngineID();

                    EncodeInfo encodeInfo = encodeInfoObj as EncodeInfo;
                    IWorkOrderInstruction workInstruction = encodeInfo.WorkInstruction;
                    ProgressDialog encodingProgressDlg = encodeInfo.ProgressDlg;

                    // If the mutex is not obtained, the whole encoding block is skipped;
                    // successful stays false, so unless the cancel flag is set the error branch
                    // below runs with an empty errorMsg.
                    if (GetSamCommunicationMutex())
                    {
                        try
                        {
                            if (PluginManager.Instance.PluginList.ContainsKey(workInstruction.PluginID))
                            {
                                // The key lists are loaded on first use and cached in fields;
                                // later calls reuse them, and keys moved to or from the encoder
                                // below are added to the same lists.
                                if (_knownKeys == null)
                                {
                                    _knownKeys = DataManager.KeyManager.RetrieveAllKnownKeys(encoderEngineSelectedId);
                                }

                                if (_keySetItems == null)
                                {
                                    _keySetItems = DataManager.KeyManager.RetrieveAllKeySetItems(encoderEngineSelectedId);
                                }

                                if (_customKeys == null)
                                {
                                    _customKeys = DataManager.KeyManager.RetrieveAllCustomerKeys(encoderEngineSelectedId);
                                }

                                var samKeyInventory = new EncoderKeyManager(DataManager, encoderEngineSelectedId, SelectedEncoderName);

                                // The key manager raises status updates on this worker thread;
                                // Invoke runs the dialog update on the control's UI thread and
                                // waits for it.
                                samKeyInventory.StatusUpdate +=
                                    (statusMessage, keysComplete, totalKeys) => 
                                        InvokableControl.Invoke((MethodInvoker) 
                                            (()=>
                                        {
                                            encodingProgressDlg.Message = statusMessage; 
                                        }));
                                
                                // In read-back mode no progress notifier is passed (null);
                                // otherwise this control receives progress from the instruction.
                                var executeInfo = new WorkOrderExecuteInfo(SelectedEncoderName, _knownKeys, _keySetItems, _customKeys, DataManager.FormatManager,encodeInfo.ReadBackMode ? null : this);
                                executeInfo.PreviousWorkInstructions = encodeInfo.PreviousWorkInstructions;

                                //Operations that are expensive are:
                                //  1) Downloading keys that are in the encoder-key-set but not in the encoder's key inventory
                                //  2) Downloading keys referenced by the download instruction's FormatParam file 
                                //       - but not in the key inventory.  Here we will store key sets that are downloaded but
                                //         not in the encoder's inventory.
                                IList<string> missingFormatKeyIds;
                                IList<Key> downloadedCustomerKeys, uploadedCustomerKeys;
                                IList<IKeySetItem> downloadedKeySetItems;

                                // Makes sure the encoder holds every key the instruction
                                // references; the out lists report what was moved, so the cached
                                // lists are updated here without being reloaded.
                                if (samKeyInventory.UploadUnloadedDbKeysToEncoder(ParentForm,
                                    workInstruction.GetReferencedKeyInfo(executeInfo, out missingFormatKeyIds),
                                    missingFormatKeyIds, 
                                    out downloadedKeySetItems,
                                    out downloadedCustomerKeys,
                                    out uploadedCustomerKeys))
                                {
                                    foreach (var customerKey in downloadedCustomerKeys)
                                    {
                                        _customKeys.Add(customerKey);
                                    }

                                    foreach (var uploadedKey in uploadedCustomerKeys)
                                    {
                                        _knownKeys.Add(uploadedKey);
                                    }

                                    // Key set items are deduplicated by KeyOID. One whose KeyOID
                                    // already appears in _keySetItems is skipped, so downloading
                                    // OIDs 5 and 9 when 5 is cached adds only 9, wrapped in a new
                                    // KeySetItem.
                                    foreach (var downloadedKsi in downloadedKeySetItems)
                                    {
                                        var newRow = true;
                                        foreach (var existingKsi in _keySetItems)
                                        {
                                            if(existingKsi.KeyOID == downloadedKsi.KeyOID)
                                            {
                                                newRow = false;
                                                break;
                                            }
                                        }
                                        if(newRow)
                                            _keySetItems.Add(new KeySetItem(downloadedKsi));
                                    }
                                }
                                
                                //if not 1st work instruction, need to wait for new card
                                //or last instruction if in batch execute mode
                                var timer = DateTime.Now;
                                // The card wait is limited to one minute from the timer start;
                                // polling every 250 ms gives about 240 attempts before the timeout
                                // sets the shared cancel flag.
                                var timeoutTimespan = new TimeSpan(0, 1, 0);
                                var secureChannelKey = SamAuthentication.CurrentSam.GetSecureChannelKey(); //Get SCK once here for the operation  (Retrieving it this way is expensive - making WMI call)

                                // Starts as the no-card value until a successful connect fills in
                                // the real card id.
                                var uniqueCardIdBuffer = NO_CARD_ON_READER;

                                // Leaves the loop on cancel, timeout, or a card accepted for this
                                // instruction. A failed connect shows the detecting message. A
                                // later instruction in batch mode without prompting keeps the card
                                // already on the reader. Otherwise a card is only accepted when
                                // its id differs from the last encoded card, so the same card left
                                // on the reader triggers the place-next-card prompt.
                                while (!_workOderExecutionErrorOrCancel)
                                {
                                    if (DateTime.Now - timer > timeoutTimespan)
                                    {
                                        timedOut = true;
                                        // Timing out reuses the cancel flag, so the execute step
                                        // is skipped and the cancelled branch below runs, with
                                        // timedOut choosing the timeout message.
                                        _workOderExecutionErrorOrCancel = true; //built in cancel
                                        break;
                                    }

                                    // Connects through the instruction's plugin with the secure
                                    // channel key; uniqueCardIdBuffer receives the card's id when
                                    // the connect succeeds.
                                    if (!PluginManager.Instance.PluginList[workInstruction.PluginID].ConnectToCard(SelectedEncoderName, secureChannelKey, out uniqueCardIdBuffer))
                                    {
                                        if (_workOderExecutionErrorOrCancel == true)
                                            break;

                                        Notify(string.Format(Resources.DetectingCard, encodeInfo.TechPlugin.PluginName), _encodingProgressDlg.PercentComplete);
                                    }
                                    else if (!encodeInfo.IsFirstWorkInstruction && PromptUserDuringBatchExecuteCheckEdit != true)
                                        break; //automatically move onto next item



                                    else
                                    {
                                        //Make sure that a new card is on the socket
                                        if (!Helper.CompareBytes(uniqueCardIdBuffer, _lastEncodedUniqueCardId))
                                        {
                                            //save last card id for the next time we test
                                            _lastEncodedUniqueCardId = uniqueCardIdBuffer;
                                            break;  //new card, done here!
                                        }
                                        else
                                            InvokableControl.Invoke((MethodInvoker)(() =>
                                                {
                                                    // The same card is still on the reader: the user is
                                                    // asked for the next card, and polling continues
                                                    // until a different card appears or the timeout is
                                                    // reached.
                                                    encodingProgressDlg.Message = Resources.PlaceNextCardOnReader;
                                                }));
                                    }
                                    // The pause between polls also sets how finely the one-minute
                                    // limit is checked.
                                    System.Threading.Thread.Sleep(250);
                                }

                                // Checked again because the loop also ends on cancel or timeout;
                                // only an accepted card runs the instruction.
                                if (!_workOderExecutionErrorOrCancel)
                                {
                                    if (encodingProgressDlg != null)
                                    {
                                        Notify(encodeInfo.ReadBackMode
                                                   ? Resources.ReadingBackCard
                                                   : string.Format("{0} \"{1}\"", Resources.WorkOrderInstructionExecuting, workInstruction.Description), _encodingProgressDlg.PercentComplete);

                                    }

                                    // errorMsg is only read in the failure branch below, when
                                    // Execute returns false.
                                    successful = workInstruction.Execute(executeInfo, out errorMsg);
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        }
                        finally
                        {
                            // Released in finally, so an exception in key handling or execution
                            // cannot leave the SAM mutex held for other threads.
                            ReleaseSamCommunicationMutex();
                        }

                    }

                    // Result reporting runs after the mutex is released; cancel or timeout takes
                    // precedence over success.
                    if (_workOderExecutionErrorOrCancel)
                    {
                        UpdateStatusBar(timedOut
                            ? Resources.ErrorCardDetectionTimeoutExceeded
                            : Resources.OperationCancelled);

                        if (encodingProgressDlg != null)
                        {
                            encodingProgressDlg.DialogResult = DialogResult.Cancel;
                        }
                    }
                    else if (successful)
                    {
                        UpdateStatusBar(string.Format(
                            "{0} \"{1}\"",
                            Resources.WorkInstructionExecutionSuccessful,
                            workInstruction.Description));
                        if (encodingProgressDlg != null)
                        {
                            encodingProgressDlg.DialogResult = DialogResult.OK;
                        }
                    }
                    else
                    {
                        // The error box is shown on the UI thread, and Invoke blocks this worker
                        // until the user dismisses it, so the status bar and dialog updates follow
                        // afterwards.
                        InvokableControl.Invoke((MethodInvoker)(() =>
                            {
                                XtraMessageBox.Show(errorMsg, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }));
                        UpdateStatusBar(errorMsg);
                        if (encodingProgressDlg != null)
                        {
                            encodingProgressDlg.DialogResult = DialogResult.Cancel;
                        }
                    }

                    //Close dialog if still open    
                    if (encodingProgressDlg != null)
                    {
                        // Skipped when the dialog has already been disposed; otherwise Close runs
                        // on the UI thread through Invoke.
                        if (!encodingProgressDlg.IsDisposed)
                        {
                            InvokableControl.Invoke((MethodInvoker)(() =>
                                {
                                    encodingProgressDlg.Close();
                                }));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the mutex block, including those from the Invoke calls,
                // so the worker thread ends without an unhandled exception.
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
        }

        #endregion

        /// <summary>
        /// Reads the card serial number through each instruction's plugin, after giving every
        /// instruction the secure channel key. Instruction types are copied first and written back
        /// in the finally block. As a result, each instruction copied before any failure ends with
        /// the type it had on entry, whatever happens during the reads.
        /// </summary>
        public void LocateCard(string secureChannelKey)
        {
            var workInstructionTypes = new List<WorkInstructionType>(_currentWorkOrder.WorkInstructions.Count);
            try
            {
                foreach (var workInstruction in _currentWorkOrder.WorkInstructions)
                {
                    //make a copy of the Work Instruction Type
                    workInstructionTypes.Add(workInstruction.InstructionType);
                    workInstruction.SecureChannelKey = secureChannelKey;

                    //get a CSN - use a card technolgy plugin
                    if (PluginManager.Instance.PluginList.ContainsKey(workInstruction.PluginID))
                    {
                        var plugin = PluginManager.Instance.PluginList[workInstruction.PluginID];
                        // Each read holds the SAM mutex only for its own call; a failed acquire
                        // skips that instruction's read silently.
                        if (GetSamCommunicationMutex())
                        {
                            try
                            {
                                // The return value is not used; an exception is logged, and the
                                // loop moves on to the next instruction.
                                plugin.ReadCSN(SelectedEncoderName, secureChannelKey);
                            }
                            catch (Exception ex)
                            {
                                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                            }
                            finally
                            {
                                ReleaseSamCommunicationMutex();
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
            finally
            {
                //restore the Work Instruction Type state
                for (var i = 0; i < _currentWorkOrder.WorkInstructions.Count; i++ )
                {
                    // The count guard covers a failure partway through the loop: instructions
                    // whose type was never copied are left unchanged.
                    if(workInstructionTypes.Count > i)
                        _currentWorkOrder.WorkInstructions[i].InstructionType = workInstructionTypes[i];
                }
            }
        }
    }
}
