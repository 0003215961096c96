/*
 * Parses the fields shared by all barcode kinds, which follow the base field record, and maps them
 * onto a TemplateObjectBarcode. Derived barcode classes call FromBuffer first and go on reading
 * from the offset it returns. They also call ToTemplateObject first, then set the barcode type and
 * add their own settings. A -1 from the base read means failure and is passed on unchanged.
 */
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// AFieldBarcodeInfo contains the info for a standard group of datastripes
    /// </summary>
    public class AFieldBarcodeInfo : AFieldInfo
    {
        /// <summary>
        /// Created up front so that FromBuffer can fill it and ToTemplateObject can copy its names
        /// into DataFieldNames.
        /// </summary>
        public AFieldsGroupInfo m_fieldsGroup = new AFieldsGroupInfo(); 
        protected int m_compression;
        protected short m_errorLevel;
        protected int m_maskBits;


        /// <summary>
        /// Bit flags tested against m_maskBits. This class tests only BF_INVISIBLE and
        /// BF_AUTOSCALE.
        /// </summary>
        public enum Modifiers
        {
            BF_KPLANE = 0x00000001,
            BF_INVISIBLE = 0x00000040,
            BF_AUTOSCALE = 0x00000400
        };

        public enum Orient { horizontal = 0, vertival90 = 1, upsidedown = 2, vertical270 = 3 };

        protected Orient m_Orient;

        public override int FromBuffer(byte[] inBuffer)
        {
            int offset = base.FromBuffer(inBuffer);
            if (offset == -1)
                return -1;

            // The reads must follow the stored layout in this order: the field group, compression
            // (int), error level (short), mask bits (int) and orientation (int).
            offset = m_fieldsGroup.FromBuffer(inBuffer, offset);
            m_compression = ACardDefs.GetBufferData<int>(inBuffer, ref offset);
            m_errorLevel = ACardDefs.GetBufferData<short>(inBuffer, ref offset);
            m_maskBits = ACardDefs.GetBufferData<int>(inBuffer, ref offset);
            m_Orient = (Orient)ACardDefs.GetBufferData<int>(inBuffer, ref offset);

            m_bufferLength = offset;
            
            return offset;
        }

        public override ITemplateObjectVisual ToTemplateObject()
        {
            if (m_templateObject == null)
                m_templateObject = new TemplateObjectBarcode();
            base.ToTemplateObject();
            TemplateObjectBarcode barcodeObject = (TemplateObjectBarcode)m_templateObject;
            barcodeObject.FieldName = name;
            barcodeObject.DataFieldManager = m_dfm;
            // Placeholder sample data. TAL barcodes replace it with their stored value.
            barcodeObject.TestString =  "0123456789";
            m_fieldsGroup.AddToStringList(barcodeObject.DataFieldNames);
            barcodeObject.DatastripCompressionLevel = m_compression;
            // An error level outside 25–50 falls back to 25. For example, 40 is kept and 10
            // becomes 25.
            if (m_errorLevel >= 25 && m_errorLevel <= 50)
                barcodeObject.DatastripErrorCorrection = (int)m_errorLevel;
            else
                barcodeObject.DatastripErrorCorrection = 25;

            // An orientation value outside the enum leaves Rotation unchanged.
            switch (m_Orient)
            {
                case Orient.horizontal : barcodeObject.Rotation = TemplateObjectBarcode.RotationValue.RotationNone; break;
                case Orient.upsidedown : barcodeObject.Rotation = TemplateObjectBarcode.RotationValue.Rotation180; break;
                case Orient.vertival90 : barcodeObject.Rotation = TemplateObjectBarcode.RotationValue.Rotation90; break;
                case Orient.vertical270 : barcodeObject.Rotation = TemplateObjectBarcode.RotationValue.Rotation270; break;
            }

            if ((m_maskBits & (int) Modifiers.BF_INVISIBLE) == (int)Modifiers.BF_INVISIBLE)
                barcodeObject.Visibility = FieldVisibility.Invisible;
            else
                barcodeObject.Visibility = FieldVisibility.Visible;

            // If m_maskBits is 0x440, both the invisible bit and the auto-scale bit are set, so
            // the barcode is hidden and reduced to fit.
            barcodeObject.ReduceToFit = (m_maskBits & (int)Modifiers.BF_AUTOSCALE) == (int)Modifiers.BF_AUTOSCALE;

            return m_templateObject;
        }
    }
}
