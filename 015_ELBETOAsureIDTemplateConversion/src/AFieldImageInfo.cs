/*
 * Parses an image field (logo, photo or signature) from a template buffer and converts it into an
 * image template object. FromBuffer reads embedded bitmap bytes only for non-reference fields,
 * then the display bytes, and reads a rotation only for newer files. ToTemplateObject either
 * clones the image object of a referenced field or creates a new one, runs the shared base
 * conversion, and then applies the type, data-field registration, rotation, chroma key,
 * transparency and aspect settings. FileHeader must be set before FromBuffer, because the rotation
 * read depends on its version.
 */
using System.Drawing;
using ELBETO.AsureID.Core;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// Image Field info (virtutal object)
    /// </summary>
    public class AFieldImageInfo : AFieldInfo
    {
        public enum ImageType : int
        {
            LOGO = 0, PHOTO, SIGNATURE
        }
        public byte chromaKey;
        public byte nTransparency;
        public ImageType m_type;
        public byte m_dbEntry;
        public bool keepRatio;
        public int m_rotation;
        public Image theImage;

        public override int FromBuffer(byte[] inBuffer)
        {
            int k = base.FromBuffer(inBuffer);
            if (k == -1)
            {
                return -1;
            }

            if (!this.IsReferenceField)
            {
                WangRef wref = new WangRef();
                wref.FromBuffer(inBuffer, k);
                // The image block is a 4-byte prefix followed by length bytes, and the length must
                // fit in what remains after the prefix. Example: a 100-byte buffer with k at 40
                // allows at most 56 bytes.
                if (wref.length < 0 || wref.length > inBuffer.Length - k - 4)
                {
                    m_templateErrors.Add(new TemplateError(ErrorSeverity.TemplateCorrupt, Module.ObjectData, this.name, "Image length out of range, corrupt template", ""));
                    m_isValidObject = false;
                    return -1;
                }
                if (wref.length > 0)
                {
                    GetBitMap(wref);
                }
                // The cursor skips the prefix and the image bytes even when the length is zero.
                k += (wref.length + 4);
            }

            chromaKey = inBuffer[k++];
            nTransparency = inBuffer[k++];

            byte bType = inBuffer[k++];

            // An out-of-range type only logs a minor error: m_type keeps its prior value, LOGO by
            // default, and parsing continues.
            if (bType >= 0 && bType <= 2)
            {
                m_type = (ImageType)bType;
            }
            else
            {
                m_templateErrors.Add(new TemplateError(ErrorSeverity.Minor, Module.ObjectData, this.name, "Image Type not valid", ""));
            }

            m_dbEntry = inBuffer[k++];
            keepRatio = ((inBuffer[k++] == 0) ? false : true);

            // Rotation is an int in hundredths of a degree. It is present only in files newer than
            // the version that MakeVersion(4, 5) builds.
            if (m_fileHeader.version > ACardDefs.MakeVersion(4, 5))
            {
                m_rotation = ACardDefs.GetBufferData<int>(inBuffer, k);
                k += sizeof(int);
            }

            m_bufferLength = k;

            return k;
        }
        public override ITemplateObjectVisual ToTemplateObject()
        {
            if (m_templateObject == null)
            {
                // A reference field reuses a clone of the referenced field's template object, and
                // only when that clone is an image object.
                if (this.IsReferenceField)
                {
                    if (objectReferenced != null)
                    {
                        ITemplateObjectVisual orefTo = objectReferenced.TemplateObject;

                        if (typeof(ITemplateDataContainer).IsAssignableFrom(orefTo.GetType()))
                        {
                            ITemplateDataContainer odc = ((ITemplateDataContainer)orefTo).CreateClone();

                            if (typeof(TemplateObjectImage).IsAssignableFrom(odc.GetType()))
                            {
                                m_templateObject = odc as TemplateObjectImage;
                            }
                        }
                    }
                }
                else
                {
                    m_templateObject = new TemplateObjectImage();
                }
            }

            // The base call comes after creation so the base keeps this image object and applies
            // the shared colours, bounds and visibility to it.
            base.ToTemplateObject();

            TemplateObjectImage img = m_templateObject as TemplateObjectImage;
            img.DataFieldManager = m_dfm;

            if (m_type == ImageType.LOGO)
            {
                img.FieldType = DataFieldType.Logo;

                if (this.IsReferenceField)
                {
                    // Because of the exact-type check, a subclass such as AFieldDocumentData never
                    // supplies its image here.
                    if (objectReferenced != null && typeof(AFieldImageInfo) == objectReferenced.GetType())
                    {
                        img.OriginalImage = (objectReferenced as AFieldImageInfo).theImage;                        
                    }
                }
                else
                {
                    img.OriginalImage = theImage;
                }
            }

            else if (m_type == ImageType.PHOTO || m_type == ImageType.SIGNATURE)
            {
                if (m_type == ImageType.PHOTO)
                {
                    img.FieldType = DataFieldType.Photo;
                }
                else if (m_type == ImageType.SIGNATURE)
                {
                    img.FieldType = DataFieldType.Signature;
                }

                // add the field to the template... otherwise it will reference a conditional card field.

                if (!this.IsReferenceField)
                {
                    // The photo or signature is registered as a data field under its own name, so
                    // the image binds to that field.
                    img.FieldName = this.name;
                    img.DataFieldManager.CreateAndAddDataField(img.FieldType, this.name, null, null, "", "", false);
                }
            }

            // rotation                        
            img.Rotation = ConvertRotation(this.m_rotation);

            // chroma key
            if (chromaKey != 0xFF)
            {
                // A value of 0xFF means no chroma key, so the property is left unchanged.
                img.ChromaKey = chromaKey;
            }
            // transparency 
            img.Transparency = nTransparency * 100;
            
            // keep ratio
            img.MaintainAspect = keepRatio;

            return m_templateObject;
        }

        /// <summary>
        /// Divides by 100, wraps negatives once by adding 360, and picks quarter-turn bands.
        /// Example: 9000 gives 90 and Clockwise90, and -9000 gives 270 and Clockwise270. Zero,
        /// values of 315 or more, and values still negative after wrapping give None.
        /// </summary>
        private ImageRotation ConvertRotation(int degrees)
        {
            degrees = degrees / 100;  // centidegree 
            if (degrees < 0)
            {
                degrees = degrees + 360;
            }
            ImageRotation rotation;
            if (degrees > 0 && degrees < 45)
            {
                rotation = ImageRotation.None;
            }
            else if (degrees >= 45 && degrees < 135)
            {
                rotation = ImageRotation.Clockwise90;
            }
            else if (degrees >= 135 && degrees < 225)
            {
                rotation = ImageRotation.Clockwise180;
            }
            else if (degrees >= 224 && degrees < 315)
            {
                rotation = ImageRotation.Clockwise270;
            }
            else
            {
                rotation = ImageRotation.None;
            }

            return rotation;
        }

        /// <summary>
        /// Leaves theImage null when the reference holds no data or claims more bytes than it has.
        /// Otherwise it decodes the first length bytes as a Bitmap.
        /// </summary>
        private void GetBitMap(WangRef wref)
        {
            if (wref == null || wref.data == null || wref.data.Length == 0 || wref.length > wref.data.Length)
            {
                theImage = null;
                return;
            }
            System.IO.MemoryStream memory = new System.IO.MemoryStream(wref.data, 0, wref.length);
            theImage = new Bitmap(memory);
        }
    }
}
