namespace ELBETO.AsureID.Enums
{
	/// <summary>
	/// Vertical placement of content inside its object's bounds.
	/// </summary>
	public enum ContentVerticalAlignment
	{
		Top = 0,
		Center = 1,
		Bottom = 2
	}

	/// <summary>
	/// Horizontal placement of content inside its object's bounds.
	/// </summary>
	public enum ContentHorizontalAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2
	}
}
