// Stand-in for Leadtools.Codecs (not served): reads image files through System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Leadtools.Codecs
{
    public enum CodecsLoadByteOrder
    {
        Rgb = 0,
        Bgr = 1
    }

    /// <summary>
    /// What a file's header tells about its image.
    /// </summary>
    public partial class CodecsImageInfo
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public int BitsPerPixel { get; internal set; }
    }

    /// <summary>
    /// Loads image files. Startup and Shutdown bracket its use, as the library asks.
    /// </summary>
    public partial class RasterCodecs : IDisposable
    {
        public static void Startup()
        {
        }

        public static void Shutdown()
        {
        }

        public CodecsImageInfo GetInformation(string fileName, bool totalPages)
        {
            using (Image image = Open(fileName))
            {
                return new CodecsImageInfo { Width = image.Width, Height = image.Height, BitsPerPixel = Image.GetPixelFormatSize(image.PixelFormat) };
            }
        }

        /// <summary>
        /// Loads the file resampled to width x height; a size of 0 keeps the file's own.
        /// </summary>
        public RasterImage Load(string fileName, int width, int height, int bitsPerPixel, RasterSizeFlags flags, CodecsLoadByteOrder order)
        {
            using (Image image = Open(fileName))
            {
                Bitmap bitmap = new Bitmap(width > 0 ? width : image.Width, height > 0 ? height : image.Height);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                }
                return new RasterImage(bitmap);
            }
        }

        public void Dispose()
        {
        }

        private static Image Open(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Image file not found.", fileName);
            try
            {
                using (FileStream fs = File.OpenRead(fileName))
                using (Image image = Image.FromStream(fs))
                {
                    return new Bitmap(image);
                }
            }
            catch (ArgumentException e)
            {
                throw new RasterException("Invalid file format.", e);
            }
        }
    }
}
