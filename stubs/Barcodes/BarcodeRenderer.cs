// Shared by the barcode stand-ins: turns a ZXing bit matrix into a bitmap.
using System;
using System.Collections.Generic;
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace Barcodes
{
    internal static class BarcodeRenderer
    {
        /// <summary>
        /// Encodes the text with no quiet zone; ZXing's WriterException reports text it cannot encode.
        /// No text gives a blank symbol (one empty module) rather than an error.
        /// </summary>
        internal static BitMatrix Encode(string text, BarcodeFormat format, IDictionary<EncodeHintType, object> hints)
        {
            if (string.IsNullOrEmpty(text))
                return new BitMatrix(1, 1);
            hints[EncodeHintType.MARGIN] = 0;
            return new MultiFormatWriter().encode(text, format, 0, 0, hints);
        }

        /// <summary>
        /// Draws each module as a moduleWidth x rowHeight block, inside a quiet zone of margin pixels.
        /// </summary>
        internal static Bitmap Render(BitMatrix matrix, int moduleWidth, int rowHeight, int margin, Color fore, Color back)
        {
            Bitmap bmp = NewBitmap(matrix.Width * moduleWidth + 2 * margin, matrix.Height * rowHeight + 2 * margin);
            using (Graphics g = Graphics.FromImage(bmp))
            using (SolidBrush brush = new SolidBrush(fore))
            {
                g.Clear(back);
                for (int y = 0; y < matrix.Height; y++)
                {
                    for (int x = 0; x < matrix.Width; x++)
                    {
                        if (matrix[x, y])
                            g.FillRectangle(brush, margin + x * moduleWidth, margin + y * rowHeight, moduleWidth, rowHeight);
                    }
                }
            }
            return bmp;
        }

        /// <summary>
        /// A bitmap at the screen's resolution, as the libraries' images are: the caller takes its
        /// part of the image by the screen DPI over the image's, infinite for a new bitmap's 0.
        /// </summary>
        internal static Bitmap NewBitmap(int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics screen = Graphics.FromHwnd(IntPtr.Zero))
                bmp.SetResolution(screen.DpiX, screen.DpiY);
            return bmp;
        }
    }
}
