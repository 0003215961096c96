/*
 * Exposes the capture library's image edit dialog under the SDK namespace without changes.
 */
using ELBETO.ImageCaptureDialogs;

namespace ELBETO.AsureID.SDK
{
    public class ImageEditDialog : ELBETO.ImageCaptureDialogs.ImageEditDialog
    {
        public ImageEditDialog()
            : base()
        { 
        
        }
    }
}
