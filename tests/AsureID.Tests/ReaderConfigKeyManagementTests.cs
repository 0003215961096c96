/*
 * Loads the Reader Configuration and Key Management applets from their assemblies as the main
 * window does, and drives them through their ribbon buttons on an open native database. The
 * constructor opens the database once per process and gives each test instance its own temporary
 * plugin data folder; _unique suffixes every name, OID and engine ID so that runs sharing the
 * database don't see each other's rows. Dialogs raised by a button are answered from an
 * Application.Idle handler added just before the click and removed after it, and grids are reached
 * by walking the control tree with Find and FindAll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.KeyManagement;
using ELBETO.RibbonApp;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core.ConfigCard;
using ELBETO.UniversalProgrammer.Core.Reader_Configuration;
using ReaderConfigPlugins;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The encoder applets Reader Configuration (020) and Key Management (044), loaded as the main
    /// window loads them, on the MariaDB native database.
    /// </summary>
    public class ReaderConfigKeyManagementTests
    {
        /// <summary>
        /// Eight hex characters of a new GUID; xUnit makes a new instance per test, so each test
        /// gets its own suffix.
        /// </summary>
        private readonly string _unique = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// A host window for the applets: their status text goes through it.
        /// </summary>
        private class Suite : SuiteRibbonForm
        {
            public Suite(params IRibbonApplet[] applets)
            {
                // One group holds the given applets; CreateHandle gives the form a window handle
                // without showing it, so the applets' status text has a window to go through.
                AppletGroups = new[] { new RibbonAppletGroup(null, "Encoder", applets, null) };
                CreateHandle();
            }
        }

        public ReaderConfigKeyManagementTests()
        {
            // The database is opened only if it is not already open, so all tests in the process
            // share one open database.
            NativeDatabase.EnsureReady();
            if (!DA.Database.IsOpen)
            {
                DA.Database.PreOpen();
                DA.Database.Open();
            }
            // The plugin data root moves to a temporary folder of this instance, and the key file
            // below is written there.
            PluginManager.RootProgramDataDir = Path.Combine(Path.GetTempPath(), "ReaderConfig-" + _unique);
            Directory.CreateDirectory(PluginManager.RootProgramDataDir);
        }

        /// <summary>
        /// Loads the applet as the main window does. The helper looks beside the program, which
        /// here is the test host: the name leads from there back to the tests' folder.
        /// </summary>
        private static T Load<T>(string fileName) where T : RibbonAppletForm
        {
            // One "../" per segment of the startup path climbs to the root, then the base
            // directory with its slashes trimmed is appended, so the relative name lands in the
            // tests' folder. For example, a startup path /a/b/c has three segments and gives
            // ../../../ followed by the base directory without its leading slash.
            string up = string.Concat(Enumerable.Repeat("../", Application.StartupPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Length));
            return (T)new RibbonAppletHelper(up + AppDomain.CurrentDomain.BaseDirectory.TrimStart('/').TrimEnd('/') + "/" + fileName).CreateApplet();
        }

        private static T Find<T>(Control parent, string name = null) where T : Control
        {
            // Returns the first match of a depth-first walk that visits each control before its
            // children; First throws if nothing matches, which fails the test.
            return FindAll(parent).OfType<T>().First(c => name == null || c.Name == name);
        }

        private static IEnumerable<Control> FindAll(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                // The recursion yields every descendant, not only the direct children.
                foreach (Control grandChild in FindAll(child))
                    yield return grandChild;
            }
        }

        private static string Caption(RibbonAppletForm applet, string item)
        {
            // Reads a ribbon item's caption; the applets put their status messages in the
            // statusBarText item.
            return applet.AppletRibbon.Items[item].Caption;
        }

        [Fact]
        public void BothAppletsLoadUnderTheirOwnNames()
        {
            IRibbonApplet readerConfig = Load<RibbonAppletForm>("ELBETO.AsureID.ReaderConfiguration.dll");
            IRibbonApplet keyManagement = Load<RibbonAppletForm>("ELBETO.AsureID.KeyManagement.dll");

            Assert.Equal("Reader Configuration", readerConfig.AppletName);
            Assert.Equal("Key Management", keyManagement.AppletName);
        }

        [Fact]
        public void KeysAndKeySetsAddedInKeyManagementAreListedAfterAReload()
        {
            KeyManagementApplet keyManagement = KeyManagementWithAKeySet("0A0B" + _unique);

            // Another instance, as after a restart; the work-order applet's refresh message lists them.
            KeyManagementApplet reloaded = Load<KeyManagementApplet>("ELBETO.AsureID.KeyManagement.dll");
            reloaded.AppletProcessMessage("KeyManagementRefresh");
            // After the refresh the grids' DataSource lists are read directly; Single fails unless
            // exactly one key and exactly one key set are listed.
            IKnownKey key = ((IEnumerable)Find<GridControl>(reloaded.AppletControl, "knownKeysGrid").DataSource).Cast<IKnownKey>().Single();
            Assert.Equal("0A0B" + _unique, key.OID);
            Assert.Equal("Main", key.Configuration);
            KeySet keySet = ((IEnumerable)Find<GridControl>(reloaded.AppletControl, "keySetsGrid").DataSource).Cast<KeySet>().Single();
            Assert.Equal("Lobby" + _unique, keySet.KeySetName);
            Assert.Equal("0A0B" + _unique, keySet.KeySetItems.Single().KeyOID);
        }

        /// <summary>
        /// Key Management with the key <paramref name="oid"/> imported for this test's encoder and the
        /// key set "Lobby" made of it.
        /// </summary>
        private KeyManagementApplet KeyManagementWithAKeySet(string oid)
        {
            // One key with a fixed value and SNMP attribute; only its OID changes from test to
            // test.
            KeyManagementApplet keyManagement = KeyManagementWithKeys("<Item Type=\"Key\" Oid=\"" + oid + "\" KeyID=\"CredentialDebitKey\" DisplayName=\"Debit\" Value=\"00112233\" SNMP=\"30AA\" />");
            // The set has type SO and maps its SO_ENCRYPTION_KEY slot to the key's OID, which the
            // reload test reads back as the set's only item.
            keyManagement.AddKeySet("Lobby" + _unique, "SO", new Dictionary<string, string> { { "SO_ENCRYPTION_KEY", oid } });
            return keyManagement;
        }

        /// <summary>
        /// Key Management with the key items imported from a key file for this test's encoder.
        /// </summary>
        private KeyManagementApplet KeyManagementWithKeys(string items)
        {
            string engineID = "E" + _unique;
            // The current reader and its SAM's engine ID are set first, because the key file's
            // TargetDevice names that same engine ID.
            SamAuthentication.SetCurrentReader(new iClassSeDataManager().SamAuthManager, "Encoder " + _unique);
            SamAuthentication.CurrentSam.EngineID = engineID;
            string keyFile = Path.Combine(PluginManager.RootProgramDataDir, "Site.Main.xml");
            // The items are wrapped in a Configuration whose TargetDevice is this test's engine
            // ID; ImportKeys must return true, or the test stops here.
            File.WriteAllText(keyFile, "<Artemis><Configuration><TargetDevice DeviceID=\"" + engineID + "\" />" + items + "</Configuration></Artemis>");
            KeyManagementApplet keyManagement = Load<KeyManagementApplet>("ELBETO.AsureID.KeyManagement.dll");
            Assert.True(keyManagement.ImportKeys(keyFile));
            return keyManagement;
        }

        /// <summary>
        /// Add Key Set asks for the name and type, then for a key per key type of an SNMP set: both
        /// prompts show every control whole, and the key-set grid lists the two keys of the new set.
        /// </summary>
        [Fact]
        public void AddKeySetPromptsShowEveryChoiceAndTheGridListsTheSetsKeys()
        {
            KeyManagementApplet keyManagement = KeyManagementWithKeys(
                "<Item Type=\"Key\" Oid=\"0A01" + _unique + "\" KeyID=\"SnmpAuthKey\" DisplayName=\"Auth\" Value=\"00112233\" SNMP=\"30AA\" />" +
                "<Item Type=\"Key\" Oid=\"0A02" + _unique + "\" KeyID=\"SnmpPrivacyKey\" DisplayName=\"Privacy\" Value=\"44556677\" SNMP=\"30AB\" />");

            // Gathers the text and bounds of every control drawn outside its prompt; the list must
            // stay empty.
            var cutOff = new List<string>();
            EventHandler answer = (sender, e) =>
            {
                // Idle also fires when no prompt is open, so the handler acts only on a visible
                // form titled Add Key Set.
                Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Add Key Set");
                if (prompt == null)
                    return;
                // Each control's client rectangle is mapped to screen coordinates and then back
                // into the prompt's client coordinates; any control not fully inside the prompt
                // counts as cut off.
                cutOff.AddRange(FindAll(prompt).Where(c => !prompt.ClientRectangle.Contains(prompt.RectangleToClient(c.RectangleToScreen(c.ClientRectangle)))).Select(c => c.Text + " " + c.Bounds));
                ComboBox[] choices = FindAll(prompt).OfType<ComboBox>().ToArray();
                // The first prompt has a single combo, for the set type. The second has one combo
                // per key type, and setting index i in the i-th combo gives each combo a different
                // choice.
                if (choices.Length == 1)
                {
                    Find<TextBox>(prompt).Text = "Lobby" + _unique;
                    choices[0].SelectedItem = "SNMP";
                }
                else
                {
                    for (int i = 0; i < choices.Length; i++)
                        choices[i].SelectedIndex = i;
                }
                // The first button found in the prompt confirms it, which leads on to the next
                // prompt or finishes the command.
                Find<Button>(prompt).PerformClick();
            };
            using (new Suite(keyManagement))
            {
                // The prompts are modal, so their message loop raises Idle while PerformClick is
                // still running; removing the handler afterwards keeps it from answering any later
                // dialog.
                Application.Idle += answer;
                keyManagement.AppletRibbon.Items["addKeySetButton"].PerformClick();
                Application.Idle -= answer;
            }

            Assert.Empty(cutOff);
            var view = (DevExpress.XtraGrid.Views.Grid.GridView)Find<GridControl>(keyManagement.AppletControl, "keySetsGrid").MainView;
            // The KeySetItems cell shows the set's key OIDs joined by a comma and a space.
            Assert.Equal("0A01" + _unique + ", 0A02" + _unique, view.GetRowCellDisplayText(0, "KeySetItems"));
        }

        /// <summary>
        /// The key and key-set grids only list what the applet's actions store: their cells don't go
        /// into edit, and Delete Key Set, answered Yes, deletes the set of the focused row.
        /// </summary>
        [Fact]
        public void KeyGridsOnlyListAndDeleteKeySetDeletesTheFocusedSet()
        {
            KeyManagementApplet keyManagement = KeyManagementWithAKeySet("0A0C" + _unique);

            EventHandler answer = (sender, e) =>
            {
                // Every modal form is answered Yes, which closes it; ToList copies the forms
                // first, because closing them changes OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    box.DialogResult = DialogResult.Yes;
            };
            // The applet's control is hosted in a shown form so that its tabs and grids get
            // handles and a layout.
            using (var form = new Form { Size = new System.Drawing.Size(800, 600) })
            {
                form.Controls.Add(keyManagement.AppletControl);
                form.Show();
                foreach (DevExpress.XtraTab.XtraTabPage page in Find<DevExpress.XtraTab.XtraTabControl>(form).TabPages)
                {
                    Find<DevExpress.XtraTab.XtraTabControl>(form).SelectedTabPage = page;
                    // DoEvents lets the selected page lay out its grid before the grid is read.
                    Application.DoEvents();
                    DataGridView table = Find<DataGridView>(page);
                    // Pages without rows are skipped, since they have no cell to try to edit.
                    if (table.RowCount == 0)
                        continue;
                    table.CurrentCell = table.Rows[0].Cells[0];
                    // BeginEdit returns false when the cell can't go into edit; the page title
                    // labels a failure.
                    Assert.False(table.BeginEdit(true), page.Text);
                }
                Application.Idle += answer;
                keyManagement.AppletRibbon.Items["deleteKeySetButton"].PerformClick();
                Application.Idle -= answer;
            }
            // Deleting the only set of this engine leaves no set names for it.
            Assert.Empty(new iClassSeDataManager().KeyManager.ListKeySetNames("E" + _unique));
        }

        [Fact]
        public void ReaderConfigurationSavesAndReopensAConfiguration()
        {
            // The text plugin is registered in the XML setup before the applet loads, so the
            // plugin combo offers it.
            Assert.True(new XmlFileReaderConfigCardSetupMan().Save(new ReaderConfigPluginInfo
            {
                FullClassName = typeof(TextReaderConfigPlugin).FullName,
                FileLocation = typeof(TextReaderConfigPlugin).Assembly.Location,
                PluginName = "Text reader configuration",
                Enabled = true,
                HiveFileNames = ReaderConfigPluginManager.CONFIG_CARD_PROGRAMMER_APP
            }));
            string name = "Lobby readers " + _unique;

            RibbonAppletForm applet = Load<RibbonAppletForm>("ELBETO.AsureID.ReaderConfiguration.dll");
            using (new Suite(applet))
            {
                ReaderConfigControl control = Find<ReaderConfigControl>(applet.AppletControl);
                control.ControlSelected();
                Assert.Equal("Text reader configuration", Find<Control>(control, "pluginCombo").Text);
                // The first text box holds the configuration text, and the configuration combo's
                // text names the new configuration.
                Find<TextBox>(control).Text = "<config credits=\"5\" />";
                Find<Control>(control, "configurationCombo").Text = name;
                applet.AppletRibbon.Items["saveReaderConfigButton"].PerformClick();
                Assert.Equal("Configuration " + name + " saved.", Caption(applet, "statusBarText"));
            }

            // A second applet instance opens the configuration by name, so the text must come back
            // from storage and not from the first instance.
            RibbonAppletForm reloaded = Load<RibbonAppletForm>("ELBETO.AsureID.ReaderConfiguration.dll");
            using (new Suite(reloaded))
            {
                ReaderConfigControl control = Find<ReaderConfigControl>(reloaded.AppletControl);
                control.ControlSelected();
                Find<Control>(control, "configurationCombo").Text = name;
                reloaded.AppletRibbon.Items["openReaderConfigButton"].PerformClick();
                Assert.Equal("<config credits=\"5\" />", Find<TextBox>(control).Text);
            }
            // The saved configuration is deleted so that repeated runs don't leave it in the
            // database.
            ReaderConfigPluginManager.Instance.DataManager.ReaderConfigDataMan.LoadReaderConfig(name).Delete();
        }

        [Fact]
        public void EncoderCommandsReportThatNoEncoderIsAttached()
        {
            RibbonAppletForm readerConfig = Load<RibbonAppletForm>("ELBETO.AsureID.ReaderConfiguration.dll");
            KeyManagementApplet keyManagement = Load<KeyManagementApplet>("ELBETO.AsureID.KeyManagement.dll");
            using (new Suite(readerConfig, keyManagement))
            {
                // The message names an encoder, but no device is connected, so the config card
                // command ends with the status text checked below.
                readerConfig.AppletProcessMessage("iClassSeSelectedEncoderChanged", "Encoder " + _unique);
                readerConfig.AppletRibbon.Items["configCardButton"].PerformClick();
                Assert.Equal("No encoder attached.", Caption(readerConfig, "statusBarText"));

                keyManagement.AppletProcessMessage("iClassSeSelectedEncoderChanged", "Encoder " + _unique);
                // Loading keys to the SAM returns false and sets the status text shown below.
                Assert.False(keyManagement.LoadKeysToSam());
                Assert.Equal("No encoder selected.", Caption(keyManagement, "statusBarText"));
            }
        }
    }
}
