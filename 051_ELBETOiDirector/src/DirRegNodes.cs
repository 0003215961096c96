using System.Collections.Generic;
using System.Linq;

namespace ELBETO.iDirector
{
    /// <summary>
    /// One entry of the driver registry (DirReg): a category, a volume type or a driver.
    /// </summary>
    public class DirRegBase
    {
        public DirRegBase(uint id, string name)
        {
            ID = id;
            Name = name;
        }

        public uint ID { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Set while DirReg writes its file, so an entry listed under several volumes is written
        /// in full once and as a reference after that.
        /// </summary>
        internal bool Written;
    }

    public class DirRegCategory : DirRegBase
    {
        public DirRegCategory(string name) : base(0, name) { }
    }

    /// <summary>
    /// A volume (card technology) type such as "MiFare" or "Prox", in its category.
    /// </summary>
    public class DirRegVolume : DirRegBase
    {
        public DirRegVolume(DirRegCategory category, string name, string iconFile) : base(0, name)
        {
            Category = category;
            IconFile = iconFile;
        }

        public DirRegCategory Category { get; private set; }
        public string IconFile { get; private set; }
    }

    /// <summary>
    /// A driver entry: the DLL (Uri) the loader opens, the volume types it serves and its
    /// registry data (keys by id).
    /// </summary>
    public class DirRegDriver : DirRegBase
    {
        public DirRegDriver(uint id, string name, UriType uriType, string uri, Dictionary<uint, byte[]> keys, string iconFile) : base(id, name)
        {
            UriType = uriType;
            Uri = uri;
            RegData = keys ?? new Dictionary<uint, byte[]>();
            IconFile = iconFile;
        }

        public UriType UriType { get; private set; }
        public string Uri { get; private set; }
        public Dictionary<uint, byte[]> RegData { get; private set; }
        public string IconFile { get; private set; }
        public List<DirRegVolume> SupportedVolumes = new List<DirRegVolume>();

        public bool SupportVolumeType(string volumeType)
        {
            return SupportedVolumes.Any(v => DirHelper.EqualString(v.Name, volumeType));
        }
    }

    /// <summary>
    /// A device (reader) driver. A device that lists applications of its own is special and serves
    /// only those; any other is generic and serves the volume's generic applications.
    /// </summary>
    public class DirRegDevice : DirRegDriver
    {
        public DirRegDevice(DirRegVolume volume, uint id, string name, UriType uriType, string uri, bool bDefault, Dictionary<uint, byte[]> keys, string iconFile)
            : base(id, name, uriType, uri, keys, iconFile)
        {
            SupportedVolumes.Add(volume);
            IsDefault = bDefault;
        }

        public bool IsDefault { get; private set; }
        public List<DirRegApplication> SupportedApplications = new List<DirRegApplication>();
        public bool IsSpecial { get { return SupportedApplications.Count > 0; } }
        public bool IsGeneric { get { return !IsSpecial; } }

        public bool SupportApplication(string appName)
        {
            return IsGeneric || SupportedApplications.Any(a => DirHelper.EqualString(a.Name, appName));
        }

        public string[] EnumSupportedApplicationNames()
        {
            return SupportedApplications.Select(a => a.Name).ToArray();
        }
    }

    /// <summary>
    /// An application driver; with no devices of its own it is generic and runs on any device of
    /// its volume types.
    /// </summary>
    public class DirRegApplication : DirRegDriver
    {
        public DirRegApplication(uint id, string name, UriType uriType, string uri, Dictionary<uint, byte[]> keys, string iconFile)
            : base(id, name, uriType, uri, keys, iconFile)
        {
        }

        public List<DirRegDevice> SupportedDevices = new List<DirRegDevice>();
        public bool IsGeneric { get { return SupportedDevices.Count == 0; } }

        private DirRegVolume m_volume;
        /// <summary>
        /// The volume type the application is opened on (the first it supports until one is opened).
        /// </summary>
        public DirRegVolume VolumeType
        {
            get { return m_volume ?? SupportedVolumes.FirstOrDefault(); }
            internal set { m_volume = value; }
        }
    }
}
