namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// When a template object is shown and printed.
	/// </summary>
	public enum FieldVisibility
	{
		/// <summary>Shown and printed.</summary>
		Visible = 0,
		/// <summary>Shown on screen, not printed.</summary>
		NonPrintable = 1,
		/// <summary>Shown and printed when its condition holds.</summary>
		Conditional = 2,
		/// <summary>Neither shown nor printed.</summary>
		Never = 3,
		/// <summary>Background shown while its side has no focus.</summary>
		VisibleNoFocus = 5,

		// Names callers use for the values above.
		Always = Visible,
		AlwaysPrint = Visible,
		Printable = Visible,
		Normal = Visible,
		// The card designer's name for a shown background (the one it draws) or a shown object.
		VisibleWithFocus = Visible,
		Both = Visible,
		AllSupported = Visible,
		HideOnSelect = NonPrintable,
		Conditionally = Conditional,
		Variable = Conditional,
		Hide = Never,
		Hidden = Never,
		Invisible = Never
	}
}
