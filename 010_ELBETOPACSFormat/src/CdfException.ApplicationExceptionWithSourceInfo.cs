using System;
using System.Diagnostics;
using System.Reflection;

namespace ELBETO.PACSFormat
{
    /// <summary>
    /// Based on Microsoft's custom exception design
    /// </summary>
    public class CdfException : ApplicationException
    {
        #region Member variables

        /// <summary>
        /// The location fields are set only through SetSourceInfo or the Throw overloads that take
        /// names. No public member reads them.
        /// </summary>
        int m_iExceptionNumber;                             // Use the error strings DLL to provide this error message
        CdfExceptionType m_ExceptionType;                   // The type of exception that has occurred
        string m_sAssemblyName;                             // Where the exception occurred
        string m_sClassName;                                // Where the exception occurred
        string m_sMethodName;                               // Where the exception occurred
        int m_iLineNumber;                                  // Where the exception occurred

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CdfException"/> class.
        /// </summary>
        public CdfException() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CdfException"/> class.
        /// </summary>
        /// <param name="sMessage">The error message.</param>
        public CdfException(string sMessage) : base(sMessage) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CdfException"/> class.
        /// </summary>
        /// <param name="iMessageNum">The error message number - used to extract the 
        ///     string from the resource file.</param>
        public CdfException(int iMessageNum) : base(iMessageNum.ToString()) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CdfException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="Exception">The exception.</param>
        public CdfException(string message, System.Exception Exception) : base(message, Exception) { }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of the exception.
        /// </summary>
        /// <value>The type of the exception.</value>
        public CdfExceptionType ExceptionType { get { return m_ExceptionType; } }

        #endregion

        #region Private & protected functions

        /// <summary>
        /// Sets the source information (assembly, class, method and line number).
        /// </summary>
        /// <param name="Exception">The exception.</param>
        private void SetSourceInfo(System.Exception Exception)
        {
            SetAssemblyName(Exception.Source);

            // This takes frame 0, the method where the source exception was thrown. The exception
            // must have been thrown, or the frame may be missing.
            StackFrame mostRecentCall = new StackTrace(Exception, true).GetFrame(0);

            SetClassName(mostRecentCall.GetMethod().ReflectedType.FullName);
            SetMethodName(mostRecentCall.GetMethod().Name);
            SetLineNumber(mostRecentCall.GetFileLineNumber());
        }

        /// <summary>
        /// Sets the line number from the exception.
        /// </summary>
        /// <param name="iLineNumber">The line from which the exception is thrown.</param>
        private void SetLineNumber(int iLineNumber) { m_iLineNumber = iLineNumber; }

        /// <summary>
        /// Sets the assembly name from the exception..
        /// </summary>
        /// <param name="sAssemblyName">The assembly name.</param>
        private void SetAssemblyName(string sAssemblyName) { m_sAssemblyName = sAssemblyName; }

        /// <summary>
        /// Sets the name of the class.
        /// </summary>
        /// <param name="sClassName">The name of the class.</param>
        private void SetClassName(string sClassName)    { m_sClassName = sClassName; }

        /// <summary>
        /// Sets the name of the method within the class.
        /// </summary>
        /// <param name="sMethodName">The name of the method.</param>
        private void SetMethodName(string sMethodName) { m_sMethodName = sMethodName; }

        #endregion

        #region Public Static Functions (Helpful exception generation and handling)

        /// <summary>
        /// Used to generate a CdfException to be caught in another method using the
        /// try/catch SomeException ex/throw CdfException(ex).  This way, the thrown CdfException will
        /// have all of the debug information the primary exception had.
        /// </summary>
        /// <param name="inbdSourceException">The source exception (exception caught).</param>
        /// <param name="outbdDestinationException">The destination exception (that will receive the Source exception information).</param>
        public static void GenerateException(System.Exception inbdSourceException, out System.Exception outbdDestinationException)
        {
            if (inbdSourceException is CdfException)
            {
                // Only a CdfException keeps its location details. Other exceptions are reduced to
                // a plain Exception with the message alone, and the inner exception and stack are
                // dropped.
                outbdDestinationException = new CdfException(inbdSourceException.Message);
                ((CdfException)outbdDestinationException).SetSourceInfo(inbdSourceException);
                ((CdfException)outbdDestinationException).m_ExceptionType = ((CdfException)inbdSourceException).m_ExceptionType;
            }
            else
                outbdDestinationException = new System.Exception(inbdSourceException.Message);
        }

        /// <summary>
        /// Throws a Cdf exception with all the specified information passed as parameters.
        /// </summary>
        /// <param name="iMessageNum">The i message num.</param>
        /// <param name="ExceptionType">Type of the exception.</param>
        /// <param name="sAssemblyName">Name of the assembly.</param>
        /// <param name="sClassName">Name of the class.</param>
        /// <param name="sMethodName">Name of the method.</param>
        public static void Throw(int iMessageNum, CdfExceptionType ExceptionType, string sAssemblyName, string sClassName, string sMethodName)
        {
            CdfException exception = new CdfException(iMessageNum);
            exception.m_ExceptionType = ExceptionType;
            exception.m_sAssemblyName = sAssemblyName;
            exception.m_sClassName = sClassName;  
            exception.m_sMethodName = sMethodName;
            exception.m_iLineNumber = 0;

            // HandleException always throws, so every Throw overload ends in an exception and
            // never returns.
            HandleException(exception);
        }

        /// <summary>
        /// Throws a Cdf exception with the specified error message and the specified type
        /// </summary>
        /// <param name="sMessage">The error message.</param>
        /// <param name="ExceptionType">The type of the cdf exception.</param>
        public static void Throw(string sMessage, CdfExceptionType ExceptionType)
        {
            CdfException exception = new CdfException(sMessage);
            // Each Throw overload sets the type before HandleException, so the CdfException is
            // rethrown unchanged.
            exception.m_ExceptionType = ExceptionType;

            HandleException(exception);
        }

        /// <summary>
        /// Throws a new Cdf exception.
        /// </summary>
        /// <param name="iMessageNum">The i message num.</param>
        /// <param name="ExceptionType">Type of the exception.</param>
        public static void Throw(int iMessageNum, CdfExceptionType ExceptionType)
        {
            CdfException exception = new CdfException(iMessageNum);
            exception.m_ExceptionType = ExceptionType;
            HandleException(exception);
        }

        /// <summary>
        /// Throws a Cdf exception from a Cdf exception.  Allows the assembly, class and method to get added.
        /// </summary>
        /// <param name="Exception">The exception thrown by the CDF framework.</param>
        /// <param name="sAssemblyName">Name of the resource file to pull the error message from.</param>
        /// <param name="sClassName">Name of the class.</param>
        /// <param name="sMethodName">Name of the method.</param>
        static public void Throw(CdfException Exception, string sAssemblyName, string sClassName, string sMethodName)
        {
            Exception.m_sAssemblyName = sAssemblyName;
            Exception.m_sClassName = sClassName;
            Exception.m_sMethodName = sMethodName;
            Exception.m_iLineNumber = 0;

            HandleException(Exception);
        }

        /// <summary>
        /// Handles the exception (throws a CdfException).
        /// </summary>
        /// <param name="Exception">The exception.</param>
        static public void HandleException(System.Exception Exception)
        {
            // The debug text is used only when the exception is not a CdfException with a known
            // type. It holds the message, source and every Data entry.
            string debugInformation = string.Empty;
            debugInformation += "Exception received: \n";
            debugInformation += "Message: " + Exception.Message + "\n";
            debugInformation += "Source: " + Exception.Source + "\n";
            debugInformation += "Data:\n";
            foreach (object key in Exception.Data.Keys)
            {
                debugInformation += "\t" + key.ToString() + ": " + Exception.Data[key] + "\n";
            }
            debugInformation += "\n";
            // A CdfException of any defined type is rethrown as it is, which resets its stack
            // trace. Any other exception is wrapped in a new CdfException whose message carries
            // the debug text and the original stack. The inner exception is not kept, and its type
            // is left at 0, which matches no defined type.
            if (Exception is CdfException)
            {
                switch (((CdfException)Exception).ExceptionType)
                {
                    case CdfExceptionType.Error:
                        throw Exception;
                    case CdfExceptionType.Fatal:
                        throw Exception;
                    case CdfExceptionType.Warning:
                        throw Exception;
                    case CdfExceptionType.Information:
                        throw Exception;
                    default:
                        throw new CdfException(Exception.Message +
                            "\n" + debugInformation + "\n" + Exception.StackTrace);                        
                }
            }
            else
                throw new CdfException(Exception.Message +
                            "\n" + debugInformation + "\n" + Exception.StackTrace);
                        
        }    
        #endregion

    }
}
