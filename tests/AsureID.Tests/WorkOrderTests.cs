/*
 * Runs a work order control end to end against the plug-ins named in the copied config and a
 * SQLite data manager. Each test instance gets its own temp folder, a data manager whose records
 * file lives there, and a control wired to that manager. Helpers build work orders in code,
 * serialize them with XmlSerializer, save them, create their record table and open them in the
 * control. A modal dialog blocks the test thread, so several helpers start a WinForms timer first;
 * its ticks run in the dialog's message loop and fill, read or close it. Dispose removes every
 * stored work order whose name starts with the instance's random prefix, then deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.PACSFormat;
using ELBETO.AsureID.WorkOrderManager;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.DataManager;
using ELBETO.UniversalProgrammer.DefaultCustomKeyStorePlugins;
using ELBETO.UniversalProgrammer.WorkOrderControl;
using DevExpress.XtraEditors;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// Work orders (054 on 036/057, records in SQLite, work orders in the native database) with
    /// instructions of the two technology plug-ins (012 iCLASS, 042 Prox) that PluginManager
    /// loads from PluginConfig.xml, driven through the work order control as the applet (048)
    /// drives it.
    /// </summary>
    public class WorkOrderTests : IDisposable
    {
        /// <summary>
        /// A folder under the system temp path that is new for each instance: the GUID in "N" form
        /// is 32 hex digits without dashes, so leftover folders from earlier runs never collide
        /// with it.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "wo-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Prefix of every work order name an instance saves: "Wo" plus the first 8 hex digits of a
        /// new GUID, e.g. "Wo3f9a12bc". Dispose removes records by this prefix, so derived names
        /// such as _name + "B" or _name + "Renamed" are cleaned up as well.
        /// </summary>
        private readonly string _name = "Wo" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Built in the constructor only after the static paths it reads point into _dir; the tests
        /// query the same instance the control uses.
        /// </summary>
        private readonly iClassSeDataManager _dataManager;
        private readonly WorkOrderManagerControl _control;

        /// <summary>
        /// Order matters: the plug-in root and the SQLite path are static settings, so both must
        /// point at _dir before ReloadPlugins runs and before the data manager is constructed,
        /// otherwise plug-ins and records would come from the machine's program data.
        /// </summary>
        public WorkOrderTests()
        {
            // Both the native database and the DA database are opened before anything reads or
            // saves work orders.
            NativeDatabase.EnsureReady();
            DA.Database.Open();
            Directory.CreateDirectory(_dir);
            // The config comes from the Plugins folder next to the test assembly; File.Copy throws
            // if it is missing, so every test then fails in the constructor.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins", "PluginConfig.xml"), Path.Combine(_dir, "PluginConfig.xml"));
            PluginManager.RootProgramDataDir = _dir;
            // PluginManager.Instance is a shared singleton, so its plug-in list is whatever the
            // most recent constructor loaded from its own copied config.
            PluginManager.Instance.ReloadPlugins();
            // Set before new iClassSeDataManager() so the records file is created inside _dir
            // rather than at the default location.
            iClassSeDataManager.SQLITE_DB_AID_FULL_PATH = Path.Combine(_dir, iClassSeDataManager.SQLITE_DB_AID_NAME);
            _dataManager = new iClassSeDataManager();
            // DataManager is set in the initializer and WorkOrderManager is then taken from it, so
            // the control and the tests work through the very same work order manager.
            _control = new WorkOrderManagerControl { DataManager = _dataManager };
            _control.WorkOrderManager = _dataManager.WorkOrderManager;
            // CreateControl creates the handle without showing the control, so it can process
            // events and invokes while no form hosts it.
            _control.CreateControl();
        }

        public void Dispose()
        {
            // The control is disposed first, so it no longer holds an open work order while that
            // work order's record is removed below.
            _control.Dispose();
            // Every stored work order whose name starts with this instance's prefix is removed,
            // which also catches renamed ones and the extra ones some tests save.
            foreach (WorkOrderRecord record in _dataManager.WorkOrderManager.GetList(false).Where(r => r.Name.StartsWith(_name)))
                _dataManager.WorkOrderManager.Remove(record);
            // Only IOException is swallowed, for instance a file still held open; the temp folder
            // is then left behind rather than failing the test.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// An iCLASS and a Prox instruction, as the plug-ins' wizards leave them, in a new
        /// work order saved as the applet saves one; opened in the control.
        /// </summary>
        private WorkOrder SaveAndOpenNewWorkOrder(ulong cardNumberMax = 65535, List<AutoNumberSequence> cardNumberRanges = null)
        {
            // cardNumberMax is the maximum of the auto-numbered Card Number field;
            // cardNumberRanges becomes an empty list when null, so callers may pass only a
            // maximum.
            WorkOrder workOrder = new WorkOrder { Name = _name };
            // Plug-in IDs 1 and 4 are the two the copied config loads (checked by
            // PluginManagerLoadsTheiClassAndProxPluginsFromItsConfig); instruction IDs are drawn
            // from the work order so they stay unique inside it.
            foreach (uint pluginID in new uint[] { 1, 4 })
            {
                IWorkOrderInstruction instruction = PluginManager.Instance.PluginList[pluginID].CreateWorkOrderInstruction();
                instruction.InstructionID = workOrder.GenerateNextInstructionID();
                // Plug-in 1 gets Encode and plug-in 4 ReadWrite; the label test expects both to be
                // labelled "Write PACS (H10301)".
                instruction.InstructionType = pluginID == 1 ? WorkInstructionType.Encode : WorkInstructionType.ReadWrite;
                instruction.DataType = DataType.PACS;
                // Both instructions share one H10301 format with a static Facility Code and the
                // auto-number Card Number the counter tests drive: with maximum 5 and range 1 to
                // 5, records get 1 to 5 and then wrap back to the default 1.
                instruction.FormatInfo = new Format("H10301", new List<FormatParameter>
                {
                    new FormatParameter("F", "Facility Code", FormatParamType.Static, 12, 0, 255, 1, new List<AutoNumberSequence>(), false, false),
                    new FormatParameter("C", "Card Number", FormatParamType.AutoNumber, 1, 1, cardNumberMax, 1, cardNumberRanges ?? new List<AutoNumberSequence>(), true, true)
                });
                workOrder.WorkInstructions.Add(instruction);
            }
            // The work order is saved and opened only after both instructions are in it, so the
            // stored XML holds them.
            return SaveAndOpen(workOrder);
        }

        /// <summary>
        /// The work order saved as the applet saves one, with its data table, and opened in the control.
        /// </summary>
        private WorkOrder SaveAndOpen(WorkOrder workOrder)
        {
            int id;
            // The manager stores text, so the work order is serialized first; the out id is the
            // key later passed to OpenWorkOrder.
            Assert.True(_dataManager.WorkOrderManager.SaveWorkOrder(workOrder.Name, Serialize(workOrder), out id));
            // The record table is created separately from the stored XML; without it AddRecords
            // and GetDataForTable would have no table to use.
            Assert.True(WorkOrderManagerControl.CreateWorkOrderDataTable(_dataManager, workOrder));
            // The returned object is the one the caller built, which tests compare with the
            // control's CurrentWorkOrder by their serialized XML.
            _control.OpenWorkOrder(id);
            return workOrder;
        }

        /// <summary>
        /// The same serialization is used for storage and as the equality check between a built
        /// work order and one reopened, renamed away from or imported.
        /// </summary>
        private static string Serialize(WorkOrder workOrder)
        {
            StringBuilder xml = new StringBuilder();
            // StringWriter reports UTF-16 as its encoding, so the XML declaration names utf-16;
            // every side of a comparison goes through this method, so they agree.
            using (StringWriter writer = new StringWriter(xml))
                new XmlSerializer(typeof(WorkOrder)).Serialize(writer, workOrder);
            return xml.ToString();
        }

        /// <summary>
        /// GetList(true) is searched by exact name; SingleOrDefault gives null when no record has
        /// the name and throws when two do.
        /// </summary>
        private WorkOrderRecord Record(string name)
        {
            return _dataManager.WorkOrderManager.GetList(true).SingleOrDefault(r => r.Name == name);
        }

        /// <summary>
        /// Counts the rows of the record table named after the work order, so it follows a rename
        /// only when the table itself was renamed.
        /// </summary>
        private int RecordCount(string name)
        {
            return _dataManager.DynamicWorkOrderDataMan.GetDataForTable(name).Rows.Count;
        }

        /// <summary>
        /// Depth-first search: each child is checked, then its descendants, then the next sibling;
        /// null when nothing matches both type and name. Passing "" finds the first unnamed control
        /// of the type, which the grid tests use to reach the DataGridView.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T && child.Name == name)
                    return (T)child;
                T found = Find<T>(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Runs <paramref name="action"/> while a timer hands each modal form it shows to
        /// <paramref name="read"/> and cancels it (or closes it with <paramref name="answer"/>); what
        /// read returned last is returned.
        /// </summary>
        private static string ReadModal(Action action, Func<Form, string> read, DialogResult answer = DialogResult.Cancel)
        {
            // Only the value read from the last handled form survives; values from earlier forms
            // are overwritten.
            string result = null;
            // Forms open before the call go into the set first, so open.Add(f) is true only for a
            // modal form that appeared during the action, and each such form is handled exactly
            // once.
            HashSet<Form> open = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A WinForms timer ticks on the UI thread; while action blocks in ShowDialog, the
            // dialog's own message loop still dispatches the ticks, which is how the handler
            // reaches the dialog.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // ToList copies the matching forms before the loop, because setting DialogResult
                // closes a form and changes OpenForms while it is being walked.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && open.Add(f)).ToList())
                {
                    result = read(form);
                    // Setting DialogResult on a modal form ends its ShowDialog with that value:
                    // the default Cancel dismisses it, OK accepts whatever read entered.
                    form.DialogResult = answer;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposed in finally, so an action that throws does not leave a timer answering
                // the dialogs of later tests.
                timer.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Runs <paramref name="show"/> while a timer fills the dialog of type T it shows with an
        /// entry its OK refuses and presses OK, closes the warning that follows, then fills the
        /// dialog (if still open) with a good entry and presses OK again. Returns the titles of the warnings.
        /// </summary>
        private static List<string> RefuseThenAccept<T>(Action show, Action<T> refuse, Action<T> accept) where T : Form
        {
            // warnings holds the title of every modal form other than T; presses counts how often
            // OK has been pressed on the T dialog.
            List<string> warnings = new List<string>();
            int presses = 0;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Any visible modal form that is not a T is taken as the warning the dialog
                // raised: its title is kept and it is closed before the dialog is looked at.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is T)).ToList())
                {
                    warnings.Add(box.Text);
                    box.Close();
                }
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                // presses > warnings.Count holds while a press has not yet produced its warning,
                // so the handler waits instead of pressing again. Trace: first tick 0 > 0 is
                // false, refuse and OK, presses 1; until the warning appears 1 > 0 waits; warning
                // closed, 1 > 1 false, accept and OK, presses 2; no second warning then keeps 2 >
                // 1 and stops further presses.
                if (dialog == null || presses > warnings.Count)
                    return;
                (presses++ == 0 ? refuse : accept)(dialog);
                // PerformClick is posted with BeginInvoke, so the OK handler and any message box
                // it shows run from the message loop after this tick returns rather than nested
                // inside it.
                dialog.BeginInvoke((Action)dialog.AcceptButton.PerformClick);
            };
            timer.Start();
            try
            {
                show();
            }
            finally
            {
                timer.Dispose();
            }
            // An accepted second entry leaves exactly one title here, which the callers assert
            // with Assert.Single.
            return warnings;
        }

        /// <summary>
        /// Adds a work instruction as the applet's button does: picks the iCLASS (or the given) plug-in
        /// in the technology dialog, hands the shown wizard to <paramref name="inspect"/> and cancels
        /// it. What inspect returns (or the exception it throws) is returned.
        /// </summary>
        private string InspectiClassWizard(Func<Form, string> inspect, uint pluginID = 1)
        {
            // Stays this text when no form besides the technology picker is shown, so the calling
            // test's assertion fails with it.
            string result = "no wizard shown";
            // Unlike ReadModal, the set starts empty, so a modal form already open before the call
            // would be handled too.
            HashSet<Form> seen = new HashSet<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToList())
                {
                    // The technology picker is answered with the requested plug-in and OK; the
                    // modal form that follows, that plug-in's wizard, is passed to inspect.
                    if (form is ELBETO.UniversalProgrammer.Core.PluginSelectForm)
                    {
                        ((ELBETO.UniversalProgrammer.Core.PluginSelectForm)form).SelectedPlugin = PluginManager.Instance.PluginList[pluginID];
                        form.DialogResult = DialogResult.OK;
                        continue;
                    }
                    // An exception from inspect becomes the result text, so the wizard is still
                    // cancelled and the stack trace appears in the failing assertion instead of
                    // leaving a dialog open.
                    try { result = inspect(form); }
                    catch (Exception ex) { result = ex.ToString(); }
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try
            {
                // AddWorkInstruction blocks first in the picker and then in the wizard, and
                // returns only after the wizard is cancelled.
                _control.AddWorkInstruction();
            }
            finally
            {
                timer.Dispose();
            }
            return result;
        }

        [Fact]
        public void TheiClassWizardSetsUpANewInstructionAndShowsItsCustomDataBox()
        {
            string shown = InspectiClassWizard(wizard =>
            {
                // The format page is selected and custom data ticked; the group must then be
                // visible and the memory map page must hold exactly one control, giving "True 1".
                Find<DevExpress.XtraWizard.WizardControl>(wizard, "wizardControl1").SelectedPage = Find<DevExpress.XtraWizard.WizardPage>(wizard, "formatSelectWizardPage");
                Find<CheckEdit>(wizard, "customDataRadioButton").Checked = true;
                return Find<Control>(wizard, "customDataGroup").Visible + " " + Find<Control>(wizard, "memMapWizardPage").Controls.Count;
            });
            Assert.Equal("True 1", shown);
        }

        [Fact]
        public void TheiClassWizardsReadAndWriteChoicesEnableTheDataTypes()
        {
            string shown = InspectiClassWizard(wizard =>
            {
                RadioGroup instructionType = Find<RadioGroup>(wizard, "instructionTypeRadioGroup");
                // With the first choice both the data type group and the CSN box are enabled; with
                // the second the group stays enabled but CSN is off, giving "True True False".
                instructionType.SelectedIndex = 0;
                bool read = Find<Control>(wizard, "dataTypeGroupControl").Enabled && Find<CheckEdit>(wizard, "chkReadCSN").Enabled;
                instructionType.SelectedIndex = 1;
                return read + " " + Find<Control>(wizard, "dataTypeGroupControl").Enabled + " " + Find<CheckEdit>(wizard, "chkReadCSN").Enabled;
            });
            Assert.Equal("True True False", shown);
        }

        [Fact]
        public void TheiClassWizardsFormatPageAndRadioCaptionsFitInTheWizard()
        {
            string cutOff = InspectiClassWizard(wizard =>
            {
                Control page = Find<Control>(wizard, "formatSelectWizardPage");
                Find<DevExpress.XtraWizard.WizardControl>(wizard, "wizardControl1").SelectedPage = (DevExpress.XtraWizard.WizardPage)page;
                List<Control> groups = page.Controls.Cast<Control>().ToList();
                // A control on the format page counts as cut off when it is not wholly inside the
                // page's client area or overlaps a sibling; any such name ends up in the result.
                IEnumerable<string> outside = groups
                    .Where(c => !page.ClientRectangle.Contains(c.Bounds) || groups.Any(o => o != c && o.Bounds.IntersectsWith(c.Bounds))).Select(c => c.Name);
                // The radio items sit two levels below the radio group, hence SelectMany over each
                // child's children; an item shorter than its font's line height counts as a
                // clipped caption.
                IEnumerable<string> clipped = Find<RadioGroup>(wizard, "instructionTypeRadioGroup").Controls.Cast<Control>()
                    .SelectMany(c => c.Controls.Cast<Control>()).Where(r => r.Height < r.Font.Height).Select(r => r.Text);
                // Names and captions are joined with spaces, so the expected empty string means
                // nothing is outside, overlapping or clipped.
                return string.Join(" ", outside.Concat(clipped));
            });
            Assert.Equal("", cutOff);
        }

        [Fact]
        public void TheiClassWizardListsEveryCustomDataPlugin()
        {
            // The custom-data plug-ins are read from their install folder first so the wizard's
            // combo box has them to list, in the order the assertion expects.
            UniversalProgrammerTests.ReadInstalledCustomDataPlugins();

            string listed = InspectiClassWizard(wizard =>
                string.Join(",", Find<ComboBoxEdit>(wizard, "customDataPluginsComboBox").Properties.Items.Cast<object>()));
            Assert.Equal("Hexadecimal,ASCII Text,Unicode Text,Integer,Fingerprint Template", listed);
        }

        [Fact]
        public void SelectingTheControlCreatesTheFormatFolderForTheDefaultFormats()
        {
            // The format folder path comes from the data manager's format manager.
            string formatDir = _dataManager.FormatManager.FORMAT_FILE_DIR;
            bool existed = Directory.Exists(formatDir);
            // An existing but empty folder is deleted so ControlSelected is seen to create it; a
            // folder with entries is kept, and the assertion then only shows it still exists.
            if (existed && !Directory.EnumerateFileSystemEntries(formatDir).Any())
                Directory.Delete(formatDir);
            // H10301 is put in the default list so selecting the control has a default format to
            // place in the folder.
            _control.DefaultFormatFileList.Add("H10301");
            _control.ControlSelected();
            Assert.True(Directory.Exists(formatDir));
            // Only a folder this test made is removed again; one that existed before is left.
            if (!existed)
                Directory.Delete(formatDir);
        }

        [Fact]
        public void TheProxWizardSaysSoForAFormatWithoutFields()
        {
            // The format is installed under _name so the wizard's format list has an entry of that
            // name to select.
            Assert.True(_dataManager.FormatManager.InstallFormat(new byte[16], _name));
            // The last argument passes plug-in 4, so this call drives that plug-in's wizard
            // despite the helper's name.
            string shown = InspectiClassWizard(form =>
            {
                DevExpress.XtraWizard.WizardControl wizard = Find<DevExpress.XtraWizard.WizardControl>(form, "wizardControl1");
                wizard.SelectedPage = Find<DevExpress.XtraWizard.WizardPage>(form, "formatSelectWizardPage");
                Find<ListBoxControl>(form, "formatSelectListBox").SelectedItem = _name;
                // Mono's message box paints its text, which it keeps in msgbox_text.
                return ReadModal(() => { wizard.SetNextPage(); wizard.SetNextPage(); },
                    box => (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box));
            }, 4);
            // Contains rather than Equal, so wording around the sentence does not matter.
            Assert.Contains("The format " + _name + " has no fields.", shown);
        }

        /// <summary>
        /// A new iCLASS work order (named <paramref name="name"/>, or the test's name) with a Write
        /// (WO3Name) and a Read (WO3Badge) custom-data instruction of the given custom-data plug-in, or
        /// the given types alone, saved, opened, with one record; its grid view is returned.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView OpenCustomDataWorkOrder(uint customPluginID, string name = null, params WorkInstructionType[] types)
        {
            // The custom-data plug-ins are loaded so customPluginID can be resolved when the
            // instructions are saved and shown.
            UniversalProgrammerTests.ReadInstalledCustomDataPlugins();
            WorkOrder workOrder = new WorkOrder { Name = name ?? _name };
            // With no types given, one Write and one Read instruction are built; given types, e.g.
            // only Write, give one instruction per entry in that order.
            foreach (WorkInstructionType type in types.Length > 0 ? types : new[] { WorkInstructionType.Write, WorkInstructionType.Read })
            {
                IWorkOrderInstruction instruction = PluginManager.Instance.PluginList[1].CreateWorkOrderInstruction();
                instruction.InstructionID = workOrder.GenerateNextInstructionID();
                instruction.InstructionType = type;
                instruction.DataType = DataType.Custom;
                // A Write instruction gets the column WO3Name and every other type WO3Badge;
                // DBNull.Value leaves the instruction without a stored value.
                instruction.CustomInfo = new CustomDataInfo(type == WorkInstructionType.Write ? "WO3Name" : "WO3Badge", customPluginID, DBNull.Value);
                workOrder.WorkInstructions.Add(instruction);
            }
            SaveAndOpen(workOrder);
            // One record is added so the grid has a row 0 for the tests to edit or read.
            _control.AddRecords(1, true, new SortedList<string, ulong>());
            // gridView1 is a private field of the control, reached by reflection; it is the view
            // over the open work order's record table.
            return (DevExpress.XtraGrid.Views.Grid.GridView)typeof(WorkOrderManagerControl).GetField("gridView1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(_control);
        }

        [Fact]
        public void TheDataColumnsOfReadAndWriteInstructionsTakeInput()
        {
            var grid = OpenCustomDataWorkOrder(8);
            // Only visible columns with a button editor are kept, sorted by field name, so both
            // data columns must take input whatever their order in the grid.
            Assert.Equal(new[] { "WO3Badge", "WO3Name" }, grid.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>()
                .Where(c => c.Visible && c.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit).Select(c => c.FieldName).OrderBy(n => n));
            // The bitwise AND is non-zero only when AllowReadBack is among the current status
            // flags.
            Assert.NotEqual((WorkOrderStatus)0, _control.CurrentStatus & WorkOrderStatus.AllowReadBack);
        }

        [Fact]
        public void ATextColumnOpensWithTheButtonOfItsEntryDialog()
        {
            var edit = (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)OpenCustomDataWorkOrder(6).Columns["WO3Name"].ColumnEdit;
            // The editor must have exactly one button, of the ellipsis kind, since Single throws
            // otherwise.
            Assert.Equal(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, edit.Buttons.Single().Kind);
            // The button and the editor must carry the very same Tag object, not just equal ones.
            Assert.Same(edit.Tag, edit.Buttons[0].Tag);
        }

        /// <summary>The text typed into the first row's custom-data cell of a work order whose column uses plug-in 8, its editor then closed.</summary>
        private DataGridView TypeIntoCustomDataCell(string text)
        {
            // Plug-in 8 is the one whose cells
            // AnIntegerCustomDataCellRefusesTextItsMaskDoesNotMatch treats as Integer.
            OpenCustomDataWorkOrder(8);
            // The DataGridView is looked up among the grid control's direct children; Single
            // throws unless there is exactly one.
            DataGridView table = Find<Control>(_control, "gridControl1").Controls.OfType<DataGridView>().Single();
            // The grid column is named after the field with a "col" prefix.
            table.CurrentCell = table.Rows[0].Cells["colWO3Name"];
            table.BeginEdit(true);
            // The text is set on the editing control directly, and EndEdit then either commits it
            // to the row or refuses it.
            table.EditingControl.Text = text;
            table.EndEdit();
            return table;
        }

        [Fact]
        public void TextTypedIntoACustomDataCellIsSavedAsThePluginsBytes()
        {
            TypeIntoCustomDataCell("4711");
            // The stored cell must equal exactly the bytes the plug-in produces for "4711", so the
            // grid converts typed text through the plug-in rather than storing the text itself.
            Assert.Equal(CustomDataPluginManager.CustomDataPluginTable[8].GetBytesFromDisplayValue("4711"),
                _dataManager.DynamicWorkOrderDataMan.GetDataForTable(_name).Rows[0]["WO3Name"]);
        }

        /// <summary>An Integer custom-data cell refuses a text its mask does not match: its editor stays open with "Invalid Value" and nothing is stored.</summary>
        [Fact]
        public void AnIntegerCustomDataCellRefusesTextItsMaskDoesNotMatch()
        {
            DataGridView table = TypeIntoCustomDataCell("abc");
            // A refused entry keeps the cell in edit mode, so the operator can correct it.
            Assert.True(table.IsCurrentCellInEditMode);
            Assert.Equal("Invalid Value", table.CurrentCell.ErrorText);
            // The row still holds DBNull, so the refused text reached neither the grid value nor
            // the table.
            Assert.Equal(DBNull.Value, _dataManager.DynamicWorkOrderDataMan.GetDataForTable(_name).Rows[0]["WO3Name"]);
        }

        [Fact]
        public void ACustomDataCellShowsItsValueAsThePluginFormatsIt()
        {
            var grid = OpenCustomDataWorkOrder(8);
            // The value is written as the plug-in's bytes straight into the grid row.
            grid.SetRowCellValue(0, "WO3Name", CustomDataPluginManager.CustomDataPluginTable[8].GetBytesFromDisplayValue("4711"));
            // Closing and reopening makes the display text come from the reloaded record, not from
            // the value just set; the same view object is read afterwards.
            _control.CloseWorkOrder();
            _control.OpenWorkOrder(Record(_name).ID);
            Assert.Equal("4711", grid.GetRowCellDisplayText(0, "WO3Name"));
        }

        [Fact]
        public void OpeningAWorkOrderWithATechnologyButNoEncoderShowsTheEncoderDisconnected()
        {
            // The control is selected as the applet selects it, then a work order with both
            // technology instructions is opened while no encoder is attached.
            _control.ControlSelected();
            SaveAndOpenNewWorkOrder();
            Assert.Equal("Disconnected", Find<Control>(_control, "statusTextEdit").Text);
        }

        [Fact]
        public void InstructionLabelsNameTheTypesAsTheWizardsDoAndFit()
        {
            SaveAndOpenNewWorkOrder();
            // The instruction labels are the mini controls in the scrollable area; their link
            // texts are compared sorted, so their order in the area does not matter.
            List<MiniWorkInstructionControl> labels = Find<Control>(_control, "miniWorkOrderAreaXtraScrollableControl").Controls.OfType<MiniWorkInstructionControl>().ToList();
            Assert.Equal(new[] { "iCLASS: Write PACS (H10301)", "Prox: Write PACS (H10301)" }, labels.Select(l => Find<Control>(l, "editWorkInstructionHyperLink").Text).OrderBy(t => t));
            // Each link's right edge must lie within its control's client width, i.e. no label
            // runs past its box.
            Assert.All(labels, l => Assert.InRange(Find<Control>(l, "editWorkInstructionHyperLink").Right, 0, l.ClientSize.Width));
        }

        [Fact]
        public void PluginManagerLoadsTheiClassAndProxPluginsFromItsConfig()
        {
            // ToArray follows the key order of the plug-in list, so exactly IDs 1 then 4 must be
            // loaded.
            Assert.Equal(new uint[] { 1, 4 }, PluginManager.Instance.PluginList.Keys.ToArray());
            Assert.Equal("ELBETO.UniversalProgrammer.iClassUniversalPlugin", PluginManager.Instance.PluginList[1].GetType().Assembly.GetName().Name);
            Assert.Equal("ELBETO.UniversalProgrammer.ProxUniversalPlugin", PluginManager.Instance.PluginList[4].GetType().Assembly.GetName().Name);
        }

        [Fact]
        public void WorkOrderWithInstructionsAndRecordsSavesReopensRenamesAndDeletes()
        {
            // The built work order is kept to compare with the reopened one.
            WorkOrder saved = SaveAndOpenNewWorkOrder();
            Assert.Equal(2, _control.WorkInstructions.Count);
            _control.AddRecords(3, true, new SortedList<string, ulong>());
            // false saves under the current name without a dialog;
            // ANameInUseKeepsTheSaveDialogOpenAndAGoodNameThenSaves passes true to get the save
            // dialog.
            _control.SaveWorkOrder(false);
            _control.CloseWorkOrder();
            // After closing, the control holds no work order.
            Assert.Null(_control.CurrentWorkOrder);

            _control.OpenWorkOrder(Record(_name).ID);
            // Reopened from the stored record by id, the work order must serialize to exactly the
            // same XML as the one built.
            Assert.Equal(Serialize(saved), Serialize(_control.CurrentWorkOrder));
            // Instruction order survives the round trip: plug-in 1 first, then 4.
            Assert.Equal(new uint[] { 1, 4 }, _control.WorkInstructions.Select(i => i.PluginID).ToArray());
            Assert.Equal(3, RecordCount(_name));

            string newName = _name + "Renamed";
            // A rename must move the stored record, the Name attribute inside its XML and the
            // record table: afterwards no record has the old name and the three rows are found
            // under the new one.
            Assert.True(_control.RenameWorkOrder(Record(_name), newName));
            Assert.Equal(newName, _control.CurrentWorkOrder.Name);
            Assert.Null(Record(_name));
            XmlDocument renamed = new XmlDocument();
            renamed.LoadXml(Record(newName).WorkOrderData);
            Assert.Equal(newName, renamed.DocumentElement.GetAttribute("Name"));
            Assert.Equal(3, RecordCount(newName));

            // Removing the record must also drop its record table.
            Assert.True(_dataManager.WorkOrderManager.Remove(Record(newName)));
            Assert.Null(Record(newName));
            Assert.False(_dataManager.DynamicWorkOrderDataMan.TableExists(newName));
        }

        [Fact]
        public void AddRecordPastTheCountersMaximumAddsARowWithTheDefaultAndSaysSo()
        {
            // A counter limited to 1 to 5, with maximum 5, so the sixth single add goes past it.
            SaveAndOpenNewWorkOrder(5, new List<AutoNumberSequence> { new AutoNumberSequence { StartNumber = 1, EndNumber = 5 } });
            List<string> messages = new List<string>();
            // Status messages are collected so the overflow notice can be found among them.
            _control.StatusUpdate += (sender, e) => messages.Add(e.StatusMessage);
            for (int i = 0; i < 6; i++)
                _control.AddRecord();
            System.Data.DataTable records = _dataManager.DynamicWorkOrderDataMan.GetDataForTable(_name);
            Assert.Equal(6, records.Rows.Count);
            // The column is found by passing the field name through CreateValidColumnName. Trace:
            // adds one to five give 1 to 5; the sixth exceeds 5, is reported and gets the default
            // 1.
            Assert.Equal("1 2 3 4 5 1", string.Join(" ", records.Rows.Cast<System.Data.DataRow>().Select(r => r[_dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("Card Number")])));
            Assert.Contains("The counter's maximum value, 5 has been exceeded for Card Number. The initial value will be reverted to the default value, 1.", messages);
        }

        [Fact]
        public void RecordsAddedTogetherPastTheCountersMaximumCountOnFromTheDefault()
        {
            SaveAndOpenNewWorkOrder(5, new List<AutoNumberSequence> { new AutoNumberSequence { StartNumber = 1, EndNumber = 5 } });
            // Seven records in one call: after 5 the counter wraps to the default and keeps
            // counting, so the rows read 1 2 3 4 5 1 2.
            _control.AddRecords(7, true, new SortedList<string, ulong>());
            System.Data.DataTable records = _dataManager.DynamicWorkOrderDataMan.GetDataForTable(_name);
            Assert.Equal("1 2 3 4 5 1 2", string.Join(" ", records.Rows.Cast<System.Data.DataRow>().Select(r => r[_dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("Card Number")])));
        }

        [Fact]
        public void AWorkOrderWithAFieldNamedOrderGetsItsTableAndNumbersItsRecords()
        {
            WorkOrder workOrder = new WorkOrder { Name = _name };
            IWorkOrderInstruction instruction = PluginManager.Instance.PluginList[1].CreateWorkOrderInstruction();
            instruction.InstructionID = workOrder.GenerateNextInstructionID();
            instruction.InstructionType = WorkInstructionType.Encode;
            instruction.DataType = DataType.PACS;
            // The only field is named Order, a keyword in SQL, and is auto-numbered from 1 to 100.
            instruction.FormatInfo = new Format("H10301", new List<FormatParameter>
            {
                new FormatParameter("O", "Order", FormatParamType.AutoNumber, 1, 1, 100, 1, new List<AutoNumberSequence> { new AutoNumberSequence { StartNumber = 1, EndNumber = 100 } }, true, true)
            });
            workOrder.WorkInstructions.Add(instruction);
            SaveAndOpen(workOrder);
            _control.AddRecord();
            _control.AddRecord();
            // The column is read as "Order" unchanged, so the table keeps the field's own name and
            // numbers two added records 1 and 2.
            Assert.Equal("1 2", string.Join(" ", _dataManager.DynamicWorkOrderDataMan.GetDataForTable(_name).Rows.Cast<System.Data.DataRow>().Select(r => r["Order"])));
        }

        [Fact]
        public void AnExportedWorkOrderImportsBack()
        {
            WorkOrder saved = SaveAndOpenNewWorkOrder();
            // The export is made for "Encoder 1" and holds only this test's work order record.
            ExportParameters export = new ExportParameters(null, _dataManager, "Encoder 1")
            {
                WorkOrderRecords = new List<WorkOrderRecord> { Record(_name) }
            };
            StringWriter package = new StringWriter();
            // The package is written into a string for engine ID "E1" under a passphrase; the
            // import below has to use the same passphrase.
            DefaultCustomKeyStorePlugin.CreateIseExportPackage(export, "E1", new XmlTextWriter(package), "secret");
            // The original is closed and removed, so the work order opened afterwards can only
            // come from the package.
            _control.CloseWorkOrder();
            _dataManager.WorkOrderManager.Remove(Record(_name));

            IList<int> imported;
            // imported receives the ids of the work orders the package created; Single requires
            // exactly one.
            Assert.True(DefaultCustomKeyStorePlugin.ImportIsxExportPackage(_dataManager, null, package.ToString(), "secret", out imported));
            _control.OpenWorkOrder(imported.Single());
            // The imported work order must serialize exactly like the one built before export.
            Assert.Equal(Serialize(saved), Serialize(_control.CurrentWorkOrder));
        }

        /// <summary>
        /// Import work order with the key store the setup installs in the program data folder: a
        /// package the key store wrote is picked in the file dialog, its passphrase entered, and the
        /// work order in it is imported and opened.
        /// </summary>
        [Fact]
        public void ImportWithTheInstalledKeyStoreAsksForTheFileAndPassphraseAndOpensTheWorkOrder()
        {
            WorkOrder saved = SaveAndOpenNewWorkOrder();
            // Besides the record, the export carries encoder admin keys this time.
            ExportParameters export = new ExportParameters(null, _dataManager, "Encoder 1")
            {
                WorkOrderRecords = new List<WorkOrderRecord> { Record(_name) },
                EncoderAdminKeys = new SnmpEncoderAdminKeys { AuthKey = "00112233445566778899AABBCCDDEEFF", PrivacyKey = "FFEEDDCCBBAA99887766554433221100", SecureChannelKey = "0123456789ABCDEF0123456789ABCDEF" }
            };
            // No encoder is attached: the engine ID the SAM would give is set by hand.
            SamAuthentication.SetCurrentReader(_dataManager.SamAuthManager, "Encoder 1");
            // Matches the engine ID the package is written for below.
            SamAuthentication.CurrentSam.EngineID = "E1";
            string file = Path.Combine(_dir, "IseDataExport.xml");
            // The package goes to a file in _dir, which the file dialog is then pointed at.
            using (XmlTextWriter writer = new XmlTextWriter(file, Encoding.UTF8))
                DefaultCustomKeyStorePlugin.CreateIseExportPackage(export, "E1", writer, "secret");
            _control.CloseWorkOrder();
            // The original is closed and removed so the import has to recreate it from the file.
            _dataManager.WorkOrderManager.Remove(Record(_name));

            // The key stores as the applet reads them: from the program data folder, afresh.
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;
            // The static _keyStores cache is cleared by reflection so ExportManager loads the key
            // stores afresh from the new root instead of reusing ones loaded earlier.
            typeof(ELBETO.UniversalProgrammer.Core.ExportManager).GetField("_keyStores", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // Binding flags for the private instance fields the handler below reads.
            const System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            List<string> asked = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (sender, e) =>
            {
                // Progress dialogs are left to close by themselves; every other new modal form is
                // recorded by title and answered once.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is ELBETO.UniversalProgrammer.Core.ProgressDialog) && seen.Add(f)).ToList())
                {
                    asked.Add(box.Text);
                    // The modal form of a file dialog keeps its FileDialog in a private owner
                    // field; ?. gives null for forms without that field, which then fall to the
                    // other branches.
                    object fileDialog = box.GetType().GetField("owner", field)?.GetValue(box);
                    if (fileDialog is OpenFileDialog)
                    {
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", field).GetValue(fileDialog)).Text = file;
                        ((Button)typeof(FileDialog).GetField("openSaveButton", field).GetValue(fileDialog)).PerformClick();
                    }
                    else if (box is ELBETO.UniversalProgrammer.Core.PasswordForm)
                    {
                        ((TextBox)box.GetType().GetField("_passwordTextBox", field).GetValue(box)).Text = "secret";
                        // OK is posted so it runs after the passphrase text is set and this tick
                        // has returned.
                        box.BeginInvoke((Action)box.AcceptButton.PerformClick);
                    }
                    else
                        box.Close();
                }
            };
            answer.Start();
            try
            {
                // ImportWorkOrderFromFile blocks through the file dialog, the passphrase prompt
                // and the import, and returns once the work order is opened.
                _control.ImportWorkOrderFromFile();
            }
            finally
            {
                answer.Dispose();
            }

            // Exactly two prompts, in this order: the file dialog titled Open, then the
            // passphrase.
            Assert.Equal(new[] { "Open", "Passphrase" }, asked);
            // The imported and opened work order must serialize like the one exported.
            Assert.Equal(Serialize(saved), Serialize(_control.CurrentWorkOrder));
        }

        /// <summary>
        /// A package install that fails on its worker thread (firmware, which this control does not
        /// install) closes its progress window, which has no Cancel, by itself.
        /// </summary>
        [Fact]
        public void AFailedFirmwareInstallClosesItsProgressWindow()
        {
            // No firmware.ise exists in _dir, so the install fails; its window must be gone by
            // itself before the 5-second guard would close it.
            Assert.Null(ProgressWindowLeftOpen(() =>
                _control.ImportPluginPackage(ELBETO.UniversalProgrammer.Core.PackageInstallType.Firmware, Path.Combine(_dir, "firmware.ise"), false, "Encoder 1", false)));
        }

        /// <summary>
        /// A custom key upload whose encoder login fails at once (no encoder) closes its progress
        /// window, which has no Cancel, by itself.
        /// </summary>
        [Fact]
        public void ACustomKeyUploadThatFailsAtOnceClosesItsProgressWindow()
        {
            // CurrentSam is shared static state, so its value is read by reflection here and put
            // back in finally after the reader is cleared.
            System.Reflection.PropertyInfo currentSam = typeof(SamAuthentication).GetProperty("CurrentSam");
            object sam = currentSam.GetValue(null);
            // With no reader set, the encoder login in the upload fails at once.
            SamAuthentication.SetCurrentReader(_dataManager.SamAuthManager, null);
            string leftOpen;
            try
            {
                leftOpen = ProgressWindowLeftOpen(() =>
                {
                    // Two uploads run one after another, each with its own key label, and each
                    // must close its own window.
                    for (int i = 0; i < 2; i++)
                        typeof(WorkOrderManagerControl).GetMethod("StartNewCustomKeyUploadThread", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(_control, new object[] { new List<Key> { new Key { KeyLabel = "K" + i } } });
                });
            }
            finally
            {
                currentSam.SetValue(null, sam);
            }
            Assert.Null(leftOpen);
        }

        /// <summary>
        /// Runs the action with a guard that, every 5 seconds, closes any progress window still
        /// open (they have no Cancel), and gives the title of the last one it had to close.
        /// </summary>
        private static string ProgressWindowLeftOpen(Action run)
        {
            // Stays null when no progress window is open at any tick, which is what the callers
            // assert.
            string leftOpen = null;
            // The 5-second interval leaves a window time to close by itself; one that stays is
            // closed so run can return and the test fails instead of hanging.
            Timer guard = new Timer { Interval = 5000 };
            guard.Tick += (sender, e) =>
            {
                // ToList copies the list first, since closing a window changes OpenForms.
                foreach (Form box in Application.OpenForms.OfType<ELBETO.UniversalProgrammer.Core.ProgressDialog>().ToList())
                {
                    leftOpen = box.Text;
                    box.Close();
                }
            };
            guard.Start();
            try
            {
                run();
            }
            finally
            {
                // Disposed in finally so the guard cannot close progress windows of later tests.
                guard.Dispose();
            }
            return leftOpen;
        }

        [Fact]
        public void TheAppletCopiesTheShippedWorkOrderDatabaseOnFirstStart()
        {
            // The shipped database is seeded at the global database path with a single work order
            // "Shipped", and deleted again in finally.
            string seed = Path.Combine(Global.DatabasePath, iClassSeDataManager.SQLITE_DB_AID_NAME);
            Directory.CreateDirectory(Global.DatabasePath);
            int id;
            Assert.True(new SQLiteDataManager(seed, null).WorkOrderManager.SaveWorkOrder("Shipped", "<WorkOrder Name=\"Shipped\" />", out id));
            string target = Path.Combine(_dir, "first-start.db");
            // The applet's database path points into _dir, where no file exists yet, so
            // constructing the applet is its first start.
            iClassSeDataManager.SQLITE_DB_AID_FULL_PATH = target;
            try
            {
                // Only construction and disposal of the applet happen; the database must be copied
                // by then.
                using (WorkOrderApplet applet = new WorkOrderApplet())
                    Assert.Equal("Work Order Manager", applet.AppletName);
            }
            finally
            {
                File.Delete(seed);
            }
            // The copied database must hold the seeded work order and nothing else, since Single
            // throws otherwise.
            Assert.Equal("Shipped", new SQLiteDataManager(target, null).WorkOrderManager.GetList(false).Single().Name);
        }

        /// <summary>
        /// An operator (iCLASS SE level 2) selecting the applet where there is no old SQLite work
        /// order database gets the plug-in package and format install buttons off (they stayed on).
        /// </summary>
        [Fact]
        public void AnOperatorGetsThePluginAndFormatInstallButtonsOffWithoutTheOldDatabase()
        {
            // The old database path is a static; it is pointed at a file that does not exist in
            // _dir and restored in finally.
            string oldDatabase = SQLiteWorkOrderManager.DATABASE_FULL_PATH;
            SQLiteWorkOrderManager.DATABASE_FULL_PATH = Path.Combine(_dir, "no-old.db");
            try
            {
                // A host form from the data entry tests serves as the applet's parent suite and
                // carries the globals the applet reads.
                using (var suite = new DataEntryTests.Host())
                using (WorkOrderApplet applet = new WorkOrderApplet { AppletParentForm = suite })
                {
                    // Auth level 2 is the operator level named in the summary above.
                    suite.Globals["CurrentUser"] = new User { UserID = "operator", Password = "", iClassSeAuthLevel = 2 };
                    suite.Show();
                    // Selecting the applet is where it sets the buttons for the current user.
                    applet.AppletSelectionNotification(true);
                    // The buttons are private bar item fields of the applet, read by reflection.
                    Func<string, bool> enabled = name => ((DevExpress.XtraBars.BarItem)typeof(WorkOrderApplet).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(applet)).Enabled;
                    Assert.False(enabled("installPluginPackageButton"));
                    Assert.False(enabled("installFormatsButton"));
                }
            }
            finally
            {
                SQLiteWorkOrderManager.DATABASE_FULL_PATH = oldDatabase;
            }
        }

        [Fact]
        public void ExecutingWithNoEncoderLeavesTheRecordsUnexecutedAndSaysWhy()
        {
            SaveAndOpenNewWorkOrder();
            // Two records that an execute could otherwise encode.
            _control.AddRecords(2, true, new SortedList<string, ulong>());
            string shown = null;
            Timer closer = new Timer { Interval = 50 };
            closer.Tick += (sender, e) =>
            {
                // Every modal form found is recorded as its title and its child controls' texts,
                // then closed; shown keeps the last one.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    shown = box.Text + ": " + string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text));
                    box.Close();
                }
            };
            closer.Start();
            try
            {
                // Passing null executes with no encoder name.
                _control.ExecuteAllRecordsInWorkOrder(null);
            }
            finally
            {
                closer.Dispose();
            }

            // The control must still have no encoder selected afterwards.
            Assert.Null(_control.SelectedEncoderName);
            Assert.Contains("No encoder was selected", shown);
            // Encode_Count of every row must stay 0: no record was executed.
            foreach (System.Data.DataRow row in _dataManager.DynamicWorkOrderDataMan.GetDataForTable(_name).Rows)
                Assert.Equal(0L, Convert.ToInt64(row[_dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("Encode_Count")]));
        }

        [Fact]
        public void TheOpenWindowShowsOKAndCancelSideBySideBelowItsList()
        {
            // OpenWorkOrder(new User()) shows the open window; ReadModal reads its layout and then
            // cancels it.
            string layout = ReadModal(() => _control.OpenWorkOrder(new User()), box =>
            {
                Control list = Find<Control>(box, "templateItemListBox"), ok = Find<Control>(box, "okButton"), cancel = Find<Control>(box, "cancelButton");
                // Three checks: the list ends above OK, OK sits left of Cancel on the same top
                // line, and Cancel lies inside the client area.
                return (list.Bottom < ok.Top) + " " + (ok.Top == cancel.Top && ok.Right < cancel.Left) + " " + box.ClientRectangle.Contains(cancel.Bounds);
            });
            Assert.Equal("True True True", layout);
        }

        /// <summary>The rename window's layout, and the title of the name box its link opens.</summary>
        [Fact]
        public void TheRenameWindowShowsItsListAboveItsLinkAndOK()
        {
            SaveAndOpenNewWorkOrder();
            // Edit mode of the manage dialog is the rename window; it is shown modeless so the
            // test can inspect it.
            using (var dialog = new ManageWorkOrdersDialog(ManageWorkOrderMode.Edit, _control))
            {
                dialog.Show();
                Control list = Find<Control>(dialog, "workOrderItemListBox"), group = Find<Control>(dialog, "groupControl1"), ok = Find<Control>(dialog, "okButton");
                Assert.Equal("Manage work orders", dialog.Text);
                // On failure the message gives the three rectangles.
                Assert.True(list.Bottom < group.Top && group.Bottom < ok.Top && dialog.ClientRectangle.Contains(ok.Bounds), list.Bounds + " " + group.Bounds + " " + ok.Bounds);
                HyperLinkEdit rename = Find<HyperLinkEdit>(group, "renameHyperLink");
                // The rename link must lie wholly inside its group box.
                Assert.True(group.ClientRectangle.Contains(rename.Bounds));
                // ShowBrowser(null) fires the link as a click would; the name box it opens is read
                // by title and cancelled.
                Assert.Equal("New work order name", ReadModal(() => rename.ShowBrowser(null), box => box.Text));
            }
        }

        /// <summary>Two renames in one rename window: each renames the order picked, and both new names are listed.</summary>
        [Fact]
        public void TwoRenamesInOneManageWindowListBothNewNames()
        {
            int id;
            foreach (string name in new[] { _name + "A", _name + "B" })
                Assert.True(_dataManager.WorkOrderManager.SaveWorkOrder(name, "<WorkOrder Name=\"" + name + "\" />", out id));
            using (var dialog = new ManageWorkOrdersDialog(ManageWorkOrderMode.Edit, _control))
            {
                dialog.Show();
                ImageListBoxControl list = Find<ImageListBoxControl>(dialog, "workOrderItemListBox");
                foreach (var rename in new[] { Tuple.Create("A", "R"), Tuple.Create("B", "C") })
                {
                    // The list item reading _name plus the old suffix is selected; Single throws
                    // if it is missing or repeated.
                    list.SelectedIndex = Enumerable.Range(0, list.ItemCount).Single(i => list.GetItemText(i) == _name + rename.Item1);
                    // The text entry dialog gets the new name and is closed with OK, which renames
                    // the selected order.
                    ReadModal(() => Find<HyperLinkEdit>(dialog, "renameHyperLink").ShowBrowser(null),
                        box => ((ELBETO.AsureID.Common.Controls.TextEntryDialog)box).TextEntry = _name + rename.Item2, DialogResult.OK);
                }
                // The expected order is by name, C before R, not the order in which the renames
                // were made.
                Assert.Equal(new[] { _name + "C", _name + "R" }, Enumerable.Range(0, list.ItemCount).Select(list.GetItemText));
            }
            // Both renames must reach the stored records, not only the list.
            Assert.NotNull(Record(_name + "R"));
            Assert.NotNull(Record(_name + "C"));
        }

        [Fact]
        public void ASavedWorkOrderIsListedInTheOpenWindowAndOpensFromIt()
        {
            SaveAndOpenNewWorkOrder();
            // Closed so that opening from the window is what brings the work order back.
            _control.CloseWorkOrder();
            string shown = null;
            Timer picker = new Timer { Interval = 50 };
            picker.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    shown = box.GetType().Name;
                    // The list is read through the OpenWorkOrderDialog field; as gives null for
                    // any other modal form, which is then simply accepted.
                    var list = typeof(OpenWorkOrderDialog).GetField("templateItemListBox", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box) as DevExpress.XtraEditors.ImageListBoxControl;
                    if (list != null)
                        list.SelectedIndex = Enumerable.Range(0, list.ItemCount).Single(i => list.GetItemText(i) == _name);
                    box.DialogResult = DialogResult.OK;
                }
            };
            picker.Start();
            try
            {
                _control.OpenWorkOrder(new User());
            }
            finally
            {
                picker.Dispose();
            }

            // The form shown must be the open work order window.
            Assert.Equal("OpenWorkOrderDialog", shown);
            Assert.Equal(_name, _control.CurrentWorkOrder.Name);
            // Both instructions come back with the work order opened from the window.
            Assert.Equal(2, _control.WorkInstructions.Count);
        }

        [Fact]
        public void ANameInUseKeepsTheSaveDialogOpenAndAGoodNameThenSaves()
        {
            SaveAndOpenNewWorkOrder();
            // The save dialog first gets the name already in use, which its OK refuses with one
            // warning, then _name + "B", which it saves.
            List<string> warnings = RefuseThenAccept<ELBETO.UniversalProgrammer.Core.SaveWorkOrderDialog>(() => _control.SaveWorkOrder(true),
                dialog => dialog.WorkOrderSaveName = _name, dialog => dialog.WorkOrderSaveName = _name + "B");
            Assert.Equal("Save Work Order", Assert.Single(warnings));
            Assert.NotNull(Record(_name + "B"));
        }

        [Fact]
        public void APassphraseMismatchKeepsItsDialogOpenForAnotherEntry()
        {
            string passphrase = null;
            void Passphrases(Form dialog, string entered, string confirmed)
            {
                // Sets the passphrase box and the confirmation box, both private fields reached by
                // reflection.
                foreach (var box in new[] { Tuple.Create("_passwordTextBox", entered), Tuple.Create("_confirmTextBox", confirmed) })
                    ((TextBox)dialog.GetType().GetField(box.Item1, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dialog)).Text = box.Item2;
            }
            // The dialog returns OK only after the matching pair; the assertion runs once
            // ShowDualPasswordDialog returns.
            List<string> warnings = RefuseThenAccept<ELBETO.UniversalProgrammer.Core.PasswordForm>(
                () => Assert.Equal(DialogResult.OK, ELBETO.UniversalProgrammer.Core.PasswordForm.ShowDualPasswordDialog(out passphrase)),
                dialog => Passphrases(dialog, "secret", "other"), dialog => Passphrases(dialog, "secret", "secret"));
            Assert.Equal("Passphrase", Assert.Single(warnings));
            // The passphrase handed back is the one entered twice.
            Assert.Equal("secret", passphrase);
        }

        [Fact]
        public void APinOfLettersKeepsItsDialogOpenForAnotherEntry()
        {
            using (var pinDialog = new ELBETO.UniversalProgrammer.Core.PinCodeEntryDialog())
            {
                // Letters are refused with one warning; digits are then accepted.
                List<string> warnings = RefuseThenAccept<ELBETO.UniversalProgrammer.Core.PinCodeEntryDialog>(() => pinDialog.ShowDialog(),
                    dialog => dialog.Controls.OfType<TextBox>().Single().Text = "abc", dialog => dialog.Controls.OfType<TextBox>().Single().Text = "1234");
                Assert.Equal("Local PIN", Assert.Single(warnings));
                // The accepted text is available as the number 1234.
                Assert.Equal(1234, pinDialog.PinCode);
            }
        }

        /// <summary>
        /// The passphrase and PIN dialogs open with the focus in their first box, and Tab goes
        /// through the boxes (named by their labels), then OK and Cancel.
        /// </summary>
        [Fact]
        public void ThePassphraseAndPinDialogsOpenInTheirFirstBoxAndTabThroughTheBoxesFirst()
        {
            // For each text box plus OK and Cancel, the focused control is named and focus then
            // moves on. A text box is named by the next control in the Controls collection, a
            // button by its own text.
            Func<Form, string> focusOrder = form => string.Join(", ", Enumerable.Range(0, form.Controls.OfType<TextBox>().Count() + 2).Select(i =>
            {
                Control focused = form.ActiveControl;
                // Arguments: forward, tab stops only, nested controls, and wrap around at the end.
                form.SelectNextControl(focused, true, true, true, true);
                // Relies on each label directly following its box in the Controls collection.
                return focused is TextBox ? form.Controls[form.Controls.IndexOf(focused) + 1].Text : focused.Text;
            }));
            string passphrase;
            // Two boxes and two buttons, so four names; the dialog is cancelled after reading.
            Assert.Equal("Passphrase:, Confirm passphrase:, OK, Cancel", ReadModal(() => ELBETO.UniversalProgrammer.Core.PasswordForm.ShowDualPasswordDialog(out passphrase), focusOrder));
            using (var pinDialog = new ELBETO.UniversalProgrammer.Core.PinCodeEntryDialog())
                Assert.Equal("PIN of this machine:, OK, Cancel", ReadModal(() => pinDialog.ShowDialog(), focusOrder));
        }

        /// <summary>
        /// A work order closed while its grid is scrolled right (End in a wide table): the empty
        /// grid and the grid of the work order opened next still paint. Scrolled right again, a
        /// custom-data work order of one instruction opened over it paints too (its table hides the
        /// scroll bar while binding, and paints its empty pictures then).
        /// </summary>
        [Fact]
        public void AWorkOrderClosedOrLeftScrolledRightLeavesTheGridPaintingForTheNext()
        {
            List<Exception> failures = new List<Exception>();
            // Exceptions thrown while painting go to Application.ThreadException rather than to
            // the test, so they are collected and asserted empty at the end.
            System.Threading.ThreadExceptionEventHandler failed = (sender, e) => failures.Add(e.Exception);
            // A visible host form gives the control a real size and handle, so the grid lays out
            // and can scroll.
            using (var host = new Form { Size = new System.Drawing.Size(900, 400) })
            {
                _control.Dock = DockStyle.Fill;
                host.Controls.Add(_control);
                host.Show();
                // First a custom-data work order under _name + "B" with a single Write
                // instruction, then the two-instruction one under _name, which stays open with two
                // records.
                OpenCustomDataWorkOrder(8, _name + "B", WorkInstructionType.Write);
                SaveAndOpenNewWorkOrder();
                _control.AddRecords(2, true, new SortedList<string, ulong>());
                // DoEvents lets the grid finish binding and layout before it is searched and
                // scrolled.
                Application.DoEvents();
                // "" finds the first unnamed DataGridView, the table inside the grid control.
                DataGridView table = Find<DataGridView>(_control, "");
                Action scrollRight = () =>
                {
                    // Auto-size is turned off and every column set to 150 pixels so the columns
                    // can exceed the view; End is then sent through the grid's private key handler
                    // to scroll to the far right.
                    table.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                    foreach (DataGridViewColumn column in table.Columns)
                        column.Width = 150;
                    table.CurrentCell = table.Rows[0].Cells[0];
                    typeof(DataGridView).GetMethod("ProcessDataGridViewKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(table, new object[] { new KeyEventArgs(Keys.End) });
                    Application.DoEvents();
                };
                // DrawToBitmap paints the grid offscreen; a painting failure either throws here or
                // reaches ThreadException.
                Action paint = () => { using (var bitmap = new System.Drawing.Bitmap(table.Width, table.Height)) table.DrawToBitmap(bitmap, table.ClientRectangle); };
                Application.ThreadException += failed;
                try
                {
                    // Scrolled right, closed, painted empty; reopened and painted; scrolled right
                    // again, then the one-instruction work order is opened over it and painted.
                    scrollRight();
                    _control.CloseWorkOrder();
                    paint();
                    _control.OpenWorkOrder(Record(_name).ID);
                    paint();
                    scrollRight();
                    _control.OpenWorkOrder(Record(_name + "B").ID);
                    paint();
                }
                finally
                {
                    Application.ThreadException -= failed;
                }
                // Any exception raised while painting fails the test here.
                Assert.Empty(failures);
            }
        }

        /// <summary>
        /// Text typed into a grid cell shows its underscore and tails while the cell is edited, and
        /// highlighted when selected (Mono's box of the cell is only as high as the line and cut
        /// them: "Ivy_jq" read "Ivy jq").
        /// </summary>
        [Fact]
        public void TextTypedIntoACellShowsItsTailsWhileEdited()
        {
            using (var host = new Form { Size = new System.Drawing.Size(900, 400) })
            {
                _control.Dock = DockStyle.Fill;
                host.Controls.Add(_control);
                host.Show();
                // A work order with a text-taking WO3Name column and one record, shown in a real
                // host form.
                OpenCustomDataWorkOrder(6);
                DataGridView table = Find<DataGridView>(_control, "");
                table.CurrentCell = table.Rows[0].Cells["colWO3Name"];
                table.Focus();
                table.BeginEdit(true);
                TextBox box = (TextBox)table.EditingControl;
                // The text has an underscore and letters whose tails reach below the baseline.
                box.Text = "Ivy_jq";
                // the rows of the text (up to its q), from the box's top down to the cell's grid line, in the given colour or in any other than the box's
                Func<System.Drawing.Color?, int[]> rows = colour =>
                {
                    // The box and table are refreshed and messages pumped so the screen shows the
                    // current selection before it is copied.
                    box.Refresh();
                    table.Refresh();
                    Application.DoEvents();
                    // The area in screen coordinates: from the box's left and top across to the x
                    // of character 5 (the q), down to one pixel above the bottom of the cell.
                    System.Drawing.Rectangle text = table.RectangleToScreen(System.Drawing.Rectangle.FromLTRB(box.Left, box.Top, box.Left + box.GetPositionFromCharIndex(5).X, table.GetCellDisplayRectangle(table.CurrentCell.ColumnIndex, 0, false).Bottom - 1));
                    using (var shown = new System.Drawing.Bitmap(text.Width, text.Height))
                    {
                        using (var g = System.Drawing.Graphics.FromImage(shown))
                            g.CopyFromScreen(text.Location, System.Drawing.Point.Empty, text.Size);
                        // Gives the indexes of rows holding at least one pixel of the given colour
                        // or, with no colour, of any colour other than the box's back colour.
                        return Enumerable.Range(0, text.Height).Where(y => Enumerable.Range(0, text.Width).Any(x => colour.HasValue ? shown.GetPixel(x, y).ToArgb() == colour.Value.ToArgb() : shown.GetPixel(x, y).ToArgb() != box.BackColor.ToArgb())).ToArray();
                    }
                };
                // With all text selected, the rows of the highlight are taken.
                box.SelectAll();
                int[] highlighted = rows(System.Drawing.SystemColors.Highlight);
                // With the caret at the end and nothing selected, the rows where text is drawn are
                // taken.
                box.Select(box.TextLength, 0);
                int[] drawn = rows(null);
                // The lowest drawn row must reach at least the box's height, so the tails are
                // shown, and lie no lower than the lowest highlighted row.
                Assert.True(drawn.Max() >= box.Height && drawn.Max() <= highlighted.Max(), "text drawn in rows " + string.Join(",", drawn) + ", highlighted in " + string.Join(",", highlighted) + ", of a box " + box.Height + " high");
            }
        }
    }
}
