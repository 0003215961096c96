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
    public class DataEntryTests
    {
        /// <summary>
        /// Saves a one-sided template (key BadgeID, LastName) under a unique name and opens its
        /// database once, which creates its card table; returns the name (also the table's).
        /// Each of extraFields adds a field of that type, named by it.
        /// </summary>
        private static string CreateTemplate(params DataFieldType[] extraFields)
        {
            NativeDatabase.EnsureReady();
            string name = "EntryTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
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
        private static Timer CloseBoxes(List<string> messages)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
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
            var messages = new List<string>();
            using (CloseBoxes(messages))
            using (var host = new Form())
            {
                AsEntryControl entry = OpenInEntryControl(host, name, messages);
                bool added = false, voided = false, deleted = false;
                entry.NotifyRecordAddComplete += (s, e) => added = true;
                entry.NotifyRecordVoidComplete += (s, e) => voided = true;
                entry.NotifyRecordDeleteComplete += (s, e) => deleted = true;
                ColumnView view = ViewOf(entry);

                entry.AddRecords(1);
                PumpUntil(() => added);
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
            }
            Scalar("DROP TABLE `" + name + "`");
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
                    bool added = false;
                    entry.NotifyRecordAddComplete += (s, e) => added = true;
                    entry.AddRecords(1);
                    PumpUntil(() => added);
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
                bool added = false;
                entry.NotifyRecordAddComplete += (s, e) => added = true;
                entry.AddRecords(1);
                PumpUntil(() => added);
                host.Refresh();
                Application.DoEvents();
                Assert.True(messages.Count == 0, string.Join(" | ", messages));
                // an error while painting the row closes the window
                Assert.False(host.IsDisposed);
                Assert.Equal(1, ViewOf(entry).RowCount);
            }
            Scalar("DROP TABLE `" + name + "`");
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
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                {
                    connection.Open();
                    foreach (var person in new[] { new[] { "A1", "Adams" }, new[] { "B2", "Brown" }, new[] { "C3", "Clark" } })
                    {
                        var insert = new MySql.Data.MySqlClient.MySqlCommand("INSERT INTO `" + name + "` (BadgeID, LastName) VALUES (@key, @name)", connection);
                        insert.Parameters.AddWithValue("@key", person[0]);
                        insert.Parameters.AddWithValue("@name", person[1]);
                        insert.ExecuteNonQuery();
                    }
                }

                using (var wizard = new XPortForm())
                {
                    wizard.ExAction = XPortForm.ExportAction.ExportSelectedAction;
                    wizard.KeyValues = new ArrayList { "A1", "C3" };
                    wizard.TemplateName = name;
                    wizard.Show();
                    wizard.Export("CSV Files", file, new[] { "BadgeID", "LastName" }, true);
                }
                Assert.Equal(new[] { "BadgeID, LastName", "A1, Adams", "C3, Clark" }, File.ReadAllLines(file));

                // Archiving writes the records and then removes them from the template's table.
                using (var wizard = new XPortForm())
                {
                    wizard.ExAction = XPortForm.ExportAction.ArchiveSelectedAction;
                    wizard.KeyValues = new ArrayList { "B2" };
                    wizard.TemplateName = name;
                    wizard.Show();
                    wizard.Export("CSV Files", file, new[] { "BadgeID", "LastName" }, false);
                }
                Assert.Equal(new[] { "B2, Brown" }, File.ReadAllLines(file));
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
    }
}
