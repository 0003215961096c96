/*
 * Adds a synchronous capture call, the image it produces and the technology used on top of the
 * async members.
 */
using System.Drawing;

namespace ELBETO.ImageCapture
{
    public interface IImageCaptureLib : IASynchCaptureLib
    {
        ImageCaptureTechnologyType TechnologyType
        {
            get;
        }

        Image TheImage
        {
            get;
        }
        
        bool CaptureImage();

    }
}
