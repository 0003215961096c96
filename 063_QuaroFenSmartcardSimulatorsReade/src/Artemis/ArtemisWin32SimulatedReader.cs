/*
 * Simulates an Artemis reader on the PC by connecting a native core to managed peripheral managers
 * and running its startup handshake. The constructor builds the watchdog first and hands it to
 * most other managers. It also registers the peripheral-reset and debug callbacks with the native
 * side and attaches a serial connector over the external UART. Start registers the SAM and
 * interrupt callbacks, performs the power-on reset, then pumps messages until the core's break
 * callback signals the wake-up event, and finishes with RebootEvent. Commands such as the
 * baud-rate change travel as encoded payloads through base.Transmit, and Dispose tears down the
 * native core and the serial connector once.
 */
#region

using System;
using System.Reflection;
using System.Threading;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Asn1.Messaging.Artemis.Support;
using QuaroFen.Smartcard.PCSC;
using QuaroFen.Smartcard.Reader;
using QuaroFen.Smartcard.Reader.Artemis;

#endregion

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    /// <summary>
    /// Class that provides access to an Artemis Reader simulated on a PC platform.
    /// </summary>
    public class ArtemisWin32SimulatedReader : ArtemisReader
    {
        #region Logging

        /// <summary>
        /// Logger keyed to the declaring type, obtained through reflection.
        /// </summary>
        private static readonly log4net.ILog log =
            log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Logging

        #region Simulated peripherals

        /// <summary>
        /// The front ends and the SAM are set through their properties, whose setters also hand the
        /// same object to the matching front-end manager or to the internal USART manager.
        /// </summary>
        private RF_IReader m_primaryFrontEnd;
        private RF_IReader m_secondaryFrontEnd;
        private SAMComm m_SAM;

        /// <summary>
        /// Set by HardwareReset_Callback when the native core raises its break interrupt, and
        /// waited on by Start; being auto-reset, a successful wait consumes the signal.
        /// </summary>
        private AutoResetEvent m_defaultLoopWakeUpEvent;

        /// <summary>
        /// These delegates, like the peripheral-reset one, are kept in fields so they stay
        /// reachable while native code holds pointers to them; a garbage-collected delegate could
        /// no longer be called back.
        /// </summary>
        PollCallback m_coreBreakCallback;
        private StartupCallback m_wakeUpCallback;
        private ShutdownCallback m_stopClockCallback;
        private ReleaseCallback m_resumeClockCallback;

        /// <summary>
        /// Every manager except the panel input, low-level exception and debug managers receives
        /// the shared watchdog manager in its constructor.
        /// </summary>
        internal LedManager m_ledManager;
        private WatchDogManager m_watchDogManager;
        private PrimaryFrontEndManager m_primaryFrontEndManager;
        private SecondaryFrontEndManager m_secondaryFrontEndManager;
        private I2CManager m_i2CManager;
        private BeeperManager m_beeperManager;
        private PanelInputManager m_panelInputManager;
        private TamperManager m_tamperManager;
        private ClockAndDataManager m_clockAndDataManager;
        private OpenCollectorManager m_openCollectorManager;
        private WiegandDataManager m_wiegandDataManager;
        private LowLevelExceptionManager m_lowLevelExceptionManager;
        private LowLevelDebugManager m_lowLevelDebugManager;
        private AssertionManager m_assertionManager;
        private InternalUARTManager m_internalUsartManager;
        private CoreSoftwareExternalUart m_externalUart;

        #endregion

        /// <summary>
        /// Raised by RebootEvent; a subscriber takes over reboot handling entirely, otherwise the
        /// reader waits for reinitialization itself when either flag is set.
        /// </summary>
        public delegate void RebootEventDelegate(bool withAutodetect, bool activateMaxSpeed);
        public event RebootEventDelegate OnRebootEvent;

        /// <summary>
        /// Handlers run on every polling pass while Start and HardwareReset(int) wait, letting the
        /// host process pending messages between polls.
        /// </summary>
        public delegate void RunMessagePumpDelegate();
        public event RunMessagePumpDelegate OnRunMessagePumpEvent;

        /// <summary>
        /// Raised through RaisePeripheralReset when the native side invokes the registered
        /// peripheral-reset callback.
        /// </summary>
        public delegate void PeripheralResetDelegate();
        public event PeripheralResetDelegate OnPeripheralReset;

        private PeripheralResetDelegate m_peripheralResetDelegate;

        /// <summary>
        /// Last baud rate the core accepted; it changes only after a set command gets a decodable
        /// response.
        /// </summary>
        private QuaroFen.Smartcard.Reader.BaudRate m_baudRate;
        /// <summary>
        /// Passed to the native assertion registration during the power-on reset, so it must be set
        /// before Start to take effect.
        /// </summary>
        private bool m_startInSlaveMode;
        /// <summary>
        /// Guards Dispose against running twice; Start clears it so a restarted reader can be
        /// disposed again.
        /// </summary>
        private bool m_disposeCalled;

        #region constructor/destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ArtemisWin32SimulatedReader()
        {
            // Stored in a field before it is registered below, so the delegate is not collected
            // while native code can still invoke it.
            this.m_peripheralResetDelegate = new PeripheralResetDelegate(RaisePeripheralReset);

            // Instanciate the peripherals
            this.m_watchDogManager = new WatchDogManager();
            // The watchdog must exist before these managers because they receive it; at this point
            // m_watchDogManager and the WatchDogManager property return the same object.
            this.m_internalUsartManager = new InternalUARTManager(this.m_watchDogManager);
            this.m_externalUart = new CoreSoftwareExternalUart(this.WatchDogManager);
            this.m_ledManager = new LedManager(this.WatchDogManager);
            this.m_primaryFrontEndManager = new PrimaryFrontEndManager(this.WatchDogManager);
            this.m_secondaryFrontEndManager = new SecondaryFrontEndManager(this.WatchDogManager);
            this.m_i2CManager = new I2CManager(this.WatchDogManager);
            this.m_panelInputManager = new PanelInputManager();
            this.m_beeperManager = new BeeperManager(this.WatchDogManager);
            this.m_tamperManager = new TamperManager(this.WatchDogManager);
            this.m_clockAndDataManager = new ClockAndDataManager(this.WatchDogManager);
            this.m_openCollectorManager = new OpenCollectorManager(this.WatchDogManager);
            this.m_wiegandDataManager = new WiegandDataManager(this.WatchDogManager);
            // Constructing this subclass registers its exception callback with the native core.
            this.m_lowLevelExceptionManager = new CoreLowLevelExceptionManager();
            this.m_lowLevelDebugManager = new LowLevelDebugManager();
            // AssertionManager uses this string as the label in front of the file and function
            // names in its failure message when no Assertion handler is attached.
            this.m_assertionManager = new AssertionManager("QuaroFen.Smartcard.Simulators.Readers, Culture=neutral, PublicKeyToken=875e0517261be7cf");

            // Configure the callbacks
            this.m_wakeUpCallback = ResetSam;
            // These SAM callbacks forward to m_SAM, so SAM must be assigned before the core calls
            // them.
            this.m_stopClockCallback = StopSamClock;
            this.m_resumeClockCallback = ResumeSamClock;
            // The core's break interrupt lands in HardwareReset_Callback, which ends the wait loop
            // in Start.
            this.m_coreBreakCallback = HardwareReset_Callback;
            
            // Configure reading parameters
            this.m_defaultTimeOut = 30000;

            // Set the SerialConnector
            this.SerialConnector = new BasicReaderSerialConnector(m_externalUart);

            // Register the peripheral reset callback
            ArtemisNativeMethods.MainRegisterPeripheralResetCallback(m_peripheralResetDelegate);

            // Set the low level print delegate
            ArtemisNativeMethods.DebugRegisterCallbacks(m_lowLevelDebugManager.PrintDelegate);

            // Created non-signaled; Start resets it again before each boot.
            this.m_defaultLoopWakeUpEvent = new AutoResetEvent(false);
        }

        #endregion constructor/destructor

        #region Virtual methods redirection

        /// <summary>
        /// Simulates a hardware reboot of the actual hardware.
        /// </summary>
        public override void HardwareReboot()
        {
            log.Info("Core [hardware reboot]");
            ExternalUart.ResetCommunicationState();
            ArtemisNativeMethods.CoreBreak();
            // Polls IsInitialized about once a second and throws TimeoutException if the core is
            // not ready within 60 seconds.
            HardwareReset(60000);
        }

        #endregion Virtual methods redirection

        /// <summary>
        /// Invoked by native code through m_peripheralResetDelegate; with no subscribers it does
        /// nothing.
        /// </summary>
        internal void RaisePeripheralReset()
        {
            if (OnPeripheralReset != null)
            {
                OnPeripheralReset();
            }
        }

        #region properties

        /// <summary>
        /// Gets or sets the ledManager.
        /// </summary>
        public LedManager LedManager
        {
            get { return m_ledManager; }
            set { m_ledManager = value; }
        }

        /// <summary>
        /// Gets the ExternalUart.
        /// </summary>
        public override IUart ExternalUart
        {
            get { return this.m_externalUart; }
        }

        /// <summary>
        /// Gets the internal USART manager
        /// </summary>
        public InternalUARTManager InternalUart
        {
            get { return this.m_internalUsartManager; }
        }

        /// <summary>
        /// Gets or sets the I2cManager.
        /// </summary>
        public I2CManager I2CManager
        {
            get { return this.m_i2CManager; }
            set { this.m_i2CManager = value; }
        }

        /// <summary>
        /// Gets or sets the BeeperManager.
        /// </summary>
        public BeeperManager BeeperManager
        {
            get { return this.m_beeperManager; }
            set { this.m_beeperManager = value; }
        }

        /// <summary>
        /// Gets or sets the PanelInputManager.
        /// </summary>
        public PanelInputManager PanelInputManager
        {
            get { return this.m_panelInputManager; }
            set { this.m_panelInputManager = value; }
        }

        /// <summary>
        /// Gets or sets the tamperManager.
        /// </summary>
        public TamperManager TamperManager
        {
            get { return this.m_tamperManager; }
            set { this.m_tamperManager = value; }
        }

        /// <summary>
        /// Gets or sets the WatchDogManager.
        /// </summary>
        public WatchDogManager WatchDogManager
        {
            get { return this.m_watchDogManager; }
            set { this.m_watchDogManager = value; }
        }

        /// <summary>
        /// Gets or sets the PrimaryFrontEndManager.
        /// </summary>
        public PrimaryFrontEndManager PrimaryFrontEndManager
        {
            get { return this.m_primaryFrontEndManager; }
            set { this.m_primaryFrontEndManager = value; }
        }

        /// <summary>
        /// Gets or sets the SecondaryFrontEndManager.
        /// </summary>
        public SecondaryFrontEndManager SecondaryFrontEndManager
        {
            get { return this.m_secondaryFrontEndManager; }
            set { this.m_secondaryFrontEndManager = value; }
        }

        /// <summary>
        /// Gets or sets the ClockAndDataManager.
        /// </summary>
        public ClockAndDataManager ClockAndDataManager
        {
            get { return this.m_clockAndDataManager; }
            set { this.m_clockAndDataManager = value; }
        }

        /// <summary>
        /// Gets or sets the OpenCollectorManager.
        /// </summary>
        public OpenCollectorManager OpenCollectorManager
        {
            get { return this.m_openCollectorManager; }
            set { this.m_openCollectorManager = value; }
        }

        /// <summary>
        /// Gets or sets the WiegandDataManager.
        /// </summary>
        public WiegandDataManager WiegandDataManager
        {
            get { return this.m_wiegandDataManager; }
            set { this.m_wiegandDataManager = value; }
        }

        /// <summary>
        /// Gets or sets the LowLevelExceptionManager.
        /// </summary>
        public LowLevelExceptionManager LowLevelExceptionManager
        {
            get { return this.m_lowLevelExceptionManager; }
            set { this.m_lowLevelExceptionManager = value; }
        }

        /// <summary>
        /// Gets or sets the LowLevelDebugManager.
        /// </summary>
        public LowLevelDebugManager LowLevelDebugManager
        {
            get { return this.m_lowLevelDebugManager; }
            set { this.m_lowLevelDebugManager = value; }
        }

        /// <summary>
        /// Gets or sets the AssertionManager.
        /// </summary>
        public AssertionManager AssertionManager
        {
            get { return this.m_assertionManager; }
            set { this.m_assertionManager = value; }
        }

        /// <summary>
        /// Gets or sets the Primary RF front end used.
        /// </summary>
        public RF_IReader PrimaryFrontEnd
        {
            get { return this.m_primaryFrontEnd; }
            set 
            { 
                // Assigning both fields keeps the reader and its front-end manager pointing at the
                // same front end; a null value reaches the manager too.
                this.m_primaryFrontEnd = value;
                m_primaryFrontEndManager.FrontEnd = value;
            }
        }

        /// <summary>
        /// Gets or sets the Secondary RF front end used.
        /// </summary>
        public RF_IReader SecondaryFrontEnd
        {
            get { return this.m_secondaryFrontEnd; }
            set 
            { 
                this.m_secondaryFrontEnd = value;
                m_secondaryFrontEndManager.FrontEnd = value;
            }
        }
        /// <summary>
        /// Gets or sets the SAM used.
        /// </summary>
        public SAMComm SAM
        {
            get { return this.m_SAM; }
            set
            {
                this.m_SAM = value;
                // The internal USART manager gets the same SAM object, so both work against one
                // SAM.
                this.m_internalUsartManager.SAMComm = value;
            }
        }

        #endregion properties

        #region Core API functions

        /// <summary>
        /// Power-on part of startup: suspends the watchdog, logs whether the process is 64- or
        /// 32-bit, registers the assertion callback together with the slave-mode flag, and marks
        /// the reader powered so that Start does not repeat it.
        /// </summary>
        private void HardwareReset(bool isSlaveMode)
        {
            this.m_watchDogManager.SuspendWDT();
            if (Util.Is64BitProcess)
            {
                log.Info("* * * * * * * NOTICE:  The Simulated Artemis Reader is running as a 64-bit process. * * * * * * *" + Environment.NewLine +
                    "* * * * * * * * * * * It is best to run simulator tests as a 32-bit process when possible. * * * * * * * * * * *");
            }
            else
            {
                log.Info("* * * * * * * NOTICE:  The Simulated Artemis Reader is running as a 32-bit process.  Good! * * * * * * *" + Environment.NewLine +
                    "* * * * * * * * * * * * * * No action required.  All is well. * * * * * * * * * * * * * * * * * * * * * * * * * ");
            }

            // Register the assertion callback
            ArtemisNativeMethods.MainRegisterAssertionCallback(m_assertionManager.InternalAssertionCallback, isSlaveMode);

            // Set before the later HardwareReset(60000) in RebootEvent, so Dispose still calls
            // CoreDispose if that wait throws.
            m_isPowered = true;
        }

        #endregion Core API functions

        /// <summary>
        /// Gets or sets the BaudRate.
        /// </summary>
        public override QuaroFen.Smartcard.Reader.BaudRate BaudRate
        {
            get { return m_baudRate; }
            set
            {
                // Create a set property command
                Payload p = new Payload();
                // The new rate goes into a core set-properties command as its integer enum value.
                p.CoreCommand = new CoreCommand();
                p.CoreCommand.CoreCommandSetProperties = new CoreProperties();
                p.CoreCommand.CoreCommandSetProperties.RegisterNewExternalUartBaudraute = (int)value;

                string command = MessageBuilder.Create().
                    WithRoute(NodeID.EnumType.HIDREADER, NodeID.EnumType.CORE, NodeID.EnumType.HIDREADER).
                    Build<Payload>(p);

                string response;
                // Sends the command synchronously through the base reader and receives the encoded
                // reply.
                base.Transmit(command, out response);

                // Check for valid response.
                try
                {
                    // Only checks that the reply decodes; the decoded payload itself is discarded.
                    MessageBuilder.Create().Decode<Payload>(response);
                }
                catch (Exception)
                {
                    // Any decode failure is reported as INVALID_RESPONSE, and m_baudRate keeps its
                    // previous value.
                    throw new ArtemisReaderException(ArtemisReaderStatus.INVALID_RESPONSE);
                }

                // Updated only after a reply decodes, so the getter reports the last accepted
                // rate.
                this.m_baudRate = value;
            }
        }
        /// <summary>
        /// Gets or sets the start in slave mode.
        /// </summary>
        public bool StartInSlaveMode
        {
            get { return m_startInSlaveMode; }
            set { this.m_startInSlaveMode = value; }
        }

        /// <summary>
        /// Gets the number of Retries.
        /// </summary>
        public override int NumberOfRetries
        {
            get { return 0; }
        }

        /// <summary>
        /// Initializes the Reader.
        /// </summary>
        public void Start()
        {
            this.m_disposeCalled = false;
            // Does nothing while the reader is powered, so a second Start neither re-registers
            // callbacks nor reboots.
            if (!this.m_isPowered)
            {
                log.Info("Core [begin start]");
                // SAM callbacks are registered here rather than in the constructor; they use
                // m_SAM, so SAM must already be set.
                ArtemisNativeMethods.LowLevelPrimarySamRegisterCallbacks(m_wakeUpCallback, m_stopClockCallback, m_resumeClockCallback);
                // Clears any break signal left from an earlier run so that the loop below waits
                // for this boot.
                m_defaultLoopWakeUpEvent.Reset(); // Reset the Event
                // Registered before the reset so that the core's first break interrupt can reach
                // HardwareReset_Callback.
                ArtemisNativeMethods.InterruptsRegisterCallback(m_coreBreakCallback);
                HardwareReset(m_startInSlaveMode);                
                // WaitOne(5) returns true once the break callback has set the event, which ends
                // the loop. Until then each pass pumps messages or, with no pump handler, sleeps
                // another 5 ms. This loop has no timeout.
                while (!m_defaultLoopWakeUpEvent.WaitOne(5))
                {
                    if (OnRunMessagePumpEvent != null)
                    {
                        OnRunMessagePumpEvent();
                    }
                    else
                    {
                        Thread.Sleep(5);
                    }
                }

                log.Info("Core [end start]");
                // Requests auto-detection without max speed; with no OnRebootEvent subscriber this
                // leads to HardwareReset(60000).
                this.RebootEvent(true, false);
            }

        }

        /// <summary>
        /// Checks the elapsed time at the top of each pass, then pumps messages once and sleeps
        /// 1000 ms before testing IsInitialized. With a timeout of 60000, about 60 one-second
        /// passes run before the elapsed time exceeds 60000 and TimeoutException is thrown. A core
        /// that becomes ready is noticed within about a second.
        /// </summary>
        private void HardwareReset(int timeout)
        {
            // Calculate the tick timer to timeout if rebooting fails for some reason.
            long durationTime = Environment.TickCount;
            do
            {
                // Reboot the core until the reader is initialized.
                if ((Environment.TickCount - durationTime) > timeout)
                {
                    throw new TimeoutException("Communication with the device could not be established in [" + timeout + "] Milliseconds");
                }

                if (OnRunMessagePumpEvent != null)
                {
                    OnRunMessagePumpEvent();
                }

                Thread.Sleep(1000);
            }
            while (!this.IsInitialized());
        }

        /// <summary>
        /// Performs the Artemis version of Reboot Event.
        /// </summary>
        /// <param name="commSpeedAutoDetectionRequested">If the communication speed auto-detection mecanism is requested</param>
        /// <param name="maxSpeedActivationRequested">Request to increase the communication speed</param>
        public override void RebootEvent(bool commSpeedAutoDetectionRequested, bool maxSpeedActivationRequested)
        {
            // The one-second pause comes before either branch, so every reboot event costs at
            // least a second.
            Thread.Sleep(1000);

            if (OnRebootEvent != null)
            {
                // A subscriber replaces the default handling; the two flags are only passed
                // through.
                OnRebootEvent(commSpeedAutoDetectionRequested, maxSpeedActivationRequested);
            }
            else if (commSpeedAutoDetectionRequested || maxSpeedActivationRequested)
            {
                // Without a subscriber, only a request for auto-detection or max speed waits for
                // reinitialization; with both flags false only the pause happens.
                this.HardwareReset(60000);
            }
        }

        #region additional overrides

        /// <summary>
        /// Trigger the break mechanism of the reader.
        /// </summary>       
        public override void TriggerBreak()
        {
            this.ExternalUart.TriggerBreak();
        }

        /// <summary>
        /// Gets or sets the TimeOut.
        /// </summary>
        public override int TimeOut
        {
            get
            {
                // Reads and writes go straight to the external UART's ReadTimeout; no copy is kept
                // here.
                return this.ExternalUart.ReadTimeout;
            }
            set
            {
                this.ExternalUart.ReadTimeout = value;
            }
        }

        #endregion additional overrides

        /// <summary>
        /// Called from native code through m_wakeUpCallback; m_SAM must be set by then.
        /// </summary>
        internal void ResetSam()
        {
            this.m_SAM.Reset();
        }

        internal void StopSamClock()
        {
            this.m_SAM.StopClock();
        }

        internal void ResumeSamClock()
        {
            this.m_SAM.ResumeClock();
        }

        /// <summary>
        /// Break-interrupt handler that sets the wake-up event, releasing the wait loop in Start.
        /// </summary>
        private void HardwareReset_Callback()
        {
            this.m_defaultLoopWakeUpEvent.Set();
        }

        #region AutoDetectSettings

        /// <summary>
        /// Performs the Artemis version of AutoDetectSettings.
        /// This is a no-op on Windows as the device settings are already known.
        /// </summary>
        public override void AutoDetectSettings()
        {
            // nothing to do
        }

        #endregion AutoDetectSettings

        #region IDisposable

        public override void Dispose()
        {
            // Repeated calls do nothing until Start clears the flag.
            if (!this.m_disposeCalled)
            {
                this.m_disposeCalled = true;
                if (m_isPowered)
                {
                    // Cleared before CoreDispose, so the reader counts as unpowered even if that
                    // call throws, and a later Start runs the full startup.
                    m_isPowered = false;
                    // terminate the DefaultLoop
                    ArtemisNativeMethods.CoreDispose();
                }
                // The connector is disposed and dropped; only the constructor creates one.
                if (this.SerialConnector != null)
                {
                    this.SerialConnector.Dispose();
                    this.SerialConnector = null;
                }
            }
        }
        #endregion
    }
}
