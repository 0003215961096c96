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

		// Names callers use for the sizes above.
		ISO = CR80,
		CR80Landscape = CR80,
		CUSTOM = Custom,
		CRCustom = Custom,
		USER1 = Custom
	}
}
