using System;
using ELBETO.AsureID.Common;

namespace ELBETO.AsureID.Printing.Leonardo.Exceptions
{
	/// <summary>
	/// This exception is thrown when an attempt is made to change a configuration option on a 
	/// laser pen that does not exit.
	/// </summary>	
	public class LeonardoMissingPenException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LeonardoMissingPenException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public LeonardoMissingPenException(string message)
			: base(message)
		{
		}
	}
}
