/*
 * Draws a rectangle with optionally rounded corners from the object's bounding rectangle, reusing
 * the polyline base only for its frame pen, fill brush and visibility checks. The outline is
 * pulled inward by half the line width so the stroke stays inside the bounds. Four quarter-ellipse
 * arcs, sized from CornerSize minus the line width, form one closed path that is filled and then
 * stroked.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using ELBETO.AsureID.Printing;


namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// A rectangle TemplateObjectVisual.
    /// </summary>
    public class TemplateObjectRectangle :
        TemplateObjectPolyline
    {
        #region constructors

        public TemplateObjectRectangle()
            : base()
        {
        }       
        #endregion

        #region TemplateObjectVisual implementation

        public override void DrawContent(CardSideRenderInfo renderInfo, params object[] args)
        {
            if (!IsObjectVisibleInMode(renderInfo.CardSide.DisplayMode))
                return;

            // For example, bounds of 100x50 with a 4-pixel frame shrink to 96x46, inset by 2 on
            // each side.
            Rectangle rectFrame = BoundingRect;     // copy it

            if (m_penFrame != null)    // adjust borders for line width
            {
                rectFrame.Inflate((int)(-FrameWidth / 2), (int)(-FrameWidth / 2));
            }

            using (GraphicsPath path = new GraphicsPath())
            {
                // The corner arc rectangle is twice the corner size less the frame width, and is
                // never under 1. A CornerSize of 10x10 with width 2 gives a 16x16 arc box. The
                // default empty size gives -4, which is clamped to 1 for near-square corners.
                Size sizeCorner = CornerSize;
                sizeCorner.Height -= (int)FrameWidth;
                sizeCorner.Width -= (int)FrameWidth;
                sizeCorner.Height *= 2;
                sizeCorner.Width *= 2;
                sizeCorner.Height = Math.Max(sizeCorner.Height, 1);
                sizeCorner.Width = Math.Max(sizeCorner.Width, 1);
                // The arcs are added clockwise: top-left from 180 degrees, then top-right,
                // bottom-right and bottom-left, each sweeping 90 degrees. The -1 offsets keep the
                // right and bottom arcs inside rectFrame.
                Rectangle rectArc = new Rectangle(rectFrame.Left, rectFrame.Top, sizeCorner.Width, sizeCorner.Height);

                // top left arc
                path.AddArc(rectArc, 180, 90);

                // top right arc
                rectArc = new Rectangle(rectFrame.Right - sizeCorner.Width - 1,
                                        rectFrame.Top, sizeCorner.Width, sizeCorner.Height);
                path.AddArc(rectArc, 270, 90);

                // bottom right arc
                rectArc = new Rectangle(rectFrame.Right - sizeCorner.Width - 1,
                                        rectFrame.Bottom - sizeCorner.Height - 1,
                                        sizeCorner.Width, sizeCorner.Height);
                path.AddArc(rectArc, 0, 90);

                // bottom left arc
                rectArc = new Rectangle(rectFrame.Left,
                                        rectFrame.Bottom - sizeCorner.Height - 1,
                                        sizeCorner.Width, sizeCorner.Height);
                path.AddArc(rectArc, 90, 90);

                path.CloseFigure();

                // When the inset rectangle is narrower or shorter than the line width, nothing is
                // drawn, neither fill nor frame.
                if (rectFrame.Width < FrameWidth || rectFrame.Height < FrameWidth)    // line too big
                {
                    return;
                }

                // The fill is drawn before the frame, so the stroke stays visible on top of it.
                if (m_brushFill != null)
                {
                    Region rgn = new Region(path);

                    renderInfo.GraphicsContext.FillRegion(m_brushFill, rgn);
                }

                if (m_penFrame != null)
                {
                    renderInfo.GraphicsContext.DrawPath(m_penFrame, path);
                }
            }
        }

        #endregion
    }
}
