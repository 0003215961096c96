/*
 * Edits a polyline on a card side. Vertices are added one at a time by dragging, and single
 * vertices are moved by dragging their handles. AddImmediate seeds two points at the position and
 * makes the second one active. ProcessResize moves the active point to the mouse. While adding,
 * each EndResize appends a copy of that point once it has moved far enough, so a new trailing
 * point follows the mouse. FinishedAdding then drops that trailing point. m_nActivePoint, set by
 * adding or by the public HitTest, is the index that every resize writes to.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
	/// <summary>
	/// Summary description for AsDesignObjectPolyLine.
	/// </summary>
	public class AsDesignObjectPolyLine : AsDesignObjectShape
	{
		#region Private Members

		/// <summary>
		/// Typed view of the base template object; it is null if the constructor was given an
		/// object that is not a polyline.
		/// </summary>
		private TemplateObjectPolyline m_TemplatePolyline = null;
		/// <summary>
		/// Index of the vertex that ProcessResize moves; -1 when no vertex handle was hit.
		/// </summary>
		private int m_nActivePoint = -1;
		/// <summary>
		/// True from AddImmediate until FinishedAdding; while set, EndResize appends vertices
		/// instead of ending the resize.
		/// </summary>
		private bool m_bAdding;

		#endregion //Private Members
		
		#region Private Properties

		protected TemplateObjectPolyline TemplatePolyLine
		{
			get { return m_TemplatePolyline; }
			set { m_TemplatePolyline = value; }
		}

		#endregion //Private Properties

		#region Public Properties

		public Size CornerSize
		{
			get { return m_TemplatePolyline.CornerSize; }
			set { m_TemplatePolyline.CornerSize = value; }
		}

		/// <summary>
		/// Only the new Left and Top are used: every point is shifted by their difference from the
		/// current values, and any new size is ignored. Moving Left from 10 to 25 adds 15 to each
		/// point's X.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public override Rectangle Coordinates
		{
			get
			{
				return base.Coordinates;
			}
			set
			{
				int nXDelta = value.Left - base.Coordinates.Left;
				int nYDelta = value.Top - base.Coordinates.Top;
				m_TemplatePolyline.Move(nXDelta, nYDelta);
			}
		}

		#endregion //Public Properties

		#region Constructor

		public AsDesignObjectPolyLine(AsCardSideControl cs, ITemplateObject visualObject)
			: base(cs, visualObject)
		{
			m_TemplatePolyline = m_TemplateObject as TemplateObjectPolyline;
			// Shifts the stored points so that their minimum corner sits at the top-left of
			// Coordinates.
			AdjustPoints();
		}

		#endregion //Constructor

		#region CreateTemplateObject

		protected override ITemplateObject CreateTemplateObject()
		{
			return(new TemplateObjectPolyline());
		}

		#endregion //CreateTemplateObject

		#region CreateImmediate

		public static bool CreateImmediate()
		{
			return true;
		}

		#endregion //CreateImmediate

		#region AddImmediate

		internal override bool AddImmediate()
		{
			m_bAdding = true;
			// Both points start at the position. The second one, made active below, is the one the
			// mouse drags out, and HitPos.Other marks this as a vertex drag.
			m_TemplatePolyline.Points.Add(m_TemplatePolyline.Position);
			m_TemplatePolyline.Points.Add(m_TemplatePolyline.Position);
			m_nActivePoint = 1;
			m_bResizing = true;
			m_bDrawingResize = true;
			m_hpResizeHandle = HitPos.Other;
			return true;
		}

		#endregion //AddImmediate

		#region ProcessResize

		internal override ResizeResult ProcessResize(System.Drawing.Point ptCurMouse, System.Windows.Forms.Keys ModifierKeys, bool bBeginDrag)
		{
			if (!m_bResizing)
				return ResizeResult.None;

			// The first call of a drag only reports what kind of resize it is; points move on
			// later calls, once drawing has begun.
			if (!m_bDrawingResize)
			{
				if (bBeginDrag)
					m_bDrawingResize = true;
				if (!m_bAdding)
					return ResizeResult.ResizeStarted;
				return ResizeResult.AddObjectResize;
			}

			Point[] ptaPoints = new Point[]{ptCurMouse};
			Point ptResized = ptCurMouse;
			// Points snap to the grid unless Control is held.
			if ((ModifierKeys & Keys.Control) == 0)
			{
				m_csContainer.SnapPointsToGrid(ptaPoints);
				ptResized = ptaPoints[0];
			}
			
			// With Shift or Alt held, the segment from the previous vertex is held horizontal,
			// vertical or diagonal, measured from the raw mouse position. Index 0 has no
			// predecessor. From (0,0), mouse (100,30) gives Y 0 because 30 < 50, while mouse
			// (100,70) gives Y 100. Only one coordinate of the snapped point is replaced.
			if (((ModifierKeys & (Keys.Shift|Keys.Alt)) != 0)
				&& m_nActivePoint > 0)
			{
				Point ptPrevious = m_TemplatePolyline[m_nActivePoint-1];
				int nYDiff = Math.Abs(ptPrevious.Y-ptCurMouse.Y);
				int nXDiff = Math.Abs(ptPrevious.X-ptCurMouse.X);
				if (nYDiff < nXDiff/2)
					ptResized.Y = ptPrevious.Y;
				else if (nYDiff < nXDiff)
					ptResized.Y = ptCurMouse.Y > ptPrevious.Y ? ptPrevious.Y+nXDiff : ptPrevious.Y-nXDiff;
				else if (nXDiff < nYDiff/2)
					ptResized.X = ptPrevious.X;
				else
					ptResized.X = ptCurMouse.X > ptPrevious.X ? ptPrevious.X+nYDiff : ptPrevious.X-nYDiff;
			}

			m_TemplatePolyline[m_nActivePoint] = ptResized;
			return ResizeResult.NormalResize;
		}

		#endregion //ProcessResize

		#region Invalidate

		internal override void Invalidate(Rectangle rect1)
		{
			// The area grows by half the line width, and by at least 6, so that thick lines and
			// the 10-pixel handles, which reach 5 past each vertex, are repainted. FrameWidth 20
			// gives 10; FrameWidth 4 gives 6.
			int delta = (int)Math.Max(6, (this.FrameWidth + 1) / 2);
			rect1.Inflate(delta, delta);
			m_csContainer.Invalidate(rect1);
		}

		#endregion //Invalidate

		#region EndResize

		protected override bool EndResize()
		{
			// While adding, a vertex that has moved more than nDragDelta on either axis from its
			// predecessor is kept, and a copy of it is appended and made active to follow the
			// mouse. A shorter drag adds nothing. The result is false while adding and true
			// otherwise.
			if (!m_bAdding)
				base.EndResize();
			else if (Math.Abs(m_TemplatePolyline[m_nActivePoint].X-m_TemplatePolyline[m_nActivePoint-1].X) > AsCardSideControl.nDragDelta
				|| Math.Abs(m_TemplatePolyline[m_nActivePoint].Y-m_TemplatePolyline[m_nActivePoint-1].Y) > AsCardSideControl.nDragDelta)
					m_TemplatePolyline.Points.Add(m_TemplatePolyline[m_nActivePoint++]);

			return !m_bAdding;
		}

		#endregion //EndResize

		#region DrawFrame

		internal override void DrawFrame(Graphics gr)
		{
			if (!m_bSelected || NonPrintable)
				return;
				
			// Handles are drawn only in the form design and field placement modes.
			if (m_csContainer.DisplayMode == CardMode.MODE_FORM_DESIGN ||
				m_csContainer.DisplayMode == CardMode.MODE_FIELD_PLACEMENT)
					DrawHandles(gr);
		}

		#endregion //DrawFrame
		
		#region DrawHandles

		protected override void DrawHandles(Graphics gr)
		{
			if (m_TemplatePolyline.Points.Count == 0)
				return;

			Point[] ptaPoints = m_TemplatePolyline.Points.ToArray();

			for (int nPoint = 0; nPoint <= ptaPoints.GetUpperBound(0); nPoint++)
			{
				ptaPoints[nPoint].Offset(-Coordinates.Left, -Coordinates.Top); // Adjust from design to client space
			}
			foreach (Point ptDrawn in ptaPoints)
			{
				Rectangle rectHandle = new Rectangle(ptDrawn, new Size(10,10));
				rectHandle.Offset(new Point(-5, -5));
				// Each 10x10 handle is centred on its vertex and then placed relative to the
				// bounding rectangle.
				rectHandle.Offset(m_rectBoundingRect.Left, m_rectBoundingRect.Top);
				gr.FillRectangle(m_bFocused ? Brushes.White : Brushes.Silver, rectHandle);
				// The size shrinks by one because DrawRectangle covers one pixel more than its
				// width and height; this keeps the outline on the filled square.
				rectHandle.Height--; rectHandle.Width--;
				gr.DrawRectangle(m_bFocused ? Pens.Black : Pens.DarkGray, rectHandle);
			}
		}

		#endregion //DrawHandles

		#region HitTest

		internal override AsDesignObjectDrawn.HitPos HitTest(Point point)
		{
			// Stores the index of the hit vertex, or -1, in m_nActivePoint, so a hit test decides
			// which vertex the next resize moves.
			return (HitTest(point, out m_nActivePoint));
		}

		private AsDesignObjectDrawn.HitPos HitTest(Point point, out int nPointIndex)
		{
			nPointIndex = -1;

			if (NonPrintable)
				return HitPos.None;

			if (m_TemplatePolyline.Points.Count > 0)
			{
				Point[] ptaPoints = m_TemplatePolyline.Points.ToArray();

				// Vertex handles are tested first, in point order, so a handle wins over the line
				// and the first matching vertex is chosen. Unlike DrawHandles, no offset is
				// applied here, so point must be in the same space as the stored points.
				for (int nPoint = 0; nPoint <= ptaPoints.GetUpperBound(0); nPoint++)
				{
					Rectangle rectPoint = new Rectangle(ptaPoints[nPoint], new Size(10,10));
					rectPoint.Offset(new Point(-5, -5));
					if (rectPoint.Contains(point))
					{
						nPointIndex = nPoint;
						return HitPos.Other;
					}
				}
				
				GraphicsPath pth = new GraphicsPath();
				pth.AddLines(ptaPoints);
				// The line itself counts as hit within a pen at least 10 wide, or anywhere inside
				// the area the path encloses.
				using (Pen penHit = new Pen(Color.Black, Math.Max(10f, (float)this.FrameWidth)))
					if (pth.IsVisible(point) || pth.IsOutlineVisible(point, penHit))
						return HitPos.Inside;
			}

			return HitPos.None;
		}

		#endregion //HitTest

		#region SetCursor

		internal override bool SetCursor(Point pt)
		{
			int nPointIndex;
			// Uses the private overload so that hovering does not change m_nActivePoint.
			switch (HitTest(pt, out nPointIndex))
			{
				case HitPos.Other:
					m_csContainer.Cursor = Cursors.SizeAll;
					break;

				case HitPos.Inside:
					m_csContainer.Cursor = Cursors.NoMove2D;
					break;

				default:
					return false;
			}
			return true;
		}

		#endregion //SetCursor

		#region FinishedAdding

		internal void FinishedAdding()
		{
			// Drops the trailing point that followed the mouse. With m_bAdding cleared, EndResize
			// then takes the base path.
			m_TemplatePolyline.Points.RemoveAt(m_TemplatePolyline.Points.Count-1);
			m_bAdding = false;
			EndResize();
		}

		#endregion //FinishedAdding

		#region DrawsInRect

		protected override bool DrawsInRect(RectangleF rect)
		{
			// Widened by half the line width so the outer edge of the stroke counts.
			rect.Inflate(this.FrameWidth / 2, this.FrameWidth / 2);
			return base.DrawsInRect(rect);
		}

		#endregion //DrawsInRect

		#region EnsureVisible

		internal override bool EnsureVisible(Rectangle rectArea)
		{
			// The area shrinks by 10 on each side. If any point lies inside it, nothing moves and
			// false is returned. Otherwise the whole line is moved so that its nearest point lands
			// on the edge of the shrunk area.
			rectArea.Inflate(-10, -10);
			Point ptClosest = new Point();
			int nMinDistance = Int32.MaxValue;
			foreach (Point pt in m_TemplatePolyline.Points)
			{
				if (rectArea.Contains(pt))
					return false;
				int nDistance = DistanceBetween(rectArea, pt);
				if (nDistance < nMinDistance)
				{
					nMinDistance = nDistance;
					ptClosest = pt;
				}
			}

			MakeVisible(rectArea, ptClosest);
			return true;
		}

		private void MakeVisible(Rectangle rectArea, Point ptClosest)
		{
			int nYDelta = 0;
			// Each delta stays zero on an axis where the point already lies within the area; an
			// area top of 10 and a point Y of 4 give 6.
			if (ptClosest.Y < rectArea.Top)
				nYDelta = rectArea.Top-ptClosest.Y;
			else if (ptClosest.Y > rectArea.Bottom)
				nYDelta = rectArea.Bottom-ptClosest.Y;
			
			int nXDelta = 0;
			if (ptClosest.X < rectArea.Left)
				nXDelta = rectArea.Left-ptClosest.X;
			else if (ptClosest.X > rectArea.Right)
				nXDelta = rectArea.Right-ptClosest.X;
			
			// Goes through the Coordinates setter, which shifts every point by the offset.
			Rectangle rectNew = this.Coordinates;
			rectNew.Offset(nXDelta, nYDelta);
			this.Coordinates = rectNew;
		}

		private int DistanceBetween(Rectangle rectArea, Point pt)
		{
			// Per-axis gap outside the rectangle, zero inside its span; a point 3 left of and 4
			// above the area is 5 away.
			int nYDelta = 0;
			if (pt.Y < rectArea.Top)
				nYDelta = rectArea.Top-pt.Y;
			else if (pt.Y > rectArea.Bottom)
				nYDelta = pt.Y-rectArea.Bottom;
			
			int nXDelta = 0;
			if (pt.X < rectArea.Left)
				nXDelta = rectArea.Left-pt.X;
			else if (pt.X > rectArea.Right)
				nXDelta = pt.X-rectArea.Right;
			
			// Squares are computed in double so large gaps cannot overflow int.
			return ((int)Math.Round(Math.Sqrt((double)nXDelta*nXDelta + (double)nYDelta*nYDelta)));
		}
		
		#endregion //EnsureVisible

		#region AdjustPoints

		private void AdjustPoints()
		{
			if (TemplatePolyLine.Points.Count > 0)
			{
				// Finds the smallest X and the smallest Y over all points, which may come from
				// different points. Every point is then shifted by the top-left of Coordinates
				// minus that corner. Points (50,60) and (80,70) with Coordinates at (10,20) become
				// (10,20) and (40,30).
				Point ptMinima = TemplatePolyLine.Points[0];
				Point pt;
				for (int nPoint = 0; nPoint < TemplatePolyLine.Points.Count; nPoint++)
				{
					pt = TemplatePolyLine.Points[nPoint];
					ptMinima.X = (pt.X < ptMinima.X) ? pt.X : ptMinima.X;
					ptMinima.Y = (pt.Y < ptMinima.Y) ? pt.Y : ptMinima.Y;
				}
				int nXDelta = this.Coordinates.Left - ptMinima.X;
				int nYDelta = this.Coordinates.Top - ptMinima.Y;
				for (int nPoint = 0; nPoint < TemplatePolyLine.Points.Count; nPoint++)
				{
					pt = TemplatePolyLine.Points[nPoint];
					pt.Offset(nXDelta, nYDelta);
					TemplatePolyLine.Points[nPoint] = pt;
				}
			}

		}

		#endregion //AdjustPoints

		#region ShowProperties

		internal override bool ShowProperties(bool addingObject, IPropertiesInfo objectSpecifics, bool laserFunctionalitiesVisible = false)
		{
			// Polylines get no size, transparent-stroke or rounded-corner controls.
			return ShowProperties(addingObject, false, false, false, Resources.PropertyCaptionPolyline);
		}

		#endregion
	}
}
