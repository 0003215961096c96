/*
 * Draws a DevExpress check button by hand, clipped to a rounded outline. The constructor takes its
 * hover and pressed images from the skin that is active at that moment. The mouse enter and leave
 * handlers set a hover flag that OnPaint reads. OnPaint uses the pressed image when Checked and
 * the highlight image while hovered, draws a dotted rounded outline when focused, and then draws
 * the centred image and black text. Pressing Return checks the button, and each CheckedChanged is
 * raised again as CheckStateChanged. The ICheckButton members forward to the control's own
 * members.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;

using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;

using ELBETO.AsureID;


namespace ELBETO.AsureID.Common.Controls
{
    public class TwoStateButton : CheckButton, ICheckButton
    {
		#region Member Fields
		/// <summary>
		/// The outline sits 1 px inside the edge, the focus ring 4 px inside, and text starts 5 px
		/// from the left. The corner value is the size of each corner arc's bounding box.
		/// </summary>
		private const int BUTTON_OUTLINE_BUFFER = 1;
		private const int BUTTON_FOCUS_BUFFER = BUTTON_OUTLINE_BUFFER + 3;
		private const int BUTTON_CONTENT_BUFFER = 5;
		private const int BUTTON_CORNER_RADIUS = 2;

        private Image m_highlightImage;
        private Image m_pressedImage;
        private Image m_buttonImage;

		/// <summary>
		/// Set only by MouseEnter and MouseLeave; it changes what OnPaint draws but does not
		/// trigger a repaint itself.
		/// </summary>
		private bool m_bMouseHover;
        #endregion Member Fields

		#region Constructors
		public TwoStateButton()
        {
            InitializeComponent();
            
            // The skin is read once, so a later change of look and feel does not refresh these
            // images.
            Skin skin = CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel);

            m_buttonImage = skin[CommonSkins.SkinButton].Image.GetImages().Images[0];
            // The highlighted-item collection gives index 0 for the hover image and index 1 for
            // the pressed image.
            ImageCollection collection = skin[CommonSkins.SkinHighlightedItem].Image.GetImages();
            m_highlightImage = collection.Images[0];
            m_pressedImage = collection.Images[1];

            this.MouseEnter += new System.EventHandler(this.TwoStateButton_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.TwoStateButton_MouseLeave);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TwoStateButton_KeyUp);
			this.CheckedChanged += new EventHandler(this.TwoStateButton_CheckedChanged);
		}

        public TwoStateButton(IContainer container) : this() {
            container.Add(this);
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Aliases the base AllowAllUnchecked, so it follows that property's rules.
        /// </summary>
        public bool AllowAllUnpressed
        {
            get { return AllowAllUnchecked; }
            set { AllowAllUnchecked = value; }
        }

        public Boolean Pressed
        {
            get { return Checked; }
            set { Checked = value; }
        }

        /// <summary>
        /// Always reads as an empty string and ignores any value assigned to it.
        /// </summary>
        public String Description
        {
            get { return String.Empty; }
            set { }
        }
        #endregion Properties

		#region Event Handlers
		public event EventHandler CheckStateChanged;
		#endregion // Event Handlers



		#region Methods
		/// <summary>
		/// Adds four 90-degree arcs clockwise, starting at the top-left corner at 180 degrees. Each
		/// arc sits in a cornerWidth-square box at one corner, and CloseFigure adds the straight
		/// edges between them. With rect (1,1,79,23) and cornerWidth 2, the arcs occupy 2x2 boxes
		/// in the corners.
		/// </summary>
		private GraphicsPath CreateRoundedRectPath(Rectangle rect, int cornerWidth)
		{
			GraphicsPath path = new GraphicsPath();
			Rectangle newRect = new Rectangle(rect.Left, rect.Top, cornerWidth, cornerWidth);
			path.AddArc(newRect, 180, 90);
			newRect = new Rectangle(rect.Right - cornerWidth, rect.Top, cornerWidth, cornerWidth);
			path.AddArc(newRect, 270, 90);
			newRect = new Rectangle(rect.Right - cornerWidth, rect.Bottom - cornerWidth, cornerWidth, cornerWidth);
			path.AddArc(newRect, 0, 90);
			newRect = new Rectangle(rect.Left, rect.Bottom - cornerWidth, cornerWidth, cornerWidth);
			path.AddArc(newRect, 90, 90);
			path.CloseFigure();
			return path;
        }

		protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, Width, Height);
            // The width works out to Width - 1. For an 80x24 button the clip rectangle is
            // (1,1,79,23), so its right and bottom edges reach 80 and 24.
            GraphicsPath buttonPath = CreateRoundedRectPath(new Rectangle(BUTTON_OUTLINE_BUFFER,
                BUTTON_OUTLINE_BUFFER, Width - (2 * BUTTON_OUTLINE_BUFFER) + BUTTON_OUTLINE_BUFFER, 
                Height - (2 * BUTTON_OUTLINE_BUFFER) + BUTTON_OUTLINE_BUFFER), 
                BUTTON_CORNER_RADIUS);

            // Everything drawn afterwards is confined to the rounded shape.
            e.Graphics.SetClip(buttonPath);
            
            Color backcolor = BackColor;

            // draw the background of an invalid area
            using (Pen invalidPen = new Pen(BackColor))
            {
                e.Graphics.DrawRectangle(invalidPen, rect);
            }

            // Draw our focus stuff
            if (Checked || m_bMouseHover)
            {
                // highlight the whole button
                e.Graphics.DrawImage(Checked ? m_pressedImage : m_highlightImage, rect);
                // draw the rounded rect outline
                e.Graphics.DrawPath(Pens.Black, CreateRoundedRectPath(new Rectangle(BUTTON_OUTLINE_BUFFER, 
                    BUTTON_OUTLINE_BUFFER,
                    Width - (BUTTON_OUTLINE_BUFFER*2), Height - (BUTTON_OUTLINE_BUFFER*2)), BUTTON_CORNER_RADIUS));
            }
            // The focus ring is inset 4 px on each side, so it lies inside the black outline drawn
            // at 1 px.
            if(Focused)
            // If we are in focus,
            // draw a dotted-line rounded rect() 
            // around the contents of the button
            {
                using (Pen focusPen = new Pen(Color.Black))
                {
                    focusPen.DashStyle = DashStyle.Dot;
                    e.Graphics.DrawPath(focusPen, CreateRoundedRectPath(
                        new Rectangle(BUTTON_FOCUS_BUFFER, BUTTON_FOCUS_BUFFER,
                        Width - (BUTTON_FOCUS_BUFFER*2), 
                        Height - (BUTTON_FOCUS_BUFFER*2)),
                           BUTTON_CORNER_RADIUS ));
                }
            }

            // Draw our contents
            Rectangle imageRect = Rectangle.Empty;

            if (Image != null)
            {
                // Only TopCenter and MiddleCenter compute a rectangle, and both centre the image.
                // For example, a 16x16 image on an 80x40 button gives (32,12,16,16). Any other
                // location leaves imageRect as the zero-size Rectangle.Empty.
                switch (ImageLocation)
                {
                    case ImageLocation.TopCenter:
                    case ImageLocation.MiddleCenter:
                        imageRect = new Rectangle(Width / 2 - Image.Width / 2, 
                            Height / 2 - Image.Height / 2, Image.Width, Image.Height);
                        break;
                }
                e.Graphics.DrawImage(Image, imageRect);
            }
            if (Text != null && Text.Length > 0)
            {
                SizeF size = e.Graphics.MeasureString(Text, Font);

                // By default the text starts 5 px from the left edge and is centred vertically.
                PointF location = new PointF(BUTTON_CONTENT_BUFFER, 
                    Height / 2 - (size.Height / 2));
                if (Image != null)
                {
                    switch (ImageLocation)
                    {
                        case ImageLocation.TopCenter:
                        case ImageLocation.MiddleCenter:
                            // Centres the text horizontally, and vertically on the midpoint
                            // between the image bottom and the button bottom. With an image bottom
                            // of 28 and a Height of 40, the midpoint is 34. The sum is divided as
                            // an integer.
                            location = new PointF(
                                Width / 2 - (size.Width / 2),
                                (imageRect.Bottom + Height)/2 - (size.Height / 2));
                            break;
                    }
                }
                // The text is always black, whatever ForeColor is set to.
                e.Graphics.DrawString(Text, Font, Brushes.Black, location);
            }
        }

        #endregion // Methods

		#region Event Handlers

        private void TwoStateButton_CheckedChanged(object sender, EventArgs e)
        {
            if (CheckStateChanged != null)
            {
                // Passes on the original sender and arguments unchanged.
                CheckStateChanged(sender, e);
            }
        }

        private void TwoStateButton_KeyUp(object sender, KeyEventArgs e)
        {
            // Return can only check the button, never uncheck it; an already checked button is
            // left alone.
            if (e.KeyCode == Keys.Return && !Checked)
            {
                Checked = true;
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
		#endregion // Event Handlers

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region ICheckButton Members

		/// <summary>
		/// Handlers attached through the interface go onto this control's own Click event.
		/// </summary>
		event EventHandler ICheckButton.Click
		{
			add { this.Click += value; }
			remove { this.Click -= value; }
		}

		event MouseEventHandler ICheckButton.MouseDoubleClick
		{
			add
			{
				this.MouseDoubleClick += value;
			}
			remove
			{
				this.MouseDoubleClick -= value;
			}
		}

		/// <summary>
		/// Tag, Width and Height reach the interface only through these explicit implementations,
		/// which read and write the base control's values.
		/// </summary>
		object ICheckButton.Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }

        int ICheckButton.Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        } 

        int ICheckButton.Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        #endregion

		#region code for DevExpress 7.2.3 and .NET 2.0 upgrade
		/// <summary>
		/// Created in InitializeComponent and released by Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
		#endregion code for DevExpress 7.2.3 and .NET 2.0 upgrade

		#endregion
	}
}
