namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// How a card is being shown: designed, edited in data entry, previewed or printed.
	/// </summary>
	public enum CardMode
	{
		Unspecified = 0,
		Design = 1,
		DesignPreview = 2,
		Edit = 3,
		Display = 4,
		Preview = 5,
		Print = 6,

		// Names callers use for the modes above.
		MODE_FORM_DESIGN = Design,
		Plain = Design,
		MODE_FIELD_PLACEMENT = DesignPreview,
		EDIT = Edit,
		FinalCard = Preview,
		Printer = Print
	}
}
