namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// How a card is being shown: designed, edited in data entry, previewed or printed.
	/// DesignPreview is the zero value: a card side the designer has not switched to preview draws
	/// in it (Display, Plain), and the magstripe dialog checks the design's tracks with mode 0.
	/// </summary>
	public enum CardMode
	{
		DesignPreview = 0,
		Unspecified = 1,
		Design = 2,
		Preview = 5,
		Print = 6,

		// Names callers use for the modes above. The card side draws its editing view (grid,
		// every object) in Edit and Display; data entry checks its values in EDIT.
		MODE_FORM_DESIGN = Design,
		Edit = Design,
		EDIT = Design,
		MODE_FIELD_PLACEMENT = DesignPreview,
		Display = DesignPreview,
		Plain = DesignPreview,
		FinalCard = Preview,
		Printer = Print
	}
}
