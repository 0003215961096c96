namespace ELBETO.AsureID.Template.Objects
{
	/// <summary>
	/// Constants representing the capability levels a user may be granted to work with an iClassSe credential.
	/// </summary>
	public enum iClassSeAuthLevel
	{
        /// <summary>
        /// Indicates that the user has no level of access.
        /// </summary>
        NoAccess = 0,

		/// <summary>
		/// Indicates a user with administrative rights.
		/// </summary>
		Administrator = 1,

		/// <summary>
		/// Indicates a user with operator level rights.
		/// </summary>
		Operator = 2
	}

}
