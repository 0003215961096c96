using System;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Type of iClass password.
	/// </summary>
	public enum PasswordType
	{
        /// <summary>
		/// Read data password.
		/// </summary>
		Read = 0x0000,

		/// <summary>
		/// Write data password.
		/// </summary>
		Write = 0x0001,

		/// <summary>
		/// Change both Read and Write passwords.
		/// </summary>
		ChangePassword = 0x0002,

		// Names callers use for the passwords above.
		FIRST_AUTHENTICATION = Read,
		CHANGE = ChangePassword
	}
}
