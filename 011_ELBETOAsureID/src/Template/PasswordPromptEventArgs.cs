using System;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Passed to the password prompt handler. The handler sets Password, NewPassword, ConvertType,
	/// Timeout or Cancel, and the raiser reads them back.
	/// </summary>
	public class PasswordPromptEventArgs : EventArgs
	{
		private int _attempt=0;
		private string _password = String.Empty;
		private string _newPassword = String.Empty;
		private ByteConvertType _convertType = ByteConvertType.ASCIIString;
		private bool _forcePasswordChange = false;
		private uint _timeout = 0;
		private bool _cancel = false;
		private string _caption = String.Empty;


		public PasswordPromptEventArgs(bool forcePasswordChange, int attempt, uint timeout, string caption)
		{
			_forcePasswordChange = forcePasswordChange;
			_attempt = attempt;
			_timeout = timeout;
			_caption = caption;
		}

		/// <summary>
		/// Returns the attempt count.
		/// 1 = initial auth attempt
		/// Subsequent authentication attempts are bumped by 1
		/// </summary>
		public int Attempt
		{
			get{return _attempt;}
			set{_attempt = value;}
		}

		/// <summary>
		/// Gets or sets the password
		/// </summary>
        public string Password
		{
			internal get{return _password;}
			set{_password = value;}
		}

		/// <summary>
		/// Gets or sets the new password
		/// </summary>
        public string NewPassword
		{
			internal get{return _newPassword;}
			set{_newPassword = value;}
		}

		/// <summary>
		/// Gets or sets the password type
		/// </summary>
		public ByteConvertType ConvertType
		{
			get{return _convertType;}
			set{_convertType = value;}
		}

		/// <summary>
		/// Controls whether the New Password control is enabled.
		/// If the default password on a Desfire is rejected, we can force the user to enter a new password.
		/// </summary>
		public bool ForcePasswordChange
		{
			get{return _forcePasswordChange;}
			set{_forcePasswordChange = value;}
		}

		/// <summary>
		/// When set, signifies that the time to enter a password has been added.
		/// This value should be increased by 5000ms (5 seconds).
		/// </summary>
		public uint Timeout
		{
			get{return _timeout;}
			set{_timeout = value;}
		}

		/// <summary>
		/// Controls whether or not to cancel authentication.
		/// </summary>
		public bool Cancel
		{
			get{return _cancel;}
			set{_cancel = value;}
		}

		/// <summary>
		/// Caption shows node name when cardformatw is not being used.
		/// </summary>
		public string Caption
		{
			get{return _caption;}
		}

	}
}
