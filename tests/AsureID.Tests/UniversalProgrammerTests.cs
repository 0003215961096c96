/*
 * Exercises the encoder-side storage and packaging through their public entry points, each test
 * against its own SQLite file in a per-instance temp folder that Dispose deletes. Work orders,
 * known and custom keys, key sets, SAM logins and reader configurations are written through one
 * store's managers and read back through the same managers. A key file is fed through KeyLoader
 * once for recording and once for uploading. The custom-data plug-in table is cleared by
 * reflection so it is read again, and a passphrase-protected export package written from one store
 * is checked and then imported into a second, empty store. The last test starts the simulated
 * reader and reads what its assertion callback reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.DataManager;
using ELBETO.UniversalProgrammer.DefaultCustomKeyStorePlugins;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The encoder side: the SQLite data managers (057), the custom-data plug-ins (047) through
    /// 036's CustomDataPluginManager, and the key store plug-in (062). One class, because the
    /// SQLite row classes share one connection string.
    /// </summary>
    public class UniversalProgrammerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets its own
        /// folder; the "N" format gives 32 hex digits with no dashes, so the name is usable in a
        /// path.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "up-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The delete is recursive; DirectoryNotFoundException derives from IOException, so a
            // folder that was never created is also ignored, as is a file still held open, and
            // neither fails the test.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// A new store in the temp folder; the path is given as the program gives it, with backslashes.
        /// </summary>
        private SQLiteDataManager NewStore(string name)
        {
            return new SQLiteDataManager(_dir + @"\" + name, null);
        }

        [Fact]
        public void WorkOrdersAreSavedReadRenamedAndRemoved()
        {
            // A fresh file per test, so the list starts empty and the Single calls below prove
            // that exactly one record exists.
            IWorkOrderManager workOrders = NewStore("wo.db").WorkOrderManager;

            int id;
            // The first save under a name creates the record and returns its id through the out
            // parameter.
            Assert.True(workOrders.SaveWorkOrder("Badges", "<WorkOrder Name=\"Badges\" />", out id));
            int again;
            // Saving again under the same name updates that record instead of adding one: the
            // returned id matches the first, and the stored XML is the newer one with its
            // WorkInstruction.
            Assert.True(workOrders.SaveWorkOrder("Badges", "<WorkOrder Name=\"Badges\"><WorkInstruction /></WorkOrder>", out again));
            Assert.Equal(id, again);
            Assert.Contains("WorkInstruction", workOrders.GetWorkOrderXml(id));

            WorkOrderRecord record = workOrders.GetList(true).Single();
            // Rename changes both the record's name and the Name attribute inside the stored XML,
            // which is why the XML is parsed again below rather than only the list being checked.
            Assert.True(workOrders.Rename(record, "Staff"));
            Assert.Equal("Staff", workOrders.GetList(false).Single().Name);
            XmlDocument renamed = new XmlDocument();
            renamed.LoadXml(workOrders.GetWorkOrderXml(id));
            Assert.Equal("Staff", renamed.DocumentElement.GetAttribute("Name"));
            // The name "workorders" is refused, as this assertion shows.
            Assert.False(workOrders.WorkOrderNameIsValid("workorders"));

            // Remove takes the record object from the list, not an id; afterwards the list is
            // empty.
            workOrders.Remove(workOrders.GetList(false).Single());
            Assert.Empty(workOrders.GetList(false));
        }

        [Fact]
        public void KeysKeySetsAndCustomKeysRoundTrip()
        {
            IKeyManager keys = NewStore("keys.db").KeyManager;

            // A known key is stored under engine ID, configuration and key identifier; FindOid
            // looks it up by those same three values and returns the key, whose OID is checked.
            IKnownKey known = keys.CreateKnownKey();
            known.EngineID = "E1";
            known.OID = "0A0B";
            known.Configuration = "Site";
            // KeyID is stored as the enum member's name, while FindOid takes the enum value, so
            // the two forms must match.
            known.KeyID = KeyIdentifier.CredentialDebitKey.ToString();
            known.Value = "00112233445566778899AABBCCDDEEFF";
            // The key is saved without being marked as loaded, so it is listed among E1's unloaded
            // keys; no keys are listed for another engine, E2.
            known.Save();
            Assert.Equal("0A0B", keys.FindOid("E1", "Site", KeyIdentifier.CredentialDebitKey).OID);
            Assert.Single(keys.GetUnloadedElbetoKeysForEngineID("E1"));
            Assert.Empty(keys.ListAllKnownKeys("E2"));

            // The custom key is later found by its label under engine E1 and among E1's keys of
            // length 16.
            ICustomKey custom = keys.CreateCustomKey();
            custom.Label = "Door";
            custom.OID = "2B06";
            custom.KeyLength = 16;
            custom.Save();
            Assert.Equal("2B06", keys.GetCustomKeyByLabel("E1", "Door").OID);
            Assert.Single(keys.GetCustomKeys("E1", 16));

            // The KeySet constructor takes the manager, the set's name and the engine ID; a second
            // instance built with the same name and engine reads back what the first saved.
            KeySet keySet = new KeySet(keys, "Lobby", "E1");
            keySet.SetKeySetType("SNMP");
            keySet.SetKey("SNMP_PRIVACY_KEY", "2B06");
            keySet.Save();

            KeySet loaded = new KeySet(keys, "Lobby", "E1");
            Assert.Equal("SNMP", loaded.KeySetTypeName);
            // An SNMP key set holds two items even though only one key was set here, so the type
            // brings its own items with it.
            Assert.Equal(2, loaded.KeySetItems.Count);
            Assert.Equal("2B06", loaded.KeySetItems.Single(i => i.KeyTypeValue == "SNMP_PRIVACY_KEY").KeyOID);
            // A key set is found by its key type only when its key has the length asked for.
            Assert.Contains("Lobby", keys.GetConfiguration("E1", "SNMP_PRIVACY_KEY", true, 16));
            // The same set is not found when the requested length is 24, because its key is 16
            // long.
            Assert.DoesNotContain("Lobby", keys.GetConfiguration("E1", "SNMP_PRIVACY_KEY", true, 24));
        }

        [Fact]
        public void KeyFilesAreRecordedForTheirEngineAndUnloadedWithoutAnEncoder()
        {
            IKeyManager keys = NewStore("keyfile.db").KeyManager;
            // The loader records keys in this store for the encoder named here.
            KeyLoader loader = new KeyLoader(keys, "Encoder 1");
            // The file holds a Key item, a DeleteOperation item whose Value names the key's Oid,
            // and a Counter item; only the Key item counts towards loaded.
            const string keyFile = "<Artemis><Configuration><TargetDevice DeviceID=\"E1\" />" +
                "<Item Type=\"Key\" Oid=\"0A0B\" KeyID=\"CredentialDebitKey\" DisplayName=\"Debit\" Value=\"00112233\" SNMP=\"30AA\" />" +
                "<Item Type=\"DeleteOperation\" Oid=\"03000303\" Value=\"0A0B\" SNMP=\"30DD\" />" +
                "<Item Type=\"Counter\" Oid=\"0C0D\" Value=\"10\" /></Configuration></Artemis>";
            int revoked, loaded;

            // Recording only: the key counts as on the encoder.
            Assert.True(loader.LoadKeysFromStream(new MemoryStream(Encoding.UTF8.GetBytes(keyFile)), "Main", false, null, out revoked, out loaded));
            // One key is counted as loaded, although the file holds three items.
            Assert.Equal(1, loaded);
            IKnownKey key = keys.FindOid("E1", "Main", KeyIdentifier.CredentialDebitKey);
            // The delete item's SNMP message is attached to the key whose Oid its Value names.
            Assert.Equal("30DD", key.DeleteKeySnmpMessage);
            Assert.True(key.IsLoadedOnEncoder);

            // Uploading with no encoder of that engine attached: recorded, but not loaded.
            Assert.True(loader.LoadKeysFromStream(new MemoryStream(Encoding.UTF8.GetBytes(keyFile)), "Site", true, null, out revoked, out loaded));
            // Nothing is counted as loaded, and the key recorded under the configuration "Site" is
            // the only unloaded key of E1, while the one recorded under "Main" stays marked as
            // loaded.
            Assert.Equal(0, loaded);
            Assert.Equal("0A0B", keys.GetUnloadedElbetoKeysForEngineID("E1").Single().OID);
        }

        [Fact]
        public void SamLoginsAndReaderConfigsRoundTrip()
        {
            SQLiteDataManager store = NewStore("sam.db");

            // A new entry is keyed by engine ID and user name and reports IsNew until it is saved.
            ISamAuthEntry entry = store.SamAuthManager.CreateNewSamAuthEntry("E1", "admin");
            Assert.True(entry.IsNew);
            entry.AuthKey = "AA";
            entry.PrivacyKey = "BB";
            entry.SecureChannelKey = "CC";
            // The entry is saved not dirty, so it is listed as an unlock user; DirtyEncoder then
            // marks E1's entries, and they drop out of ListUnlockUsers.
            entry.Dirty = false;
            entry.Save();
            Assert.Equal("CC", store.SamAuthManager.GetByEngineIdAndUserName("E1", "admin").SecureChannelKey);
            Assert.Single(store.SamAuthManager.ListUnlockUsers("E1"));
            store.SamAuthManager.DirtyEncoder("E1");
            Assert.Empty(store.SamAuthManager.ListUnlockUsers("E1"));

            // The plug-in info is saved under its FullClassName and loaded again by that name, and
            // the HiveFileNames array round-trips with its order kept.
            Assert.True(store.ReaderConfigSetupMan.Save(new ReaderConfigPluginInfo { FullClassName = "Prox.Config", FileLocation = "prox.dll", PluginName = "Prox", Enabled = true, HiveFileNames = new[] { "a", "b" } }));
            Assert.Equal(new[] { "a", "b" }, store.ReaderConfigSetupMan.Load("Prox.Config").HiveFileNames);
            Assert.Single(store.ReaderConfigSetupMan.ListAll(true));

            // A config card is created and loaded by its display name; once saved, the reloaded
            // card is no longer new and keeps its ConfigData.
            IConfigCard card = store.ReaderConfigDataMan.GenerateConfigCard("Lobby readers");
            card.FullClassName = "Prox.Config";
            card.ConfigData = "<config />";
            card.Save();
            IConfigCard reloaded = store.ReaderConfigDataMan.LoadReaderConfig("Lobby readers");
            Assert.False(reloaded.IsNew);
            Assert.Equal("<config />", reloaded.ConfigData);
        }

        /// <summary>
        /// The custom-data plug-ins and their config as the setup (.ci/database.sh) installs them in
        /// the fixed program data folder the manager reads; the manager reads them again (it keeps
        /// its table for the process).
        /// </summary>
        internal static void ReadInstalledCustomDataPlugins()
        {
            // The native database must be ready before the table is read. Clearing the private
            // static field makes the next CustomDataPluginTable access read the installed plug-ins
            // again; if that field were renamed, GetField would return null and SetValue would
            // throw NullReferenceException.
            NativeDatabase.EnsureReady();
            typeof(CustomDataPluginManager).GetField("_customDataPluginTable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void CustomDataPluginsLoadFromTheirConfigAndFormatTheirData()
        {
            ReadInstalledCustomDataPlugins();

            // The table is a SortedList, so its keys come out in ascending plug-in ID order.
            SortedList<uint, ICustomDataPlugin> plugins = CustomDataPluginManager.CustomDataPluginTable;
            Assert.Equal(new uint[] { 1, 6, 7, 8, 9 }, plugins.Keys.ToArray());

            // Text is turned into bytes by a plug-in and formatted back through that same
            // plug-in's formatter; for plug-in 1, "0A1B" becomes bytes 0x0A and 0x1B and then
            // "0A1B" again.
            Func<uint, string, string> roundTrip = (id, text) =>
                string.Format(plugins[id].GetCustomFormatter(), "{0}", plugins[id].GetBytesFromDisplayValue(text));
            Assert.Equal(new byte[] { 0x0A, 0x1B }, plugins[1].GetBytesFromDisplayValue("0A1B"));
            Assert.Equal("0A1B", roundTrip(1, "0A1B"));
            Assert.Equal("Hello", roundTrip(6, "Hello"));
            // Non-ASCII letters and a symbol survive the Unicode text plug-in's round trip.
            Assert.Equal("Größe ✓", roundTrip(7, "Größe ✓"));
            // The integer plug-in keeps the sign of a negative number.
            Assert.Equal("-1234", roundTrip(8, "-1234"));
        }

        [Fact]
        public void KeyStoreExportsAndImportsAPackageWithItsPassphrase()
        {
            const string workOrderXml = "<WorkOrder Name=\"Badges\" />";
            SQLiteDataManager source = NewStore("source.db");
            // The key set is saved in the source store first, because the export reads the set
            // from that store.
            KeySet lobby = new KeySet(source.KeyManager, "Lobby", "E1");
            lobby.SetKeySetType("SO");
            lobby.SetKey("SO_ENCRYPTION_KEY", "2B06");
            lobby.Save();

            // The export carries one custom key, the saved key set, the encoder admin keys and one
            // work order.
            ExportParameters export = new ExportParameters(null, source, "Encoder 1")
            {
                CustomKeys = new List<Key> { new Key { KeyLabel = "Door", OID = "2B06", KeyLength = 16, EngineID = "E1", SnmpExportMessage = "3081" } },
                KeySets = new List<KeySet> { new KeySet(source.KeyManager, "Lobby", "E1") },
                EncoderAdminKeys = new SnmpEncoderAdminKeys { AuthKey = "00112233445566778899AABBCCDDEEFF", PrivacyKey = "FFEEDDCCBBAA99887766554433221100", SecureChannelKey = "0123456789ABCDEF0123456789ABCDEF" },
                WorkOrderRecords = new List<WorkOrderRecord> { new WorkOrderRecord { Name = "Badges", WorkOrderData = workOrderXml } }
            };
            // No encoder is attached: the engine ID the SAM would give is set by hand.
            SamAuthentication.SetCurrentReader(source.SamAuthManager, "Encoder 1");
            // The engine ID has to be set after SetCurrentReader, which selects the CurrentSam
            // whose EngineID is then overwritten.
            SamAuthentication.CurrentSam.EngineID = "E1";
            StringWriter package = new StringWriter();
            // The package is written as XML into a StringWriter and protected with the passphrase
            // "secret".
            DefaultCustomKeyStorePlugin.CreateIseExportPackage(export, "E1", new XmlTextWriter(package), "secret");
            string xml = package.ToString();

            // A package written with a passphrase reports that it needs one to import.
            Assert.True(Key.ImportRequirePassphrase(xml));
            string checkHash, engineID;
            // The package carries a check hash and the engine ID; hashing "secret" with that
            // engine ID reproduces the check hash, while "Secret" does not, so the check is
            // case-sensitive.
            Key.GetPassCheckHash(xml, out checkHash, out engineID);
            Assert.Equal(checkHash, DefaultCustomKeyStorePlugin.GenerateExportPassphraseHash("secret", engineID));
            Assert.NotEqual(checkHash, DefaultCustomKeyStorePlugin.GenerateExportPassphraseHash("Secret", engineID));

            // Importing into a second, empty store shows that everything comes from the package
            // itself; imported receives the ids of the work orders it created.
            SQLiteDataManager target = NewStore("target.db");
            IList<int> imported;
            Assert.True(DefaultCustomKeyStorePlugin.ImportIsxExportPackage(target, null, xml, "secret", out imported));
            // The stored work order is parsed again and compared only by its root element, so any
            // declaration around it does not count.
            Assert.Equal(workOrderXml, XmlRoundTrip(target.WorkOrderManager.GetWorkOrderXml(imported.Single())));
            Assert.Equal("2B06", target.KeyManager.GetCustomKeyByLabel("E1", "Door").OID);
            // The key set arrives with its single item pointing to the custom key's OID.
            Assert.Equal("2B06", new KeySet(target.KeyManager, "Lobby", "E1").KeySetItems.Single().KeyOID);
        }

        private static string XmlRoundTrip(string xml)
        {
            // LoadXml throws an XmlException if the text is not well-formed, which fails the
            // calling assertion.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // The root element's OuterXml leaves out the XML declaration and anything outside the
            // root.
            return doc.DocumentElement.OuterXml;
        }

        /// <summary>
        /// The simulated reader (063) starts the reader firmware in-process; the firmware is not
        /// available here, so it reports through the simulator's assertion callback that it
        /// cannot start.
        /// </summary>
        [Fact]
        public void TheSimulatedReaderRunsAsFarAsTheFirmwareWhichCannotStart()
        {
            var reader = new QuaroFen.Smartcard.Simulators.Readers.Artemis.ArtemisWin32SimulatedReader();
            string assertion = null;
            // Only the file and function reach the recorded text; the line number is dropped.
            reader.AssertionManager.Assertion += (file, function, line) => assertion = file + ": " + function;
            reader.OnRebootEvent += (autoDetect, maxSpeed) => { };
            reader.Start();
            // Start returns instead of throwing, and the handler has already run by the time it
            // returns, because the text is read straight after.
            Assert.Equal("ArtemisCore: firmware not available on this platform: the core cannot start", assertion);
        }
    }
}
