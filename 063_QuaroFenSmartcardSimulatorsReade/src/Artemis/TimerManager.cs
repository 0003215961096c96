/*
 * Backs a native clock with a repeating System.Timers.Timer, using three cdecl callback signatures
 * for setting the tick interval, starting and stopping. The constructor creates the timer and
 * binds SetupClock, RestartClock and StopClock to delegate fields. Each of these suspends the
 * watchdog around its timer call and resumes it in finally. SetupClock should run before
 * RestartClock; otherwise the timer starts with its default 100 ms interval and no tick handler
 * attached.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Timers;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis {
    public class TimerManager{
        #region Delegation Methods called outside Artemis core
        //===================================================================================
        // Start of Delegation Methods called outside Artemis core
        //===================================================================================
        
        /// <summary>
        /// void (* artSetupClock) (
        ///    unsigned int usecondsPerTick
        ///);
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal delegate void SetIntervalDelegate(
            uint usecondsPerTick
        );

        /// <summary>
        /// void (* artRestartClock) ();
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal delegate void StartTimerDelegate(
        );

        /// <summary>
        /// void (* artStopClock) ();
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal delegate void StopTimerDelegate(
        );

        //===================================================================================
        // End of Delegation Methods called outside Artemis core
        //===================================================================================
        #endregion Delegation Methods called outside Artemis core

        private WatchDogManager m_WatchDogManager;        
        /// <summary>
        /// Delegate fields keep these bound methods reachable for as long as the manager lives.
        /// </summary>
        private SetIntervalDelegate m_SetupClockNativeDelegate;
        private StartTimerDelegate m_RestartClockNativeDelegate;
        private StopTimerDelegate m_StopClockNativeDelegate;        
        /// <summary>
        /// A System.Timers.Timer, so Elapsed is raised on a thread-pool thread rather than on the
        /// caller's thread.
        /// </summary>
        private Timer m_CallbackTimer;

        public TimerManager(WatchDogManager watchDogManager) {
            m_WatchDogManager = watchDogManager;
            
            m_CallbackTimer = new Timer();
            
            m_SetupClockNativeDelegate = SetupClock;            
            m_RestartClockNativeDelegate = RestartClock;            
            m_StopClockNativeDelegate = StopClock;
        }

        private void SetupClock(uint microSeconds) {
            m_WatchDogManager.SuspendWDT();
            try {
                // setup Callback Timer
                m_CallbackTimer.AutoReset = true;
                // Timer.Interval is in milliseconds, so the value is converted from microseconds.
                // For example, 1000000 requests a one-second tick. Zero throws ArgumentException.
                m_CallbackTimer.Interval = microSeconds / 1000.0;
                // Routes each tick to the ElapsedEventHandler overload of SetupClock below.
                m_CallbackTimer.Elapsed += new ElapsedEventHandler(SetupClock);
            }
            finally {
                m_WatchDogManager.ResumeWDT();
            }
        }
        
        /// <summary>
        /// Overload that serves as the tick handler; its body is empty, so each tick runs no code.
        /// </summary>
        private void SetupClock(object source, ElapsedEventArgs e)
        {
        }

        /// <summary>
        /// Start enables the timer; with AutoReset set in SetupClock, Elapsed is then raised once
        /// per interval until StopClock is called.
        /// </summary>
        private void RestartClock() {
            m_WatchDogManager.SuspendWDT();
            try {
                // Start Callback Timer
                m_CallbackTimer.Start();
            }
            finally {
                m_WatchDogManager.ResumeWDT();
            }
        }
        
        /// <summary>
        /// Stop disables the timer; no new interval starts afterwards, though a tick already
        /// dispatched to the thread pool may still run.
        /// </summary>
        private void StopClock() {
            m_WatchDogManager.SuspendWDT();
            try {
                // Stop Callback Timer
                m_CallbackTimer.Stop();
            }
            finally {
                m_WatchDogManager.ResumeWDT();
            }
        }

    }
}
