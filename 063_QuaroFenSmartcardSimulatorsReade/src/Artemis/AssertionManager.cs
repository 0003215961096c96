#region

using System;
using System.Runtime.InteropServices;
using System.Text;

#endregion

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    /// <summary>
    /// Simulation of AssertionManager
    /// </summary>
    public class AssertionManager
    {
        #region Public delegates

        ///<summary>
        /// Callback for the internal assertion method
        ///</summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void InternalAssertionDelegate(
            byte* filename,
            [MarshalAs(UnmanagedType.U2)]UInt16 filenameLength,
            byte* functionName,
            [MarshalAs(UnmanagedType.U2)]UInt16 functionNameLength,
            [MarshalAs(UnmanagedType.I4)]Int32 lineNumber);

        ///<summary>
        /// Assertion callback
        ///</summary>
        public delegate void AssertionDelegate(
            [MarshalAs(UnmanagedType.LPStr)]String filename,
            [MarshalAs(UnmanagedType.LPStr)]String functionName,
            [MarshalAs(UnmanagedType.I4)]Int32 lineNumber);

        #endregion Public delegates

        #region fields

        /// <summary>
        /// Null until a handler subscribes through Assertion, which selects the Trace.Fail
        /// fallback.
        /// </summary>
        AssertionDelegate m_assertionDelegate;

        /// <summary>
        /// The assertion callback exported to unmanaged code.
        /// </summary>
        public InternalAssertionDelegate InternalAssertionCallback;

        #endregion fields

        private string m_asssemblyName;

        public unsafe AssertionManager(string assemblyName)
        {
            // Kept in a public field so the delegate handed to the core stays reachable and is not
            // collected.
            this.InternalAssertionCallback = InternalAssertion;
            this.m_asssemblyName = assemblyName;
        }

        #region Unmanaged to managed redirection

        /// <summary>
        /// Native strings come as pointer and length, not NUL-terminated, so exactly the given
        /// number of bytes are copied and decoded as UTF-8; a length of zero gives an empty string.
        /// </summary>
        private unsafe void InternalAssertion(
            byte* filename,
            UInt16 filenameLength,
            byte* functionName,
            UInt16 functionNameLength,
            Int32 lineNumber)
        {
            Byte[] filenameArray = new byte[filenameLength];
            for (int i = 0; i < filenameArray.Length; ++i)
            {
                filenameArray[i] = filename[i];
            }
            string filenameStr = UTF8Encoding.UTF8.GetString(filenameArray);

            Byte[] functionNameArray = new byte[functionNameLength];
            for (int i = 0; i < functionNameArray.Length; ++i)
            {
                functionNameArray[i] = functionName[i];
            }
            string functionNameStr = UTF8Encoding.UTF8.GetString(functionNameArray);

            if (m_assertionDelegate != null)
            {
                // run a delegate if defined
                m_assertionDelegate(filenameStr, functionNameStr, lineNumber);
            }
            else
            {
                // force a break into the debugger if nothing is defined.
                System.Diagnostics.Trace.Fail(String.Format(@"{0}!{1}({2}){3}" +
                        "*** ASSERTION FAILED ***{3}", this.m_asssemblyName, filenameStr, functionNameStr, lineNumber));
            }
        }

        #endregion Unmanaged to managed redirection

        ///<summary>
        /// Registers for the Assertion events raised by core when it detects an assertion occurs.
        /// Will use a default delegate if no Assertion is registered.
        ///</summary>
        public event AssertionDelegate Assertion
        {
            add
            {
                this.m_assertionDelegate += value;
            }
            remove
            {
                this.m_assertionDelegate -= value;
            }
        }
    }
}
