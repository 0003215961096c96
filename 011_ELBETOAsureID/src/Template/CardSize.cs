namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Standard card sizes; a custom size takes its dimensions from the card.
	/// </summary>
	public enum CardSize
	{
		CR80 = 0,
		CR79 = 1,
		CR90 = 2,
		CR100 = 3,
		Custom = 4,

		// Names callers use for the sizes above. On Mono, ToString of a size may give any of its
		// names, so the name a user reads comes from CardSizeName.
		ISO = CR80,
		CR80Landscape = CR80,
		CUSTOM = Custom,
		CRCustom = Custom,
		USER1 = Custom
	}

	/// <summary>
	/// The name a user reads for a card size (CR80, CR79, CR90, CR100, Custom).
	/// </summary>
	public static class CardSizeName
	{
		public static string Of(CardSize cardSize)
		{
			switch (cardSize)
			{
				case CardSize.CR80: return "CR80";
				case CardSize.CR79: return "CR79";
				case CardSize.CR90: return "CR90";
				case CardSize.CR100: return "CR100";
				case CardSize.Custom: return "Custom";
				default: return cardSize.ToString();
			}
		}
	}
}
