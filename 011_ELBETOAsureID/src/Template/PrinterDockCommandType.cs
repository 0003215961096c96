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
		MiFare = 4,
		Print = 5,
		FeedWithoutPrint = 6,
		Eject = 7,
		Retract = 8,
		ProxFromContactless = 9,
		ContactlessFromContact = 10,
		ContactFromProx = 11,
		MifareFromContact = 12,
		MagCardWrite = 13,
		MagCardHiCo = 14,
		MagCardManualHiCo = 15,
		MagCardLoCo = 16,

		// Names callers use for the commands above.
		Unknown = None,
		ProxEncode = Prox,
		IsoEncode = Contact,
		HP_Feed = FeedWithoutPrint
	}
}
