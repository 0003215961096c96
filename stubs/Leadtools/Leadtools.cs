// Stand-in for the Leadtools imaging library (not served): the raster image, its exception and
// the load/size flags that 011's ImageConverter calls, on System.Drawing.
using System;
using System.Drawing;

namespace Leadtools
{
    /// <summary>
    /// A loaded raster image, held as a GDI+ bitmap.
    /// </summary>
    public partial class RasterImage : IDisposable
    {
        public RasterImage(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        /// <summary>
        /// Holds a 32-bit copy of the image, so disposing this leaves the caller's image alone.
        /// </summary>
        public RasterImage(Image image)
        {
            Bitmap = new Bitmap(image);
            XResolution = (int)image.HorizontalResolution;
            YResolution = (int)image.VerticalResolution;
        }

        public Bitmap Bitmap { get; internal set; }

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

        public int XResolution { get; set; }

        public int YResolution { get; set; }

        /// <summary>
        /// The bitmap is always a GDI+ bitmap, so it is always compatible.
        /// </summary>
        public RasterGdiPlusIncompatibleReason TestGdiPlusCompatible(bool ignoreResolution)
        {
            return RasterGdiPlusIncompatibleReason.Compatible;
        }

        public System.Drawing.Imaging.PixelFormat NearestGdiPlusPixelFormat
        {
            get { return Bitmap.PixelFormat; }
        }

        public void MakeGdiPlusCompatible(System.Drawing.Imaging.PixelFormat pixelFormat, bool ignoreResolution)
        {
            if (pixelFormat != Bitmap.PixelFormat)
            {
                Bitmap old = Bitmap;
                Bitmap = old.Clone(new Rectangle(0, 0, old.Width, old.Height), pixelFormat);
                old.Dispose();
            }
        }

        /// <summary>
        /// A GDI+ copy of the image, with the resolution set when one is given.
        /// </summary>
        public Image ConvertToGdiPlusImage()
        {
            Bitmap copy = new Bitmap(Bitmap);
            if (XResolution > 0 && YResolution > 0)
                copy.SetResolution(XResolution, YResolution);
            return copy;
        }

        public void Dispose()
        {
            Bitmap.Dispose();
        }
    }

    public enum RasterGdiPlusIncompatibleReason
    {
        Compatible = 0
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
