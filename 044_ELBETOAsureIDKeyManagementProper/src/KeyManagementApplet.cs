/*
 * Shows the known keys, custom keys and key sets stored for the current SAM's engine in three
 * read-only grids, and runs the key and encoder commands behind the ribbon buttons. Every command
 * goes through one data manager created in the constructor. Most commands check first that an
 * encoder with a SAM is attached, and most end by calling RefreshKeys so the grids are reloaded
 * from the database. The engine shown is that of the current SAM. AppletSelectionNotification sets
 * that SAM and authenticates the user, so it has to run before the lists show anything. Commands
 * that other applets carry out are sent as broadcast messages. The outcome of each step is
 * reported in one status bar item.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using ELBETO.AsureID.KeyManagement.Properties;
using ELBETO.RibbonApp;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;
using ELBETO.UniversalProgrammer.DataManager;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;
using SharpCompress.Archives;
using SharpCompress.Archives.Rar;
using SharpCompress.Common;
using User = ELBETO.AsureID.AppData.User;

namespace ELBETO.AsureID.KeyManagement
{
    /// <summary>
    /// The Key Management applet: lists the ELBETO (known) keys, the custom keys and the key sets
    /// stored for the selected encoder's engine, and runs the key commands on them through the
    /// encoder's key manager: add and delete keys and key sets, import and export keys, import a
    /// CP1000 database, load the stored keys to the SAM, change the admin keys and send encoder
    /// packages to the applets that install them.
    /// </summary>
    public class KeyManagementApplet : RibbonAppletForm
    {
        /// <summary>
        /// Created once in the constructor and shared by every command, so keys, key sets, SAM
        /// authentication and loaders all go through the same key manager.
        /// </summary>
        private readonly IDataManager _dataManager;
        /// <summary>
        /// The grids are filled only by RefreshKeys, which replaces each DataSource with a fresh
        /// list every time.
        /// </summary>
        private readonly GridControl knownKeysGrid = NewGrid("knownKeysGrid");
        private readonly GridControl customKeysGrid = NewGrid("customKeysGrid");
        private readonly GridControl keySetsGrid = NewGrid("keySetsGrid");
        private readonly XtraTabControl keyTabs = new XtraTabControl { Dock = DockStyle.Fill };
        /// <summary>
        /// The single status item; UpdateStatusMessage overwrites its caption, so only the latest
        /// step's message is shown.
        /// </summary>
        private readonly BarStaticItem statusBarText = new BarStaticItem { Name = "statusBarText" };

        public KeyManagementApplet()
        {
            AppletName = Resources.KeyManagementTitle;
            Text = Resources.KeyManagementTitle;
            AppletIconImage = Resources.ELBETO_Key;
            _dataManager = new Common.iClassSeDataManager();

            // The tabs are added in this order, so the known keys tab is the first one shown;
            // DeleteKeyClick works out which grid is meant by looking at the selected tab.
            AddTab(knownKeysGrid, "ELBETO Keys");
            AddTab(customKeysGrid, "Custom Keys");
            AddTab(keySetsGrid, "Key Sets");
            ((GridView)keySetsGrid.MainView).CustomColumnDisplayText += KeySetItemsDisplayText;
            // The tab control fills the client panel, and each grid fills its tab page.
            clientPanel.Controls.Add(keyTabs);
            ribbonStatusBar.ItemLinks.Add(statusBarText);
            // The status item is registered in the ribbon's item collection as well as linked into
            // the status bar, the same way NewButton registers every button it links into a group.
            ribbon.Items.Add(statusBarText);

            AddGroup("Keys",
                     NewButton("refreshButton", "Refresh", Resources.Reload_Large, RefreshKeys),
                     NewButton("addKeyButton", "Add Key", Resources.KeyAdd, AddKeyClick),
                     NewButton("deleteKeyButton", "Delete Key", Resources.KeyRemove, DeleteKeyClick),
                     NewButton("importKeysButton", "Import Keys", Resources.Import_Key, ImportKeysClick),
                     NewButton("exportKeysButton", "Export Keys", Resources.Export_Key, ExportKeysClick),
                     NewButton("importCP1000Button", Resources.ImportKeysFromCP1000, Resources.Import_database, ImportCP1000Click));
            AddGroup("Key Sets",
                     NewButton("addKeySetButton", "Add Key Set", Resources.AddKeySet, AddKeySetClick),
                     NewButton("deleteKeySetButton", "Delete Key Set", Resources.Delete__remove, DeleteKeySetClick));
            AddGroup("Encoder",
                     NewButton("loadKeysButton", "Load Keys to SAM", Resources.SyncEncoder, () => LoadKeysToSam()),
                     NewButton("syncKeysetsButton", Resources.SyncStandardCP1000Keysets, Resources.Two_Keys, () => SyncStandardCP1000Keysets(SelectedEncoder)),
                     NewButton("changeAdminKeysButton", "Change Admin Keys", Resources.ChangeEncoderAdminKeys, ChangeAdminKeys),
                     NewButton("uploadAppletDllsButton", Resources.UploadAppletDlls, Resources.Certificate, UploadAppletDlls),
                     NewButton("installEncoderConfigButton", "Install Encoder Configuration", Resources.ImportGenuineElbetoApplet, InstallEncoderConfigPackage),
                     NewButton("upgradeFirmwareButton", Resources.UpgradeFirmware, Resources.FileEdit, UpgradeFirmware));
            // The buttons only wire handlers; no key is read until the applet is selected or a
            // refresh message arrives.
            UpdateStatusMessage(Resources.Ready);
        }

        /// <summary>
        /// The encoder the commands work on; null when none is selected.
        /// </summary>
        public string SelectedEncoder { get; set; }

        /// <summary>
        /// The engine whose keys are listed: that of the current SAM.
        /// </summary>
        private string EngineID
        {
            // Null when no SAM is current; RefreshKeys then shows empty lists, and AddKeySetClick
            // refuses to run.
            get { return SamAuthentication.CurrentSam == null ? null : SamAuthentication.CurrentSam.EngineID; }
        }

        #region Layout

        private static GridControl NewGrid(string name)
        {
            GridControl grid = new GridControl { Name = name, Dock = DockStyle.Fill };
            // the grids only list: the applet's actions change the keys and key sets
            grid.MainView = new GridView(grid) { OptionsBehavior = { Editable = false } };
            return grid;
        }

        private void AddTab(Control grid, string caption)
        {
            XtraTabPage page = new XtraTabPage { Text = caption };
            page.Controls.Add(grid);
            keyTabs.TabPages.Add(page);
        }

        /// <summary>
        /// The key set grid's KeySetItems column lists the OIDs of the set's keys, in the order of its
        /// key types.
        /// </summary>
        private static void KeySetItemsDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // The cast gives null for any cell value that is not a key set item list, so such
            // cells keep their default text.
            IList<IKeySetItem> items = e.Value as IList<IKeySetItem>;
            if (e.Column.FieldName == "KeySetItems" && items != null)
                e.DisplayText = string.Join(", ", items.Where(item => !string.IsNullOrEmpty(item.KeyOID)).Select(item => item.KeyOID));
        }

        private BarButtonItem NewButton(string name, string caption, Image glyph, Action click)
        {
            BarButtonItem button = new BarButtonItem { Name = name, Caption = caption, LargeGlyph = glyph };
            // The ribbon's event arguments are discarded, so each handler is a plain parameterless
            // action.
            button.ItemClick += (s, e) => click();
            ribbon.Items.Add(button);
            return button;
        }

        private void AddGroup(string caption, params BarButtonItem[] buttons)
        {
            RibbonPageGroup group = new RibbonPageGroup { Text = caption, ShowCaptionButton = false };
            foreach (BarButtonItem button in buttons)
                group.ItemLinks.Add(button);
            homePage.Groups.Add(group);
        }

        #endregion

        #region Applet

        public override void AppletSelectionNotification(bool selected)
        {
            // Deselection does nothing; all the setup below runs each time the applet is selected
            // again.
            if (!selected)
                return;
            AppletParentForm.Ribbon.Refresh();
            AppletParentForm.StatusBar.Refresh();
            AppletParentForm.Text = Common.Global.CreateAsureIDTitleBarCaption(string.Empty, AppletName);
            if (SelectedEncoder == null)
                SelectedEncoder = UEReaderManager.GetAvailableReaders().FirstOrDefault();
            if (SelectedEncoder != null)
                SamAuthentication.SetCurrentReader(_dataManager.SamAuthManager, SelectedEncoder);

            User user = AppletParentForm.Globals["CurrentUser"] as User;
            // The last argument is true only when the user's iClassSe level is 1.
            UserAuthentication.AuthenticateAsureIdUser(user.UserID, user.Password, (user.iClassSeAuthLevel == 1));
            // Runs after the reader and the user are set, so the lists come from that SAM's
            // engine.
            RefreshKeys();
        }

        public override void AppletProcessMessage(string messageName, params object[] messageInfo)
        {
            switch (messageName)
            {
                case "KeyManagementRefresh":
                    RefreshKeys();
                    break;

                case "SyncStandardCP1000Keysets":
                    // The encoder named in the message takes precedence; with no arguments, the
                    // selected encoder is used.
                    SyncStandardCP1000Keysets(messageInfo != null && messageInfo.Length > 0 ? messageInfo[0] as string : SelectedEncoder);
                    break;

                case "iClassSeSelectedEncoderChanged":
                    // A change message without an argument is ignored.
                    if (messageInfo != null && messageInfo.Length > 0)
                    {
                        // Only SelectedEncoder changes here; the current SAM, which EngineID
                        // reads, is set in AppletSelectionNotification.
                        SelectedEncoder = messageInfo[0] as string;
                        RefreshKeys();
                    }
                    break;
            }
        }

        #endregion

        #region Keys

        /// <summary>
        /// Reloads the three lists from the database.
        /// </summary>
        public void RefreshKeys()
        {
            UpdateStatusMessage(Resources.RefreshingKeys);
            // The key manager's cached keys are cleared before listing, so each grid reflects the
            // database at this moment.
            _dataManager.KeyManager.ClearCachedKeys();
            string engineID = EngineID;
            if (engineID == null)
            {
                // Empty typed lists are used in place of null, so the grids show no rows for an
                // absent engine.
                knownKeysGrid.DataSource = new List<IKnownKey>();
                customKeysGrid.DataSource = new List<ICustomKey>();
                keySetsGrid.DataSource = new List<KeySet>();
            }
            else
            {
                knownKeysGrid.DataSource = _dataManager.KeyManager.ListAllKnownKeys(engineID).ToList();
                customKeysGrid.DataSource = _dataManager.KeyManager.GetCustomKeys(engineID).ToList();
                // Only key set names are listed; each name is wrapped in a KeySet bound to the key
                // manager and engine, which is the object the grid row and DeleteKeySetClick work
                // with.
                keySetsGrid.DataSource = _dataManager.KeyManager.ListKeySetNames(engineID).Select(name => new KeySet(_dataManager.KeyManager, name, engineID)).ToList();
            }
            UpdateStatusMessage(Resources.Ready);
        }

        /// <summary>
        /// Records the ELBETO keys of a key file for their engine and loads them to the encoder
        /// when it is attached. A RAR package is unpacked first, with the zip files in it, and each
        /// key file found is imported.
        /// </summary>
        public bool ImportKeys(string fileName)
        {
            // The extension test ignores case, so ".RAR" also counts as a package; any other file
            // is imported directly as one key file.
            if (!string.Equals(Path.GetExtension(fileName), ".rar", StringComparison.OrdinalIgnoreCase))
                return ImportKeyFiles(new[] { fileName });

            // Each package is unpacked into a new randomly named folder under the temp path.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            using (IArchive archive = RarArchive.Open(fileName))
            {
                foreach (IArchiveEntry entry in archive.Entries.Where(e => !e.IsDirectory))
                {
                    bool zip = string.Equals(Path.GetExtension(entry.Key), ".zip", StringComparison.OrdinalIgnoreCase);
                    UpdateStatusMessage(zip ? Resources.ImportingCustomKeyReferences : Resources.ImportingElbetoKeyReferences);
                    // ExtractFullPath is false, so every entry is written straight into the folder
                    // without its archive path; entries with the same name overwrite each other.
                    entry.WriteToDirectory(folder, new ExtractionOptions { ExtractFullPath = false, Overwrite = true });
                    if (zip)
                        System.IO.Compression.ZipFile.ExtractToDirectory(Path.Combine(folder, Path.GetFileName(entry.Key)), folder);
                }
            }
            // Every XML file under the folder is imported, including those from nested folders
            // inside zip files; in the example that means keys.xml and a.xml.
            return ImportKeyFiles(Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories));
        }

        private bool ImportKeyFiles(IEnumerable<string> fileNames)
        {
            // Total counts the keys loaded across all files; revoked and loaded receive the
            // per-file counts from each LoadKeysFromFile call.
            int revoked, loaded, total = 0;
            bool imported = true;
            foreach (string fileName in fileNames)
            {
                try
                {
                    // A new loader is made for each file. A file that loads with failure, or
                    // throws, sets the result to false, but the remaining files are still
                    // imported.
                    imported &= new KeyLoader(_dataManager.KeyManager, SelectedEncoder).LoadKeysFromFile(fileName, out revoked, out loaded);
                    // Only files that do not throw add to the total, so two files loading 3 and 5
                    // keys report 8.
                    total += loaded;
                }
                catch (Exception ex)
                {
                    UniversalProgrammer.Base.Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    imported = false;
                }
            }
            // The lists are refreshed even after failures, because files imported earlier are
            // already stored; an empty file list returns true with a total of 0.
            RefreshKeys();
            UpdateStatusMessage(imported ? string.Format(Resources.SuccessLoadedKeys, total) : Resources.SeeLogFileForDetails);
            return imported;
        }

        /// <summary>
        /// Creates a custom key of the given length on the encoder's SAM and records it.
        /// </summary>
        public bool AddCustomKey(string label, int keyLength)
        {
            // With no attached encoder, nothing is created, and the status bar says so.
            if (!EncoderAttached())
                return false;
            Key key = new Key { KeyLabel = label, KeyLength = keyLength };
            // The key is stored as a NormalMulti custom key for the selected encoder.
            bool created = key.SaveKeyToSam(this, _dataManager, new EncoderInfo(SelectedEncoder), CustomKeyType.NormalMulti, true, true);
            // The lists are refreshed whether or not the save worked.
            RefreshKeys();
            UpdateStatusMessage(created ? string.Format(Resources.SuccessfullyUploadedFile, label) : Resources.SeeLogFileForDetails);
            return created;
        }

        /// <summary>
        /// Stores a key set of the type, with the key OID chosen for each of its key types.
        /// </summary>
        public void AddKeySet(string name, string keySetType, IDictionary<string, string> keyOidByType)
        {
            List<KeyGridItem> items = new List<KeyGridItem>();
            // One item is made for each key type of the set's type, in the order the table gives
            // them.
            foreach (KeySetTypeItem typeItem in KeySet.KeySetItemTypeTable[keySetType])
            {
                string keyOid;
                // When a type has no chosen key, TryGetValue leaves keyOid null, so the item is
                // still stored, with no OID.
                keyOidByType.TryGetValue(typeItem.KeyTypeValue, out keyOid);
                items.Add(new KeyGridItem { KeyTypeValue = typeItem.KeyTypeValue, KeyOID = keyOid });
            }
            UniversalProgrammer.Core.KeyManagement.KeySetForm.UploadNewKeySet(_dataManager.KeyManager, EngineID,
                new SortedList<string, List<KeyGridItem>> { { name, items } });
            RefreshKeys();
        }

        /// <summary>
        /// Copies the keys, custom keys and key sets of the engine from a CP1000 database.
        /// </summary>
        public bool ImportFromCP1000(string databasePath)
        {
            UpdateStatusMessage(Resources.ImportingDataFromCP1000Database);
            string engineID = EngineID;
            try
            {
                // The source is opened as a SQLite database at the given path; the target is this
                // applet's own key manager.
                IKeyManager source = new SQLiteDataManager(databasePath, null).KeyManager;
                IKeyManager target = _dataManager.KeyManager;
                // Known keys are copied field by field and saved one at a time; existing target
                // keys are not removed first.
                foreach (IKnownKey key in source.ListAllKnownKeys(engineID))
                {
                    IKnownKey copy = target.CreateKnownKey();
                    copy.EngineID = key.EngineID;
                    copy.OID = key.OID;
                    copy.Configuration = key.Configuration;
                    copy.DisplayName = key.DisplayName;
                    copy.Value = key.Value;
                    copy.Type = key.Type;
                    copy.KeyID = key.KeyID;
                    copy.CreateKeySnmpMessage = key.CreateKeySnmpMessage;
                    copy.DeleteKeySnmpMessage = key.DeleteKeySnmpMessage;
                    copy.IsLoadedOnEncoder = key.IsLoadedOnEncoder;
                    copy.Save();
                }
                // Custom keys are copied the same way, including their encrypted key and loaded
                // flag.
                foreach (ICustomKey key in source.GetCustomKeys(engineID))
                {
                    ICustomKey copy = target.CreateCustomKey();
                    copy.EngineID = key.EngineID;
                    copy.Label = key.Label;
                    copy.OID = key.OID;
                    copy.KeyLength = key.KeyLength;
                    copy.EncryptedKey = key.EncryptedKey;
                    copy.KeyLoaded = key.KeyLoaded;
                    copy.Save();
                }
                foreach (string keySetName in source.ListKeySetNames(engineID))
                {
                    // A key set of the same name is deleted before its items are copied, so
                    // importing replaces a set instead of merging items into it.
                    target.DeleteKeySet(engineID, keySetName);
                    foreach (IKeySetItem item in source.ListKeySetItems(engineID, keySetName))
                    {
                        // Each item is created under the set name and key type, then gets the type
                        // name and OID from the source item.
                        IKeySetItem copy = target.CreateKeySetItem(engineID, keySetName, item.KeyTypeValue);
                        copy.KeySetTypeName = item.KeySetTypeName;
                        copy.KeyOID = item.KeyOID;
                        copy.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                UniversalProgrammer.Base.Logging.Instance.LogException(this, TraceEventType.Error, ex);
                // Everything saved before the failure stays in the target, so the lists are
                // refreshed to show that partial import.
                RefreshKeys();
                UpdateStatusMessage(Resources.KeyImportFromCP1000Failed);
                return false;
            }
            RefreshKeys();
            return true;
        }

        private void DeleteKeyClick()
        {
            // The custom keys tab is recognised by its grid being on the selected page; any other
            // tab makes the command use the known keys grid.
            bool customTab = keyTabs.SelectedTabPage != null && keyTabs.SelectedTabPage.Controls.Contains(customKeysGrid);
            object selected = ((GridView)(customTab ? customKeysGrid : knownKeysGrid).MainView).GetFocusedRow();
            // With no focused row, the command returns without asking; otherwise it goes on only
            // if the user answers Yes.
            if (selected == null ||
                XtraMessageBox.Show(this, customTab ? Resources.DeleteCustomKeyDbWarning : Resources.DeleteKnownKeyDbWarning,
                                    Resources.Question, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            UpdateStatusMessage(Resources.DeletingKeys);
            if (customTab)
                ((ICustomKey)selected).Delete();
            else
                ((IKnownKey)selected).DeleteElbetoKeyFromDatabase();
            RefreshKeys();
        }

        private void DeleteKeySetClick()
        {
            // The as cast gives null when no row is focused, and then nothing is asked or deleted.
            KeySet selected = ((GridView)keySetsGrid.MainView).GetFocusedRow() as KeySet;
            if (selected != null &&
                XtraMessageBox.Show(this, Resources.DeleteKeySetWarning, Resources.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                selected.Delete();
                RefreshKeys();
            }
        }

        private void AddKeyClick()
        {
            TextBox label = new TextBox();
            ComboBox length = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            // The length choices are 8, 16 and 24 bytes; index 1 selects 16 as the default.
            length.Items.AddRange(new object[] { 8, 16, 24 });
            length.SelectedIndex = 1;
            if (Prompt("Add Key", new[] { "Label", "Length" + Resources.Bytes }, new Control[] { label, length }))
                AddCustomKey(label.Text, (int)length.SelectedItem);
        }

        private void AddKeySetClick()
        {
            // Without a current engine, there are no keys to choose from and nowhere to store the
            // set.
            if (EngineID == null)
            {
                UpdateStatusMessage(Resources.NoEncoderSelected);
                return;
            }
            TextBox name = new TextBox();
            ComboBox type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            // The type choices are the keys of the key set type table; index 0 selects the first
            // one.
            type.Items.AddRange(KeySet.KeySetItemTypeTable.Keys.ToArray());
            type.SelectedIndex = 0;
            if (!Prompt("Add Key Set", new[] { "Name", "Type" }, new Control[] { name, type }))
                return;

            // Both known and custom keys of the engine can fill a key type; each combo lists them
            // all.
            List<Key> keys = _dataManager.KeyManager.RetrieveAllKnownKeys(EngineID).Concat(_dataManager.KeyManager.RetrieveAllCustomerKeys(EngineID)).ToList();
            KeySetTypeItem[] items = KeySet.KeySetItemTypeTable[(string)type.SelectedItem];
            // One combo is made for each key type of the chosen set type, and they line up with
            // items by index.
            ComboBox[] keyChoices = items.Select(i => { ComboBox c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }; c.Items.AddRange(keys.ToArray()); return c; }).ToArray();
            // The second prompt has one row per key type, labelled with the type value.
            if (Prompt("Add Key Set", items.Select(i => i.KeyTypeValue).ToArray(), keyChoices))
            {
                Dictionary<string, string> keyOidByType = new Dictionary<string, string>();
                for (int i = 0; i < items.Length; i++)
                {
                    // Key types left unselected are left out of the dictionary. AddKeySet still
                    // stores them, with a null OID, so a three-type set with two choices gets one
                    // item without an OID.
                    if (keyChoices[i].SelectedItem != null)
                        keyOidByType[items[i].KeyTypeValue] = ((Key)keyChoices[i].SelectedItem).OID;
                }
                AddKeySet(name.Text, (string)type.SelectedItem, keyOidByType);
            }
        }

        private void ImportKeysClick()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "ELBETO key files (*.xml;*.rar)|*.xml;*.rar|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ImportKeys(dialog.FileName);
            }
        }

        private void ImportCP1000Click()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Title = Resources.ImportKeysFromCP1000Caption, Filter = "CP1000 database (*.db)|*.db|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ImportFromCP1000(dialog.FileName);
            }
        }

        private void ExportKeysClick()
        {
            if (EncoderAttached())
            {
                // An empty work order list is passed, so the export carries key information and no
                // work orders.
                bool exported = ExportManager.ExportWorkOrdersAndRelatedKeyInfo(this, _dataManager, SelectedEncoder, new List<WorkOrderRecord>(), true, false);
                UpdateStatusMessage(exported ? Resources.Success : Resources.SeeLogFileForDetails);
            }
        }

        #endregion

        #region Encoder

        /// <summary>
        /// Brings the standard CP1000 key sets of the encoder's engine into the list; runs before
        /// the sender goes on, so the keys are there when it executes.
        /// </summary>
        public void SyncStandardCP1000Keysets(string encoderName)
        {
            // The engine is read from the named encoder's SAM rather than from EngineID, so a
            // message can name an encoder other than the selected one.
            string engineID = SamManager.GetSamEngineID(encoderName);
            if (engineID == null)
            {
                UpdateStatusMessage(Resources.NoEncoderSelected);
                return;
            }
            bool isError;
            // The isError flag is set by the sync call; the lists are refreshed even when it is
            // set.
            new EncoderKeyManager(_dataManager, engineID, encoderName).SyncStandardCP1000Keysets(engineID, out isError);
            RefreshKeys();
            if (isError)
                UpdateStatusMessage(Resources.EncoderIdMismatch);
        }

        /// <summary>
        /// Loads the stored keys the encoder lacks, and the stored credits, onto the encoder.
        /// </summary>
        public bool LoadKeysToSam()
        {
            if (!EncoderAttached())
                return false;
            UpdateStatusMessage(Resources.LoadingKeys);
            // The manager is built for the current SAM's engine and the selected encoder.
            EncoderKeyManager keyManager = new EncoderKeyManager(_dataManager, EngineID, SelectedEncoder);
            IList<IKeySetItem> keySetItems;
            IList<Key> addedDbKeys, addedSamKeys;
            try
            {
                // Keys are uploaded before credits. If either upload throws, the method logs,
                // reports the error and returns false without refreshing.
                keyManager.UploadUnloadedDbKeysToEncoder(this, null, null, out keySetItems, out addedDbKeys, out addedSamKeys);
                keyManager.UploadUnloadedCredentialCreditsToEncoder();
            }
            catch (Exception ex)
            {
                UniversalProgrammer.Base.Logging.Instance.LogException(this, TraceEventType.Error, ex);
                UpdateStatusMessage(string.Format(Resources.LoadingKeysToReaderError, SelectedEncoder));
                return false;
            }
            RefreshKeys();
            // The count shown is that of the keys added to the SAM, not of the key set items or
            // database keys also returned.
            UpdateStatusMessage(string.Format(Resources.SuccessLoadedKeys, addedSamKeys.Count));
            return true;
        }

        private void ChangeAdminKeys()
        {
            if (!EncoderAttached())
                return;
            try
            {
                SamAuthentication.CurrentSam.ChangeAdminKeys();
                UpdateStatusMessage(Resources.ChangePassSuccess);
            }
            catch (ChangingSamAdminKeysFailedException)
            {
                // Only this failure is shown as a message box; any other exception propagates to
                // the caller.
                XtraMessageBox.Show(this, Resources.ChangingSamAdminKeysFailedExceptionText, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends the applet assemblies of every technology plug-in to the SAM; the reader
        /// configuration applet then checks the SAM and loads its plug-ins.
        /// </summary>
        private void UploadAppletDlls()
        {
            if (!EncoderAttached())
                return;
            UpdateStatusMessage(Resources.UploadingAppletDllsToSAM);
            bool uploaded = true;
            // Every plug-in is tried, even after one fails; the result is true only if all of them
            // report Success.
            foreach (ITechnologyPlugin plugin in PluginManager.Instance.PluginList.Values)
                uploaded &= PluginManager.Instance.UploadAppletDllsToSam(SelectedEncoder, plugin.PluginName) == AssemblyUploadResult.Success;
            UpdateStatusMessage(uploaded ? Resources.Ready : Resources.UnknownErrorUploadingAppletDllsToSAM);
            // The broadcast is sent whether or not all uploads succeeded.
            AppletBroadcastMessage("ReaderConfigLoadApplets", SelectedEncoder);
        }

        /// <summary>
        /// The work order applet installs the package; the plug-in lists are reloaded after it.
        /// </summary>
        private void InstallEncoderConfigPackage()
        {
            if (!EncoderAttached())
                return;
            // The messages are sent in this order: the install comes first, then the two plug-in
            // reloads, and the lists are refreshed after all of them.
            AppletBroadcastMessage("InstallEncoderConfigPackage", SelectedEncoder);
            AppletBroadcastMessage("ReaderConfigReloadPlugins");
            AppletBroadcastMessage("WorkOrderManagerReloadPlugins");
            RefreshKeys();
        }

        private void UpgradeFirmware()
        {
            if (EncoderAttached())
                AppletBroadcastMessage("InstallPluginPackage", SelectedEncoder);
        }

        private bool EncoderAttached()
        {
            // Both a name and an engine ID read from that encoder's SAM are required; the status
            // message is set here so callers can just return.
            if (string.IsNullOrEmpty(SelectedEncoder) || SamManager.GetSamEngineID(SelectedEncoder) == null)
            {
                UpdateStatusMessage(Resources.NoEncoderSelected);
                return false;
            }
            return true;
        }

        #endregion

        private void UpdateStatusMessage(string statusMessage)
        {
            statusBarText.Caption = statusMessage;
        }

        /// <summary>
        /// A small modal form with one labelled row per control; true on OK.
        /// </summary>
        private bool Prompt(string caption, string[] labels, Control[] controls)
        {
            using (Form form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
                // Labels and controls are paired by index, so labels needs at least as many
                // entries as controls.
                for (int i = 0; i < controls.Length; i++)
                {
                    // In the two-column table each label and its control share a row; OK and
                    // Cancel take the last row.
                    table.Controls.Add(new Label { Text = labels[i], AutoSize = true, Anchor = AnchorStyles.Left });
                    controls[i].Width = 220;
                    table.Controls.Add(controls[i]);
                }
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                table.Controls.Add(ok);
                table.Controls.Add(cancel);
                form.Controls.Add(table);
                // AcceptButton and CancelButton let Enter and Esc close the form with OK or
                // Cancel.
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                // The form is sized to the table's preferred size, so it grows with the number of
                // rows.
                form.ClientSize = table.GetPreferredSize(Size.Empty);
                return form.ShowDialog(this) == DialogResult.OK;
            }
        }
    }
}
