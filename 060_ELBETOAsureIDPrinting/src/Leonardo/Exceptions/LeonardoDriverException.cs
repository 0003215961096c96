/*
 * Carries a numeric error code alongside the message, so a caller catching a driver hardware
 * failure can branch on the code.
 */
using System;

namespace ELBETO.AsureID.Printing.Leonardo.Exceptions
{
	/// <summary>
	/// This exception is thrown by the Leonardo driver when, 
	/// Hardware error while processing a print job occurs.
	/// </summary>	
	internal class LeonardoDriverException : Exception
	{
		/// <summary>
		/// Gets the error code of the exception.
		/// </summary>
		public int ErrorCode { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="LeonardoDriverException"/> class.
		/// </summary>
		/// <param name="errorCode">The error code.</param>
		/// <param name="message">The message.</param>
		public LeonardoDriverException(int errorCode, string message)
			: base(message)
		{
			// The setter is private, so the code can change only here.
			ErrorCode = errorCode;
		}
	}
}
