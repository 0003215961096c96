// Stand-in for the AbcnetpdfLib COM library (not served): the PDF417 encoder 011 calls, on ZXing.Net.
using System;
using System.Collections.Generic;
using System.Drawing;
using Barcodes;
using ZXing;
using ZXing.PDF417.Internal;


namespace AbcnetpdfLib
{
    public class Abcnetpdf
    {
        /// <summary>
        /// bSmall is the truncated (compact) symbol.
        /// </summary>
        public enum bCode { bNormal, bSmall }

        public string SerialNo { get; set; }

        public Color BackColor { get; set; } = Color.White;

        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>
        /// Data columns; 0 lets the encoder choose.
        /// </summary>
        public int Columns { get; set; }

        /// <summary>
        /// Error correction level 0 to 8.
        /// </summary>
        public int SecurityLevel { get; set; } = 2;

        /// <summary>
        /// Quiet zone in modules.
        /// </summary>
        public float BorderWidth { get; set; }

        public string Caption { get; set; }

        public bCode CodeType { get; set; }

        /// <summary>
        /// Compaction mode the symbol starts in; the encoder switches modes as the data needs.
        /// </summary>
        public int StartMode { get; set; }

        /// <summary>
        /// Module width in mils.
        /// </summary>
        public int Xunit { get; set; } = 15;

        public Image Barcode(Graphics g)
        {
            Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
            hints[EncodeHintType.ERROR_CORRECTION] = (PDF417ErrorCorrectionLevel)Math.Max(0, Math.Min(8, SecurityLevel));
            hints[EncodeHintType.PDF417_COMPACT] = CodeType == bCode.bSmall;
            if (Columns > 0)
                hints[EncodeHintType.PDF417_DIMENSIONS] = new Dimensions(Columns, Columns, 3, 90);
            int module = Math.Max(1, Xunit * 300 / 1000);
            return BarcodeRenderer.Render(BarcodeRenderer.Encode(Caption, BarcodeFormat.PDF_417, hints), module, module, (int)(BorderWidth * module), ForeColor, BackColor);
        }
    }
}
