namespace ELBETO.AsureID.SDK
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing.Printing;
    using System.Threading;
    using System.Windows.Forms;
    using ELBETO.AsureID.AppData;
    using ELBETO.AsureID.Common;
    using ELBETO.AsureID.Data;
    using ELBETO.AsureID.Printing;
    using ELBETO.AsureID.Template;
    using ELBETO.UniversalProgrammer.Base;
    using ELBETO.Laser.Synchronizer;

    using PrinterInfo2 = ELBETO.AsureID.Printing.PrinterHelper.PRINTER_INFO_2;
    using BaseCardPrinting = ELBETO.AsureID.Printing.CardPrinting;
    using BaseCardEncoding = ELBETO.AsureID.Printing.CardEncoding;
    using Logging = ELBETO.AsureID.Common.Logging;

    /// <summary>
    /// The Class CardPrinting.
    /// </summary>
    public class CardPrinting
    {
        /// <summary>
        /// The print timeout in ms = 10 minutes
        /// </summary>
        private const int PRINT_TIMEOUT = 600000;

        /// <summary>
        /// The _card printing.
        /// </summary>
        private BaseCardPrinting _cardPrinting;
        
        /// <summary>
        /// The _cancel printing.
        /// </summary>
        private volatile bool _cancelPrinting;

        /// <summary>
        /// The _printing complete.
        /// </summary>
        private bool _printingComplete;

        /// <summary>
        /// The print dialog
        /// </summary>
        private PrintDialog _printDialog;

        /// <summary>
        /// The print in progress flag
        /// </summary>
        private bool _printInProgress;

        /// <summary>
        /// The current laser writer job id
        /// </summary>
        private int _currentLaserWriterJobId;

        /// <summary>
        /// The cp1000 encoding flag
        /// </summary>
        private bool _cp1000encoding;

        /// <summary>
        /// The command line encode flag
        /// </summary>
        private bool _commandLineEncode;

        /// <summary>
        /// The _encoder
        /// </summary>
        private BaseCardEncoding _encoder;

        /// <summary>
        /// The _cancel thread
        /// </summary>
        private Thread _cancelThread;

        /// <summary>
        /// The _printer name
        /// </summary>
        private string _printerName = string.Empty;

        /// <summary>
        /// The _template
        /// </summary>
        private Template _template;

        /// <summary>
        /// The _sync card printing
        /// </summary>
        private BaseCardPrinting _syncCardPrinting;

        /// <summary>
        /// The synchronize job id to card record
        /// </summary>
        private SortedList<int, ICardRecord> _syncJobIdToCardRecord;

        /// <summary>
        /// The synchronize identifier to laser card
        /// </summary>
        private SortedList<int, BaseCardPrinting.GetLaserCardEventArgs> _syncIdToLaserCard;

        /// <summary>
        /// The first synchronize job identifier
        /// </summary>
        private int _firstSyncJobId = -1;

        /// <summary>
        /// The _card database lock
        /// </summary>
        private object _cardDatabaseLock = new object();

        /// <summary>
        /// The _update database records
        /// </summary>
        private bool _updateDatabaseRecords = true;

        /// <summary>
        /// Occurs when [unhandled printing exception occurred].
        /// </summary>
        public event UnhandledExceptionEventHandler UnhandledPrintingExceptionOccurred;

        /// <summary>
        /// Occurs when [print encode status change].
        /// </summary>
        public event EventHandler<BaseCardPrinting.PrintingEncodingStatusArgs> PrintEncodeStatusChange;

        /// <summary>
        /// Occurs when [password prompt event handler].
        /// </summary>
        public event EventHandler<PasswordPromptEventArgs> PasswordPromptEventHandler;

        /// <summary>
        /// Occurs when [printing complete event].
        /// </summary>
        public event EventHandler PrintingCompleteEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="CardPrinting" /> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public CardPrinting(Template template)
        {
            this._template = template;
            // Each wrapper owns one base printer for single, range and whole-database printing;
            // the synchronized laser path uses a separate _syncCardPrinting instance.
            this._cardPrinting = new BaseCardPrinting(template.CardTemplate);
            // Database updates after encoding are off on the base printer; the synchronized path
            // controls updates through _updateDatabaseRecords instead.
            this._cardPrinting.UpdateDatabaseAfterEncode = false;
            this._cardPrinting.UnhandledPrintingExceptionOccured += 
                this._cardPrinting_UnhandledPrintingExceptionOccured;
            this._cardPrinting.PrintingEncodingStatusChanged += 
                this._cardPrinting_PrintingEncodingStatusChanged;
            this._cardPrinting.PromptForSamPassword += this._cardPrinting_PromptForSamPassword;
        }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        public string UserName { get; set; }

        /// <summary>
        /// PropertyToSet value for _password.
        /// </summary>
        public string Password { private get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [update database records].
        /// </summary>
        /// <value><c>true</c> if [update database records]; otherwise, <c>false</c>.</value>
        public bool UpdateDatabaseRecords
        {
            get
            {
                return this._updateDatabaseRecords;
            }

            set
            {
                this._updateDatabaseRecords = value;
            }
        }

        /// <summary>
        /// Print this instance.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="showPrintDialog">if set to <c>true</c> [show print dialog].</param>
        /// <param name="printAsync">if set to <c>true</c> [print asynchronous].</param>
        public void PrintCard(string printerName, bool showPrintDialog, bool printAsync)
        {
            // The timeout is measured from before the print call, so any time the dialog spends
            // open counts toward the 10-minute limit.
            DateTime startTime = DateTime.Now;
            // Set before printing starts, as the completion event may clear it before the call returns.
            this._printInProgress = true;
            this.PrintCardAsync(printerName, showPrintDialog);

            if (!printAsync)
            {
                // Polls every 250 ms until a completion status or CancelPrint clears the flag, or
                // until 600000 ms pass, whichever comes first.
                while (this._printInProgress && (DateTime.Now - startTime).TotalMilliseconds < PRINT_TIMEOUT)
                {
                    Thread.Sleep(250);
                }
            }

            // The flag is cleared on every exit, so a timed-out wait does not leave a later call
            // thinking a print is still running.
            this._printInProgress = false;
        }

        /// <summary>
        /// Print this instance.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="showPrintDialog">if set to <c>true</c> [show print dialog].</param>
        public void PrintCard(string printerName, bool showPrintDialog)
        {
            // These shorter overloads always print without waiting.
            this.PrintCard(printerName, showPrintDialog, true);
        }

        /// <summary>
        /// Card prints the specified show print dialog.
        /// </summary>
        /// <param name="showPrintDialog">if set to <c>true</c> [show print dialog].</param>
        public void PrintCard(bool showPrintDialog)
        {
            // An empty printer name is assigned to the base printer as given, unlike null, which
            // keeps the current name.
            this.PrintCard(string.Empty, showPrintDialog, true);
        }

        /// <summary>
        /// Print card.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="showPrintDialog">Determines if shows print dialog</param>
        private void PrintCardAsync(string printerName, bool showPrintDialog)
        {
            // Show print dialog
            if (showPrintDialog)
            {
                // A cancelled dialog returns null, and the method then returns without printing.
                this._cardPrinting.PrinterName = this.GetPrinterFromPrintDialog(printerName);
                if (string.IsNullOrEmpty(this._cardPrinting.PrinterName))
                {
                    return;
                }
            }
            else if (printerName != null)
            {
                this._cardPrinting.PrinterName = printerName;
            }

            // Credentials are read here, so UserName and Password must be set before printing
            // starts.
            this._cardPrinting.User = new User { UserID = this.UserName, Password = this.Password };
            this._cardPrinting.IClassSeDataManager = new AsureID.Common.iClassSeDataManager();
            this._cardPrinting.UpdateDatbaseRecord = false;
            this._cardPrinting.PrintCard();
        }

        /// <summary>
        /// Cancel's the printing.
        /// </summary>
        public void CancelPrint()
        {
            // The flags are set after the base printer is told to cancel. _cancelPrinting lets the
            // synchronizer handler skip everything except job completion, and it ends
            // CancelAsyncMonitor's wait.
            this._cardPrinting.CancelPrinting();
            this._cancelPrinting = true;
            this._printingComplete = true;
            this._printInProgress = false;
        }

        /// <summary>
        /// Prints all cards.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="showPrintDialog">if set to <c>true</c> [show print dialog].</param>
        public void PrintAllCards(string printerName, bool showPrintDialog)
        {
            // Show print dialog
            if (showPrintDialog)
            {
                // Unlike PrintCardAsync, a cancelled dialog here sets the printer name to null,
                // and printing still goes ahead.
                this._cardPrinting.PrinterName = this.GetPrinterFromPrintDialog(printerName);
            }
            else if (printerName != null)
            {
                this._cardPrinting.PrinterName = printerName;
            }

            this.PrintAllCards(this._cardPrinting.PrinterName);
        }

        /// <summary>
        /// Prints all cards.
        /// </summary>
        public void PrintAllCards(string printerName)
        {
            if (printerName != null)
            {
                this._cardPrinting.PrinterName = printerName;
            }

            this._cardPrinting.PrintAllCards();
        }

        /// <summary>
        /// Print cards in a Card Records range.
        /// </summary>
        /// <param name="cardRecords">The collection of card records.</param>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="showPrintDialog">if set to <c>true</c> [show print dialog].</param>
        /// <param name="printAsync">if set to <c>true</c> [print asynchronous].</param>
        public void PrintCardRange(CardRecordCollection cardRecords, string printerName, bool showPrintDialog, bool printAsync)
        {
            // Cards are printed one after another by binding each record to the shared data field
            // manager before printing. With printAsync true, a later record can replace the bound
            // record while an earlier job is still being rendered.
            foreach (CardRecord cardRecord in cardRecords)
            {
                this._template.CardTemplate.DataFieldManager.CardRecord = cardRecord;
                this.PrintCard(printerName, showPrintDialog, printAsync);
            }
        }

        /// <summary>
        /// Shows the print dialog.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <returns>Returns the selected printer, null if cancel</returns>
        internal string GetPrinterFromPrintDialog(string printerName)
        {
            this._printDialog = new PrintDialog();
            // The extended dialog is used so that the current-page option can be shown.
            this._printDialog.UseEXDialog = true;
            this._printDialog.AllowCurrentPage = true;
            this._printDialog.PrinterSettings = new PrinterSettings();

            if (printerName != null)
            {
                this._printDialog.PrinterSettings.PrinterName = printerName;
            }

            DialogResult result = this._printDialog.ShowDialog();

            // Results other than OK or Cancel return the name that was passed in.
            if (result == DialogResult.OK)
            {
                printerName = this._printDialog.PrinterSettings.PrinterName;
            }
            else if (result == DialogResult.Cancel)
            {
                return null;
            }

            return printerName;
        }

        /// <summary>
        /// Gets the name of the printer names.
        /// </summary>
        /// <returns>Array of available printer names</returns>
        public static string[] GetPrinterNames()
        {
            return PrinterHelper.GetPrintersNames();
        }

        /// <summary>
        /// Docks the card.
        /// </summary>
        /// <param name="printer">The printer.</param>
        /// <param name="printDockType">Type of the print dock.</param>
        /// <returns><c>true</c> if card doc was successful, <c>false</c> otherwise</returns>
        public static bool DockCard(string printer, PrinterDockCommandType printDockType)
        {
            try
            {
                // A printer with no driver name returns false without sending anything.
                PrinterInfo2 printerInfo = PrinterHelper.GetPrinter(printer);
                if (!string.IsNullOrEmpty(printerInfo.pDriverName))
                {
                    // The encoder instance is not used afterward; only the static
                    // GetPrinterSettings is read.
                    BaseCardEncoding encoder = new BaseCardEncoding(printerInfo.pDriverName, null);
                    // The printer name is passed as both arguments.
                    AsureID.AppData.Printer printerSetting = BaseCardEncoding.GetPrinterSettings(printer, printer);
                    switch (printDockType)
                    {
                        case PrinterDockCommandType.ProxFromContactless:
                            // Each dock type sends its own raw feed command from the printer's
                            // settings. The method returns true once the bytes are sent, not once
                            // the card is docked.
                            PrinterHelper.SendBytesToPrinter(printer, string.Empty, printerSetting.ProxFeedCmd);
                            return true;
                        case PrinterDockCommandType.ContactlessFromContact:
                            PrinterHelper.SendBytesToPrinter(printer, string.Empty, printerSetting.ContactlessFeedCmd);
                            return true;
                        case PrinterDockCommandType.ContactFromProx:
                            PrinterHelper.SendBytesToPrinter(printer, string.Empty, printerSetting.ContactFeedCmd);
                            return true;
                        case PrinterDockCommandType.MifareFromContact:
                            PrinterHelper.SendBytesToPrinter(printer, string.Empty, printerSetting.MifareFeedCmd);
                            return true;
                        // Dock types not listed here fall through and return false.
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure for docking the card
            }

            return false;
        }

        /// <summary>
        /// Ejects the card
        /// </summary>
        /// <param name="printer">The printer.</param>
        /// <returns><c>true</c> if eject card was successful, <c>false</c> otherwise</returns>
        public static bool EjectCard(string printer)
        {
            try
            {
                PrinterInfo2 printerInfo = PrinterHelper.GetPrinter(printer);
                if (!string.IsNullOrEmpty(printerInfo.pDriverName))
                {
                    BaseCardEncoding encoder = new BaseCardEncoding(printerInfo.pDriverName, null);
                    AsureID.AppData.Printer printerSetting = BaseCardEncoding.GetPrinterSettings(printer, printer);
                    // True here means the eject command was sent; it does not confirm that the
                    // card was ejected.
                    PrinterHelper.SendBytesToPrinter(printer, string.Empty, printerSetting.EjectCmd);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Failure for ejecting the card
            }
            return false;
        }

        /// <summary>
        /// Handles the UnhandledPrintingExceptionOccured event of the cardPrinting control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="UnhandledExceptionEventArgs"/> instance containing the event data.</param>
        private void _cardPrinting_UnhandledPrintingExceptionOccured(object sender, UnhandledExceptionEventArgs e)
        {
            if (this.UnhandledPrintingExceptionOccurred != null)
            {
                this.UnhandledPrintingExceptionOccurred(this, e);
            }
        }

        /// <summary>
        /// Handles the PrintingEncodingStatusChanged event of the cardPrinting control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="BaseCardPrinting.PrintingEncodingStatusArgs"/> instance containing the event data.</param>
        private void _cardPrinting_PrintingEncodingStatusChanged(object sender, BaseCardPrinting.PrintingEncodingStatusArgs e)
        {
            // The completion flag ends the blocking wait in PrintCard before the status is passed
            // on to subscribers.
            if (e.PrintingComplete)
            {
                this._printInProgress = false;
            }

            if (this.PrintEncodeStatusChange != null)
            {
                this.PrintEncodeStatusChange(this, e);
            }
        }

        /// <summary>
        /// Handles the PromptForSamPassword event of the cardPrinting control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PasswordPromptEventArgs"/> instance containing the event data.</param>
        private void _cardPrinting_PromptForSamPassword(object sender, PasswordPromptEventArgs e)
        {
            if (this.PasswordPromptEventHandler != null)
            {
                this.PasswordPromptEventHandler(this, e);
            }
        }

        /// <summary>
        /// Prints the card with synchronizer.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="cardRecord">The card record.</param>
        public void PrintCardWithSynchronizer(string printerName, ICardRecord cardRecord)
        {
            // A new session is built when the synchronizer is stopped or when the printer changes.
            // Otherwise the job joins the current session and keeps its job map.
            if (!SyncMonitor.Running ||
                (this._syncCardPrinting != null && this._syncCardPrinting.PrinterName != printerName))
            {
                // -1 marks that no synchronized job has been started yet in this session.
                this._firstSyncJobId = -1;
                this._printingComplete = false;
                this._syncCardPrinting = new BaseCardPrinting(this._template.CardTemplate);
                // Synchronized printing is sent through the standard print path.
                this._syncCardPrinting.ForceStandardPrintPath = true;
                this._syncCardPrinting.PrinterName = printerName;
                this._printerName = printerName;
                this._syncJobIdToCardRecord = new SortedList<int, ICardRecord>();
                // The communication handler is attached only when the monitor is started here. A
                // printer change while the monitor runs keeps the existing subscription.
                if (!SyncMonitor.Running)
                {
                    SyncMonitor.Initialize();
                    SyncMonitor.SyncCommunicationEvent += this.SyncMonitor_SyncCommunicationEvent;
                }

                // A background thread watches for cancel or completion, so a cancel can be sent to
                // the printer without blocking the caller. A new watcher is started for each new
                // session.
                this._cancelThread = new Thread(this.CancelAsyncMonitor);
                this._cancelThread.Name = "CancelAsyncMonitor";
                this._cancelThread.IsBackground = true;
                this._cancelThread.Start();
            }

            // _cardPrinting is set in the constructor, so this branch runs only if it was cleared
            // elsewhere. It also recreates the map of synchronized identifiers to laser cards.
            if (this._cardPrinting == null)
            {
                this._syncCardPrinting = new BaseCardPrinting(this._template.CardTemplate);
                this._syncCardPrinting.ForceStandardPrintPath = true;
                this._syncJobIdToCardRecord = new SortedList<int, ICardRecord>();
                this._syncIdToLaserCard = new SortedList<int, BaseCardPrinting.GetLaserCardEventArgs>();
            }

            // The job type starts as Print, and one dock flag is added for each active
            // application's dock command, so the synchronizer knows which docking stops to make.
            SyncJobType syncJobType = SyncJobType.Print;
            foreach (ITemplateTechnology tech in this._template.CardTemplate.Cards[0].TechnologyObjects)
            {
                if (tech.TechType == TechnologyType.UniversalProgrammer)
                {
                    // These flags stay set for the rest of this instance's life; later templates
                    // without these technologies still use them.
                    this._cp1000encoding = true;
                }
                else if (tech.TechType == TechnologyType.Command)
                {
                    this._commandLineEncode = true;
                }

                // Add the list of JobTypes this synchronizer will be performing
                foreach (uint applicationId in tech.ActiveApplicationIDs)
                {
                    switch (tech.GetApplicationPrinterDockCommand(applicationId))
                    {
                        case PrinterDockCommandType.ContactFromProx:
                            syncJobType |= SyncJobType.DockSmartCard;
                            break;
                        case PrinterDockCommandType.ContactlessFromContact:
                            syncJobType |= SyncJobType.DockXcrDsfid;
                            break;
                        case PrinterDockCommandType.MifareFromContact:
                            syncJobType |= SyncJobType.DockMifare;
                            break;
                        case PrinterDockCommandType.ProxFromContactless:
                            syncJobType |= SyncJobType.DockProx;
                            break;
                    }
                }

            }

            // -1 remains if BeginJob throws, and then no record is mapped.
            int syncJobId = -1;

            // Insert the print job into the synchronizer
            try
            {
                syncJobId = SyncMonitor.BeginJob(printerName, syncJobType);
                // Add throws on a duplicate job id; that error is reported through the exception
                // event like a BeginJob failure.
                this._syncJobIdToCardRecord.Add(syncJobId, cardRecord);
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                if (this.UnhandledPrintingExceptionOccurred != null)
                {
                    this.UnhandledPrintingExceptionOccurred(this, new UnhandledExceptionEventArgs(ex, false));
                }
            }
        }

        /// <summary>
        /// Handles the SyncCommunicationEvent event of the SyncMonitor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SyncCommunicationEventArgs"/> instance containing the event data.</param>
        private void SyncMonitor_SyncCommunicationEvent(object sender, SyncCommunicationEventArgs e)
        {
            try
            {
                // if a cancel was hit, skip everything but the job completion.

                if (this._cancelPrinting && e.Command != SyncToApplicationCommand.Complete)
                {
                    return;
                }

                // Messages for jobs started by other instances or sessions are ignored.
                if (!this._syncJobIdToCardRecord.ContainsKey(e.JobId))
                {
                    return;
                }

                switch (e.Command)
                {
                    //
                    // What was the card faced down or faced up position when enroution to the encoder?
                    //
                    case SyncToApplicationCommand.ReportPrinterDownPosition:
                        // Each dock report picks what to encode: UniversalProgrammer takes
                        // priority, then Command, then the technology tied to that dock position.
                        // Each branch ends by telling the synchronizer to continue.
                        if (this._cp1000encoding)
                        {
                            this.SyncEncodeTechnology(e.JobId, TechnologyType.UniversalProgrammer);
                        }
                        else if (this._commandLineEncode)
                        {
                            this.SyncEncodeTechnology(e.JobId, TechnologyType.Command);
                        }
                        else
                        {
                            this.SyncEncodeTechnology(e.JobId, TechnologyType.Mifare);
                        }
                        break;
                    case SyncToApplicationCommand.ReportPrinterUpPosition:
                        if (this._cp1000encoding)
                        {
                            this.SyncEncodeTechnology(e.JobId, TechnologyType.UniversalProgrammer);
                        }
                        else if (this._commandLineEncode)
                        {
                            this.SyncEncodeTechnology(e.JobId, TechnologyType.Command);
                        }
                        else
                        {
                            this.SyncEncodeTechnology(e.JobId, TechnologyType.Imony);
                        }
                        break;
                    case SyncToApplicationCommand.ReportDockContact:
                        if (this._cp1000encoding)
                        {
                            this.SyncEncodeTechnology(e.JobId, TechnologyType.UniversalProgrammer);
                        }
                        else if (this._commandLineEncode)
                        {
                            this.SyncEncodeTechnology(e.JobId, TechnologyType.Command);
                        }
                        else
                        {
                            this.SyncEncodeTechnology(e.JobId, TechnologyType.Contactless);
                        }
                        break;
                    case SyncToApplicationCommand.ReportDockContactless:
                        // The contactless dock report does not check UniversalProgrammer.
                        if (this._commandLineEncode)
                        {
                            this.SyncEncodeTechnology(e.JobId, TechnologyType.Command);
                        }
                        else
                        {
                            this.SyncEncodeTechnology(e.JobId, TechnologyType.Prox);
                        }
                        break;

                    //
                    // What is our real printing time?  After eject from the printer and starting
                    // the card design printing.
                    //
                    case SyncToApplicationCommand.ReportPrintBegin:

                        // Lock the card records?
                        lock (this._cardDatabaseLock)
                        {
                            this.GetDatabaseRecordBySyncId(e.JobId);

                            if (this.PrintEncodeStatusChange != null)
                            {
                                this.PrintEncodeStatusChange(
                                    this,
                                    new BaseCardPrinting.PrintingEncodingStatusArgs(false)
                                    {
                                        Printing = true,
                                        StatusMessage = string.Format("Printing job id={0}", e.JobId)
                                    });
                            }

                            this._syncCardPrinting.PrintCard();
                        }

                        // EndPrint is sent after the render, outside the lock, so the synchronizer
                        // knows the design has been handed to the printer.
                        SyncMonitor.IssueSyncCommand(e.JobId, ApplicationToSyncCommand.EndPrint);

                        break;

                    // Success
                    case SyncToApplicationCommand.Complete:
                        // Removing the job first makes the status report completion only when this
                        // was the last job in the queue.
                        this._syncJobIdToCardRecord.Remove(e.JobId);
                        if (this.PrintEncodeStatusChange != null)
                        {
                            this.PrintEncodeStatusChange(
                                this,
                                new BaseCardPrinting.PrintingEncodingStatusArgs(this._syncJobIdToCardRecord.Count == 0)
                                {
                                    Printing = true,
                                    StatusMessage = string.Format("Job id={0} complete", e.JobId)
                                });
                        }

                        if (this._syncJobIdToCardRecord.Count == 0)
                        {
                            Logging.Instance.LogEvent(
                                this, 
                                TraceEventType.Information, 
                                "Async Printing Complete, all jobs out of the queue");
                            // The handler is detached and _printingComplete is set before the
                            // synchronizer shuts down, which lets CancelAsyncMonitor exit.
                            SyncMonitor.SyncCommunicationEvent -= this.SyncMonitor_SyncCommunicationEvent;

                            this._printingComplete = true;

                            if (this.PrintingCompleteEvent != null)
                            {
                                this.PrintingCompleteEvent(this, new EventArgs());
                            }

                            SyncMonitor.Shutdown();
                        }

                        break;
                }
            }
            catch (Exception exc)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, exc);
                if (this.UnhandledPrintingExceptionOccurred != null)
                {
                    UnhandledExceptionEventArgs eArgs = new UnhandledExceptionEventArgs(exc, false);
                    this.UnhandledPrintingExceptionOccurred(this, eArgs);
                }
            }
        }

        /// <summary>
        /// Handles the asynchronous cancel monitor requests by user, printing dialog, encoding failure.
        /// </summary>
        private void CancelAsyncMonitor()
        {
            // Polls every 100 ms. On cancel, it clears the queued jobs and resets the printer
            // named for the current session.
            while (!this._cancelPrinting && !this._printingComplete)
            {
                Thread.Sleep(100);
            }

            if (this._cancelPrinting)
            {
                SyncMonitor.CancelAllJobsAtPrinter(this._printerName);
                SyncMonitor.ResetPrinter(this._printerName);
            }

            this._printingComplete = true;
        }

        /// <summary>
        /// Gets the database record by sync identifier.
        /// </summary>
        /// <param name="SyncJobId">The sync job identifier.</param>
        private void GetDatabaseRecordBySyncId(int SyncJobId)
        {
            // The indexer throws if the job id is not mapped; callers check ContainsKey before
            // this.
            ICardRecord synchJobCardRecord = this._syncJobIdToCardRecord[SyncJobId];
            this._template.CardTemplate.DataFieldManager.CardRecord = synchJobCardRecord;
        }

        /// <summary>
        /// Synchronizes the encode technology.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <param name="techType">Type of the technique.</param>
        /// <returns>Returns if all techonologies encoded</returns>
        private EncodeResult SyncEncodeTechnology(int jobId, TechnologyType techType)
        {
            // Populate card record for current job card
            this.GetDatabaseRecordBySyncId(jobId);

            // Notifiy Asure ID client with message
            if (this.PrintEncodeStatusChange != null)
            {
                this.PrintEncodeStatusChange(
                    this,
                    new BaseCardPrinting.PrintingEncodingStatusArgs(false)
                        {
                            StatusMessage = string.Format("Encoding job id={0}", jobId)
                        });
            }

            // A new encoder is created for every job, using the session printer and the current
            // credentials.
            this._encoder = new BaseCardEncoding(this._printerName, new User { UserID = this.UserName, Password = this.Password });
            this._encoder.RecordPointer = new BaseCardPrinting.CardRecordPointer(jobId);

            EncodeResult encodeResult;
            if (this._updateDatabaseRecords)
            {
                encodeResult = this._encoder.EncodeTechnology(
                                    new AsureID.Common.iClassSeDataManager(),
                                    this._template.CardTemplate.Cards[0],
                                    techType);
            }
            else
            {
                // The extra false argument is passed only when database updates are turned off.
                encodeResult = this._encoder.EncodeTechnology(
                                    new AsureID.Common.iClassSeDataManager(),
                                    this._template.CardTemplate.Cards[0],
                                    techType,
                                    false);
            }

            // Does not matter what the result is, we need to continue
            SyncMonitor.IssueSyncCommand(jobId, ApplicationToSyncCommand.ContinuePrint);

            return encodeResult;
        }
    }
}
