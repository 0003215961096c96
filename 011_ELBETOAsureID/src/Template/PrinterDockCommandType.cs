namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Describes the printer dock command used for an application.
	/// </summary>
	public enum PrinterDockCommandType
	{
		/// <summary>
		/// The value 0 means no dock command is sent.
		/// </summary>
		None = 0,
		Prox = 1,
		Contact = 2,
		Contactless = 3,
		MiFare = 4
	}
}
