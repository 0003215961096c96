using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ELBETO.iDirector.Driver;
using ELBETO.iDirector.Plugin;

namespace ELBETO.iDirector
{
    /// <summary>
    /// Entry of the reader framework: finds devices and applications in the driver registry
    /// (DirReg), loads their driver DLLs from the iDirector.Net folder and opens them.
    /// </summary>
    public static class DirRootObject
    {
        /// <summary>
        /// Object id of a driver's own root, the parent of its top-level objects.
        /// </summary>
        public const uint DriverRootObjectID = uint.MaxValue;

        private static readonly object s_lock = new object();

        private const string DeviceNotRegistered = "No iDirector device driver is registered for {0}.";

        public static string[] GetSupportedVolumeTypes()
        {
            return LoadRegistry().EnumVolumeNames();
        }

        public static string[] GetSupportedDeviceNames(string volumeType)
        {
            return LoadRegistry().Nodes.OfType<DirRegDevice>().Where(d => d.SupportVolumeType(volumeType)).Select(d => d.Name).ToArray();
        }

        /// <summary>
        /// The applications a device runs (all the volume's applications when devName is empty).
        /// </summary>
        public static string[] GetSupportedApplicationNames(string volumeType, string devName)
        {
            return LoadRegistry().EnumApplicationNames(volumeType, devName);
        }

        /// <summary>
        /// The ports (readers) the device's driver finds now; empty when none is attached.
        /// </summary>
        public static string[] GetSupportedPortNames(string volumeType, string devName)
        {
            DirDeviceObject dev = CreateDevice(LoadRegistry(), volumeType, devName, null);
            return dev.SupportedPorts ?? new string[0];
        }

        /// <summary>
        /// Opens the volume type's default device on its first port.
        /// </summary>
        public static DirDeviceObject OpenVolume(string volumeType)
        {
            return OpenDevice(volumeType, null, null);
        }

        /// <summary>
        /// Opens a device (the default one when devName is empty) on a port (its first one when
        /// port is empty) and reads the card in front of it.
        /// </summary>
        public static DirDeviceObject OpenDevice(string volumeType, string devName, string port)
        {
            DirDeviceObject dev = CreateDevice(LoadRegistry(), volumeType, devName, port);
            if (string.IsNullOrEmpty(port))
            {
                port = (dev.SupportedPorts ?? new string[0]).FirstOrDefault();
                if (port == null)
                    throw new DirExceptionPortNotFound(dev.Name);
                dev = CreateDevice(LoadRegistry(), volumeType, devName, port);
            }
            dev.m_driver.Open();
            return dev;
        }

        /// <summary>
        /// Opens an application on the device the registry gives it for the volume type; disposing
        /// the application closes that device too.
        /// </summary>
        public static DirApplicationObject OpenApplication(string volumeType, string appName)
        {
            DirRegDevice node = LoadRegistry().FindSpecialOrDefaultDevice(volumeType, appName);
            if (node == null)
                throw new DirExceptionDeviceNotRegistered(string.Format(DeviceNotRegistered, volumeType));
            DirDeviceObject dev = OpenDevice(volumeType, node.Name, null);
            try
            {
                return LoadApplication(dev, appName, true);
            }
            catch
            {
                dev.Dispose();
                throw;
            }
        }

        internal static DirApplicationObject LoadApplication(DirDeviceObject dev, string appName, bool ownsDevice)
        {
            DirReg reg = LoadRegistry();
            DirRegApplication node = reg.FindApplication(dev.VolumeType, appName);
            if (node == null)
                throw new DirExceptionApplicationNotRegistered(appName);
            node.VolumeType = reg.FindVolumeNode(dev.VolumeType);

            DirApplicationObject app = new DirApplicationObject(node, dev, ownsDevice);
            IApplicationDriver drv = CreateDriver<IApplicationDriver>(node, l => l.LoadApplicationDriver(dev.VolumeType, dev.ID, node.ID));
            app.m_driver = drv;
            if (!drv.OnLoad(node, dev.ID, new DirProtectedDevice(dev), app))
                throw new DirExceptionVolumeTypeNotSupported(dev.VolumeType);
            drv.Open();
            return app;
        }

        private static DirDeviceObject CreateDevice(DirReg reg, string volumeType, string devName, string port)
        {
            DirRegDevice node = reg.FindDevice(volumeType, devName);
            if (node == null)
                throw new DirExceptionDeviceNotRegistered(string.Format(DeviceNotRegistered, string.IsNullOrEmpty(devName) ? volumeType : devName));

            DirDeviceObject dev = new DirDeviceObject(node, volumeType, port);
            IDeviceDriver drv = CreateDriver<IDeviceDriver>(node, l => l.LoadDeviceDriver(volumeType, node.ID));
            dev.m_driver = drv;
            drv.OnLoad(node, port, null, dev);
            return dev;
        }

        /// <summary>
        /// Loads the entry's DLL and makes its driver: through the DLL's IDriverLoader if it has
        /// one, else from its first public driver class.
        /// </summary>
        private static T CreateDriver<T>(DirRegDriver node, Func<IDriverLoader, T> viaLoader) where T : class, IDriver
        {
            string file = DirReg.GetDriverFullPath(node.Uri).Replace('\\', Path.DirectorySeparatorChar);
            Type[] types = Assembly.LoadFrom(file).GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null).ToArray();

            Type loader = types.FirstOrDefault(t => typeof(IDriverLoader).IsAssignableFrom(t));
            T drv = loader == null ? null : viaLoader((IDriverLoader)Activator.CreateInstance(loader));
            if (drv == null)
            {
                Type drvType = types.FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
                if (drvType == null)
                    throw new DirExceptionDeviceNotRegistered(node.Name);
                drv = (T)Activator.CreateInstance(drvType);
            }
            return drv;
        }

        private static DirReg LoadRegistry()
        {
            lock (s_lock)
            {
                if (!File.Exists(DirReg.GetDirRegFile(true)))
                    InstallRegistry();
            }
            return new DirReg(true);
        }

        /// <summary>
        /// First run: encrypts the shipped DirReg.xml (the volume types) into DirReg.exml and
        /// registers the drivers that ship in iDirector.Net. The device ids are those the drivers
        /// expect (the ProxVolume loader's 1..3, the virtual MiFare device's 4).
        /// </summary>
        private static void InstallRegistry()
        {
            DirPluginManager pm = new DirPluginManager();
            pm.EncryptDirRegFile();
            pm.LoadDirReg();

            const string prox = "ELBETO.iDirector.Driver.ProxVolume.dll";
            const string custom = "ELBETO.iDirector.Driver.CustomApplication.dll";
            pm.AddApplicationDriver("PROX", null, "ELBETO Access Control", "LorlaLio.dll", null, null);
            pm.AddDeviceDriver("PROX", "Fake Prox Reader", prox, null, null);
            pm.AddDeviceDriver("PROX", "ELBETO pcProx Reader", prox, null, null);
            pm.AddDeviceDriver("PROX", "Tortenix Prox Reader", prox, null, null);
            pm.AddDeviceDriver("MiFare", "Virtual MiFare Reader", "MiFareReaderDriver.dll", null, null);
            pm.AddDeviceDriver("MiFare", "PC/SC MiFare Reader", "ELBETO.iDirector.Driver.OkMiFareReader.dll", null, null);
            pm.AddDeviceDriver("MiFare", "Device Driver Template", "DeviceDriverTemplate.dll", null, null);
            pm.AddApplicationDriver("MiFare", null, "Custom", custom, null, null);
            pm.AddApplicationDriver("PROX", null, "Custom", custom, null, null);
            pm.AddApplicationDriver("iCLASS", null, "Custom", custom, null, null);
            pm.AddApplicationDriver("iCLASS", null, "ELBETO Access Control", "LorlaLio.dll", null, null);
            pm.AddApplicationDriver("iCLASS", null, "NorvoLio Playback", "NorvoLio.dll", null,
                new Dictionary<uint, byte[]> { { 100u, new byte[8] }, { 110u, new byte[] { 0, 1 } } });
            pm.Save();
        }
    }
}
