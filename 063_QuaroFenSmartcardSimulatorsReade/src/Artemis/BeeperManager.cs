/*
 * Tracks the simulated beeper by receiving state reports from the native core through a registered
 * callback. Each report suspends the shared watchdog, then updates the cached state and raises
 * StateChanged only when the reported state differs. The watchdog is then resumed.
 */
#region

using System.Runtime.InteropServices;

#endregion

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    /// <summary>
    /// Simulation of BeeperManager
    /// </summary>
    public class BeeperManager
    {
        #region fields

        #region unmanaged -> managed redirection

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BeeperStateCallback(
            [MarshalAs(UnmanagedType.U1)]BeeperState state);

        /// <summary>
        /// Held in a field so the delegate registered with native code stays reachable.
        /// </summary>
        BeeperStateCallback m_stateChangedDelegate;

        #endregion

        /// <summary>
        /// Starts as Off, so an initial Off report raises nothing.
        /// </summary>
        BeeperState m_currentBeeperState;
        private WatchDogManager m_watchDogManager;

        ///<summary>
        /// Invoked when the state of the beeper changes.
        ///</summary>
        public BeeperStateChangedDelegate StateChanged;

        #endregion fields

        public BeeperManager(WatchDogManager watchDogManager)
        {
            this.m_currentBeeperState = BeeperState.Off;
            this.m_watchDogManager = watchDogManager;
            this.m_stateChangedDelegate = BeeperStateChangedCallback;
            ArtemisNativeMethods.LowLevelBeeperRegisterCallback(this.m_stateChangedDelegate);
        }

        private void BeeperStateChangedCallback(BeeperState state)
        {
            // The watchdog stays suspended while handlers run; the finally block resumes it even
            // if a handler throws.
            this.m_watchDogManager.SuspendWDT();
            try
            {
                // Repeated reports of the same state are ignored, so subscribers see only real
                // transitions.
                if (m_currentBeeperState != state)
                {
                    m_currentBeeperState = state;
                    if (StateChanged != null)
                    {
                        StateChanged(state);
                    }
                }
            }
            finally
            {
                this.m_watchDogManager.ResumeWDT();
            }
        }

        ///<summary>
        /// Gets the current state of the beeper.
        ///</summary>
        public BeeperState BeeperGetState
        {
            get { return m_currentBeeperState; }
        }
    }
}
