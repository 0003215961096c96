// Stand-in for ThoughtWorks.QRCode (not served): the QR encoder 011 calls, on ZXing.Net.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Barcodes;
using ZXing;
using ZXing.QrCode.Internal;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { ALPHA_NUMERIC, NUMERIC, BYTE }

        public enum ERROR_CORRECTION { L, M, Q, H }

        public Color QRCodeBackgroundColor { get; set; } = Color.White;

        public Color QRCodeForegroundColor { get; set; } = Color.Black;

        /// <summary>
        /// Pixels per module.
        /// </summary>
        public int QRCodeScale { get; set; } = 4;

        /// <summary>
        /// Symbol version 1 to 40; 0 picks the smallest that holds the data.
        /// </summary>
        public int QRCodeVersion { get; set; } = 7;

        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;

        /// <summary>
        /// Throws IndexOutOfRangeException when the data does not fit the version, as the library does.
        /// </summary>
        public Bitmap Encode(string content, Encoding encoding)
        {
            Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
            hints[EncodeHintType.CHARACTER_SET] = encoding.WebName;
            hints[EncodeHintType.ERROR_CORRECTION] = new ErrorCorrectionLevel[] { ErrorCorrectionLevel.L, ErrorCorrectionLevel.M, ErrorCorrectionLevel.Q, ErrorCorrectionLevel.H }[(int)QRCodeErrorCorrect];
            if (QRCodeVersion > 0)
                hints[EncodeHintType.QR_VERSION] = QRCodeVersion;
            try
            {
                int scale = Math.Max(1, QRCodeScale);
                return BarcodeRenderer.Render(BarcodeRenderer.Encode(content, BarcodeFormat.QR_CODE, hints), scale, scale, 0, QRCodeForegroundColor, QRCodeBackgroundColor);
            }
            catch (WriterException e)
            {
                throw new IndexOutOfRangeException(e.Message, e);
            }
        }
    }
}
