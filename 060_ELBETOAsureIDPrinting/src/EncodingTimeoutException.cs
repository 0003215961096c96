using System;

namespace ELBETO.AsureID.Printing
{
    /// <summary>
    /// An exception for a timeout while encoding a card.
    /// </summary>
    public class EncodingTimeoutException : Exception
    {
        /// <summary>
        /// Default constructor.  Passes an exception message about the timeout exceeding.
        /// </summary>
        public EncodingTimeoutException()
            : base("Timeout exceeded trying to encode smart card.")
        {

        }
                
        /// <summary>
        /// Constructor accepting an exception message.  Passes the fixed message about the timeout exceeding,
        /// with an addition on a new line showing the parameter.
        /// </summary>
        /// <param name="message">The extra message to show.</param>
        public EncodingTimeoutException(string message)
            : base("Timeout exceeded trying to encode smart card." + Environment.NewLine + message)
        {

        }
    }
}
