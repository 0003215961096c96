#region


#endregion

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    ///<summary>
    /// Simulates low-level artemis exceptions
    ///</summary>
    public class CoreLowLevelExceptionManager : LowLevelExceptionManager
    {
        ///<summary>
        /// Simulates low-level artemis exceptions
        ///</summary>
        public CoreLowLevelExceptionManager()
            : base()
        {
            // register the callback from core that will invoke our handler
            ArtemisNativeMethods.ExceptionRegisterCallbacks(m_lowLevelException);
        }
    }
}
