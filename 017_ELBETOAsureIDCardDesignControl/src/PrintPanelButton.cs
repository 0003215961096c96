/*
 * Draws a custom toggle button with two independent states. Activated is flipped by clicking
 * outside the checkbox image and shows as a darker translucent overlay. Checked is flipped by
 * clicking the image while the button is inactive and shows by swapping between the checked and
 * unchecked images. Text and image positions are computed ahead of paint into imageLocation and
 * textLocation whenever size, text, image or alignment changes, and OnPaint only draws at those
 * stored points. Every Checked or Activated assignment raises ButtonAction, and the control
 * follows the shared look-and-feel StyleChanged event to take its background from the current
 * skin.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class PrintPanelButton : DevExpress.XtraEditors.XtraUserControl
    {
        public PrintPanelButton()
        {
            this.InitializeComponent();

            // The handler refreshes the background image from the active skin each time the
            // application style changes.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged+=new EventHandler(Default_StyleChanged);
            // The default look-and-feel is shared by the whole application, so its event would
            // keep referencing this control after disposal; the Disposed handler detaches it.
            this.Disposed += new EventHandler(PrintPanelButton_Disposed);

            // Until the control has a non-zero size, both calls only invalidate and keep the
            // initial buffer-offset locations.
            this.SetTextLocation();
            this.SetImageLocation();
        }

        public PrintPanelButton(string text)
            : this()
        {
            this.ButtonText = text;
        }

        /// <summary>
        /// Translucent black overlay painted over the skin image; SetButtonColors picks its alpha.
        /// </summary>
        private Color buttonColor = Color.Transparent;

        private bool isChecked = false;
        public bool Checked
        {
            get { return this.isChecked; }
            // The event fires on every assignment, even when the value is unchanged, and clicks on
            // the image toggle the state through here.
            set
            {
                this.isChecked = value;
                if (this.ButtonAction != null)
                    this.ButtonAction(this, new PrintPanelButtonEventArgs(this,
                        this.isChecked ? PrintPanelButtonEventType.Enabled : PrintPanelButtonEventType.Disabled));
                this.Invalidate();
            }
        }

        private bool isActive = false;
        public bool Activated
        {
            get { return this.isActive; }
            // Colors are updated before listeners are notified, and the event fires even when the
            // value is unchanged.
            set
            {
                this.isActive = value;
                this.SetButtonColors();
                if (this.ButtonAction != null)
                    this.ButtonAction(this, new PrintPanelButtonEventArgs(this,
                        this.isActive ? PrintPanelButtonEventType.Activated : PrintPanelButtonEventType.Deactivated));
            }
        }

        /// <summary>
        /// When false, a click can activate the button but cannot deactivate it.
        /// </summary>
        private bool allowUserToDeactivate = true;
        public bool AllowUserToDeactivate
        {
            get
            {
                return allowUserToDeactivate;
            }
            set
            {
                allowUserToDeactivate = value;
            }
        }

        /// <summary>
        /// Set by mouse enter and leave; a true value raises the overlay alpha.
        /// </summary>
        private bool isHover = false;

        private Image checkedImage = Properties.Resources.BoxChecked;
        public Image CheckedImage
        {
            get { return this.checkedImage; }
            set
            {
                this.checkedImage = value;
                this.SetImageLocation();
            }
        }

        private Image uncheckedImage = Properties.Resources.BoxUnchecked;
        public Image UncheckedImage
        {
            get 
            {
                return this.uncheckedImage;
            }
            set
            {
                this.uncheckedImage = value;
                this.SetImageLocation();
            }
        }

        /// <summary>
        /// Picked by the Checked state and used by layout, painting and hit testing; either image
        /// may be null.
        /// </summary>
        private Image CurrentImage
        {
            get
            {
                return this.Checked ? this.CheckedImage : this.UncheckedImage;
            }
        }

        private string buttonText = "Print Panel Button";
        /// <summary>
        /// Setting the text repositions it; the constructor overload that takes a text replaces
        /// this default.
        /// </summary>
        [System.ComponentModel.Localizable(true), System.ComponentModel.Browsable(true)]
        public string ButtonText
        {
            get { return this.buttonText; }
            set
            {
                this.buttonText = value;
                this.SetTextLocation();
            }
        }

        private HorizontalAlignment imageHAlign = HorizontalAlignment.Left;
        private const int imageHorizontalBuffer = 4;

        private DevExpress.Utils.VertAlignment imageVAlign = DevExpress.Utils.VertAlignment.Center;
        private const int imageVerticalBuffer = 4;

        /// <summary>
        /// Starting positions are the buffer offsets, kept until a layout calculation succeeds.
        /// </summary>
        private Point imageLocation = new Point(imageHorizontalBuffer, imageVerticalBuffer);

        private HorizontalAlignment textHAlign = HorizontalAlignment.Center;
        private const int textBuffer = 2;
        private DevExpress.Utils.VertAlignment textVAlign = DevExpress.Utils.VertAlignment.Center;

        private Point textLocation = new Point(textBuffer, textBuffer);

        public HorizontalAlignment ImageHAlign
        {
            get { return this.imageHAlign; }
            set
            {
                this.imageHAlign = value;
                this.SetImageLocation();
            }
        }

        public DevExpress.Utils.VertAlignment ImageVAlign
        {
            get { return this.imageVAlign; }
            set
            {
                this.imageVAlign = value;
                this.SetImageLocation();
            }
        }

        public HorizontalAlignment TextHAlign
        {
            get { return this.textHAlign; }
            set
            {
                this.textHAlign = value;
                this.SetTextLocation();
            }
        }

        public DevExpress.Utils.VertAlignment TextVAlign
        {
            get { return this.textVAlign; }
            set
            {
                this.textVAlign = value;
                this.SetTextLocation();
            }
        }

        private void SetButtonColors()
        {
            if (this.Activated)
            {
                // Alpha rises from faint to strong: inactive 8, inactive hovered 32, active 64,
                // active hovered 96.
                this.buttonColor = Color.FromArgb(this.isHover ? 96 : 64, Color.Black);
            }
            else
            {
                this.buttonColor = Color.FromArgb(this.isHover ? 32 : 8, Color.Black);
            }
            this.Invalidate();
        }

        private void SetTextLocation()
        {
            // Skipped while the control has no size, leaving the previous location, though a
            // repaint is still requested.
            if ((this.Width > 0) && (this.Height > 0))
            {
                // Measured with the current font, so a font change only takes effect here on the
                // next text, size or alignment change.
                Size TextSize = this.CreateGraphics().MeasureString(this.ButtonText, this.Font).ToSize();
                if ((TextSize.Width > 0) && (TextSize.Height > 0))
                {
                    // calculate the minimum horizontal position 
                    // to avoid overwriting an image
                    int minHPos = this.CurrentImage != null
                        ? this.imageLocation.X + this.CurrentImage.Width : 0;

                    // set initial (worst-case) X and Y locations
                    int textX = minHPos + textBuffer;
                    int textY = textBuffer;

                    // Left and Center measure from the right edge of the current image. With the
                    // image at X 4 and 16 wide, minHPos is 20; on a 120-wide control with text 40
                    // wide, Left gives 22, Center gives 20 + 50 - 20 = 50, and Right gives 120 -
                    // 40 - 2 = 78.
                    switch (this.textHAlign)
                    {
                        case HorizontalAlignment.Right:
                            textX = this.Width - TextSize.Width - textBuffer;
                            break;
                        case HorizontalAlignment.Center:
                            textX = minHPos + ((this.Width - minHPos) / 2) - (TextSize.Width / 2);
                            break;
                    }

                    switch (this.textVAlign)
                    {
                        case DevExpress.Utils.VertAlignment.Center:
                        case DevExpress.Utils.VertAlignment.Default:
                            // Center and Default both center vertically: a height of 30 and text
                            // 14 high give Y 8, while Top keeps the buffer of 2.
                            textY = (this.Height / 2) - (TextSize.Height / 2);
                            break;
                        case DevExpress.Utils.VertAlignment.Bottom:
                            textY = this.Height - TextSize.Height - textBuffer;
                            break;
                    }

                    this.textLocation = new Point(textX, textY);
                }
            }
            this.Invalidate();
        }

        private void SetImageLocation()
        {
            if ((this.Width > 0) && (this.Height > 0))
            {
                Image theImage = this.CurrentImage;
                // A missing or zero-sized image keeps the earlier location.
                if ((theImage != null) && (theImage.Width > 0) && (theImage.Height > 0))
                {
                    int imageX = imageHorizontalBuffer;
                    int imageY = imageVerticalBuffer;
                    Size imageSize = theImage.Size;

                    // Left keeps X at the 4-pixel buffer. On a 120-wide control with a 16-wide
                    // image, Center gives 60 - 8 = 52 and Right gives 120 - 16 - 4 = 100.
                    switch (this.imageHAlign)
                    {
                        case HorizontalAlignment.Right:
                            imageX = this.Width - imageSize.Width - imageHorizontalBuffer;
                            break;
                        case HorizontalAlignment.Center:
                            imageX = (this.Width / 2) - (imageSize.Width / 2);
                            break;
                    }

                    switch (this.imageVAlign)
                    {
                        case DevExpress.Utils.VertAlignment.Center:
                        case DevExpress.Utils.VertAlignment.Default:
                            imageY = (this.Height / 2) - (imageSize.Height / 2);
                            break;
                        case DevExpress.Utils.VertAlignment.Bottom:
                            imageY = this.Height - imageSize.Height - imageVerticalBuffer;
                            break;
                    }

                    this.imageLocation = new Point(imageX, imageY);
                }
            }
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Shrinking by one pixel keeps the right and bottom border lines inside the client
            // area, since DrawRectangle covers width plus one pixels.
            Rectangle myRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            // The skin image is stretched over the whole button; only the style-change handler
            // sets it.
            if (this.Appearance.Image != null)
            {
                e.Graphics.DrawImage(this.Appearance.Image, myRect);
            }

            // The overlay goes on top of the skin image so that activation and hover darken it.
            using (SolidBrush myBrush = new SolidBrush(this.buttonColor))
            {
                e.Graphics.FillRectangle(myBrush, myRect);
            }

            using (Pen myPen = new Pen(Color.Black))
            {
                myPen.Width = 1.0F;
                myPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                e.Graphics.DrawRectangle(myPen, myRect);
            }

            // draw text
            e.Graphics.DrawString(this.ButtonText,
                this.Font, Brushes.Black, this.textLocation);

            // draw image
            if (this.CurrentImage != null)
                e.Graphics.DrawImageUnscaled(this.CurrentImage, this.imageLocation);
        }

        protected override void OnResize(EventArgs e)
        {
            // The image is placed first because the text position depends on the image's X and
            // width.
            this.SetImageLocation();
            this.SetTextLocation();
            base.OnResize(e);
        }

        void Default_StyleChanged(object sender, EventArgs e)
        {
            // Takes the top panel-caption element of the active skin and uses its image as the
            // button background.
            DevExpress.Skins.SkinElement skin = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel)[DevExpress.Skins.CommonSkins.SkinGroupPanelCaptionTop];
            Appearance.Image = skin.Image.Image;
        }

        private void PrintPanelButton_Disposed(object sender, EventArgs e)
        {
            // Removing a new delegate for the same method and instance detaches the one added in
            // the constructor, because delegates compare by target and method.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged -= new EventHandler(Default_StyleChanged);
        }

        private void PrintPanelButton_MouseEnter(object sender, EventArgs e)
        {
            this.isHover = true;
            this.SetButtonColors();
        }

        private void PrintPanelButton_MouseLeave(object sender, EventArgs e)
        {
            this.isHover = false;
            this.SetButtonColors();
        }

        private void PrintPanelButton_MouseClick(object sender, MouseEventArgs e)
        {
            bool imageClicked = false;
            if (this.CurrentImage != null)
            {
                // The hit test uses the stored image location, so it matches where OnPaint drew
                // the image.
                Rectangle imageRect = new Rectangle(this.imageLocation, this.CurrentImage.Size);
                if (imageRect.Contains(e.Location))
                {
                    imageClicked = true;
                    // Clicks on the image toggle Checked only while the button is inactive; on an
                    // active button they do nothing.
                    if (!this.Activated)
                    {
                        this.Checked = !this.Checked;
                        this.Invalidate();
                    }
                }
            }

            // A click outside the image always activates an inactive button, but deactivates an
            // active one only when AllowUserToDeactivate is true.
            if (!imageClicked && (this.AllowUserToDeactivate || !this.Activated))
            {
                this.Activated = !this.Activated;
                SetButtonColors();
            }
        }

        /// <summary>
        /// Raised by the Checked and Activated setters, whether the change came from a click or
        /// from code.
        /// </summary>
        public event EventHandler<PrintPanelButtonEventArgs> ButtonAction;
    }

    /// <summary>
    /// Carries the button that changed and which of the Enabled, Disabled, Activated or Deactivated
    /// events occurred.
    /// </summary>
    public class PrintPanelButtonEventArgs : EventArgs
    {
        public PrintPanelButton Button;
        public PrintPanelButtonEventType EventType;

        public PrintPanelButtonEventArgs(PrintPanelButton button, PrintPanelButtonEventType eventType)
        {
            this.Button = button;
            this.EventType = eventType;
        }
    }
}
