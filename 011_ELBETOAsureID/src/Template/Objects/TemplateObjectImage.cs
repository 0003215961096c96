/*
 * Holds and draws one card image: either a fixed image kept in the template as Base64 text or,
 * when the object is bound to an image data field that yields an image, that field's image. Each
 * visual setter raises a properties-changed notification only when the value really changes, so
 * listeners redraw once per edit. DrawContent copies the image into a bitmap, turns it by quarter
 * turns, fits it into the bounds through GetImageRect, and applies inversion, transparency and a
 * chroma key through one ImageAttributes. RotateBounds keeps the object's box in step with a
 * rotation that swaps width and height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using ELBETO.AsureID.Enums;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template.DataField;
using DataSourceImageFormat = ELBETO.AsureID.CardData.DataSource.ImageFormat;

namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// A card image object: a fixed image kept in the template, or the image of an image data
    /// field (photo, signature, fingerprint), drawn rotated, aligned and keyed inside its bounds.
    /// </summary>
    public class TemplateObjectImage : TemplateObjectDataContainer, ITemplateObjImage
    {
        /// <summary>
        /// Stored template image; the Image getter may return the field's image instead, but
        /// Base64Image, Clone and Dispose all act on this field alone.
        /// </summary>
        private Image m_image = null;
        /// <summary>
        /// Null means no separate original was kept, and OriginalImage then falls back to m_image.
        /// </summary>
        private Image m_originalImage = null;
        private bool m_maintainAspect = true;
        private int m_transparency = 0;
        /// <summary>
        /// The default of -1 leaves chroma keying off until a colour is set.
        /// </summary>
        private int m_chromaKey = -1;
        private bool m_invertImage = false;
        private ImageRotation m_rotation = ImageRotation.None;
        private ContentVerticalAlignment m_verticalAlignment = ContentVerticalAlignment.Center;
        private ContentHorizontalAlignment m_horizontalAlignment = ContentHorizontalAlignment.Center;
        /// <summary>
        /// Starts from the background object's default format, so both object types encode their
        /// stored images alike unless this is changed.
        /// </summary>
        private DataSourceImageFormat m_imageFormat = TemplateObjectBackground.DEFAULT_IMAGE_FORMAT;
        private Size m_roundedCornerSize = Size.Empty;

        public TemplateObjectImage()
        {
            // The parameterless constructor, which XML deserialisation needs, sets the field type
            // itself; the other constructor hands it to the base.
            m_FieldType = DataFieldType.Image;
        }

        public TemplateObjectImage(DataFieldManager dataFieldManager, string fieldName, DataFieldType fieldType)
            : base(fieldName, fieldType, dataFieldManager)
        {
        }

        /// <summary>
        /// The image shown; for a data bound object, the image of its field when one is set.
        /// </summary>
        [XmlIgnore]
        public Image Image
        {
            get
            {
                // The field image wins only when the object is bound to an image field, a manager
                // is there to resolve it and the field returns an image; a bound field with no
                // value yet still shows the stored template image.
                FieldImage imageField = InternalDataField as FieldImage;
                if (imageField != null && DataFieldManager != null)
                {
                    Image fieldImage = imageField.GetImage(DataFieldManager);
                    if (fieldImage != null)
                        return fieldImage;
                }
                return m_image;
            }
            set
            {
                // Compares references, so assigning the same Image instance again raises no change
                // event.
                if (m_image != value)
                {
                    m_image = value;
                    FirePropertiesChanged(false);
                }
            }
        }

        /// <summary>
        /// The image as loaded, before cropping or editing.
        /// </summary>
        [XmlIgnore]
        public Image OriginalImage
        {
            // Callers get the current image when no separate original was kept.
            get { return m_originalImage ?? m_image; }
            // Setting the original also replaces the shown image through the Image setter, which
            // fires the change event when the reference differs.
            set { m_originalImage = value; Image = value; }
        }

        [ReadOnly(true)]
        public string Base64Image
        {
            get
            {
                // Encodes only the stored image, never the field image, in the container format
                // mapped from ImageFormat; no image gives an empty string.
                return (m_image != null) ? ImageConverter.ToBase64String(m_image, ImageConverter.GetSystemImageFormatForDataSourceImageFormat(ImageFormat)) : "";
            }
            set
            {
                // Null or empty text clears the image; otherwise the decoded image is assigned to
                // m_image directly, so no change event is raised.
                m_image = string.IsNullOrEmpty(value) ? null : ImageConverter.FromBase64String(value);
            }
        }

        public DataSourceImageFormat ImageFormat
        {
            get { return m_imageFormat; }
            set { m_imageFormat = value; }
        }

        public bool MaintainAspect
        {
            get { return m_maintainAspect; }
            set { if (m_maintainAspect != value) { m_maintainAspect = value; FirePropertiesChanged(false); } }
        }

        /// <summary>
        /// Transparency in percent, 0 opaque.
        /// </summary>
        public int Transparency
        {
            get { return m_transparency; }
            set { if (m_transparency != value) { m_transparency = value; FirePropertiesChanged(false); } }
        }

        /// <summary>
        /// ARGB of the colour drawn transparent, -1 for none.
        /// </summary>
        public int ChromaKey
        {
            get { return m_chromaKey; }
            set { if (m_chromaKey != value) { m_chromaKey = value; FirePropertiesChanged(false); } }
        }

        public bool InvertImage
        {
            get { return m_invertImage; }
            set { if (m_invertImage != value) { m_invertImage = value; FirePropertiesChanged(false); } }
        }

        public ImageRotation Rotation
        {
            get { return m_rotation; }
            set { if (m_rotation != value) { m_rotation = value; FirePropertiesChanged(false); } }
        }

        public ContentVerticalAlignment VerticalAlignment
        {
            get { return m_verticalAlignment; }
            set { if (m_verticalAlignment != value) { m_verticalAlignment = value; FirePropertiesChanged(false); } }
        }

        public ContentHorizontalAlignment HorizontalAlignment
        {
            get { return m_horizontalAlignment; }
            set { if (m_horizontalAlignment != value) { m_horizontalAlignment = value; FirePropertiesChanged(false); } }
        }

        /// <summary>
        /// Size of the rounded corners the image is clipped to; empty for square corners.
        /// </summary>
        public Size RoundedCornerSize
        {
            get { return m_roundedCornerSize; }
            set { if (m_roundedCornerSize != value) { m_roundedCornerSize = value; FirePropertiesChanged(false); } }
        }

        [XmlIgnore]
        public bool IsReadOnly
        {
            // Read-only state lives on the bound data field: an unbound object always reports
            // false and ignores sets.
            get { return InternalDataField != null && InternalDataField.IsReadOnlyField; }
            set
            {
                if (InternalDataField != null)
                    InternalDataField.IsReadOnlyField = value;
            }
        }

        public static int ImageRotationToDegrees(ImageRotation rotation)
        {
            // Treats the enum value as a count of quarter turns: a value of 3 gives 270 degrees.
            return 90 * (int)rotation;
        }

        /// <summary>
        /// Turns the bounds about their centre when a rotation change swaps width and height.
        /// </summary>
        public void RotateBounds(ImageRotation oldRotation, ImageRotation newRotation)
        {
            // The XOR of the two quarter-turn counts has its low bit set only when one rotation is
            // upright and the other sideways; 1 to 3 gives 2, low bit 0, so the box stays, while 0
            // to 1 gives 1 and the box is turned.
            if ((((int)oldRotation ^ (int)newRotation) & 1) == 0)
                return;
            Rectangle r = BoundingRect;
            Point centre = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            // Swaps width and height about the same centre: a 100 by 40 box at (0,0) has centre
            // (50,20) and becomes 40 by 100 at (30,-30).
            m_rectObject = new Rectangle(centre.X - r.Height / 2, centre.Y - r.Width / 2, r.Height, r.Width);
            // The only notification in this class raised with true, as this is the one change that
            // moves the bounds.
            FirePropertiesChanged(true);
        }

        public override object Clone()
        {
            TemplateObjectImage cloned = (TemplateObjectImage)base.Clone();
            // Each image goes through ImageConverter.CloneImage rather than keeping the reference,
            // because Dispose frees m_image and a shared instance would be freed for both objects.
            cloned.m_image = (m_image != null) ? ImageConverter.CloneImage(m_image) : null;
            cloned.m_originalImage = (m_originalImage != null) ? ImageConverter.CloneImage(m_originalImage) : null;
            return cloned;
        }

        public override void DrawContent(CardSideRenderInfo renderInfo, params object[] args)
        {
            // A hidden object draws nothing in this mode, not even its fill or frame.
            if (!IsObjectVisibleInMode(renderInfo.CardSide.DisplayMode))
                return;

            Graphics g = renderInfo.GraphicsContext;
            Rectangle bounds = BoundingRect;
            // Fill goes first so the image, placeholder and frame are drawn over it.
            if (m_brushFill != null)
                g.FillRectangle(m_brushFill, bounds);

            Image image = Image;
            if (image != null && bounds.Width > 0 && bounds.Height > 0)
            {
                // Rotating a copy leaves the stored or field image untouched.
                using (Bitmap bmp = new Bitmap(image))
                {
                    switch (Rotation)
                    {
                        case ImageRotation.Rotate90: bmp.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                        case ImageRotation.Rotate180: bmp.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                        case ImageRotation.Rotate270: bmp.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
                    }
                    // The fit is worked out after rotation, so a sideways image is measured with
                    // its swapped size.
                    Rectangle dest = GetImageRect(bmp.Size, bounds);
                    using (ImageAttributes attributes = new ImageAttributes())
                    {
                        ColorMatrix matrix = new ColorMatrix();
                        if (InvertImage)
                        {
                            // Inversion maps each colour channel c to 1 minus c: the -1 diagonal
                            // negates it and the translation row adds 1; alpha is left alone.
                            matrix.Matrix00 = matrix.Matrix11 = matrix.Matrix22 = -1f;
                            matrix.Matrix40 = matrix.Matrix41 = matrix.Matrix42 = 1f;
                        }
                        // Transparency is clamped to 0..100 and turned into an alpha scale: 30
                        // gives 0.7, while 150 is treated as 100 and gives 0, fully transparent.
                        matrix.Matrix33 = 1f - Math.Max(0, Math.Min(100, Transparency)) / 100f;
                        attributes.SetColorMatrix(matrix);
                        if (ChromaKey != -1)
                        {
                            Color key = Color.FromArgb(ChromaKey);
                            // The same colour as low and high key makes only that exact colour
                            // transparent.
                            attributes.SetColorKey(key, key);
                        }
                        // Mono's libgdiplus draws an image with attributes at device pixels
                        // whatever the page unit: there the attributes go onto a copy first. The
                        // copy is left to the collector, as a print page reads it when it ends.
                        if (Type.GetType("Mono.Runtime") != null && g.PageUnit != GraphicsUnit.Pixel)
                        {
                            Bitmap applied = new Bitmap(bmp.Width, bmp.Height);
                            using (Graphics ag = Graphics.FromImage(applied))
                                ag.DrawImage(bmp, new Rectangle(Point.Empty, bmp.Size), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, attributes);
                            g.DrawImage(applied, dest);
                        }
                        else
                            g.DrawImage(bmp, dest, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, attributes);
                    }
                }
            }
            else if (renderInfo.CardSide.DisplayMode == CardMode.Design || renderInfo.CardSide.DisplayMode == CardMode.DesignPreview)
            {
                // Placeholder drawn by the base so an empty or zero-sized object stays visible
                // while designing.
                base.DrawContent(renderInfo, args);
            }

            // Frame drawn last, over image and placeholder, and only when both a pen exists and
            // HasFrame is set.
            if (m_penFrame != null && HasFrame)
                g.DrawRectangle(m_penFrame, bounds);
        }

        private Rectangle GetImageRect(Size imageSize, Rectangle bounds)
        {
            // Without aspect keeping the image stretches to fill; a zero-sized image also returns
            // the bounds, avoiding a division by zero below.
            if (!MaintainAspect || imageSize.Width == 0 || imageSize.Height == 0)
                return bounds;
            // The smaller scale fits both ways: a 400 by 200 image in a 100 by 100 box scales by
            // 0.25 to 100 by 50, and centred vertically it starts 25 down.
            float scale = Math.Min((float)bounds.Width / imageSize.Width, (float)bounds.Height / imageSize.Height);
            Size size = new Size((int)(imageSize.Width * scale), (int)(imageSize.Height * scale));
            int x = bounds.X, y = bounds.Y;
            // Left and Top add no offset, as does any alignment value not tested here.
            if (HorizontalAlignment == ContentHorizontalAlignment.Center) x += (bounds.Width - size.Width) / 2;
            else if (HorizontalAlignment == ContentHorizontalAlignment.Right) x += bounds.Width - size.Width;
            if (VerticalAlignment == ContentVerticalAlignment.Center) y += (bounds.Height - size.Height) / 2;
            else if (VerticalAlignment == ContentVerticalAlignment.Bottom) y += bounds.Height - size.Height;
            return new Rectangle(new Point(x, y), size);
        }

        public override void Dispose(ICard card, bool disposeDataField)
        {
            if (m_image != null)
            {
                // Frees the stored image and clears the reference before the base releases the
                // rest.
                m_image.Dispose();
                m_image = null;
            }
            base.Dispose(card, disposeDataField);
        }
    }
}
