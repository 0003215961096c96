using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// A straight line: a polyline of two points. Without points (as old templates convert it)
    /// the line runs across its bounds from the top left to the bottom right corner.
    /// </summary>
    public class TemplateObjectLine : TemplateObjectPolyline
    {
        [XmlIgnore]
        public Point StartPoint
        {
            get { return (Points.Count > 0) ? Points[0] : BoundingRect.Location; }
            set { Points = new List<Point>(new Point[] { value, EndPoint }); }
        }

        [XmlIgnore]
        public Point EndPoint
        {
            get { return (Points.Count > 1) ? Points[Points.Count - 1] : new Point(BoundingRect.Right, BoundingRect.Bottom); }
            set { Points = new List<Point>(new Point[] { StartPoint, value }); }
        }

        public override void DrawContent(Printing.CardSideRenderInfo renderInfo, params object[] args)
        {
            if (Points.Count < 2 && IsObjectVisibleInMode(renderInfo.CardSide.DisplayMode) && m_penFrame != null)
            {
                renderInfo.GraphicsContext.DrawLine(m_penFrame, StartPoint, EndPoint);
                return;
            }
            base.DrawContent(renderInfo, args);
        }
    }
}
