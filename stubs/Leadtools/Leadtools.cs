// Stand-in for the Leadtools imaging library (not served): the raster image, its exception and
// the load/size flags that 011's ImageConverter calls, on System.Drawing.
using System;
using System.Drawing;

namespace Leadtools
{
    /// <summary>
    /// A loaded raster image, held as a GDI+ bitmap.
    /// </summary>
    public class RasterImage : IDisposable
    {
        public RasterImage(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; private set; }

        public int Width
        {
            get { return Bitmap.Width; }
        }

        public int Height
        {
            get { return Bitmap.Height; }
        }

        public int BitsPerPixel
        {
            get { return Image.GetPixelFormatSize(Bitmap.PixelFormat); }
        }

        public void Dispose()
        {
            Bitmap.Dispose();
        }
    }

    /// <summary>
    /// A file that cannot be read as an image.
    /// </summary>
    public class RasterException : Exception
    {
        public RasterException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    [Flags]
    public enum RasterSizeFlags
    {
        None = 0,
        Resample = 1,
        Bicubic = 2
    }
}
