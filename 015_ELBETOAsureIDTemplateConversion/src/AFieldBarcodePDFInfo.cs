/*
 * Adds PDF417 limits on top of the TAL barcode. It reads four shorts after the TAL fields. After
 * the base conversion it sets the type to Pdf417 and copies the column and row limits.
 */
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// AFieldBarcodePDFInfo is used for a PDF417 barcode.
    /// </summary>
    public class AFieldBarcodePDFInfo : AFieldBarcodeTALInfo
    {
        protected short m_maxColumn;
        protected short m_maxRow;
        protected short m_moduleH;
        protected short m_moduleW;

        public override int FromBuffer(byte[] inBuffer)
        {
            int offset = base.FromBuffer(inBuffer); // local offset from our base class
            if (offset == -1)
                return -1;

            // Module height and width are parsed too, but only the column and row limits are
            // copied to the barcode object.
            m_maxColumn = ACardDefs.GetBufferData<short>(inBuffer, ref offset);
            m_maxRow = ACardDefs.GetBufferData<short>(inBuffer, ref offset);
            m_moduleH = ACardDefs.GetBufferData<short>(inBuffer, ref offset);
            m_moduleW = ACardDefs.GetBufferData<short>(inBuffer, ref offset);

            m_bufferLength = offset;

            return offset;
        }

        public override ITemplateObjectVisual ToTemplateObject()
        {
            if (m_templateObject == null)
                m_templateObject = new TemplateObjectBarcode();
            base.ToTemplateObject();

            TemplateObjectBarcode barcodeObject = (TemplateObjectBarcode)m_templateObject;
            // Set after the base call, so it replaces whatever type SymbologyToBarcodeType chose.
            barcodeObject.Type = BarcodeHelper.BarcodeType.Pdf417;

            barcodeObject.MaxDataColumns = m_maxColumn;
            barcodeObject.MaxDataRows = m_maxRow;
            
            return m_templateObject;
        }
    }
}
