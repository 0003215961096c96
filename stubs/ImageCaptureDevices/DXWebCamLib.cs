// Stand-in for DXWebCamLib, the DirectShow webcam capture library (a device). No camera is
// attached here: the device list is empty and the capture form closes at once with Cancel.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DXWebCamLib
{
    public static class Devices
    {
        public static int DeviceCount { get; private set; }

        public static List<string> GetDeviceNames()
        {
            DeviceCount = 0;
            return new List<string>();
        }
    }

    public class DXWebCamCaptureForm
    {
        public static string _DeviceName;

        public Image ReturnImage { get; private set; }

        public DialogResult ShowDialog()
        {
            return DialogResult.Cancel;
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            return DialogResult.Cancel;
        }
    }

    public class CapturePreview
    {
    }
}
