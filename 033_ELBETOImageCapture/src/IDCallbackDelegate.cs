/*
 * Defines the callback signature for an identification pass: the image with its size and bytes per
 * pixel, the nSpoof value, status, ID result, operation error, acquisition status and an unsigned
 * parameter.
 */
using VCOMWrapper;


namespace ELBETO.ImageCapture
{
    public delegate int IDCallbackDelegate( byte[] pImage,
                        int width,
                        int height,
                        int    nBytesPerPixel,
                        int nSpoof,
                        VCOM_BIO_STATUS_TYPE status,
                        VCOMWrapper.VCOMWrapper.MX00_ID_RESULT IDResult,
                        VCOMWrapper.VCOMWrapper.V100_OP_ERROR operr,
                        VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE acqStatus,
                        uint nParameter
                        );
}
