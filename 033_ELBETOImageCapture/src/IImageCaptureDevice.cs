/*
 * Declares a capture device's name and its capture technology, both settable.
 */
namespace ELBETO.ImageCapture
{
    public interface IImageCaptureDevice
        {
        string DeviceName { get; set; }
        ImageCaptureTechnologyType TechnologyType { get; set; }

        }
}
