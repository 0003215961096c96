using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Common;
using System.Diagnostics;

namespace ELBETO.AsureID.Printing
{
    /// <summary>
    /// Static class to provide card printing management as card printing occurs using the CardPrinting class
    /// </summary>
    /// <remarks>Currently this class just manages the batch list</remarks>
    public static class CardPrintingManager
    {
        #region Constant Declerations

        /// <summary>
        /// Delay in milliseconds between cancelling a batch and removing it from the list, which
        /// gives the printing job time to stop first.
        /// </summary>
        private const int CLEANUP_TIMEOUT = 3000;

        #endregion

        #region Fields

        /// <summary>
        /// One lock shared by every queued job and by the shared template's card database, so only
        /// one job moves the database cursor at a time.
        /// </summary>
        private static object _cardDatabaseLock;

        /// <summary>
        /// Incremented only in AddPrintJob, so batch IDs are unique for the life of the process.
        /// </summary>
        private static int _batchIdCounter = 0;

        private static List<CardPrintingQueueItem> _batchList;
        private static object _batchListLock;

        /// <summary>
        /// Maps a printer name to the batch printing on it, or -1 when the printer is idle. A
        /// printer with no entry is also treated as idle.
        /// </summary>
        private static Dictionary<string, int> _batchAtPrinterLookup;

        /// <summary>
        /// Nothing in this class reads or writes this after it is created.
        /// </summary>
        private static Dictionary<string, int> _lastKnownErrorAtPrinter;

        /// <summary>
        /// Cached template and card database, reused while jobs keep naming the same template and
        /// reopened when the name changes or a queued job still holds it.
        /// </summary>
        private static ITemplate _template = null;

        public static object CardDatabaseLock
        {
            get { return _cardDatabaseLock; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The live list is returned, not a copy. Callers that enumerate it should lock as this
        /// class does, or they may see it change underneath them.
        /// </summary>
        public static List<CardPrintingQueueItem> BatchList
        {
            get { return CardPrintingManager._batchList; }
        }

        #endregion

        #region Events

        public static event EventHandler BatchPrintingStartingEvent;

        public static event EventHandler BatchPrintingFinishedEvent;

        public static event EventHandler<CardPrintingQueueStatusChangedEventArgs> CardPrintingQueueStatusChangedEvent;

        public static event EventHandler<SingleCardCompleteEventArgs> SingleCardCompleteEvent;

        public static event EventHandler<PersonalizingMessageEventArgs> PersonalizingMessageEvent;

        public static event EventHandler<ManualParameterEntryEventArgs> PromptForUserEnteredCommandLineParamPm;

        public static event EventHandler<UserPromptBeforeContinueEventArgs> UserPromptBeforeContinueHandlerPm;

        /// <summary>
        /// Event is raised when a card could not be encoded.
        /// </summary>
        public static event EventHandler<EncodingErrorEventArgs> EncodingErrorNotificationPm;

        /// <summary>
        /// Event raised when a smart card password is needed to continue encoding a contact/contactless SmartCard
        /// </summary>
        public static event EventHandler<PasswordPromptEventArgs> PromptForSamPasswordPm;

        public static event CardPrinting.BooleanDelegate PromptInsertCardReaderPm;

        public static event CardPrinting.BooleanDelegate PromptInsertCardPrinterPm;

        public static event EventHandler<CardPrinting.PrintingEncodingStatusArgs> PrintingEncodingStatusChangedPm;

        #endregion

        #region Enums

        public enum CardPrintingQueueStatus
        {
            New = 0,
            Queued = 1,
            Personalizing = 2,
            Cancelled = 3,
            Complete = 4,
            Error = 5,
            // Names Data Entry reads: a job starts when it is personalized; Printing and Canceling
            // are never raised here.
            Started = Personalizing,
            Canceled = Cancelled,
            Printing = 6,
            Canceling = 7
        }

        public enum PersonalizingMessageType
        {
            Info = 0,
            Warning = 1,
            Error = 2
        }

        #endregion

        #region CardPrintingQueueItem

        /// <summary>
        /// Class to handle queued printing jobs
        /// </summary>
        /// <remarks>Currently just a data object for batch list item management</remarks>
        public class CardPrintingQueueItem
        {
            public CardPrintingQueueStatus PrintingStatus
            {
                get;
                set;
            }

            public CardPrinting CardPrinting
            {
                get;
                set;
            }

            /// <summary>
            /// Number of cards of this batch that are complete
            /// </summary>
            public int CardsComplete
            {
                get;
                set;
            }

            /// <summary>
            /// The last message displayed while personalizing
            /// </summary>
            public string LastMessage
            {
                get;
                set;
            }

            /// <summary>
            /// Stored on the CardPrinting itself, so it throws if CardPrinting is null.
            /// </summary>
            public int BatchID
            {
                get
                {
                    return CardPrinting.BatchID;
                }

                set
                {
                    CardPrinting.BatchID = value;
                }
            }

            /// <summary>
            /// Initializes a new instance of the list item using the required cardprinting item
            /// </summary>
            /// <param name="cardPrinting"></param>
            public CardPrintingQueueItem(CardPrinting cardPrinting)
            {
                this.CardPrinting = cardPrinting;
                this.LastMessage = string.Empty;
            }


        }
        #endregion //end CardPrintingQueueItem

        #region Event Argument Classes

        public class CardPrintingQueueStatusChangedEventArgs : EventArgs
        {
            public CardPrintingQueueItem QueueItem
            {
                get;
                set;
            }

            public CardPrintingQueueStatus UpdatedStatus
            {
                get;
                set;
            }

            public CardPrintingQueueStatusChangedEventArgs(CardPrintingQueueItem Item, CardPrintingQueueStatus NewStatus)
            {
                this.QueueItem = Item;
                this.UpdatedStatus = NewStatus;
            }
        }

        public class SingleCardCompleteEventArgs : EventArgs
        {
            public CardPrintingQueueItem QueueItem
            {
                get;
                set;
            }

            public SingleCardCompleteEventArgs(CardPrintingQueueItem Item)
            {
                this.QueueItem = Item;
            }
        }

        public class PersonalizingMessageEventArgs : EventArgs
        {
            public CardPrintingQueueItem QueueItem
            {
                get;
                set;
            }

            public PersonalizingMessageType MessageType
            {
                get;
                set;
            }
            public string Message
            {
                get;
                set;
            }
            public PersonalizingMessageEventArgs(CardPrintingQueueItem Item, PersonalizingMessageType Type, string Msg)
            {
                QueueItem = Item;
                MessageType = Type;
                Message = Msg;
            }
        }

        #endregion

        #region Custom Events

        /// <summary>
        /// This is a PASSTHROUGH method from the events in the CardPrinting class.  This provides a way to send messages
        /// to the front end UI from the back-end/invisible CardPrincing class.  This way front-end code is only tied to the CardPrintingManager (a visible representation).
        /// </summary>
        private static void cardPrinting_PromptForUserEnteredCommandLineParam(object sender, ManualParameterEntryEventArgs e)
        {
            if (PromptForUserEnteredCommandLineParamPm != null)
                PromptForUserEnteredCommandLineParamPm.Invoke(null, e);
        }


        /// <summary>
        /// This is a PASSTHROUGH method from the events in the CardPrinting class.  This provides a way to send messages
        /// to the front end UI from the back-end/invisible CardPrincing class.  This way front-end code is only tied to the CardPrintingManager (a visible representation).
        /// </summary>
        private static void cardPrinting_LowCreditWarningHandlerEvent(object sender, CardPrinting.LowCreditWarningHandlerEventArgs e)
        {
            // The sender must be a CardPrinting. Any other sender makes the cast null and the
            // PrinterName access throws.
            CardPrintingQueueItem item = GetActivePrintingQueueItemByPrinterName((sender as CardPrinting).PrinterName);
            OnPersonalizingMessageEvent(item,PersonalizingMessageType.Warning,e.Message);
        }

        /// <summary>
        /// This is a PASSTHROUGH method from the events in the CardPrinting class.  This provides a way to send messages
        /// to the front end UI from the back-end/invisible CardPrincing class.  This way front-end code is only tied to the CardPrintingManager (a visible representation).
        /// </summary>
        private static void cardPrinting_UserPromptBeforeContinueHandler(object sender, UserPromptBeforeContinueEventArgs e)
        {
            if (UserPromptBeforeContinueHandlerPm != null)
                UserPromptBeforeContinueHandlerPm.Invoke(null, e);
        }

        /// <summary>
        /// This is a PASSTHROUGH method from the events in the CardPrinting class.  This provides a way to send messages
        /// to the front end UI from the back-end/invisible CardPrincing class.  This way front-end code is only tied to the CardPrintingManager (a visible representation).
        /// </summary>
        private static void cardPrinting_EncodingErrorNotification(object sender, EncodingErrorEventArgs e)
        {
            if (EncodingErrorNotificationPm != null)
                EncodingErrorNotificationPm.Invoke(null, e);
        }

        /// <summary>
        /// This is a PASSTHROUGH method from the events in the CardPrinting class.  This provides a way to send messages
        /// to the front end UI from the back-end/invisible CardPrincing class.  This way front-end code is only tied to the CardPrintingManager (a visible representation).
        /// Event happens if a prompt for the sam password is needed to encode
        /// </summary>
        private static void cardPrinting_PromptForSamPassword(object sender, PasswordPromptEventArgs e)
        {
            if (PromptForSamPasswordPm != null)
                PromptForSamPasswordPm.Invoke(null, e);
        }

        /// <summary>
        /// This is a PASSTHROUGH method from the events in the CardPrinting class.  This provides a way to send messages
        /// to the front end UI from the back-end/invisible CardPrincing class.  This way front-end code is only tied to the CardPrintingManager (a visible representation).
        /// </summary>
        private static bool cardPrinting_PromptInsertCardPrinter()
        {
            // With no subscriber, printing continues as if the user had confirmed.
            if (PromptInsertCardPrinterPm != null)
                return PromptInsertCardPrinterPm.Invoke();
            return true;
        }

        /// <summary>
        /// This is a PASSTHROUGH method from the events in the CardPrinting class.  This provides a way to send messages
        /// to the front end UI from the back-end/invisible CardPrincing class.  This way front-end code is only tied to the CardPrintingManager (a visible representation).
        /// </summary>
        private static bool cardPrinting_PromptInsertCardReader()
        {
            // With no subscriber, printing continues as if the user had confirmed.
            if (PromptInsertCardReaderPm != null)
                return PromptInsertCardReaderPm.Invoke();
            return true;
        }

        /// <summary>
        /// This is a PASSTHROUGH method from the events in the CardPrinting class.  This provides a way to send messages
        /// to the front end UI from the back-end/invisible CardPrincing class.  This way front-end code is only tied to the CardPrintingManager (a visible representation).
        /// Normally this is a result of not connecting an event handler... which, really shouldn't happen as this is mandatory... but, show it on the UI anyway in
        /// case it does happen
        /// </summary>
        private static void cardPrinting_UnhandledPrintingExceptionOccured(object sender, UnhandledExceptionEventArgs e)
        {
            // The item may be null if no batch for this printer is in Personalizing or Error. The
            // message is still raised with a null item.
            CardPrintingQueueItem item = GetActivePrintingQueueItemByPrinterName((sender as CardPrinting).PrinterName);
            // If ExceptionObject is not an Exception, the cast gives null and reading Message
            // throws.
            OnPersonalizingMessageEvent(item, PersonalizingMessageType.Error, (e.ExceptionObject as Exception).Message);
        }

        /// <summary>
        /// This is a PASSTHROUGH method from the events in the CardPrinting class.  This provides a way to send messages
        /// to the front end UI from the back-end/invisible CardPrincing class.  This way front-end code is only tied to the CardPrintingManager (a visible representation).
        /// </summary>
        private static void cardPrinting_PrintingEncodingStatusChanged(object sender, CardPrinting.PrintingEncodingStatusArgs e)
        {
            if (CardPrintingManager.PrintingEncodingStatusChangedPm != null)
                CardPrintingManager.PrintingEncodingStatusChangedPm(sender, e);
        }
        #endregion

        #region Static Methods

        static CardPrintingManager()
        {
            _cardDatabaseLock = new object();

            _batchList = new List<CardPrintingQueueItem>();
            _batchListLock = new object();

            _batchAtPrinterLookup = new Dictionary<string, int>();
            _lastKnownErrorAtPrinter = new Dictionary<string,int>();
            _template = null;
        }

        /// <summary>
        /// Add a card to be printed
        /// </summary>
        /// <param name="cardPrinting"></param>
        static public void AddPrintJob(CardPrinting cardPrinting, QueryContext context)
        {
            // clone the template
            // fix the device infos
            if (_template == null || _template.TemplateName != cardPrinting.CardTemplate.TemplateName || _batchList.Count > 0)
            {
                // Opening the template and binding a new CardDatabase replaces the cache. Earlier
                // jobs keep the template object they were given, with their own devices and records.
                _template = CardTemplate.Open(cardPrinting.CardTemplate.TemplateName);
                CardDatabase cardDatabase = new CardDatabase(_template as CardTemplate, false, null);
                cardDatabase.Name = "Card Personalization";
                cardDatabase.Open();
                // With a null context, the database is opened without a refresh filter.
                if (context != null)
                    cardDatabase.Refresh(context);
                
                // put the cursor on the first valid card record
                cardDatabase.MoveToFirstRecord();
            }
            else
            {
                // A template no queued job holds any more is reused, refreshed under the shared
                // lock. It takes this job's filter, or none for a null context, as a newly opened
                // one does.
                lock (CardDatabaseLock)
                {
                    _template.CardDatabase.Refresh(context ?? new QueryContext());
                }
            }
                        
            // Only the first card's technology objects are matched, by name. This copies the
            // caller's reader and port choices onto this job's template's device infos.
            foreach (ITemplateTechnology tt1 in cardPrinting.CardTemplate.Cards[0].TechnologyObjects)
                foreach (ITemplateTechnology tt2 in _template.Cards[0].TechnologyObjects)
                    if (tt1.Name == tt2.Name)
                    {
                        TechnologyDeviceInfo ti = tt2.GetDeviceInfo();
                        ti.ActiveReader = tt1.GetDeviceInfo().ActiveReader;
                        ti.ActivePort = tt1.GetDeviceInfo().ActivePort;
                        // ok, have to fix the ISE technology to also fix the name
                        if (tt2 is TemplateIseTechnology)
                            (tt2 as TemplateIseTechnology).SelectedEncoderName = (tt1 as TemplateIseTechnology).SelectedEncoderName; 
                    }

            // everything has been cloned and now has current device infos
            cardPrinting.CardTemplate = _template;

            // Both the job and its database must hold the same lock object, or the database lock
            // has no effect.
            cardPrinting.CardDatabaseLock = _cardDatabaseLock;
            cardPrinting.CardTemplate.CardDatabase.CardDatabaseLock = _cardDatabaseLock;

            CardPrintingQueueItem itemToQueue = new CardPrintingQueueItem(cardPrinting);            
            // This increment is not under a lock, so concurrent AddPrintJob calls could give two
            // batches the same ID.
            _batchIdCounter++;
            itemToQueue.BatchID = _batchIdCounter;

            cardPrinting.PrintingEncodingStatusChanged += new EventHandler<CardPrinting.PrintingEncodingStatusArgs>(cardPrinting_PrintingEncodingStatusChanged);
            cardPrinting.UnhandledPrintingExceptionOccured += new UnhandledExceptionEventHandler(cardPrinting_UnhandledPrintingExceptionOccured);
            cardPrinting.PromptInsertCardReader += new CardPrinting.BooleanDelegate(cardPrinting_PromptInsertCardReader);
            cardPrinting.PromptInsertCardPrinter += new CardPrinting.BooleanDelegate(cardPrinting_PromptInsertCardPrinter);
            cardPrinting.PromptForSamPassword += new EventHandler<PasswordPromptEventArgs>(cardPrinting_PromptForSamPassword);
            cardPrinting.EncodingErrorNotification += new EventHandler<EncodingErrorEventArgs>(cardPrinting_EncodingErrorNotification);
            cardPrinting.UserPromptBeforeContinueHandler += new EventHandler<UserPromptBeforeContinueEventArgs>(cardPrinting_UserPromptBeforeContinueHandler);
            cardPrinting.LowCreditWarningHandlerEvent += new EventHandler<CardPrinting.LowCreditWarningHandlerEventArgs>(cardPrinting_LowCreditWarningHandlerEvent);
            cardPrinting.PromptForUserEnteredCommandLineParam += new EventHandler<ManualParameterEntryEventArgs>(cardPrinting_PromptForUserEnteredCommandLineParam);

            // Completion handlers remove the batch and start the next one. Without them the
            // printer would stay marked busy.
            cardPrinting.PrintingCompleteEvent += new EventHandler(cardPrinting_PrintingCompleteEvent);
            cardPrinting.CardCompleteEvent += new EventHandler(cardPrinting_CardCompleteEvent);
            lock (_batchListLock)
            {
                // The starting event fires only when the list goes from empty to one item, and it
                // is raised while the list lock is held.
                if (_batchList.Count == 0 && BatchPrintingStartingEvent != null)
                {
                    BatchPrintingStartingEvent(null, new EventArgs());
                }
                _batchList.Add(itemToQueue);
            }

            // Status is set to New and then Queued. CheckBatchJobQueue starts only items that are
            // Queued, so this step must come first.
            OnCardPrintingQueueStatusChangedEvent(itemToQueue, CardPrintingQueueStatus.New);
            OnCardPrintingQueueStatusChangedEvent(itemToQueue, CardPrintingQueueStatus.Queued);
            //
            // If the printer isn't busy, send the job immediately
            //
            CheckBatchJobQueue();
        }

        static public void CancelPrintJob(int BatchId)
        {
            Logging.Instance.LogEvent("CardPrintingManager", TraceEventType.Information, "Batch {0} Cancelled", BatchId);
            lock (_batchListLock)
            {
                foreach (CardPrintingQueueItem queuedItem in CardPrintingManager._batchList)
                {
                    if (queuedItem.BatchID == BatchId)
                    {
                        // Marked Cancelled before CancelPrinting, so CheckBatchJobQueue will not
                        // start this batch again.
                        OnCardPrintingQueueStatusChangedEvent(queuedItem, CardPrintingQueueStatus.Cancelled);
                        queuedItem.CardPrinting.CancelPrinting();
                        break;
                    }
                }
            }
            // Cleanup runs on a pool thread after CLEANUP_TIMEOUT. If the job has already finished
            // and removed itself, the item is not found and nothing happens.
            ThreadPool.QueueUserWorkItem((e) =>
            {
                Thread.Sleep(CLEANUP_TIMEOUT);
                CardPrintingQueueItem itemToRemove = null;
                lock (_batchListLock)
                {
                    foreach (CardPrintingQueueItem queuedItem in CardPrintingManager._batchList)
                    {
                        if (queuedItem.BatchID == BatchId)
                        {
                            itemToRemove = queuedItem;
                            break;
                        }
                    }
                    if (itemToRemove != null)
                    {
                        // The printer is freed only if it still holds this batch, so a printer
                        // already handed to another batch is left alone.
                        CardPrintingManager.ClearBatchAtPrinter(itemToRemove.CardPrinting.PrinterName, itemToRemove.BatchID);
                        CardPrintingManager._batchList.Remove(itemToRemove);
                        CheckBatchJobQueue();
                    }
                }
            });
        }

        static private void cardPrinting_CardCompleteEvent(object sender, EventArgs e)
        {
            //this event passed through from data layer
            //used to get per card feedback

            //find the associated queuebatch and increment the encodingcomplete variable, then call the event handler to let the outside world know about it.
            CardPrinting senderAsCardPrinting = sender as CardPrinting;
            // The lookup is by BatchID. A batch already removed gives null and its card is not
            // counted.
            CardPrintingQueueItem batchForEvent = CardPrintingManager.GetCardPrintingQueueItem(senderAsCardPrinting.BatchID);

            if (batchForEvent != null)
            {
                batchForEvent.CardsComplete++;
                OnSingleCardCompleteEvent(batchForEvent);
            }
        }


        /// <summary>
        /// Removes the finished batch, frees its printer and starts any queued batch that can now
        /// run, all under the list lock.
        /// </summary>
        static private void cardPrinting_PrintingCompleteEvent(object sender, EventArgs e)
        {
            lock (_batchListLock)
            {
                CardPrintingQueueItem itemToRemove = null;
                foreach (CardPrintingQueueItem queuedItem in CardPrintingManager._batchList)
                {
                    if (queuedItem.CardPrinting == sender)
                    {
                        OnCardPrintingQueueStatusChangedEvent(queuedItem,CardPrintingQueueStatus.Complete);
                        itemToRemove = queuedItem;
                        break;
                    }
                }
                if (itemToRemove != null)
                {
                    CardPrintingManager.ClearBatchAtPrinter(itemToRemove.CardPrinting.PrinterName, itemToRemove.BatchID);
                    CardPrintingManager._batchList.Remove(itemToRemove);
                }
                CheckBatchJobQueue();
            }
        }

        /// <summary>
        /// Starts every Queued batch whose printer is idle. SetBatchAtPrinter runs before the next
        /// item is checked, so a second batch for the same printer waits.
        /// </summary>
        private static void CheckBatchJobQueue()
        {
            lock (_batchListLock)
            {
                foreach (CardPrintingQueueItem queuedItem in CardPrintingManager._batchList.ToArray())
                {
                    if (queuedItem.PrintingStatus == CardPrintingQueueStatus.Queued 
                        && PrinterAvailable(queuedItem.CardPrinting.PrinterName))
                {
                        SetBatchAtPrinter(queuedItem.BatchID, queuedItem.CardPrinting.PrinterName);
                        OnCardPrintingQueueStatusChangedEvent(queuedItem, CardPrintingQueueStatus.Personalizing);
                        // Print is called while the list lock is held. Handlers it raises on this
                        // thread can take the same lock again, because Monitor locks are
                        // reentrant; a job that completes at once removes itself, so the loop
                        // runs over a copy of the list.
                        queuedItem.CardPrinting.Print();
                    }
                }
            }
            // This count is read after the lock is released. The finished event fires each time
            // the list is seen empty, including after a cancel.
            if (_batchList.Count == 0 && BatchPrintingFinishedEvent != null)
            {
                BatchPrintingFinishedEvent(null, new EventArgs());
            }
        }

        /// <summary>
        /// Not locked here. Every caller shown already holds _batchListLock.
        /// </summary>
        private static bool PrinterAvailable(string PrinterName)
        {
            if (_batchAtPrinterLookup.ContainsKey(PrinterName))
            {
                return -1 == _batchAtPrinterLookup[PrinterName];
            }
            else
            {
                return true;
            }
        }

        private static void SetBatchAtPrinter(int BatchId, string PrinterName)
        {
            if (_batchAtPrinterLookup.ContainsKey(PrinterName))
            {
                _batchAtPrinterLookup[PrinterName] = BatchId;
            }
            else
            {
                _batchAtPrinterLookup.Add(PrinterName, BatchId);
            }
        }

        private static void ClearBatchAtPrinter(string PrinterName, int BatchId)
        {
            // Matching on both printer and batch stops a late cleanup from freeing a printer that
            // another batch is now using.
            if (_batchAtPrinterLookup.ContainsKey(PrinterName) && _batchAtPrinterLookup[PrinterName] == BatchId)
            {
                _batchAtPrinterLookup[PrinterName] = -1;
            }
        }

        public static CardPrintingQueueItem GetCardPrintingQueueItem(int BatchId)
        {
            lock (_batchListLock)
            {
                foreach (CardPrintingQueueItem item in CardPrintingManager._batchList)
                {
                    if (BatchId == item.BatchID)
                        return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the active (currently personalizing) printing item with the printer name provided
        /// </summary>
        /// <param name="PrinterName"></param>
        /// <returns></returns>
        public static CardPrintingQueueItem GetActivePrintingQueueItemByPrinterName(string PrinterName)
        {
            lock (_batchListLock)
            {
                foreach (CardPrintingQueueItem item in CardPrintingManager._batchList)
                {
                    // A batch in Error still counts as active, because it keeps its printer until
                    // it is cancelled or completes.
                    if (PrinterName == item.CardPrinting.PrinterName && (item.PrintingStatus == CardPrintingQueueStatus.Personalizing || item.PrintingStatus == CardPrintingQueueStatus.Error))
                        return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The status is stored before subscribers are told, so handlers read the new value from
        /// the item.
        /// </summary>
        private static void OnCardPrintingQueueStatusChangedEvent(CardPrintingQueueItem Item, CardPrintingQueueStatus NewStatus)
        {
            Item.PrintingStatus = NewStatus;
            if (CardPrintingQueueStatusChangedEvent != null)
                CardPrintingQueueStatusChangedEvent(null, 
                    new CardPrintingManager.CardPrintingQueueStatusChangedEventArgs(Item,NewStatus));
        }

        private static void OnSingleCardCompleteEvent(CardPrintingQueueItem Item)
        {
            if (SingleCardCompleteEvent != null)
                SingleCardCompleteEvent(null, new CardPrintingManager.SingleCardCompleteEventArgs(Item));
        }

        private static void OnPersonalizingMessageEvent(CardPrintingQueueItem Item, PersonalizingMessageType Type, string Msg)
        {
            if (PersonalizingMessageEvent != null)
                PersonalizingMessageEvent(null, new CardPrintingManager.PersonalizingMessageEventArgs(Item, Type, Msg));
        }

        #endregion
    }
}
