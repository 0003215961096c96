/*
 * Rectangle shape that adds a draggable rounded-corner handle to the base shape behaviour. The
 * handle is a 10x10 square set in from the top-right of the bounding rectangle by the current
 * corner size. Drawing, invalidation and hit testing all place it the same way. A hit on it sets
 * m_hpResizeHandle to HitPos.Other, and ProcessResize then sets the corner size from the mouse
 * instead of resizing. Any other resize clamps the corners to half the new size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
	/// <summary>
	/// Summary description for AsDesignObjectRectangle.
	/// </summary>
	public class AsDesignObjectRectangle : AsDesignObjectShape
	{
		/// <summary>
		/// Corner size given to rectangles created without a template object.
		/// </summary>
		static Size DEFAULT_RECT_CORNER_SIZE = new Size(5,5);

		#region Properties

		protected TemplateObjectShape TemplateShape
		{
			get { return m_TemplateObject as TemplateObjectShape; }
			set { m_TemplateObject = value; }
		}
		public Size CornerSize
		{
			get { return TemplateShape.CornerSize; }
			set { TemplateShape.CornerSize = value; }
		}
		#endregion //Properties

		#region Constructor

		public AsDesignObjectRectangle(AsCardSideControl cs, ITemplateObject visualObject)
			:base(cs, visualObject)
		{
			// Only a new object gets the default; a loaded template keeps its own corner size.
			if (visualObject == null)
				TemplateShape.CornerSize = DEFAULT_RECT_CORNER_SIZE;
		}

		#endregion //Constructor

		#region CreateTemplateObject

		protected override ITemplateObject CreateTemplateObject()
		{
			return(new TemplateObjectRectangle());
		}

		#endregion //CreateTemplateObject

		#region DrawHandles

		protected override void DrawHandles(Graphics gr)
		{
			base.DrawHandles (gr);
			if (m_bSelected & !NonPrintable)
			{
				Point[] ptaHandles = new Point[]{
					new Point(this.CornerSize)
				};
				Rectangle rectHandle = new Rectangle(0, 0, 10, 10);
				// The handle's left edge sits 10 plus the corner width in from the right edge, and
				// its top sits the corner height below the top.
				rectHandle.Location = new Point(m_rectBoundingRect.Right - 10 - ptaHandles[0].X, m_rectBoundingRect.Top + ptaHandles[0].Y);
				gr.FillRectangle(m_bFocused ? Brushes.White : Brushes.Silver, rectHandle);
				rectHandle.Width--; rectHandle.Height--;
				gr.DrawRectangle(m_bFocused ? Pens.Black : Pens.DarkGray, rectHandle);
			}
		}

		#endregion //DrawHandles

		#region HitTest

		internal override AsDesignObjectDrawn.HitPos HitTest(Point point)
		{
			if (NonPrintable)
				return HitPos.None;

			Point[] ptaHandles = new Point[]{
				new Point(this.CornerSize)
			};

			// Tested before the base handles so that it takes priority. It also records
			// HitPos.Other as the resize handle, and the HitTest call in SetCursor does the same.
			Rectangle rectHandle = new Rectangle(m_rectBoundingRect.Right - 10 - ptaHandles[0].X, m_rectBoundingRect.Top + ptaHandles[0].Y, 10, 10);
			if (rectHandle.Contains(point))
			{
				m_hpResizeHandle = HitPos.Other;
				return HitPos.Other;
			}

			return base.HitTest (point);
		}

		#endregion //HitTest

		#region SetCursor

		internal override bool SetCursor(Point pt)
		{
			if (this.HitTest(pt) == HitPos.Other)
			{
				m_csContainer.Cursor = Cursors.SizeNESW;
				return true;
			}
			return base.SetCursor(pt);
		}

		#endregion //SetCursor

		#region ProcessResize

		internal override ResizeResult ProcessResize(System.Drawing.Point ptCurMouse, System.Windows.Forms.Keys ModifierKeys, bool bBeginDrag)
		{
			if (!m_bResizing)
				return ResizeResult.None;

			if (m_hpResizeHandle == HitPos.Other)
			{
				Point[] ptaPoints = new Point[]{ptCurMouse};

				// Corner width is the distance from the mouse to the right edge, and height the
				// distance below the top, each at least 1 and at most half the side. With
				// Coordinates (0,0,100,60), mouse (80,10) gives 20x10 and mouse (-5,70) gives
				// 50x30.
				Size szRoundedCornerSize = new Size(
					Math.Min(Math.Max(Coordinates.Right - ptaPoints[0].X, 1), Coordinates.Width / 2), 
					Math.Min(Math.Max(ptaPoints[0].Y - Coordinates.Top, 1), Coordinates.Height / 2));
				this.CornerSize = szRoundedCornerSize;
				return ResizeResult.NormalResize;
			}

			ResizeResult resizeReturn = base.ProcessResize (ptCurMouse, ModifierKeys, bBeginDrag);

			// Corners of 30x30 on a rectangle resized to 40 by 100 become 20x30.
			if (resizeReturn == ResizeResult.NormalResize)
			{
				//Make sure the roudned corners are no bigger than the object, if the object has been resized
				Size szRoundedCornerSize = new Size(
					Math.Min(this.CornerSize.Width, Coordinates.Width / 2), 
					Math.Min(this.CornerSize.Height, Coordinates.Height / 2));
				this.CornerSize = szRoundedCornerSize;
			}

			return resizeReturn;
		}

		#endregion //ProcessResize

		#region Invalidate

		internal override void Invalidate(Rectangle rect1)
		{
			base.Invalidate (rect1);
			// The corner handle is repainted only while the rectangle is selected.
			if (m_bSelected)
			{
				Point[] ptaHandles = new Point[]{
					new Point(this.CornerSize)
				};
				Rectangle rectHandle = new Rectangle(0, 0, 10, 10);
				rectHandle.Location = new Point(m_rectBoundingRect.Right - 10 - ptaHandles[0].X, m_rectBoundingRect.Top + ptaHandles[0].Y);
				m_csContainer.Invalidate(rectHandle);
			}
		}
		#endregion //Invalidate

		#region ShowProperties

		internal override bool ShowProperties(bool addingObject, IPropertiesInfo objectSpecifics, bool laserFunctionalitiesVisible=false)
		{		
			// Rectangles show the size, transparent-stroke and rounded-corner controls.
			return ShowProperties(addingObject, true, true, true, Resources.PropertyCaptionRectangle);
		}

		#endregion
	}
}
