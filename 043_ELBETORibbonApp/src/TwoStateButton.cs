/*
 * A CheckButton that paints its own face instead of the default look. The constructor captures the
 * skin's button image and its highlighted and pressed images once, from the default look and feel
 * active at that moment. OnPaint clips drawing to a rounded rectangle and draws the pressed image
 * when checked or the highlight image when hovered, with a black rounded outline. It then draws a
 * dotted outline when focused, and finally the image and text on top. The mouse enter and leave
 * handlers keep a hover flag that OnPaint reads. CheckedChanged is re-raised as CheckStateChanged,
 * and the Enter key checks the button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace ELBETO.RibbonApp
{
	public class TwoStateButton : CheckButton
	{
		/// <summary>
		/// Insets in pixels from the control edge: the outline sits at 1, the focus outline at 4
		/// and plain text at 5; the corner arc box is 2 pixels.
		/// </summary>
		private const int BUTTON_OUTLINE_BUFFER = 1;
		private const int BUTTON_FOCUS_BUFFER = BUTTON_OUTLINE_BUFFER + 3;
		private const int BUTTON_CONTENT_BUFFER = BUTTON_OUTLINE_BUFFER + 4;
		private const int BUTTON_CORNER_RADIUS = BUTTON_OUTLINE_BUFFER + 1;

		private System.Drawing.Image m_highlightImage;
		private System.Drawing.Image m_pressedImage;
		private System.Drawing.Image m_buttonImage;
		private bool m_bMouseHover;
		private System.ComponentModel.IContainer components;
		#region Events

		public event System.EventHandler CheckStateChanged;

		#endregion

		#region Constructors

		public TwoStateButton() : base()
		{
			InitializeComponent();
			DevExpress.Skins.Skin Skin = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel);
			m_buttonImage = Skin[DevExpress.Skins.CommonSkins.SkinButton].Image.GetImages().Images[0];
			// Image 0 of the highlighted-item skin element is used for hover and image 1 for the
			// pressed state.
			DevExpress.Utils.ImageCollection tempImageCollection = Skin[DevExpress.Skins.CommonSkins.SkinHighlightedItem].Image.GetImages(); 
			m_highlightImage = tempImageCollection.Images[0];
			m_pressedImage = tempImageCollection.Images[1];
			this.MouseEnter += new System.EventHandler(TwoStateButton_MouseEnter);
			this.MouseLeave += new System.EventHandler(TwoStateButton_MouseLeave);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(TwoStateButton_KeyUp);
			this.CheckedChanged += new System.EventHandler(TwoStateButton_CheckedChanged);
		}

		/// <summary>
		/// Adding to the container lets the container dispose this button along with its other
		/// components.
		/// </summary>
		public TwoStateButton(IContainer container) : this()
		{
			container.Add(this);
		}

		#endregion

		#region Accessors

		public bool AllowAllUnpressed
		{
			get
			{
				return AllowAllUnchecked;
			}
			set
			{
				AllowAllUnchecked = value;
			}
		}

		public bool Pressed
		{
			get
			{
				return Checked;
			}
			set
			{
				Checked = value;
			}
		}

		/// <summary>
		/// The getter always returns an empty string and the setter discards the value.
		/// </summary>
		public string Description
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}
		#endregion

		/// <summary>
		/// Adds a cornerWidth-sized arc at each corner, clockwise from the top-left, and GDI+ joins
		/// consecutive arcs with straight edges. For rect (1,1,50,20) and width 2, the arc boxes
		/// start at (1,1), (49,1), (49,19) and (1,19).
		/// </summary>
		private GraphicsPath CreateRoundedRectPath(Rectangle rect, int cornerWidth)
		{
			GraphicsPath path = new GraphicsPath();

			Rectangle cornerRect = new Rectangle(rect.Left, rect.Top, cornerWidth, cornerWidth);
			path.AddArc(cornerRect, 180, 90);
			cornerRect = new Rectangle(rect.Right - cornerWidth, rect.Top, cornerWidth, cornerWidth);
			path.AddArc(cornerRect, 270, 90);
			cornerRect = new Rectangle(rect.Right - cornerWidth, rect.Bottom - cornerWidth, cornerWidth, cornerWidth);
			path.AddArc(cornerRect, 0, 90);
			cornerRect = new Rectangle(rect.Left, rect.Bottom - cornerWidth, cornerWidth, cornerWidth);
			path.AddArc(cornerRect, 90, 90);
			path.CloseFigure();

			return path;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle fullRect = new Rectangle(0, 0, this.Width, this.Height);

			// clip the drawing region to the rounded rectangle
			GraphicsPath roundedRect = CreateRoundedRectPath(
				new Rectangle(BUTTON_OUTLINE_BUFFER, BUTTON_OUTLINE_BUFFER, this.Width - (2 * BUTTON_OUTLINE_BUFFER) + 1, this.Height - (2 * BUTTON_OUTLINE_BUFFER) + 1),
				BUTTON_CORNER_RADIUS);
			e.Graphics.SetClip(roundedRect);

			Color backColor = this.BackColor;
			using (Pen backPen = new Pen(backColor))
			{
				e.Graphics.DrawRectangle(backPen, fullRect);
			}

			// The pressed image takes precedence over the hover highlight when both apply.
			if (Checked || m_bMouseHover)
			{
				// if mouse is over, then draw highlighted image
				e.Graphics.DrawImage(Checked ? m_pressedImage : m_highlightImage, fullRect);

				// draw button outline
				e.Graphics.DrawPath(
					Pens.Black,
					CreateRoundedRectPath(
						new Rectangle(BUTTON_OUTLINE_BUFFER, BUTTON_OUTLINE_BUFFER, this.Width - (2 * BUTTON_OUTLINE_BUFFER), this.Height - (2 * BUTTON_OUTLINE_BUFFER)),
						BUTTON_CORNER_RADIUS));
			}

			if (this.Focused)
			{
				using (Pen penDash = new Pen(Color.Black))
				{
					penDash.DashStyle = DashStyle.Dot;
					e.Graphics.DrawPath(
						penDash,
						CreateRoundedRectPath(
							new Rectangle(BUTTON_FOCUS_BUFFER, BUTTON_FOCUS_BUFFER, this.Width - (2 * BUTTON_FOCUS_BUFFER), this.Height - (2 * BUTTON_FOCUS_BUFFER)),
							BUTTON_CORNER_RADIUS));
				}
			}

			// draw the icon and text on top of all other rendering
			Rectangle rect = Rectangle.Empty;
			if (this.Image != null)
			{
				// Only Default and MiddleCenter compute a position, centring the image. A 16x16
				// image in a 60x24 button lands at (22,4).
				switch (this.ImageLocation)
				{
					case ImageLocation.Default:
					case ImageLocation.MiddleCenter:
						{
							rect = new Rectangle(
								this.Width / 2 - this.Image.Width / 2,
								this.Height / 2 - this.Image.Height / 2,
								this.Image.Width,
								this.Image.Height);
						}
						break;
				}
				e.Graphics.DrawImage(this.Image, rect);
			}


			if (this.Text != null && this.Text.Length > 0)
			{
				SizeF szText = e.Graphics.MeasureString(this.Text, this.Font);
				PointF pointText = new PointF(
					BUTTON_CONTENT_BUFFER,
					(this.Height / 2) - (szText.Height / 2));

				// With a centred image, the text is centred horizontally and vertically between
				// the image bottom and the control bottom. With rect.Bottom 20 and Height 24, the
				// integer midpoint is 22, minus half the text height.
				if (this.Image != null)
				{
					switch (this.ImageLocation)
					{
						case ImageLocation.Default:
						case ImageLocation.MiddleCenter:
							{
								pointText = new PointF(
									this.Width / 2 - szText.Width / 2,
									((rect.Bottom + this.Height) / 2) - (szText.Height / 2));
							}
							break;
					}
				}

				e.Graphics.DrawString(
					this.Text,
					this.Font,
					Brushes.Black,
					pointText);
			}
		}

		private void TwoStateButton_CheckedChanged(object sender, EventArgs e)
		{
			// The event field is null when nothing has subscribed, so it is checked before being
			// invoked.
			if (CheckStateChanged != null)
			{
				CheckStateChanged(sender, e);
			}
		}

		private void TwoStateButton_KeyUp(object sender, KeyEventArgs e)
		{
			// Enter only ever checks the button; it never unchecks it.
			if (e.KeyCode == Keys.Enter && !this.Checked)
			{
				this.Checked = true;
			}
		}

		private void TwoStateButton_MouseLeave(object sender, EventArgs e)
		{
			m_bMouseHover = false;
		}

		private void TwoStateButton_MouseEnter(object sender, EventArgs e)
		{
			m_bMouseHover = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
