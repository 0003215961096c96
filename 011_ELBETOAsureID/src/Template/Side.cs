namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Describes the side of a card.
	/// </summary>
	public enum Side
	{
		/// <summary>
		/// No side.
		/// </summary>
		None = 0,
		/// <summary>
		/// Front of the card.
		/// </summary>
		Front = 1,
		/// <summary>
		/// Back of the card.
		/// </summary>
		Back = 2,
		/// <summary>
		/// Other names callers use: side A is the front; side B, where the magstripe goes, is the back.
		/// </summary>
		FRONT = Front,
		SideA = Front,
		SideB = Back,
		Magstripe = Back
	}
}
