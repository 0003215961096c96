/*
 * Image helpers for the card templates: copying and re-encoding GDI+ images, reducing pixel
 * formats down to 1 bit, turning images into byte arrays and Base64 text and back, mapping file
 * extensions to the DataSource ImageFormat enum and System.Drawing formats, and loading or
 * resizing pictures to fit a bounding box. The box comes from the ImageWidthAndHeight
 * configuration value through ImageWidthHeight, which CreateRasterImageFromFile,
 * CreateImageFromFile, GetDefaultImageSize and ResizeImageFromImage share, each scaling by the
 * smaller of the two axis ratios. Several methods report failures with a message box and return
 * null or an empty array instead of throwing.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Leadtools;
using Leadtools.Codecs;
using static ELBETO.AsureID.CardData.DataSource;
using static ELBETO.AsureID.AppData.DA;
using System.Drawing.Drawing2D;
using ImageFormat = ELBETO.AsureID.CardData.DataSource.ImageFormat;

namespace ELBETO.AsureID.Template
{
    public static class ImageConverter
    {
        /// <summary>
        /// Draws the source into a new Bitmap of the same pixel size, so the copy no longer depends
        /// on the source or any stream behind it; FromBytes relies on this to dispose its stream. A
        /// null image gives null.
        /// </summary>
        public static Image CloneImage(Image image)
        {
            if (image != null)
            {
                Bitmap clone = new Bitmap(image.Width, image.Height);
                using (Graphics gr = Graphics.FromImage(clone))
                {
                    gr.DrawImage(image, new Rectangle(0, 0, clone.Width, clone.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                    return clone;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// When the format is not 32bpp ARGB, copies every pixel into a new 32bpp bitmap and
        /// disposes the argument, so the caller must use only the returned bitmap afterwards; an
        /// already 32bpp bitmap is returned as the same instance.
        /// </summary>
        public static Bitmap ConvertTo32BppBitmap(Bitmap bmpReal)
        {
            if (bmpReal.PixelFormat != PixelFormat.Format32bppArgb)
            {
                Bitmap bmpOrg = bmpReal;
                bmpReal = new Bitmap(bmpOrg.Width, bmpOrg.Height, PixelFormat.Format32bppArgb);
                for (int x = 0; x < bmpOrg.Width; ++x)
                {
                    for (int y = 0; y < bmpOrg.Height; ++y)
                    {
                        Color colOrg = bmpOrg.GetPixel(x, y);
                        bmpReal.SetPixel(x, y, colOrg);
                    }
                }
                bmpOrg.Dispose();
            }
            return bmpReal;
        }
        /// <summary>
        ///  1-bit grayscale with threshold. No processing.
        /// </summary>
        public static Bitmap ConvertBmpToMonochrome(Bitmap colorBmp, Printing.FpanelPrintMethod fPanelPrintMethod, byte brightnessThreashold)
        {
            // Reads the source as four bytes per pixel (x * 4), so colorBmp is expected to be 32
            // bits per pixel; the new 1bpp bitmap starts with every bit 0 and a pixel's bit is
            // only ever set to 1.
            Bitmap monoBmp = new Bitmap(colorBmp.Width, colorBmp.Height, PixelFormat.Format1bppIndexed);

            BitmapData colorData = colorBmp.LockBits(new Rectangle(0, 0, colorBmp.Width, colorBmp.Height), ImageLockMode.ReadOnly, colorBmp.PixelFormat);
            BitmapData monoData = monoBmp.LockBits(new Rectangle(0, 0, monoBmp.Width, monoBmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

            for (int x = 0; x < monoData.Width; x++)
            {
                // Each row packs eight pixels per byte with the leftmost in the high bit: for x =
                // 10 the byte is 10 >> 3 = 1 and the mask is 0x80 >> 2 = 0x20.
                int bytePixelMask = 0x80 >> (x & 7);
                int byteOffset = x >> 3;

                for (int y = 0; y < monoData.Height; y++)
                {
                    int nBytePos = (y * colorData.Stride) + (x * 4);
                    // The little-endian read yields 0xAARRGGBB, so red, green and blue are taken
                    // from bits 16, 8 and 0; alpha is ignored.
                    int colorARGB = System.Runtime.InteropServices.Marshal.ReadInt32(colorData.Scan0, nBytePos);

                    int monoBitPos = (y * monoData.Stride) + (x >> 3);

                    byte red = (byte)((colorARGB & 0x00FF0000) >> 16);
                    byte green = (byte)((colorARGB & 0x0000FF00) >> 8);
                    byte blue = (byte)(colorARGB & 0x000000FF);

                    switch (fPanelPrintMethod)
                    {
                        case ELBETO.AsureID.Printing.FpanelPrintMethod.PrintDarkColors:
                            {
                                // With threshold 100 this sets the bit for pixels whose average of
                                // red, green and blue is above 155, the brighter ones.
                                int iBrightness = ((red + blue + green) / 3);

                                if (iBrightness > (255 - brightnessThreashold))
                                {
                                    System.Runtime.InteropServices.Marshal.WriteByte(monoData.Scan0, monoBitPos, (byte)((bytePixelMask) | System.Runtime.InteropServices.Marshal.ReadByte(monoData.Scan0, monoBitPos)));
                                }
                            }
                            break;
                        case ELBETO.AsureID.Printing.FpanelPrintMethod.PrintLightColors:
                            {
                                int iBrightness = ((red + blue + green) / 3);

                                // With threshold 100 the bit is set when the average is 100 or
                                // less; any other print method leaves the whole image at 0.
                                if (iBrightness <= brightnessThreashold) // darker colors
                                {
                                    System.Runtime.InteropServices.Marshal.WriteByte(monoData.Scan0, monoBitPos, (byte)((bytePixelMask) | System.Runtime.InteropServices.Marshal.ReadByte(monoData.Scan0, monoBitPos)));
                                }
                            }
                            break;
                    }
                }
            }

            // Both bitmaps must be unlocked before the result is used or the source is touched
            // again.
            monoBmp.UnlockBits(monoData);
            colorBmp.UnlockBits(colorData);

            return monoBmp;
        }

        /// <summary>
        /// Saving as GIF reduces the image to a palette of at most 256 colors; the stream is left
        /// open because an image created by Image.FromStream needs its stream for its whole
        /// lifetime.
        /// </summary>
        public static Image ConvertTo8BppBitmap(Image image) //some versions of GDI+ FromBitmap returns 8bpp on get pixel
        {
            MemoryStream stream = new MemoryStream();
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Gif);
                stream.Position = 0;
                return Image.FromStream(stream);
            }
        }

        #region Base64 ImageConverters

        /// <summary>
        /// An encoding failure yields an empty array from ToBytes and so an empty string here.
        /// </summary>
        public static string ToBase64String(Image image, System.Drawing.Imaging.ImageFormat imgFormat)
        {
            return Convert.ToBase64String(ToBytes(image, imgFormat));
        }

        /// <summary>
        /// Encodes with a quality parameter of 100 using the codec GetEncoder finds; any exception
        /// is shown in a message box and an empty array is returned.
        /// </summary>
        public static byte[] ToBytes(Image image, System.Drawing.Imaging.ImageFormat imgFormat)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    EncoderParameters encoderParameters = new EncoderParameters(1);
                    encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)100);

                    // So a GIF request returns PNG bytes.
                    if (imgFormat == System.Drawing.Imaging.ImageFormat.Gif)
                    {
                        // GIF Does not exist so we Using PNG
                        imgFormat = System.Drawing.Imaging.ImageFormat.Png;
                    }

                    image.Save(ms, GetEncoder(imgFormat), encoderParameters);
                    byte[] ret = ms.ToArray();
                    return ret;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return new byte[0];
        }

        /// <summary>
        /// Invalid Base64 throws FormatException from Convert.FromBase64String before the error
        /// handling in FromBytes is reached.
        /// </summary>
        public static Image FromBase64String(string base64ImageString)
        {
            return FromBytes(Convert.FromBase64String(base64ImageString));
        }

        /// <summary>
        /// Decodes with validation enabled, clones the result through CloneImage and disposes the
        /// decoded image and stream, so the returned bitmap stands alone; decode errors show a
        /// message box and return null.
        /// </summary>
        public static Image FromBytes(byte[] imageBytes)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(imageBytes))
                {
                    using (Image ret = Image.FromStream(ms, true))
                    {
                        Image clone = CloneImage(ret);
                        ms.Close();
                        return clone;
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Matches the format's Guid against each codec's FormatID from the installed image decoder
        /// list and returns null when none matches.
        /// </summary>
        public static ImageCodecInfo GetEncoder(System.Drawing.Imaging.ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }
        #endregion

        //Opens the incoming file as a Lead Bitmap (Leadtools) and resizes with a best fit to the desired container box
        public static RasterImage CreateRasterImageFromFile(string fileName)
        {
            // Leadtools codecs are started here and shut down in finally, so each call pairs
            // Startup with Shutdown on every path, including exceptions other than the three
            // caught below, which still propagate.
            try
            {
                #region Resizing
                RasterCodecs.Startup();
                RasterCodecs rc = new RasterCodecs();

                // Only the header is read to get the source width, height and bits per pixel; the
                // pixels are loaded later already scaled.
                CodecsImageInfo imageInfo = rc.GetInformation(fileName, false);

                int[] widthHeight = ImageWidthHeight();

                int containingWidth = widthHeight[0];
                int containingHeight = widthHeight[1];
                // A 0 x 0 box from ImageWidthHeight means the image's own size, read here through
                // GDI+, which makes the ratio 1.
                if (containingHeight == 0 && containingWidth == 0)
                {
                    using (Image sourceImg = Image.FromFile(fileName))
                    {
                        containingWidth = sourceImg.Width;
                        containingHeight = sourceImg.Height;
                    }
                }

                // The smaller axis ratio keeps the aspect ratio inside the box and also enlarges
                // small images: a 2560 x 1600 image in a 1280 x 1024 box has ratios 0.5 and 0.64,
                // giving 1280 x 800, while 640 x 480 has 2 and 2.13, giving 1280 x 960.
                float xScale = (float)containingWidth / (float)imageInfo.Width;
                float yScale = (float)containingHeight / (float)imageInfo.Height;
                float ratio;

                if (xScale < yScale)
                    ratio = xScale;
                else
                    ratio = yScale;

                int nNewHeight = (int)((float)imageInfo.Height * ratio);
                int nNewWidth = (int)((float)imageInfo.Width * ratio);

                // The codec scales during load to the computed size, keeping the source bits per
                // pixel and RGB byte order; a null result falls through to the null return.
                RasterImage containedImage = rc.Load(fileName, nNewWidth, nNewHeight, imageInfo.BitsPerPixel, RasterSizeFlags.None, CodecsLoadByteOrder.Rgb);

                if (containedImage != null)
                    return containedImage;
                #endregion
            }
            catch (FileNotFoundException)
            {
                System.Windows.Forms.MessageBox.Show(AsureID.Core.Properties.Resources.CantCreateImageFileDoesntExist, AsureID.Core.Properties.Resources.Error);
            }
            catch (OutOfMemoryException)
            {
                System.Windows.Forms.MessageBox.Show(AsureID.Core.Properties.Resources.CantCreateImageOutOfMemory, AsureID.Core.Properties.Resources.Error);
            }
            catch (RasterException rEx)
            {
                System.Windows.Forms.MessageBox.Show(rEx.Message, AsureID.Core.Properties.Resources.Error);
            }
            finally
            {
                RasterCodecs.Shutdown();
            }

            return null;
        }

        /// <summary>
        /// Same fit as CreateRasterImageFromFile, but Leadtools is used only to read the header,
        /// and the resized copy is made by the GDI+ Bitmap(Image, Size) constructor, returning a
        /// System.Drawing image.
        /// </summary>
        public static Image CreateImageFromFile(string fileName)
        {
            try
            {
                #region Resizing
                RasterCodecs.Startup();
                RasterCodecs rc = new RasterCodecs();

                CodecsImageInfo imageInfo = rc.GetInformation(fileName, false);

                int[] widthHeight = ImageWidthHeight();

                int containingWidth = widthHeight[0];
                int containingHeight = widthHeight[1];


                if (containingWidth == 0 && containingHeight == 0)
                {
                    // Here the 0 x 0 box falls back to the header size rather than a GDI+ read.
                    containingHeight = imageInfo.Height;
                    containingWidth = imageInfo.Width;
                }

                float xScale = (float)containingWidth / (float)imageInfo.Width;
                float yScale = (float)containingHeight / (float)imageInfo.Height;
                float ratio;

                if (xScale < yScale)
                    ratio = xScale;
                else
                    ratio = yScale;

                int nNewHeight = (int)((float)imageInfo.Height * ratio);
                int nNewWidth = (int)((float)imageInfo.Width * ratio);

                // The new Bitmap holds its own pixels, so disposing the file image at the end of
                // the using block leaves the result usable and releases the file.
                using (Image sourceImg = Image.FromFile(fileName))
                {
                    Image containedImage = new Bitmap(sourceImg, new Size(nNewWidth, nNewHeight));
                    return containedImage;
                }
                #endregion
            }
            catch (FileNotFoundException)
            {
                System.Windows.Forms.MessageBox.Show(AsureID.Core.Properties.Resources.CantCreateImageFileDoesntExist, AsureID.Core.Properties.Resources.Error);
            }
            catch (OutOfMemoryException)
            {
                System.Windows.Forms.MessageBox.Show(AsureID.Core.Properties.Resources.CantCreateImageOutOfMemory, AsureID.Core.Properties.Resources.Error);
            }
            catch (RasterException rEx)
            {
                System.Windows.Forms.MessageBox.Show(rEx.Message, AsureID.Core.Properties.Resources.Error);
            }
            finally
            {
                RasterCodecs.Shutdown();
            }

            return null;
        }

        /// <summary>
        /// Returns the bounding box as {width, height} from the ImageWidthAndHeight setting: an
        /// empty or missing value means 1280 x 1024, and the text Use Image Width &amp; Height,
        /// matched case-insensitively, returns {0, 0}, which callers treat as the image's own size.
        /// </summary>
        private static int[] ImageWidthHeight()
        {
            int[] widthHeight = new int[2];
            string widthAndHeightString = AppData.DA.Config.GetStringValue("ImageWidthAndHeight");

            string sizeString;

            if (string.IsNullOrEmpty(widthAndHeightString))
            {
                sizeString = "1280 * 1024";
            }
            else
            {
                if (string.Compare(widthAndHeightString, "Use Image Width & Height", true) == 0)
                {
                    widthHeight[0] = 0;
                    widthHeight[1] = 0;
                    return widthHeight;
                }
                sizeString = widthAndHeightString;
            }

            string[] delim = { "*" };
            // "1280 * 1024" splits into "1280 " and " 1024", and Convert.ToInt32 accepts the
            // surrounding spaces; anything other than exactly two non-empty parts gives null, and
            // non-numeric parts throw FormatException.
            string[] resS = sizeString.Split(delim, StringSplitOptions.RemoveEmptyEntries);

            if (resS.Length == 2)
            {
                widthHeight[0] = System.Convert.ToInt32(resS[0]);
                widthHeight[1] = System.Convert.ToInt32(resS[1]);
                return widthHeight;
            }

            return null;
        }

        /// <summary>
        /// Computes the size ResizeImageFromImage would produce without creating a bitmap: with the
        /// default 1280 x 1024 box, an 800 x 600 image has ratios 1.6 and 1.71 and gets 1280 x 960.
        /// </summary>
        public static Size GetDefaultImageSize(Image image)
        {

            int[] widthHeight = ImageWidthHeight();

            int containingWidth = widthHeight[0];
            int containingHeight = widthHeight[1];
            if (containingWidth == 0 && containingHeight == 0)
            {
                containingWidth = image.Width;
                containingHeight = image.Height;
            }

            float xScale = (float)containingWidth / (float)image.Width;
            float yScale = (float)containingHeight / (float)image.Height;
            float ratio;

            if (xScale < yScale)
                ratio = xScale;
            else
                ratio = yScale;

            return new Size((int)(image.Width * ratio), (int)(image.Height * ratio));
        }

        /// <summary>
        /// Returns a new bitmap scaled by the same fit rule and leaves the input undisposed; only
        /// file-not-found and out-of-memory errors are caught and reported.
        /// </summary>
        public static Image ResizeImageFromImage(Image image)
        {
            try
            {
                #region Resizing
                int[] widthHeight = ImageWidthHeight();

                int containingWidth = widthHeight[0];
                int containingHeight = widthHeight[1];
                if (widthHeight[0] == 0 && widthHeight[1] == 0)
                {
                    containingWidth = image.Width;
                    containingHeight = image.Height;
                }
                if (image != null)
                {
                    float xScale = (float)containingWidth / (float)image.Width;
                    float yScale = (float)containingHeight / (float)image.Height;
                    float ratio;

                    if (xScale < yScale)
                        ratio = xScale;
                    else
                        ratio = yScale;

                    int nNewHeight = (int)((float)image.Height * ratio);
                    int nNewWidth = (int)((float)image.Width * ratio);

                    Image containedImage = new Bitmap(image, new Size(nNewWidth, nNewHeight));
                    return containedImage;
                }
                #endregion
            }
            catch (FileNotFoundException)
            {
                System.Windows.Forms.MessageBox.Show(AsureID.Core.Properties.Resources.CantCreateImageFileDoesntExist, AsureID.Core.Properties.Resources.Error);
            }
            catch (OutOfMemoryException)
            {
                System.Windows.Forms.MessageBox.Show(AsureID.Core.Properties.Resources.CantCreateImageOutOfMemory, AsureID.Core.Properties.Resources.Error);
            }

            return null;
        }

        /// <summary>
        /// Has no error handling, so decode failures reach the caller; the stream is not disposed
        /// because the returned image needs it for as long as it lives.
        /// </summary>
        public static Image ConvertByteArrayToImage(byte[] arrayToConvert)
        {
            Image imageOut;

            MemoryStream memoryStream = new MemoryStream(arrayToConvert, 0, arrayToConvert.Length);
            {
                memoryStream.Write(arrayToConvert, 0, arrayToConvert.Length);
                imageOut = Image.FromStream(memoryStream, true);
            }

            return imageOut;
        }

        /// <summary>
        /// Copies the image into a new Bitmap and saves that with the format's default encoder,
        /// unlike ToBytes which sets quality 100; exceptions are rethrown unchanged.
        /// </summary>
        public static byte[] ConvertImageToByteArray(Image imageToConvert, System.Drawing.Imaging.ImageFormat imageFormat)
        {
            byte[] byteArrayOut;

            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    Bitmap bitmap = new Bitmap(imageToConvert);
                    bitmap.Save(ms, imageFormat);
                    byteArrayOut = ms.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return byteArrayOut;
        }

        /// <summary>
        /// I suspect that this method would be better other where,
        /// but it doesn't seem to be use anywhere else, and this is its only true home
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static ImageFormat GetImageFormatFromFileName(string fileName)
        {
            const string extensionSplit = ".";

            // Takes the text from the last dot on, so "card.front.TIFF" gives ".TIFF" and TIF,
            // "name." gives "." and falls to PNG in GetImageFormatForExtension, and a name with no
            // dot gives JPG.
            int nExtPos = fileName.LastIndexOf(extensionSplit);

            if (nExtPos >= 0 && nExtPos < fileName.Length)
            {
                string extension = fileName.Substring(nExtPos);

                if (!string.IsNullOrEmpty(extension))
                {
                    return GetImageFormatForExtension(extension);
                }
            }

            return ImageFormat.JPG;
        }

        /// <summary>
        /// I suspect that this method would be better other where,
        /// but it doesn't seem to be use anywhere else, and this is its only true home
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static ImageFormat GetImageFormatForExtension(string extension)
        {
            // Upper-casing makes the match case-insensitive, and each format is accepted with or
            // without the leading dot; PNG and any unknown extension fall to the final return.
            switch (extension.ToUpper())
            {
                case ".BMP":
                case "BMP":
                    return ImageFormat.BMP;
                case ".GIF":
                case "GIF":
                    return ImageFormat.GIF;
                case ".JPG":
                case "JPG":
                case ".JPEG":
                case "JPEG":
                    return ImageFormat.JPG;
                case ".TIF":
                case "TIF":
                case ".TIFF":
                case "TIFF":
                    return ImageFormat.TIF;
            }
            return ImageFormat.PNG;
        }

        /// <summary>
        /// I suspect that this method would be better other where,
        /// but it doesn't seem to be use anywhere else, and this is its only true home
        /// </summary>
        /// <param name="imageFormat"></param>
        /// <returns></returns>
        public static string GetExtensionForImageFormat(ImageFormat imageFormat)
        {
            // Returns upper-case extensions with the dot, each of which maps back to the same
            // value in GetImageFormatForExtension; a value outside these cases gives .PNG.
            switch (imageFormat)
            {
                case ImageFormat.BMP:
                    return ".BMP";
                case ImageFormat.GIF:
                    return ".GIF";
                case ImageFormat.JPG:
                    return ".JPG";
                case ImageFormat.PNG:
                    return ".PNG";
                case ImageFormat.TIF:
                    return ".TIF";
            }
            return ".PNG";
        }

        public static System.Drawing.Imaging.ImageFormat GetSystemImageFormatForDataSourceImageFormat(ImageFormat imageFormat)
        {
            // Any value not listed maps to Png, matching the PNG fallback of the two methods
            // above.
            switch (imageFormat)
            {
                case ImageFormat.BMP:
                    return System.Drawing.Imaging.ImageFormat.Bmp;
                case ImageFormat.GIF:
                    return System.Drawing.Imaging.ImageFormat.Gif;
                case ImageFormat.JPG:
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
                case ImageFormat.PNG:
                    return System.Drawing.Imaging.ImageFormat.Png;
                case ImageFormat.TIF:
                    return System.Drawing.Imaging.ImageFormat.Tiff;
            }
            return System.Drawing.Imaging.ImageFormat.Png;
        }

        /// <summary>
        /// Decodes the bytes and copies, pixel for pixel, the top-left area of the image, as wide
        /// as the larger right bound and as tall as the larger bottom bound, into a new bitmap
        /// returned as JPEG; with pattern right 400, bottom 300 and search right 500, bottom 250
        /// the result is 500 x 300.
        /// </summary>
        public static byte[] CropImage(byte[] bytes, int searchBoundsLeft, int searchBoundsTop, int searchBoundsRight, int searchBoundsBottom, int patternBoundsLeft, int patternBoundsTop, int patternBoundsRight, int patternBoundsBottom)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Image img = FromBytes(bytes);

                int maxRight = Math.Max(patternBoundsRight, searchBoundsRight); // figure out the max dimensions of the rotated image
                int maxBottom = Math.Max(patternBoundsBottom, searchBoundsBottom);

                Bitmap bitMap = new Bitmap(maxRight, maxBottom); // create a blank bitmap of that size

                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitMap ))
                {
                    Rectangle destRect = new Rectangle(Point.Empty, bitMap.Size); // create a rect for the size of the new image
                    g.DrawImage(img , destRect, destRect, GraphicsUnit.Pixel); // replace every pixel in destRect with the same pixel from srcRect.
                }
                bitMap.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.ToArray();
            } 
        }
    }
}
