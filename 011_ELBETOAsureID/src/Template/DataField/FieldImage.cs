/*
 * Stores a picture as a byte array in a template field and converts between that array and a
 * System.Drawing Image. SetImage encodes an image as PNG and stores the bytes; GetImage reads the
 * bytes back and decodes whatever image format they hold. The field has no text form, so its
 * display values are empty and its width is zero. The data layer sees it as a binary column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Core.Properties;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template.DataField
{
    public class FieldImage : TemplateField<Byte[]>
    {

        /// <summary>
        /// A single shared 10x10 bitmap that GetUndefinedDisplayValue returns to every caller, so
        /// disposing of it or drawing on it affects them all.
        /// </summary>
        public static Image DEFAULT_VALUE = new System.Drawing.Bitmap(10, 10);
        /// <summary>
        /// Only stored and exposed here; SetImage encodes PNG whatever this is set to.
        /// </summary>
        private CardData.DataSource.ImageFormat _imageFormat = CardData.DataSource.ImageFormat.JPG;
        public FieldImage()
        {
        }

        public FieldImage(uint id, ICardRecordManager cardRecordManager) :
            base(id, cardRecordManager, DataFieldType.Image)
        {
        }

        public FieldImage(uint id, ICardRecordManager cardRecordManager, string name) :
            base(id, cardRecordManager, DataFieldType.Image, name)
        {
        }

        public Image GetImage(DataFieldManager dataFieldManager)
        {
            // The outer catch turns every failure into null, including the exception thrown below
            // for bytes that can't be decoded. A null result can therefore mean no value,
            // unreadable bytes or a failed read.
            try
            {
                Byte[] imageResult = GetTypedValue(dataFieldManager);
                if (imageResult != null)
                {
                    try
                    {
                        // The stream stays open for the life of the image, as GDI+ requires.
                        System.IO.MemoryStream ms = new System.IO.MemoryStream(imageResult);
                        // Create an image
                        return Image.FromStream(ms);
                    }
                    catch
                    {
                        throw new Exception("Unable to create an image from database field.");
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public void SetImage(DataFieldManager dataFieldManager, Image imageVal)
        {
            // A null image is ignored and the stored bytes stay as they were, so a null cannot
            // clear the field.
            if (imageVal != null)
            {
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    // The image is encoded into memory, and the stream is disposed of after
                    // ToArray copies its bytes out.
                    imageVal.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                    SetTypedValue(dataFieldManager, memoryStream.ToArray());
                }
            }
        }


        public CardData.DataSource.ImageFormat ImageFormat
        {
            get { return _imageFormat; }
            set { _imageFormat = value; }
        }

        /// <summary>
        /// Always 0, and assignments are ignored, because an image has no character width.
        /// </summary>
        public override int MaxChars
        {
            get
            {
                return 0;
            }
            set { }
        }

        public override string GetFormattedDisplayValue(DataFieldManager dataFieldManager)
        {
            return "";
        }

        public override string DefaultDisplayValue
        {
            get
            {
                return "";
            }
        }

        public override object GetUndefinedDisplayValue()
        {
            return DEFAULT_VALUE;
        }

        public override IDataFieldDefinition CreateDataFieldDefinition()
        {
            BinaryField dataFieldDefinition;
            // Uses the same naming rule as the other fields: DBName when it is set, otherwise
            // Name.
            if (this.DBName.Equals(string.Empty))
                dataFieldDefinition = new BinaryField(this.Name, this.ID);
            else
                dataFieldDefinition = new BinaryField(this.DBName, this.ID);
            dataFieldDefinition.AllowDuplicates = !this.IsUnique;
            dataFieldDefinition.IsReadOnly = this.IsReadOnlyField;
            return dataFieldDefinition;
        }

        public static List<DbType> SupportedDBTypes
        {
            get
            {
                // Object and Binary columns are accepted, and Binary is preferred.
                return new List<DbType>(new DbType[] { DbType.Object, DbType.Binary });
            }
        }

        public static DbType PreferredDBType
        {
            get
            {
                return DbType.Binary;
            }
        }
    }
}
