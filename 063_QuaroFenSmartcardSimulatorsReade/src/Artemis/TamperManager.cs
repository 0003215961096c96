/*
 * Simulates a tamper input. Native code reports the tamper drive output through
 * SetTamperDriveState and reads the sensor back through TamperSensorGetState, both registered as
 * cdecl callbacks in the constructor. The sensor state is derived from the drive state and from
 * the m_TamperEvent flag set by GenerateTamperEvent, so a simulated tamper only shows up at the
 * next drive change. Observers of the two public delegate fields hear about the drive change
 * first, then about the derived sensor state.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis{

    public class TamperManager{
        #region Delegation Methods called outside Artemis core
        #region Drive State Changed Event Delegate
        /// <summary>
        /// void (* artTamperDriveStateChangedEventHandler) (
        ///    art_TamperDriveState tamperDriveState
        ///);
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal delegate void TamperDriveStateHandler(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] TamperDriveState tamperDriveState
        );
        #endregion Drive State Changed Event Delegate

        #region Sensor State Callback
        /// <summary>
        /// art_TamperSensorState(* artTamperSensorGetState) (
        ///);
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal delegate TamperSensorState TamperSensorGetStateDelegate();
        #endregion Sensor State Callback
        #endregion Delegation Methods called outside Artemis core


        private WatchDogManager m_WatchDogManager;
        /// <summary>
        /// Plain delegate fields rather than events, so assigning one replaces any existing
        /// subscriber; each is invoked only when non-null.
        /// </summary>
        public TamperDriveStateChangedDelegate DriveStateChanged;
        public TamperSensorStateChangedDelegate SensorStateChanged;
        /// <summary>
        /// Held in fields so the registered delegates stay reachable for as long as this manager
        /// lives.
        /// </summary>
        TamperDriveStateHandler m_TamperDriveStateChangedNativeDelegate;
        TamperSensorGetStateDelegate m_TamperSensorGetStateNativeDelegate;
        /// <summary>
        /// Starts Inactive; only SetTamperDriveState rewrites it, and native code reads it through
        /// TamperSensorGetState.
        /// </summary>
        TamperSensorState m_TamperSensorState;
        /// <summary>
        /// When set, a drive turned On yields an Inactive sensor instead of Active, simulating a
        /// tamper.
        /// </summary>
        bool m_TamperEvent;

        
        public TamperManager(WatchDogManager watchDogManager) {
            m_WatchDogManager = watchDogManager;
            m_TamperSensorState = TamperSensorState.Inactive;

            m_TamperDriveStateChangedNativeDelegate = SetTamperDriveState;
            m_TamperSensorGetStateNativeDelegate = TamperSensorGetState;

            ArtemisNativeMethods.RegisterCallbacks(m_TamperDriveStateChangedNativeDelegate);
            ArtemisNativeMethods.RegisterCallbacks(m_TamperSensorGetStateNativeDelegate);
        }

        public TamperSensorState TamperSensorGetState() {
            return m_TamperSensorState;
        }
        
        private void SetTamperDriveState(TamperDriveState tamperDriveState) {
            m_WatchDogManager.SuspendWDT();
            try {
                // Observers hear about the drive change before the sensor state is recomputed.
                if (DriveStateChanged != null) {
                    DriveStateChanged(tamperDriveState);
                }

                // Outcomes: drive On with no tamper event gives Active; drive On with a tamper
                // event gives Inactive; drive Off always gives Inactive.
                if (tamperDriveState == TamperDriveState.On) {
                    if (m_TamperEvent) {
                        // Simulating a tamper event, tamper sensor should be inactive until the drive input is turned off.
                        m_TamperSensorState = TamperSensorState.Inactive;                        
                    }
                    else {
                        m_TamperSensorState = TamperSensorState.Active;
                    }
                }
                else {
                    m_TamperSensorState = TamperSensorState.Inactive;
                }

                // This is an event; inform observers
                if (SensorStateChanged != null) {
                    SensorStateChanged(m_TamperSensorState);
                }

                // some settling time before returning to proc_update
                Thread.Sleep(25);
            }
            finally {
                m_WatchDogManager.ResumeWDT();
            }
        }

        /// <summary>
        /// Only stores the flag: no event is raised, and the sensor state stays as it is until
        /// native code next changes the drive state.
        /// </summary>
        public void GenerateTamperEvent(bool tamperEventActive) {
            m_TamperEvent = tamperEventActive;
        }
    }
}
