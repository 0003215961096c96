namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Orientation of one side of a card.
	/// </summary>
	public enum CardSideOrientation
	{
		Landscape = 0,
		Portrait = 1,

		/// <summary>Name callers use for Landscape.</summary>
		Horizontal = Landscape
	}
}
