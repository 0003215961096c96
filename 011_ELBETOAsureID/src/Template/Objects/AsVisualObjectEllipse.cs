using System.Drawing;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template.Objects
{
	/// <summary>
	/// Ellipse shape.
	/// </summary>
	public class AsVisualObjectEllipse:ELBETO.AsureID.Template.Objects.TemplateObjectShape
	{
		#region Public Members
		public AsVisualObjectEllipse()
		{
			
		}

        public override void DrawContent( ELBETO.AsureID.Printing.CardSideRenderInfo renderInfo, params object[] args )
		{
            // The object is not drawn at all in modes where it is hidden.
            if (!IsObjectVisibleInMode( renderInfo.CardSide.DisplayMode ))
                return;

            // The drawing parameter specifies the bounding rectangle of the Ellipse;
            // GDI+ fits the ellipse inside this rectangle.
            // http://msdn2.microsoft.com/en-us/library/system.drawing.drawing2d.graphicspath.addellipse.aspx

            // We prevent overlapping the pen width by cutting it by the same pen width...

            Rectangle drawRect = new Rectangle( BoundingRect.X, BoundingRect.Y, BoundingRect.Width - 2, BoundingRect.Height - 2 );
            if (m_penFrame != null)
            {
                // Shrinks the rectangle by half the pen width on each side so the stroke, centred
                // on the outline, stays inside the bounds.
                drawRect.Inflate( (int)(-FrameWidth / 2), (int)(-FrameWidth / 2) );
            }

            // An ellipse smaller than the frame width would collapse or invert, so it is skipped.
            if ( drawRect.Width < FrameWidth || drawRect.Height < FrameWidth )
                return;
            // Fills first and frames last so that the fill does not cover the frame.
            if (m_brushFill != null)
                renderInfo.GraphicsContext.FillEllipse(this.m_brushFill, drawRect);
            if (m_penFrame != null)
                renderInfo.GraphicsContext.DrawEllipse(this.m_penFrame, drawRect);

		}
		#endregion
	}
}
