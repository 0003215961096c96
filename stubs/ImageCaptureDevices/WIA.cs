// Stand-in for the WIA (Windows Image Acquisition) COM interop (a device host). No WIA service
// runs here: the device manager lists no devices, and the acquire dialog fails as WIA does
// when no device is attached.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WIA
{
    public interface Vector
    {
        object get_BinaryData();
    }

    public interface ImageFile
    {
        Vector FileData { get; }
    }

    public class Property
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class Properties : IEnumerable
    {
        private readonly List<Property> _items = new List<Property>();

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Item
    {
        public object Transfer(string formatId)
        {
            throw new COMException("No WIA device is attached.");
        }
    }

    public class Device
    {
        public Item ExecuteCommand(string commandId)
        {
            throw new COMException("No WIA device is attached.");
        }
    }

    public class DeviceInfo
    {
        public Properties Properties { get; } = new Properties();

        public Device Connect()
        {
            throw new COMException("No WIA device is attached.");
        }
    }

    public class DeviceInfos : IEnumerable
    {
        private readonly List<DeviceInfo> _items = new List<DeviceInfo>();

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class DeviceManager
    {
        public DeviceInfos DeviceInfos { get; } = new DeviceInfos();
    }

    public class CommonDialog
    {
        public ImageFile ShowAcquireImage(WiaDeviceType deviceType, WiaImageIntent intent, WiaImageBias bias, string formatId, bool alwaysSelectDevice, bool useCommonUI, bool cancelError)
        {
            throw new COMException("No WIA device is attached.");
        }
    }
}
