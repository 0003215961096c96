namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Number of printed sides of a card.
	/// </summary>
	public enum CardNumberOfSides
	{
		Single = 1,
		Dual = 2,

		// Names callers use for the counts above.
		One = Single,
		OneSide = Single,
		SingleSided = Single,
		singleSided = Single,
		SIDE1 = Single,
		Two = Dual,
		TwoSided = Dual,
		TwoSides = Dual,
		twoSided = Dual,
		DualSided = Dual,
		Double = Dual,
		DoubleSided = Dual,
		SIDE2 = Dual
	}
}
