using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.DataEntry;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using Garderio.AsureID.ExportWizard;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>The Data Entry applet (049), its control (014) and the export wizard (018).</summary>
    public class DataEntryTests
    {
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
            NativeDatabase.EnsureReady();
            string name = "EntryTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var template = new CardTemplate();
            template.TemplateName = name;
            template.TableName = name;
            template.Cards.Add(new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.OneSide));
            ITemplateField key = template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID");
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "LastName");
            template.DataFieldManager.SetKeyField(key);
            template.Save();
            string file = Path.Combine(Path.GetTempPath(), name + ".csv");
            try
            {
                string error;
                CardTemplate opened = CardTemplate.Open(name, false, out error);
                Assert.True(opened != null, "open: " + error);
                // Opening the template's database creates its card table.
                new CardDatabase(opened);
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                {
                    connection.Open();
                    foreach (var person in new[] { new[] { "A1", "Adams" }, new[] { "B2", "Brown" }, new[] { "C3", "Clark" } })
                    {
                        var insert = new MySql.Data.MySqlClient.MySqlCommand("INSERT INTO `" + opened.TableName + "` (BadgeID, LastName) VALUES (@key, @name)", connection);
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
                    Assert.Equal(2L, new MySql.Data.MySqlClient.MySqlCommand("SELECT COUNT(*) FROM `" + opened.TableName + "`", connection).ExecuteScalar());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
