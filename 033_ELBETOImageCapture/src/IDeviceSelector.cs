/*
 * Declares a modal device picker that is given a name-to-device dictionary and reports the chosen
 * name after ShowDialog returns.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ELBETO.ImageCapture
{
    public interface IDeviceSelector
        {
        IDictionary<string, ImageCaptureDevice> DeviceList { get; set; }
        DialogResult ShowDialog(IWin32Window owner);
        string SelectedDeviceName { get; }
        }
}
