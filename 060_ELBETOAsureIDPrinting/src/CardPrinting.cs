/*
 * Turns a card template and its database records into printed cards, which may also be encoded or
 * laser-engraved. Each public print route first fills _cardSidePrintQueue with one item per card
 * side and copy. PrintInternal then checks the printer and the license, picks a print method and a
 * print path, and either prints on the calling thread through a PrintDocument or starts a worker
 * thread. The PrintPage handler dequeues one item per page, loads its record under
 * _cardDatabaseLock, renders the side and writes any magnetic stripe commands. On the synchronizer
 * path, SyncMonitor callbacks keyed by job id drive the work, and record values can be rolled back
 * on cancel. Static members keep the last printer and vision profile used per template in the
 * configuration store.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Data;
using System.Globalization;
using System.Threading;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;
using Logging = ELBETO.AsureID.Common.Logging;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;
using ELBETO.Laser.Synchronizer;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Laser;
using ELBETO.AsureID.Printing.Leonardo;

namespace ELBETO.AsureID.Printing
{
    
    public class CardPrinting
    {
        /// <summary>
        /// Serves as the default _documentName and as the prefix of the per-card document names
        /// built by GeneratePrintDoc(true). WaitOnPrinter matches those names against spooler jobs.
        /// </summary>
        private const string DEFAULT_DOCUMENT_NAME = "Asure ID";
        /// <summary>
        /// Milliseconds between spooler polls in WaitOnPrinter. It is also the longest wait there
        /// before a raised cancel flag is noticed.
        /// </summary>
        private const int SPOOLER_POLLING_INTERVAL = 500;

        /// <summary>
        /// Releases the DEVMODE handle that GeneratePrintDoc gets from GetHdevmode, once the
        /// PrintDocument has taken the settings.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalFree(IntPtr hMem);

        #region Public Print Route

        /// <summary>
        /// The constructor seeds this from configuration. If it still equals the enum's default
        /// value when PrintInternal runs, SetPrintMethod replaces it with a choice based on the
        /// template's content.
        /// </summary>
        public PrintMethod PrintingMethod
        {
            get
            {
                return _printMethod;
            }
            set
            {
                _printMethod = value;
            }
        }

        public string DocumentName
        {
            get
            {
                return _documentName;
            }
            set
            {
                _documentName = value;
            }
        }


        public string PrinterName
        {
            get
            {
                return _printerName;
            }
            set
            {
                _printerName = value;
            }
        }

        public int Copies
        {
            get
            {
                return _copies;
            }
            set
            {
                _copies = value;
            }
        }

        public bool Collate
        {
            get
            {
                return _collate;
            }
            set
            {
                _collate = value;
            }
        }

        /// <summary>
        /// When this is null, GeneratePrintDoc stores the first PrintDocument's settings here and
        /// reads the DEVMODE from this object from then on. A caller can therefore supply prepared
        /// settings before printing.
        /// </summary>
        public System.Drawing.Printing.PrinterSettings Devmode
        {
            get
            {
                return _printerSettings;
            }
            set
            {
                _printerSettings = value;
            }
        }

        /// <summary>
        /// Fixed at construction: true when the first card has any technology object. It chooses
        /// between the Synchronizer and Native paths in DeterminePrintPath, and it chooses which
        /// license exception PrintInternal throws.
        /// </summary>
        public bool ContainsSmartCard
        {
            get
            {
                return _smartCard;
            }
        }

        public PrintSides PrintSides
        {
            get
            {
                return _printSides;
            }
            set
            {
                _printSides = value;
            }
        }

        public bool UpdateDatabaseAfterEncode
        {
            get
            {
                return _updateDatabaseAfterEncode;
            }
            set
            {
                _updateDatabaseAfterEncode = value;
            }
        }

        /// <summary>
        /// When true, the page handler still dequeues one item per page but draws nothing, counts
        /// no print and skips front-side stripe commands. Back-side stripe commands are still
        /// written when the printer puts them on the back.
        /// </summary>
        public bool DisablePrinting
        {
            get
            {
                return _disablePrinting;
            }
            set
            {
                _disablePrinting = value;
            }
        }

        public delegate bool LaserErrorEventOccurred(LaserEngraveResult engraveResult, int jobID);
        public event LaserErrorEventOccurred LaserErrorOccurred;
        public delegate CardRecord RecordPtrOperation(CardRecordPointer RecordPointer);

        /// <summary>
        /// Loaded lazily by printer name on first read, then kept for the life of the object. A
        /// load that throws NoPrinterEncodingCommandsException is logged and leaves null, so the
        /// next read tries again; PrintInternal turns a null here into an exception on encoding
        /// paths.
        /// </summary>
        public AppData.Printer AsureIdPrinterSettings
        {
            get
            {
                if (_asureIdPrinterSetting == null)
                {
                    try
                    {
                        _asureIdPrinterSetting = CardEncoding.GetPrinterSettings(_printerName, _printerName);
                    }
                    catch (NoPrinterEncodingCommandsException e)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Warning, e);
                    }
                }

                return _asureIdPrinterSetting;
            }
        }

        public PrintPath PrintPath
        {
            get
            {
                return _printPath;
            }
        }

        /// <summary>
        /// True only after EngraverAttachedCheck has run and found the engraver. Before any check,
        /// Unknown reads as false.
        /// </summary>
        public bool EngraverAttached
        {
            get
            {
                return (PrintEngraverAttached.AttachedTrue == _engraverAttached);
            }
        }

        /// <summary>
        /// When true, DeterminePrintPath stops at StandardWindowsPrinting, so smart-card encoding
        /// and laser routing are skipped even if the printer supports them.
        /// </summary>
        public bool ForceStandardPrintPath
        {
            get
            {
                return _forceStandardPrintPath;
            }
            set
            {
                _forceStandardPrintPath = value;
            }
        }

        public string LaserWriterSerialNumber
        {
            get { return _laserWriterSerialNo; }
            set { _laserWriterSerialNo = value; }
        }

        public AppData.User User { get; set; }

        public IDataManager IClassSeDataManager { get; set; }

        public event EventHandler<PasswordPromptEventArgs> PromptForSamPassword;
        public event EventHandler<EncodingErrorEventArgs> EncodingErrorNotification;
        public event EventHandler<ManualParameterEntryEventArgs> PromptForUserEnteredCommandLineParam;
        public event EventHandler<UserPromptBeforeContinueEventArgs> UserPromptBeforeContinueHandler;

        #endregion

        #region Internal Print Route Properties

        
        public delegate bool BooleanDelegate();            
        public event BooleanDelegate PromptInsertCardReader;
        public event BooleanDelegate PromptInsertCardPrinter;

        /// <summary>
        /// With no subscriber, both insert prompts return true, so stand-alone encoding goes on
        /// without asking; a handler returning false cancels the run in PrintLaserEncodeSync.
        /// </summary>
        private bool OnPromptInsertCardReader()
        {
            if (PromptInsertCardReader != null) return PromptInsertCardReader();
            return true;
        }

        private bool OnPromptInsertCardPrinter()
        {
            if (PromptInsertCardPrinter != null) return PromptInsertCardPrinter();
            return true;
        }

        /// <summary>
        /// Can be raised from the calling thread, the printing worker or a synchronizer callback,
        /// and handlers run synchronously on whichever thread raised it. The logged flags show how
        /// the batch ended.
        /// </summary>
        private void OnPrintingCompleteEvent()
        {
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Printing Complete. Batch: {0}   Error: {1}   Cancelled: {2}", _batchId, _printingEndedInError, _cancelPrinting);

            if (PrintingCompleteEvent != null) PrintingCompleteEvent(this, new EventArgs());
        }

        private void OnCardCompleteEvent()
        {
            if (CardCompleteEvent != null) CardCompleteEvent(this, new EventArgs());
        }

        public event UnhandledExceptionEventHandler UnhandledPrintingExceptionOccured;

        
        public event EventHandler<PrintingEncodingStatusArgs> PrintingEncodingStatusChanged;
        public event TechnologyStatusUpdate EncodingStatusUpdate;

        private void OnStatusUpdate(string message)
        {
            if (EncodingStatusUpdate != null)
            {
                EncodingStatusUpdate(message);
            }
        }

        private void OnPrintingEncodingStatusChanged(PrintingEncodingStatusArgs e)
        {
            if (PrintingEncodingStatusChanged != null)
            {
                PrintingEncodingStatusChanged(this, e);
            }
        }

        public event EventHandler<LowCreditWarningHandlerEventArgs> LowCreditWarningHandlerEvent;
        private void OnLowCreditEncodingEvent(string Msg)
        {
            if (LowCreditWarningHandlerEvent != null)
            {
                LowCreditWarningHandlerEvent(this, new LowCreditWarningHandlerEventArgs(Msg));
            }
        }

        /// <summary>
        /// Central failure handler for the page handler, both worker routines and synchronizer
        /// callbacks. Setting _printingEndedInError first lets a later CancelPrinting raise
        /// completion itself, because no worker will report it.
        /// </summary>
        private void OnUnhandledPrintingExceptionOccured(UnhandledExceptionEventArgs e)
        {
            _printingEndedInError = true;
            Logging.Instance.LogException(this, TraceEventType.Critical, (Exception)e.ExceptionObject);
            if (UnhandledPrintingExceptionOccured != null)
            {
                UnhandledPrintingExceptionOccured(this, e);
            }
            else
            {
                Logging.Instance.LogException(this, TraceEventType.Error, e.ExceptionObject as Exception);
            }
            // Saves pending live-link print-date updates even on failure, so records already
            // printed keep their status.
            if (_cardTemplate.CardDatabase.ContainsLiveLinkPrintDateField())
            {
                _cardTemplate.CardDatabase.UpdateRecords(false, true, null); // Make sure all events are saved, reset status when they are done
            }

            // Detaches this object from the static SyncMonitor events, so later synchronizer
            // messages no longer reach a failed run.
            if (_printPath == PrintPath.Synchronizer)
            {
                UnsubscriptFromSynchronizer();
            }
        }

        public event EventHandler<GetLaserCardEventArgs> GetLaserCardEvent;

        public event EventHandler<PrinterEventArgs> SynchronizerPrinterCancelEvent;

        public event EventHandler<PrinterEventArgs> SynchronizerPrinterErrorEvent;

        public event EventHandler<SyncJobChangeEventArgs> SynchronizerJobChangeEvent;

        public event EventHandler<GarderioPrinterStatusEventArgs> SynchronizerPrinterStatusChangedEvent;

        public event EventHandler<FailedLaserWriterEventArgs> FailedLaserWriterEvent;

        public event EventHandler PrintingCompleteEvent;

        public event EventHandler CardCompleteEvent;

        #endregion

        private string _documentName = DEFAULT_DOCUMENT_NAME;
        private string _printerName = "";
        private int _copies = 1;
        private bool _collate = false;
        private bool _smartCard = false;
        private PrintSides _printSides = PrintSides.Both;
        private ELBETO.AsureID.Template.ITemplate _cardTemplate;
        public ELBETO.AsureID.Template.ITemplate CardTemplate
        {
            get { return _cardTemplate; }
            set { _cardTemplate = value; }
        }
        /// <summary>
        /// Passed to SmartCardEncode on the Native path. The synchronizer path reads
        /// updateDatabaseRecord instead, in SyncEncodeTechnology.
        /// </summary>
        private bool _updateDatabaseAfterEncode = true;
        /// <summary>
        /// Holds sorted record indexes only when Copies &gt; 1 and Collate.
        /// GenerateExtraItemsInPrintQueueForCollate replays them, and the list is cleared after
        /// each run.
        /// </summary>
        private List<int> _cardIndexesToPrint;
        /// <summary>
        /// Set when the last synchronizer job finishes. CancelAsyncMonitor polls it together with
        /// _cancelPrinting to know when to stop.
        /// </summary>
        private bool _printingComplete = false;
        /// <summary>
        /// Guards moving the template's current database record and using it. It is shared with
        /// every CardEncoding this class creates, so encoders and page rendering never work on the
        /// database at the same time through this object.
        /// </summary>
        private object _cardDatabaseLock = new object();

        /// <summary>
        /// Rebuilt by each print route. The PrintPage handler consumes it one item per page, while
        /// PrintLaserEncodeSync only peeks at it, so its order is the print order.
        /// </summary>
        private Queue<QueuedCardSideItem> _cardSidePrintQueue;
        private PrinterSettings _printerSettings;

        private bool _disablePrinting = false;

        /// <summary>
        /// CancelPrinting reads this: when true, it sends Abort to the synchronizer job in
        /// _laserErrorRecoveryJobId before raising the cancel flag.
        /// </summary>
        private bool _laserErrorRecoveryMode = false;
        private int _laserErrorRecoveryJobId = -1;

        #region Internal Print Route Fields

        /// <summary>
        /// Locked DEVMODE pointer from the latest GeneratePrintDoc call. It is zero on Unix or when
        /// no handle was returned, and then the DEVMODE steps are skipped.
        /// </summary>
        private IntPtr _pDevmode;
        private PrinterHelper.PRINTER_INFO_2 _printerInfo;
        /// <summary>
        /// Volatile because the UI thread writes it while the printing worker, the synchronizer
        /// callbacks and CancelAsyncMonitor poll it.
        /// </summary>
        private volatile bool _cancelPrinting;
        /// <summary>
        /// Worker started for Native or Synchronizer paths. CancelPrinting compares it with the
        /// current thread to decide who raises completion.
        /// </summary>
        private Thread _printingThread;
        /// <summary>
        /// Encoder of the current worker run. CancelPrinting forwards cancels to it, and
        /// SyncEncodeTechnology assumes it was created in PrintLaserEncodeAsync.
        /// </summary>
        private CardEncoding _encoder;
        /// <summary>
        /// Background thread running CancelAsyncMonitor. Because it is a background thread, it does
        /// not keep the process alive.
        /// </summary>
        private Thread _cancelThread;
        private AppData.Printer _asureIdPrinterSetting;

        // Total number of cards in the current batch, this number needs to be initialized in case of errors
        private int _initialCardCount; 
        /// <summary>
        /// Appears in log lines and, formatted as " 000", in each per-card document name.
        /// </summary>
        private int _batchId;
        //local copy of the printing method so if we have to slam it in the case of a mag display issue
        //we can retain the original setting.
        private PrintMethod _printMethod;
        /// <summary>
        /// Recomputed by every DeterminePrintPath call. It decides threading, HasMorePages,
        /// activity logging and rollback behaviour.
        /// </summary>
        private PrintPath _printPath = PrintPath.StandardWindowsPrinting;
        /// <summary>
        /// Tri-state cache so the printer is queried only once per object. After the first query,
        /// whether it answered or failed, the answer stays for this object's life.
        /// </summary>
        private PrintEngraverAttached _engraverAttached = PrintEngraverAttached.Unknown;
        private bool _forceStandardPrintPath = false;
        /// <summary>
        /// None until PrintInternal sees a magstripe. It then names the side whose page carries the
        /// stripe commands: Back when the printer setting asks for it, otherwise Front.
        /// </summary>
        private Template.Side _magTildaCommands = Template.Side.None;
        private string _laserWriterSerialNo;
        private PrintRange _printRange = PrintRange.Current;
        /// <summary>
        /// Switches Print to the key list from SetRecordsToPrint and hands record fetching to
        /// encoders through a callback.
        /// </summary>
        private bool _useKeyValueNotRecordIndexes = false;
        private List<object> _recordKeyValueList;
        private bool _shutdownSynchronizerWhenComplete = true;
        /// <summary>
        /// Set by GeneratePrintDoc when the DEVMODE print quality is 600. It is passed to both
        /// renderers and doubles the K-panel coordinates.
        /// </summary>
        private bool _600dpi = false;
        /// <summary>
        /// Set by OnUnhandledPrintingExceptionOccured. CancelPrinting checks it to raise completion
        /// when no worker will.
        /// </summary>
        private bool _printingEndedInError = false;

        /// <summary>
        /// Read by SyncEncodeTechnology: when false, EncodeTechnology is called with its extra flag
        /// set to false.
        /// </summary>
        public bool UpdateDatbaseRecord
        {
            get { return updateDatabaseRecord; }
            set { updateDatabaseRecord = value; }
        }

        private bool updateDatabaseRecord = true;

        /// <summary>
        /// Copy of the card DataSet taken at async start when rollback is configured.
        /// RollBackRecordValue receives it together with each record to restore.
        /// </summary>
        private DataSet _tempCardDatabse;

        #endregion

        /// <summary>
        /// Replacing this object changes the lock every later encoder and page render uses. It must
        /// be set before printing starts, or two threads could hold different locks over the same
        /// database.
        /// </summary>
        public object CardDatabaseLock
        {
            get { return _cardDatabaseLock; }
            set { _cardDatabaseLock = value; }
        }

        public PrintRange CardPrintRange
        {
            get { return _printRange; }
            set { _printRange = value; }
        }

        public bool ShutdownSynchronizerWhenComplete
        {
            get { return _shutdownSynchronizerWhenComplete; }
            set { _shutdownSynchronizerWhenComplete = value; }
        }

        /// <summary>
        /// Counts records, not copies or sides: 1 for the current card, the number of non-voided
        /// queued records for All or Selected, and the list length for key lists.
        /// </summary>
        public int InitialCardCount
        {
            get { return _initialCardCount; }
        }

        public int BatchID
        {
            get { return _batchId; }
            set { _batchId = value; }
        }

        /// <summary>
        /// Filled by the laser preparation in PrintInternal and emptied in its finally block.
        /// </summary>
        private Dictionary<long,Color> _tmpPenColors;

        /// <summary>
        /// Text field colors replaced for engraving, which SwitchBackTemplateObjectsColor restores
        /// after the print.
        /// </summary>
        private Dictionary<string, Color> _tmpTextFieldColors;

        /// <summary>
        /// Pen-set configuration read from the measurement graphics and selected again on each
        /// page's Graphics while _engrave is set.
        /// </summary>
        private string _penSetConfig;

        private bool _errorOccured = false;

        /// <summary>
        /// True only between laser preparation and the finally block of the standard path. It makes
        /// every page select the pen set.
        /// </summary>
        private bool _engrave = false;

        /// <summary>
        /// The last page's flattened bitmap: Mono's print surface reads it when the page ends.
        /// </summary>
        private Bitmap _flattenedPage;

        /// <summary>
        /// Requires the template to hold at least one card. Only Cards[0] is used anywhere in this
        /// class.
        /// </summary>
        public CardPrinting(ITemplate Template)
        {
            _cardTemplate = Template;
            // A card with any technology object counts as a smart card for path selection.
            _smartCard = (_cardTemplate.Cards[0].TechnologyObjects.Count > 0);
            _cardIndexesToPrint = new List<int>();
            _tmpPenColors = new Dictionary<long, Color>();
            _tmpTextFieldColors = new Dictionary<string, Color>();
            //Initialize the print method with the lc value. Passwords may have to be gathered
            //to determine the actual file on the drive.
            _printMethod = (PrintMethod)AppData.DA.Config.GetIntValue("PrintMethod");
        }

        /// <summary>
        /// Returns an empty string for a template with no saved printer.
        /// </summary>
        public static string GetLastPrinterUsed(string TemplateName)
        {
            if (_lastPrinterUsed.ContainsKey(TemplateName))
                return _lastPrinterUsed[TemplateName];
            else
                return "";
        }

        /// <summary>
        /// Parses the "Front:x,Back:y" string kept per template. For example, "Front:HiRes,Back:"
        /// gives "HiRes" for Front and an empty string for Back; an unknown template also gives an
        /// empty string.
        /// </summary>
        public static string GetLastVisionProfileUsed(string TemplateName, Template.Side cardSide)
        {
            if (_lastVisionProfileUsed.ContainsKey(TemplateName))
            {
                string ProfileString = _lastVisionProfileUsed[TemplateName];
                if (!string.IsNullOrEmpty(ProfileString))
                {
                    // Replace removes the prefix wherever it occurs, not only at the start, so a
                    // profile name containing "Front:" would lose that text too.
                    foreach (string s in ProfileString.Split(','))
                    {
                        if (cardSide == Template.Side.Front && s.StartsWith("Front:"))
                        {
                            return s.Replace("Front:", "");
                        }
                        else if (cardSide == Template.Side.Back && s.StartsWith("Back:"))
                        {
                            return s.Replace("Back:", "");
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Adds or overwrites one entry. Nothing is persisted until SaveDefaultValues runs.
        /// </summary>
        public static void SaveLastPrinterUsed(string TemplateName, string PrinterName)
        {
            if (_lastPrinterUsed.ContainsKey(TemplateName))
                _lastPrinterUsed[TemplateName] = PrinterName;
            else
                _lastPrinterUsed.Add(TemplateName, PrinterName);
        }

        /// <summary>
        /// Updates one side and keeps the other. Saving "Fine" for Back when Front was "HiRes"
        /// stores "Front:HiRes,Back:Fine".
        /// </summary>
        public static void SaveLastVisionProfileUsed(string TemplateName, string VisionProfileName, Template.Side cardSide)
        {
            string frontSide = cardSide == Template.Side.Front ? VisionProfileName : GetLastVisionProfileUsed(TemplateName, Template.Side.Front);
            string backSide = cardSide == Template.Side.Back ? VisionProfileName : GetLastVisionProfileUsed(TemplateName, Template.Side.Back);

            string ProfileString = String.Format("Front:{0},Back:{1}", frontSide, backSide);

            if (_lastVisionProfileUsed.ContainsKey(TemplateName))
                _lastVisionProfileUsed[TemplateName] = ProfileString;
            else
                _lastVisionProfileUsed.Add(TemplateName, ProfileString);
        }

        /// <summary>
        /// Writes each dictionary as "key=value|" pairs, so {Badge: P1, Visitor: P2} becomes
        /// "Badge=P1|Visitor=P2|". It then saves the sheet-printing defaults and finally shuts the
        /// synchronizer monitor down.
        /// </summary>
        public static void SaveDefaultValues()
        {
            //Save Last printer used
            StringBuilder sb = new StringBuilder();
            foreach (string s in _lastPrinterUsed.Keys)
            {
                sb.Append(s);
                sb.Append("=");
                sb.Append(_lastPrinterUsed[s]);
                sb.Append("|");
            }

            DA.Config.Update("LastPrinterUsed", sb.ToString());

            //Save Last Vision Profile used
            sb = new StringBuilder();
            foreach (string s in _lastVisionProfileUsed.Keys)
            {
                sb.Append(s);
                sb.Append("=");
                sb.Append(_lastVisionProfileUsed[s]);
                sb.Append("|");
            }

            DA.Config.Update("LastVisionProfileUsed", sb.ToString());

            //Save Default Sheet Printer
            DA.Config.Update("DefaultSheetPrinter", SheetPrinting.DefaultPrinter);

            //Save Last Sheet Printing Parameters Used
            using (System.IO.MemoryStream MemStream = new System.IO.MemoryStream())
            {
                // The sheet settings are saved as UTF-8 XML text. The bytes are read back from the
                // memory stream and decoded into the string that is stored.
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(SheetPrintingSettings));
                System.Xml.XmlTextWriter xTw = new System.Xml.XmlTextWriter(MemStream, Encoding.UTF8);
                ser.Serialize(xTw, SheetPrinting.DefaultSettings);
                UTF8Encoding encoding = new UTF8Encoding();
                string recString = encoding.GetString(MemStream.ToArray());
                DA.Config.Update("SheetPrintingSettings", recString);
            }

            SyncMonitor.Shutdown();
        }

        /// <summary>
        /// Stops the shared static monitor, which affects every CardPrinting instance.
        /// </summary>
        public static void ResetSynchronizer()
        {
            ELBETO.Laser.Synchronizer.SyncMonitor.Shutdown();
        }

        /// <summary>
        /// Static caches keyed by template name, loaded once in the static constructor and shared
        /// by all instances.
        /// </summary>
        private static Dictionary<string, string> _lastPrinterUsed;
        private static Dictionary<string, string> _lastVisionProfileUsed;
        private static string _synchronizerLogLocation;
        
        

        /// <summary>
        /// Runs once before the first use of the class. Each block has its own try/catch, so a bad
        /// stored value in one collection does not stop the others or the log trimming.
        /// </summary>
        static CardPrinting()
        {
            _synchronizerLogLocation = Global.AppDataUserPath + "synchro.txt";
            _lastPrinterUsed = new Dictionary<string, string>();
            try
            {
                // Empty entries from the trailing "|" are dropped. A duplicate name or an entry
                // without "=" throws and stops loading at that point, keeping the entries read so
                // far; text after a second "=" in an entry is ignored.
                string[] SerializedCollection = AppData.DA.Config.GetStringValue("LastPrinterUsed").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string item in SerializedCollection)
                {
                    string[] s = item.Split('=');
                    _lastPrinterUsed.Add(s[0], s[1]);
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogEvent("CardPrinting", TraceEventType.Error, "Unable to deserialize Last Printers Used collection");
                Logging.Instance.LogException("CardPrinting", TraceEventType.Error, ex);
            }

            _lastVisionProfileUsed = new Dictionary<string, string>();
            try
            {
                string[] SerializedCollection = AppData.DA.Config.GetStringValue("LastVisionProfileUsed").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string item in SerializedCollection)
                {
                    string[] s = item.Split('=');
                    _lastVisionProfileUsed.Add(s[0], s[1]);
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogEvent("CardPrinting", TraceEventType.Error, "Unable to deserialize Last Vision Profiles Used collection");
                Logging.Instance.LogException("CardPrinting", TraceEventType.Error, ex);
            }

            try
            {
                // Points the synchronizer log at the per-user app data folder and trims it before
                // any printing.
                ELBETO.Laser.Synchronizer.SyncMonitor.SetLogFileLocation(_synchronizerLogLocation);
                ELBETO.Laser.Synchronizer.SyncMonitor.TrimLogFile();
            }
            catch (Exception ex)
            {
                Logging.Instance.LogEvent("CardPrinting", TraceEventType.Error, "Unable to TRIM Synchronizer log file");
                Logging.Instance.LogException("CardPrinting", TraceEventType.Error, ex);
            }
        }

        #region Public Print Route

        /// <summary>
        /// Selects key-value mode permanently for this object. A null list leaves Print doing
        /// nothing. A voided record is refused before anything is queued, as PrintCard refuses it.
        /// </summary>
        public void SetRecordsToPrint(List<object> RecordKeyValueList)
        {
            // Checks every key before storing any state, so a voided record throws and leaves the
            // previous list in place. The lookup makes the record current, and then
            // CurrentRecordIsVoided is read.
            foreach (object recKey in RecordKeyValueList ?? new List<object>())
            {
                try
                {
                    _cardTemplate.CardDatabase.GetRecordByKeyValue(recKey);
                }
                catch (KeyNotFoundException)
                {
                    // A key edited since this database built its key index; the queue's own
                    // copy of the template finds it after its refresh.
                    continue;
                }
                if (_cardTemplate.CardDatabase.CurrentRecordIsVoided)
                    throw new PrintingVoidedCardException();
            }
            _recordKeyValueList = RecordKeyValueList;
            _useKeyValueNotRecordIndexes = true;
            // A null list leaves _initialCardCount unchanged.
            if (_recordKeyValueList != null)
                _initialCardCount = _recordKeyValueList.Count;
        }

        /// <summary>
        /// Print an encoded (or not) card based on the
        /// ICardTemplate and the printerName set in this CardPrinting object
        /// using the database record's values as needed in the printing templates.
        /// </summary>
        
        public void Print()
        {
            // Key-list printing queues each record once, in list order. Copies and collation are
            // not applied on this route; SetRecordsToPrint has refused voided records.
            if (_useKeyValueNotRecordIndexes)
            {
                if (_recordKeyValueList != null)
                {

                    StringBuilder RecordKeysToPrint = new StringBuilder("Record Keys set to Print: ");
                    _cardSidePrintQueue = new Queue<QueuedCardSideItem>();

                    //Get the Card to be printed
                    ICard printCard = _cardTemplate.Cards[0];
                    //reset the initial count to second guess where the database stands
                    _initialCardCount = _recordKeyValueList.Count;


                    // For keys A and B on a dual-sided card with Both sides, the queue becomes
                    // A-front, A-back, B-front, B-back. Forward drops the backs, and Reverse drops
                    // the fronts.
                    foreach (object recKey in _recordKeyValueList)
                    {
                        RecordKeysToPrint.Append(recKey);
                        RecordKeysToPrint.Append(", ");
                        if (_printSides != PrintSides.Reverse)
                            _cardSidePrintQueue.Enqueue(new QueuedCardSideItem(printCard.FrontSide, recKey));

                        if (printCard.CardNumberOfSides == CardNumberOfSides.Dual &&
                            _printSides != PrintSides.Forward)
                            _cardSidePrintQueue.Enqueue(new QueuedCardSideItem(printCard.BackSide, recKey));
                    }
                    // The log line lists the keys, each followed by ", ".
                    Logging.Instance.LogEvent(this, TraceEventType.Information, RecordKeysToPrint.ToString());
                    PrintInternal();
                }
            }
            else
            {
                // A range value not matched here prints nothing.
                switch (_printRange)
                {
                    case PrintRange.Current:
                        PrintCard();
                        break;
                    case PrintRange.All:
                        PrintAllCards();
                        break;
                    case PrintRange.Selected:
                        PrintSelectedCards();
                        break;
                }
            }
        }

        /// <summary>
        /// Print an encoded (or not) card based on the
        /// ICardTemplate and the printerName set in this CardPrinting object
        /// using the current value contained in the template.
        /// If the CurrentIndex of the DatabaseRecordsView is set to a valid database
        /// record that record's values will also be imported into the template's corresponding
        /// databound objects prior to the printing and encoding operations.
        /// </summary>
        
        public void PrintCard()
        {
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Print current card called.");
            _cardSidePrintQueue = new Queue<QueuedCardSideItem>();
            // The current card counts as one record however many copies are queued.
            _initialCardCount = 1;
            // Stays -1 for an unbound template, which makes every queued item non-databound.
            int sortedIndex = -1;

            ICard printCard = _cardTemplate.Cards[0];

            if (_cardTemplate.IsDataBound)
            {
                sortedIndex = (int)_cardTemplate.CardDatabase.CurrentIndex;

                if (_cardTemplate.CardDatabase.RecordIsVoidedAt(sortedIndex))
                    throw new PrintingVoidedCardException();
            }

            // Saved before queuing because AddCardSideToPrintQueue overrides _printSides for
            // mirrored cards.
            PrintSides restorePrintSides = _printSides;

            // Called without collate, so every copy of the single record is queued here.
            AddCardSideToPrintQueue(printCard, sortedIndex);

            PrintInternal();

            // Undoes the mirror overrides once PrintInternal returns, which on worker paths is as
            // soon as the thread has started.
            SetCardOriginalState(printCard, restorePrintSides);
        }

        /// <summary>
        /// Print an encoded (or not) card for every record of the bound database that is not voided.
        /// If the template is not data bound, the current card is printed.
        /// </summary>
        
        public void PrintAllCards() // Print All Card
        {
            if (!_cardTemplate.IsDataBound)
            {
                PrintCard();
                return;
            }

            Logging.Instance.LogEvent(this, TraceEventType.Information, "Print all cards called.");

            _cardSidePrintQueue = new Queue<QueuedCardSideItem>();

            ICard printCard = _cardTemplate.Cards[0];
            PrintSides restorePrintSides = _printSides;
                        
            // Counts the records actually queued.
            _initialCardCount = 0;

            // Walks records in sorted order. A negative sorted index marks a position with no
            // record and is skipped.
            for (int i = 0; i < _cardTemplate.CardDatabase.RecordCount; i++)
            {
                int sortedIndex = _cardTemplate.CardDatabase.GetSortedRecordIndex(i);
                if (sortedIndex < 0) continue;

                if (!_cardTemplate.CardDatabase.RecordIsVoidedAt(sortedIndex))
                {
                    _initialCardCount++;

                    // With Collate, only one copy per record is queued here; the other copies come
                    // from GenerateExtraItemsInPrintQueueForCollate.
                    AddCardSideToPrintQueue(printCard, sortedIndex, Collate);

                    AddIndexToIndexesToPrint(sortedIndex);
                }
            }

            // When every record is voided, nothing is printed and no completion event is raised.
            if (_cardSidePrintQueue.Count > 0)
            {
                GenerateExtraItemsInPrintQueueForCollate(printCard);

                PrintInternal();

                _cardIndexesToPrint.Clear();
            }

            SetCardOriginalState(printCard, restorePrintSides);
        }

        /// <summary>
        /// Repeats the recorded indexes Copies - 1 more times. For records 4 and 7 with two copies
        /// of a dual card, the collated queue is F4 B4 F7 B7 F4 B4 F7 B7, while uncollated it is F4
        /// B4 F4 B4 F7 B7 F7 B7.
        /// </summary>
        private void GenerateExtraItemsInPrintQueueForCollate(ICard printCard)
        {
            if (Collate)
            {
                for (int i = 1; i < Copies; i++)
                {
                    for (int j = 0; j < _cardIndexesToPrint.Count; j++)
                        AddCardSideToPrintQueue(printCard, _cardIndexesToPrint[j], true);
                }
            }
        }

        /// <summary>
        /// Records an index only when there will be extra collated copies to add.
        /// </summary>
        private void AddIndexToIndexesToPrint(int index)       //Used in collated printing
        {
            if (Copies > 1 && Collate)
                _cardIndexesToPrint.Add(index);
        }



        /// <summary>
        /// Print an encoded (or not) card for every selected record of the bound database that is not voided.
        /// If the template is not data bound, the current card is printed.
        /// </summary>
        
        public void PrintSelectedCards() // Print only the selected card
        {
            if (!_cardTemplate.IsDataBound)
            {
                PrintCard();
                return;
            }

            Logging.Instance.LogEvent(this, TraceEventType.Information, "Print selected card(s) called.");

            _cardSidePrintQueue = new Queue<QueuedCardSideItem>();

            ICard printCard = _cardTemplate.Cards[0];
            
            PrintSides restorePrintSides = _printSides;
            
            _initialCardCount = 0;
                                    
            for (int i = 0; i < _cardTemplate.CardDatabase.RecordCount; i++)
            {
                int sortedIndex = _cardTemplate.CardDatabase.GetSortedRecordIndex(i);
                if (sortedIndex < 0) continue;
                
                // Moving to each record is what makes CurrentCardRecord refer to it. As a result,
                // the database is left on the last non-empty position walked.
                _cardTemplate.CardDatabase.MoveToRecordPosition(sortedIndex);
                
                if (_cardTemplate.CardDatabase.CurrentCardRecord.IsSelected && ! _cardTemplate.CardDatabase.CurrentRecordIsVoided)
                {
                    _initialCardCount++;

                    AddCardSideToPrintQueue(printCard, sortedIndex, Collate);

                    AddIndexToIndexesToPrint(sortedIndex);

                }
            }

            if (_cardSidePrintQueue.Count > 0)
            {
                GenerateExtraItemsInPrintQueueForCollate(printCard);

                PrintInternal();

                _cardIndexesToPrint.Clear();
            }

            SetCardOriginalState(printCard, restorePrintSides);
        }

        /// <summary>
        /// Queues one record's sides for every copy, or for one copy when collate is true. With
        /// Copies = 2 on a dual card with Both sides, the queue gains front, back, front, back.
        /// </summary>
        public void AddCardSideToPrintQueue(ICard printCard, int sortedIndex, bool collate = false)
        {
            // A mirrored card forces duplex and queues the front design twice per copy, so it
            // prints on both faces. Copies = 3 gives six front items; the caller's settings return
            // through SetCardOriginalState.
            if (printCard.MirrorFrontToBack)
            {
                // Smart Card can not be MirrorFrontToBack
                _printSides = PrintSides.Both;
                printCard.CardNumberOfSides = CardNumberOfSides.Dual;
                // Simply set _printSides to PrintSides.Both and set CardNumberOfSides to CardNumberOfSides.Dual
                int i = 0;
                do
                {
                    _cardSidePrintQueue.Enqueue(new QueuedCardSideItem(printCard.FrontSide, sortedIndex));
                    _cardSidePrintQueue.Enqueue(new QueuedCardSideItem(printCard.FrontSide, sortedIndex));
                    if (collate) break;
                } while (++i < Copies);
                return;
            }

            int copy = 0;
            do
            {
                if (_printSides != PrintSides.Reverse)
                    _cardSidePrintQueue.Enqueue(new QueuedCardSideItem(printCard.FrontSide, sortedIndex));
                                    
                // The back is queued only for dual cards and only when the sides setting is not
                // Forward.
                if (printCard.CardNumberOfSides == CardNumberOfSides.Dual && _printSides != PrintSides.Forward)
                    _cardSidePrintQueue.Enqueue(new QueuedCardSideItem(printCard.BackSide, sortedIndex));

                if (collate) break;
            } while (++copy < Copies);
        }

        /// <summary>
        /// Restores what the mirror branch changed: the sides setting passed in and a single-sided
        /// card.
        /// </summary>
        public void SetCardOriginalState(ICard printCard, PrintSides printSides)
        {
            if (printCard.MirrorFrontToBack)
            {
                _printSides = printSides;
                printCard.CardNumberOfSides = CardNumberOfSides.Single;
            }
        }
        #endregion

        /// <summary>
        /// Attempts to trigger thread to stop.
        /// </summary>
        public void CancelPrinting()
        {
            // May be called from the UI, from the worker itself or through CancelAsyncMonitor. It
            // only raises flags and forwards to the encoder; the thread loops see _cancelPrinting
            // and stop.
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Printing has been cancelled. Batch: {0}", _batchId);
            // In laser error recovery, the waiting synchronizer job is told to abort first so it
            // stops expecting a command from this object.
            if (_laserErrorRecoveryMode)
            {
                //We can't let cancel continue on as we have to show the user the error dialog to act
                //sync job has been canceled by the sync we need to let it know we're no longer hanging
                //out for a command.
                SyncMonitor.IssueSyncCommand(_laserErrorRecoveryJobId, ApplicationToSyncCommand.Abort);
            }
            
            _cancelPrinting = true;

            // Stops encoding already under way, which otherwise would run to its end before the
            // loop checks the flag.
            if (_encoder != null)
                _encoder.CancelEncoding();

            // Completion is raised here only when no worker thread exists, the worker ended in
            // error, or the worker cancels itself and returns. Otherwise the worker or the
            // synchronizer reports completion.
            if (_printingEndedInError || _printingThread == null || Thread.CurrentThread == _printingThread)
                OnPrintingCompleteEvent();
        }

        /// <summary>
        /// Also stores printerName as the printer, and path detection may query the printer and
        /// cache the result.
        /// </summary>
        public bool SynchronizerUsed(string printerName)
        {
            _printerName = printerName;

            DeterminePrintPath();

            return _printPath == PrintPath.Synchronizer;
        }

        #region Internal Print Method

        /// <summary>
        /// Shared end of every print route; _cardSidePrintQueue must already be filled. Unknown
        /// printers fall back to the default printer, and if that is missing too the run stops with
        /// InvalidPrinterNameException.
        /// </summary>
        private void PrintInternal()
        {
            _cancelPrinting = false;  //set to true from synchronizer or from Stop Button.
            if (!PrinterHelper.CheckPrinterExists(_printerName))
                _printerName = PrinterHelper.GetDefaultPrinterName();
            if (!PrinterHelper.CheckPrinterExists(_printerName))
            {
                InvalidPrinterNameException e = new InvalidPrinterNameException();
                Logging.Instance.LogException(this, TraceEventType.Error, e);
                throw e;
            }

            // The printer's driver name and DEVMODE from this call feed the F-panel check, the
            // renderers, the encoders and the 600 dpi detection.
            _printerInfo = PrinterHelper.GetPrinter(_printerName);

            //Gather Db Values from template

            AppData.DA.Template.Open();
            var dbTemplate = AppData.DA.Template.GetByName(CardTemplate.TemplateName);

            // Any side with a foil panel needs a driver that supports F-panel printing. Otherwise
            // printing stops before anything is sent to the printer.
            foreach (ICardSide side in _cardTemplate.Cards[0].CardSides)
            {
                if (
                    side.Panels.GetPanelOfType(PanelType.Foil) != null &&
                    side.Panels.GetPanelOfType(PanelType.Foil).Count > 0 &&
                    !GarderioFpanelPrinting.PrinterSupportsFpanel(_printerInfo.pDriverName)
                    )
                {
                    FpanelPrintingNotSupportedException fpanelEx = new FpanelPrintingNotSupportedException(_printerInfo.pDriverName);
                    Logging.Instance.LogException(this, TraceEventType.Error, fpanelEx);
                    throw fpanelEx;
                }
            }

            // Only the enum's default value triggers the automatic choice; any other configured
            // method is kept.
            if (_printMethod == default(PrintMethod))
                SetPrintMethod();
            
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Template {0} printing to printer {1} by print method {2}.", _cardTemplate.TemplateName, _printerName, _printMethod.ToString());

            //To determine the print path we need to know if the printer should be in Synchronizer path or Straight
            //Windows Print.
            //This will change based on print method used.
            DeterminePrintPath();

            // Both rendering and the page handler read _magTildaCommands. It defaults to the front
            // when printer settings are missing.
            if (_cardTemplate.Cards[0].HasMagstripe)
            {
                AppData.Printer printerSetting = AsureIdPrinterSettings;
                if (printerSetting != null && printerSetting.MagTildaOnBack)
                    _magTildaCommands = Template.Side.Back;
                else
                    _magTildaCommands = Template.Side.Front;
            }

            // Native and Synchronizer paths need one of three license levels, and they need the
            // printer's encoding settings. A smart-card template on a printer without those
            // settings reaches Native in DeterminePrintPath and then fails here.
            if (PrintPath.StandardWindowsPrinting != _printPath)
            {
                if (Common.LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.ProEdition &&
                    Common.LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.Developer &&
                    Common.LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.SoldaDex)
                {
                    Exception e;
                    if ( ! _smartCard)
                        e = new LaserEngravingNotSupportedException();
                    else
                        e = new SmartCardNotSupportedException();
                    Logging.Instance.LogException(this, TraceEventType.Error, e);
                    throw e;
                }

                if (_asureIdPrinterSetting == null)
                    throw new NoPrinterEncodingCommandsException(_printerName);
                Logging.Instance.LogEvent(this, TraceEventType.Information, "Smart card template, starting separate Encoding/Printing thread.");
                //Retrieve culture
                string Culture = AppData.DA.Config.GetStringValue("LanguageCode");
                //Set Culture information
                CultureInfo ci = (string.IsNullOrEmpty(Culture)) ? CultureInfo.GetCultureInfo("en-US") : CultureInfo.GetCultureInfo(Culture);
                //Determine printing method
                if (_printPath == PrintPath.Synchronizer)
                {
                    // The base job type is Printer. PrintLaserEncodeAsync adds magnetic stripe
                    // flags from the technology objects.
                    SyncJobType syncJobType = SyncJobType.Printer;

                    _printingThread = new Thread(PrintLaserEncodeAsync);
                    _printingThread.Name = "AsureID Asynchronous Printing Thread";
                    _printingThread.CurrentCulture = ci;
                    // The worker takes the configured culture, falling back to en-US, for
                    // CurrentCulture. For CurrentUICulture it takes the calling thread's
                    // CurrentCulture.
                    _printingThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                    _printingThread.Start(syncJobType);
                }
                else
                {
                    _printingThread = new Thread(PrintLaserEncodeSync);
                    _printingThread.Name = "AsureID Synchronous Printing Thread";
                    _printingThread.CurrentCulture = ci;
                    _printingThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                    //This method is called in the separate thread to take care of both printing and 
                    //encoding while allowing the main UI to remain active for further action.
                    _printingThread.Start();
                }
            }
            else
            {
                // The standard path runs on the calling thread and prints the whole queue as one
                // document.
                PrintDocument printDoc = GeneratePrintDoc(false);
                // Engraving applies only when both the printer and the template involve laser. In
                // that case, colors are swapped and a pen set is prepared on a measurement
                // graphics before printing.
                if (Leonardo.LeonardoPrinterHelper.IsLaser(printDoc.PrinterSettings.PrinterName) && Leonardo.LeonardoPrinterHelper.TemplateContainsLaserObject(CardTemplate))
                {
                    // Engraving requires both user authorization and a Pro or Developer license.
                    // Unlike the smart-card check, SoldaDex is not accepted here.
                    if (!User.LaserAuth)
                        throw new Exception(string.Format(Properties.Resources.UserNotAuthorizedToEngrave, User.Name));

                    if (Common.LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.ProEdition &&
                        Common.LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.Developer)
                        throw new Exception(Properties.Resources.EditionNotToEngrave);

                    Graphics measureGraphics = printDoc.DefaultPageSettings.PrinterSettings.CreateMeasurementGraphics();
                    Leonardo.LeonardoPrinterHelper.ReplaceTemplateObjectsColor(CardTemplate, _tmpPenColors, _tmpTextFieldColors);
                    Leonardo.LeonardoPrinterHelper.PreparePens(measureGraphics, CardTemplate, _tmpPenColors);
                    _penSetConfig = Leonardo.LeonardoPrinterHelper.GetPenSetConfig(measureGraphics);
                    // The pen set is removed from the measurement device context after its
                    // configuration has been captured; it is selected again on each page.
                    IntPtr hdc = measureGraphics.GetHdc();
                    Leonardo.LeonardoPrinterHelper.RemovePenSet(hdc);
                    measureGraphics.ReleaseHdc(hdc);
                    _engrave = true;
                }

                // Print raises the PrintPage handler once per page until the queue is empty. Only
                // after that are the completion events raised.
                try
                {
                    printDoc.PrintController = new StandardPrintController();
                    printDoc.Print();
                    OnPrintingEncodingStatusChanged(new PrintingEncodingStatusArgs(true));
                    OnPrintingCompleteEvent();
                }
                catch (Exception e)
                {
                    Logging.Instance.LogException(this, TraceEventType.Critical, e);
                    throw e;
                }
                finally
                {
                    // The template's colors and the temporary maps are restored even when printing
                    // throws, so the design is not left in engraving colors.
                    if (_engrave)
                    {
                        Leonardo.LeonardoPrinterHelper.SwitchBackTemplateObjectsColor(CardTemplate, _tmpTextFieldColors);
                        _tmpTextFieldColors.Clear();
                        _tmpPenColors.Clear();
                        _penSetConfig = string.Empty;
                        _engrave = false;
                    }
                }
            }
        }

        /// <summary>
        /// Order: the force flag, then smart card (Synchronizer when the printer encodes async,
        /// otherwise Native), then laser support 1 with an engraver attached. For example, a
        /// non-smart template on a laser-capable printer without an engraver stays
        /// StandardWindowsPrinting.
        /// </summary>
        private void DeterminePrintPath()
        {
            _printPath = PrintPath.StandardWindowsPrinting;
            if (_forceStandardPrintPath)
                return;

            AppData.Printer printerSetting = AsureIdPrinterSettings;
            if (_smartCard)
            {
                if (printerSetting != null && printerSetting.EncodeAsync)
                {
                    _printPath = PrintPath.Synchronizer;
                    Logging.Instance.LogEvent(this, TraceEventType.Information, "Print Path set to {0} mode.", _printPath);
                }
                else
                {
                    _printPath = PrintPath.Native;
                    Logging.Instance.LogEvent(this, TraceEventType.Information, "Print Path set to {0} mode.", _printPath);
                }
            }
            else if (printerSetting != null && (printerSetting.LaserSupport == 1))
            {
                if (EngraverAttachedCheck())
                    _printPath = PrintPath.Synchronizer;
                Logging.Instance.LogEvent(this, TraceEventType.Information, "Print Path set to {0} mode.", _printPath);
            }
            else
                Logging.Instance.LogEvent(this, TraceEventType.Information, "Print Path set to {0} mode.", _printPath);
        }

        /// <summary>
        /// Queries the printer's installed options only while the state is Unknown. The answer is
        /// cached, and a failure is cached as AttachedFalse.
        /// </summary>
        private bool EngraverAttachedCheck()
        {
            try
            {
                if (_engraverAttached != PrintEngraverAttached.Unknown)
                {
                    return _engraverAttached == PrintEngraverAttached.AttachedTrue;
                }

                ELBETO.Laser.Synchronizer.PrinterController ctrlr = new ELBETO.Laser.Synchronizer.PrinterController(_printerName);
                String s = ctrlr.GetInstalledOptions();
                // The character three places after the start of the first "LE" marks attachment:
                // "1" means attached. A string too short for that throws and falls to the catch.
                int cutterIndex = s.IndexOf(@"LE");
                String attachedString = s.Substring(cutterIndex + 3, 1);

                if (attachedString == "1")
                {
                    _engraverAttached = PrintEngraverAttached.AttachedTrue;
                    return true;
                }

                _engraverAttached = PrintEngraverAttached.AttachedFalse;
                return false;
            }
            catch (Exception e)
            {
                Logging.Instance.LogEvent(this, TraceEventType.Warning, "Error Attempting to determine Laser Engraver Attached status via util cmd.");
                Logging.Instance.LogException(this, TraceEventType.Error, e);
            }
            _engraverAttached = PrintEngraverAttached.AttachedFalse;
            return false;
        }
        
        /// <summary>
        /// Builds one PrintDocument from the current settings. AdvancedPrinting gives it a per-card
        /// name for spooler tracking; otherwise it keeps the caller's name with one copy.
        /// </summary>
        private PrintDocument GeneratePrintDoc(bool AdvancedPrinting)
        {
            PrintDocument printDoc = new PrintDocument();
            printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);
            printDoc.PrinterSettings.PrinterName = _printerName;
            
            // Any DEVMODE reporting 600 print quality switches the renderers and the K-panel
            // scaling to 600 dpi.
            if (_printerInfo.pDevMode.dmPrintQuality == 600)
            {
                _600dpi = true;
                Logging.Instance.LogEvent(this, TraceEventType.Information, "600 DPI printer detected in DEVMODE");
            }

            if (_printerSettings == null)
                _printerSettings = printDoc.PrinterSettings;

            // Mono has no DEVMODE (GetHdevmode throws): the K-panel settings are left out there.
            IntPtr pHdevmode = Environment.OSVersion.Platform == PlatformID.Unix ? IntPtr.Zero : _printerSettings.GetHdevmode(_printerSettings.DefaultPageSettings);
            // A zero handle gives a zero pointer, which turns off the K-panel and SetHdevmode
            // steps that follow.
            _pDevmode = PrinterHelper.GlobalLock(pHdevmode);

            try
            {
                ConfigureKpanelDevmode(_pDevmode);
            }
            catch (NonGarderioDevmodeDetectedException ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Warning, ex);
            }
            catch (Exception ex)
            {
                Logging.Instance.LogEvent(this, TraceEventType.Error, "Issue trying to configure the K-panel in DevMode");
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }

            if (_pDevmode != IntPtr.Zero)
            {
                printDoc.PrinterSettings.SetHdevmode(_pDevmode);
                printDoc.PrinterSettings.DefaultPageSettings.SetHdevmode(_pDevmode);
            }
           
            printDoc.DefaultPageSettings.Landscape = (_cardTemplate.Cards[0].FrontSide.Card.Orientation == CardOrientation.Landscape);
            printDoc.PrinterSettings.DefaultPageSettings.Landscape = (_cardTemplate.Cards[0].FrontSide.Card.Orientation == CardOrientation.Landscape);
           
            // The batch and card numbers are padded to three digits: batch 5, card 12 gives "Asure
            // ID 005 012". WaitOnPrinter finds the job by this name.
            if (AdvancedPrinting)
            {
                printDoc.DocumentName = DEFAULT_DOCUMENT_NAME + _batchId.ToString(" 000") + _currentCard.ToString(" 000");
            }
            else
            {
                printDoc.DocumentName = _documentName;
                // Copies are already in the queue as separate items, so the document itself prints
                // once.
                printDoc.PrinterSettings.Copies = 1;
                printDoc.PrinterSettings.Collate = _collate;
            }

            // Duplex only for a dual card printing both sides. Forward or Reverse on a dual card
            // prints simplex.
            if (_cardTemplate.Cards[0].CardNumberOfSides == CardNumberOfSides.Dual && _printSides == PrintSides.Both) 
                printDoc.PrinterSettings.Duplex = Duplex.Horizontal;
            else
                printDoc.PrinterSettings.Duplex = Duplex.Simplex;

            // Some HDP printer templates swap X and Y because the page size has the position swapped
            try
            {
                Rectangle cardBounds = printDoc.PrinterSettings.DefaultPageSettings.Bounds;
           
                // Swaps the paper width and height when they disagree with the orientation. For
                // example, landscape with bounds 204 wide and 324 high becomes paper 324 by 204.
                if ((printDoc.PrinterSettings.DefaultPageSettings.Landscape && cardBounds.Height > cardBounds.Width) || 
                    (!printDoc.PrinterSettings.DefaultPageSettings.Landscape && cardBounds.Height < cardBounds.Width))
                {
                    Rectangle bounds = new Rectangle(0, 0, printDoc.PrinterSettings.DefaultPageSettings.PaperSize.Width, printDoc.PrinterSettings.DefaultPageSettings.PaperSize.Height);

                    printDoc.PrinterSettings.DefaultPageSettings.PaperSize = new PaperSize("", bounds.Height, bounds.Width);
                    printDoc.DefaultPageSettings.PaperSize = new PaperSize("", bounds.Height, bounds.Width);
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogEvent(this, TraceEventType.Warning, "Error attempting to retrieve Page Bounds from devmode during creation of print doc.");
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }

            // The handle is unlocked and freed here, after SetHdevmode has taken its settings.
            if (_pDevmode != IntPtr.Zero)
                PrinterHelper.GlobalUnlock(pHdevmode);
            if (pHdevmode != IntPtr.Zero)
                GlobalFree(pHdevmode);

            return printDoc;
        }

        /// <summary>
        /// Flatten draws one bitmap; Standard and any other value draw native commands.
        /// </summary>
        private void RenderPrintObjects(PrintPageEventArgs e, QueuedCardSideItem printItem)
        {
            switch (_printMethod)
            {
                case PrintMethod.Flatten:
                    PrintFlattenBitmap(e, printItem.CardSide);
                    break;
                case PrintMethod.Standard:
                default:
                    PrintNativeCommands(e, printItem.CardSide);
                    break;
            }
        }


        #endregion //Internal Print Method

        /// <summary>
        /// Called once per page. Each call consumes one queue item, so the queue's order and length
        /// decide what each page shows and how many pages the document has.
        /// </summary>
        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                if (_engrave)
                    Leonardo.LeonardoPrinterHelper.SelectPenSet(e.Graphics, _penSetConfig);

                // Dequeued even when printing is disabled, so the page count still follows the
                // queue.
                QueuedCardSideItem printItem = _cardSidePrintQueue.Dequeue();

                if (!_disablePrinting)
                {
                    if (printItem.Databound)
                    {
                        // The record fetch comes first, inside the lock. The print-count increment
                        // and rendering that follow depend on it being this item's record, not one
                        // another thread has moved to.
                        lock (_cardDatabaseLock) // Lock before mapping the record data onto the template design.
                        {
                            Debug.WriteLine("BEGIN Printing Lock {0}", printItem.RecordPointer.KeyFieldValue);
                            GetDatabaseRecordByRecordPointer(printItem.RecordPointer);
                            
                            // Counting only fronts counts each physical card once, even for
                            // duplex.
                            if (printItem.CardSide.Side == Template.Side.Front)
                            {
                                printItem.CardSide.Card.CardTemplate.CardDatabase.IncrementPrintCountForCurrentRecord();
                            }

                            RenderPrintObjects(e, printItem);

                            Debug.WriteLine("END Printing Lock {0}", printItem.RecordPointer.KeyFieldValue);
                        }
                    }
                    else
                    {
                        RenderPrintObjects(e, printItem);
                    }

                    if (printItem.CardSide.Side == Template.Side.Front)
                    {
                        if (_magTildaCommands == Template.Side.Front)
                            EncodeMagStripe(e.Graphics, printItem);

                        // On the synchronizer path, activity logging for a printed card happens in
                        // ProcessCollectedJobId rather than here.
                        if (_printPath != PrintPath.Synchronizer)
                        {
                            if (printItem.Databound)
                            {
                                lock (_cardDatabaseLock)
                                {
                                    CardRecord cRecord = GetDatabaseRecordByRecordPointer(printItem.RecordPointer);
                                    // When no record can be fetched, the entry is logged against
                                    // the template name alone.
                                    if (cRecord != null)
                                        DA.ActivityLog.Add(cRecord, AppData.ActivityLog.ActivityType.Printed);
                                    else
                                        DA.ActivityLog.Add(printItem.CardSide.Card.CardTemplate.TemplateName, 0, "", "", AppData.ActivityLog.ActivityType.Printed);
                                }
                            }
                            else
                            {
                                DA.ActivityLog.Add(printItem.CardSide.Card.CardTemplate.TemplateName, 0, "", "", AppData.ActivityLog.ActivityType.Printed);
                            }
                        }
                    }
                }

                // Back-side stripe commands are written even when printing is disabled.
                if (printItem.CardSide.Side == Template.Side.Back && _magTildaCommands == Template.Side.Back)
                    EncodeMagStripe(e.Graphics, printItem);

                // On the standard Windows path one document holds the whole queue, so pages
                // continue while items remain. On the other paths a page is followed by another
                // only when the card is dual-sided, the page just drawn is a front, and the next
                // queued item is a back. A single-sided card on those paths ends its document after
                // this page.
                e.HasMorePages = ((_printPath == PrintPath.StandardWindowsPrinting && _cardSidePrintQueue.Count > 0) ||
                                  (_printPath != PrintPath.StandardWindowsPrinting && _cardTemplate.Cards[0].CardNumberOfSides == CardNumberOfSides.Dual
                                    && printItem.CardSide.Side == Template.Side.Front && _cardSidePrintQueue.Count > 0
                                    && _cardSidePrintQueue.Peek().CardSide.Side == Template.Side.Back));
            }
            catch (Exception ex)
            {
                // Exceptions stay inside the handler and go through the central failure path, so
                // PrintDocument is not interrupted mid-page.
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                UnhandledExceptionEventArgs args = new UnhandledExceptionEventArgs(ex, false);
                OnUnhandledPrintingExceptionOccured(args);
            }
        }

        /// <summary>
        /// The driver name lets CardRendering emit driver-specific native output. The print
        /// position comes from configuration on every page.
        /// </summary>
        private void PrintNativeCommands(PrintPageEventArgs e, ICardSide cardSide)
        {
            CardRendering cardRender = new CardRendering(cardSide, _printerInfo.pDriverName);
            cardRender.Dpi600 = _600dpi;
            cardRender.PrintPosition = (PrintPosition)AppData.DA.Config.GetIntValue("PrintPosition");

            Rectangle renderRect = e.PageBounds;

            // Page bounds are in hundredths of an inch, so tripling them gives pixels at 300 dpi.
            // A 337 by 213 page becomes a 1011 by 639 render size.
            cardRender.PageSize = new Size((renderRect.Width * 3), (renderRect.Height * 3));

            cardRender.RenderToGraphics(e.Graphics, CardMode.Print);
        }

        /// <summary>
        /// Renders the whole side into one bitmap, so transparency and chroma key are resolved
        /// before the printer sees it.
        /// </summary>
        private void PrintFlattenBitmap(PrintPageEventArgs e, ICardSide cardSide)
        {
            CardRendering cardRender = new CardRendering(cardSide);
            cardRender.Dpi600 = _600dpi;
            cardRender.PrintPosition = (PrintPosition)AppData.DA.Config.GetIntValue("PrintPosition");

            Rectangle renderRect = e.PageBounds;
            cardRender.PageSize = new Size((renderRect.Width * 3), (renderRect.Height * 3));

            Bitmap b = cardRender.RenderToImage(CardMode.Print);

            // The bitmap is tagged at 300 dpi to match the threefold page size, so drawing it
            // over the page bounds draws it unscaled (Mono's print surface ignores the tag).
            b.SetResolution(300f, 300f);

            e.Graphics.DrawImage(b, new Rectangle(Point.Empty, renderRect.Size));
            // Disposed once the next page is drawn, when the page it was drawn on has ended.
            if (_flattenedPage != null)
                _flattenedPage.Dispose();
            _flattenedPage = b;
        }

        /// <summary>
        /// Does nothing unless the first card has a magstripe. A new CardEncoding is built for each
        /// page that carries stripe commands.
        /// </summary>
        private void EncodeMagStripe(Graphics g, QueuedCardSideItem printItem)
        {
            //this logic was changed to pass in the "us" value for Magtilda when we encode 4.04 or higher formatted
            //mag stripe data.
            if (_cardTemplate.Cards[0].HasMagstripe)
            {
                Logging.Instance.LogEvent(this, TraceEventType.Information, "Magstripe detected, calling mag encoding routine.");

                //if I don't close or dispose the udriverCmds prior to printing if gives an access denied, because it is trying
                //to duplicate the handle to the main form even though it should not be in use.

                CardEncoding udriverCmds = new CardEncoding(_printerInfo.pDriverName, User);
                udriverCmds.CardDatabaseLock = _cardDatabaseLock;
                udriverCmds.EncodingErrorNotification += EncodingErrorNotification;
                // In key-value mode the encoder fetches the record itself through the callback and
                // pointer, taking the shared lock as it needs.
                if (_useKeyValueNotRecordIndexes)
                {
                    udriverCmds.GetRecordCallback = GetDatabaseRecordByRecordPointer;
                    udriverCmds.RecordPointer = printItem.RecordPointer;
                }

                
                // Index mode positions the record under the lock before encoding, so the stripe
                // data matches the card being printed.
                if (printItem.Databound)
                {
                    if (_useKeyValueNotRecordIndexes)                                        
                    {
                        udriverCmds.MagEncode(_cardTemplate.Cards[0].MagstripeObject, g, _cardTemplate.Cards[0]);
                    }
                    else //use index
                    {
                        lock (_cardDatabaseLock)
                        {
                            GetDatabaseRecordByRecordPointer(printItem.RecordPointer);
                            udriverCmds.MagEncode(_cardTemplate.Cards[0].MagstripeObject, g, _cardTemplate.Cards[0]);
                        }

                    }
                }
                else
                {
                    udriverCmds.MagEncode(_cardTemplate.Cards[0].MagstripeObject, g, _cardTemplate.Cards[0]);
                }
            }
        }

        //Foil panels keep the standard print method; transparency or chroma key
        //in any visual object requires the flatten print method.
        private void SetPrintMethod()
        {
            // Foil is checked before transparency, so a template with both prints Standard.
            foreach (ICardSide side in _cardTemplate.Cards[0].CardSides)
            {
                if (
                    side.Panels.GetPanelOfType(PanelType.Foil) != null && 
                    side.Panels.GetPanelOfType(PanelType.Foil).Count > 0
                   )
                {
                    _printMethod = PrintMethod.Standard;
                    return;
                }
            }

            foreach (ITemplateObjectVisual vis in _cardTemplate.Cards[0].GetVisualObjects())
            {
                if (vis.ContainsTransparency || vis.ContainsChromaKey)
                {
                    _printMethod = PrintMethod.Flatten;
                    return;
                }
            }

            _printMethod = PrintMethod.Standard;
        }

        /// <summary>
        /// Writes the overlay panel areas of both sides into the driver's private DEVMODE, at most
        /// five per side. It does nothing when no side has an overlay panel or when the driver
        /// lacks K-panel support in the printer table.
        /// </summary>
        private void ConfigureKpanelDevmode(IntPtr pGarderioDevmode)
        {
            //if dev mode is valid and Either front or back is using Kpanel then try and configure the kpanel
            if ((pGarderioDevmode != IntPtr.Zero && _cardTemplate.Cards[0].FrontSide.Panels.GetPanelOfType(PanelType.Overlay) != null &&
                 _cardTemplate.Cards[0].FrontSide.Panels.GetPanelOfType(PanelType.Overlay).Count > 0) ||
                 (_cardTemplate.Cards[0].BackSide.Panels.GetPanelOfType(PanelType.Overlay) != null && 
                 _cardTemplate.Cards[0].BackSide.Panels.GetPanelOfType(PanelType.Overlay).Count > 0))
            {
                if (!DetermineKpanelSupport(_printerInfo.pDriverName))
                {
                    Logging.Instance.LogEvent(this, TraceEventType.Warning, "Driver '{0}' does not appear to have support in the Printer table for K-Panel Printing", _printerInfo.pDriverName);
                    //if we don't support it that don't do anything and just print.
                    return; 
                }
                
                GarderioDevmode garderioDevmode = new GarderioDevmode();
                // The private DEVMODE is read, changed and written back at the same pointer, so
                // the changes reach the PrintDocument through the later SetHdevmode.
                garderioDevmode.ReadGarderioPrivateDevmode(pGarderioDevmode);

                // Sets one state flag bit always, and another only when the back side prints (Both
                // or Reverse).
                garderioDevmode.PrivateDevMode.dwStateFlag3 |= 8u;

                if (_printSides != PrintSides.Forward)
                    garderioDevmode.PrivateDevMode.dwStateFlag3 |= 64u;

                // Portrait example at 600 dpi: a panel with left 100 and right 300 gives left 200
                // and right (300 + 25) × 2 = 650; the 25 is added only to the right and bottom
                // edges.
                int multipyer = (_600dpi ? 2 : 1);
                int fudgeFactor = 25;

                int i = 0;
                foreach (ITemplateObjectVisual vis in _cardTemplate.Cards[0].FrontSide.Panels.GetPanelOfType(PanelType.Overlay))
                {
                    // Rectangles beyond the fifth overlay are ignored.
                    if (i == 5)
                        break;

                    if (_cardTemplate.Cards[0].Orientation == CardOrientation.Portrait)
                    {
                        
                        garderioDevmode.PrivateDevMode.rcResinRect1[i].left = (vis.BoundingRect.Left * multipyer);
                        garderioDevmode.PrivateDevMode.rcResinRect1[i].top = (vis.BoundingRect.Top * multipyer); 
                        garderioDevmode.PrivateDevMode.rcResinRect1[i].right = ((vis.BoundingRect.Right + fudgeFactor) * multipyer);
                        garderioDevmode.PrivateDevMode.rcResinRect1[i].bottom = ((vis.BoundingRect.Bottom + fudgeFactor) * multipyer);
                    }
                    else
                    {                      
                        // Landscape rotates the rectangle using the front's card height. With
                        // height 638 and a panel with top 50 and bottom 150 at 300 dpi, left is
                        // 488 and right is 638 - 50 + 25 = 613.
                        garderioDevmode.PrivateDevMode.rcResinRect1[i].left = ((_cardTemplate.Cards[0].FrontSide.CardSize.Height - vis.BoundingRect.Bottom) * multipyer);
                        garderioDevmode.PrivateDevMode.rcResinRect1[i].top = (vis.BoundingRect.Left * multipyer); 
                        garderioDevmode.PrivateDevMode.rcResinRect1[i].right = ((_cardTemplate.Cards[0].FrontSide.CardSize.Height - vis.BoundingRect.Top + fudgeFactor) * multipyer);
                        garderioDevmode.PrivateDevMode.rcResinRect1[i].bottom = ((vis.BoundingRect.Right + fudgeFactor) * multipyer);
                    }

                    i++;
                }

                i = 0;
                foreach (ITemplateObjectVisual vis in _cardTemplate.Cards[0].BackSide.Panels.GetPanelOfType(PanelType.Overlay))
                {
                    if (i == 5)
                        break;

                    if (_cardTemplate.Cards[0].Orientation == CardOrientation.Portrait)
                    {
                        garderioDevmode.PrivateDevMode.rcResinRect2[i].left = (vis.BoundingRect.Left * multipyer);
                        garderioDevmode.PrivateDevMode.rcResinRect2[i].top = (vis.BoundingRect.Top * multipyer); 
                        garderioDevmode.PrivateDevMode.rcResinRect2[i].right = ((vis.BoundingRect.Right + fudgeFactor) * multipyer);
                        garderioDevmode.PrivateDevMode.rcResinRect2[i].bottom = ((vis.BoundingRect.Bottom + fudgeFactor) * multipyer);
                    }
                    else
                    {
                        garderioDevmode.PrivateDevMode.rcResinRect2[i].left = ((_cardTemplate.Cards[0].FrontSide.CardSize.Height - vis.BoundingRect.Bottom) * multipyer);
                        garderioDevmode.PrivateDevMode.rcResinRect2[i].top = (vis.BoundingRect.Left * multipyer); 
                        garderioDevmode.PrivateDevMode.rcResinRect2[i].right = ((_cardTemplate.Cards[0].FrontSide.CardSize.Height - vis.BoundingRect.Top + fudgeFactor) * multipyer);
                        garderioDevmode.PrivateDevMode.rcResinRect2[i].bottom = ((vis.BoundingRect.Right + fudgeFactor) * multipyer);
                    }

                    i++;
                }

                // Writing back at the same pointer is what makes the changes take effect.
                garderioDevmode.WriteGarderioPrivateDevmode(pGarderioDevmode);
            }
        }

        /// <summary>
        /// Picks the longest keyword found in the driver name. With keywords "X" and "X 5", driver
        /// "X 5 Pro" matches "X 5". The match is case-sensitive, and no match means no support.
        /// </summary>
        private static bool DetermineKpanelSupport(string PrinterDriverName)
        {
            List<PrinterKeyWord> KeyWordList = DA.PrinterKeyWord.GetList();
            string Key = "";
            PrinterKeyWord Keyword = null;
            foreach (PrinterKeyWord Kw in KeyWordList)
            {
                if (PrinterDriverName.Contains(Kw.KeyWord) && Kw.KeyWord.Length > Key.Length)
                {
                    Keyword = Kw;  
                    Key = Kw.KeyWord;
                }

            }
            if (Keyword != null)
            {
                // The keyword's printer row carries the K-panel support flag.
                return DA.Printer.Get(Keyword.PrinterID).KpanelSupport;
            }
            else
                return false;
        }

        #region SyncMonitor
        /// <summary>
        /// Roll back the value when printing is canceled.
        /// </summary>
        private void RollBackValue(int JobId)
        {
            // Restores one job's record from the DataSet copy, then forgets the job in both the
            // temp map and the processed list. An id missing from the temp map throws.
            if (_processedJobIdCollection.Count > 0)
            {
                CardRecordPointer recordPointer = _tempSyncJobIdToCardRecordIndex[JobId];
                CardRecord record = GetDatabaseRecordByRecordPointer(recordPointer);
                Debug.WriteLine("Rolling back value for Job ID: {0}", JobId);
                CardTemplate.CardDatabase.RollBackRecordValue(record, _tempCardDatabse);
                _tempSyncJobIdToCardRecordIndex.Remove(JobId);

                RemoveProcessedSyncJobIdAfterComplete(JobId);
            }
        }

        /// <summary>
        /// Use record pointer to get the card record.
        /// </summary>
        private CardRecord GetDatabaseRecordByRecordPointer(CardRecordPointer RecordPointer)
        {
            // A pointer made from a key value fetches by key; otherwise it fetches by index.
            // Without a database the result is null.
            if (_cardTemplate.CardDatabase != null)
            {
                if (RecordPointer.UseKeyField)
                {
                    Debug.WriteLine("CardPrinting Get Record {0} by Key Field", RecordPointer.KeyFieldValue);
                    return _cardTemplate.CardDatabase.GetRecordByKeyValue(RecordPointer.KeyFieldValue);
                }
                else
                {
                    Debug.WriteLine("CardPrinting Get Record {0} by Index", RecordPointer.CardRecordIndex);
                    return _cardTemplate.CardDatabase.GetRecordAt(RecordPointer.CardRecordIndex);
                }
            }
            return null;
        }

        //this path is so if we failed to export for synchronous printing that we degrade
        //to a sequential non-synch process to accomplish our print task.
        private void PrintLaserEncodeSync()
        {
            // Native path worker. For each card it optionally encodes the front's record, prints
            // one document and waits until the spooler has finished that job before the next card.
            // Any exception goes to the central failure handler.
            try
            {
                _encoder = new CardEncoding(_printerInfo.pDriverName, User);
                _encoder.CardDatabaseLock = _cardDatabaseLock;
                if (_useKeyValueNotRecordIndexes)
                    _encoder.GetRecordCallback = GetDatabaseRecordByRecordPointer;

                //get a status update after each second as encoding continues
                _encoder.EncodingStatusChanged += encoder_EncodingStatusChanged;
                _encoder.StatusUpdateCallback += _encoder_StatusUpdateCallback;
                _encoder.PromptForSamPassword += PromptForSamPassword;
                _encoder.EncodingErrorNotification += EncodingErrorNotification;
                _encoder.PromptForUserEnteredCommandLineParam += PromptForUserEnteredCommandLineParam;
                _encoder.UserPromptBeforeContinueHandler += UserPromptBeforeContinueHandler;
                _encoder.LowCreditWarningHandler += this.OnLowCreditEncodingEvent;

                //gathering the passwords in their own step to prevent cancel printing from interfering 
                if (!_encoder.GetTechnologyPasswords(_cardTemplate.Cards[0].TechnologyObjects))
                {
                    // A password prompt that fails or is refused cancels before any card is
                    // touched.
                    Logging.Instance.LogEvent(this, TraceEventType.Warning, "Sync: Failed to get Tech Passwords, Canceling Printing...");
                    CancelPrinting();
                    OnPrintingEncodingStatusChanged(new PrintingEncodingStatusArgs(true));
                    return;
                }
                // Decides once for the whole run whether the user is prompted to move each card
                // between reader and printer.
                bool bStandAloneEncoding = _encoder.CheckStandAloneEncoding(_cardTemplate.Cards[0]);

                // Assumes each dual card uses two queue items: six queued sides give three cards.
                // Single-sided, every item is a card.
                _totalCards = _cardTemplate.Cards[0].CardNumberOfSides == CardNumberOfSides.Single ? _cardSidePrintQueue.Count : _cardSidePrintQueue.Count / 2;
                _currentCard = 0;
                Logging.Instance.LogEvent(this, TraceEventType.Information, "Smart card printing, total card count: {0} cards.", _totalCards.ToString());

                while (_cardSidePrintQueue.Count > 0)
                {
                    // Only peeked: the page handler dequeues the item, and for a dual card it also
                    // consumes the following back through HasMorePages.
                    QueuedCardSideItem printItem = _cardSidePrintQueue.Peek();
                    _currentCard++;

                    Logging.Instance.LogEvent(this, TraceEventType.Information, "Printing card {0} of {1}.", _currentCard.ToString(), _totalCards.ToString());

                    // A cancel from another thread does not raise completion in CancelPrinting
                    // while this worker exists, so the worker raises it here.
                    if (_cancelPrinting) { OnPrintingCompleteEvent(); return; }
                    if (printItem.CardSide.Side == Template.Side.Front)
                    {
                        if (printItem.Databound)
                        {
                            // Positions the database on the card's record before encoding, for
                            // index-based pointers.
                            GetDatabaseRecordByRecordPointer(printItem.RecordPointer);
                        }

                        //if the card does not encode and the user has specified to prompt for insertion then prompt the user.
                        //and if the user cancels let the loop continue again, else reset the timer.
                        if (bStandAloneEncoding)
                        {
                            if (!OnPromptInsertCardReader())
                            {
                                Logging.Instance.LogEvent(this, TraceEventType.Warning, "Sync: User canceled insert card to reader event, Canceling Printing...");
                                CancelPrinting();
                                OnPrintingEncodingStatusChanged(new PrintingEncodingStatusArgs(true));
                                return;
                            }

                        }

                        if (_useKeyValueNotRecordIndexes)
                            _encoder.RecordPointer = printItem.RecordPointer;
                        
                        // Cancelled or failed encoding stops the whole run before this card is
                        // printed.
                        EncodeResult er = _encoder.SmartCardEncode(IClassSeDataManager, _cardTemplate.Cards[0], _printerName, UpdateDatabaseAfterEncode);

                        if (er == EncodeResult.Cancled || er == EncodeResult.Failed)
                        {
                            Logging.Instance.LogEvent(this, TraceEventType.Warning, "Sync: E-card encoding error, Canceling Printing...");
                            CancelPrinting();
                            OnPrintingEncodingStatusChanged(new PrintingEncodingStatusArgs(true));
                            return;
                        }

                        if (bStandAloneEncoding)
                        {
                            if (!OnPromptInsertCardPrinter())
                            {
                                Logging.Instance.LogEvent(this, TraceEventType.Warning, "Sync: User canceled insert card to printer event, Canceling Printing...");
                                CancelPrinting();
                                OnPrintingEncodingStatusChanged(new PrintingEncodingStatusArgs(true));
                                return;
                            }
                        }
                    }

                    //allow cancels of this loop to cause another form of cancel
                    //prior to issuing the print command. Once we print we can no longer stop.
                    PrintingEncodingStatusArgs eArgs = new PrintingEncodingStatusArgs(_totalCards, _currentCard,
                                                                                      0, 0, true);
                    OnPrintingEncodingStatusChanged(eArgs);
                    // The last cancel check: once Print is called, the card will be printed.
                    if (_cancelPrinting) { OnPrintingCompleteEvent(); return; }

                    PrintDocument printDoc = GeneratePrintDoc(true);
                    printDoc.PrintController = new StandardPrintController();
                    printDoc.Print();

                    // Blocks until this card's job has come and gone in the spooler, keeping cards
                    // strictly one at a time.
                    WaitOnPrinter(printDoc.DocumentName);
                    OnCardCompleteEvent();
                }
                PrintingEncodingStatusArgs printingEndStatus = new PrintingEncodingStatusArgs(true);
                OnPrintingEncodingStatusChanged(printingEndStatus);

                OnPrintingCompleteEvent();
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                UnhandledExceptionEventArgs args = new UnhandledExceptionEventArgs(ex, false);
                OnUnhandledPrintingExceptionOccured(args);
            }
        }

        void _encoder_StatusUpdateCallback(string message)
        {
            OnStatusUpdate(message);
        }

        /// <summary>
        /// Adds the current card position to encoder timer updates, so listeners see the encoder
        /// timer values together with card progress.
        /// </summary>
        void encoder_EncodingStatusChanged(object sender, CardEncoding.EncodingStatusArgs e)
        {
            PrintingEncodingStatusArgs eArgs = new PrintingEncodingStatusArgs(_totalCards, _currentCard, e.TimerCount, e.CurrentTimer, false);
            OnPrintingEncodingStatusChanged(eArgs);
        }

        /// <summary>
        /// Encodes one synchronizer job's record and then sends Cancel for that job, whatever the
        /// result.
        /// </summary>
        private EncodeResult SyncEncodeTechnology(int jobId, TechnologyType techType)
        {
            _encoder.RecordPointer = _syncJobIdToCardRecordIndex[jobId];

            EncodeResult er;
            if (updateDatabaseRecord)
                er = _encoder.EncodeTechnology(IClassSeDataManager, _cardTemplate.Cards[0], techType);
            else
                er = _encoder.EncodeTechnology(IClassSeDataManager, _cardTemplate.Cards[0], techType, false);
            
            SyncMonitor.IssueSyncCommand(jobId, ApplicationToSyncCommand.Cancel);
            return er;
        }

        //logic to prevent hanging thread
        private void WaitOnPrinter(string DocumentName)
        {
            // Two phases: poll until the spooler's current job has this document name, then poll
            // until it no longer does. A raised cancel flag returns at the next poll in either
            // phase.
            PrinterHelper.JOB_INFO_2 pijob;
            while (true)
            {
                PrinterHelper.GetPrintingJob(_printerName, out pijob);
                if (pijob.pDocument == DocumentName)
                {
                    //time to wait for printing complete.
                    break;
                }
                Thread.Sleep(SPOOLER_POLLING_INTERVAL);

                if (_cancelPrinting) return;
            }

            Logging.Instance.LogEvent(this, TraceEventType.Information, "Waiting for card {0} of {1} to finish printing.", _currentCard.ToString(), _totalCards.ToString());

            // The wait also ends when GetPrintingJob returns false.
            while (PrinterHelper.GetPrintingJob(_printerName, out pijob)
                && pijob.pDocument == DocumentName)
            {
                Thread.Sleep(SPOOLER_POLLING_INTERVAL);

                if (_cancelPrinting) return;
            }

            Logging.Instance.LogEvent(this, TraceEventType.Information, "Done waiting for card {0} of {1} to finish printing.", _currentCard.ToString(), _totalCards.ToString());
        }

        /// <summary>
        /// _firstSyncJobId is reset at each async start. The two technology flags, once set, decide
        /// which encoder runs for every later synchronizer request.
        /// </summary>
        private int _firstSyncJobId = -1;
        private bool _commandLineEncode = false;
        private bool _cp1000encoding = false;

        private bool _rollBackValueWhenErrorOccured = false;

        /// <summary>
        /// Async print and laser.
        /// </summary>
        private void PrintLaserEncodeAsync(object objJobType)
        {
            // Synchronizer path worker. It only sets up monitoring and queues one synchronizer job
            // per card front; printing and encoding happen later in
            // SyncMonitor_SyncCommunicationEvent as the synchronizer asks for them.
            try
            {
                // With rollback configured, the whole DataSet is copied before any job runs, so
                // cancelled jobs can be restored later.
                _rollBackValueWhenErrorOccured = AppData.DA.Config.GetBoolValue("RollBackValueWhenErrorOccured");
                // Make a copy of database
                if (_rollBackValueWhenErrorOccured)
                    _tempCardDatabse = CardTemplate.DataFieldManager.CardDatabase.CardDataSet.Copy();

                _firstSyncJobId = -1;
                _printingComplete = false;
                _syncJobIdToCardRecordIndex = new SortedList<int, CardRecordPointer>();
                _syncIdToLaserCard = new SortedList<int, GetLaserCardEventArgs>();
                _tempSyncJobIdToCardRecordIndex = new SortedList<int, CardRecordPointer>();
                
                // Handlers are attached before jobs are queued, so no early message is missed.
                // They are removed on completion, cancel or failure.
                SyncMonitor.Initialize();
                SyncMonitor.SyncCommunicationEvent += SyncMonitor_SyncCommunicationEvent;
                SyncMonitor.SyncJobChangeEvent += SyncMonitor_SyncJobChangeEvent;
                SyncMonitor.SyncPrinterErrorEvent += SyncMonitor_SyncPrinterErrorEvent;
                SyncMonitor.SyncPrinterCancelEvent += SyncMonitor_SyncPrinterCancelEvent;
                SyncMonitor.SyncPrinterStatusChangedEvent += SyncMonitor_SyncPrinterStatusChangedEvent;

                SyncMonitor.BeginPrinterMonitoring(_printerName);
                // Watches for cancel or completion in the background and does the cleanup for a
                // cancel.
                _cancelThread = new Thread(CancelAsyncMonitor);
                _cancelThread.Name = "CancelAsyncMonitor";
                _cancelThread.IsBackground = true;
                _cancelThread.Start();

                // Starts from the caller's job type; each technology application's dock command
                // can add a magnetic stripe flag with bitwise OR.
                SyncJobType jobType = (SyncJobType)objJobType;
                if (_smartCard)
                {
                    _encoder = new CardEncoding(_printerInfo.pDriverName, User);
                    _encoder.CardDatabaseLock = _cardDatabaseLock;
                    _encoder.GetRecordCallback = GetDatabaseRecordByRecordPointer;
                    //get a status update after each second as encoding continues
                    _encoder.EncodingStatusChanged += encoder_EncodingStatusChanged;

                    _encoder.PromptForSamPassword += PromptForSamPassword;
                    _encoder.EncodingErrorNotification += EncodingErrorNotification;
                    _encoder.PromptForUserEnteredCommandLineParam += PromptForUserEnteredCommandLineParam;
                    _encoder.UserPromptBeforeContinueHandler += UserPromptBeforeContinueHandler;
                    _encoder.LowCreditWarningHandler += this.OnLowCreditEncodingEvent;

                    if (!_encoder.GetTechnologyPasswords(_cardTemplate.Cards[0].TechnologyObjects))
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Warning, "Async: Failed to get Tech Passwords, Canceling Printing...");
                        CancelPrinting();
                        OnPrintingEncodingStatusChanged(new PrintingEncodingStatusArgs(true));
                        return;
                    }

                    // build a sync job type based on technology objects

                    foreach (ITemplateTechnology tech in _cardTemplate.Cards[0].TechnologyObjects)
                    {
                        // Cp1000 and CommandLine technologies set flags that override the
                        // technology chosen for later requests.
                        if (tech.TechType == TechnologyType.Cp1000)
                        {
                            _cp1000encoding = true;
                        }
                        else if (tech.TechType == TechnologyType.CommandLine)
                        {
                            _commandLineEncode = true;
                        }

                        foreach (uint id in tech.ActiveApplicationIDs)
                        {
                            switch (tech.GetApplicationPrinterDockCommand(id))
                            {
                                case PrinterDockCommandType.MagCardWrite:
                                    jobType |= SyncJobType.MagStripeDevice;
                                    break;
                                case PrinterDockCommandType.MagCardHiCo:
                                    jobType |= SyncJobType.MagStripeDeviceSupportingHico;
                                    break;
                                case PrinterDockCommandType.MagCardManualHiCo:
                                    jobType |= SyncJobType.MagStripeDeviceManualSupportingHico;
                                    break;
                                case PrinterDockCommandType.MagCardLoCo:
                                    jobType |= SyncJobType.MagStripeDeviceSupportingLoco;
                                    break;
                            }
                        }
                    }
                }

                // Same card count rule as the Native path.
                _totalCards = _cardTemplate.Cards[0].CardNumberOfSides == CardNumberOfSides.Single ? _cardSidePrintQueue.Count : _cardSidePrintQueue.Count / 2;
                _currentCard = 0;
                

                Logging.Instance.LogEvent(this, TraceEventType.Information, "Laser card printing, total card count: {0} cards.", _totalCards.ToString());

                // One job per front item, in queue order. Each job id maps to that item's record
                // pointer in both the live map and the rollback map.
                foreach (QueuedCardSideItem printItem in _cardSidePrintQueue)
                {
                    if (printItem.CardSide.Side == Template.Side.Front)
                    {
                        int jobId = SyncMonitor.BeginJob(_printerName, jobType);

                        _syncJobIdToCardRecordIndex.Add(jobId, printItem.RecordPointer);
                        _tempSyncJobIdToCardRecordIndex.Add(jobId, printItem.RecordPointer);
                    }
                }

                Logging.Instance.LogEvent(this, TraceEventType.Information, "Async job/batch queuing complete");
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                UnhandledExceptionEventArgs args = new UnhandledExceptionEventArgs(ex, false);
                OnUnhandledPrintingExceptionOccured(args);
            }
        }

        /// <summary>
        /// The forwarders below re-raise SyncMonitor events with this object as sender.
        /// </summary>
        void SyncMonitor_SyncPrinterStatusChangedEvent(object sender, GarderioPrinterStatusEventArgs e)
        {
            if (SynchronizerPrinterStatusChangedEvent != null)
                SynchronizerPrinterStatusChangedEvent(this, e);
        }

        void SyncMonitor_SyncPrinterCancelEvent(object sender, PrinterEventArgs e)
        {
            if (SynchronizerPrinterCancelEvent != null)
                SynchronizerPrinterCancelEvent(this, e);
        }

        void SyncMonitor_SyncPrinterErrorEvent(object sender, PrinterEventArgs e)
        {
            if (SynchronizerPrinterErrorEvent != null)
            {
                SynchronizerPrinterErrorEvent(this, e);
            }
        }

        void SyncMonitor_SyncJobChangeEvent(object sender, SyncJobChangeEventArgs e)
        {
            if (SynchronizerJobChangeEvent != null)
                SynchronizerJobChangeEvent(this, e);
        }

        /// <summary>
        /// The Laser subsystem just sends whatever state it is in until the job is no longer serviced by the
        /// synchronizer; the appropriate state is checked and the appropriate command issued, then a new change
        /// of state message is awaited.
        /// </summary>
        private void SyncMonitor_SyncCommunicationEvent(object sender, SyncCommunicationEventArgs e)
        {
            // Handles each synchronizer message for a job of this run. Requests become encoding or
            // one printed document, and PrintCompleted retires the job; when the last job retires,
            // completion is raised.
            try
            {
                // After cancel, only PrintCompleted is still handled, so finished jobs still leave
                // the maps.
                if (_cancelPrinting && e.Command != SyncToApplicationCommand.PrintCompleted) return;

                // Messages for jobs not queued by this run, or already retired, are ignored.
                if ( ! _syncJobIdToCardRecordIndex.ContainsKey(e.JobId)) return;

                // Processed before the switch because PrintCompleted below removes the job, which
                // the rollback bookkeeping still has to look up.
                if (_rollBackValueWhenErrorOccured)
                    ProcessCollectedJobId(e);

                // For the laser and encoding requests, Cp1000 takes precedence over CommandLine,
                // which takes precedence over each request's own technology. Magnetic data ignores
                // Cp1000.
                switch (e.Command)
                {
                    case SyncToApplicationCommand.RequestLaserWriterData:
                        if (_cp1000encoding)
                            SyncEncodeTechnology(e.JobId, TechnologyType.Cp1000);
                        else if (_commandLineEncode)
                            SyncEncodeTechnology(e.JobId, TechnologyType.CommandLine);
                        else
                            SyncEncodeTechnology(e.JobId, TechnologyType.Sipass);

                        break;
                    case SyncToApplicationCommand.RequestLaserWriterEncodingData:
                        if (_cp1000encoding)
                            SyncEncodeTechnology(e.JobId, TechnologyType.Cp1000);
                        else if (_commandLineEncode)
                            SyncEncodeTechnology(e.JobId, TechnologyType.CommandLine);
                        else
                            SyncEncodeTechnology(e.JobId, TechnologyType.Contact);
                        break;
                    case SyncToApplicationCommand.RequestLaserWriterEncodingDataCompletedCard:
                        if (_cp1000encoding)
                            SyncEncodeTechnology(e.JobId, TechnologyType.Cp1000);
                        else if (_commandLineEncode)
                            SyncEncodeTechnology(e.JobId, TechnologyType.CommandLine);
                        else
                            SyncEncodeTechnology(e.JobId, TechnologyType.Contactless);

                        break;
                    case SyncToApplicationCommand.RequestMagData:
                        if (_commandLineEncode)
                            SyncEncodeTechnology(e.JobId, TechnologyType.CommandLine);
                        else
                            SyncEncodeTechnology(e.JobId, TechnologyType.Magnetic);
                        break;
                    // The document prints the item at the head of the queue, not a record looked
                    // up by e.JobId, so jobs must ask for print data in queue order.
                    case SyncToApplicationCommand.RequestPrintData:
                        _currentCard++;

                        Logging.Instance.LogEvent(this, TraceEventType.Information, "Printing card {0} of {1}.", _currentCard.ToString(), _totalCards.ToString());

                        PrintingEncodingStatusArgs eArgs = new PrintingEncodingStatusArgs(_totalCards, _currentCard, 0, 0, true);
                        OnPrintingEncodingStatusChanged(eArgs);

                        PrintDocument printDoc = GeneratePrintDoc(true);
                        printDoc.PrintController = new StandardPrintController();
                        printDoc.Print();
                        _currentPrintJobId = e.JobId;
                        SyncMonitor.IssueSyncCommand(e.JobId, ApplicationToSyncCommand.PrintCompleted);
                        break;
                    // A job Cancelled with reason None counts as successfully finished here, and
                    // its live-link fields are updated before the job is removed.
                    case SyncToApplicationCommand.PrintCompleted:
                        if (e.Job.JobState == SyncJobState.Cancelled && e.Job.CancelledReason == JobCancelledReason.None)
                        {
                            Logging.Instance.LogEvent(this, TraceEventType.Information, "Updating the database value after Laser Engraving.");
                            _cardTemplate.CardDatabase.UpdateLiveLinkFieldAfterLaserEngraverSuccess(GetDatabaseRecordBySyncId(e.JobId));
                        }

                        // The empty live map is the completion test in AsyncPrintingComplete.
                        _syncJobIdToCardRecordIndex.Remove(e.JobId);

                        OnCardCompleteEvent();

                        if (AsyncPrintingComplete(e))
                        {
                           
                            Logging.Instance.LogEvent(this, TraceEventType.Information, "Async Printing Complete, all jobs out of the queue");
                            PrintingEncodingStatusArgs printingEndStatus = new PrintingEncodingStatusArgs(true);
                            OnPrintingEncodingStatusChanged(printingEndStatus);

                            UnsubscriptFromSynchronizer();
                            _printingComplete = true;

                            OnPrintingCompleteEvent();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                UnhandledExceptionEventArgs args = new UnhandledExceptionEventArgs(ex, false);
                OnUnhandledPrintingExceptionOccured(args);
            }
        }

        /// <summary>
        /// Must match the handlers attached in PrintLaserEncodeAsync. Removing a handler that is
        /// not attached has no effect.
        /// </summary>
        private void UnsubscriptFromSynchronizer()
        {
            SyncMonitor.SyncCommunicationEvent -= SyncMonitor_SyncCommunicationEvent;
            SyncMonitor.SyncJobChangeEvent -= SyncMonitor_SyncJobChangeEvent;
            SyncMonitor.SyncPrinterErrorEvent -= SyncMonitor_SyncPrinterErrorEvent;
            SyncMonitor.SyncPrinterCancelEvent -= SyncMonitor_SyncPrinterCancelEvent;
            SyncMonitor.SyncPrinterStatusChangedEvent -= SyncMonitor_SyncPrinterStatusChangedEvent;
        }
        
        /// <summary>
        /// Throws if the job id has already been removed from the live map.
        /// </summary>
        private CardRecord GetDatabaseRecordBySyncId(int SyncJobId)
        {
            CardRecordPointer recordPointer = _syncJobIdToCardRecordIndex[SyncJobId];
            return GetDatabaseRecordByRecordPointer(recordPointer);
        }

        private bool AsyncPrintingComplete(SyncCommunicationEventArgs args)
        {
            return (_syncJobIdToCardRecordIndex.Count == 0); // All job(cards) have been process
        }

        /// <summary>
        /// Polls every 100 ms. After a cancel it cancels and resets the printer, saves live-link
        /// status, rolls back unfinished jobs when configured, and detaches from the synchronizer.
        /// After normal completion it just ends.
        /// </summary>
        private void CancelAsyncMonitor()
        {
            while (!_cancelPrinting && !_printingComplete)
                Thread.Sleep(100);

            if (_cancelPrinting)
            {
                _errorOccured = true;
                Debug.WriteLine("Async Printing has been Canceled");
                SyncMonitor.CancelAllJobsAtPrinter(_printerName);
                SyncMonitor.ResetPrinter(_printerName);
                if (_cardTemplate.CardDatabase.ContainsLiveLinkPrintDateField())
                {
                    _cardTemplate.CardDatabase.UpdateRecords(false, true, null); // Make sure all events are saved, reset status when they are done
                }

                if (_rollBackValueWhenErrorOccured)
                    ProcessCollectedJobId();

                UnsubscriptFromSynchronizer();
            }
        }

        /// <summary>
        /// Marks a job as touched when any request or state change arrives. A completed job with
        /// reason None is logged as printed and unmarked, so only unfinished touched jobs are left
        /// for rollback.
        /// </summary>
        private void ProcessCollectedJobId(SyncCommunicationEventArgs e)
        {
            switch (e.Command)
            {
                case SyncToApplicationCommand.RequestLaserWriterData:
                case SyncToApplicationCommand.RequestLaserWriterEncodingData:
                case SyncToApplicationCommand.RequestLaserWriterEncodingDataCompletedCard:
                case SyncToApplicationCommand.RequestMagData:
                case SyncToApplicationCommand.RequestPrintData:
                case SyncToApplicationCommand.MagCardPrintCompleted:
                case SyncToApplicationCommand.JobStateChanged:
                    AddProcessedSyncJobId(e.JobId);
                    break;
                case SyncToApplicationCommand.PrintCompleted:
                    if (e.Job.CancelledReason == JobCancelledReason.None)
                    {
                        CardRecord record = GetDatabaseRecordBySyncId(e.JobId);

                        if (record.CardDatabase.CardTemplate.IsDataBound)
                        {
                            lock (_cardDatabaseLock) 
                            {
                                DA.ActivityLog.Add(GetDatabaseRecordBySyncId(e.JobId), AppData.ActivityLog.ActivityType.Printed);
                            }
                        }
                        else
                        {
                            DA.ActivityLog.Add(record.CardDatabase.CardTemplate.TemplateName, 0, "", "", AppData.ActivityLog.ActivityType.Printed);
                        }

                        RemoveProcessedSyncJobIdAfterComplete(e.JobId);
                    }
                    break;
            }
        }

        /// <summary>
        /// Rolls back jobs one by one. Each RollBackValue removes the head, so [12, 13] rolls back
        /// 12, then 13.
        /// </summary>
        private void ProcessCollectedJobId()
        {
            Debug.WriteLine("-------------- Total Processed Job Collection:{0}-----------", _processedJobIdCollection.Count);
            if (_processedJobIdCollection.Count > 0)
            {
                int ct = _processedJobIdCollection.Count;
                do
                {
                    RollBackValue(_processedJobIdCollection[0]);
                    ct--;
                } while (ct != 0);
            }
        }

        /// <summary>
        /// Ignores duplicates, since one job sends many messages.
        /// </summary>
        private void AddProcessedSyncJobId(int jobId)
        {
            if (!_processedJobIdCollection.Contains(jobId))
            {
                _processedJobIdCollection.Add(jobId);
                Debug.WriteLine("-------------- Adding Job Id:{0} To Processed Job Collection Total:{1}-------", jobId, _processedJobIdCollection.Count);
            }
        }

        private void RemoveProcessedSyncJobIdAfterComplete(int jobId)
        {
            if (_processedJobIdCollection.Contains(jobId))
            {
                _processedJobIdCollection.Remove(jobId);
                Debug.WriteLine("-------------- Removed Job Id:{0} To Processed Job Collection Total:{1}", jobId, _processedJobIdCollection.Count);
            }
        }
        #endregion SyncMonitor

        #region Misc
        /// <summary>
        /// Event payload carrying a card, an update flag and the laser card for it.
        /// </summary>
        public class GetLaserCardEventArgs : EventArgs
        {
            public ICard Card;
            public bool UpdateEvent { get; set; }

            public ILaserCard LaserCard { get; set; }

            public GetLaserCardEventArgs(ICard card, bool updateEvent)
            {
                Card = card;
                UpdateEvent = updateEvent;
            }

            
        }
        #endregion //Misc

        /// <summary>
        /// Job ids touched by synchronizer messages but not yet completed; rollback acts on these.
        /// </summary>
        private List<int> _processedJobIdCollection = new List<int>();
                
        #region Public Events

        public class LowCreditWarningHandlerEventArgs : EventArgs
        {
            public string Message { get; set; }
            public LowCreditWarningHandlerEventArgs(string Msg)
            {
                Message = Msg;
            }
        }

        public class FailedLaserWriterEventArgs : EventArgs
        {
            public int SyncJobId { get; set; }

            public FailedLaserWriterEventArgs(int JobId)
            {
                SyncJobId = JobId;
            }
        }

        #endregion //Public Events

        #region PrintSvc_SubClass

        /// <summary>
        /// Two shapes: a completion-only payload, and a progress payload with card count, position
        /// and encoder timer values.
        /// </summary>
        public class PrintingEncodingStatusArgs : EventArgs
        {
            private int _cardCount;
            private int _currentCard;
            private int _timerCount;
            private int _currentTimer;
            private bool _printing;
            private bool _printingComplete; // Flag for printing is done (or canceled)

            public int CardCount
            {
                get { return _cardCount; }
                set { _cardCount = value; }
            }

            public int CurrentCard
            {
                get { return _currentCard; }
                set { _currentCard = value; }
            }

            public int TimerCount
            {
                get { return _timerCount; }
                set { _timerCount = value; }
            }

            public int CurrentTimer
            {
                get { return _currentTimer; }
                set { _currentTimer = value; }
            }
            public bool Printing
            {
                get { return _printing; }
                set { _printing = value; }
            }

            public bool PrintingComplete
            {
                get { return _printingComplete; }
                set { _printingComplete = value; }
            }

            public string StatusMessage
            {
                get { return _statusMessage; }
                set { _statusMessage = value; }
            }
            private string _statusMessage = string.Empty;

            public PrintingEncodingStatusArgs(bool printingComplete)
            {
                _printingComplete = printingComplete;
            }

            public PrintingEncodingStatusArgs(int cardCount, int currentCard, int timerCount, int currentTimer, bool printing)
            {
                _cardCount = cardCount;
                _currentCard = currentCard;
                _timerCount = timerCount;
                _currentTimer = currentTimer;
                _printing = printing;
            }
        }

        public class UnhandledPrintingExceptionArgs : EventArgs
        {
            private Exception _unhandledException;

            public Exception UnhandledException
            {
                get { return _unhandledException; }
            }

            public UnhandledPrintingExceptionArgs(Exception Exception)
            {
                _unhandledException = Exception;
            }
        }


        /// <summary>
        /// One queued page: a card side plus the record it is drawn for.
        /// </summary>
        private class QueuedCardSideItem
        {
            private CardRecordPointer _cardRecordPointer;
            private ICardSide _cardSide;

            public CardRecordPointer RecordPointer
            {
                get { return _cardRecordPointer; }
            }

            public ICardSide CardSide
            {
                get { return _cardSide; }
                set { _cardSide = value; }
            }

            /// <summary>
            /// Databound when the pointer has an index of 0 or above or a non-null key. A pointer
            /// built from -1 is unbound.
            /// </summary>
            public bool Databound
            {
                get
                {
                    return _cardRecordPointer.CardRecordIndex >= 0 || _cardRecordPointer.KeyFieldValue != null;
                }
            }

            public QueuedCardSideItem(ICardSide cardSide)
            {
                _cardSide = cardSide;
                _cardRecordPointer = new CardRecordPointer(-1);
            }

            public QueuedCardSideItem(ICardSide cardSide, int recordIndex)
            {
                _cardSide = cardSide;
                _cardRecordPointer = new CardRecordPointer(recordIndex);
            }
            public QueuedCardSideItem(ICardSide cardSide, object KeyValue)
            {
                _cardSide = cardSide;
                _cardRecordPointer = new CardRecordPointer(KeyValue);
            }

        }

        /// <summary>
        /// Points at a record either by sorted index or by key value; whichever setter ran last
        /// decides UseKeyField.
        /// </summary>
        public class CardRecordPointer
        {
            private bool _useKeyField = false;
            private int _cardRecordIndex = -1;
            private object _keyFieldValue;

            public bool UseKeyField
            {
                get { return _useKeyField; }
            }
            public int CardRecordIndex
            {
                get { return _cardRecordIndex; }
                set
                {
                    _useKeyField = false;
                    _cardRecordIndex = value;
                }
            }

            public object KeyFieldValue
            {
                get { return _keyFieldValue; }
                set
                {
                    _useKeyField = true;
                    _keyFieldValue = value;
                }
            }

            public CardRecordPointer(int RecordIndex)
            {
                CardRecordIndex = RecordIndex;
            }

            /// <summary>
            /// Chosen by the argument's compile-time type: key values typed object take this
            /// constructor even when they hold an int, so they are looked up by key.
            /// </summary>
            public CardRecordPointer(object RecordKeyValue)
            {
                KeyFieldValue = RecordKeyValue;
            }
        }

        #endregion


        #region Internal Print Fields

        /// <summary>
        /// Live job-to-record map, emptied as jobs complete.
        /// </summary>
        private SortedList<int, CardRecordPointer> _syncJobIdToCardRecordIndex;
        private SortedList<int, GetLaserCardEventArgs> _syncIdToLaserCard;    // (SyncJobIndex, LaserCardID + IsUpdate)

        private int _currentLaserWriterJobId;
        /// <summary>
        /// Job id whose print data was last sent.
        /// </summary>
        private int _currentPrintJobId;

        private int _totalCards;
        private int _currentCard;
        /// <summary>
        /// Rollback copy of the job map. Entries leave it only when RollBackValue restores them.
        /// </summary>
        private SortedList<int, CardRecordPointer> _tempSyncJobIdToCardRecordIndex;
        #endregion //Internal Print Fields

    }
}
