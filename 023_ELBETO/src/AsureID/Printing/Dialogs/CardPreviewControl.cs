#region <<< using >>>

using ELBETO.AsureID.Template;
using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace ELBETO.AsureID.Printing.Dialogs
{
    /// <summary>
    /// A <see cref="UserControl"/> which renders the preview for an <see cref="ICardSide"/>
    /// </summary>
    public partial class CardPreviewControl : UserControl
    {
        ICardSide _cardSide;
        Bitmap _previewImage;
        bool _ignoreUpdates;

        /// <summary>
        /// Gets or sets the <see cref="ICardSide"/> to be previewed
        /// </summary>
        /// <value>The <see cref="ICardSide"/> to be previewed</value>
        public ICardSide PreviewCardSide
        {
            get => _cardSide;
            set
            {
                _cardSide = value;
                // Renders immediately, even while IgnoreUpdates is true.
                Render();
            }
        }

        /// <summary>
        /// Creates a new <see cref="CardPreviewControl"/> object.
        /// </summary>
        public CardPreviewControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Overridden to display the preview image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_previewImage == null)
            {
                return;
            }

            // Centers the image. Integer division drops an odd pixel of spare space.
            var location = new Point((Width - _previewImage.Width) / 2, (Height - _previewImage.Height) / 2);
            
            e.Graphics.DrawImageUnscaled(_previewImage, location);
        }
        /// <summary>
        /// Gets or sets a value indicating whether updates are ignored
        /// </summary>
        /// <value><c>true</c> if updates are ignored; otherwise <c>false</c></value>
        public bool IgnoreUpdates
        {
            get => _ignoreUpdates;
            set => _ignoreUpdates = value;
        }
        /// <summary>
        /// Re-renders the preview, unless updates are currently ignored.
        /// </summary>
        public new void Update()
        {
            if (!IgnoreUpdates)
            {
                Render();
            }
        }
        void Render()
        {
            if (_cardSide == null)
            {
                 return;
            }

            var cr = new CardRendering(_cardSide);
            cr.DrawRoundedCorners = true;

            float scale;
            // The side with less room relative to the card limits the scale. For example, with a
            // 400x200 panel (ratio 2) and an 86x54 card (ratio about 1.59), the height limits:
            // scale = 200/54 ≈ 3.70, giving an image about 318x200.
            if ((float)Width/Height > (float) _cardSide.CardSize.Width/_cardSide.CardSize.Height)
            {
                scale = Height/(float) _cardSide.CardSize.Height;
            }
            else
            {
                scale = Width/(float) _cardSide.CardSize.Width;
            }
            // Drawn as the final card, so each object shows the record's values (a barcode has no
            // data in an unspecified mode).
            _previewImage = cr.RenderToImage(scale, CardMode.Preview);
            // Without this, OnPaint would not draw the new image until something else repaints.
            Invalidate();
        }

        private void CardPreviewControl_Resize(object sender, EventArgs e)
        {
            Render();
        }
    }
}
