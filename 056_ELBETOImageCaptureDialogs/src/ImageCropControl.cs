/*
 * Shows a picture scaled into a square control and lets the user drag or resize a rectangle over
 * it with the left mouse button, then cuts that rectangle out of the full-resolution image.
 * Setting SourceImage, ImageDisplaySize or CroppedImageSize recomputes the default rectangle and
 * redraws the scaled background. Mouse down records what part of the rectangle was hit, mouse move
 * either moves or resizes it, and mouse up raises CropAreaChanged if anything moved. The ratio
 * CroppedImageSize width/height can lock the rectangle's shape, and CroppedImage maps the
 * on-screen rectangle back to source pixels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using DevExpress.XtraEditors;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Common;
using Leadtools;
using Leadtools.ImageProcessing;
using Leadtools.ImageProcessing.Color;
using Leadtools.ImageProcessing.Effects;

namespace ELBETO.ImageCaptureDialogs
{
	/// <summary>
	/// Summary description for ImageCropControl.
	/// </summary>
	public class ImageCropControl : DevExpress.XtraEditors.XtraUserControl
	{
		private bool m_useAspectRatio = true;
		/// <summary>
		/// Gets/Sets the flag for aspect ratio conversion during resizing
		/// </summary>
		public bool UseAspectRatio
		{
			get { return m_useAspectRatio; }
			set
			{
				// Only switching the lock on reshapes the rectangle; switching it off leaves the
				// current shape. Both invalidations are needed so the old outline is erased and
				// the new one drawn.
				if (m_useAspectRatio != value)
				{
					m_useAspectRatio = value;
					if (value)
					{
						this.Invalidate(cropArea.DrawableArea);
						SetCropAreaToAspectRatio();
						this.Invalidate(cropArea.DrawableArea);
						this.Update();
					}
				}
			}
		}

		/// <summary>
		/// Keeps the width and derives the height if that still fits above the bottom edge,
		/// otherwise keeps the height and derives the width. If neither fits, it falls back to half
		/// the control's side. For example, a ratio of 0.75 with a width of 200 gives a height of
		/// 266.
		/// </summary>
		private void SetCropAreaToAspectRatio()
		{
			Point loc = cropArea.Location;
			int newHeight = ResizeHeight(cropArea.Width);
			if (loc.Y + newHeight < this.Height)// check on new height
			{
				cropArea.Height = newHeight;
			}
			else// then new width
			{
				int newWidth = ResizeWidth(cropArea.Height);
				if (loc.X + newWidth < this.Width)
				{
					cropArea.Width = newWidth;
				}
				else
				{
					//if aspectratio > 1
					if(DesiredAspectRatio > 1)
					{
						cropArea.Height = this.Height / 2;
						cropArea.Width = ResizeWidth(cropArea.Height);
					}
					else
					{
						cropArea.Width = this.Width / 2;
						cropArea.Height = ResizeHeight(cropArea.Width);
					}
				}
			}
		}

		[Category("Crop Area Properties"), Description("The Aspect Ratio for the resulting image")]
		public double DesiredAspectRatio
		{
			// Width over height of the requested output, e.g. 300x400 gives 0.75. A zero height
			// yields 1, so the resize helpers never divide by zero.
			get
			{
				Size croppedSize = this.m_croppedImageSize;
				if (croppedSize.Height != 0)
				{
					return (double)croppedSize.Width / croppedSize.Height;
				}
				else
					return 1;
			}
		}

		[Category("Crop Area Properties")]
		public Color PenColor
		{
			get { return cropArea.PenColor; }
			set { cropArea.PenColor = value; }
		}

		[Category("Crop Area Properties")]
		public Point CropAreaLocation
		{
			get { return cropArea.Location; }
			set { cropArea.Location = value; }
		}

		[Category("Crop Area Properties")]
		public Size CropAreaSize
		{
			get { return cropArea.Size; }
			set { cropArea.Size = value; }
		}

		[Browsable(true), Category("Crop Area Properties")]
		private Size m_croppedImageSize;
		public Size CroppedImageSize
		{
			get { return m_croppedImageSize; }
			set
			{
				m_croppedImageSize = value;
				// An empty size stores the value but skips repositioning; the constructor relies
				// on this when it sets an empty size before any image exists.
				if (!value.IsEmpty)
				{
					this.Invalidate(cropArea.DrawableArea);
					SetDefaultCropAreaPosition();
					this.Update();
				}
			}
		}

		public bool ShowCropRegion
		{
			get { return cropArea.Visible; }
			set
			{
				cropArea.Visible = value;
				this.Invalidate(cropArea.DrawableArea);
				RaiseCropAreaChanged();
			}
		}

		public event EventHandler CropAreaChanged;
		public System.Drawing.Image CroppedImage
		{
			// Each read builds a new bitmap when the region is shown, so the caller owns the
			// result.
			get { return GetCroppedImage(); }
		}

		private Size m_imageDisplaySize;
		public Size ImageDisplaySize
		{
			get { return m_imageDisplaySize; }
			set
			{
				m_imageDisplaySize = value;
				
				// The control becomes a square with the larger display side, e.g. 400x300 becomes
				// 400x400, leaving an empty strip beside or below the picture.
				int numBiggerNum = (m_imageDisplaySize.Width > m_imageDisplaySize.Height)? m_imageDisplaySize.Width : m_imageDisplaySize.Height;

				base.Size = new Size(numBiggerNum, numBiggerNum);
				SetDefaultCropAreaPosition();
				DrawBackGround();
			}
		}

		private Image m_theImage;
		public Image SourceImage
		{
			get { return m_theImage; }
			set
			{
				m_theImage = value;
				if (value != null)
				{
					// Sizes are taken from the image only when not already set, so values assigned
					// earlier by the host win.
					if (ImageDisplaySize.IsEmpty)
						ImageDisplaySize = value.Size;
					if (CroppedImageSize.IsEmpty)
						CroppedImageSize = value.Size;
					SetDefaultCropAreaPosition();
				}
				DrawBackGround();
			}
		}

		/// <summary>
		/// Drag state shared by the three mouse handlers. m_mouseStartPoint is moved to the current
		/// point after every handled move, so later deltas are per event rather than from the
		/// original press.
		/// </summary>
		private Point m_mouseStartPoint;
		private bool m_mouseDown;
		private bool m_cropRegionMouseDown;
		private bool m_cropRegionResize;
		private bool m_cropAreaMoved;
		private Point m_cropRegionMouseLocation;
		private System.ComponentModel.IContainer components = null;

		private void DrawBackGround()
		{
			if (m_theImage == null)
				return;
			// Scales the whole source to the display size. With BackgroundImageLayout.None it is
			// drawn unstretched at the top-left.
			Bitmap bmp = new Bitmap(m_theImage, m_imageDisplaySize);
			this.BackgroundImage = bmp;
			RaiseCropAreaChanged();
		}

		/// <summary>
		/// Sets the crop area to the center of the cropPanel
		/// </summary>
		private void SetDefaultCropAreaPosition()
		{
			Size imgSize = m_imageDisplaySize;
			// Before a display size exists the control's own size stands in, and a zero side
			// leaves the rectangle untouched.
			if (imgSize.IsEmpty)
				imgSize = this.Size;
			if (imgSize.Width == 0 || imgSize.Height == 0)
				return;
			Size newSize;
			// Fits a rectangle of the desired ratio at half the limiting side and centres it.
			// Display 400x300 with ratio 0.75: aspect 1.33 is larger, so the height is 150, the
			// width is (int)(150*0.75)=112, and the location is (200-56, 150-75) = (144, 75).
			float aspect = (float)imgSize.Width / (float)imgSize.Height;
			if (aspect > this.DesiredAspectRatio)
			{
				int iSize = imgSize.Height / 2;
				newSize = new Size((int)(iSize * DesiredAspectRatio), iSize);
			}
			else
			{
				int iSize = imgSize.Width / 2;
				newSize = new Size(iSize, (int)(iSize / DesiredAspectRatio));
			}
			int yMargin = imgSize.Height / 2 - newSize.Height / 2;
			int xMargin = imgSize.Width / 2 - newSize.Width / 2;
			Point newPoint = new System.Drawing.Point(xMargin, yMargin);
			Rectangle tempRect;
			if (GetDefaultValueOfCrop(out tempRect))
			{
				// The configured rectangle replaces the centred one only if it is smaller than the
				// display in both directions and its origin lies inside it.
				if (ImageDisplaySize.Height > tempRect.Height)
					if (ImageDisplaySize.Width > tempRect.Width)
						if(tempRect.X <= ImageDisplaySize.Width)
							if(tempRect.Y <= ImageDisplaySize.Height)
						{
							newSize = new Size(tempRect.Width, tempRect.Height);
							newPoint = new System.Drawing.Point(tempRect.X, tempRect.Y);
						}
			}
			
			cropArea.Location = newPoint;
			cropArea.Size = newSize;
			RaiseCropAreaChanged();
		}

		ResizeRectangle.HitPos m_cropAreaHitPos = ResizeRectangle.HitPos.None;
		ResizeRectangle cropArea = new ResizeRectangle();
		Dictionary<string, string> defaultCropValue = new Dictionary<string, string>();

		#region Constructors
		public ImageCropControl()
		{
			InitializeComponent();

			this.CroppedImageSize = new Size();
		}
		#endregion

		#region ImagePanel Events
		private void thePicture_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				m_mouseStartPoint = e.Location;
				m_mouseDown = true;
				m_cropAreaHitPos = cropArea.HitTest(e.Location);
				// Edges and corners mean resize, Inside means move, and None or Other means the
				// drag does nothing.
				m_cropRegionResize = (m_cropAreaHitPos != ResizeRectangle.HitPos.Inside
					&& m_cropAreaHitPos != ResizeRectangle.HitPos.None
					&& m_cropAreaHitPos != ResizeRectangle.HitPos.Other);
				m_cropRegionMouseDown = (cropArea.Bounds.Contains(e.Location));
			}
		}
		private void thePicture_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!cropArea.Visible)
				return;
			//	Just check to see if the cropArea can be resized, if we aren't moving.
			if (m_mouseDown == false)
			{
				ResizeRectangle.HitPos pos = cropArea.HitTest(e.Location);
				this.Cursor = cropArea.GetCursor(pos);
				return;
			}
			// Moves of two pixels or less from the last point are ignored, so a click does not
			// nudge the rectangle.
			if (Math.Abs(e.Location.X - m_mouseStartPoint.X) <= 2 && Math.Abs(e.Location.Y - m_mouseStartPoint.Y) <= 2)
				return;
			Rectangle oldRect;
			oldRect = cropArea.DrawableArea;
			if (m_cropAreaHitPos == ResizeRectangle.HitPos.Inside)
			{
				cropPanel_MouseMove(sender, e);

			}
			else if (m_cropRegionResize)
			{
				// Resize the region...
				cropPanel_Resize(m_cropAreaHitPos, e.Location);
			}
			else
			{
				return;
			}
			m_cropAreaMoved = true;
			m_mouseStartPoint = e.Location;
			m_cropRegionMouseLocation = e.Location;
			// Both the old and the new area are invalidated, so the previous outline is wiped
			// before the new one is painted.
			this.Invalidate(oldRect);
			this.Invalidate(cropArea.DrawableArea);
			this.Update();
		}
		private void thePicture_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				m_mouseDown = false;
				m_cropRegionMouseDown = false;
				// Listeners hear about a drag once, at release, rather than on every move.
				if (m_cropAreaMoved)
					RaiseCropAreaChanged();
			}
			m_cropAreaMoved = false;
		}
		#endregion

		#region CropPanel Resize Functions
		private void cropPanel_Resize(ResizeRectangle.HitPos hitPos, Point location)
		{
			// Refuses a drag that would bring the dragged edge within 20 pixels of the opposite
			// edge, which keeps the rectangle from collapsing or flipping.
			int tolerance = 20;

			int deltaX = location.X - m_mouseStartPoint.X;
			int deltaY = location.Y - m_mouseStartPoint.Y;
			// A pointer outside the control cancels this step, and so does a result that would
			// leave the client area. In both cases the rectangle stays as it was.
			if (!(this.ClientRectangle).Contains(location))
			{
				return;
			}
			if ((hitPos == ResizeRectangle.HitPos.Bottom || hitPos == ResizeRectangle.HitPos.BottomRight
				|| hitPos == ResizeRectangle.HitPos.BottomLeft) && location.Y - tolerance <= cropArea.Top)
				return;
			if ((hitPos == ResizeRectangle.HitPos.Top || hitPos == ResizeRectangle.HitPos.TopRight
				|| hitPos == ResizeRectangle.HitPos.TopLeft) && location.Y + tolerance >= cropArea.Bottom)
				return;
			if ((hitPos == ResizeRectangle.HitPos.Right || hitPos == ResizeRectangle.HitPos.TopRight
				|| hitPos == ResizeRectangle.HitPos.BottomRight) && location.X - tolerance <= cropArea.Left)
				return;
			if ((hitPos == ResizeRectangle.HitPos.Left || hitPos == ResizeRectangle.HitPos.TopLeft
				|| hitPos == ResizeRectangle.HitPos.BottomLeft) && location.X + tolerance >= cropArea.Right)
				return;

			Size newSize = cropArea.Size;
			Point selectionMove = cropArea.Location;
			switch (hitPos)
			{
				case ResizeRectangle.HitPos.BottomRight:
					// With the ratio locked, the vertical delta drives the size. For example, a
					// height of 150 grows by 10 to 160, and the width becomes (int)(160*0.75)=120.
					newSize.Height = newSize.Height + deltaY;
					if (m_useAspectRatio)
						newSize.Width = ResizeWidth(newSize.Height);
					else
						newSize.Width = newSize.Width + deltaX;
					break;
				case ResizeRectangle.HitPos.Bottom:
					newSize.Height = newSize.Height + deltaY;
					if (m_useAspectRatio)
						newSize.Width = ResizeWidth(newSize.Height);
					break;
				case ResizeRectangle.HitPos.BottomLeft:
					newSize.Height = newSize.Height + deltaY;
					if (m_useAspectRatio)
						newSize.Width = ResizeWidth(newSize.Height);
					else
						newSize.Width = newSize.Width - deltaX;
					// Shifting X by the width change keeps the right edge fixed while the left
					// edge follows the pointer.
					selectionMove.X = selectionMove.X + (cropArea.Width - newSize.Width);
					break;
				case ResizeRectangle.HitPos.Left:
					// Dragging left gives a negative deltaX, so the width grows by the same amount
					// the left edge moves.
					newSize.Width = newSize.Width - deltaX;
					if (m_useAspectRatio)
						newSize.Height = ResizeHeight(newSize.Width);
					selectionMove.X = selectionMove.X + deltaX;
					break;
				case ResizeRectangle.HitPos.Right:
					newSize.Width = newSize.Width + deltaX;
					if (m_useAspectRatio)
						newSize.Height = ResizeHeight(newSize.Width);
					break;
				case ResizeRectangle.HitPos.Top:
					newSize.Height = newSize.Height - deltaY;
					if (m_useAspectRatio)
						newSize.Width = ResizeWidth(newSize.Height);
					selectionMove.Y = selectionMove.Y + deltaY;
					break;
				case ResizeRectangle.HitPos.TopLeft:
					newSize.Height = newSize.Height - deltaY;
					if (m_useAspectRatio)
						newSize.Width = ResizeWidth(newSize.Height);
					else
						newSize.Width = newSize.Width - deltaX;
					selectionMove.Y = selectionMove.Y + deltaY;
					// Like BottomLeft, this keeps the right edge anchored when the width changes.
					selectionMove.X = selectionMove.X + (cropArea.Width - newSize.Width);
					break;
				case ResizeRectangle.HitPos.TopRight:
					newSize.Height = newSize.Height - deltaY;
					if (m_useAspectRatio)
						newSize.Width = ResizeWidth(newSize.Height);
					else
						newSize.Width = newSize.Width + deltaX;
					selectionMove.Y = selectionMove.Y + deltaY;
					break;
			}
			Rectangle newCropArea = new Rectangle(selectionMove, newSize);
			if (!this.ClientRectangle.Contains(newCropArea))
				return;
			cropArea.Size = newSize;
			cropArea.Location = selectionMove;

		}
		/// <summary>
		/// Moves the rectangle by the pointer delta, clamped to the control. For example, with a
		/// 400-wide control, Right at 380 and dx of 30, it snaps so its right side touches 400.
		/// </summary>
		private void cropPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Rectangle boundryRect = cropArea.Bounds;
			var rect = new Rectangle(new Point(0, 0), this.Size);
			Point movedLocation = e.Location;

			// Set only when the press landed inside the rectangle's bounds.
			if (m_cropRegionMouseDown)
			{// How much the mouse is moved
				int dx = movedLocation.X - m_mouseStartPoint.X;
				int dy = movedLocation.Y - m_mouseStartPoint.Y;
				int newLeft;
				int newTop;
				// Check that we don't go outside parent
				if (dx + boundryRect.Right > rect.Width)
					newLeft = rect.Right - boundryRect.Width;
				else if (dx + boundryRect.Left <= 0)
					newLeft = 0;
				else
					newLeft = (boundryRect.X + dx);
				// check that we don't go outside "header" and "footer"
				if (dy + boundryRect.Bottom >= rect.Bottom)
					newTop = rect.Bottom - boundryRect.Height;
				else if (dy + boundryRect.Top <= 0)
					newTop = 0;
				else
					newTop = (boundryRect.Y + dy);

				cropArea.Location = new Point(newLeft, newTop);
			}

		}
		#endregion

		#region Batch functions

		private void ImageCropControl_Load(object sender, EventArgs e)
		{
			// If no rectangle exists yet, it starts as the middle half of the control in both
			// directions.
			int startX = this.Width / 4;
			int width = this.Width * 2 / 4;
			int startY = this.Height / 4;
			int height = this.Height * 2 / 4;
			if (cropArea.Size.IsEmpty)
				cropArea = new ResizeRectangle(new Point(startX, startY), new Size(width, height));
			cropArea.PenWidth = 2;
			cropArea.Resize += cropArea_Changed;
			cropArea.LocationChanged += cropArea_Changed;
			if (this.SourceImage == null)
				SourceImage = SourceImage;
		}

		private void cropArea_Changed(object sender, EventArgs e)
		{
		}

		private void ImageCropControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The outline is painted only when the region being repainted overlaps it.
			if (e.ClipRectangle.IntersectsWith(cropArea.DrawableArea))
				cropArea.PaintMe(e.Graphics);
		}
		private System.Drawing.Image GetCroppedImage()
		{
			//Check we have an image
			if (m_theImage == null)
				return null;
			// CroppedImageSize serves only as a guard here; the returned bitmap keeps the source
			// pixel size of the selected region.
			if (m_croppedImageSize.IsEmpty)
				return null;
			//If we aren't using the proper region, just return the original image.
			if (ShowCropRegion)
			{
				Rectangle srcRect = this.cropArea.Bounds;
				// Scales screen coordinates back to source pixels. For example, an image of
				// 1600x1200 shown at 400x300 gives ratios of 4, so (100,50,112,150) becomes
				// (400,200,448,600).
				var widthRatio = (float)m_theImage.Width / m_imageDisplaySize.Width;
				var heightRatio = (float)m_theImage.Height / m_imageDisplaySize.Height;
				srcRect.X = (int)(srcRect.X * widthRatio);
				srcRect.Width = (int)(srcRect.Width * widthRatio);
				srcRect.Y = (int)(srcRect.Y * heightRatio);
				srcRect.Height = (int)(srcRect.Height * heightRatio);
				var destRect = new Rectangle(Point.Empty, srcRect.Size);
				Bitmap crop = new Bitmap(destRect.Width, destRect.Height);
				Graphics g = Graphics.FromImage(crop);
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				g.DrawImage(m_theImage, destRect, srcRect, GraphicsUnit.Pixel);
				g.Dispose();
				return crop;
			}
			else
			{
				return SourceImage;
			}
		}

		private void RaiseCropAreaChanged()
		{
			if (CropAreaChanged != null)
				CropAreaChanged(this, new EventArgs());
		}

		/// <summary>
		/// Both helpers truncate toward zero, so repeated resizing can drift the ratio by a pixel.
		/// </summary>
		private int ResizeWidth(int height)
		{
			return (int)(height * this.DesiredAspectRatio);
		}

		private int ResizeHeight(int width)
		{
			return (int)(width / this.DesiredAspectRatio);
		}

		/// <summary>
		/// Reads a setting of pipe-separated key=value pairs such as X=10|Y=20|Width=100|Height=80.
		/// A missing or unparsable number leaves that field at 0. A duplicate key, or an item
		/// without '=', throws inside the try; the exception is logged and the method returns
		/// false.
		/// </summary>
		private bool GetDefaultValueOfCrop(out Rectangle tempRect)
		{
			tempRect = new Rectangle();
			try
			{
				string defaultCropValues = Config.Get("DefaultCropValue").ConfigValue;
				if (!string.IsNullOrEmpty(defaultCropValues))
				{
					defaultCropValue = new Dictionary<string, string>();
					string[] items = defaultCropValues.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string s in items)
					{
						string[] pair = s.Split('=');
						defaultCropValue.Add(pair[0], pair[1]);
					}
					if (defaultCropValue.ContainsKey("X"))
					{
						int xValue;
						int.TryParse(defaultCropValue["X"].ToString(), out xValue);
						tempRect.X = xValue;
					}
					if (defaultCropValue.ContainsKey("Y"))
					{
						int yValue;
						int.TryParse(defaultCropValue["Y"].ToString(), out yValue);
						tempRect.Y = yValue;
					}
					if (defaultCropValue.ContainsKey("Height"))
					{
						int hValue;
						int.TryParse(defaultCropValue["Height"].ToString(), out hValue);
						tempRect.Height = hValue;
					}
					if (defaultCropValue.ContainsKey("Width"))
					{
						int wValue;
						int.TryParse(defaultCropValue["Width"].ToString(), out wValue);
						tempRect.Width = wValue;
					}
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				Logging.Instance.LogException("Image Crop", TraceEventType.Error, ex);
			}
			return false;
		}

		#endregion

		public void RotateImage()
		{
			RasterImage ri = new RasterImage(m_theImage);
			RotateCommand rotate = new RotateCommand();
			// LEADTOOLS angles are in hundredths of a degree, so 9000 is a quarter turn.
			rotate.Angle = 90 * 100;
			try
			{
				rotate.Run(ri);
				m_theImage = ri.ConvertToGdiPlusImage();
			}
			catch (Exception)
			{

			}
			finally
			{
				ri.Dispose();
			}
			// Swapping the display width and height runs the ImageDisplaySize setter, which
			// re-squares the control, recentres the rectangle and redraws the rotated image.
			this.ImageDisplaySize = new Size(ImageDisplaySize.Height, ImageDisplaySize.Width);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Double buffering avoids flicker while the outline is redrawn on every mouse move, and
		/// all mouse, paint and load handlers are wired to the control itself.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.DoubleBuffered = true;
			this.Name = "ImageCropControl";
			this.Size = new System.Drawing.Size(367, 444);
			this.Load += new System.EventHandler(this.ImageCropControl_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.thePicture_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.thePicture_MouseMove);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ImageCropControl_Paint);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.thePicture_MouseUp);
			this.ResumeLayout(false);
		}
	}
}
