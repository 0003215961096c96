using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.ImageCapture
{
    /// <summary>
    /// Takes the photo from an image file instead of a device. With no FileName set, CaptureImage
    /// asks for the file. Always synchronous, so ImageEvent is never raised.
    /// </summary>
    public class PhotoFile : IImageCaptureLib
    {
        private Image m_theImage;

        public string FileName { get; set; }

        public ImageCaptureTechnologyType TechnologyType
        {
            get { return ImageCaptureTechnologyType.File; }
        }

        public Image TheImage
        {
            get { return m_theImage; }
        }

        /// <summary>
        /// The image is copied, so the file stays free. A cancelled dialog or a file that is not an
        /// image gives false and keeps the previous image.
        /// </summary>
        public bool CaptureImage()
        {
            string fileName = FileName;
            if (string.IsNullOrEmpty(fileName))
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = "Image files|*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.tif;*.tiff|All files|*.*";
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return false;
                    fileName = dlg.FileName;
                }
            }
            try
            {
                using (FileStream fs = File.OpenRead(fileName))
                using (Image image = Image.FromStream(fs))
                {
                    m_theImage = new Bitmap(image);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsAsycnronous
        {
            get { return false; }
        }

        public bool CanSetMode
        {
            get { return false; }
        }

        public void SetASynchMode(bool ASynch)
        {
        }

        public event ImageEventHandler ImageEvent;

        public void CancelCapture()
        {
        }
    }
}
