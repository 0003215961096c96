using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ELBETO.ImageCaptureDialogs
{
	/// <summary>
	/// The crop frame of ImageCropControl: a rectangle with eight resize handles that reports which
	/// handle (or the inside) a point hits, the cursor for it, and paints itself.
	/// </summary>
	public class ResizeRectangle
	{
		private const int HANDLE_SIZE = 6;

		private Rectangle m_bounds;

		/// <summary>
		/// Values 0 to 7 index the handles as Handles() returns them, as in the card designer's
		/// HitPos; Other, Inside and None follow.
		/// </summary>
		public enum HitPos
		{
			BottomRight = 0,
			Bottom,
			BottomLeft,
			Left,
			TopLeft,
			Top,
			TopRight,
			Right,

			Other,
			Inside,
			None
		}

		public event EventHandler Resize;
		public event EventHandler LocationChanged;

		public ResizeRectangle()
		{
			Visible = true;
			PenColor = Color.Black;
			PenWidth = 1;
		}

		public ResizeRectangle(Point location, Size size) : this()
		{
			m_bounds = new Rectangle(location, size);
		}

		public bool Visible { get; set; }
		public Color PenColor { get; set; }
		public int PenWidth { get; set; }

		public Rectangle Bounds
		{
			get { return m_bounds; }
		}

		public Point Location
		{
			get { return m_bounds.Location; }
			set
			{
				if (m_bounds.Location != value)
				{
					m_bounds.Location = value;
					LocationChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		public Size Size
		{
			get { return m_bounds.Size; }
			set
			{
				if (m_bounds.Size != value)
				{
					m_bounds.Size = value;
					Resize?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		public int Width
		{
			get { return m_bounds.Width; }
			set { Size = new Size(value, m_bounds.Height); }
		}

		public int Height
		{
			get { return m_bounds.Height; }
			set { Size = new Size(m_bounds.Width, value); }
		}

		public int Left { get { return m_bounds.Left; } }
		public int Top { get { return m_bounds.Top; } }
		public int Right { get { return m_bounds.Right; } }
		public int Bottom { get { return m_bounds.Bottom; } }

		/// <summary>
		/// The area painting touches: the frame, its pen and its handles.
		/// </summary>
		public Rectangle DrawableArea
		{
			get
			{
				Rectangle area = m_bounds;
				int grow = HANDLE_SIZE / 2 + PenWidth + 1;
				area.Inflate(grow, grow);
				return area;
			}
		}

		private Rectangle[] Handles()
		{
			int h = HANDLE_SIZE, half = HANDLE_SIZE / 2;
			int midX = m_bounds.Left + m_bounds.Width / 2 - half, midY = m_bounds.Top + m_bounds.Height / 2 - half;
			return new[]
			{
				new Rectangle(m_bounds.Right - half, m_bounds.Bottom - half, h, h),
				new Rectangle(midX, m_bounds.Bottom - half, h, h),
				new Rectangle(m_bounds.Left - half, m_bounds.Bottom - half, h, h),
				new Rectangle(m_bounds.Left - half, midY, h, h),
				new Rectangle(m_bounds.Left - half, m_bounds.Top - half, h, h),
				new Rectangle(midX, m_bounds.Top - half, h, h),
				new Rectangle(m_bounds.Right - half, m_bounds.Top - half, h, h),
				new Rectangle(m_bounds.Right - half, midY, h, h)
			};
		}

		/// <summary>
		/// Handles are tested before the inside, so a handle wins where both hold the point.
		/// </summary>
		public HitPos HitTest(Point point)
		{
			if (!Visible)
				return HitPos.None;
			Rectangle[] handles = Handles();
			for (int i = 0; i < handles.Length; i++)
			{
				if (handles[i].Contains(point))
					return (HitPos)i;
			}
			return m_bounds.Contains(point) ? HitPos.Inside : HitPos.None;
		}

		public Cursor GetCursor(HitPos pos)
		{
			switch (pos)
			{
				case HitPos.Inside:
					return Cursors.SizeAll;
				case HitPos.Left:
				case HitPos.Right:
					return Cursors.SizeWE;
				case HitPos.Top:
				case HitPos.Bottom:
					return Cursors.SizeNS;
				case HitPos.TopLeft:
				case HitPos.BottomRight:
					return Cursors.SizeNWSE;
				case HitPos.TopRight:
				case HitPos.BottomLeft:
					return Cursors.SizeNESW;
			}
			return Cursors.Default;
		}

		public void PaintMe(Graphics g)
		{
			if (!Visible)
				return;
			using (Pen pen = new Pen(PenColor, PenWidth))
			{
				pen.DashStyle = DashStyle.Dash;
				g.DrawRectangle(pen, m_bounds);
			}
			using (Brush brush = new SolidBrush(PenColor))
			{
				g.FillRectangles(brush, Handles());
			}
		}
	}
}
