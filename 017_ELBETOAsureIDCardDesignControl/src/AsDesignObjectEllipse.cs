/*
 * Ellipse object on the card design surface: it builds an AsVisualObjectEllipse as its template
 * object and opens the shape properties dialog with the ellipse caption.
 */
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.AsureID.CardDesign.Control
{
	using ELBETO.AsureID.CardDesign.Control.Properties;
	using AsureID.Common;
	using System.Windows.Forms;

	public class AsDesignObjectEllipse : AsDesignObjectShape
	{
		public AsDesignObjectEllipse( AsCardSideControl cs, ITemplateObject visualObject )
			: base( cs, visualObject )
		{
		}

	    protected override ITemplateObject CreateTemplateObject()
	    {
	        return new AsVisualObjectEllipse();
	    }

	    internal override bool ShowProperties(bool addingObject, IPropertiesInfo objectSpecifics, bool laserFunctionalitiesVisible = false)
	    {
            // Ignores objectSpecifics and laserFunctionalitiesVisible, and defers to the base
            // overload with fixed flags and the ellipse caption from resources.
            return ShowProperties(addingObject, true, true, false, Resources.PropertyCaptionEllipse);
	    }
	}
}
