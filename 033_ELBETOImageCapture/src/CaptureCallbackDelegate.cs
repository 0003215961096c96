/*
 * Defines the callback signature that receives a captured fingerprint image with its width,
 * height, bytes per pixel, the nSpoof value and both status codes, and returns an int.
 */
using VCOMWrapper;

namespace ELBETO.ImageCapture
{
    public delegate int CaptureCallbackDelegate(byte[] pImage,
                                                int width,
                                                int height,
                                                int nBytesPerPixel,
                                                int nSpoof,
                                                VCOM_BIO_STATUS_TYPE status,
                                                VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE acqStatus);        
}
