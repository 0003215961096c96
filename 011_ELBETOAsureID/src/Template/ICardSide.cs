using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// One side of a card: its print panels, backgrounds and the objects placed on them.
	/// </summary>
	public interface ICardSide
	{
		ICard Card { get; }

		Side Side { get; set; }

		CardMode DisplayMode { get; set; }

		float ZoomFactor { get; set; }

		Point CardOrigin { get; set; }

		/// <summary>
		/// Size of the side in document units, turned for the card's orientation.
		/// </summary>
		Size CardSize { get; }

		GraphicsPath CardClipPath { get; }

		CardPanelIndexer Panels { get; }

		/// <summary>
		/// The objects of every panel.
		/// </summary>
		ReadOnlyCollection<ITemplateObjectVisual> TemplateObjects { get; }

		List<TemplateObjectBackground> BackgroundObjects { get; }

		TemplateObjectBackground DefaultBackground { get; }

		bool HasMagstripe { get; }

		TemplateObjectMagstripe MagstripeObject { get; }

		TemplateObjectVisionAlignment VisionAlignment { get; set; }

		bool ContainsPrintableObject { get; }

		void AddBackground(TemplateObjectBackground bgNew);

		ITemplateObjectVisual FindDataObjectByFieldName(string fieldName);

		void DrawToGraphics(Graphics gr);
	}
}
