using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using ELBETO.AsureID.Printing;

namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// A straight line object or polyline object.
    /// </summary>
    public class TemplateObjectPolyline :
        TemplateObjectShape
    {
        #region properties

        /// <summary>
        /// This object's position (location of upper-left corner of object).
        /// </summary>
        [ReadOnly(true)]
        public new Point Position
        {
            // Marked read-only for the property grid because the bounds are derived from the
            // points.
            get
            {
                return base.Position;
            }
            set
            {
                base.Position = value;
            }
        }

        [ReadOnly(true)]
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        /// <summary>
        /// The array of points which describe this line object.
        /// </summary>
        public List<Point> Points
        {
            get
            {
                return m_lstPoints;
            }
            set
            {
                // The list is stored by reference. Adding to it directly does not recalculate the
                // bounds; only this setter and the indexer do.
                m_lstPoints = value;

                // The result tells listeners whether the bounds actually moved or resized.
                bool bSizeChanged = RecalcBounds();
                
                FirePropertiesChanged(bSizeChanged);
            }
        }

        /// <summary>
        /// Calculates "bounding rectangle" for this line.  Effects Position and Size properties
        /// </summary>
        /// <returns></returns>
        private bool RecalcBounds()
        {
            // shouldn's never happen, but let's be safe
            if (m_lstPoints.Count == 0)
                return false;

            // Starts as an empty rectangle at the first point and grows to cover each point. For
            // example, the points (5,5), (2,9) and (8,1) give location (2,1) with size 6x8.
            Rectangle rectNewBounds = new Rectangle(m_lstPoints[0], new Size(0, 0));

            foreach (Point point in m_lstPoints)
            {
                if (point.X < rectNewBounds.Left)   // beyond left side
                {
                    // Width is computed from the old right edge before the location moves, so the
                    // right edge stays where it was.
                    rectNewBounds.Width = (rectNewBounds.Right - point.X);
                    rectNewBounds.Location = new Point(point.X, rectNewBounds.Top);
                }
                else if (point.X > rectNewBounds.Right)  // beyond right side
                {
                    rectNewBounds.Width = (point.X - rectNewBounds.Left);
                }

                if (point.Y < rectNewBounds.Top)  // too high
                {
                    rectNewBounds.Height = (rectNewBounds.Bottom - point.Y);
                    rectNewBounds.Location = new Point(rectNewBounds.Left, point.Y);
                }
                else if (point.Y > rectNewBounds.Bottom)   // too low
                {
                    rectNewBounds.Height = (point.Y - rectNewBounds.Top);
                }
            }

            // Returning false when the bounds are equal lets the caller raise only a non-size
            // change.
            if (rectNewBounds == m_rectObject)  // no change
                return false;

            m_rectObject = rectNewBounds;
            return true;
        }

        /// <summary>
        /// Access a point by index number.
        /// </summary>
        /// <param name="ndx"></param>
        /// <returns></returns>
        public Point this[int ndx]
        {
            get
            {
                return m_lstPoints[ndx];
            }
            set
            {
                // Changing a point directly in the list returned by Points would skip this bounds
                // recalculation.
                m_lstPoints[ndx] = value;

                FirePropertiesChanged(RecalcBounds());
            }
        }
        #endregion

        #region constructors

        public TemplateObjectPolyline()
            : base()
        {
        }

        #endregion

        #region public methods

        /// <summary>
        /// Moves this line.  Offsets all points.
        /// </summary>
        /// <param name="nXOffset"></param>
        /// <param name="nYOffset"></param>
        public void Move(Int32 nXOffset, Int32 nYOffset)
        {
            for(int i = 0; i < m_lstPoints.Count; i++)
            {
                Point p = m_lstPoints[i];
                p.Offset(nXOffset, nYOffset);
                m_lstPoints[i] = p;
            }

            // Every point moves by the same amount, so the bounds only need shifting, not
            // recalculating.
            m_rectObject.Offset(nXOffset, nYOffset);

            FirePropertiesChanged(true);
        }

        /// <summary>
        /// Creates a clone of this polyline object.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            TemplateObjectPolyline clone = (TemplateObjectPolyline)base.Clone();

            // Assumes the base clone gives this copy its own point list. The points are added
            // through the getter, so the bounds are recalculated afterwards.
            foreach (Point pt in Points)
                clone.Points.Add(pt);

            clone.RecalcBounds();

            return clone;
        }

        #endregion

        #region implementation

        private List<Point> m_lstPoints = new List<Point>();

        #endregion

        #region protected methods

        /// <summary>
        /// Overriden version of ResetFramePen()
        /// </summary>
        protected override void ResetFramePen()
        {
            base.ResetFramePen();

            // Round joins keep the corners between line segments from spiking when the frame is
            // wide.
            if (HasFrame)
                m_penFrame.LineJoin = LineJoin.Round;
        }

        #endregion

        #region TemplateObjectVisual implementation

        /// <summary>
        /// Draw line
        /// </summary>
        /// <param name="renderInfo"></param>
        public override void DrawContent(CardSideRenderInfo renderInfo, params object[] args)
        {
            // An empty point list would give an empty path, so drawing is skipped.
            if (!IsObjectVisibleInMode(renderInfo.CardSide.DisplayMode) || Points.Count == 0)
            {
                return;
            }

            using (GraphicsPath path = new GraphicsPath())
            {
                // Convert to points, and add lines to path
                Point[] points = Points.ToArray();

                path.AddLines(points);

                // If a fill, fill
                if (HasFill && m_brushFill != null)
                {
                    // The figure is closed only for filling, so an open polyline gets a fill edge
                    // back to its start point.
                    path.CloseFigure();
                    renderInfo.GraphicsContext.FillPath(m_brushFill, path);
                }

                // If a frame, frame
                if (m_penFrame != null)
                {
                    renderInfo.GraphicsContext.DrawPath(m_penFrame, path);
                }
            }
        }

        #endregion
    }
}
