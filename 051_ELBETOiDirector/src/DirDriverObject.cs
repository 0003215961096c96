using System;
using System.Linq;
using ELBETO.iDirector.Driver;

namespace ELBETO.iDirector
{
    /// <summary>
    /// A loaded driver (device or application) and the root of its object tree; its ID and name
    /// are those of its registry entry.
    /// </summary>
    public class DirDriverObject : DirContainerObject
    {
        internal IDriver m_driver;
        internal DirRegDriver m_reg;

        internal DirDriverObject(DirRegDriver reg, string volumeType) : base(null, DirRootObject.DriverRootObjectID)
        {
            m_reg = reg;
            VolumeType = volumeType;
        }

        public override uint ID { get { return m_reg.ID; } }
        public override string Name { get { return m_reg.Name; } }
        public override string Description { get { return m_driver.Description; } }
        public string VolumeType { get; private set; }
        public DirContainerObject Root { get { return this; } }

        public string ConfigType { get { return (m_driver as IDrvConfig)?.ConfigType ?? string.Empty; } }
        public string[] SupportedConfigTypes { get { return (m_driver as IDrvConfig)?.SupportedConfigTypes ?? new string[0]; } }
        public object ConfigParam { get { return (m_driver as IDrvConfig)?.ConfigParam; } }
        public string ConfigTypeName { get { return (m_driver as IDrvConfig)?.ConfigTypeName; } }

        /// <summary>
        /// Switches the driver to another configuration (e.g. a card type); false when it was already.
        /// </summary>
        public bool Config(string configType, object configParam)
        {
            IDrvConfig cfg = m_driver as IDrvConfig;
            if (cfg == null || !cfg.SupportConfig)
                throw new DirExceptionConfigTypeNotSupported();
            if (!cfg.SupportedConfigTypes.Any(t => DirHelper.EqualString(t, configType)))
                throw new DirExceptionInvalidConfigType();
            return cfg.DoConfig(configType, configParam);
        }

        public uint[] GetPropertyIDs()
        {
            IDrvPropertyContainer pc = m_driver as IDrvPropertyContainer;
            return pc == null ? new uint[0] : pc.GetPropertyIDs().Select(id => (uint)id).ToArray();
        }

        public string[] GetPropertyNames()
        {
            return GetPropertyIDs().Select(id => GetProperty(id).Name).ToArray();
        }

        public DirProperty GetProperty(uint id)
        {
            IDrvPropertyContainer pc = m_driver as IDrvPropertyContainer;
            if (pc == null)
                throw new DirExceptionPropertyNotFound();
            return new DirProperty((ushort)id, pc.GetPropertyName((ushort)id), pc.GetPropertyDescription((ushort)id), pc.GetProperty((ushort)id));
        }

        public DirProperty GetProperty(string name)
        {
            DirProperty prop = GetPropertyIDs().Select(id => GetProperty(id)).FirstOrDefault(p => DirHelper.EqualString(p.Name, name));
            if (prop == null)
                throw new DirExceptionPropertyNotFound(name);
            return prop;
        }

        /// <summary>
        /// Adds an object under parentId; the driver may give it another id or name.
        /// </summary>
        public DirObject AddObject(uint parentId, ref uint id, ref string name, ObjectType objType, object customParam)
        {
            m_driver.AddObject(parentId, ref id, ref name, objType, customParam);
            return GetObject(id);
        }

        public void Flush()
        {
            m_driver.Flush();
        }

        public override void Dispose()
        {
            m_driver.Close();
        }
    }

    /// <summary>
    /// An opened reader with the card (volume) in front of it.
    /// </summary>
    public class DirDeviceObject : DirDriverObject
    {
        internal DirDeviceObject(DirRegDevice reg, string volumeType, string port) : base(reg, volumeType)
        {
            Port = port;
        }

        public string Port { get; private set; }
        internal IDeviceDriver DeviceDriver { get { return (IDeviceDriver)m_driver; } }
        public string[] SupportedPorts { get { return DeviceDriver.SupportedPorts; } }

        public event DirVolumeChangedEventHandler VolumeChanged;

        /// <summary>
        /// The card's serial number (for a prox card, its number); bForceRead reads the card again.
        /// </summary>
        public byte[] GetVolumeSerialNumber(bool bForceRead)
        {
            byte[] sn;
            DeviceDriver.GetVolumeSerialNumber(out sn, bForceRead);
            return sn;
        }

        /// <summary>
        /// The serial number's last four bytes as a number (big-endian), e.g. to tell one card from another.
        /// </summary>
        public uint VolumeSerialNumber
        {
            get { return GetVolumeSerialNumber(false).Aggregate(0u, (v, b) => v << 8 | b); }
        }

        /// <summary>
        /// Tells the applications opened on this device that another card is in front of it.
        /// </summary>
        public void OnVolumeChanged()
        {
            VolumeChanged?.Invoke(this, new DirVolumeChangedEventArgs());
        }

        public DirApplicationObject OpenApplication(string appName)
        {
            return DirRootObject.LoadApplication(this, appName, false);
        }
    }

    /// <summary>
    /// An application driver opened on a device; its objects are the application's fields.
    /// </summary>
    public class DirApplicationObject : DirDriverObject
    {
        private bool m_ownsDevice;

        internal DirApplicationObject(DirRegApplication reg, DirDeviceObject device, bool ownsDevice) : base(reg, device.VolumeType)
        {
            Device = device;
            m_ownsDevice = ownsDevice;
        }

        public DirDeviceObject Device { get; private set; }
        internal IApplicationDriver AppDriver { get { return (IApplicationDriver)m_driver; } }
        /// <summary>
        /// The registry category of the volume type the application runs on.
        /// </summary>
        public string Category { get { return ((DirRegApplication)m_reg).VolumeType?.Category.Name; } }

        public bool Reserve(bool bAutoMapMemory)
        {
            return AppDriver.Reserve(bAutoMapMemory);
        }

        public bool Clear()
        {
            return AppDriver.Clear();
        }

        /// <summary>
        /// The securing object of the application: the driver root.
        /// </summary>
        public IDirSecurity Securitor { get { return this; } }

        public override void Dispose()
        {
            base.Dispose();
            if (m_ownsDevice)
                Device.Dispose();
        }
    }
}
