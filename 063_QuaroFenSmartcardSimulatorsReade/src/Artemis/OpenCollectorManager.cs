/*
 * Registers one native callback that forwards each open-collector state change to StateChanged,
 * keeping no state of its own.
 */
using System.Runtime.InteropServices;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public class OpenCollectorManager
    {
        public OpenCollectorStateChangedDelegate StateChanged;
        /// <summary>
        /// Kept in a field so the registered delegate stays reachable while native code may call
        /// it.
        /// </summary>
        private OpenCollectorStateDelegate m_openCollectorStateSetHandler;
        private WatchDogManager m_watchDogManager;

        public OpenCollectorManager(WatchDogManager watchDogManager)
        {
            m_watchDogManager = watchDogManager;

            m_openCollectorStateSetHandler = new OpenCollectorStateDelegate(this.openCollectorStateSetHandler_ManagedWrapper);

            ArtemisNativeMethods.LowLevelOpenCollectorRegisterCallback(m_openCollectorStateSetHandler);
        }

        private void openCollectorStateSetHandler_ManagedWrapper(OpenCollectorState state)
        {
            if (StateChanged != null)
            {
                StateChanged(state);
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OpenCollectorStateDelegate(OpenCollectorState state);
    }
}
