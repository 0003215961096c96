/*
 * Gives the other managers one watchdog control point. It declares cdecl signatures for enabling,
 * disabling and kicking a watchdog, and exposes suspend, resume, enable, disable and clear
 * methods. Every method body, including the constructor's, is empty, so these calls have no
 * effect. The RF, tamper and timer managers call SuspendWDT before their work and ResumeWDT in a
 * finally block, so behavior added here would wrap each of their callbacks except
 * TamperSensorGetState.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public class WatchDogManager{
        #region Delegation Methods called outside Artemis core
        //===================================================================================
        // Start of Delegation Methods called outside Artemis core
        //===================================================================================

        /// <summary>
        /// void (* artEnableDogWDT) ()
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal delegate void EnableCallback(
        );

        /// <summary>
        /// void (* artDisableWDT) ()
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal delegate void DisableCallback(
        );

        /// <summary>
        /// void (* artKickWDT) ()
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal delegate void ClearCallback(
        );

        //===================================================================================
        // End of Delegation Methods called outside Artemis core
        //===================================================================================
        #endregion Delegation Methods called outside Artemis core

        #region Constructor / Destructor
        //---------------------------------------------------------------------
        // Constructor / Destructor
        //---------------------------------------------------------------------
        public WatchDogManager () {
            
        }
        #endregion Constructor / Destructor

        #region Native Methods
        //---------------------------------------------------------------------
        // Native Methods
        //---------------------------------------------------------------------

        public void SuspendWDT() {
            
        }

        /// <summary>
        /// Paired with SuspendWDT; callers invoke it from finally blocks, so it runs even when the
        /// wrapped work throws or returns early.
        /// </summary>
        public void ResumeWDT() {
            
        }

        public void EnableWDT() {
            
        }

        public void DisableWDT() {
            
        }

        public void ClearWDT() {
            
        }
        #endregion Native Methods
    }
}
