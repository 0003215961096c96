namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Orientation of a card.
	/// </summary>
	public enum CardOrientation
	{
		Landscape = 0,
		Portrait = 1,

		// Names callers use for the orientations above.
		LandScape = Landscape,
		Horizontal = Landscape,
		Portriat = Portrait,
		Vertical = Portrait
	}
}
