using System;
using System.Drawing;

using ELBETO.AsureID.Printing;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Provides basic properties and methods for work with template visible objects.
	/// </summary>
	public interface ITemplateObjectVisual : ITemplateObject, ICloneable
	{
		event EventHandler VisibilityChanged;

		/// <summary>
		/// Condition decides at run time whether the object is shown.
		/// </summary>
		BooleanExpressionBase Condition
		{
			get;
			set;
		}

		Size DefaultSize
		{
			get;
		}

		bool HasFill
		{
			get;
		}

		Color FillColor
		{
			get;
			set;
		}

		bool HasFrame
		{
			get;
		}

		uint FrameWidth
		{
			get;
			set;
		}

		Color FrameColour
		{
			get;
			set;
		}

		bool NonPrintable
		{
			get;
		}

		bool ContainsTransparency
		{
			get;
		}

		bool ContainsChromaKey
		{
			get;
		}

		/// <summary>
		/// Selects the printer ribbon panel the object is printed on.
		/// </summary>
		PanelType Panel
		{
			get;
			set;
		}

		FieldVisibility Visibility
		{
			get;
			set;
		}

		/// <summary>
		/// Draws the object using the card side render info; the extra arguments depend on the
		/// implementation.
		/// </summary>
		void DrawContent(CardSideRenderInfo renderInfo, params object[] args);
		/// <summary>
		/// Recomputes display state after the card side changes.
		/// </summary>
		void RecalcDisplay(ICardSide cardSide);
		uint Version
		{
			get;
			set;
		}
		/// <summary>
		/// Using property to assist with z ordering. The larger the number the higher an object is in the z order.
		/// </summary>
		long PenId
		{
			get;
			set;
		}
	}
}
