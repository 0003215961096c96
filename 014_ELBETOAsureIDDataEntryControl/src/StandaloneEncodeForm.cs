/*
 * Runs smart-card encoding, or read-back, of the selected records on a worker thread behind a
 * modal progress dialog. StartEncoding stores its inputs in fields and blocks in ShowDialog. The
 * Shown handler then starts the worker, which goes through the selected records in order. For each
 * one it builds a CardEncoding, wires its prompt and status events, moves the database to the
 * record, encodes it, and ejects the card when a printer is named. Every encoder callback reaches
 * the UI through a blocking Invoke. The outcome and error text travel back to StartEncoding
 * through the shared m_encodeResult and m_errorMsg fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Diagnostics;

using ELBETO.AsureID.Template;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Printing.Dialogs;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.AsureID.DataEntry.Control
{
    public partial class StandaloneEncodeForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Culture name used for the worker thread when the LanguageCode configuration value is
        /// null or empty.
        /// </summary>
        private const String DEFAULT_LANG_CODE = "en-US";

        /// <summary>
        /// Record indices passed one by one to GetRecordAt; StartEncoding replaces this list with
        /// its argument.
        /// </summary>
        private List<Int32> m_selectedRecords = new List<Int32>(0);
        private bool m_readBackMode;
        /// <summary>
        /// Starts as Error, and each card overwrites it. With an empty record list the loop never
        /// runs, the dialog still closes with OK, and StartEncoding returns Error. After a batch of
        /// three cards it holds the third card's result.
        /// </summary>
        private EncodeResult m_encodeResult = EncodeResult.Error;
        private User m_loggedInUser;
        private AsEntryControl m_dataEntryControl;
        /// <summary>
        /// Written by the worker for each card and read by the UI thread on cancel to call
        /// CancelEncoding; set back to null once the worker has finished.
        /// </summary>
        private CardEncoding m_encoder;
        private Thread m_encodingThread;
        private string m_printerName;
        private string m_errorMsg = string.Empty;
        /// <summary>
        /// Volatile because the UI thread sets it in StartEncoding and in the next-card prompt,
        /// while the worker loop reads it.
        /// </summary>
        private volatile bool m_cancelRequested;
        /// <summary>
        /// Progress text saved while a card-tracking prompt replaces it; an empty string means
        /// nothing is saved.
        /// </summary>
        private string _previousStatusMessage = string.Empty;

        public StandaloneEncodeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Get/set text for progress label text.
        /// </summary>
        public String ProgressText
        {
            get { return progressLabel.Text; }
            set { progressLabel.Text = value; }
        }

        /// <summary>
        /// Start the standalone encoding process.
        /// </summary>
        /// <param name="dataEntryControl">Data entry control used to get DataManager object.</param>
        /// <param name="selectedRecords">Record list for batch printing.</param>
        /// <param name="loggedInUser">Logged in user object.</param>
        /// <param name="readBack">Flag identifying read back mode.</param>
        /// <param name="printerName">Name of the printer used to print card</param>
        /// <param name="errorMessage">Any error message that was returned.</param>
        public EncodeResult StartEncoding(AsEntryControl dataEntryControl,
                                            List<Int32> selectedRecords,
                                            User loggedInUser,
                                            bool readBack,
                                            string printerName,
                                            out string errorMessage)
        {
            // An out parameter must be assigned before any return, so it starts empty and takes
            // m_errorMsg at the end.
            errorMessage = string.Empty;
            m_dataEntryControl = dataEntryControl;
            m_selectedRecords = selectedRecords;
            m_loggedInUser = loggedInUser;
            m_readBackMode = readBack;
            m_printerName = printerName;
            // Reset on every call so a cancel from an earlier run on the same form does not stop
            // this one.
            m_cancelRequested = false;

            if(readBack)
            {
                // With no printer the label shows the reading-back text; with a printer it shows
                // the feeding message formatted with the printer name. In encode mode the worker
                // sets the text per card.
                ProgressText = String.IsNullOrEmpty(printerName) ? Properties.Resources.strReadingBackCard :
                    String.Format(Properties.Resources.strFeedingCardInPrinter, printerName);

                this.Text = Properties.Resources.strReadBackCaption;
            }

            statusMessageLabel.Text = string.Empty;

            // ShowDialog and set EncodeResult from CardEncoding.StandaloneSmartCardEncode()
            if (ShowDialog(dataEntryControl.ParentForm) == DialogResult.Cancel)
            {
                // The flag is set before CancelEncoding so the worker loop stops at its next check
                // rather than starting another card.
                m_cancelRequested = true;
                if (m_encoder != null)
                    m_encoder.CancelEncoding();

                // Messages are pumped while waiting, since the worker thread calls Invoke.
                while (m_encodingThread != null && m_encodingThread.IsAlive)
                {
                    Application.DoEvents();
                    // The 50 ms timeout sends the loop back to DoEvents. An unbounded Join would
                    // block the UI thread that the worker's Invoke calls are waiting on.
                    m_encodingThread.Join(50);
                }

                // Cancel replaces whatever result the worker stored for the last card.
                m_encodeResult = EncodeResult.Cancel;
            }
            errorMessage = m_errorMsg;
            // Refresh and preview run whether the dialog ended with OK or Cancel.
            m_dataEntryControl.RefreshDatabase();
            m_dataEntryControl.UpdatePreview();
            return m_encodeResult;
        }

        /// <summary>
        /// Thread start function for encoding the selected SC records
        /// </summary>
        private void EncodeCardThreadStart()
        {
            try
            {
                // Only the first card of the current template supplies the technologies; the same
                // card is passed to the encoder.
                List<ITemplateTechnology> selectedTechnologyList =
                    m_dataEntryControl.CurrentTemplate.Cards[0].TechnologyObjects;

                // Prompting is needed only when no printer is named and either there are no
                // technologies or the first one lacks card tracking. With a printer name it is
                // always false. With no printer and a tracking-capable first technology it is also
                // false.
                bool promptForNextCard = (selectedTechnologyList == null || selectedTechnologyList.Count <= 0 ||
                    !selectedTechnologyList[0].SupportsCardTracking) && String.IsNullOrEmpty(m_printerName);

                //  Encode each card
                //
                for (int i = 0; i < m_selectedRecords.Count; i++)
                {
                    if (promptForNextCard)
                    {
                        // The first card is assumed to be in place. From the second card on,
                        // Cancel in the prompt sets the flag and closes the dialog, so ShowDialog
                        // returns Cancel in StartEncoding.
                        if (i > 0)
                        {
                            this.Invoke(new MethodInvoker(() =>
                            {
                                //sets result as Cancel in case of pressing Cancel button
                                if (DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.InsertCardReader,
                                    string.Empty,
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Question) == DialogResult.Cancel)
                                {
                                    m_cancelRequested = true;
                                    DialogResult = DialogResult.Cancel;
                                    Close();
                                    return;
                                }
                            }));
                        }
                    }
                    // Checked after the prompt on every pass, so a cancel from the prompt or from
                    // StartEncoding stops before the next card starts.
                    if (m_cancelRequested)
                        break;
                    try
                    {
                        // Invoke is synchronous, so the bar is reset and the label updated before
                        // encoding begins. The count is 1-based: with i = 0 and three records it
                        // formats 1 and 3.
                        this.Invoke(new MethodInvoker(() =>
                            {
                                progressBarControl1.EditValue = 0;
                                progressBarTimer.Start();
                                ProgressText = m_readBackMode ?
                                    Properties.Resources.strReadingBackCard :
                                    String.Format(Properties.Resources.EncodingCard_0_of_1,
                                    i + 1, m_selectedRecords.Count);
                            }));

                        // A new encoder is built for each card, and every handler is attached to
                        // that instance.
                        m_encoder = new CardEncoding(m_printerName, m_loggedInUser);
                        m_encoder.PromptForSamPassword += new EventHandler<PasswordPromptEventArgs>(m_encoder_PromptForSamPassword);
                        m_encoder.EncodingErrorNotification += new EventHandler<EncodingErrorEventArgs>(m_encoder_EncodingErrorNotification);
                        m_encoder.PromptForUserEnteredCommandLineParam += new EventHandler<ManualParameterEntryEventArgs>(m_encoder_PromptForUserEnteredCommandLineParam);
                        m_encoder.UserPromptBeforeContinueHandler += new EventHandler<UserPromptBeforeContinueEventArgs>(m_encoder_UserPromptBeforeContinue);
                        m_encoder.LowCreditWarningHandler += new UniversalProgrammer.Core.LowCreditWarningDelegate(m_encoder_LowCreditWarningHandler);
                        m_encoder.StatusUpdateCallback += new TechnologyStatusUpdate(m_encoder_StatusUpdateCallback);

                        //moves record if necessary
                        m_dataEntryControl.CurrentDatabase.GetRecordAt(m_selectedRecords[i]);

                        //no errors
                        if (m_encoder.GetTechnologyPasswords(selectedTechnologyList))
                        {
                            //encodes each card
                            m_encodeResult = m_encoder.StandaloneSmartCardEncode(m_dataEntryControl.IClassSeDataManager, m_dataEntryControl.CurrentTemplate.Cards[0], true, m_readBackMode, i, out m_errorMsg)
                                                ? EncodeResult.Success : EncodeResult.Error;
                        }
                        else
                            m_encodeResult = EncodeResult.Error;

                        // Ejecting happens only when a printer is named, after both success and
                        // failure.
                        if (!string.IsNullOrEmpty(m_printerName))
                        {
                            //get printer config for eject command
                            Printer printConfig = CardEncoding.GetPrinterSettings(m_printerName, m_printerName);

                            // The printer's configured eject bytes are used when they exist and
                            // are non-empty. Otherwise a PrintDocument with no PrintPage handler
                            // is sent to the same printer.
                            if (printConfig != null && printConfig.EjectCmd != null && printConfig.EjectCmd.Length > 0)
                            {
                                PrinterHelper.SendBytesToPrinter(m_printerName, string.Empty, printConfig.EjectCmd);
                            }
                            else
                            {
                                System.Drawing.Printing.PrintDocument printDoc = new System.Drawing.Printing.PrintDocument();
                                printDoc.PrinterSettings.PrinterName = m_printerName;
                                // StandardPrintController prints without the page-progress status
                                // window that PrintDocument shows by default.
                                System.Drawing.Printing.StandardPrintController printController = new System.Drawing.Printing.StandardPrintController();
                                printDoc.PrintController = printController;
                                printDoc.Print();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception on one card logs it, records its message and stops the
                        // batch; the finally block still closes the dialog.
                        Common.Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        m_encodeResult = EncodeResult.Error;
                        m_errorMsg = ex.Message;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers failures outside the per-card try, such as reading Cards[0] from the
                // current template.
                Common.Logging.Instance.LogException(this, TraceEventType.Error, ex);
                m_encodeResult = EncodeResult.Error;
                m_errorMsg = ex.Message;
            }
            finally
            {
                // Invoke on a form that is disposed or has no handle would throw, so closing is
                // skipped then.
                if (IsHandleCreated && !IsDisposed)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        progressBarTimer.Stop();
                        // OK is set even after errors; StartEncoding tells the outcomes apart by
                        // m_encodeResult, not by DialogResult.
                        DialogResult = DialogResult.OK;
                        this.Close();
                    }));
                }
            }
            m_encoder = null;
        }

        private void m_encoder_StatusUpdateCallback(string message)
        {
            // Called from the encoder's thread; Invoke moves the label update onto the UI thread.
            this.Invoke(new MethodInvoker(() =>
            {
                statusMessageLabel.Text = message;
            }));
        }

        /// <summary>
        /// Handler for command line param being requested
        /// to be entered by user from interpreter.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void m_encoder_PromptForUserEnteredCommandLineParam(object sender, ManualParameterEntryEventArgs e)
        {
            // The blocking Invoke keeps the encoder waiting until the dialog closes, so e.UserText
            // or e.Cancel is set before it continues.
            this.Invoke(new MethodInvoker(() =>
            {
                using (Common.Controls.TextEntryDialog textEntry = new Common.Controls.TextEntryDialog())
                {
                    textEntry.Text = e.Caption;
                    textEntry.TextEntry = e.UserText;
                    if (textEntry.ShowDialog(this.ParentForm) == DialogResult.OK)
                    {
                        e.UserText = textEntry.TextEntry;
                    }
                    else e.Cancel = true;
                }
            }));
        }

        /// <summary>
        /// Handler for low credit warning for HMS encoding credits.
        /// </summary>
        /// <param name="message">Low credit warning message to show.</param>
        private void m_encoder_LowCreditWarningHandler(string message)
        {
            // The modal warning holds the worker thread until the user dismisses it.
            this.Invoke(new MethodInvoker(() =>
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(message,
                    Properties.Resources.strWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }));
        }

        /// <summary>
        /// Event handler for prompting user before the next encoding operation
        /// </summary>
        private void m_encoder_UserPromptBeforeContinue(object sender, UserPromptBeforeContinueEventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                // The first place-next-card notice saves the current progress text and shows
                // e.Message. Later notices keep the original saved text. When the next card is
                // found, the saved text is restored and cleared. Any other notice becomes an
                // OK/Cancel box, and anything but OK sets e.Cancel.
                if (e.TrackingPlaceNextCardOnReader == true)
                {
                    if (_previousStatusMessage == string.Empty)
                        _previousStatusMessage = ProgressText;

                    ProgressText = e.Message;
                }
                else if (e.TrackingNextCardFound == true)
                {
                    if (_previousStatusMessage != string.Empty)
                    {
                        ProgressText = _previousStatusMessage;
                        _previousStatusMessage = string.Empty;

                    }
                }
                else if (DevExpress.XtraEditors.XtraMessageBox.Show(e.Message, e.Caption, MessageBoxButtons.OKCancel) != DialogResult.OK)
                    e.Cancel = true;
            }));
        }

        /// <summary>
        /// Event handler to signal that a card encoding error has occurred
        /// </summary>
        private void m_encoder_EncodingErrorNotification(object sender, EncodingErrorEventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                // The box only informs the user; the card's result still comes from the encoder's
                // return value.
                DevExpress.XtraEditors.XtraMessageBox.Show(e.ErrorMessage, e.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }));
        }

        /// <summary>
        /// Event handler for requesting SAM password to perform encode operations
        /// </summary>
        private void m_encoder_PromptForSamPassword(object sender, PasswordPromptEventArgs e)
        {
            // Invoke runs EnterPasswordDialog on the UI thread with ParentForm, null and the event
            // arguments, blocking the worker until it returns.
            this.Invoke(new PrintingEncodingJobDialog.PasswordPromptDelegate(PrintingEncodingJobDialog.EnterPasswordDialog), this.ParentForm, null, e);
        }

        /// <summary>
        /// Event handler which kicks of the thread in charge of encoding cards.
        /// </summary>
        private void StandaloneEncodingForm_Shown(object sender, EventArgs e)
        {
            //sets up thread for encoding
            String langCode = DA.Config.GetStringValue("LanguageCode");

            //kicks off encoding thread
            m_encodingThread = new Thread(new ThreadStart(EncodeCardThreadStart));
            // The worker's culture comes from the LanguageCode setting, falling back to
            // DEFAULT_LANG_CODE.
            m_encodingThread.CurrentCulture = String.IsNullOrEmpty(langCode) ? CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE) : CultureInfo.GetCultureInfo(langCode);
            // The UI culture is copied from the calling thread's CurrentCulture, not from
            // langCode.
            m_encodingThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            // Starting here means the dialog's handle exists before the worker's first Invoke.
            m_encodingThread.Start();
        }

        /// <summary>
        /// Event handler for progress bar control timer
        /// </summary>
        private void progressBarTimer_Tick(object sender, EventArgs e)
        {
            // The timer steps the bar once a second and wraps back to Minimum on reaching Maximum,
            // giving a looping animation instead of real progress.
            if (progressBarControl1.EditValue.Equals(progressBarControl1.Properties.Maximum))
                progressBarControl1.EditValue = progressBarControl1.Properties.Minimum;
            else
                progressBarControl1.PerformStep();
        }
    }
}
