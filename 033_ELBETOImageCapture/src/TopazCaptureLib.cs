/*
 * Captures an image from a Topaz signature pad through a modal CaptureForm. CaptureImage blocks
 * until the form closes and copies its image into TheImage. The capture always runs synchronously,
 * so the mode cannot be changed, and cancelling does nothing.
 */
using System.Drawing;
using TopazCapture;

namespace ELBETO.ImageCapture
    {
    public class TopazCaptureLib : IImageCaptureLib
        {
        private Image m_theImage;

        public Image TheImage
            {
            get { return m_theImage; }
            }

        #region IImageCaptureLib Members

        public bool CaptureImage()
            {
            try
                {
                bool retVal = false;
                // A null m_Image after the dialog closes counts as no capture; in that case
                // TheImage keeps whatever image it held before.
                CaptureForm form = new CaptureForm();
                form.ShowDialog();
                if (form.m_Image != null)
                    {
                    m_theImage = form.m_Image;
                    retVal = true;
                    }
                else
                    {
                    retVal = false;
                    }
                return retVal;
                }
            catch
                {
                // Any exception from creating or showing the form is turned into a false result.
                return false;
                }
            }

        public ImageCaptureTechnologyType TechnologyType
            {
            get { return ImageCaptureTechnologyType.TOPAZ; }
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

        public void CancelCapture() { }

        #endregion
        }
    }
