/*
 * Carries the capture result and, once set, the captured image to ImageEvent handlers.
 */
using System;
using System.Drawing;

namespace ELBETO.ImageCapture
{
    public class ImageEventArgs : EventArgs
    {
        public CaptureResult Result = CaptureResult.Failure;
        public Image TheImage;
        public ImageEventArgs(CaptureResult result)
        {
            Result = result;
        }
    }

}
