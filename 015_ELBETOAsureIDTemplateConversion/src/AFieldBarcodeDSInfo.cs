/*
 * Reads the DataStrip settings that come after the common barcode fields. It then marks the
 * barcode object built by the base classes as a DataStrip type and applies its feature sizes.
 */
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// AFieldBarcodeDSInfo contains the information for a DataStrip barcode.
    /// </summary>
    public class AFieldBarcodeDSInfo : AFieldBarcodeInfo
    {
        protected ushort m_DPI;
        protected ushort m_featureX;
        protected ushort m_featureY;

        public override int FromBuffer(byte[] inBuffer)
        {
            int offset = base.FromBuffer(inBuffer); // local offset from our base class
            if (offset == -1)
                return -1;

            // Three ushorts follow the base fields. ToTemplateObject copies only the two feature
            // sizes to the barcode object; m_DPI is not copied.
            m_DPI = ACardDefs.GetBufferData<ushort>(inBuffer, ref offset);
            m_featureX = ACardDefs.GetBufferData<ushort>(inBuffer, ref offset);
            m_featureY = ACardDefs.GetBufferData<ushort>(inBuffer, ref offset);

            m_bufferLength = offset;

            return offset;
        }

        public override ITemplateObjectVisual ToTemplateObject()
        {
            // Creating the barcode object before calling the base means the cast to
            // TemplateObjectBarcode succeeds all along the class chain.
            if (m_templateObject == null)
                m_templateObject = new TemplateObjectBarcode();
            base.ToTemplateObject();
            TemplateObjectBarcode barcodeObject = (TemplateObjectBarcode)m_templateObject;
            barcodeObject.Type = BarcodeHelper.BarcodeType.DataStrip;

            // Feature sizes above 6 are ignored, and the object keeps its current value.
            if (m_featureX >= 0 && m_featureX <= 6)
                barcodeObject.DatastripFeatureLength = (int)m_featureX;

            if (m_featureY >= 0 && m_featureY <= 6)
                barcodeObject.DatastripFeatureWidth = (int)m_featureY;

            return m_templateObject;
        }
    }
}
