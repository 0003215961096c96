/*
 * Holds a card side's background as an image, a solid colour or nothing, and paints it. The image
 * and colour setters each switch the background type and clear the other value, so only one kind
 * is kept at a time, and they raise the base's properties-changed notification. Because the Image
 * and Color properties are XmlIgnore, the XML form carries them as Base64Image and
 * BackgroundColourAsInteger. DrawContent passes to DrawContentInternal, which skips hidden
 * backgrounds and, when printing, preview-only ones, and draws at the card origin inside its clip
 * path. Dispose releases the image and the brush.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using static ELBETO.AsureID.CardData.DataSource;
using ELBETO.AsureID.Printing;
using System.ComponentModel;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template.Objects
{
    public class TemplateObjectBackground : TemplateObjectVisualBase
    {
        public static ImageFormat DEFAULT_IMAGE_FORMAT = ImageFormat.JPG;

        private BackgroundType m_typeBG = BackgroundType.None;
        private Image m_Image = null;
        private ImageFormat m_ImageFormat = DEFAULT_IMAGE_FORMAT;
        private string m_strName = string.Empty;
        private Color m_Color = Color.Transparent;
        private SolidBrush m_Brush = null;
        private bool m_previewOnly = false;

        public event EventHandler<ObjectChangedEventArgs<string>> NameChanged;

        public TemplateObjectBackground()
            : base()
        {
        }

        public bool DefaultBackground
        {
            get
            {
                // A background counts as default only when its visibility is Always, not for any
                // other visibility setting.
                return Visibility == FieldVisibility.Always;
            }
        }

        public BackgroundType BgType
        {
            get
            {
                return m_typeBG;
            }
            set
            {
                m_typeBG = value;
            }
        }

        [XmlIgnore]
        public Image BackgroundImage
        {
            get
            {
                return m_Image;
            }
            set
            {
                // A repeated value is still applied unless the type is None, so assigning null
                // while the type is Color switches it to an Image background with no image.
                if ((m_Image != value) || (m_typeBG != BackgroundType.None))
                {
                    m_typeBG = BackgroundType.Image;
                    m_Image = value;
                    // The colour is reset to Transparent so BackgroundColourAsInteger reads as
                    // transparent for image backgrounds.
                    m_Color = Color.Transparent;
                    FirePropertiesChanged(false);
                }
            }
        }

        public ImageFormat ImageFormat
        {
            get { return m_ImageFormat; }
            set
            {
                m_ImageFormat = value;
            }
        }

        [ReadOnly(true)]
        public string Base64Image
        {
            get
            {
                if (BackgroundImage != null && BgType == BackgroundType.Image)
                {
                    // Encodes using the system format mapped from the ImageFormat property, which
                    // starts as DEFAULT_IMAGE_FORMAT (JPG).
                    return ImageConverter.ToBase64String(BackgroundImage, ImageConverter.GetSystemImageFormatForDataSourceImageFormat(ImageFormat));
                }
                return "";
            }
            set
            {
                // Ignored for Color backgrounds; otherwise the BackgroundImage setter would turn
                // the type into Image and drop the colour.
                if (BgType != BackgroundType.Color)
                {
                    BackgroundImage = ImageConverter.FromBase64String(value);
                }
            }
        }

        [XmlIgnore]
        public Color BackgroundColour
        {
            get
            {
                return m_Color;
            }
            set
            {
                if ((m_Color != value) || (m_typeBG != BackgroundType.Color))
                {
                    m_typeBG = BackgroundType.Color;
                    m_Image = null;
                    m_Color = value;
                    // Transparent gets no brush, so DrawContentInternal fills nothing for it.
                    m_Brush = m_Color != Color.Transparent ? new SolidBrush(m_Color) : null;
                    FirePropertiesChanged(false);
                }
            }
        }

        [Browsable(false)]
        public virtual int BackgroundColourAsInteger
        {
            get
            {
                return BackgroundColour.ToArgb();
            }
            set
            {
                // Ignored unless the type is Color, so loading the colour value does not turn an
                // empty or image background into a colour one.
                if (BgType == BackgroundType.Color)
                {
                    BackgroundColour = Color.FromArgb(value);
                }
            }
        }

        public string Name
        {
            get
            {
                return m_strName;
            }
            set
            {
                if (!m_strName.Equals(value))
                {
                    string strOldValue = m_strName;
                    m_strName = value;
                    if (NameChanged != null)
                    {
                        // Listeners get the old and new name before the general properties-changed
                        // notification fires.
                        NameChanged(this, new ObjectChangedEventArgs<string>(strOldValue, value));
                    }
                    FirePropertiesChanged(false);
                }
            }
        }

        public bool PreviewOnly
        {
            get { return m_previewOnly; }
            set
            {
                if (m_previewOnly != value)
                {
                    m_previewOnly = value;
                    FirePropertiesChanged(false);
                }
            }
        }

        #region ITemplateObject Members
        public override object Clone()
        {
            TemplateObjectBackground objectClone = (TemplateObjectBackground)base.Clone();
            // Each setter overwrites the type, so BgType is copied last. For an image source, the
            // Transparent colour first makes the clone a Color, the image then makes it Image, and
            // the final copy keeps Image.
            objectClone.BackgroundColour = this.BackgroundColour;
            if (this.BackgroundImage != null)
            {
                // The image is copied rather than shared, so disposing either object leaves the
                // other's image intact.
                objectClone.BackgroundImage = ImageConverter.CloneImage(this.BackgroundImage);
            }
            objectClone.BgType = this.BgType;
            objectClone.Name = (string)this.Name.Clone();
            return objectClone;
        }

        public override void DrawContent(CardSideRenderInfo renderInfo, params object[] args)
        {
            DrawContentInternal(renderInfo.CardSide, renderInfo.GraphicsContext, renderInfo.CardSide.CardSize);
        }

        internal void DrawContentInternal(ICardSide cardSide, Graphics g, Size backgroundSize)
        {
            if (!IsObjectVisibleInMode(cardSide.DisplayMode))
            {
                return;
            }

            // if we're printing, and it's preview only, get out
            if ((cardSide.DisplayMode == CardMode.Print) && PreviewOnly)
            {
                return;
            }

            Rectangle background = new Rectangle(Point.Empty, backgroundSize);

            // Push the graphics state
            GraphicsState gs = g.Save();
            g.TranslateTransform(cardSide.CardOrigin.X, cardSide.CardOrigin.Y);
            g.SetClip(cardSide.CardClipPath);

            // A None background falls through the switch and draws nothing.
            switch (BgType)
            {
                case BackgroundType.Image:
                    if (BackgroundImage != null)
                    {
                        // Only an exact Bitmap, not a subclass, gets its resolution set to the
                        // target's DPI, and this changes the stored image itself.
                        if (BackgroundImage.GetType() == typeof(Bitmap)) ((Bitmap)BackgroundImage).SetResolution(g.DpiX, g.DpiY);
                        g.DrawImage(BackgroundImage, background);
                    }
                    break;
                case BackgroundType.Color:
                    if (m_Brush != null)
                    {
                        g.FillRectangle(m_Brush, background);
                    }
                    break;
            }

            g.Restore(gs);
        }

        public override void Dispose(ICard card, bool disposeDataField)
        {
            // Fields are nulled after disposal so a second Dispose call skips them; the base is
            // disposed last.
            if (m_Image != null)
            {
                m_Image.Dispose();
                m_Image = null;
            }
            if (m_Brush != null)
            {
                m_Brush.Dispose();
                m_Brush = null;
            }
            base.Dispose(card, disposeDataField);
        }
        #endregion
    }
}
