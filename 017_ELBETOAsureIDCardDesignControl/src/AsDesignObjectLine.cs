/*
 * Lets the card designer place, drag, resize, hit-test and edit a single straight line whose two
 * end points are stored in a line template object. The line is handled as a bounding rectangle
 * plus the m_bLeftHigher flag, which picks the diagonal: top-left to bottom-right when true,
 * bottom-left to top-right when false. The Coordinates setter, ProcessResize, HitTest,
 * EnsureVisible, handle drawing and DrawContent all read that flag, and the constructor,
 * ProcessResize, ShowProperties and Clone set it, so it has to change together with the end
 * points. Adding a new line runs AddImmediate, then ProcessResize on each mouse move while
 * dragging, then HandleMouseUp; m_bAdding marks that sequence.
 */
using System;
using System.Drawing;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template.Objects;
using Keys = System.Windows.Forms.Keys;
using Point = System.Drawing.Point;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class AsDesignObjectLine : AsDesignObjectPolyLine
    {
        /// <summary>
        /// Set by AddImmediate and cleared on the following mouse up; while it is set,
        /// ProcessResize reports AddObjectResize and HandleMouseUp finishes the add instead of
        /// handing off to the base class.
        /// </summary>
        private bool m_bAdding;
        /// <summary>
        /// True when the left end is at the top of the bounding rectangle. It is kept in step with
        /// the end points on load, during a resize, after a properties edit, and when cloned.
        /// </summary>
        private bool m_bLeftHigher = true;

        public static bool CreateImmediate()
        {
            return true;
        }

        protected TemplateObjectLine TemplateLine
        {
            get { return TemplateObjectVisual as TemplateObjectLine; }
        }

        protected Point StartPoint
        {
            get { return TemplateLine.StartPoint; }
            set { TemplateLine.StartPoint = value; }
        }

        protected Point EndPoint
        {
            get { return TemplateLine.EndPoint; }
            set { TemplateLine.EndPoint = value; }
        }

        protected bool LeftPointHigher
        {
            get { return m_bLeftHigher; }
            set { m_bLeftHigher = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override Rectangle Coordinates
        {
            get => base.Coordinates;
            // Turns a rectangle into end points along the diagonal chosen by m_bLeftHigher; e.g.
            // (10,20,30,40) gives (10,20)-(40,60) when true and (10,60)-(40,20) when false. The
            // rectangle must already have positive size, since the flag alone decides which corner
            // each end takes.
            set
            {
                if (m_bLeftHigher)
                {
                    StartPoint = value.Location;
                    EndPoint = new Point(value.Right, value.Bottom);
                }
                else
                {
                    StartPoint = new Point(value.Left, value.Bottom);
                    EndPoint = new Point(value.Right, value.Top);
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public override Color? FillColor
        {
            get => null;
            set { }
        }

        public AsDesignObjectLine(AsCardSideControl cs, ELBETO.AsureID.Template.ITemplateObject visualObject)
            : base(cs, visualObject)
        {
            // A line needs two template points; a template with none or one is padded with
            // Point.Empty so StartPoint and EndPoint can be read, and in that case the orientation
            // keeps its default of true.
            if (TemplatePolyLine.Points.Count == 0)
            {
                TemplatePolyLine.Points.Add(Point.Empty);
            }

            if (TemplatePolyLine.Points.Count == 1)
            {
                TemplatePolyLine.Points.Add(Point.Empty);
            }
            else
            {
                // Derives the orientation from the stored ends: e.g. start (50,10), end (10,40)
                // has the start on the right, and 10 >= 40 is false, so the left end (10,40) is
                // the lower one.
                if (StartPoint.X > EndPoint.X)
                    LeftPointHigher = StartPoint.Y >= EndPoint.Y;
                else
                    LeftPointHigher = StartPoint.Y <= EndPoint.Y;
            }
        }

        protected override ELBETO.AsureID.Template.ITemplateObject CreateTemplateObject()
        {
            return new TemplateObjectLine();
        }

        #region Overrided methods

        /// <summary>
        /// Begins a new line as a resize from the right handle with both ends on the start point,
        /// so the following ProcessResize calls stretch it from there.
        /// </summary>
        internal override bool AddImmediate()
        {
            m_bAdding = true;

            HandleStartResize(HitPos.Right);

            EndPoint = StartPoint;
            return true;
        }

        internal override MouseUpAction HandleMouseUp()
        {
            if (!m_bAdding)
                return base.HandleMouseUp();

            // A drag smaller than the minimum marquee size in both width and height counts as a
            // click, and the line gets DefaultSize from the rectangle's corner; if either
            // dimension reached the minimum, the dragged shape is kept through EndResize.
            if (m_rectBoundingRect.Width < AsCardSideControl.MARQUEE_OBJECT_ADD_MIN_SIZE.Width
                && m_rectBoundingRect.Height < AsCardSideControl.MARQUEE_OBJECT_ADD_MIN_SIZE.Height)
                Coordinates = new Rectangle(m_rectBoundingRect.Location, DefaultSize);
            else
                EndResize();

            // Add mode ends here on both paths, so later mouse ups go to the base class.
            m_bAdding = false;

            return MouseUpAction.ObjectAdded;
        }

        /// <summary>
        /// Draws only the two end handles, picked by orientation with the same indices HitTest
        /// checks. Each one is filled, then shrunk by one pixel before outlining, because
        /// DrawRectangle covers one pixel more than the rectangle's width and height. A focused
        /// object gets white and black handles, an unfocused one silver and dark gray.
        /// </summary>
        protected override void DrawHandles(Graphics gr)
        {
            Rectangle rc1, rc3;
            if (m_bLeftHigher)
            {
                rc1 = arctHandles[4];
                rc3 = arctHandles[0];
            }
            else
            {
                rc1 = arctHandles[2];
                rc3 = arctHandles[6];
            }

            gr.FillRectangle(m_bFocused ? Brushes.White : Brushes.Silver, rc1);

            rc1.Height--;
            rc1.Width--;

            gr.DrawRectangle(m_bFocused ? Pens.Black : Pens.DarkGray, rc1);

            gr.FillRectangle(m_bFocused ? Brushes.White : Brushes.Silver, rc3);

            rc3.Height--;
            rc3.Width--;

            gr.DrawRectangle(m_bFocused ? Pens.Black : Pens.DarkGray, rc3);
        }

        protected override bool DrawsInRect(RectangleF rect)
        {
            Rectangle inrc = m_rectBoundingRect;
            // The rectangle is padded by half the stroke, at least 5, so thick lines and
            // zero-height or zero-width lines still count as drawn in an area they touch; e.g.
            // FrameWidth 20 gives 21 / 2 = 10.5, truncated to 10.
            int pad = (int)Math.Max(5, (FrameWidth + 1) / 2f);
            inrc.Inflate(pad, pad);
            return rect.IntersectsWith(inrc);
        }

        internal override HitPos HitTest(Point point)
        {
            // Non-printable lines are never hit.
            if (NonPrintable)
                return HitPos.None;

            // End handles are checked before the line body, so a point on an end reports Left or
            // Right rather than Inside.
            if (m_bLeftHigher)
            {
                //check the sides
                if (arctHandles[4].Contains(point))
                    return HitPos.Left;
                if (arctHandles[0].Contains(point))
                    return HitPos.Right;
            }
            else
            {
                //check the sides
                if (arctHandles[2].Contains(point))
                    return HitPos.Left;
                if (arctHandles[6].Contains(point))
                    return HitPos.Right;
            }
            // slope is width over height, the horizontal run per unit of rise, so dX is the
            // horizontal gap and dY the vertical gap between the point and the line. Example: rect
            // (0,0,100,50), left higher, point (40,22): slope 2, dX = 22*2 - 40 = 4, below the
            // tolerance of 10, and the point lies in the rectangle, so the result is Inside. With
            // zero height the slope is infinite and dY becomes the point's vertical distance from
            // the line.
            double slope = (double)m_rectBoundingRect.Width / (double)m_rectBoundingRect.Height;
            if (!m_bLeftHigher)
                slope = -slope; //slop is negative when right side is higher than left side
                                //in the rectangle bound

            double dX = (point.Y - LeftPoint().Y) * slope // x coordinate of the line "Left Point"-"Right Point" that 
                                                          // has the same "Y" as the tested point
                        - (point.X - m_rectBoundingRect.Left); // X of tested point
            double dY = (point.X - LeftPoint().X) / slope // y coordinate of the line "Left Point"-"Right Point" that 
                                                          // has the same "X" as the tested point
                        - (m_bLeftHigher ?
                        point.Y - m_rectBoundingRect.Top :
                        point.Y - m_rectBoundingRect.Bottom); // Y of tested point

            Point[] rcArray = { new Point((int)FrameWidth, (int)FrameWidth) };
            // The tolerance is the stroke width, at least 10. A point that passes the distance
            // test must also lie within the bounding rectangle, except along a dimension no larger
            // than the tolerance, so very thin or flat lines can still be hit.
            int nWidth = Math.Max(10, rcArray[0].X);

            //see if angle is correct
            if (Math.Abs(dX) < nWidth || Math.Abs(dY) < nWidth)
            {
                //since it is a bounding rect
                //this point must be withing the width and height
                if ((point.X >= LeftPoint().X || m_rectBoundingRect.Width <= nWidth)
                    && (point.Y >= TopPoint().Y || m_rectBoundingRect.Height <= nWidth)
                    && (point.X <= RightPoint().X || m_rectBoundingRect.Width <= nWidth)
                    && (point.Y <= BottomPoint().Y || m_rectBoundingRect.Height <= nWidth))
                {
                    return HitPos.Inside;
                }
            }
            return HitPos.None;
        }

        internal override ResizeResult ProcessResize(Point ptCurMouse, Keys ModifierKeys, bool bBeginDrag)
        {
            // Runs on each mouse move while a resize or add is under way. The first call only arms
            // drawing when bBeginDrag is set and reports whether this is a resize or an add,
            // without moving the line.
            if (!m_bResizing)
                return ResizeResult.None;

            if (!m_bDrawingResize)
            {
                if (bBeginDrag)
                    m_bDrawingResize = true;

                if (!m_bAdding)
                    return ResizeResult.ResizeStarted;

                return ResizeResult.AddObjectResize;
            }

            // 1. snap cursor point to grid if appropriated
            Point[] rcArray = { ptCurMouse };
            Rectangle rc = Coordinates;

            // Holding Ctrl turns off grid snapping of the cursor.
            if ((ModifierKeys & Keys.Control) == 0)
                m_csContainer.SnapPointsToGrid(rcArray);
            // 3. calculate new rect and return
            
            Point ptStart = new Point();
            // ptStart is the fixed end, opposite the dragged handle and taken from the current
            // orientation; the new rectangle runs from it to the cursor and may have a negative
            // width or height until it is normalized.
            ptStart.X = (m_hpResizeHandle == HitPos.Left ? rc.Right : rc.Left);

            if (m_bLeftHigher)
                ptStart.Y = (m_hpResizeHandle == HitPos.Left ? rc.Bottom : rc.Top);
            else
                ptStart.Y = (m_hpResizeHandle == HitPos.Left ? rc.Top : rc.Bottom);

            rc.Location = ptStart;
            // Size is the signed offset from anchor to cursor. With Shift or Alt the offset is
            // snapped to horizontal, 45 degrees or vertical: e.g. (50,20) has a height under 50/2
            // = 25 and becomes horizontal, while (50,70) fails every "shorter" test, so the width
            // becomes 70 for a 45-degree line.
            rc.Size = new Size(rcArray[0] - new Size(ptStart));

            //check the Shift key
            if ((ModifierKeys & (Keys.Shift | Keys.Alt)) != 0)
            {
                //which is longer - a or b
                if (Math.Abs(rc.Height) < Math.Abs(rc.Width / 2))
                {
                    rc.Height = 0;
                }
                else
                    if (Math.Abs(rc.Height) < Math.Abs(rc.Width))
                {
                    if (Math.Sign(rc.Width) == Math.Sign(rc.Height))
                        rc.Height = rc.Width;
                    else
                        rc.Height = -rc.Width;
                }
                else
                        if (Math.Abs(rc.Width) < Math.Abs(rc.Height / 2))
                {
                    rc.Width = 0;
                }
                else
                    if (Math.Sign(rc.Width) == Math.Sign(rc.Height))
                    rc.Width = rc.Height;
                else
                    rc.Width = -rc.Height;
            }

            // The rectangle is given positive size here; the lost direction is recovered next from
            // where the cursor lies relative to the anchor.
            NormalizeRect(ref rc);

            // The dragged handle follows the cursor across the anchor, so dragging past the fixed
            // end swaps Left and Right. Example: anchor (10,10), cursor (-20,40): the rectangle
            // becomes (-20,10,30,30), the handle becomes Left, and 40 <= 10 is false, so the line
            // runs from (-20,40) up to (10,10).
            if (rcArray[0].X > ptStart.X)
            {
                m_hpResizeHandle = HitPos.Right;
                m_bLeftHigher = rcArray[0].Y >= ptStart.Y;
            }
            else
            {
                m_hpResizeHandle = HitPos.Left;
                m_bLeftHigher = rcArray[0].Y <= ptStart.Y;
            }

            // Assigned last because the setter places the end points using the flag just computed.
            Coordinates = rc;

            return ResizeResult.NormalResize;
        }

        /// <summary>
        /// Flips a negative width or height to positive and moves the origin back by that amount,
        /// so the same area is covered; e.g. X 10 with width -30 becomes X -20 with width 30.
        /// </summary>
        private void NormalizeRect(ref Rectangle rect)
        {
            if (rect.Width < 0)
            {
                rect.Width = -rect.Width;
                rect.X -= rect.Width;
            }

            if (rect.Height < 0)
            {
                rect.Height = -rect.Height;
                rect.Y -= rect.Height;
            }
        }

        /// <summary>
        /// These four helpers return the bounding-rectangle corners at the line's left, right,
        /// upper and lower ends under the current orientation.
        /// </summary>
        private Point LeftPoint()
        {
            if (m_bLeftHigher)
                return m_rectBoundingRect.Location;
            else
                return new Point(m_rectBoundingRect.Left, m_rectBoundingRect.Bottom);
        }

        private Point RightPoint()
        {
            if (m_bLeftHigher)
                return new Point(m_rectBoundingRect.Right, m_rectBoundingRect.Bottom);
            else
                return new Point(m_rectBoundingRect.Right, m_rectBoundingRect.Top);
        }

        private Point TopPoint()
        {
            if (m_bLeftHigher)
                return m_rectBoundingRect.Location;
            else
                return new Point(m_rectBoundingRect.Right, m_rectBoundingRect.Top);
        }

        private Point BottomPoint()
        {
            if (m_bLeftHigher)
                return new Point(m_rectBoundingRect.Right, m_rectBoundingRect.Bottom);
            else
                return new Point(m_rectBoundingRect.Left, m_rectBoundingRect.Bottom);
        }

        internal override bool ShowProperties(bool addingObject, IPropertiesInfo objectSpecifics, bool laserFunctionalitiesVisible = false)
        {
            // Edits the line in a modal dialog preloaded with the current values. Only on OK are
            // the values written back, the orientation recomputed from the new end points by the
            // constructor's rule, the panel reassigned and the object repainted. Returns whether
            // the user confirmed.
            LinePropertyControl ctrl = new LinePropertyControl(m_csContainer.DataSourceManager);
            using (PropertiesDialog dlg = new PropertiesDialog(ctrl))
            {
                ctrl.ConditionExpression = DisplayCondition;
                ctrl.FieldVisibility = Visibility;
                ctrl.ViewGraphicsUnit = m_csContainer.GridSpaceUnits;
                ctrl.StartPoint = TemplatePolyLine[0];
                ctrl.EndPoint = TemplatePolyLine[1];
                ctrl.Panel = Panel;
                ctrl.LineColor = FrameColor;
                ctrl.FillColor = FillColor;
                ctrl.LineWidth = LineWidth;
                ctrl.LineStyle = LineStyle;

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    DisplayCondition = ctrl.ConditionExpression;
                    Visibility = ctrl.FieldVisibility;

                    TemplatePolyLine[0] = ctrl.StartPoint;
                    TemplatePolyLine[1] = ctrl.EndPoint;
                    if (ctrl.StartPoint.X > ctrl.EndPoint.X)
                        LeftPointHigher = ctrl.StartPoint.Y >= ctrl.EndPoint.Y;
                    else
                        LeftPointHigher = ctrl.StartPoint.Y <= ctrl.EndPoint.Y;
                    AssignToPanel(m_csContainer, ctrl.Panel);

                    FrameColor = ctrl.LineColor;
                    FillColor = ctrl.FillColor;
                    LineWidth = ctrl.LineWidth;
                    LineStyle = ctrl.LineStyle;
                    Invalidate();

                    return true;
                }
            }

            return false;

        }

        /// <summary>
        /// Moves the line by a small shift that brings part of it into the area, returning true
        /// only when it moved. The area is first shrunk by 10 pixels on each side, and nothing
        /// moves if either end already lies inside it.
        /// </summary>
        internal override bool EnsureVisible(Rectangle rectArea)
        {
            // make client rect just a bit smaller
            rectArea.Inflate(-10, -10);
            // shortcut - if at least one end point is visible - we are done
            Point ptStart = new Point(Coordinates.Left, m_bLeftHigher ? Coordinates.Top : Coordinates.Bottom);
            Point ptEnd = new Point(Coordinates.Right, m_bLeftHigher ? Coordinates.Bottom : Coordinates.Top);
            if (rectArea.Contains(ptStart) || rectArea.Contains(ptEnd))
                return false;

            // move object into zone
            Point ptShift = new Point(0, 0);

            // Unlike in HitTest, dSlope here is rise over run, negated for a rising line. Zero
            // width makes it infinite (vertical case) and zero height makes it zero (horizontal
            // case).
            double dSlope = (double)Coordinates.Height / (double)Coordinates.Width;
            if (!m_bLeftHigher)
                dSlope = -dSlope; // slop is negative when right side is higher than left side
                                  // in the rectangle bound

            if (double.IsInfinity(dSlope)) // vertical line
            {
                // A vertical line needs its X brought into the area and its vertical span made to
                // overlap the area; each axis is corrected on its own, and no shift means no move.
                if (Coordinates.Left < rectArea.Left)
                    ptShift.X = rectArea.Left - Coordinates.Left;
                else
                    if (Coordinates.Left > rectArea.Right)
                    ptShift.X = rectArea.Right - Coordinates.Left;

                if (Coordinates.Top > rectArea.Bottom)  // lower
                    ptShift.Y = rectArea.Bottom - Coordinates.Top;
                else
                    if (Coordinates.Bottom < rectArea.Top)  // higher
                    ptShift.Y = rectArea.Top - Coordinates.Bottom;

                if (ptShift.IsEmpty)
                    return false;
            }
            else
                if (dSlope == 0.0)  // horisontal line
            {
                // Same as the vertical case with the axes swapped.
                if (Coordinates.Top < rectArea.Top)  // literally "higher"
                    ptShift.Y = rectArea.Top - Coordinates.Top;
                else
                    if (Coordinates.Top > rectArea.Bottom)  // lower
                    ptShift.Y = rectArea.Bottom - Coordinates.Top;

                if (Coordinates.Left > rectArea.Right)
                    ptShift.X = rectArea.Right - Coordinates.Left;
                else
                    if (Coordinates.Right < rectArea.Left)
                    ptShift.X = rectArea.Left - Coordinates.Right;

                if (ptShift.IsEmpty)
                    return false;
            }
            else // slanting line
            {
                // find intersections with bounding lines
                double dDeltaX, dDeltaY;
                // dX1 and dX2 are the X values where the infinite line meets the area's top and
                // bottom; dDeltaX and dDeltaY, despite their names, are the Y values where it
                // meets the area's left and right edges. Example: start (0,0), slope 1, area top
                // 50 gives dX1 = 50.
                double dX1 = (rectArea.Top - ptStart.Y) / dSlope + ptStart.X;
                double dX2 = (rectArea.Bottom - ptStart.Y) / dSlope + ptStart.X;
                dDeltaX = (rectArea.Left - ptStart.X) * dSlope + ptStart.Y;
                dDeltaY = (rectArea.Right - ptStart.X) * dSlope + ptStart.Y;

                // see if we are out because of the angle only
                if ((dX1 > rectArea.Left && dX1 < rectArea.Right && dX1 >= Coordinates.Left && dX1 <= Coordinates.Right) ||
                    (dX2 > rectArea.Left && dX2 < rectArea.Right && dX2 >= Coordinates.Left && dX2 <= Coordinates.Right) ||
                    (dDeltaX > rectArea.Top && dDeltaX < rectArea.Bottom && dDeltaX >= Coordinates.Top && dDeltaX <= Coordinates.Bottom) ||
                    (dDeltaY > rectArea.Top && dDeltaY < rectArea.Bottom && dDeltaY >= Coordinates.Top && dDeltaY <= Coordinates.Bottom))
                {
                    // A crossing that lies strictly within an area edge and also on the segment
                    // means the line already passes through the area, so it is left in place.
                    return false;
                }

                // Infinity marks an axis where the line meets no area edge within its own extent,
                // so that axis never wins the comparisons below; if both stay infinite, the
                // end-point shift is used.
                double dShortestX = double.PositiveInfinity, dShortestY = double.PositiveInfinity;

                // calculate minimal amount of shift of both coordinates
                if (dX1 >= Coordinates.Left && dX1 <= Coordinates.Right)
                {
                    // A crossing left of the area needs a positive shift up to the left edge;
                    // otherwise the gap to the right edge is taken, which is negative when the
                    // crossing lies past it.
                    if (dX1 < rectArea.Left)
                        dShortestX = rectArea.Left - dX1;
                    else
                        dShortestX = rectArea.Right - dX1;
                }

                if (dX2 >= Coordinates.Left && dX2 <= Coordinates.Right)
                {
                    double d = (dX2 < rectArea.Left) ? (rectArea.Left - dX2) : (rectArea.Right - dX2);
                    if (Math.Abs(d) < Math.Abs(dShortestX))
                        dShortestX = d;
                }

                if (dDeltaX >= Coordinates.Top && dDeltaX <= Coordinates.Bottom)
                {
                    if (dDeltaX < rectArea.Top)
                        dShortestY = rectArea.Top - dDeltaX;
                    else
                        dShortestY = rectArea.Bottom - dDeltaX;
                }

                if (dDeltaY >= Coordinates.Top && dDeltaY <= Coordinates.Bottom)
                {
                    double d = (dDeltaY < rectArea.Top) ? (rectArea.Top - dDeltaY) : (rectArea.Bottom - dDeltaY);
                    if (Math.Abs(d) < Math.Abs(dShortestY))
                        dShortestY = d;
                }

                //Let's see which end point is closer and use its distance as our distance 
                int nDeltaX;
                int nDeltaY;

                // Candidate shift that moves the start point into the area, worked out per axis;
                // the end point gets the same treatment, and the one with the smaller |dx| + |dy|
                // is kept.
                if (ptStart.X > rectArea.Right)
                    nDeltaX = rectArea.Right - ptStart.X;
                else
                    if (ptStart.X < rectArea.Left)
                    nDeltaX = rectArea.Left - ptStart.X;
                else
                    nDeltaX = 0;

                if (ptStart.Y > rectArea.Bottom)
                    nDeltaY = rectArea.Bottom - ptStart.Y;
                else
                    if (ptStart.Y < rectArea.Top)
                    nDeltaY = rectArea.Top - ptStart.Y;
                else
                    nDeltaY = 0;

                ptShift.X = nDeltaX;
                ptShift.Y = nDeltaY;

                if (ptEnd.X > rectArea.Right)
                    nDeltaX = rectArea.Right - ptEnd.X;
                else
                    if (ptEnd.X < rectArea.Left)
                    nDeltaX = rectArea.Left - ptEnd.X;
                else
                    nDeltaX = 0;

                if (ptEnd.Y > rectArea.Bottom)
                    nDeltaY = rectArea.Bottom - ptEnd.Y;
                else
                    if (ptEnd.Y < rectArea.Top)
                    nDeltaY = rectArea.Top - ptEnd.Y;
                else
                    nDeltaY = 0;

                if (Math.Abs(nDeltaX) + Math.Abs(nDeltaY) < Math.Abs(ptShift.X) + Math.Abs(ptShift.Y))
                {
                    ptShift.X = nDeltaX;
                    ptShift.Y = nDeltaY;
                }

                // If a straight shift along one axis to an edge crossing is smaller than the
                // end-point shift, the smaller of dShortestX and dShortestY is used on its axis
                // alone, adding 0.5 before truncating to an integer.
                if (((Math.Abs(ptShift.X) + Math.Abs(ptShift.Y)) > Math.Abs(dShortestY)) ||
                    ((Math.Abs(ptShift.X) + Math.Abs(ptShift.Y)) > Math.Abs(dShortestX)))
                {
                    if (Math.Abs(dShortestY) < Math.Abs(dShortestX))
                    {
                        ptShift.Y = (int)(dShortestY + 0.5);
                        ptShift.X = 0;
                    }
                    else
                    {
                        ptShift.X = (int)(dShortestX + 0.5);
                        ptShift.Y = 0;
                    }

                }
            }
            // shift one or both points
            Rectangle rc = Coordinates;
            // Both ends move together by offsetting the bounding rectangle; the orientation is
            // unchanged.
            rc.Offset(ptShift);
            Coordinates = rc;
            return true;
        }

        internal override bool SetCursor(Point pt)
        {
            // Sets the container cursor from HitTest: NoMove2D over the body, SizeAll over either
            // end. It returns false, leaving the cursor as it is, when nothing is hit.
            switch (HitTest(pt))
            {
                case HitPos.Inside:
                    m_csContainer.Cursor = System.Windows.Forms.Cursors.NoMove2D;
                    break;
                case HitPos.Left:
                case HitPos.Right:
                    m_csContainer.Cursor = System.Windows.Forms.Cursors.SizeAll;
                    break;
                case HitPos.None:
                    return false;
                default:
                    return false;
            }
            return true;
        }

        protected override void DrawContent(CardSideRenderInfo renderInfo)
        {
            // The template draws along the diagonal given by the flag, because the rectangle alone
            // does not tell which way the line slopes.
            TemplateLine.DrawContent(renderInfo, m_bLeftHigher);
        }

        internal override object Clone()
        {
            AsDesignObjectLine res = (AsDesignObjectLine)base.Clone();
            // The orientation is copied explicitly so the clone keeps the same diagonal.
            res.LeftPointHigher = LeftPointHigher;

            return res;
        }

        #endregion
    }
}
