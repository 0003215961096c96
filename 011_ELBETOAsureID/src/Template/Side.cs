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
		Back = 2
	}
}
