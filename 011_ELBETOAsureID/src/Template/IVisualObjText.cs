/*
 * Declares font style, height and name plus text and back colors for text template objects, on top
 * of ITemplateObject's position, size, disposal and change event.
 */
using System;
using System.Drawing;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Provides basic properties for work with text objects.
	/// </summary>
	public interface IVisualObjText : ITemplateObject, ICloneable
	{
        FontStyle FontStyle
        {
            get;
            set;
        }

        float FontHeight
        {
            get;
            set;
        }

        string FontName
        {
            get;
            set;
        }

        Color TextColor
        {
            get;
            set;
        }

        Color BackColor
        {
            get;
            set;
        }
	}
}
