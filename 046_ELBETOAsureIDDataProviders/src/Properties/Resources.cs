using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ELBETO.AsureID.Data.Providers.Properties
{
    /// <summary>
    /// The providers' resources (their .resx is lost): the placeholder images written into image
    /// columns whose row has an image that was not loaded, and the folder provider's message.
    /// </summary>
    internal static class Resources
    {
        private static Image s_nullImage;

        /// <summary>
        /// A blank 16 x 16 PNG. It is decoded from PNG bytes so that RawFormat names a format the
        /// callers can save it in again.
        /// </summary>
        internal static Image NullImage
        {
            get
            {
                if (s_nullImage == null)
                {
                    using (Bitmap blank = new Bitmap(16, 16))
                    {
                        MemoryStream ms = new MemoryStream();
                        blank.Save(ms, ImageFormat.Png);
                        ms.Position = 0;
                        s_nullImage = Image.FromStream(ms);
                    }
                }
                return s_nullImage;
            }
        }

        internal static Image SomeImage
        {
            get { return NullImage; }
        }

        internal static string InvalidCharacterString
        {
            get { return "The key value contains characters that cannot be used in a file name."; }
        }
    }
}
