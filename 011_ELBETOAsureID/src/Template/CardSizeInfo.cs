using System.Drawing;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Defines some utility functions for getting the size of the card
	/// that is requested.
	/// </summary>
	public static class CardSizeInfo
	{
		/// <summary>
		/// Given the card type, return the card's size in inches.
		/// </summary>
		public static SizeF GetCardSizeInInches(CardSize cardSizeType)
		{
			switch (cardSizeType)
			{
				case CardSize.CR80:
					return new SizeF(3.375f, 2.125f);
				case CardSize.CR100:
					return new SizeF(3.88f, 2.63f);
				case CardSize.CR90:
					return new SizeF(3.63f, 2.37f);
				case CardSize.CR79:
					return new SizeF(3.303f, 2.051f);

				// Unknown sizes, custom sizes included, fall back to CR80 dimensions.
				default:
					return new SizeF(3.375f, 2.125f);
			}
		}

		/// <summary>
        /// Given a card type, return the page size in terms of
        /// document units. These units are 1/300th of an inch
        /// (since the printer prints at 300DPI).
        /// </summary>
        internal static Size GetCardSizeInDocumentUnits(CardSize cardSize)
        {
            SizeF sz = GetCardSizeInInches(cardSize);
            return new Size((int)(sz.Width * 300), (int)(sz.Height * 300));
        }
	}
}
