/*
 * Extends a capture library with a device count, a read-only list of names, a default device and
 * an explicit refresh.
 */
using System.Collections.ObjectModel;

namespace ELBETO.ImageCapture
{
    public interface IMultiDeviceImageCaptureLib : IImageCaptureLib
    {
        uint DeviceCount { get;}

        ReadOnlyCollection<string> DeviceList { get; }

        string DefaultDevice {get;set;}   
        void UpdateDeviceList();        
    }
}
