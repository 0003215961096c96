using System.Collections.Generic;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// The objects of a card side printed with one ribbon panel.
	/// </summary>
	public interface ICardPanel : IEnumerable<ITemplateObjectVisual>
	{
		ICardSide CardSide { get; set; }

		PanelType PanelType { get; set; }

		int Count { get; }

		void Add(ITemplateObjectVisual templateObj);

		void Remove(ITemplateObjectVisual templateObj);

		bool Contains(ITemplateObjectVisual visualKeyTemplateObj);
	}
}
