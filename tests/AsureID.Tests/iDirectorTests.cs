using System;
using System.IO;
using System.Linq;
using System.Xml;
using ELBETO.AsureID.License;
using ELBETO.iDirector;
using ELBETO.iDirector.Plugin;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The iDirector registry must load, and its licence check passes only in a running trial:
    /// the settings a fresh installation has (installed today, 30 trial days). A date and a trial
    /// period already there are kept, so the trial runs out as it would.
    /// </summary>
    public class iDirectorTrialFixture
    {
        public iDirectorTrialFixture()
        {
            WriteTrialSettings();
        }

        /// <summary>
        /// Every fixture that opens the native database writes these too: Card Design's iDirector menu
        /// loads the registry, so its tests need the trial as much as these do, in any order.
        /// </summary>
        internal static void WriteTrialSettings()
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/ELBETO Global/Asure ID";
            string file = Path.Combine(dir, "Settings.xml");
            Directory.CreateDirectory(dir);
            XmlDocument doc = new XmlDocument();
            if (File.Exists(file))
                doc.Load(file);
            else
                doc.AppendChild(doc.CreateElement("Settings"));
            Set(doc, "InstallDate", KeyEncoder.Encode(DateTime.Now.ToBinary().ToString()));
            Set(doc, "TrialDays", KeyEncoder.Encode("30"));
            doc.Save(file);
        }

        private static void Set(XmlDocument doc, string name, string value)
        {
            if (doc.DocumentElement.SelectSingleNode(name) == null)
                doc.DocumentElement.AppendChild(doc.CreateElement(name)).InnerText = value;
        }
    }

    public class iDirectorTests : IClassFixture<iDirectorTrialFixture>
    {
        private static readonly byte[] Data = Enumerable.Range(0x30, 16).Select(i => (byte)i).ToArray();

        /// <summary>
        /// The first data block of sector 1, found through the device's object tree.
        /// </summary>
        private static uint FirstBlockOfSector1(DirDeviceObject dev)
        {
            return dev.GetObject(dev.SubObjectIDs[1]).SubObjectIDs[0];
        }

        /// <summary>
        /// The registry's licence check reads Settings.xml and lets it go: a save right after it
        /// (the install date the licence tracker writes) is refused on Mono while the file is open,
        /// and the refused save leaves the file empty.
        /// </summary>
        [Fact]
        public void SettingsCanBeSavedAfterTheLicenceCheckReadThem()
        {
            DirRootObject.GetSupportedVolumeTypes();
            iDirectorTrialFixture.WriteTrialSettings();
            string file = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/ELBETO Global/Asure ID/Settings.xml";
            Assert.Contains("<TrialDays>", File.ReadAllText(file));
        }

        [Fact]
        public void RegistryListsVolumesDevicesAndApplications()
        {
            Assert.Equal(new[] { "PROX", "MiFare", "iCLASS" }, DirRootObject.GetSupportedVolumeTypes());
            Assert.Equal(new[] { "Fake Prox Reader", "ELBETO pcProx Reader", "Tortenix Prox Reader" }, DirRootObject.GetSupportedDeviceNames("prox"));
            Assert.Contains("Custom", DirRootObject.GetSupportedApplicationNames("MiFare", "Virtual MiFare Reader"));
            Assert.Contains("NorvoLio Playback", DirRootObject.GetSupportedApplicationNames("iCLASS", null));
        }

        [Fact]
        public void FakeProxDeviceReturnsItsNumber()
        {
            using (DirDeviceObject dev = DirRootObject.OpenVolume("PROX"))
            {
                Assert.Equal("Fake Prox Reader", dev.Name);
                byte[] number = dev.GetVolumeSerialNumber(false);
                Assert.Equal(new byte[18], number);
                Assert.Equal(number, dev.GetObject(dev.SubObjectIDs[0]).Value);
            }
        }

        [Fact]
        public void MiFareBlockWrittenReadsBack()
        {
            using (DirDeviceObject dev = DirRootObject.OpenDevice("MiFare", "Virtual MiFare Reader", null))
            {
                DirObject block = dev.GetObject(FirstBlockOfSector1(dev));
                Assert.Equal(new byte[16], block.Value);
                block.Value = Data;
                Assert.Equal(Data, block.Value);
                Assert.Throws<DirExceptionDataTooLong>(() => block.Value = new byte[17]);
            }
        }

        [Fact]
        public void CustomApplicationFieldWrittenReadsBack()
        {
            using (DirApplicationObject app = DirRootObject.OpenApplication("MiFare", "Custom"))
            {
                uint id = FirstBlockOfSector1(app.Device);
                string name = "Badge";
                DirObject field = app.AddObject(DirRootObject.DriverRootObjectID, ref id, ref name, ObjectType.Data, 16);
                Assert.Equal(new[] { id }, app.SubObjectIDs);
                Assert.Equal("Badge", field.Name);

                field.Value = Data;
                Assert.Equal(Data, field.Value);
                Assert.Equal(Data, app.Device.GetObject(id).Value);
                Assert.Throws<DirExceptionDataTooLong>(() => field.Value = new byte[17]);
            }
        }

        [Fact]
        public void DirRegRoundTripKeepsTheDefaultDevice()
        {
            DirPluginManager pm = new DirPluginManager();
            pm.LoadDirReg();
            pm.Save();
            pm = new DirPluginManager();
            pm.LoadDirReg();
            Assert.Equal(new[] { "PROX", "MiFare", "iCLASS" }, pm.GetSupportedVolumeTypes("Contactless"));
            using (DirDeviceObject dev = DirRootObject.OpenVolume("MiFare"))
                Assert.Equal("Virtual MiFare Reader", dev.Name);
        }

        [Fact]
        public void DirRegSavedTwiceKeepsItsDrivers()
        {
            DirRootObject.GetSupportedVolumeTypes();
            DirPluginManager pm = new DirPluginManager();
            pm.LoadDirReg();
            pm.Save();
            pm.Save();
            pm = new DirPluginManager();
            pm.LoadDirReg();
            Assert.Equal(new[] { "Fake Prox Reader", "ELBETO pcProx Reader", "Tortenix Prox Reader" }, DirRootObject.GetSupportedDeviceNames("prox"));
            Assert.Contains("NorvoLio Playback", DirRootObject.GetSupportedApplicationNames("iCLASS", null));
        }

        [Fact]
        public void OpeningAPcscReaderReportsNoneAttached()
        {
            Assert.Empty(DirRootObject.GetSupportedPortNames("PROX", "Tortenix Prox Reader"));
            Assert.Throws<DirExceptionPortNotFound>(() => DirRootObject.OpenDevice("PROX", "Tortenix Prox Reader", null));
            var named = Assert.Throws<DirExceptionLowLevelProtocolError>(() => DirRootObject.OpenDevice("PROX", "Tortenix Prox Reader", "OMNIKEY 5427 CK"));
            Assert.Equal("0x8010002E", named.Message);
            Assert.Throws<DirExceptionPortNotFound>(() => DirRootObject.OpenDevice("MiFare", "PC/SC MiFare Reader", null));
        }
    }
}
