using System;
using System.Runtime.InteropServices;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    /// <summary>
    /// A wrapper class that handles callbacks from the native wiegand driver. 
    /// the native wiegand driver invokes a callback when new data is available from the wiegand device. 
    /// This class translates the new data into an event, and raises it.
    /// </summary>
    public class WiegandDataManager:IDisposable
    {
        /// <summary>
        /// The method to invoke when data is available from the Wiegand device.
        /// </summary>      
        public WiegandDataChangedDelegate DataChanged;

        WatchDogManager watchDogManager;

        /// <summary>
        /// Creates a new instance of the WiegandDataManager class.
        /// </summary>
        /// <param name="watchDogManager">An instance of the watch dog manager, for clearing the watch dog at appropriate times.</param>
        public WiegandDataManager(WatchDogManager watchDogManager)
        {
            // The watchdog manager is kept so every native callback can suspend and resume it.
            this.watchDogManager = watchDogManager;

            /**
             * keep the wiegand callback in a field so it won't get garbage collected while the native driver holds it.
             */
            this.pinnedDelegate = new WiegandDataCallback(OnNativeDataChanged);
            // Registration happens inside the constructor, so callbacks can arrive as soon as this
            // call returns.
            ArtemisNativeMethods.WiegandCallbackSubscriberListener(this.pinnedDelegate);
        }

        /// <summary>
        /// Lets the watchdog manager know when we are in the middle of valuable processing.
        /// </summary>
        private void OnNativeDataChanged(byte event_identifier, byte event_param)
        {
            watchDogManager.SuspendWDT();
            try
            {
                // With no listener attached the event is dropped, but the watchdog is still
                // suspended and resumed.
                if (this.DataChanged != null)
                {                    
                    this.DataChanged(event_identifier, event_param);
                }
            }
            finally
            {            
                watchDogManager.ResumeWDT();
            }
        }

        bool disposed = false;
        public void Dispose()
        {
            if (disposed == false)
            {
                disposed = true;
            }
        }

        /// <summary>
        /// Finalizes the instance of WiegandDataManager
        /// </summary>
        ~WiegandDataManager()
        {
            this.Dispose();
        }

        /// <summary>
        /// Wiegand callback declaration
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void WiegandDataCallback(byte event_identifier, byte event_param);

        WiegandDataCallback pinnedDelegate = null;
    }
}
