/*
 * Forwards clock and data line changes from the native core to ClockAndDataChanged subscribers
 * while the shared watchdog is suspended. Unlike the beeper, every report is passed on without
 * comparing it to previous values.
 */
#region

using System.Runtime.InteropServices;

#endregion

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    /// <summary>
    /// Simulation of ClockAndDataManager
    /// </summary>
    public class ClockAndDataManager
    {
        #region fields and callback delegates

        WatchDogManager m_watchDogManager;

        #region unmanaged -> managed redirection

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ClockAndDataCallback(
            byte clock,
            byte data);

        /// <summary>
        /// Kept in a field so the delegate registered with native code is not collected.
        /// </summary>
        ClockAndDataCallback m_clockAndDataChangedDelegate;

        #endregion

        #endregion fields and callback delegates

        public ClockAndDataChangedDelegate ClockAndDataChanged;

        public ClockAndDataManager(WatchDogManager watchDogManager)
        {
            m_watchDogManager = watchDogManager;
            m_clockAndDataChangedDelegate = OnClockAndDataChanged;
            ArtemisNativeMethods.LowLevelClockAndDataRegisterCallback(this.m_clockAndDataChangedDelegate);
        }

        #region redirect callback

        private void OnClockAndDataChanged(
            byte clock,
            byte data)
        {
            this.m_watchDogManager.SuspendWDT();
            try
            {
                // With no subscriber the report is dropped, but the watchdog is still suspended
                // and resumed.
                if (this.ClockAndDataChanged != null)
                {
                    ClockAndDataChanged(clock, data);
                }
            }
            finally
            {
                // Placed in finally so that a throwing handler cannot leave the watchdog
                // suspended.
                this.m_watchDogManager.ResumeWDT();
            }
        }

        #endregion redirect callback
    }
}
