/*
 * Synchronous signature capture through a modal ink-tablet form. The image that form leaves behind
 * becomes TheImage; the asynchronous members do nothing.
 */
using System.Drawing;

namespace ELBETO.ImageCapture
{
    /// <summary>
    /// Method for working with the Ink Tab
    /// </summary>
    public class InkTabCaptureLib : IImageCaptureLib
    {
        /// <summary>
        /// Keeps the last successful image; a failed capture does not clear it.
        /// </summary>
        private Image m_theImage;
        #region IImageCaptureLib Members

        public Image TheImage
        {
            get { return m_theImage; }
        }

        /// <summary>
        /// Returns true only when the form left an image, however the dialog was closed; any
        /// exception gives false.
        /// </summary>
        public bool CaptureImage()
        {
            try
            {
                bool result = false;
                InkTabCapture.CaptureForm iform = new InkTabCapture.CaptureForm();
                iform.ShowDialog();
                if (iform.m_Image != null)
                {
                    m_theImage = iform.m_Image;
                    result = true;
                }
                else
                {
                    result = false;
                }
                return result;
            }
            catch
            {
                return false;
            }
        }

        public ImageCaptureTechnologyType TechnologyType
        {
            get { return ImageCaptureTechnologyType.INK; }
        }

        #endregion

        #region IASynchCaptureLib Members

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

        /// <summary>
        /// Never raised, because capture here is always synchronous.
        /// </summary>
        public event ImageEventHandler ImageEvent;

        public void CancelCapture()
        {
        }

        #endregion
    }

}
