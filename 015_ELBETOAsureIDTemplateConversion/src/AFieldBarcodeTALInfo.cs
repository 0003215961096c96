/*
 * Reads the stored settings of a linear barcode after the common barcode fields: symbology,
 * supplement, sample value and option bits. It then maps them onto the barcode object. The
 * symbology and the supplement length together pick the barcode type, so FromBuffer must run
 * before ToTemplateObject. A non-empty supplement also becomes a separate static text object in
 * m_dataObjects. AFieldBarcodePDFInfo builds on this class and reads its own fields after these
 * ones.
 */
using System.Drawing;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// AFieldBarcodeTALInfo contains the information for a bar code.
    /// </summary>
    public class AFieldBarcodeTALInfo : AFieldBarcodeInfo
    {
        public enum Symbology
        {
            Code39Normal = 0,
            Code39Full,
            UPC_A,
            UPC_E,
            EAN8,
            EAN13,
            BookLan,
            Interleaved2of5,
            CodaBar,
            Code93,
            Code128,
            EAN_UCC128,
            PDF417,
            PostNet,
            symbologyLAST
        };

        /// <summary>
        /// FromBuffer does not fill this field; it skips the 64 stored font bytes instead.
        /// </summary>
        protected LOGFONT font;
        protected uint m_fontColor;
        protected byte m_gain;
        protected float m_magnify;
        protected short m_narrowBarWidth;
        public string m_supplement = "";
        protected Symbology m_Symbology;
        protected int m_TALMask;
        protected string m_Value = "";

        public override int FromBuffer(byte[] inBuffer)
        {
            int offset = base.FromBuffer(inBuffer); // local offset from our base class
            if (offset == -1)
                return -1;

            (offset) += 64; // skip the font block
            // After the skipped font block, the fields come in this fixed order: colour, one gain
            // byte, magnification, narrow bar width, supplement, symbology, option mask and value.
            // Changing one read shifts every read after it.
            m_fontColor = ACardDefs.GetBufferData<uint>(inBuffer, ref offset);
            // A single byte, so the offset moves by one directly instead of through GetBufferData.
            m_gain = inBuffer[offset++]; // read single byte
            m_magnify = ACardDefs.GetBufferData<float>(inBuffer, ref offset);
            m_narrowBarWidth = ACardDefs.GetBufferData<short>(inBuffer, ref offset);
            m_supplement = ACardDefs.GetWangString(inBuffer, ref offset);
            m_Symbology = (Symbology)ACardDefs.GetBufferData<int>(inBuffer, ref offset);
            m_TALMask = ACardDefs.GetBufferData<int>(inBuffer, ref offset);
            m_Value = ACardDefs.GetWangString(inBuffer, ref offset);

            m_bufferLength = offset;

            return offset;
        }

        public override ITemplateObjectVisual ToTemplateObject()
        {
            if (m_templateObject == null)
                m_templateObject = new TemplateObjectBarcode();
            base.ToTemplateObject();

            TemplateObjectBarcode barcodeObject = (TemplateObjectBarcode)m_templateObject;
            barcodeObject.Type = SymbologyToBarcodeType(m_Symbology);
            // Replaces the sample string set by the base class with the stored value.
            barcodeObject.TestString = m_Value;
            // ColorTranslator.FromWin32 reads bkColor as a Win32 COLORREF, so its low byte is the
            // red part.
            barcodeObject.BackColor = ColorTranslator.FromWin32((int) bkColor);

            // A supplement is added twice: once as a static text object, when one can be created,
            // and once as an extra entry in the barcode's data field names.
            if (m_supplement.Length > 0)
            {
                ITemplateObjectVisual supplement = CreateStaticTextTemplateObject(m_supplement);
                if (supplement != null)
                    this.m_dataObjects.Add(supplement);
                barcodeObject.DataFieldNames.Add(m_supplement);
            }


            // Option bits only turn features on: 0x1 for a truncated PDF, 0x10 for quiet zones and
            // 0x20 for a check character. A clear bit leaves the object's current setting as it
            // is.
            if ((m_TALMask & 0x00000001) == 1)
                barcodeObject.CreateTruncatedPDF = true;

            if ((m_TALMask & 0x00000010) == 0x00000010)
                barcodeObject.QuietZones = true;
            if ((m_TALMask & 0x00000020) == 0x00000020) // Verify Checksum
                barcodeObject.CheckCharacter = true;

            return m_templateObject;
        }


        /// <summary>
        /// For EAN-8 and EAN-13 the supplement length also counts. A 2-character supplement picks
        /// the Plus2 type and a 5-character one the Plus5 type; any other length picks the plain
        /// type. PostNet, symbologyLAST and unknown values fall back to Code39.
        /// </summary>
        private BarcodeHelper.BarcodeType SymbologyToBarcodeType(Symbology symbology)
        {
            switch (symbology)
            {
                case Symbology.Code39Full: return BarcodeHelper.BarcodeType.Code39FullASCII;
                case Symbology.Code39Normal: return BarcodeHelper.BarcodeType.Code39;
                case Symbology.Code93: return BarcodeHelper.BarcodeType.Code93;
                case Symbology.Code128: return BarcodeHelper.BarcodeType.Code128;
                case Symbology.EAN13:
                {
                    if (m_supplement.Length == 2)
                        return BarcodeHelper.BarcodeType.UpcEanBarcodeEan13Plus2;
                    if (m_supplement.Length == 5)
                        return BarcodeHelper.BarcodeType.UpcEanBarcodeEan13Plus5;
                    return BarcodeHelper.BarcodeType.UpcEanBarcodeEan13;

                }
                    
                case Symbology.EAN8:
                {
                    if (m_supplement.Length == 2)
                        return BarcodeHelper.BarcodeType.UpcEanBarcodeEan8Plus2;
                    if (m_supplement.Length == 5)
                        return BarcodeHelper.BarcodeType.UpcEanBarcodeEan8Plus5;
                    return BarcodeHelper.BarcodeType.UpcEanBarcodeEan8;
                }
                    
                case Symbology.EAN_UCC128: return BarcodeHelper.BarcodeType.UpcEanBarcodeEan128;
                case Symbology.UPC_A: return BarcodeHelper.BarcodeType.UpcA;
                case Symbology.UPC_E: return BarcodeHelper.BarcodeType.UpcA;
                case Symbology.Interleaved2of5: return BarcodeHelper.BarcodeType.Interleaved2Of5;
                case Symbology.CodaBar: return BarcodeHelper.BarcodeType.Codabar;
                case Symbology.BookLan: return BarcodeHelper.BarcodeType.BookLand;
                case Symbology.PDF417: return BarcodeHelper.BarcodeType.Pdf417;
            }
            return BarcodeHelper.BarcodeType.Code39;
        }
    }
}
