/*
 * Holds managed state for three LEDs that native code sets and reads through two registered
 * callbacks. Judging by the properties, index 0 is red, index 1 is green and index 2 is blue.
 * Native sets update the list and raise StateChanged. The public properties change the list
 * directly without raising the event, and native code sees the new value on its next get.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public class LedManager
    {
        public LedStateChangedDelegate StateChanged;
        private SetLedStateDelegate m_ledStateSet;
        private GetLedStateDelegate m_ledStateGet;
        private List<LedState> m_ledState = null;
        private WatchDogManager m_watchDogManager;

        public LedManager(WatchDogManager watchDogManager)
        {
            // Initialise the LED state.
            m_ledState = new List<LedState>();
            // Three entries are added so that ids 0 to 2 are valid indexes from the start.
            m_ledState.Add(LedState.Unlit);
            m_ledState.Add(LedState.Unlit);
            m_ledState.Add(LedState.Unlit);

            m_ledStateGet = new GetLedStateDelegate(this.ledStateGet_ManagedWrapper);
            m_ledStateSet = new SetLedStateDelegate(this.ledStateSet_ManagedWrapper);
            m_watchDogManager = watchDogManager;

            ArtemisNativeMethods.LowLevelLedRegisterCallbacks(m_ledStateSet, m_ledStateGet);
        }

        private void ledStateSet_ManagedWrapper(byte ledId, LedState state)
        {
            // ledId indexes the list directly, so any id above 2 throws
            // ArgumentOutOfRangeException from the List indexer instead of being stored.
            m_ledState[ledId] = state;

            if (StateChanged != null)
            {
                StateChanged(ledId, state);
            }
        }

        /// <summary>
        /// Answers native reads from the same list that the setters and properties write.
        /// </summary>
        private LedState ledStateGet_ManagedWrapper(byte ledId)
        {
            return m_ledState[ledId];
        }

        public LedState BlueLed
        {
            get { return m_ledState[2]; }
            set { m_ledState[2] = value; }
        }

        public LedState RedLed
        {
            get { return m_ledState[0]; }
            set { m_ledState[0] = value; }
        }

        public LedState GreenLed
        {
            get { return m_ledState[1]; }
            set { m_ledState[1] = value; }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void SetLedStateDelegate(byte ledId, [MarshalAs(UnmanagedType.U1)] LedState state);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate LedState GetLedStateDelegate(byte ledId);
    }
}
