// Stand-in for the AbcnetLib COM library (not served): the linear barcode encoder 011 calls, on
// ZXing.Net.
using System;
using System.Collections.Generic;
using System.Drawing;
using Barcodes;
using ZXing;

namespace AbcnetLib
{
    public class Abcnet
    {
        public string SerialNo { get; set; }

        /// <summary>
        /// The symbology, by name (Code39, Code128, EAN13, UPCA, ...), as the COM variant takes it.
        /// </summary>
        public object CodeType { get; set; } = "Code39";

        public bool AutoCheckdigit { get; set; }

        public bool ShowCheckdigit { get; set; }

        public Color ForeColor { get; set; } = Color.Black;

        public Color BackColor { get; set; } = Color.White;

        public string Caption { get; set; }

        public bool ShowText { get; set; }

        public Font Font { get; set; }

        /// <summary>
        /// Quiet zone on each side, in tens of modules.
        /// </summary>
        public float MarginSize { get; set; }

        public bool BothBearers { get; set; }

        /// <summary>
        /// Bearer bar thickness in inches.
        /// </summary>
        public float BearerSize { get; set; }

        /// <summary>
        /// Unit of BarcodeHeight and BarcodeWidth.
        /// </summary>
        public GraphicsUnit Unit { get; set; } = GraphicsUnit.Document;

        public int BarcodeHeight { get; set; }

        /// <summary>
        /// Width to stretch the symbol to; 0 keeps the width Xunit gives.
        /// </summary>
        public int BarcodeWidth { get; set; }

        /// <summary>
        /// Module width in mils.
        /// </summary>
        public int Xunit { get; set; } = 15;

        public Image Barcode(Graphics g)
        {
            const float dpi = 300f;
            string name = Convert.ToString(CodeType);
            BarcodeFormat format = FormatFor(name);
            ZXing.Common.BitMatrix matrix = BarcodeRenderer.Encode(Caption, format, new Dictionary<EncodeHintType, object>());

            int module = Math.Max(1, (int)(Xunit * dpi / 1000f));
            int height = Math.Max(1, (int)(BarcodeHeight * PixelsPerUnit(dpi)));
            int margin = (int)(MarginSize * 10 * module);
            int bearer = BothBearers ? (int)(BearerSize * dpi) : 0;
            string text = ShowText ? Caption : null;
            int textHeight = (text != null && Font != null) ? (int)Math.Ceiling(Font.GetHeight(dpi)) : 0;

            int barsHeight = Math.Max(1, height - textHeight - 2 * bearer);
            Bitmap bars = BarcodeRenderer.Render(matrix, module, barsHeight, 0, ForeColor, BackColor);
            int width = BarcodeWidth > 0 ? Math.Max(1, (int)(BarcodeWidth * PixelsPerUnit(dpi))) : bars.Width + 2 * margin;
            // The bitmap keeps the screen's resolution, as the library's images do: the caller
            // takes its part of the image by the screen DPI over the image's, so a 300 DPI tag
            // cut the drawing down to the symbol's first third.
            Bitmap bmp = BarcodeRenderer.NewBitmap(width, barsHeight + textHeight + 2 * bearer);
            using (Graphics bg = Graphics.FromImage(bmp))
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                bg.Clear(BackColor);
                bg.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                bg.DrawImage(bars, new Rectangle(margin, bearer, width - 2 * margin, barsHeight));
                if (bearer > 0)
                {
                    bg.FillRectangle(brush, 0, 0, width, bearer);
                    bg.FillRectangle(brush, 0, bearer + barsHeight, width, bearer);
                }
                if (textHeight > 0)
                {
                    StringFormat sf = new StringFormat { Alignment = StringAlignment.Center };
                    bg.PageUnit = GraphicsUnit.Pixel;
                    using (Font font = new Font(Font.FontFamily, Font.SizeInPoints * dpi / 72f, Font.Style, GraphicsUnit.Pixel))
                        bg.DrawString(text, font, brush, new RectangleF(0, barsHeight + 2 * bearer, width, textHeight), sf);
                }
            }
            bars.Dispose();
            return bmp;
        }

        private float PixelsPerUnit(float dpi)
        {
            switch (Unit)
            {
                case GraphicsUnit.Inch: return dpi;
                case GraphicsUnit.Millimeter: return dpi / 25.4f;
                case GraphicsUnit.Point: return dpi / 72f;
                case GraphicsUnit.Document: return dpi / 300f;
                default: return 1f;
            }
        }

        /// <summary>
        /// The symbology a type name means; the name may be any of the caller's spellings.
        /// </summary>
        private static BarcodeFormat FormatFor(string name)
        {
            name = name.ToLowerInvariant();
            if (name.Contains("128")) return BarcodeFormat.CODE_128;
            if (name.Contains("39")) return BarcodeFormat.CODE_39;
            if (name.Contains("93")) return BarcodeFormat.CODE_93;
            if (name.Contains("codabar")) return BarcodeFormat.CODABAR;
            if (name.Contains("2of5") || name.Contains("twooffive")) return BarcodeFormat.ITF;
            if (name.Contains("ean13") || name.Contains("isbn") || name.Contains("bookland")) return BarcodeFormat.EAN_13;
            if (name.Contains("ean8")) return BarcodeFormat.EAN_8;
            if (name.Contains("upca")) return BarcodeFormat.UPC_A;
            if (name.Contains("upce")) return BarcodeFormat.UPC_E;
            return BarcodeFormat.CODE_128;
        }
    }
}
