namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// What a failing command line encoding application does to the print job.
	/// </summary>
	public enum CommandLineErrorHandling
	{
		AbortPrint = 0,
		RetryCard = 1,
		SkipCard = 2,

		// Names callers use for the values above.
		AbortAll = AbortPrint,
		RetryCurrentRecord = RetryCard,
		SkipCurrentRecord = SkipCard
	}
}
