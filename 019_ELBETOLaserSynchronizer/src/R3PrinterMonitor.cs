/*
 * Watches one card printer with its engraver, laser writer and laminator stations, turns the
 * printer's reported state into events, and sends commands back to it. In Ethernet mode it keeps a
 * TCP session in which every message is an 8-byte header followed by a payload. The header holds a
 * 4-byte type and a 4-byte total length, both byte-reversed relative to BitConverter (big-endian
 * on a little-endian host). A read thread decodes the replies, and each status snapshot is
 * compared with the previous one so that events fire only on a transition. In USB mode a polling
 * thread reads the same status layout once a second through the printer controller. Controller
 * commands that may fail go through a FIFO queue, which a worker thread drains and retries with
 * growing delays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Threading;

namespace ELBETO.Laser.Synchronizer
{
    public class R3PrinterMonitor : IPrinterMonitor
    {
        // ** Network Communications **
        const int PORT = 24222;
        /// <summary>
        /// Used as the socket receive timeout, so a blocked Receive returns at least every 2
        /// seconds to check _running and the heartbeat. StopMonitoring also uses it to bound its
        /// wait for the read thread.
        /// </summary>
        const int READ_TIMEOUT = 2000; // 2 seconds
        /// <summary>
        /// Also used by ReconnectSocket as the number of connection attempts per round, so one
        /// round lasts about 60 × 5 s = 300 s.
        /// </summary>
        const int HEARTBEAT = 60; // Seconds without communication before a heartbeat is sent

        /// <summary>
        /// Events are raised synchronously on the thread that saw the change. That is the socket
        /// read thread, the USB polling thread or a thread-pool thread; only
        /// RequestPrinterStatus(false) raises on the caller's thread.
        /// </summary>
        public event EventHandler<PrintingCompleteEventArgs> PrintingComplete;
        public event EventHandler LaserDockComplete;
        public event EventHandler<LamReadyForLaserEjectArgs> LamReadyForLaserEject;
        public event EventHandler LaminationComplete;
        public event EventHandler<GarderioPrinterStatusEventArgs> PrinterStatusChanged;
        public event EventHandler<PrintingErrorEventArgs> PrintingErrorEvent;
        public event EventHandler<PrintingCancelEventArgs> PrintingCancelEvent;
        public event EventHandler ReadyForLaserWriter;
        public event EventHandler ReadyForLaserWriterDockingComplete;
        public event EventHandler EjectFromLaserWriter;
        public event EventHandler PossibleCardInLaserWriter;
        public event EventHandler LaserWriterPowerUp;
        public event EventHandler LaserWriterKickBackError;
        public event EventHandler EjectFromLaserWriterAndHold;
        public event EventHandler CardHoldingOnLwShuttle;
        public event EventHandler LaserWriterReturnToIdle;
        public event EventHandler<ReconnectSocketTimeoutArgs> ReconnectSocketTimeout;
        public event EventHandler<CoverStatusChangedEventArgs> CoverStatusChangedEvent;
        public event EventHandler<MaterialsInfoEventArgs> MaterialsInfoEvent;

        public string PrinterName
        {
            get
            {
                return _printerName;
            }
        }

        public bool Monitoring
        {
            get
            {
                return _running;
            }
        }

        /// <summary>
        /// Reads Unknown while CheckEngraverState is still probing, and Attached or None once a
        /// printer-info reply has been decoded. USB mode sets it to None.
        /// </summary>
        public EngraverAttachedPhysicalState EngraverAttached
        {
            get
            {
                return _engraverAttached;
            }
        }

        /// <summary>
        /// Serialises SendData, because sends come from callers, the read thread's heartbeat and
        /// CheckEngraverState's pool thread at the same time.
        /// </summary>
        private Object _socketSendLock = new Object();
        /// <summary>
        /// Makes the check of _running, the disconnect message and the clearing of _running in
        /// StopMonitoring one step, so two concurrent stops send only one disconnect.
        /// </summary>
        private Object _shutdownLock = new Object();
        /// <summary>
        /// Static, so every R3PrinterMonitor instance shares this handle. A Set from one instance
        /// may wake another instance's worker, which then finds its own queue empty and waits
        /// again; the 500 ms wait timeout keeps every worker polling regardless.
        /// </summary>
        private static EventWaitHandle _commandWaitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Guarded by locking the queue itself. The head item stays in the queue while it is
        /// retried and is dequeued only on success or when it is dropped.
        /// </summary>
        Queue<PrinterCommandQueueItem> _printerCommandQueue = new Queue<PrinterCommandQueueItem>();

        public R3PrinterMonitor(string PrinterName)
        {
            // The name is used to find the controller and the IP address, and it labels every log
            // line and status event.
            _printerName = PrinterName;

            // The first decoded status is compared with this seeded count in
            // ProcessNewPrinterStatus, so LaminationComplete fires on the first update only if the
            // reported LamCount is greater than it.
            _currentStatus.LamCount = 1234;

            _printerController = PrinterController.GetPrinterController(PrinterName);

            // The operation mode is chosen once here: Ethernet when the port monitor resolves an
            // IP address for the printer, and USB when that lookup throws any exception.
            try
            {
                PrinterUtil.PortMonUtility util = new PrinterUtil.PortMonUtility();
                _ipAddress = util.IPAddressFromPrinterName(PrinterName);
                _operationMode = OperationMode.Ethernet;
            }
            catch
            {
                _operationMode = OperationMode.USB;
            }

            Logging.Log("R3PrinterMonitor Operating in mode {0} for printer {1}", _operationMode.ToString(), _printerName);
        }

        /// <summary>
        /// Repeat calls while running return true without side effects. On Ethernet it connects,
        /// sends eCONNECT, starts the read and command threads, probes for an engraver and then
        /// asks for status and errors. On USB it checks that the controller answers and then starts
        /// polling. A connect or probe failure clears _running and throws
        /// SynchronizerPrinterCommunicationException.
        /// </summary>
        public bool StartMonitoring()
        {
            if (_running)
            {
                return true;
            }

            // Set before any thread starts, because the read, poll and worker loops all run only
            // while _running is true.
            _running = true;

            Logging.Log("R3 Printer Monitor Running for {0}", _printerName);

            switch (_operationMode)
            {
                case OperationMode.Ethernet:
                    try
                    {
                        _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        // The 2-second timeout turns an idle connection into periodic TimedOut
                        // exceptions, which ReadSocket uses for heartbeats and shutdown checks.
                        _socket.ReceiveTimeout = READ_TIMEOUT;
                        _socket.NoDelay = true;
                        _socket.Connect(_ipAddress, PORT);
                    }
                    catch (Exception e)
                    {
                        // Cleared again so a later StartMonitoring call can retry instead of
                        // returning true for a session that never connected.
                        _running = false;
                        throw new SynchronizerPrinterCommunicationException(_printerName, _operationMode, e);
                    }

                    //Build and send 1st transaction
                    byte[] sendBuf = BuildMessage(SupervisorMsgType.eCONNECT);
                    // eCONNECT is sent before the read thread starts; its eCONNECT_ACK is buffered
                    // by the socket and decoded once ReadSocket begins receiving.
                    SendData(sendBuf);

                    _readThread = new Thread(ReadSocket);
                    _readThread.Name = "Socket Read Thread";
                    _readThread.IsBackground = true;
                    _readThread.Start();

                    StartUtilCmdWorkerThread();

                    // Runs on a pool thread, so StartMonitoring returns before it is known whether
                    // an engraver is attached.
                    CheckEngraverState();

                    //Send request for printer info on a transaction
                    sendBuf = BuildMessage(SupervisorMsgType.eGET_STATUS);
                    // The replies arrive asynchronously through ReadSocket; the status reply seeds
                    // _currentStatus and raises the first PrinterStatusChanged.
                    SendData(sendBuf);
                    sendBuf = BuildMessage(SupervisorMsgType.eGET_ERROR);
                    SendData(sendBuf);

                    return true;

                case OperationMode.USB:
                    _engraverAttached = EngraverAttachedPhysicalState.None; //LaserSketchCards are only feasible on Ethernet

                    try
                    {
                        // One status read proves the printer can be reached over USB before the
                        // polling thread is started; the data it returns is discarded.
                        _printerController.GetSketchPortStatus();
                    }
                    catch (Exception e)
                    {
                        _running = false;
                        throw new SynchronizerPrinterCommunicationException(_printerName, _operationMode, e);
                    }

                    // In USB mode no socket exists; this thread polls status in place of
                    // ReadSocket and is stored in _readThread so StopMonitoring can join it.
                    _readThread = new Thread(PollPrinterForStatus);
                    _readThread.Name = "Socket USB Polling Thread";
                    _readThread.IsBackground = true;
                    _readThread.Start();

                    StartUtilCmdWorkerThread();

                    return true;

                default:
                    return false;
            }
        }

        private void StartUtilCmdWorkerThread()
        {
            _utilCmdWorker = new Thread(UtilCommandWorker);
            _utilCmdWorker.Name = "Utility Command Worker Thread";
            _utilCmdWorker.IsBackground = true;
            _utilCmdWorker.Start();
        }

        /// <summary>
        /// Returns true straight away; the threads are joined and the socket is closed later on a
        /// pool thread, so shutdown may still be running when this returns.
        /// </summary>
        public bool StopMonitoring()
        {
            lock (_shutdownLock)
            {
                if (!_running)
                {
                    return true;
                }

                Logging.Log("R3 Printer Monitor Shutting Down for {0}", _printerName);

                if (_operationMode == OperationMode.Ethernet)
                {
                    // eDISCONNECT is sent while _running is still true and the socket is still
                    // open, so the read thread can still receive eDISCONNECT_ACK.
                    byte[] sendBuf = BuildMessage(SupervisorMsgType.eDISCONNECT);
                    SendData(sendBuf);
                }

                _running = false;
            }

            ThreadPool.QueueUserWorkItem(delegate(object a)
                {
                    // A blocked Receive returns within READ_TIMEOUT, sees _running false and ends,
                    // so waiting READ_TIMEOUT is usually enough before the socket is closed under
                    // it.
                    _readThread.Join(READ_TIMEOUT);

                    if (_operationMode == OperationMode.Ethernet)
                    {
                        _acknowledged = false;
                        // Closing here, after the join, keeps ReadSocket from treating the closed
                        // socket as a dropped connection while it still reads _running as true.
                        _socket.Close();
                        _socket.Dispose();
                    }

                    // The worker keeps running until its queue is empty, so commands still queued
                    // may keep executing after this 1-second wait gives up.
                    _utilCmdWorker.Join(1000);

                    Logging.Log("R3 Printer Monitor Shutdown Complete for {0}", _printerName);
                });

            return true;
        }

        /// <summary>
        /// _encodeBusyFlag lets a caller claim the Ready encoder before the printer reports it
        /// busy, so two jobs are not both sent to it. A possible card in the laser writer blocks
        /// encoding, as does a printer station that is Canceling.
        /// </summary>
        public bool ReadyToEncode
        {
            get
            {
                return (_currentStatus.EncoderStatus == StationStatus.Ready) && !_encodeBusyFlag &&
                    _currentStatus.LaserWriterScState != EngrvLaserWriterScState.ePOSSIBLE_CARD_IN_LASER_WRITER &&
                    (_currentStatus.PrinterStatus != StationStatus.Canceling);  // Special D180 case
            }
        }

        public bool Encoding
        {
            get
            {
                return _currentStatus.EncoderStatus == StationStatus.Running;
            }
        }

        /// <summary>
        /// Same rule as ReadyToEncode for the print station: Ready, not claimed through
        /// SetPrintBusyFlag, and no possible card in the laser writer.
        /// </summary>
        public bool ReadyToPrint
        {
            get
            {
                return (_currentStatus.PrinterStatus == StationStatus.Ready) && !_printBusyFlag &&
                        (_currentStatus.LaserWriterScState != EngrvLaserWriterScState.ePOSSIBLE_CARD_IN_LASER_WRITER);
            }
        }

        public bool Printing
        {
            get
            {
                return _currentStatus.PrinterStatus == StationStatus.Running;
            }
        }

        /// <summary>
        /// StartingUp also counts as ready, so a job can be started while the laminator is still
        /// warming up.
        /// </summary>
        public bool ReadyToLaminate
        {
            get
            {
                return (_currentStatus.LamStatus == StationStatus.Ready ||
                    _currentStatus.LamStatus == StationStatus.StartingUp);
            }
        }

        /// <summary>
        /// True while the laser writer is waiting for a card or holding one on the shuttle outside
        /// the writer.
        /// </summary>
        public bool ReadyToLaserWrite
        {
            get
            {
                return _currentStatus.LaserWriterScState == EngrvLaserWriterScState.eWAITING_FOR_READY ||
                    _currentStatus.LaserWriterScState == EngrvLaserWriterScState.eHOLDING_CARD_ON_SHUTTLE;
            }
        }

        public bool LamAttached
        {
            get
            {
                return _installedOptions.LaminatorInstalled;
            }
        }

        public bool LaserWriterAttached
        {
            get
            {
                return _installedOptions.LaserWriterConnected;
            }
        }

        /// <summary>
        /// This monitor always reports true.
        /// </summary>
        public bool LaserToLaser
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True only while the laser writer is waiting for its done message, which
        /// ProcessNewPrinterStatus treats as a card docked in the writer.
        /// </summary>
        public bool LaserWriterOccupied
        {
            get
            {
                return _currentStatus.LaserWriterScState == EngrvLaserWriterScState.eWAITING_FOR_DONE_MSG;
            }
        }

        /// <summary>
        /// Latched to PossibleCard or PowerUp by ProcessNewPrinterStatus, and kept until
        /// ResetLaserWriterPowerUpState is called.
        /// </summary>
        public LaserWriterPowerUpState LaserWriterStateAtPowerUp
        {
            get
            {
                return _laserWriterStateAtPowerUp;
            }
        }

        /// <summary>
        /// Claims the encoder only while it reports Ready. ProcessNewPrinterStatus clears the flag
        /// when the encoder leaves Ready, so the claim lasts until the printer confirms the job
        /// started.
        /// </summary>
        public void SetEncodeBusyFlag()
        {
            if (_currentStatus.EncoderStatus == StationStatus.Ready)
            {
                _encodeBusyFlag = true;
            }
        }

        /// <summary>
        /// Same claim-and-release rule as SetEncodeBusyFlag, applied to the print station and
        /// _printBusyFlag.
        /// </summary>
        public void SetPrintBusyFlag()
        {
            if (_currentStatus.PrinterStatus == StationStatus.Ready)
            {
                _printBusyFlag = true;
            }
        }

        /// <summary>
        /// Sent straight over the socket, not through the command queue. Send errors are logged
        /// inside SendData and are not reported back to the caller.
        /// </summary>
        public void SendEjectToLaser()
        {
            byte[] sendBuf = BuildMessage(SupervisorMsgType.eREADY_FOR_CARD);
            SendData(sendBuf);
        }

        public void SendLaserComplete()
        {
            byte[] sendBuf = BuildMessage(SupervisorMsgType.eENGRAVER_DONE);
            SendData(sendBuf);
        }

        public void ErrorAtLaserEngraver()
        {
            byte[] sendBuf = BuildMessage(SupervisorMsgType.eENGRAVER_ERROR);
            SendData(sendBuf);
        }

        /// <summary>
        /// When _lwCmdsOverSketchPort is set, the command goes over the socket and true means only
        /// that sending was attempted. Otherwise the controller is called synchronously on the
        /// caller's thread, and its result decides the return value.
        /// </summary>
        public bool SendEjectToLaserWriter()
        {
            if (_lwCmdsOverSketchPort)
            {
                byte[] sendBuf = BuildMessage(SupervisorMsgType.eDOCK_TO_LASER);
                SendData(sendBuf);
                return true;
            }
            else
            {
                // Unlike the queued commands, this controller call runs at once on the caller's
                // thread and is not retried.
                return _printerController.DockToLaserWriter() == PrinterCommandResult.Success;
            }
        }

        public bool SendStopLaserWriterFeedRoller()
        {
            if (_lwCmdsOverSketchPort)
            {
                byte[] sendBuf = BuildMessage(SupervisorMsgType.eSTOP_SHUTTLE_FEED_ROLLER);
                SendData(sendBuf);
                return true;
            }
            else
            {
                return _printerController.StopLaserWriterFeedRoller() == PrinterCommandResult.Success;
            }
        }

        public bool SendLaserWriterComplete()
        {
            if (_lwCmdsOverSketchPort)
            {
                byte[] sendBuf = BuildMessage(SupervisorMsgType.eEJECT_FROM_LASER_WRITER);
                SendData(sendBuf);
                return true;
            }
            else
            {
                return _printerController.EjectFromLaserWriter() == PrinterCommandResult.Success;
            }
        }

        /// <summary>
        /// With ForceUpdate the fresh status comes back later through ReadSocket and raises
        /// PrinterStatusChanged from the read thread. Without it, the cached _currentStatus is
        /// raised at once on the caller's thread.
        /// </summary>
        public void RequestPrinterStatus(bool ForceUpdate)
        {
            if (ForceUpdate)
            {
                RequestGarderioPrinterStatus();
            }
            else
            {
                if (PrinterStatusChanged != null)
                {
                    PrinterStatusChanged(this, new GarderioPrinterStatusEventArgs(_printerName, _currentStatus));
                }
            }
        }

        /// <summary>
        /// The four Dock methods differ only in the ecard position. Each builds an
        /// AdvancedEcardDock item that carries the position in Param1 and the hopper in Param2, and
        /// ExecuteUtilCommand casts both back before calling DockToEcard.
        /// </summary>
        public void DockProx(PrinterInputHopperLocation Hopper)
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem();
            item.CommandType = PrinterCommandType.AdvancedEcardDock;
            item.Param1 = PrinterEcardPosition.Prox;
            item.Param2 = Hopper;

            QueueUtilCommand(item);
        }

        public void DockiClass(PrinterInputHopperLocation Hopper)
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem();
            item.CommandType = PrinterCommandType.AdvancedEcardDock;
            item.Param1 = PrinterEcardPosition.iClass;
            item.Param2 = Hopper;

            QueueUtilCommand(item);
        }

        public void DockMifare(PrinterInputHopperLocation Hopper)
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem();
            item.CommandType = PrinterCommandType.AdvancedEcardDock;
            item.Param1 = PrinterEcardPosition.Mifare;
            item.Param2 = Hopper;

            QueueUtilCommand(item);
        }

        public void DockContact(PrinterInputHopperLocation Hopper)
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem();
            item.CommandType = PrinterCommandType.AdvancedEcardDock;
            item.Param1 = PrinterEcardPosition.Contact;
            item.Param2 = Hopper;

            QueueUtilCommand(item);
        }

        public void DockBarcode()
        {
            // Items built from a delegate keep CommandType at its default, Standard, the first
            // enum member. ExecuteUtilCommand therefore just invokes the delegate.
            PrinterCommandQueueItem item = new PrinterCommandQueueItem(_printerController.MoveToBarCodeStation);
            QueueUtilCommand(item);
        }

        public void SendCancelAllToPrinter()
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem(_printerController.CancelAll);
            QueueUtilCommand(item);
        }

        public void SetLaserWriterSideToWrite(bool BackSide)
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem();
            item.CommandType = PrinterCommandType.SetLaserSide;
            item.Param1 = BackSide;

            QueueUtilCommand(item);
        }

        public void ClearRejectHopper(PrinterRejectHopperLocation RejectHopper)
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem();
            item.CommandType = PrinterCommandType.ClearRejectHopper;
            item.Param1 = RejectHopper;

            QueueUtilCommand(item);
        }

        public void CancelEcard()
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem(_printerController.CancelEcardOnly);
            QueueUtilCommand(item);
        }

        public void RejectEcard()
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem(_printerController.RejectEcard);
            QueueUtilCommand(item);
        }

        public void CancelLaserWriter()
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem(_printerController.CancelLaserWriter);
            QueueUtilCommand(item);
        }

        /// <summary>
        /// On the socket path the reject is sent at once; on the controller path it is queued and
        /// retried by the worker, unlike the synchronous controller call in
        /// SendLaserWriterComplete.
        /// </summary>
        public void RejectLaserWriter()
        {
            if (_lwCmdsOverSketchPort)
            {
                byte[] sendBuf = BuildMessage(SupervisorMsgType.eREJECT_FROM_LASER_WRITER);
                SendData(sendBuf);
            }
            else
            {
                PrinterCommandQueueItem item = new PrinterCommandQueueItem(_printerController.RejectLaserWriter);
                QueueUtilCommand(item);
            }
        }

        public void EjectFromLaserWriterAndHoldCmd()
        {
            if (_lwCmdsOverSketchPort)
            {
                byte[] sendBuf = BuildMessage(SupervisorMsgType.eEJECT_FROM_LASER_WRITER_HOLD);
                SendData(sendBuf);
            }
            else
            {
                PrinterCommandQueueItem item = new PrinterCommandQueueItem(_printerController.EjectFromLaserWriterAndHold);
                QueueUtilCommand(item);
            }
        }

        public void DisableCancelAbility()
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem(_printerController.DisableCancelAbility);
            QueueUtilCommand(item);
        }

        public void ResumeAllJobs()
        {
            PrinterCommandQueueItem item = new PrinterCommandQueueItem(_printerController.ResumeAllJobs);
            QueueUtilCommand(item);
        }

        /// <summary>
        /// Sets the power-up state back to Reset, so later reads of LaserWriterStateAtPowerUp no
        /// longer show PossibleCard or PowerUp.
        /// </summary>
        public void ResetLaserWriterPowerUpState()
        {
            _laserWriterStateAtPowerUp = LaserWriterPowerUpState.Reset;
        }

        #region Printer Messaging

        /// <summary>
        /// Runs off the calling thread and asks up to 7 times for printer info, about 1.2 s apart
        /// (100 ms + 1100 ms), so it gives up after roughly 8.4 s. DeserializePrinterInfo ends the
        /// loop early by replacing Unknown with Attached or None when a reply arrives on the read
        /// thread.
        /// </summary>
        private void CheckEngraverState()
        {
            ThreadPool.QueueUserWorkItem(delegate(object a)
            {
                _engraverAttached = EngraverAttachedPhysicalState.Unknown;

                int attempts = 0;
                // The loop ends when the state leaves Unknown; if no ePRINTER_INFO_ACK ever
                // arrives, EngraverAttached stays Unknown after the seventh request.
                while (_engraverAttached == EngraverAttachedPhysicalState.Unknown &&
                    attempts < 7)
                {
                    Thread.Sleep(100);

                    byte[] sendBuf = BuildMessage(SupervisorMsgType.eGET_PRINTER_INFO);
                    SendData(sendBuf);

                    attempts++;
                    Thread.Sleep(1100);
                }
            });
        }

        /// <summary>
        /// Chooses how ExecuteUtilCommand reads a queue item: Standard calls the stored delegate,
        /// and the others cast Param1 and Param2 to the argument types of a specific controller
        /// method.
        /// </summary>
        enum PrinterCommandType
        {
            Standard,
            SetLaserSide,
            ClearRejectHopper,
            AdvancedEcardDock
        }

        /// <summary>
        /// Mutable retry state travels with the item. The worker thread alone updates
        /// FailedAttempts and DelayCounter while the item sits at the head of the queue.
        /// </summary>
        class PrinterCommandQueueItem
        {
            public PrinterCommandQueueItem()
            {
            }

            public PrinterCommandQueueItem(PrinterCommandStandard CommandToExecute)
            {
                this.PrinterCommand = CommandToExecute;
            }

            public PrinterCommandType CommandType
            {
                get;
                set;
            }

            public PrinterCommandStandard PrinterCommand
            {
                get;
                set;
            }

            public object Param1
            {
                get;
                set;
            }

            public object Param2
            {
                get;
                set;
            }

            /// <summary>
            /// Counts failed executions of this item; the worker drops the item when it reaches 7.
            /// </summary>
            public int FailedAttempts
            {
                get;
                set;
            }

            /// <summary>
            /// Number of worker loop passes to skip before the next retry. Each pass waits up to
            /// 500 ms, or less if the shared handle is signalled.
            /// </summary>
            public int DelayCounter
            {
                get;
                set;
            }
        }

        /// <summary>
        /// While monitoring, the item is queued and the worker is woken. After shutdown the command
        /// runs synchronously on the caller's thread, once, with its result discarded and no retry.
        /// </summary>
        private void QueueUtilCommand(PrinterCommandQueueItem Item)
        {
            Logging.Log("{0} queuing a {1} command for execution.", _printerName, Item.CommandType);

            //Make sure not to queue anything if recent ops had previously been shutdown.
            if (_running)
            {
                lock (_printerCommandQueue)
                {
                    _printerCommandQueue.Enqueue(Item);
                }
                // Signalled outside the lock, so the worker can take the queue lock as soon as it
                // wakes.
                _commandWaitHandle.Set();
            }
            else
            {
                ExecuteUtilCommand(Item);
            }
        }

        /// <summary>
        /// Processes only the head of the queue, so a failing command blocks later commands until
        /// it succeeds or is dropped. Tracing the delay formula min(4n−2, 16): failure 1 waits 2
        /// passes, failure 2 waits 6, failure 3 waits 10, failure 4 waits 14, failures 5 and 6 wait
        /// 16, and failure 7 drops the item.
        /// </summary>
        private void UtilCommandWorker()
        {
            // Keeps running after _running turns false until the queue is empty, so commands
            // queued before shutdown still get executed.
            while (_running || _printerCommandQueue.Count > 0)
            {
                _commandWaitHandle.WaitOne(500);

                PrinterCommandQueueItem item = null;
                lock (_printerCommandQueue)
                {
                    if (_printerCommandQueue.Count > 0)
                    {
                        // Peek instead of Dequeue, so the item stays queued and is retried after a
                        // failure.
                        item = _printerCommandQueue.Peek();
                    }
                }

                if (item != null)
                {

                    if (item.DelayCounter == 0)
                    {
                        // Runs outside the lock, so callers can keep enqueueing while a slow
                        // controller call is in progress.
                        if (ExecuteUtilCommand(item) == PrinterCommandResult.Success)
                        {
                            lock (_printerCommandQueue) { _printerCommandQueue.Dequeue(); }
                        }
                        else
                        {
                            item.FailedAttempts++;
                            // With n = 1 this gives 4×1−2 = 2 passes; with n = 5 it gives min(18,
                            // 16) = 16, the cap.
                            item.DelayCounter = Math.Min((item.FailedAttempts * 4) - 2, 16);

                            Logging.Log("Failed utility command in {0} queue. Delay Counter Set: {1}", _printerName, item.DelayCounter);

                            // The seventh failure still set a delay above, but the item is removed
                            // here before that delay is ever used.
                            if (item.FailedAttempts == 7)
                            {
                                lock (_printerCommandQueue) { _printerCommandQueue.Dequeue(); }
                                Logging.Log("Too many failed attempts in {0} queue. Dropping Command", _printerName);
                            }
                        }
                    }
                    else
                    {
                        // One pass of waiting is used up; the item runs again once the counter
                        // reaches 0.
                        item.DelayCounter--;
                    }
                }
            }
        }

        /// <summary>
        /// Casts Param1 and Param2 to the types each CommandType stores; a mismatched item would
        /// throw InvalidCastException here. Any CommandType not listed falls to the stored
        /// delegate.
        /// </summary>
        private PrinterCommandResult ExecuteUtilCommand(PrinterCommandQueueItem item)
        {
            switch (item.CommandType)
            {
                case PrinterCommandType.SetLaserSide:
                    return _printerController.SetLaserWriterSideToWrite((bool)item.Param1);

                case PrinterCommandType.ClearRejectHopper:
                    return _printerController.ClearRejectHopperCount((PrinterRejectHopperLocation)item.Param1);

                case PrinterCommandType.AdvancedEcardDock:
                    return _printerController.DockToEcard((PrinterEcardPosition)item.Param1, (PrinterInputHopperLocation)item.Param2);

                case PrinterCommandType.Standard:
                default:
                    return item.PrinterCommand();
            }
        }

        /// <summary>
        /// Receives on the monitor's socket while _running is true and splits each buffer into
        /// messages. Each message is a 4-byte type, then a 4-byte total length that includes the
        /// 8-byte header, then the payload, with both fields byte-reversed. A receive timeout
        /// triggers the heartbeat check, and any other socket error hands the work to a new
        /// ReconnectSocket thread and ends this loop.
        /// </summary>
        private void ReadSocket()
        {
            // Sized from the socket's receive buffer; one Receive never returns more bytes than
            // this array holds.
            Byte[] BufRead = new byte[_socket.ReceiveBufferSize];

            while (_running)
            {
                int bytes_read = 0;

                try
                {
                    bytes_read = _socket.Receive(BufRead);
                    // A zero-byte read means the peer closed the connection; while still running
                    // it is treated as a reset so that the reconnect path runs.
                    if (bytes_read == 0 && _running)
                    {
                        throw new SocketException((int)SocketError.ConnectionReset);
                    }
                }
                catch (SocketException ex)
                {
                    // On a timeout bytes_read stays 0, so the parsing loop below is skipped and
                    // the outer loop receives again.
                    if (ex.SocketErrorCode == SocketError.TimedOut)
                    {
                        CheckCommunicationTimeout();
                    }
                    else
                    {
                        // The broken socket is dropped, and ReconnectSocket makes a new one. That
                        // thread takes over reading, and this thread ends.
                        _socket.Dispose();

                        _readThread = new Thread(ReconnectSocket);
                        _readThread.Name = "Socket Read Thread";
                        _readThread.Start();

                        break;
                    }
                }

                // Example: a 20-byte read holding a 12-byte message and then an 8-byte one. At i =
                // 0 the length is 12, so 4 payload bytes are copied from offset 8 and i becomes
                // 12. At i = 12 eight bytes remain, the length is 8, the payload is empty and i
                // becomes 20, which ends the loop.
                int i = 0;
                while (i < bytes_read)
                {
                    if (!_running)
                    {
                        break;
                    }
                    // Fewer than 8 bytes left cannot hold a header; those bytes are dropped, not
                    // kept for the next Receive.
                    if (bytes_read - i < 8)
                    {
                        Logging.Log("Socket Reading: incomplete message header, discarding {0} bytes", bytes_read - i);
                        break;
                    }
                    SupervisorMsgType type = (SupervisorMsgType)GetInt32FromInverted(BufRead, i);
                    Logging.Log("Socket Reading: " + type.ToString());
                    int length = GetInt32FromInverted(BufRead, i + 4);

                    // A length below 8 or past the bytes read so far drops the rest of the buffer.
                    // The check also stops the Array.Copy below from reading outside BufRead, and
                    // a length of at least 8 makes every pass advance i.
                    if (length < 8 || length > bytes_read - i)
                    {
                        Logging.Log("Socket Reading: invalid message length {0}, discarding {1} bytes", length, bytes_read - i);
                        break;
                    }

                    //Build buffer for data size
                    byte[] dataBuf = new byte[length - 8];
                    Array.Copy(BufRead, i + 8, dataBuf, 0, dataBuf.Length);

                    ProcessMessage(type, dataBuf);
                    // Only a fully decoded message counts as communication for the heartbeat
                    // timer.
                    ResetCommunicationTimeStamp();

                    i += length;
                }
            }
        }

        /// <summary>
        /// Makes up to HEARTBEAT attempts, 5 s apart, then raises ReconnectSocketTimeout. It keeps
        /// trying only while the handler sets ContinueToReconnect. After a successful connect it
        /// repeats the StartMonitoring handshake and runs ReadSocket on this same thread.
        /// </summary>
        private void ReconnectSocket()
        {
            bool continueToReconnect = true;

            while (continueToReconnect)
            {
                // Looping attempt to reconnect
                Logging.Log("Trying to reconnect dropped Socket - Printer is off or disconnected from network.");

                for (int i = 0; i < HEARTBEAT; i++)
                {
                    // Sleeps for 5 seconds between attempts
                    Thread.Sleep(5000);

                    try
                    {
                        // A failed Connect throws into the catch below, which moves on to the next
                        // 5-second attempt.
                        _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        _socket.ReceiveTimeout = READ_TIMEOUT;
                        _socket.Connect(_ipAddress, PORT);

                        // Successfully reconnected
                        byte[] sendBuf = BuildMessage(SupervisorMsgType.eCONNECT);
                        // Same order as StartMonitoring: connect, engraver probe, then status and
                        // error requests, so state is refreshed after the outage.
                        SendData(sendBuf);

                        CheckEngraverState();

                        //Send request for printer info on a transaction
                        sendBuf = BuildMessage(SupervisorMsgType.eGET_STATUS);
                        SendData(sendBuf);
                        sendBuf = BuildMessage(SupervisorMsgType.eGET_ERROR);
                        SendData(sendBuf);

                        // Takes over this thread for monitoring this socket
                        ReadSocket();
                    }
                    catch
                    {
                        continue;
                    }

                    // Reached only after ReadSocket returns, either because monitoring stopped or
                    // because ReadSocket started a newer reconnect thread; this thread then ends.
                    return;
                }

                // Oh no!  We couldn't reconnect!  The handler of this event will
                // determine what to do.  Should they want to continue reconnect attempts, the event
                // args need to be returned with an indication that it has been handled.
                ReconnectSocketTimeoutArgs args = new ReconnectSocketTimeoutArgs();

                // If nothing is subscribed, the args are used as constructed, and their
                // ContinueToReconnect value decides whether another round runs.
                if (ReconnectSocketTimeout != null)
                {
                    ReconnectSocketTimeout(this, args);
                }

                continueToReconnect = args.ContinueToReconnect;
            }

            Logging.Log("Could not reconnect Socket, giving up");
        }

        /// <summary>
        /// Runs in USB mode in place of ReadSocket. It reads the raw status block through the
        /// controller about once a second and feeds it through the same decode and transition logic
        /// as socket status messages.
        /// </summary>
        private void PollPrinterForStatus()
        {
            while (_running)
            {
                //Very unlikely to get this far as the IPrinterController class will report an
                //error if the printer can't be found to do this work.
                byte[] rawStatus = null;

                try
                {
                    rawStatus = _printerController.GetSketchPortStatus();
                }
                catch (Exception)
                {
                    Logging.Log("Error Polling Sketch Port Status via USB");
                }

                // A failed read (logged above) or an empty block skips this cycle; the next poll
                // follows a second later.
                if (rawStatus != null && rawStatus.Length > 0)
                {
                    GarderioPrinterStatus status = DeSerializePrinterStatus(rawStatus);
                    ProcessNewPrinterStatus(status);
                }

                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Runs on the read thread for every decoded message. The switch chooses how Data is
        /// decoded and which handler or event follows. Acknowledgements and unknown types are
        /// ignored.
        /// </summary>
        private void ProcessMessage(SupervisorMsgType MsgType, byte[] Data)
        {
            switch (MsgType)
            {
                case SupervisorMsgType.eCONNECT_ACK:
                    // The connection counts as acknowledged only when the ASCII payload begins
                    // with "R3".
                    string connectString = System.Text.Encoding.ASCII.GetString(Data);
                    _acknowledged = connectString.StartsWith("R3");
                    break;

                case SupervisorMsgType.eSTATUS_RESPONSE:
                case SupervisorMsgType.eCALLBACK_STATUS:
                    GarderioPrinterStatus status = DeSerializePrinterStatus(Data);
                    ProcessNewPrinterStatus(status);
                    break;

                case SupervisorMsgType.eEJECTING_CARD_ACK:
                    // The payload's first byte is the flip flag: 1 gives Flip180 true, and any
                    // other value gives false.
                    OnLamReadyForLaserEject(Data[0] == 1);
                    break;

                case SupervisorMsgType.eERROR_ACK:
                case SupervisorMsgType.eCALLBACK_ERROR:
                    // Payload layout: bytes 0–1 error code, bytes 2–3 location, bytes 4–7 job id,
                    // each byte-reversed.
                    UInt16 errorCode = GetUint16FromInverted(Data, 0);
                    PrinterLocation errorLocation = (PrinterLocation)GetUint16FromInverted(Data, 2);
                    Int32 printerJobID = GetInt32FromInverted(Data, 4);

                    ProcessErrorMessage(errorCode, errorLocation, printerJobID);

                    break;

                case SupervisorMsgType.eCALLBACK_CANCEL:
                    // Location sits in bytes 0–1 and the job id in bytes 4–7; bytes 2–3 are not
                    // read.
                    PrinterLocation location = (PrinterLocation)GetUint16FromInverted(Data, 0);
                    Int32 cancelJobID = GetInt32FromInverted(Data, 4);

                    ProcessCancelMessage(location, cancelJobID);

                    break;

                case SupervisorMsgType.ePRINTER_INFO_ACK:
                    DeserializePrinterInfo(Data);
                    break;

                case SupervisorMsgType.e_MATERIALS_INFO_ACK:
                    // Decoded and raised at once as MaterialsInfoEvent, without being stored on
                    // the monitor.
                    MaterialsInfo info = DeSerializeMaterialsInfo(Data);
                    OnMaterialsInfoEvent(info);
                    break;

                // Acknowledgements of this monitor's own commands carry nothing to act on.
                case SupervisorMsgType.eREADY_FOR_CARD_ACK:
                case SupervisorMsgType.eENGRAVER_ERROR_ACK:
                case SupervisorMsgType.eDISCONNECT_ACK:
                case SupervisorMsgType.eENGRAVER_DONE_ACK:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Builds a header-only message: the type is byte-reversed into bytes 0–3, and the total
        /// length goes in the last byte of the length field. eCONNECT alone carries a one-byte
        /// payload of 1.
        /// </summary>
        private byte[] BuildMessage(SupervisorMsgType MsgType)
        {
            byte[] buf;

            if (MsgType == SupervisorMsgType.eCONNECT)
            {
                // 9 bytes = 8-byte header + 1 payload byte, so the length field reads 9 and byte 8
                // holds the payload.
                buf = new byte[9];
                CopyInverted(BitConverter.GetBytes((Int32)MsgType), buf, 4);
                buf[7] = 9;
                buf[8] = 1;
            }
            else
            {
                // Bytes 4–6 of the length field stay 0, so writing 8 into byte 7 encodes a total
                // length of 8.
                buf = new byte[8];
                CopyInverted(BitConverter.GetBytes((Int32)MsgType), buf, 4);
                buf[7] = 8;
            }

            Logging.Log("Building Send Msg: " + MsgType.ToString());

            return buf;
        }

        private void ResetCommunicationTimeStamp()
        {
            _lastCommunication = DateTime.Now;
        }

        /// <summary>
        /// Called on each 2-second receive timeout. After more than 60 s with no send and no
        /// decoded message it sends eGET_STATUS. SendData then resets the timestamp, so the next
        /// heartbeat comes no sooner than another 60 s of silence.
        /// </summary>
        private void CheckCommunicationTimeout()
        {
            if (((TimeSpan)(DateTime.Now - _lastCommunication)).TotalSeconds > HEARTBEAT)
            {
                Logging.Log("Sending Heartbeat via updated Printer Status");

                byte[] sendBuf = BuildMessage(SupervisorMsgType.eGET_STATUS);
                SendData(sendBuf);
            }
        }

        /// <summary>
        /// Three byte-reversed 16-bit flags at offsets 0, 2 and 4, each counting as true only when
        /// equal to 1. Decoding one sets EngraverAttached, which also ends the CheckEngraverState
        /// loop.
        /// </summary>
        private void DeserializePrinterInfo(byte[] Data)
        {
            var oldAttachedState = _engraverAttached;

            _installedOptions.EngraverConnected = GetUint16FromInverted(Data, 0) == 1;
            _installedOptions.LaserWriterConnected = GetUint16FromInverted(Data, 2) == 1;
            _installedOptions.LaminatorInstalled = GetUint16FromInverted(Data, 4) == 1;

            _engraverAttached = _installedOptions.EngraverConnected ?
                EngraverAttachedPhysicalState.Attached : EngraverAttachedPhysicalState.None;

            Logging.Log("{0} Installed Options:  LE: {1}  LW: {2}  LAM: {3}",
                _printerName,
                _installedOptions.EngraverConnected,
                _installedOptions.LaserWriterConnected,
                _installedOptions.LaminatorInstalled);

            // Cancel Ability needs to be disabled when Laser options are set per card types
            if (oldAttachedState == EngraverAttachedPhysicalState.Unknown &&
                (_engraverAttached == EngraverAttachedPhysicalState.Attached || _installedOptions.LaserWriterConnected))
            {
                // Runs only on the first reply after CheckEngraverState has set Unknown, and only
                // when an engraver or laser writer is present. Since each connect or reconnect
                // resets the state to Unknown, the command is queued again after every reconnect.
                DisableCancelAbility();
            }
        }

        /// <summary>
        /// Needs at least 15 bytes. The layout is three 16-bit counts, the engraver state at offset
        /// 6, single-byte station states at 8–11, the laser writer state at 12–13 and the cover at
        /// 14.
        /// </summary>
        static GarderioPrinterStatus DeSerializePrinterStatus(byte[] Data)
        {
            GarderioPrinterStatus status = new GarderioPrinterStatus();

            status.EncoderCount = GetUint16FromInverted(Data, 0);
            status.PrinterCount = GetUint16FromInverted(Data, 2);
            status.LamCount = GetUint16FromInverted(Data, 4);
            status.EngraverState = (EngraverScState)GetUint16FromInverted(Data, 6);
            status.EncoderStatus = (StationStatus)Data[8];
            status.PrinterStatus = (StationStatus)Data[9];
            status.LamStatus = (StationStatus)Data[10];
            status.BarcodeReaderStatus = (BarcodeReaderState)Data[11];
            status.LaserWriterScState = (EngrvLaserWriterScState)GetUint16FromInverted(Data, 12);
            status.CoverStatus = (CoverPosition)Data[14];

            return status;
        }

        /// <summary>
        /// Needs 32 bytes: four 8-byte groups for ribbon, film, lam 1 and lam 2. Each group holds a
        /// 16-bit type, a 32-bit part number and a 16-bit percent remaining, all byte-reversed.
        /// </summary>
        static MaterialsInfo DeSerializeMaterialsInfo(byte[] Data)
        {
            MaterialsInfo info = new MaterialsInfo();

            info.uiRibbonType = (RibbonType)GetUint16FromInverted(Data, 0);
            info.uiRibbonPartNumber = (UInt32)GetInt32FromInverted(Data, 2);
            info.uiRibbonPercentRemain = GetUint16FromInverted(Data, 6);

            info.uiFilmType = (FilmType)GetUint16FromInverted(Data, 8);
            info.uiFilmPartNumber = (UInt32)GetInt32FromInverted(Data, 10);
            info.uiFilmPercentRemain = GetUint16FromInverted(Data, 14);

            info.uiLam1Type = (LamType)GetUint16FromInverted(Data, 16);
            info.uiLam1PartNumber = (UInt32)GetInt32FromInverted(Data, 18);
            info.uiLam1PercentRemain = GetUint16FromInverted(Data, 22);

            info.uiLam2Type = (LamType)GetUint16FromInverted(Data, 24);
            info.uiLam2PartNumber = (UInt32)GetInt32FromInverted(Data, 26);
            info.uiLam2PercentRemain = GetUint16FromInverted(Data, 30);

            return info;
        }

        private static void CopyInverted(byte[] Source, byte[] Dest, Int32 Length)
        {
            CopyInverted(Source, 0, Dest, 0, Length);
        }

        /// <summary>
        /// Writes Source into Dest in reverse byte order starting at DestIndex. The number of bytes
        /// copied is always Source.Length.
        /// </summary>
        private static void CopyInverted(byte[] Source, Int32 SourceIndex, byte[] Dest, Int32 DestIndex, Int32 Length)
        {
            for (int i = 0; i < Source.Length; i++)
            {
                Dest[DestIndex + i] = Source[Source.Length - (i + 1)];
            }
        }

        private static Int32 GetInt32FromInverted(byte[] value, Int32 index)
        {
            // Reverses the four bytes before BitConverter reads them; for example 00 00 00 0C at
            // index gives 12 on a little-endian host.
            return BitConverter.ToInt32(new byte[] { value[index + 3], value[index + 2], value[index + 1], value[index + 0] }, 0);
        }

        private static UInt16 GetUint16FromInverted(byte[] value, Int32 index)
        {
            // Same reversal for two bytes; for example 00 01 gives 1, which the flag checks in
            // DeserializePrinterInfo compare against.
            return BitConverter.ToUInt16(new byte[] { value[index + 1], value[index + 0] }, 0);
        }

        /// <summary>
        /// Every send also resets the heartbeat timer. Send failures are only logged, so no caller
        /// learns that a message was not delivered.
        /// </summary>
        private void SendData(byte[] Data)
        {
            lock (_socketSendLock)
            {
                try
                {
                    _socket.Send(Data);
                    ResetCommunicationTimeStamp();
                }
                catch (Exception e)
                {
                    Logging.Log(string.Format("Error Sending Data: {0}", e.Message));
                }
            }
        }

        private void RequestGarderioPrinterStatus()
        {
            byte[] sendBuf = BuildMessage(SupervisorMsgType.eGET_STATUS);
            SendData(sendBuf);
        }
        #endregion

        #region Printer Status
        /// <summary>
        /// Runs on the read or poll thread for every snapshot. Busy flags are cleared first, so
        /// handlers see up-to-date ReadyToEncode and ReadyToPrint values. Each check compares the
        /// previous and current snapshots so an event fires only when a state is entered or a count
        /// rises, not on repeats. PrinterStatusChanged is raised last.
        /// </summary>
        private void ProcessNewPrinterStatus(GarderioPrinterStatus Status)
        {
            // The previous snapshot is kept only for these comparisons; a status identical to the
            // last one raises no transition events.
            _previousStatus = _currentStatus;
            _currentStatus = Status;

            if (_previousStatus != _currentStatus)
            {
                LogPrinterStatus(Status, _printerName);
            }

            // Leaving Ready means the printer has taken the claimed job, so the claim made through
            // SetEncodeBusyFlag is released.
            if (_currentStatus.EncoderStatus != StationStatus.Ready && _previousStatus.EncoderStatus == StationStatus.Ready)
            {
                _encodeBusyFlag = false;
                Logging.Log("Resetting EncoderBusyFlag to FALSE");
            }

            if (_currentStatus.PrinterStatus != StationStatus.Ready && _previousStatus.PrinterStatus == StationStatus.Ready)
            {
                _printBusyFlag = false;
                Logging.Log("Resetting PrinterBusyFlag to FALSE");
            }

            // A rise in the print count and the engraver entering WaitingForCardRequest are
            // separate triggers. If both happen in one update, PrintingComplete fires twice with
            // different reasons.
            if (_currentStatus.PrinterCount > _previousStatus.PrinterCount)
            {
                Logging.Log("Printing Complete - By Printer Count Increased");
                OnPrintingComplete(PrintingCompleteReason.PrinterCountIncrease);
            }

            if (_currentStatus.EngraverState == EngraverScState.WaitingForCardRequest &&
                _previousStatus.EngraverState != EngraverScState.WaitingForCardRequest)
            {
                Logging.Log("Printing Complete - By Engraver State WaitingForCardRequest");
                OnPrintingComplete(PrintingCompleteReason.EngraverReadyForCard);
            }

            // Needs the exact step from FeedingCard to WaitingForEngraverDoneMsg; reaching the
            // wait state from any other state raises nothing.
            if (_currentStatus.EngraverState == EngraverScState.WaitingForEngraverDoneMsg &&
                _previousStatus.EngraverState == EngraverScState.FeedingCard)
            {
                Logging.Log("Docking to Laser Complete - By Engraver State WaitingForEngraverDoneMsg");
                OnLaserDockComplete();
            }

            if (_currentStatus.LamCount > _previousStatus.LamCount)
            {
                Logging.Log("Lamination Complete");
                OnLaminationComplete();
            }

            if (_currentStatus.LaserWriterScState == EngrvLaserWriterScState.eWAITING_FOR_READY &&
                _previousStatus.LaserWriterScState != EngrvLaserWriterScState.eWAITING_FOR_READY)
            {
                Logging.Log("Printer is waiting, ready for Laser Writer");
                OnReadyForLaserWriter();
            }

            if (_currentStatus.LaserWriterScState == EngrvLaserWriterScState.eWAITING_FOR_DONE_MSG &&
                _previousStatus.LaserWriterScState != EngrvLaserWriterScState.eWAITING_FOR_DONE_MSG)
            {
                Logging.Log("Docking to Laser Writer Complete");
                OnReadyForLaserWriterDockingComplete();
            }

            if (_currentStatus.LaserWriterScState == EngrvLaserWriterScState.eEJECT_CARD_FROM_LASER &&
                _previousStatus.LaserWriterScState != EngrvLaserWriterScState.eEJECT_CARD_FROM_LASER)
            {
                Logging.Log("Time to Eject from Laser Writer");
                OnEjectFromLaserWriter();
            }

            if (_currentStatus.LaserWriterScState == EngrvLaserWriterScState.ePOSSIBLE_CARD_IN_LASER_WRITER &&
                _previousStatus.LaserWriterScState != EngrvLaserWriterScState.ePOSSIBLE_CARD_IN_LASER_WRITER)
            {
                Logging.Log("Possible Card in LaserWriter.");
                // Latched before the event is raised, so handlers reading
                // LaserWriterStateAtPowerUp already see the new value.
                _laserWriterStateAtPowerUp = LaserWriterPowerUpState.PossibleCard;
                OnPossibleCardInLaserWriter();
            }

            if (_currentStatus.LaserWriterScState == EngrvLaserWriterScState.eLASER_POWER_UP &&
                _previousStatus.LaserWriterScState != EngrvLaserWriterScState.eLASER_POWER_UP)
            {
                Logging.Log("LaserWriter Power Up.");
                _laserWriterStateAtPowerUp = LaserWriterPowerUpState.PowerUp;
                OnLaserWriterPowerUp();
            }

            if (_currentStatus.LaserWriterScState == EngrvLaserWriterScState.eCARD_KICKED_BACK_ERROR &&
                _previousStatus.LaserWriterScState != EngrvLaserWriterScState.eCARD_KICKED_BACK_ERROR)
            {
                Logging.Log("LaserWriter Kick Back Error.");
                OnLaserWriterKickBackError();
            }

            if (_currentStatus.LaserWriterScState == EngrvLaserWriterScState.eEJECT_CARD_FROM_LASER_AND_HOLD &&
                _previousStatus.LaserWriterScState != EngrvLaserWriterScState.eEJECT_CARD_FROM_LASER_AND_HOLD)
            {
                Logging.Log("Time to Eject from Laser Writer and Hold.");
                OnEjectFromLaserWriterAndHold();
            }

            if (_currentStatus.LaserWriterScState == EngrvLaserWriterScState.eHOLDING_CARD_ON_SHUTTLE &&
                _previousStatus.LaserWriterScState != EngrvLaserWriterScState.eHOLDING_CARD_ON_SHUTTLE)
            {
                Logging.Log("Card Holding on Shuttle outside of Laser Writer.");
                OnCardHoldingOnLwShuttle();
            }

            if (_currentStatus.LaserWriterScState == EngrvLaserWriterScState.eIDLE &&
                _previousStatus.LaserWriterScState != EngrvLaserWriterScState.eIDLE)
            {
                Logging.Log("Laserwriter return to Idle, card ejected to output hopper.");
                OnLaserWriterReturnToIdle();
            }

            // Fires on any cover change, including the first snapshot if its cover value differs
            // from the initial one.
            if (_currentStatus.CoverStatus != _previousStatus.CoverStatus)
            {
                Logging.Log("Cover Status now {0}", _currentStatus.CoverStatus);
                OnCoverStatusChangedEvent(_currentStatus.CoverStatus);
            }

            // Raised for every snapshot, changed or not, after all transition events.
            if (PrinterStatusChanged != null)
            {
                PrinterStatusChanged(this, new GarderioPrinterStatusEventArgs(PrinterName, Status));
            }
        }

        /// <summary>
        /// The job id is written to the log only and is not passed to PrintingErrorEvent handlers.
        /// </summary>
        private void ProcessErrorMessage(UInt16 ErrorCode, PrinterLocation Location, Int32 PrinterJobId)
        {
            Logging.Log(string.Format("Printing Error Occurred: Error Code {0}, Location {1}, JobID {2}", ErrorCode, Location, PrinterJobId));

            if (PrintingErrorEvent != null)
            {
                PrintingErrorEvent(this, new PrintingErrorEventArgs(ErrorCode, Location));
            }
        }

        /// <summary>
        /// As with errors, the job id only reaches the log; handlers receive the location alone.
        /// </summary>
        private void ProcessCancelMessage(PrinterLocation Location, Int32 PrinterJobId)
        {
            Logging.Log(string.Format("Printing Cancel Occurred: Location {0}, JobID {1}", Location, PrinterJobId));

            if (PrintingCancelEvent != null)
            {
                PrintingCancelEvent(this, new PrintingCancelEventArgs(Location));
            }
        }


        /// <summary>
        /// Called only when the new snapshot differs from the previous one, so an unchanged status
        /// is not logged again.
        /// </summary>
        private static void LogPrinterStatus(GarderioPrinterStatus Status, String PrinterName)
        {
            StringBuilder statusText = new StringBuilder(200);

            statusText.AppendLine("");
            statusText.AppendLine("*** Print Status Changed *** - " + PrinterName);
            statusText.AppendLine("Printer Status: " + Status.PrinterStatus.ToString());
            statusText.AppendLine("Printer Count:  " + Status.PrinterCount.ToString());
            statusText.AppendLine("Encoder Status: " + Status.EncoderStatus.ToString());
            statusText.AppendLine("Encoder Count:  " + Status.EncoderCount.ToString());
            statusText.AppendLine("Lam Status:     " + Status.LamStatus.ToString());
            statusText.AppendLine("Lam Count:      " + Status.LamCount.ToString());
            statusText.AppendLine("Engraver State: " + Status.EngraverState.ToString());
            statusText.AppendLine("vanGO State:    " + Status.LaserWriterScState.ToString());

            Logging.Log(statusText.ToString());
        }

        #endregion

        #region Event Firing
        /// <summary>
        /// Each On… method raises its event only when there is a subscriber, on the calling thread,
        /// which is the read or poll thread for status-driven events.
        /// </summary>
        private void OnPrintingComplete(PrintingCompleteReason Reason)
        {
            if (PrintingComplete != null)
            {
                PrintingComplete(this, new PrintingCompleteEventArgs(Reason));
            }
        }

        private void OnLaserDockComplete()
        {
            if (LaserDockComplete != null)
            {
                LaserDockComplete(this, new EventArgs());
            }
        }

        private void OnLamReadyForLaserEject(bool Flip180)
        {
            if (LamReadyForLaserEject != null)
            {
                LamReadyForLaserEject(this, new LamReadyForLaserEjectArgs(Flip180));
            }
        }

        private void OnLaminationComplete()
        {
            if (LaminationComplete != null)
            {
                LaminationComplete(this, new EventArgs());
            }
        }

        private void OnReadyForLaserWriter()
        {
            if (ReadyForLaserWriter != null)
            {
                ReadyForLaserWriter(this, new EventArgs());
            }
        }

        private void OnReadyForLaserWriterDockingComplete()
        {
            //This report should be delayed just a bit to make sure the card it fully seated in LWimp
            //Printer doesn't hit stop feeding wheel soon enough and it causes problems
            ThreadPool.QueueUserWorkItem(delegate(object a)
                {
                    // The delay runs on a pool thread, so the read thread keeps decoding messages
                    // during the 5 seconds. Subscribers are checked before the sleep, so a handler
                    // attached during the delay is not called.
                    if (ReadyForLaserWriterDockingComplete != null)
                    {
                        Thread.Sleep(5000);
                        ReadyForLaserWriterDockingComplete(this, new EventArgs());
                    }
                });
        }

        private void OnEjectFromLaserWriter()
        {
            if (EjectFromLaserWriter != null)
            {
                EjectFromLaserWriter(this, new EventArgs());
            }
        }

        private void OnPossibleCardInLaserWriter()
        {
            if (PossibleCardInLaserWriter != null)
            {
                PossibleCardInLaserWriter(this, new EventArgs());
            }
        }

        private void OnLaserWriterPowerUp()
        {
            if (LaserWriterPowerUp != null)
            {
                LaserWriterPowerUp(this, new EventArgs());
            }
        }

        private void OnLaserWriterKickBackError()
        {
            if (LaserWriterKickBackError != null)
            {
                LaserWriterKickBackError(this, new EventArgs());
            }
        }

        private void OnEjectFromLaserWriterAndHold()
        {
            if (EjectFromLaserWriterAndHold != null)
            {
                EjectFromLaserWriterAndHold(this, new EventArgs());
            }
        }

        private void OnCardHoldingOnLwShuttle()
        {
            if (CardHoldingOnLwShuttle != null)
            {
                CardHoldingOnLwShuttle(this, new EventArgs());
            }
        }

        private void OnLaserWriterReturnToIdle()
        {
            if (LaserWriterReturnToIdle != null)
            {
                LaserWriterReturnToIdle(this, new EventArgs());
            }
        }

        private void OnCoverStatusChangedEvent(CoverPosition Position)
        {
            if (CoverStatusChangedEvent != null)
            {
                CoverStatusChangedEvent(this, new CoverStatusChangedEventArgs(Position));
            }
        }

        private void OnMaterialsInfoEvent(MaterialsInfo Info)
        {
            if (MaterialsInfoEvent != null)
            {
                MaterialsInfoEvent(this, new MaterialsInfoEventArgs(Info));
            }
        }

        #endregion

        #region Member vars
        /// <summary>
        /// Written only by the read or poll thread in ProcessNewPrinterStatus, and read by the
        /// Ready properties from caller threads.
        /// </summary>
        GarderioPrinterStatus _previousStatus;
        GarderioPrinterStatus _currentStatus;
        /// <summary>
        /// Set by the Set…BusyFlag methods on caller threads and cleared on the status thread when
        /// the station leaves Ready.
        /// </summary>
        bool _encodeBusyFlag;
        bool _printBusyFlag;

        private String _printerName;
        private OperationMode _operationMode;
        private Socket _socket;
        private String _ipAddress;
        private PrinterInfoInstalledOptions _installedOptions;
        private EngraverAttachedPhysicalState _engraverAttached;
        private IPrinterController _printerController;

        private Thread _readThread;
        private Thread _utilCmdWorker;

        /// <summary>
        /// Read without a lock by every loop; clearing it makes the read, poll and worker threads
        /// wind down on their next pass.
        /// </summary>
        private bool _running;
        private bool _acknowledged;
        /// <summary>
        /// Chooses between sending laser writer commands over the socket and calling the printer
        /// controller directly.
        /// </summary>
        private bool _lwCmdsOverSketchPort;
        /// <summary>
        /// Updated by every send and by every decoded message; CheckCommunicationTimeout measures
        /// the 60-second heartbeat interval from it.
        /// </summary>
        private DateTime _lastCommunication;
        private LaserWriterPowerUpState _laserWriterStateAtPowerUp;
        #endregion
    }
}
