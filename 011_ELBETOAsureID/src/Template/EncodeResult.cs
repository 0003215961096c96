namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Outcome of encoding a card.
	/// </summary>
	public enum EncodeResult
	{
		Success = 0,
		UnkownError = 1,
		UserCancel = 2,
		Warning = 3,
		TargetCardNotPresent = 4,
		AuthorizationFaulure = 5,
		FailedToConnect = 6,
		SkipRecord = 7,
		SkipRecordSuppressMessage = 8,
		UnkownErrorSuppressMessage = 9,

		// Names callers use for the values above.
		Error = UnkownError,
		Failed = UnkownError,
		Cancel = UserCancel,
		Cancled = UserCancel,
		AuthError = AuthorizationFaulure
	}
}
