// Stand-in for the Leadtools members 029's import/export connectors call (not served): a blank
// image of a given size, the resize into it, and saving as JPEG, on System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Leadtools
{
    public enum RasterMemoryFlags
    {
        Conventional = 0
    }

    public enum RasterByteOrder
    {
        Rgb = 0,
        Bgr = 1
    }

    public enum RasterViewPerspective
    {
        TopLeft = 1
    }

    public enum RasterImageFormat
    {
        Jpeg = 10
    }

    public partial class RasterImage
    {
        /// <summary>
        /// A blank image of width x height; the other arguments keep the library's form.
        /// </summary>
        public RasterImage(RasterMemoryFlags flags, int width, int height, int bitsPerPixel, RasterByteOrder order, RasterViewPerspective viewPerspective, Color[] palette, IntPtr userData, long userDataLength)
        {
            Bitmap = new Bitmap(width, height);
        }

        public RasterByteOrder Order
        {
            get { return RasterByteOrder.Bgr; }
        }

        public RasterViewPerspective ViewPerspective
        {
            get { return RasterViewPerspective.TopLeft; }
        }

        public Color[] GetPalette()
        {
            return Bitmap.Palette.Entries;
        }
    }
}

namespace Leadtools.Codecs
{
    public partial class CodecsImageInfo : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public partial class RasterCodecs
    {
        /// <summary>
        /// Writes the image to the stream in the given format.
        /// </summary>
        public void Save(RasterImage image, Stream stream, RasterImageFormat format, int bitsPerPixel)
        {
            image.Bitmap.Save(stream, ImageFormat.Jpeg);
        }
    }
}

namespace Leadtools.ImageProcessing
{
    /// <summary>
    /// Draws the image resized into DestinationImage; the image run on stays as it is.
    /// </summary>
    public class ResizeCommand : RasterCommand
    {
        public RasterImage DestinationImage { get; set; }

        protected override Bitmap Apply(Bitmap bitmap)
        {
            Bitmap target = DestinationImage.Bitmap;
            using (Graphics g = Graphics.FromImage(target))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(bitmap, 0, 0, target.Width, target.Height);
            }
            return bitmap;
        }
    }
}
