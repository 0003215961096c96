/*
 * Defines the handler for image events, passing the library that raised the event and its
 * arguments.
 */
namespace ELBETO.ImageCapture
    {
    public delegate void ImageEventHandler(IImageCaptureLib sender, ImageEventArgs e);
    }
