using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.DataEntry;
using ELBETO.AsureID.DataEntry.Control;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using Garderio.AsureID.ExportWizard;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>The Data Entry applet (049), its control (014) and the export wizard (018).</summary>
    public class DataEntryTests : IDisposable
    {
        /// <summary>The templates this test saved: their rows leave the Template table when it ends.</summary>
        private static readonly List<string> s_templates = new List<string>();

        public void Dispose()
        {
            lock (s_templates)
            {
                foreach (string name in s_templates)
                {
                    using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                    {
                        connection.Open();
                        var delete = new MySql.Data.MySqlClient.MySqlCommand("DELETE FROM Template WHERE Name = @name", connection);
                        delete.Parameters.AddWithValue("@name", name);
                        delete.ExecuteNonQuery();
                    }
                }
                s_templates.Clear();
            }
        }

        /// <summary>
        /// Saves a one-sided template (key BadgeID, LastName) under a unique name and opens its
        /// database once, which creates its card table; returns the name (also the table's).
        /// Each of extraFields adds a field of that type, named by it.
        /// </summary>
        private static string CreateTemplate(params DataFieldType[] extraFields)
        {
            NativeDatabase.EnsureReady();
            string name = "EntryTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            lock (s_templates) s_templates.Add(name);
            var template = new CardTemplate();
            template.TemplateName = name;
            template.TableName = name;
            template.Cards.Add(new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.OneSide));
            ITemplateField key = template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID");
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "LastName");
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Bool, "Voided");
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "Void By");
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Date, "Void Date");
            foreach (DataFieldType type in extraFields)
                template.DataFieldManager.CreateAndAddDataField(type, type.ToString());
            template.DataFieldManager.SetKeyField(key);
            template.Save();
            string error;
            CardTemplate opened = CardTemplate.Open(name, false, out error);
            Assert.True(opened != null, "open: " + error);
            new CardDatabase(opened);
            return name;
        }

        private static object Scalar(string sql)
        {
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
            {
                connection.Open();
                return new MySql.Data.MySqlClient.MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// Closes every modal box the control opens while the test runs (checked on a timer) and
        /// keeps its text in messages.
        /// </summary>
        internal static Timer CloseBoxes(List<string> messages)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // A Quick filter's dialog is filled in by its test (QuickFilterOnLastName).
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is QuickFilterForm)).ToList())
                {
                    // Mono's message box paints its text, which it keeps in msgbox_text.
                    messages.Add(box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box) as string ?? TextOf(box));
                    box.Close();
                }
            };
            timer.Start();
            return timer;
        }

        private static string TextOf(Control control)
        {
            return string.Join(" ", control.Controls.Cast<Control>().Select(c => c.Text + " " + TextOf(c)).Where(t => t.Trim().Length > 0));
        }

        /// <summary>Pumps messages (the control works on timers) until done is true.</summary>
        private static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done(), "timed out");
        }

        /// <summary>The entry control on a shown form, with the template opened by the control.</summary>
        private static AsEntryControl OpenInEntryControl(Form host, string name, List<string> messages)
        {
            var entry = new AsEntryControl { Dock = DockStyle.Fill };
            entry.LoggedInUser = new User { DataEntryAuthLevel = (long)UserAuthorizationLevel.Full };
            host.Controls.Add(entry);
            host.Show();
            Assert.True(entry.OpenTemplate(name), string.Join(" | ", messages));
            return entry;
        }

        /// <summary>
        /// Opens the template in the entry control on a shown form, runs the test with the messages
        /// shown, then drops the template's table.
        /// </summary>
        private static void InEntryControl(string name, Action<AsEntryControl, List<string>> test)
        {
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Form())
                test(OpenInEntryControl(host, name, messages), messages);
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>Adds a record through the entry control and waits until it is added.</summary>
        private static void AddRecord(AsEntryControl entry)
        {
            bool added = false;
            entry.NotifyRecordAddComplete += (s, e) => added = true;
            entry.AddRecords(1);
            PumpUntil(() => added);
        }

        /// <summary>The template's LastName field, changed and saved.</summary>
        private static void ChangeLastNameField(string name, Action<ITemplateField> change)
        {
            string error;
            CardTemplate template = CardTemplate.Open(name, false, out error);
            change(template.DataFieldManager["LastName"]);
            template.Save();
        }

        /// <summary>The LastName cell of a record in the entry control's table.</summary>
        private static DataGridViewCell LastNameCell(DataGridView table, int row)
        {
            return table.Rows[row].Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == "LastName");
        }

        private static ColumnView ViewOf(AsEntryControl entry)
        {
            return (ColumnView)FindControl<GridControl>(entry).FocusedView;
        }

        private static T FindControl<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T ?? FindControl<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void EntryControlAddsFindsUpdatesVoidsAndDeletesRecords()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            InEntryControl(name, (entry, messages) =>
            {
                bool voided = false, deleted = false;
                entry.NotifyRecordVoidComplete += (s, e) => voided = true;
                entry.NotifyRecordDeleteComplete += (s, e) => deleted = true;
                ColumnView view = ViewOf(entry);

                AddRecord(entry);
                view.SetRowCellValue(view.FocusedRowHandle, "BadgeID", "K7");
                view.SetRowCellValue(view.FocusedRowHandle, "LastName", "Kline");
                entry.SaveRecords();
                Assert.Equal("Kline", Scalar("SELECT LastName FROM `" + name + "` WHERE BadgeID = 'K7'"));

                int row = entry.FindMatchingRow(0, new List<string> { "BadgeID", "LastName" }, "LastName", "Adams", false);
                Assert.Equal(row, view.FocusedRowHandle);
                Assert.Equal("A1", view.GetRowCellValue(row, "BadgeID"));
                view.SetRowCellValue(row, "LastName", "Baker");
                entry.SaveRecords();
                Assert.Equal("Baker", Scalar("SELECT LastName FROM `" + name + "` WHERE BadgeID = 'A1'"));

                entry.VoidFocusedRecord();
                PumpUntil(() => voided);
                Assert.True(Convert.ToBoolean(Scalar("SELECT Voided FROM `" + name + "` WHERE BadgeID = 'A1'")));

                entry.DeleteFocusedRecord();
                PumpUntil(() => deleted);
                Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM `" + name + "` WHERE BadgeID = 'A1'"));
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        [Fact]
        public void AVoidTheDatabaseRefusesIsReported()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            Scalar("CREATE TRIGGER `" + name + "_refuse` BEFORE UPDATE ON `" + name + "` FOR EACH ROW SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'refused'");
            InEntryControl(name, (entry, messages) =>
            {
                bool voided = false;
                entry.NotifyRecordVoidComplete += (s, e) => voided = true;
                entry.VoidFocusedRecord();
                PumpUntil(() => voided);
                Assert.Equal(new[] { "Database error occurred while updating a record." }, messages);
            });
        }

        /// <summary>
        /// A record added and saved is edited and saved again at once: the insert generated no
        /// id, so the row keeps its key and the update finds it.
        /// </summary>
        [Fact]
        public void RecordEditedRightAfterAddingIsSaved()
        {
            string name = CreateTemplate();
            InEntryControl(name, (entry, messages) =>
            {
                ColumnView view = ViewOf(entry);
                AddRecord(entry);
                view.SetRowCellValue(view.FocusedRowHandle, "BadgeID", "K7");
                view.SetRowCellValue(view.FocusedRowHandle, "LastName", "Kline");
                entry.SaveRecords();
                view.SetRowCellValue(view.FocusedRowHandle, "LastName", "Klein");
                entry.SaveRecords();
                Assert.Equal("K7", view.GetRowCellValue(view.FocusedRowHandle, "BadgeID"));
                Assert.Equal("Klein", Scalar("SELECT LastName FROM `" + name + "` WHERE BadgeID = 'K7'"));
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>A record whose mandatory text field is empty is refused on Save and not written.</summary>
        [Fact]
        public void AnEmptyMandatoryTextFieldIsRefusedOnSave()
        {
            string name = CreateTemplate();
            ChangeLastNameField(name, field => field.IsMandatory = true);
            InEntryControl(name, (entry, messages) =>
            {
                ColumnView view = ViewOf(entry);
                AddRecord(entry);
                view.SetRowCellValue(view.FocusedRowHandle, "BadgeID", "M1");
                entry.SaveRecords();
                PumpUntil(() => messages.Count > 0);
                Assert.Contains(ELBETO.AsureID.DataEntry.Control.Properties.Resources.strMandatoryMissing, messages[0]);
                Assert.DoesNotContain("{0}", messages[0]);
                Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM `" + name + "` WHERE BadgeID = 'M1'"));
            });
        }

        /// <summary>
        /// With two mandatory fields, a record whose first one is empty is refused on Save and not
        /// written, though its second one is filled.
        /// </summary>
        [Fact]
        public void AnEmptyMandatoryFieldIsRefusedBesideAFilledOne()
        {
            string name = CreateTemplate();
            string error;
            CardTemplate template = CardTemplate.Open(name, false, out error);
            template.DataFieldManager["LastName"].IsMandatory = true;
            template.DataFieldManager["Void By"].IsMandatory = true;
            template.Save();
            InEntryControl(name, (entry, messages) =>
            {
                ColumnView view = ViewOf(entry);
                AddRecord(entry);
                view.SetRowCellValue(view.FocusedRowHandle, "BadgeID", "M1");
                view.SetRowCellValue(view.FocusedRowHandle, "Void By", "Filled");
                entry.SaveRecords();
                PumpUntil(() => messages.Count > 0);
                Assert.Contains(ELBETO.AsureID.DataEntry.Control.Properties.Resources.strMandatoryMissing, messages[0]);
                Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM `" + name + "` WHERE BadgeID = 'M1'"));
            });
        }

        /// <summary>
        /// A value typed in a text field shorter than its Min chars is refused on the cell with the
        /// program's message, its editor left open, and not saved; a long enough one is saved.
        /// </summary>
        [Fact]
        public void AValueShorterThanMinCharsIsRefusedOnItsCell()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            ChangeLastNameField(name, field => field.MinChars = 3);
            InEntryControl(name, (entry, messages) =>
            {
                DataGridView table = FindControl<DataGridView>(entry);
                table.CurrentCell = LastNameCell(table, 0);
                table.BeginEdit(true);
                table.EditingControl.Text = "Ab";
                entry.SaveRecords();
                Assert.True(table.IsCurrentCellInEditMode);
                Assert.Equal(ELBETO.AsureID.DataEntry.Control.Properties.Resources.strMinCharError, table.CurrentCell.ErrorText);
                Assert.Equal("Adams", Scalar("SELECT LastName FROM `" + name + "` WHERE BadgeID = 'A1'"));
                table.EditingControl.Text = "Abe";
                entry.SaveRecords();
                Assert.Equal("Abe", Scalar("SELECT LastName FROM `" + name + "` WHERE BadgeID = 'A1'"));
                Assert.Equal(string.Empty, table.CurrentCell.ErrorText);
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>
        /// Escape in a cell's editor leaves the focus on the table (Mono's table lost it with the editor), so the keys
        /// that follow move and edit its records.
        /// </summary>
        [Fact]
        public void EscapeInACellLeavesTheFocusOnTheTable()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Brown')");
            InEntryControl(name, (entry, messages) =>
            {
                DataGridView table = FindControl<DataGridView>(entry);
                table.CurrentCell = LastNameCell(table, 0);
                table.Focus();
                table.BeginEdit(true);
                PumpUntil(() => table.EditingControl != null && table.EditingControl.Focused);
                typeof(DataGridView).GetMethod("ProcessDataGridViewKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(table, new object[] { new KeyEventArgs(Keys.Escape) });
                Assert.False(table.IsCurrentCellInEditMode);
                Assert.True(table.Focused);
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>A text field's cell takes no more characters than the field's Max chars: "Marketing" typed in a 6-character field gives "Market".</summary>
        [Fact]
        public void ACellTakesNoMoreCharactersThanItsFieldsMaxChars()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            ChangeLastNameField(name, field => field.MaxChars = 6);
            InEntryControl(name, (entry, messages) =>
            {
                DataGridView table = FindControl<DataGridView>(entry);
                table.CurrentCell = LastNameCell(table, 0);
                table.BeginEdit(true);
                var wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                foreach (char typed in "Marketing")
                    wndProc.Invoke(table.EditingControl, new object[] { Message.Create(table.EditingControl.Handle, 0x0102, (IntPtr)typed, IntPtr.Zero) });
                Assert.Equal("Market", table.EditingControl.Text);
            });
        }

        /// <summary>Save keeps the edited record focused (not the grid's first row).</summary>
        [Fact]
        public void SaveKeepsTheEditedRecordFocused()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Brown'), ('C3', 'Clark')");
            InEntryControl(name, (entry, messages) =>
            {
                ColumnView view = ViewOf(entry);
                view.FocusedRowHandle = view.RowCount - 1;
                object key = view.GetFocusedRowCellValue("BadgeID");
                view.SetFocusedRowCellValue("LastName", "Edited");
                entry.SaveRecords();
                Assert.Equal(key, view.GetFocusedRowCellValue("BadgeID"));
                entry.SelectAllRecords(true);
                Assert.Equal(key, view.GetFocusedRowCellValue("BadgeID"));
                Assert.Equal("Edited", Scalar("SELECT LastName FROM `" + name + "` WHERE BadgeID = '" + key + "'"));
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>Cut clears a LastName cell and puts its text on the clipboard; Paste puts it in another record's cell; Save stores both.</summary>
        [Fact]
        public void CutAndPasteMoveACellsTextToAnotherRecord()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Brown')");
            InEntryControl(name, (entry, messages) =>
            {
                DataGridView table = FindControl<DataGridView>(entry);
                table.CurrentCell = LastNameCell(table, 0);
                entry.CutToClipboard();
                Assert.Equal("Adams", Clipboard.GetText());
                table.CurrentCell = LastNameCell(table, 1);
                entry.PasteFromClipboard();
                entry.SaveRecords();
                Assert.Equal(string.Empty, Convert.ToString(Scalar("SELECT LastName FROM `" + name + "` WHERE BadgeID = 'A1'")));
                Assert.Equal("Adams", Scalar("SELECT LastName FROM `" + name + "` WHERE BadgeID = 'B2'"));
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>
        /// The last column of a wide table can be scrolled to: the table takes only the room the
        /// preview panel leaves it, and the right end of its scroll bar shows the last column.
        /// </summary>
        [Fact]
        public void WideTableScrollsToItsLastColumn()
        {
            string name = CreateTemplate(DataFieldType.Text, DataFieldType.Numeric, DataFieldType.Date, DataFieldType.List);
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Form { Size = new System.Drawing.Size(800, 400) })
            {
                AsEntryControl entry = OpenInEntryControl(host, name, messages);
                entry.SetMainGridView();
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in ViewOf(entry).Columns)
                    column.Width = 120;
                Application.DoEvents();
                Assert.True(FindControl<GridControl>(entry).Right <= FindControl<DevExpress.XtraBars.Docking.DockPanel>(entry).Left, "the preview covers the table");
                DataGridView table = FindControl<DataGridView>(entry);
                HScrollBar bar = table.Controls.OfType<HScrollBar>().Single();
                var wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                for (int i = 0; i < 20; i++)
                {
                    // a click on the bar's right arrow
                    foreach (int msg in new[] { 0x201, 0x202 })
                        wndProc.Invoke(bar, new object[] { Message.Create(bar.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), (IntPtr)(5 << 16 | (bar.Width - 5))) });
                    Application.DoEvents();
                }
                System.Drawing.Rectangle last = table.GetColumnDisplayRectangle(table.Columns.Count - 1, false);
                Assert.True(last.Right <= table.ClientSize.Width, last + " in " + table.ClientSize);
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>
        /// A template opened after Table was chosen shows its records in the table: the record
        /// view the table took over leaves the table alone (its cell formatting failed).
        /// </summary>
        [Fact]
        public void TemplateOpenedInTheTableViewShowsItsRecords()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Host())
            using (DataEntryApplet applet = OpenApplet(host, out AsEntryControl entry))
            {
                ClickApplet(applet, "viewTableButtonItem_ItemClick");
                try
                {
                    Assert.True(entry.OpenTemplate(name), string.Join(" | ", messages));
                    // the text the table paints in the cell
                    DataGridViewCell cell = LastNameCell(FindControl<DataGridView>(entry), 0);
                    Assert.Equal("Adams", cell.FormattedValue);
                }
                finally
                {
                    ClickApplet(applet, "viewCardButtonItem_ItemClick");
                }
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>
        /// Delete with a new, unsaved record focused removes that record only; the saved record
        /// focused before it stays in the database.
        /// </summary>
        [Fact]
        public void DeletingANewUnsavedRecordLeavesTheSavedOnes()
        {
            string name = CreateTemplate(DataFieldType.Photo);
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Brown')");
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Form())
            {
                AsEntryControl entry = OpenInEntryControl(host, name, messages);
                bool deleted = false;
                entry.NotifyRecordDeleteComplete += (s, e) => deleted = true;
                ColumnView view = ViewOf(entry);
                AddRecord(entry);
                view.SetRowCellValue(view.FocusedRowHandle, "BadgeID", "N9");
                entry.DeleteFocusedRecord();
                PumpUntil(() => deleted);
                host.Refresh();
                Application.DoEvents();
                Assert.False(host.IsDisposed);
                Assert.Equal(2L, Scalar("SELECT COUNT(*) FROM `" + name + "` WHERE BadgeID IN ('A1', 'B2')"));
                Assert.Equal(new object[] { "A1", "B2" }, Enumerable.Range(0, view.RowCount).Select(r => view.GetRowCellValue(r, "BadgeID")).OrderBy(k => k).ToArray());
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>
        /// After a delete the database refused, deleting a later record deletes that record (the
        /// refused row stayed in the table, so the next delete took the row before it).
        /// </summary>
        [Fact]
        public void DeletingARecordAfterARefusedDeleteDeletesThatRecord()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Brown'), ('C3', 'Clark'), ('D4', 'Drake')");
            Scalar("CREATE TRIGGER `" + name + "_refuse` BEFORE DELETE ON `" + name + "` FOR EACH ROW SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'refused'");
            InEntryControl(name, (entry, messages) =>
            {
                bool deleted = false;
                entry.NotifyRecordDeleteComplete += (s, e) => deleted = true;
                ColumnView view = ViewOf(entry);
                view.FocusedRowHandle = 1;
                entry.DeleteFocusedRecord();
                PumpUntil(() => deleted);
                Assert.NotEmpty(messages);
                Scalar("DROP TRIGGER `" + name + "_refuse`");
                deleted = false;
                view.FocusedRowHandle = 2;
                Assert.Equal("D4", view.GetRowCellValue(view.FocusedRowHandle, "BadgeID"));
                entry.DeleteFocusedRecord();
                PumpUntil(() => deleted);
                Assert.Equal("A1,C3", Scalar("SELECT GROUP_CONCAT(BadgeID ORDER BY BadgeID) FROM `" + name + "`"));
            });
        }

        /// <summary>
        /// Opening a template with fewer records while a late row of the open one is focused
        /// shows the new template's rows (the list set while the grid updates is its at once).
        /// </summary>
        [Fact]
        public void TemplateWithFewerRecordsOpensFromALateRow()
        {
            string seven = CreateTemplate(), three = CreateTemplate();
            Scalar("INSERT INTO `" + seven + "` (BadgeID) VALUES ('A1'), ('A2'), ('A3'), ('A4'), ('A5'), ('A6'), ('A7')");
            Scalar("INSERT INTO `" + three + "` (BadgeID) VALUES ('B1'), ('B2'), ('B3')");
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Form())
            {
                AsEntryControl entry = OpenInEntryControl(host, seven, messages);
                AddRecord(entry);
                ViewOf(entry).SetRowCellValue(ViewOf(entry).FocusedRowHandle, "BadgeID", "A8");
                entry.SaveRecords();
                Assert.True(entry.OpenTemplate(three), string.Join(" | ", messages));
                ColumnView view = ViewOf(entry);
                Assert.Equal(new object[] { "B1", "B2", "B3" }, Enumerable.Range(0, view.RowCount).Select(r => view.GetRowCellValue(r, "BadgeID")).ToArray());
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            }
            Scalar("DROP TABLE `" + seven + "`");
            Scalar("DROP TABLE `" + three + "`");
        }

        /// <summary>Clearing a filter keeps the focused record focused, not its row number.</summary>
        [Fact]
        public void ClearingAFilterKeepsTheFocusedRecord()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Brown'), ('C3', 'Clark'), ('D4', 'Dean'), ('E5', 'Evans')");
            InEntryControl(name, (entry, messages) =>
            {
                ColumnView view = ViewOf(entry);
                entry.ClearFilterControl();
                view.ActiveFilterString = "[LastName] = 'Dean' Or [LastName] = 'Evans'";
                view.FocusedRowHandle = 1;
                Assert.Equal("E5", view.GetFocusedRowCellValue("BadgeID"));
                entry.ClearFilterControl();
                Assert.Equal(5, view.RowCount);
                Assert.Equal("E5", view.GetFocusedRowCellValue("BadgeID"));
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>A Quick filter, the first filter since the template opened, lists only the matching records.</summary>
        [Fact]
        public void QuickFilterListsOnlyTheMatchingRecordsFromTheStart()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Oak'), ('C3', 'Clark')");
            var messages = new List<string>();
            using (var host = new Form())
            {
                AsEntryControl entry = OpenInEntryControl(host, name, messages);
                string status = null;
                entry.recordCountNotificationEvents += (s, e) => status = e.TotalRecordsStatus;
                QuickFilterOnLastName("Oak", () => Assert.True(entry.QuickFilterRecords()));
                ColumnView view = ViewOf(entry);
                Assert.Equal(new object[] { "B2" }, Enumerable.Range(0, view.RowCount).Select(r => view.GetRowCellValue(r, "BadgeID")).ToArray());
                Assert.Equal("Filtered Records: 1   Total Records: 3", status);
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>Runs a Quick filter (<paramref name="open"/> opens its dialog) for the records with this last name.</summary>
        private static void QuickFilterOnLastName(string lastName, Action open)
        {
            using (var timer = new Timer { Interval = 10 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (QuickFilterForm filter in Application.OpenForms.OfType<QuickFilterForm>().Where(f => f.Visible).ToList())
                    {
                        filter.Controls["LastName"].Text = lastName;
                        ((IButtonControl)filter.AcceptButton).PerformClick();
                    }
                };
                timer.Start();
                open();
            }
        }

        /// <summary>The find window is titled Find, and a find without a hit says so in a sentence.</summary>
        [Fact]
        public void FindWindowAndItsMissReadAsText()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            var messages = new List<string>();
            using (var host = new Form())
            {
                AsEntryControl entry = OpenInEntryControl(host, name, messages);
                string title = null;
                using (var timer = new Timer { Interval = 10 })
                {
                    timer.Tick += (s, e) => { foreach (FindRecordForm find in Application.OpenForms.OfType<FindRecordForm>().ToList()) { title = find.Text; find.Close(); } };
                    timer.Start();
                    entry.FindRecords();
                }
                Assert.Equal("Find", title);
                using (CloseBoxes(messages))
                    entry.FindMatchingRow(0, new List<string> { "BadgeID", "LastName" }, "LastName", "Zed", false);
                Assert.Equal(new[] { "'Zed' was not found in LastName column" }, messages);
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>The main window's host form: it holds the applets' shared values.</summary>
        internal sealed class Host : ELBETO.RibbonApp.SuiteRibbonForm { }

        /// <summary>The applet on a shown host, logged in with full rights, with its entry control.</summary>
        private static DataEntryApplet OpenApplet(Host host, out AsEntryControl entry)
        {
            var user = new User { DataEntryAuthLevel = (long)UserAuthorizationLevel.Full, CardPrintingAuth = true };
            host.Globals["CurrentUser"] = user;
            var applet = new DataEntryApplet { AppletParentForm = host };
            entry = AppletField<AsEntryControl>(applet, "dataEntryControl");
            entry.LoggedInUser = user;
            applet.Show();
            return applet;
        }

        /// <summary>
        /// Opens the template in the applet on a shown host (tall enough for its rows: Mono fails to
        /// scroll a focused row into a short grid), printing to the PDF queue (.ci/printer.sh), runs
        /// the test with the messages shown, then drops the template's table.
        /// </summary>
        private static void InApplet(string name, Action<DataEntryApplet, AsEntryControl, List<string>> test)
        {
            PrintQueue.EnsureReady();
            ELBETO.AsureID.Printing.CardPrinting.SaveLastPrinterUsed(name, PrintQueue.Name);
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Host())
            using (DataEntryApplet applet = OpenApplet(host, out AsEntryControl entry))
            {
                applet.Size = new System.Drawing.Size(1200, 900);
                Assert.True(entry.OpenTemplate(name), string.Join(" | ", messages));
                test(applet, entry, messages);
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>Quick print, until its background printing has finished.</summary>
        private static void QuickPrint(DataEntryApplet applet)
        {
            bool finished = false;
            EventHandler done = (s, e) => finished = true;
            applet.BackgroundPrintingFinishedEvent += done;
            ClickApplet(applet, "barButtonQuickPrint_ItemClick");
            PumpUntil(() => finished);
            applet.BackgroundPrintingFinishedEvent -= done;
        }

        /// <summary>The keys the activity log has as printed for the template, in order.</summary>
        private static string PrintedKeys(string name) => Convert.ToString(Scalar("SELECT GROUP_CONCAT(KeyValue ORDER BY ActivityLogID) FROM ActivityLog WHERE TemplateName = '"
            + name + "' AND ActivityCode = " + (int)ActivityLog.ActivityType.Printed));

        private static T AppletField<T>(DataEntryApplet applet, string name)
        {
            return (T)typeof(DataEntryApplet).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(applet);
        }

        private static void ClickApplet(DataEntryApplet applet, string handler)
        {
            typeof(DataEntryApplet).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(applet, new object[] { null, null });
        }

        /// <summary>
        /// Closing the window after an unsaved edit asks to save first; Cancel there (closing the
        /// question) keeps the window open.
        /// </summary>
        [Fact]
        public void CancelAtTheSaveQuestionOnClosingKeepsTheWindowOpen()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            InApplet(name, (applet, entry, messages) =>
            {
                ColumnView view = ViewOf(entry);
                view.SetRowCellValue(view.FocusedRowHandle, "LastName", "Baker");
                entry.DataModified = true; // as typing in the cell marks it
                var closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                typeof(DataEntryApplet).GetMethod("AppletParentForm_FormClosing", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(applet, new object[] { applet.AppletParentForm, closing });
                Assert.Equal(new[] { "Save any changes made to the currently selected card before proceeding." }, messages);
                Assert.True(closing.Cancel);
            });
        }

        /// <summary>Card Design renaming another layout leaves the layout open in Enroll and the active one as they are.</summary>
        [Fact]
        public void RenamingAnotherLayoutKeepsTheOpenLayoutsName()
        {
            string name = CreateTemplate();
            InApplet(name, (applet, entry, messages) =>
            {
                applet.AppletParentForm.Globals["ActiveTemplate"] = name;
                applet.AppletProcessMessage("TemplateRenamed", name + "Other", name + "Renamed");
                Assert.Equal(name, entry.CurrentTemplate.TemplateName);
                Assert.Equal(name, applet.AppletParentForm.Globals["ActiveTemplate"]);
            });
        }

        /// <summary>Show filter opens the filter tab under a caption with no unfilled placeholder.</summary>
        [Fact]
        public void ShowFilterOpensATabCaptionedFilter()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            InApplet(name, (applet, entry, messages) =>
            {
                ClickApplet(applet, "barButtonShowFilter_ItemClick");
                Assert.Equal("Filter", FindControl<DevExpress.XtraTab.XtraTabControl>(entry).SelectedTabPage.Text);
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>
        /// A Quick print of a data-bound card to the PDF queue (.ci/printer.sh) ends the applet's
        /// printing state: Delete and the other record commands are enabled again.
        /// </summary>
        [Fact]
        public void QuickPrintEndsTheAppletsPrintingState()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            InApplet(name, (applet, entry, messages) =>
            {
                QuickPrint(applet);
                Assert.True(AppletField<DevExpress.XtraBars.BarButtonItem>(applet, "barButtonDelete").Enabled);
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>
        /// Quick print prints the focused record, for two records one after another (the print
        /// queue keeps its copy of the template between them).
        /// </summary>
        [Fact]
        public void QuickPrintPrintsTheFocusedRecord()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Brown'), ('C3', 'Clark')");
            InApplet(name, (applet, entry, messages) =>
            {
                ColumnView view = ViewOf(entry);
                foreach (string key in new[] { "B2", "C3" })
                {
                    view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).First(r => key.Equals(view.GetRowCellValue(r, "BadgeID")));
                    QuickPrint(applet);
                    Assert.Equal(key, PrintedKeys(name).Split(',').Last());
                }
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>
        /// Quick print right after an edit saves the edit first, as Print does, so the card is
        /// printed from the edited record and not from the stored one.
        /// </summary>
        [Fact]
        public void QuickPrintAfterAnEditSavesItFirst()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            InApplet(name, (applet, entry, messages) =>
            {
                ColumnView view = ViewOf(entry);
                view.SetRowCellValue(view.FocusedRowHandle, "LastName", "Baker");
                QuickPrint(applet);
                Assert.Equal("Baker", Scalar("SELECT LastName FROM `" + name + "` WHERE BadgeID = 'A1'"));
                Assert.Equal("A1", PrintedKeys(name));
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>
        /// Quick print after a Quick filter that leaves one record, not the focused one, prints
        /// that record; so does the next Quick print under another such filter (the print queue
        /// keeps its copy of the template between them).
        /// </summary>
        [Fact]
        public void QuickPrintUnderAFilterPrintsTheRecordItLeaves()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Brown'), ('C3', 'Clark')");
            InApplet(name, (applet, entry, messages) =>
            {
                foreach (string lastName in new[] { "Clark", "Brown" })
                {
                    QuickFilterOnLastName(lastName, () => ClickApplet(applet, "findQuickFilter_ItemClick"));
                    QuickPrint(applet);
                }
                Assert.Equal("C3,B2", PrintedKeys(name));
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>
        /// Quick print of a voided record is refused with its message and prints nothing; the
        /// next Quick print of another record prints it.
        /// </summary>
        [Fact]
        public void QuickPrintRefusesAVoidedRecord()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName, Voided) VALUES ('A1', 'Adams', 1), ('B2', 'Brown', 0)");
            InApplet(name, (applet, entry, messages) =>
            {
                ClickApplet(applet, "barButtonQuickPrint_ItemClick");
                PumpUntil(() => messages.Count > 0);
                Assert.Equal(new[] { "Voided cards are not allowed to be printed." }, messages);
                ViewOf(entry).FocusedRowHandle = 1;
                QuickPrint(applet);
                Assert.Equal("B2", PrintedKeys(name));
            });
        }

        /// <summary>
        /// Printing "Selected cards" (the range Print Card and, as set in the options, Quick print
        /// use) prints the ticked records, and a Quick print of the focused record prints after it
        /// (the print queue's copy of the template has no ticks: it printed nothing and the
        /// applet stayed in its printing state).
        /// </summary>
        [Fact]
        public void PrintingSelectedCardsPrintsTheTickedRecords()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Brown'), ('C3', 'Clark')");
            InApplet(name, (applet, entry, messages) =>
            {
                ColumnView view = ViewOf(entry);
                view.SetRowCellValue(0, "Select", true);
                view.SetRowCellValue(2, "Select", true);
                int records = DA.Config.GetIntValue("PrintCardRecords");
                DA.Config.Update("PrintCardRecords", (int)ELBETO.AsureID.Printing.PrintCardRecords.SelectedCards);
                try
                {
                    QuickPrint(applet);
                }
                finally
                {
                    DA.Config.Update("PrintCardRecords", records);
                }
                Assert.Equal("A1,C3", PrintedKeys(name));
                view.FocusedRowHandle = 1;
                QuickPrint(applet);
                Assert.Equal("A1,C3,B2", PrintedKeys(name));
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>
        /// A template with a chip is refused at the trial level when it is opened, so nothing of
        /// it can be printed: Quick print and Print Card are off after the refusal (they stayed on
        /// for no open template, and Quick print ended the program).
        /// </summary>
        [Fact]
        public void AChipTemplateRefusedAtTheTrialLevelLeavesNothingToPrint()
        {
            string plain = CreateTemplate(), chip = CreateTemplate();
            CardTemplate template = CardTemplate.Open(chip, false, out string error);
            template.Cards[0].TechnologyObjects.Add(new ELBETO.AsureID.Template.Objects.TemplateIDirectorTechnology("MIFARE"));
            template.Save();
            Scalar("INSERT INTO `" + plain + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Host())
            using (DataEntryApplet applet = OpenApplet(host, out AsEntryControl entry))
            {
                var open = typeof(DataEntryApplet).GetMethod("UpdateActiveTemplate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                open.Invoke(applet, new object[] { plain });
                Assert.True(AppletField<DevExpress.XtraBars.BarButtonItem>(applet, "barButtonQuickPrint").Enabled, string.Join(" | ", messages));
                open.Invoke(applet, new object[] { chip });
                PumpUntil(() => messages.Count > 0);
                Assert.Equal(new[] { "You must possess a Smart Card enabled licence to load this template." }, messages);
                Assert.False(AppletField<DevExpress.XtraBars.BarButtonItem>(applet, "barButtonQuickPrint").Enabled);
                Assert.False(AppletField<DevExpress.XtraBars.BarButtonItem>(applet, "barButtonPrintCard").Enabled);
            }
            Scalar("DROP TABLE `" + plain + "`");
            Scalar("DROP TABLE `" + chip + "`");
        }

        /// <summary>
        /// A global find result in a template that is gone (deleted since the search) says that it
        /// failed to open, and its key is not looked for in the template still open (the failure
        /// was dropped without a word, and the open template's record B2 was selected).
        /// </summary>
        [Fact]
        public void AFindResultInATemplateThatFailsToOpenSaysSoAndIsNotSoughtInTheOpenOne()
        {
            string name = CreateTemplateWithTwoRecords();
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Host())
            using (DataEntryApplet applet = OpenApplet(host, out AsEntryControl entry))
            {
                applet.Size = new System.Drawing.Size(1200, 900);
                typeof(DataEntryApplet).GetMethod("UpdateActiveTemplate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(applet, new object[] { name });
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
                ColumnView view = ViewOf(entry);
                view.FocusedRowHandle = 0;
                typeof(DataEntryApplet).GetMethod("FindControl_ResultRecordDoubleClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(applet, new object[] { CardSearch.SearchType.Template, name + "Gone", "BadgeID", "B2" });
                Assert.Single(messages);
                Assert.Equal("A1", view.GetFocusedRowCellValue("BadgeID"));
                Assert.Equal(name, applet.AppletParentForm.Globals["ActiveTemplate"]);
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>Quick print right after Add and Save prints the record just added.</summary>
        [Fact]
        public void QuickPrintAfterAddAndSavePrintsTheNewRecord()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            InApplet(name, (applet, entry, messages) =>
            {
                ColumnView view = ViewOf(entry);
                AddRecord(entry);
                view.SetRowCellValue(view.FocusedRowHandle, "BadgeID", "N2");
                entry.SaveRecords();
                QuickPrint(applet);
                Assert.Equal("N2", PrintedKeys(name));
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            });
        }

        /// <summary>
        /// The preview panel draws a record's barcode as bars, as its printed card shows it (the
        /// preview drew the side with no mode, for which a barcode has no data).
        /// </summary>
        [Fact]
        public void ThePreviewDrawsTheRecordsBarcode()
        {
            string name = BarcodeTemplate(ELBETO.AsureID.Template.Objects.BarcodeHelper.BarcodeType.Code39);
            InApplet(name, (applet, entry, messages) =>
            {
                entry.UpdatePreview();
                var preview = (ELBETO.AsureID.Printing.Dialogs.CardPreviewControl)typeof(AsEntryControl).GetField("cardPreviewControl1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(entry);
                int edges;
                using (var drawn = new System.Drawing.Bitmap(preview.Width, preview.Height))
                {
                    preview.DrawToBitmap(drawn, new System.Drawing.Rectangle(0, 0, drawn.Width, drawn.Height));
                    edges = CardDesignTests.MostEdgesInARow(drawn);
                }
                // A row through the bars changes at every bar; the name's letters and the trial
                // watermark alone change some 40 times.
                Assert.InRange(edges, 80, int.MaxValue);
            });
        }

        /// <summary>
        /// A template whose card has a barcode of the type on its LastName field, the name placed
        /// below it, and one record, ADAMS12345.
        /// </summary>
        private static string BarcodeTemplate(ELBETO.AsureID.Template.Objects.BarcodeHelper.BarcodeType type, string testString = null)
        {
            string name = CreateTemplate();
            string error;
            CardTemplate template = CardTemplate.Open(name, false, out error);
            var panel = new CardTemplate.CardPanel(template.Cards[0].FrontSide, PanelType.K_PANEL);
            template.Cards[0].FrontSide.Panels.Add(panel);
            panel.Add(new ELBETO.AsureID.Template.Objects.TemplateObjectText(template.DataFieldManager, "LastName", DataFieldType.Text) { Position = new System.Drawing.Point(100, 450), Size = new System.Drawing.Size(400, 100) });
            var barcode = new ELBETO.AsureID.Template.Objects.TemplateObjectBarcode { DataFieldManager = template.DataFieldManager, Position = new System.Drawing.Point(100, 100), Size = new System.Drawing.Size(800, 300), Type = type, TestString = testString };
            barcode.DataFieldNames.Add("LastName");
            panel.Add(barcode);
            template.Save();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'ADAMS12345')");
            return name;
        }

        /// <summary>
        /// A template with a QR Code (and its test data, as Card Design gives it) opens with no
        /// message (the symbol's image had no resolution: the preview's graphics were left in
        /// error and a GDI+ InvalidParameter box showed).
        /// </summary>
        [Fact]
        public void ATemplateWithAQrCodeOpensWithoutAnError()
        {
            InApplet(BarcodeTemplate(ELBETO.AsureID.Template.Objects.BarcodeHelper.BarcodeType.QR_Code, "QR Code"),
                (applet, entry, messages) => Assert.True(messages.Count == 0, string.Join(" | ", messages)));
        }

        /// <summary>The Print and Load From File drop-downs caption each of their items.</summary>
        [Fact]
        public void PrintAndLoadFromFileMenusCaptionTheirItems()
        {
            NativeDatabase.EnsureReady();
            DA.Database.Open();
            using (var host = new Host())
            using (DataEntryApplet applet = OpenApplet(host, out AsEntryControl entry))
            {
                Func<string, string[]> captions = menu => AppletField<DevExpress.XtraBars.PopupMenu>(applet, menu).ItemLinks.Cast<DevExpress.XtraBars.BarItemLink>().Select(l => l.Caption).ToArray();
                Assert.Equal(new[] { "Print Card", "Print Template Data", "Print Dossier", "Print Sheet" }, captions("popupMenuPrint"));
                Assert.Equal(new[] { "Photo", "Signature" }, captions("popupMenuLoadFromFile"));
            }
        }

        /// <summary>File, Options, Devices names both signature devices the applet offers (both were blank).</summary>
        [Fact]
        public void OptionsDevicesNamesEachSignatureDevice()
        {
            NativeDatabase.EnsureReady();
            DA.Database.Open();
            using (var host = new Host())
            using (DataEntryApplet applet = OpenApplet(host, out AsEntryControl entry))
            using (var page = (Control)applet.AppletGenerateOptionsDialogControl())
            {
                host.Controls.Add(page);
                host.Show();
                var signature = AllControls(page).OfType<DevExpress.XtraEditors.ComboBoxEdit>().Single(c => c.Name == "signatureLibComboBox");
                Assert.Equal(new[] { "Generic Signature Pad", "Wacom Signature Pad" }, signature.Properties.Items.Cast<object>().Select(Convert.ToString));
            }
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in AllControls(child))
                    yield return inner;
            }
        }

        /// <summary>A voided record's Voided column reads Yes, as a yes/no field's default format.</summary>
        [Fact]
        public void VoidedColumnReadsYesForAVoidedRecord()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName, Voided) VALUES ('A1', 'Adams', 1)");
            InEntryControl(name, (entry, messages) =>
            {
                ColumnView view = ViewOf(entry);
                Assert.Equal("Yes", view.GetRowCellDisplayText(0, view.Columns["Voided"]));
            });
        }

        /// <summary>The void dialog names the number of selected records in its second choice.</summary>
        [Fact]
        public void VoidDialogNamesTheSelectedRecordCount()
        {
            string name = CreateTemplate();
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Form())
            using (var form = new VoidRecordForm(OpenInEntryControl(host, name, messages), 0, 3))
            {
                form.Show();
                Assert.Contains("Void the 3 selected records", AllControls(form).OfType<RadioButton>().Select(r => r.Text));
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>The export records dialog offers its two formats by name.</summary>
        [Fact]
        public void ExportRecordsDialogNamesItsFormats()
        {
            string name = CreateTemplate();
            string error;
            using (var form = new ExportRecordsForm(ELBETO.AsureID.Template.CardTemplate.Open(name, false, out error)))
            {
                var formats = (DevExpress.XtraEditors.ComboBoxEdit)typeof(ExportRecordsForm).GetField("ddlExportType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                Assert.Equal(new object[] { "Comma Delimited File (*.csv)", "Excel File (*.xlsx)" }, formats.Properties.Items.Cast<object>().ToArray());
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>
        /// Export records opens with the settings of its last use (closing it saved none), and its
        /// key field stays a field of the template.
        /// </summary>
        [Fact]
        public void ExportRecordsDialogOpensWithTheSettingsOfItsLastUse()
        {
            string name = CreateTemplate();
            string error, file = Path.Combine(Path.GetTempPath(), name + ".xlsx");
            CardTemplate template = CardTemplate.Open(name, false, out error);
            Func<ExportRecordsForm, string, Control> field = (form, control) => (Control)typeof(ExportRecordsForm).GetField(control, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
            using (var form = new ExportRecordsForm(template))
            {
                form.Show();
                ((DevExpress.XtraEditors.ComboBoxEdit)field(form, "ddlExportType")).SelectedIndex = 1;
                field(form, "txtFileName").Text = file;
                ((DevExpress.XtraEditors.CheckEdit)field(form, "chkWriteHeader")).Checked = true;
                form.Close();
            }
            using (var form = new ExportRecordsForm(template))
            {
                Assert.Equal(1, ((DevExpress.XtraEditors.ComboBoxEdit)field(form, "ddlExportType")).SelectedIndex);
                Assert.Equal(file, field(form, "txtFileName").Text);
                Assert.True(((DevExpress.XtraEditors.CheckEdit)field(form, "chkWriteHeader")).Checked);
                Assert.IsAssignableFrom<ITemplateField>(((DevExpress.XtraEditors.ComboBoxEdit)field(form, "ddlKeyField")).SelectedItem);
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>
        /// Find with a hit focuses the record and asks nothing more; the find window stays open
        /// for the next find.
        /// </summary>
        [Fact]
        public void FindFocusesTheHitAndStaysOpenWithoutAsking()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Baker'), ('C3', 'Clark')");
            var messages = new List<string>();
            bool pressed = false, openAfterFind = false;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is FindRecordForm)).ToList())
                {
                    messages.Add(box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box) as string ?? TextOf(box));
                    box.Close();
                }
                FindRecordForm find = Application.OpenForms.OfType<FindRecordForm>().FirstOrDefault(f => f.Visible);
                if (find == null || pressed) return;
                pressed = true;
                find.SearchColumn = "LastName";
                find.SearchString = "Baker";
                find.BeginInvoke((Action)(() =>
                {
                    find.AcceptButton.PerformClick();
                    openAfterFind = find.Visible;
                    find.CancelButton.PerformClick();
                }));
            };
            using (timer)
            using (var host = new Form())
            {
                AsEntryControl entry = OpenInEntryControl(host, name, messages);
                timer.Start();
                entry.FindRecords();
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
                Assert.True(openAfterFind);
                Assert.Equal("B2", ViewOf(entry).GetRowCellValue(ViewOf(entry).FocusedRowHandle, "BadgeID"));
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>
        /// A global find over a data view that cannot be opened (none of that name is saved) counts
        /// it and reports the search completed (it was never counted, so no report came).
        /// </summary>
        [Fact]
        public void GlobalFindCompletesPastADataViewThatCannotBeOpened()
        {
            NativeDatabase.EnsureReady();
            var search = new CardSearch();
            search.DataViewSearchList.Add("NoSuchView" + Guid.NewGuid().ToString("N").Substring(0, 8));
            var reports = new List<CardSearch.SearchStatus>();
            search.IncrementalSearchResult += (results, percentComplete, status, errorMessage) => reports.Add(status);
            search.StartSearch("Adams", CardSearch.SearchType.DataView);
            Assert.Equal(CardSearch.SearchStatus.Completed, Assert.Single(reports));
        }

        /// <summary>
        /// A global find over a template whose fields span two tables, the second missing, keeps
        /// the record limit for later queries (lifted for the search, it stayed lifted when the
        /// open threw).
        /// </summary>
        [Fact]
        public void GlobalFindKeepsTheRecordLimitPastATemplateThatCannotBeOpened()
        {
            string name = CreateTemplate();
            string error;
            CardTemplate template = CardTemplate.Open(name, false, out error);
            DataSource source = NativeDatabase.CreateDataSource();
            source.DataSourceName = "localhost";
            template.DataFieldManager.DataSourceList[source.DataSourceName] = source;
            template.DataFieldManager["LastName"].DataSource = source;
            template.DataFieldManager["LastName"].TableName = name + "Other";
            template.Save();
            var search = new CardSearch();
            search.TemplateSearchList.Add(name);
            var reports = new List<CardSearch.SearchStatus>();
            search.IncrementalSearchResult += (results, percentComplete, status, errorMessage) => reports.Add(status);
            int limit = Global.MaxQueryRecords;
            try
            {
                search.StartSearch("Adams", CardSearch.SearchType.Template);
                Assert.True(Assert.Single(reports).HasFlag(CardSearch.SearchStatus.Error));
                Assert.Equal(limit, Global.MaxQueryRecords);
            }
            finally
            {
                Global.MaxQueryRecords = limit;
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>The applet's global find window closes from its own Close button.</summary>
        [Fact]
        public void GlobalFindWindowCloses()
        {
            NativeDatabase.EnsureReady();
            using (var host = new Host())
            using (DataEntryApplet applet = OpenApplet(host, out AsEntryControl entry))
            {
                ClickApplet(applet, "barButtonGlobalFind_ItemClick");
                var find = AppletField<GlobalFindDialog>(applet, "globalFindDlg");
                Assert.True(find.Visible);
                find.CancelButton.PerformClick();
                Assert.Null(AppletField<GlobalFindDialog>(applet, "globalFindDlg"));
            }
        }

        /// <summary>
        /// At the record limit (Global.MaxRecords, set at login from the licence's Config value)
        /// an added record is refused with the licensed-limit message.
        /// </summary>
        [Fact]
        public void AddingPastTheRecordLimitIsRefused()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            var messages = new List<string>();
            int limit = Global.MaxRecords;
            Global.MaxRecords = 1;
            try
            {
                using (CloseBoxes(messages))
                using (var host = new Form())
                {
                    AsEntryControl entry = OpenInEntryControl(host, name, messages);
                    AddRecord(entry);
                    Assert.Equal(1, ViewOf(entry).RowCount);
                    Assert.Contains(messages, m => m.Contains(string.Format(ELBETO.AsureID.DataEntry.Control.Properties.Resources.strLicensedLimit, 1.ToString("n0")).Trim()));
                }
            }
            finally
            {
                Global.MaxRecords = limit;
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>A template with a photo field adds a record without a picture, and its row is painted.</summary>
        [Fact]
        public void APhotoTemplateAddsARecordWithoutAPicture()
        {
            string name = CreateTemplate(DataFieldType.Photo);
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Form())
            {
                AsEntryControl entry = OpenInEntryControl(host, name, messages);
                AddRecord(entry);
                host.Refresh();
                Application.DoEvents();
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
                // an error while painting the row closes the window
                Assert.False(host.IsDisposed);
                Assert.Equal(1, ViewOf(entry).RowCount);
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>A right-click on a photo cell leaves the program running and shows the program's photo menu (the view's mouse events are DX ones, its editor the cell's).</summary>
        [Fact]
        public void RightClickOnAPhotoCellShowsThePhotoMenu()
        {
            string name = CreateTemplate(DataFieldType.Photo);
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Form { Size = new System.Drawing.Size(800, 400) })
            {
                AsEntryControl entry = OpenInEntryControl(host, name, messages);
                DataGridView table = FindControl<DataGridView>(entry);
                System.Drawing.Rectangle cell = table.GetCellDisplayRectangle(table.Columns.Cast<DataGridViewColumn>().Single(c => c is DataGridViewImageColumn).Index, 0, false);
                var wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // the right button pressed on the cell
                wndProc.Invoke(table, new object[] { Message.Create(table.Handle, 0x204, (IntPtr)2, (IntPtr)((cell.Y + 5) << 16 | (cell.X + 5))) });
                var menu = (DevExpress.XtraBars.PopupMenu)typeof(AsEntryControl).GetField("popupMenuPhoto", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(entry);
                Assert.True(menu.Visible);
                menu.HidePopup();
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
            }
            Scalar("DROP TABLE `" + name + "`");
        }

        /// <summary>
        /// A two-sided template with a magnetic stripe on its back opens in the entry control
        /// with its records in the grid.
        /// </summary>
        [Fact]
        public void TemplateWithAStripeOnItsBackOpens()
        {
            NativeDatabase.EnsureReady();
            string name = "EntryStripe" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var template = new CardTemplate();
            template.TemplateName = name;
            template.TableName = name;
            var card = new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.TwoSides);
            template.Cards.Add(card);
            card.FrontSide.Panels.Add(new CardTemplate.CardPanel(card.FrontSide, PanelType.CYM_PANEL));
            card.BackSide.Panels.Add(new CardTemplate.CardPanel(card.BackSide, PanelType.K_PANEL));
            template.DataFieldManager.SetKeyField(template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID"));
            var stripe = new ELBETO.AsureID.Template.Objects.TemplateObjectMagstripe();
            stripe.Track2DataFieldNames.Add("BadgeID");
            card.BackSide.Panels[0].Add(stripe);
            template.Save();
            string error;
            new CardDatabase(CardTemplate.Open(name, false, out error));
            Scalar("INSERT INTO `" + name + "` (BadgeID) VALUES ('S1')");
            var messages = new List<string>();
            try
            {
                using (CloseBoxes(messages))
                using (var host = new Form())
                {
                    AsEntryControl entry = OpenInEntryControl(host, name, messages);
                    Assert.True(ViewOf(entry).RowCount == 1, string.Join(" | ", messages));
                }
            }
            finally
            {
                Scalar("DROP TABLE `" + name + "`");
                DA.Template.Delete(DA.Template.GetByName(name).TemplateID);
            }
        }

        /// <summary>
        /// A saved preview panel size only 4 pixels high (saved when the main window was made
        /// small) loads on a two-sided template: the panel takes the saved width and keeps its
        /// height, and the previews keep their size (the panel took the height until the next
        /// layout, the previews drew at none and the program ended). Making the window that small
        /// leaves the back preview its height too (it drew at none and the program ended).
        /// </summary>
        [Fact]
        public void ASmallSavedPreviewPanelSizeKeepsThePreviews()
        {
            string name = CreateTemplate();
            CardTemplate template = CardTemplate.Open(name, false, out string error);
            template.Cards[0] = new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.TwoSides);
            template.Save();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams')");
            string saved = DA.Config.GetStringValue("DataEntryDockPanelProp");
            try
            {
                InApplet(name, (applet, entry, messages) =>
                {
                    DA.Config.Update("DataEntryDockPanelProp", "Size : {Width=280, Height=4} |");
                    var failures = new List<Exception>();
                    System.Threading.ThreadExceptionEventHandler failed = (sender, e) => failures.Add(e.Exception);
                    Application.ThreadException += failed;
                    try
                    {
                        entry.LoadDataEntryDockInfo();
                        // the main window made small, as when such a size is saved
                        applet.Size = new System.Drawing.Size(1200, 30);
                        Application.DoEvents();
                        applet.Size = new System.Drawing.Size(1200, 900);
                    }
                    finally
                    {
                        Application.ThreadException -= failed;
                    }
                    Assert.Empty(failures);
                    var panel = ImportTests.Field<DevExpress.XtraBars.Docking.DockPanel>(entry, "dockPanel1");
                    var back = ImportTests.Field<Control>(entry, "cardPreviewControl2");
                    Assert.Equal(280, panel.Width);
                    Assert.InRange(back.Height, 100, int.MaxValue);
                    Assert.True(messages.Count == 0, string.Join(" | ", messages));
                });
            }
            finally
            {
                DA.Config.Update("DataEntryDockPanelProp", saved);
            }
        }

        /// <summary>
        /// The preview panel comes back at its saved width when the applet is made and selected
        /// in the main window, and the saved value keeps that width (the layouts before the
        /// selection saved the designer's 320 over it).
        /// </summary>
        [Fact]
        public void ThePreviewPanelComesBackAtItsSavedWidth()
        {
            NativeDatabase.EnsureReady();
            DA.Database.Open();
            string saved = DA.Config.GetStringValue("DataEntryDockPanelProp");
            var messages = new List<string>();
            try
            {
                DA.Config.Update("DataEntryDockPanelProp", "Size : {Width=260, Height=807} |");
                using (CloseBoxes(messages))
                using (var host = new Host())
                using (DataEntryApplet applet = OpenApplet(host, out AsEntryControl entry))
                {
                    host.Globals["ActiveTemplate"] = string.Empty;
                    host.SelectApplet(applet);
                    Assert.Equal(260, ImportTests.Field<DevExpress.XtraBars.Docking.DockPanel>(entry, "dockPanel1").Width);
                    Assert.Contains("Width=260", DA.Config.GetStringValue("DataEntryDockPanelProp"));
                }
            }
            finally
            {
                DA.Config.Update("DataEntryDockPanelProp", saved);
            }
        }

        /// <summary>
        /// The preview panel is sized by dragging its inner edge with the mouse: over the edge the
        /// pointer shows the sizing cursor, and the width dragged to is saved for the next start.
        /// </summary>
        [Fact]
        public void DraggingThePreviewPanelsEdgeSizesItAndSavesTheWidth()
        {
            string name = CreateTemplate();
            string saved = DA.Config.GetStringValue("DataEntryDockPanelProp");
            try
            {
                InApplet(name, (applet, entry, messages) =>
                {
                    // the saved size is read as selecting the applet reads it; sizes are saved from then on
                    entry.LoadDataEntryDockInfo();
                    var panel = ImportTests.Field<DevExpress.XtraBars.Docking.DockPanel>(entry, "dockPanel1");
                    int width = panel.Width, y = panel.Height / 2;
                    var wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    Action<int, int, int> mouse = (msg, button, x) => wndProc.Invoke(panel, new object[] { Message.Create(panel.Handle, msg, (IntPtr)button, (IntPtr)(y << 16 | x & 0xFFFF)) });
                    mouse(0x200, 0, 1);
                    Assert.Equal(Cursors.SizeWE, panel.Cursor);
                    // pressed on the edge, dragged 60 px towards the table and released
                    mouse(0x201, 1, 1);
                    mouse(0x200, 1, -59);
                    mouse(0x202, 0, 1);
                    Assert.Equal(width + 60, panel.Width);
                    Assert.Contains("Width=" + (width + 60) + ",", DA.Config.GetStringValue("DataEntryDockPanelProp"));
                });
            }
            finally
            {
                DA.Config.Update("DataEntryDockPanelProp", saved);
            }
        }

        [Fact]
        public void SelectRecordRangeGivesTheRowsOfTheRecordsNamed()
        {
            using (var form = new SelectRecordsForm())
            {
                form.RecordRange = "1-3, 5";
                Assert.Equal(new List<int> { 0, 1, 2, 4 }, form.GetRecordList());
            }
        }

        [Fact]
        public void ExportWizardWritesTheSelectedRecordsToCsv()
        {
            string name = CreateTemplate();
            string file = Path.Combine(Path.GetTempPath(), name + ".csv");
            try
            {
                InsertRecords(name, new[] { "A1", "Adams" }, new[] { "B2", "Brown" }, new[] { "C3", "Clark" });

                using (var wizard = new XPortForm())
                {
                    wizard.ExAction = XPortForm.ExportAction.ExportSelectedAction;
                    wizard.KeyValues = new ArrayList { "A1", "C3" };
                    wizard.TemplateName = name;
                    wizard.Show();
                    wizard.Export("CSV Files", file, new[] { "BadgeID", "LastName" }, true);
                }
                Assert.Equal(new[] { "BadgeID,LastName", "A1,Adams", "C3,Clark" }, File.ReadAllLines(file));

                // Archiving writes the records and then removes them from the template's table.
                using (var wizard = new XPortForm())
                {
                    wizard.ExAction = XPortForm.ExportAction.ArchiveSelectedAction;
                    wizard.KeyValues = new ArrayList { "B2" };
                    wizard.TemplateName = name;
                    wizard.Show();
                    wizard.Export("CSV Files", file, new[] { "BadgeID", "LastName" }, false);
                }
                Assert.Equal(new[] { "B2,Brown" }, File.ReadAllLines(file));
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                {
                    connection.Open();
                    Assert.Equal(2L, new MySql.Data.MySqlClient.MySqlCommand("SELECT COUNT(*) FROM `" + name + "`", connection).ExecuteScalar());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>The template of CreateTemplate with the records A1 Adams and B2 Brown.</summary>
        private static string CreateTemplateWithTwoRecords()
        {
            string name = CreateTemplate();
            Scalar("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES ('A1', 'Adams'), ('B2', 'Brown')");
            return name;
        }

        /// <summary>Inserts a record of BadgeID and LastName into the template's table for each pair.</summary>
        private static void InsertRecords(string name, params string[][] people)
        {
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
            {
                connection.Open();
                foreach (string[] person in people)
                {
                    var insert = new MySql.Data.MySqlClient.MySqlCommand("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES (@key, @name)", connection);
                    insert.Parameters.AddWithValue("@key", person[0]);
                    insert.Parameters.AddWithValue("@name", person[1]);
                    insert.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The Export Wizard's CSV keeps a value with a comma, quotes or a line break in one cell,
        /// which the import's CSV reader reads back whole (the row split into more columns).
        /// </summary>
        [Fact]
        public void ExportWizardCsvIsReadBackWholeByTheImport()
        {
            string name = CreateTemplate();
            string file = Path.Combine(Path.GetTempPath(), name + ".csv");
            string[] lastNames = { "Adams, Jr.", "Brown \"Bo\"", "Clark\nSmith" };
            try
            {
                InsertRecords(name, lastNames.Select((lastName, i) => new[] { "K" + i, lastName }).ToArray());
                using (var wizard = new XPortForm())
                {
                    wizard.TemplateName = name;
                    wizard.Show();
                    wizard.Export("CSV Files", file, new[] { "BadgeID", "LastName" }, true);
                }
                var csv = new ELBETO.AsureID.ImportExportUtil.DBDataConnectors.TextDataConnector { DataSourceName = file, DelimiterChar = ',' };
                csv.LinkArray = new[] { "BadgeID", "LastName" }.Select(field => new ELBETO.AsureID.ImportExportUtil.Linker(new ELBETO.AsureID.ImportExportUtil.ColumnInfo(field, 202, true),
                    new ELBETO.AsureID.ImportExportUtil.TemplateFieldInfo(field, typeof(string), field, field == "BadgeID", false, System.Data.DbType.String))).ToArray();
                Assert.Equal(lastNames, csv.ReadData().Rows.Cast<System.Data.DataRow>().OrderBy(r => r["BadgeID"]).Select(r => r["LastName"]));
            }
            finally
            {
                File.Delete(file);
                Scalar("DROP TABLE `" + name + "`");
            }
        }

        /// <summary>
        /// A CSV export of records with pictures holds each record's own picture (all but the last
        /// held the database's blank placeholder).
        /// </summary>
        [Fact]
        public void ExportWizardWritesEachRecordsOwnPicture()
        {
            string name = CreateTemplate(DataFieldType.Photo), photo = DataFieldType.Photo.ToString();
            string file = Path.Combine(Path.GetTempPath(), name + ".csv");
            var pictures = new Dictionary<string, byte[]>();
            try
            {
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                {
                    connection.Open();
                    foreach (var person in new Dictionary<string, System.Drawing.Color> { { "A1", System.Drawing.Color.Red }, { "B2", System.Drawing.Color.Green }, { "C3", System.Drawing.Color.Blue } })
                    using (var picture = new System.Drawing.Bitmap(40, 50))
                    using (var graphics = System.Drawing.Graphics.FromImage(picture))
                    using (var stream = new MemoryStream())
                    {
                        graphics.Clear(person.Value);
                        picture.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        pictures[person.Key] = stream.ToArray();
                        var insert = new MySql.Data.MySqlClient.MySqlCommand("INSERT INTO `" + name + "` (BadgeID, `" + photo + "`) VALUES (@key, @photo)", connection);
                        insert.Parameters.AddWithValue("@key", person.Key);
                        insert.Parameters.AddWithValue("@photo", pictures[person.Key]);
                        insert.ExecuteNonQuery();
                    }
                }
                using (var wizard = new XPortForm())
                {
                    wizard.TemplateName = name;
                    wizard.Show();
                    wizard.Export("CSV Files", file, new[] { "BadgeID", photo }, false);
                }
                Assert.Equal(pictures.Select(p => p.Key + "," + Convert.ToBase64String(p.Value)), File.ReadAllLines(file).OrderBy(l => l));
            }
            finally
            {
                File.Delete(file);
                Scalar("DROP TABLE `" + name + "`");
            }
        }

        /// <summary>
        /// The Export Wizard's field list shows a field named with an underscore whole: its rows are
        /// high enough for the font (the checked list cut the underscore).
        /// </summary>
        [Fact]
        public void ExportWizardFieldListShowsTheUnderscoreOfAFieldName()
        {
            string name = CreateTemplate();
            CardTemplate template = CardTemplate.Open(name, false, out string error);
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "Last_Name");
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "Title");
            template.Save();
            Scalar("ALTER TABLE `" + name + "` ADD Last_Name VARCHAR(50), ADD Title VARCHAR(50)");
            try
            {
                using (var wizard = new XPortForm())
                {
                    wizard.TemplateName = name;
                    wizard.Show();
                    var fields = ImportTests.Field<DevExpress.XtraEditors.CheckedListBoxControl>(wizard, "listFields");
                    ImportTests.Field<DevExpress.XtraWizard.WizardControl>(wizard, "wizardControl1").SelectedPage = ImportTests.Field<DevExpress.XtraWizard.WizardPage>(wizard, "pageFields");
                    int row = Enumerable.Range(0, fields.ItemCount).Single(i => fields.GetItemText(i) == "Last_Name");
                    // the text, right of the row's check box
                    ImportTests.AssertRowShownWhole(fields.Controls.OfType<ListBox>().Single(), row, fields.GetItemRectangle(row).Height + 4);
                }
            }
            finally
            {
                Scalar("DROP TABLE `" + name + "`");
            }
        }

        /// <summary>
        /// Export selected of the applet's ribbon includes the record ticked last, whose tick the
        /// table still holds in its editor (the wizard opened without it).
        /// </summary>
        [Fact]
        public void ExportSelectedIncludesTheRecordTickedLast()
        {
            string name = CreateTemplateWithTwoRecords();
            ArrayList exported = null;
            using (var host = new Host())
            using (DataEntryApplet applet = OpenApplet(host, out AsEntryControl entry))
            using (var timer = new Timer { Interval = 50 })
            {
                host.Globals["PhotoLib"] = string.Empty; // as the main window sets it from the configuration
                applet.AppletLoad();
                Assert.True(entry.OpenTemplate(name));
                // Ticks A1 and then B2, as a click in the Select column does: moving to B2 commits
                // A1's tick, B2's stays in the editor.
                DataGridView table = FindControl<DataGridView>(entry);
                int select = table.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == "Select").Index;
                foreach (DataGridViewRow row in table.Rows)
                {
                    table.CurrentCell = row.Cells[select];
                    table.BeginEdit(true);
                    ((IDataGridViewEditingCell)table.CurrentCell).EditingCellFormattedValue = true;
                    table.NotifyCurrentCellDirty(true);
                }
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        exported = (box as XPortForm)?.KeyValues;
                        box.Close();
                    }
                };
                timer.Start();
                AppletField<DevExpress.XtraBars.BarButtonItem>(applet, "barButtonExportSelected").PerformClick();
            }
            Scalar("DROP TABLE `" + name + "`");
            Assert.Equal(new object[] { "A1", "B2" }, exported?.ToArray());
        }

        [Fact]
        public void ExportWizardWritesTheRecordsToAnOdbcDataSource()
        {
            string name = CreateTemplateWithTwoRecords();
            DataSource source = NativeDatabase.CreateDataSource();
            string connection = "Driver={MariaDB Unicode};Server=" + source.DataSourceName + ";Port=" + source.HostPort + ";Database=" + source.DatabaseName
                + ";UID=" + source.UserID + ";PWD=" + source.Password;
            try
            {
                using (var wizard = new XPortForm())
                {
                    wizard.TemplateName = name;
                    wizard.Show();
                    wizard.Export("ODBC Datasource", connection, new[] { "BadgeID", "LastName" }, true);
                }
                Assert.Equal("Adams", Scalar("SELECT LastName FROM `" + name + "_Export` WHERE BadgeID = 'A1'"));
                Assert.Equal(2L, Scalar("SELECT COUNT(*) FROM `" + name + "_Export`"));
                Assert.Equal(2L, Scalar("SELECT COUNT(*) FROM `" + name + "`"));
            }
            finally
            {
                Scalar("DROP TABLE IF EXISTS `" + name + "_Export`");
                Scalar("DROP TABLE `" + name + "`");
            }
        }

        /// <summary>
        /// A second ODBC export of the template replaces the table of the first, as a file export
        /// replaces its file.
        /// </summary>
        [Fact]
        public void ExportWizardReplacesTheTableOfAnEarlierOdbcExport()
        {
            string name = CreateTemplateWithTwoRecords();
            DataSource source = NativeDatabase.CreateDataSource();
            string connection = "Driver={MariaDB Unicode};Server=" + source.DataSourceName + ";Port=" + source.HostPort + ";Database=" + source.DatabaseName
                + ";UID=" + source.UserID + ";PWD=" + source.Password;
            try
            {
                foreach (ArrayList keys in new[] { null, new ArrayList { "B2" } })
                {
                    using (var wizard = new XPortForm())
                    {
                        wizard.KeyValues = keys;
                        wizard.TemplateName = name;
                        wizard.Show();
                        wizard.Export("ODBC Datasource", connection, new[] { "BadgeID", "LastName" }, true);
                    }
                }
                Assert.Equal("B2", Scalar("SELECT GROUP_CONCAT(BadgeID) FROM `" + name + "_Export`"));
            }
            finally
            {
                Scalar("DROP TABLE IF EXISTS `" + name + "_Export`");
                Scalar("DROP TABLE `" + name + "`");
            }
        }

        [Fact]
        public void ExportWizardNamesAnExcelExportAfterItsWorkbookContent()
        {
            string name = CreateTemplateWithTwoRecords();
            string file = Path.Combine(Path.GetTempPath(), name + ".xls");
            try
            {
                using (var wizard = new XPortForm())
                {
                    wizard.TemplateName = name;
                    wizard.Show();
                    wizard.Export("XL5 Files", file, new[] { "BadgeID", "LastName" }, true);
                }
                // The workbook written is OOXML (a zip package), so it carries the .xlsx name.
                Assert.False(File.Exists(file));
                byte[] head = File.ReadAllBytes(Path.ChangeExtension(file, ".xlsx")).Take(2).ToArray();
                Assert.Equal(new byte[] { (byte)'P', (byte)'K' }, head);
            }
            finally
            {
                File.Delete(file);
                File.Delete(Path.ChangeExtension(file, ".xlsx"));
                Scalar("DROP TABLE `" + name + "`");
            }
        }

        [Fact]
        public void ExportWizardShowsItsTypesFromTheFirst()
        {
            string name = CreateTemplate();
            try
            {
                using (var wizard = new XPortForm())
                {
                    wizard.TemplateName = name;
                    wizard.Show();
                    Application.DoEvents();
                    var list = FindControl<DevExpress.XtraEditors.ListBoxControl>(wizard);
                    Assert.Equal("CSV Files", list.SelectedItem);
                    Assert.Equal(0, list.TopIndex);
                }
            }
            finally
            {
                Scalar("DROP TABLE `" + name + "`");
            }
        }

        /// <summary>
        /// Cancel in the export wizard asks first: while its box is open the wizard is still open
        /// and modal under it (the click had already begun closing the wizard, which then took
        /// clicks behind the box), and No keeps the wizard open.
        /// </summary>
        [Fact]
        public void ExportWizardWaitsUnderItsCancelQuestion()
        {
            string name = CreateTemplate();
            try
            {
                using (var wizard = new XPortForm())
                using (var timer = new Timer { Interval = 50 })
                {
                    wizard.TemplateName = name;
                    string whileAsked = null, afterNo = null;
                    bool clicked = false;
                    timer.Tick += (sender, e) =>
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f != wizard);
                        if (box != null)
                        {
                            whileAsked = wizard.DialogResult + " " + Application.OpenForms.Cast<Form>().Contains(wizard);
                            box.Close();
                        }
                        else if (whileAsked != null)
                        {
                            timer.Stop();
                            afterNo = wizard.DialogResult + " " + wizard.Visible;
                            wizard.DialogResult = DialogResult.Abort;
                        }
                        else if (wizard.Visible && !clicked)
                        {
                            // the click runs outside the tick (the timer waits for its tick to end)
                            clicked = true;
                            wizard.BeginInvoke((Action)(() => wizard.CancelButton.PerformClick()));
                        }
                    };
                    timer.Start();
                    wizard.ShowDialog();
                    Assert.Equal("None True", whileAsked);
                    Assert.Equal("None True", afterNo);
                }
            }
            finally
            {
                Scalar("DROP TABLE `" + name + "`");
            }
        }

        /// <summary>
        /// The file page of the export wizard shows its title and the text that asks for the file
        /// above the path box (the box covered them).
        /// </summary>
        [Fact]
        public void ExportWizardFilePageShowsItsTextAboveThePathBox()
        {
            string name = CreateTemplate();
            try
            {
                using (var wizard = new XPortForm())
                {
                    wizard.TemplateName = name;
                    wizard.Show();
                    var steps = FindControl<DevExpress.XtraWizard.WizardControl>(wizard);
                    steps.SetNextPage();
                    steps.SetNextPage();
                    Application.DoEvents();
                    var page = (DevExpress.XtraWizard.CompletionWizardPage)steps.SelectedPage;
                    var pathBox = FindControl<DevExpress.XtraEditors.ButtonEdit>(page);
                    int textBottom;
                    using (var titleFont = new System.Drawing.Font(page.Font.FontFamily, page.Font.Size * 1.5f, System.Drawing.FontStyle.Bold))
                        textBottom = 12 + titleFont.Height * 2 + 8 + TextRenderer.MeasureText(page.FinishText, page.Font, new System.Drawing.Size(page.Width - 24, 0), TextFormatFlags.WordBreak).Height;
                    Assert.True(pathBox.Top >= textBottom, "path box at " + pathBox.Top + ", text to " + textBottom);
                }
            }
            finally
            {
                Scalar("DROP TABLE `" + name + "`");
            }
        }
    }
}
