/*
 * Defines the callback signature that receives a captured fingerprint template as raw bytes, with
 * the nSpoof value and both status codes, and returns an int.
 */
using VCOMWrapper;

namespace ELBETO.ImageCapture
{
    public delegate int CaptureTemplateCallbackDelegate(byte[] ptemplate,                                                
                                                        int nSpoof,
                                                        VCOM_BIO_STATUS_TYPE status,
                                                        VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE acqStatus);   
    
}
