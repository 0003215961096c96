/*
 * Declares what a capture library exposes for optional asynchronous mode, image events and
 * cancelling a capture.
 */
using System.Windows.Forms;

namespace ELBETO.ImageCapture
{
    public interface IASynchCaptureLib
    {
        bool IsAsycnronous { get; }
        bool CanSetMode { get; }
        void SetASynchMode(bool ASynch);
        event ImageEventHandler ImageEvent;
        void CancelCapture();

    }
}
