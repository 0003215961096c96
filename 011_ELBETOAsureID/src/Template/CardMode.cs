namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// How a card is being shown: designed, edited in data entry, previewed or printed.
	/// Design is the zero value: a card side the designer has not switched to preview draws in
	/// design mode, and the magstripe dialog checks tracks with mode 0.
	/// </summary>
	public enum CardMode
	{
		Design = 0,
		Unspecified = 1,
		DesignPreview = 2,
		Display = 4,
		Preview = 5,
		Print = 6,

		// Names callers use for the modes above. The card side draws its editing view (grid,
		// every object) in Edit, the mode the designer's objects call Design.
		MODE_FORM_DESIGN = Design,
		Plain = Design,
		Edit = Design,
		EDIT = Design,
		MODE_FIELD_PLACEMENT = DesignPreview,
		FinalCard = Preview,
		Printer = Print
	}
}
