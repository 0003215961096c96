using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// A card of a template: its size, orientation, sides and encoding technologies
	/// (CardTemplate.Card, or the design control while a card is designed).
	/// </summary>
	public interface ICard
	{
		ITemplate CardTemplate { get; set; }

		CardSize CardSize { get; set; }

		/// <summary>
		/// Size in document units when CardSize is Custom.
		/// </summary>
		Size CustomCardSize { get; set; }

		CardOrientation Orientation { get; set; }

		CardNumberOfSides CardNumberOfSides { get; set; }

		ICardSide FrontSide { get; }

		/// <summary>
		/// Null on a single sided card.
		/// </summary>
		ICardSide BackSide { get; }

		ReadOnlyCollection<ICardSide> CardSides { get; }

		List<ITemplateTechnology> TechnologyObjects { get; }

		bool HasMagstripe { get; }

		TemplateObjectMagstripe MagstripeObject { get; }

		bool MirrorFrontToBack { get; set; }

		/// <summary>
		/// Format new image fields of the card store their images in.
		/// </summary>
		CardData.DataSource.ImageFormat DefaultImageFormat { get; set; }

		/// <summary>
		/// The data containers of every side.
		/// </summary>
		DataFieldList TemplateDataFieldList { get; }

		/// <summary>
		/// The visual objects of every panel of every side.
		/// </summary>
		List<ITemplateObjectVisual> GetVisualObjects();
	}
}
