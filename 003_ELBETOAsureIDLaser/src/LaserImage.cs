using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// Class that represents a laserable image.
    /// </summary>
    public class LaserImage : LaserObjectBase
    {
        /// <summary>
        /// Constant for default image dpi settings.
        /// </summary>
        public const ushort DEFAULT_IMAGE_DPI = 300;

        /// <summary>
        /// Constant that represents the image extension used to load laser images.
        /// </summary>
        private const string IMAGE_EXTENSION = "." + "bmp";

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="name">The name of this laser image object.</param>
        public LaserImage(string name):base(name)
        {
            // New images start at 300 DPI. Intensity starts at 1.0, and every other setting starts
            // at zero or false.
            this.DPI = DEFAULT_IMAGE_DPI;
        }

        #region Properties
        /// <summary>
        /// Gets and sets the easlib image to be laser engraved.
        /// </summary>
        public Image Image
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the DPI of the laser image to be laser engraved.
        /// </summary>
        public double DPI
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the dithering level to be used when laser a jpg image object.
        /// </summary>
        public double Ditherstep
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets and sets the base64 encoded string of the lasered image.
        /// This property is used to send to the UniPor software when
        /// only the base64 encoded string is available, not the image itself.
        /// </summary>
        public string LaserVectorBase64
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the boolean indication that this is a static image.
        /// </summary>
        public bool IsStaticImage { get; set; }

        public bool Bidirectional
        {
            get { return _bidirectional; }
            set { _bidirectional = value; }
        }

        private double _intensity = 1.0;
        public double Intensity
        {
            get { return _intensity; }
            set { _intensity = value; }
        }

        private bool _bidirectional;

        private double _brightness;

        public double Brightness
        {
            get { return _brightness; }
            set { _brightness = value; }
        }

        public ScanDir LaserScanDirection { get; set; }

        public ImageMode LaserImageMode { get; set; }
        
        public override bool IsUpdateable
        {
            // Only images that are not static are sent in update documents.
            get { return !this.IsStaticImage; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Helper method to get an ImageCodecInfo from an image format.
        /// </summary>
        /// <param name="format">Image format.</param>
        /// <returns>ImageCodecInfo</returns>
        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            // Only decoders are searched here, despite the method's name. Returns null when no
            // codec matches the format.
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
    }
}
