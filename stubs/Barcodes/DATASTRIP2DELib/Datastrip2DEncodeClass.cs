// Stand-in for the Datastrip 2D encoder COM component (DATASTRIP2DELib, not available): keeps the
// fields put into a strip and writes the strip as a placeholder bitmap, each data bit one cell of
// the feature size, in place of the encoder's own 2D symbol.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace DATASTRIP2DELib
{
    public class Datastrip2DEncodeClass
    {
        /// <summary>
        /// Bytes of user data a strip holds.
        /// </summary>
        private const int StripCapacity = 2048;

        private readonly List<byte[]> m_fields = new List<byte[]>();

        public short StripFeatureLengthPels { get; set; } = 2;

        public short StripFeatureWidthPels { get; set; } = 2;

        public short ErrorCorrectionPercent { get; set; } = 10;

        public short PrinterResolutionDPI { get; set; } = 300;

        public void StripDeleteAllFields()
        {
            m_fields.Clear();
        }

        /// <summary>
        /// Bytes still free once error correction is reserved.
        /// </summary>
        public int GetUserDataSpaceStripSafeAvailable()
        {
            int used = 0;
            foreach (byte[] field in m_fields)
                used += field.Length;
            return Math.Max(0, StripCapacity * (100 - ErrorCorrectionPercent) / 100 - used);
        }

        /// <summary>
        /// Returns 0 when the text fits the strip, 1 when it does not.
        /// </summary>
        public byte StripPutTextField(byte bFieldNum, byte bSecurity, byte bSubType, string bstrString)
        {
            return Put(Encoding.UTF8.GetBytes(bstrString ?? string.Empty));
        }

        public byte StripPutJPEGFieldFromFile(byte bFieldNum, byte bSecurity, byte bFieldSubType, short sCompressionLevel, byte bFileType, string bstrFileName)
        {
            return Put(File.ReadAllBytes(bstrFileName));
        }

        /// <summary>
        /// Writes the strip as a bitmap file; returns 0 on success.
        /// </summary>
        public int StripGenerateBitmapFile(short sFileType, string bstrFileName)
        {
            List<byte> data = new List<byte>();
            foreach (byte[] field in m_fields)
                data.AddRange(field);
            int cellWidth = Math.Max((short)1, StripFeatureWidthPels);
            int cellHeight = Math.Max((short)1, StripFeatureLengthPels);
            int columns = 64;
            int rows = Math.Max(1, (data.Count * 8 + columns - 1) / columns);
            using (Bitmap bmp = new Bitmap(columns * cellWidth, rows * cellHeight))
            {
                bmp.SetResolution(PrinterResolutionDPI, PrinterResolutionDPI);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    for (int bit = 0; bit < data.Count * 8; bit++)
                    {
                        if ((data[bit / 8] & (0x80 >> (bit % 8))) != 0)
                            g.FillRectangle(Brushes.Black, (bit % columns) * cellWidth, (bit / columns) * cellHeight, cellWidth, cellHeight);
                    }
                }
                bmp.Save(bstrFileName, ImageFormat.Bmp);
            }
            return 0;
        }

        private byte Put(byte[] bytes)
        {
            if (bytes.Length > GetUserDataSpaceStripSafeAvailable())
                return 1;
            m_fields.Add(bytes);
            return 0;
        }
    }
}
