/*
 * Tests the application's data access layer against the native MariaDB database: configuration
 * values, template rows, users and groups, the activity log, and a template's card record table
 * through CardDatabase. The constructor, which xUnit runs before every test, gets the database
 * ready and opens it if it is not open yet. Names carry a suffix shared by all tests of one run,
 * so they do not collide with rows from earlier runs. Template rows and card tables are removed at
 * the end of their tests; the other rows stay.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The application database on MariaDB, through AppData.DA as the program opens it.
    /// </summary>
    public class NativeDatabaseTests
    {
        /// <summary>
        /// The field is static, so every test in the class uses the same eight hex digits during a
        /// run.
        /// </summary>
        private static readonly string Unique = Guid.NewGuid().ToString("N").Substring(0, 8);

        public NativeDatabaseTests()
        {
            NativeDatabase.EnsureReady();
            // IsOpen guards the pair so that an open database is not opened again. PreOpen must
            // come before Open.
            if (!DA.Database.IsOpen)
            {
                DA.Database.PreOpen();
                DA.Database.Open();
            }
        }

        [Fact]
        public void PreOpenAndOpenOpenTheNativeDatabaseOnMariaDB()
        {
            DA.Database.PreOpen();
            DA.Database.Open();
            Assert.True(DA.Database.IsOpen);
            Assert.Equal(DataSource.ProviderTypeEnum.MySQL, DA.Database.NativeDataSource.ProviderType);
            Assert.Equal("127.0.0.1", DA.Database.NativeDataSource.DataSourceName);
            Assert.Equal(ApplicationDatabaseStatus.UpToDate, DA.Database.UpdateDatabaseRequired());
            Assert.Equal("Administrator", DA.User.Get("admin").Name);
        }

        [Fact]
        public void ConfigValuesOfEachTypeRoundTrip()
        {
            string name = "Test" + Unique;
            // Find is false before the first Update, so that Update creates the entry.
            Assert.False(DA.Config.Find(name + "Text"));
            DA.Config.Update(name + "Text", "a value");
            DA.Config.Update(name + "Int", 42);
            DA.Config.Update(name + "Bool", true);
            DA.Config.Update(name + "Bytes", new byte[] { 1, 2, 250 });
            Assert.Equal("a value", DA.Config.GetStringValue(name + "Text"));
            Assert.Equal(42, DA.Config.GetIntValue(name + "Int"));
            Assert.True(DA.Config.GetBoolValue(name + "Bool"));
            Assert.Equal(new byte[] { 1, 2, 250 }, DA.Config.GetByteArrayValue(name + "Bytes"));
            // Search by name prefix gives the stored values as strings: the Bool entry gives
            // "True" and the Int entry gives "42".
            Assert.Equal(new[] { "True", "42" }, DA.Config.Search(name + "Bo").Concat(DA.Config.Search(name + "In")).ToArray());
            DA.Config.Update(name + "Bool", false);
            Assert.False(DA.Config.GetBoolValue(name + "Bool"));
            // A missing name reads as 0, and as an entry whose ConfigValue is empty rather than
            // null.
            Assert.Equal(0, DA.Config.GetIntValue(name + "Missing"));
            Assert.Equal(string.Empty, DA.Config.Get(name + "Missing").ConfigValue);
        }

        [Fact]
        public void ATemplateRowIsSavedListedAndReadBack()
        {
            var template = new ELBETO.AsureID.AppData.Template { Name = "Badge " + Unique, Design = new byte[] { 7, 8, 9 }, CreateBy = "admin" };
            // Add assigns TemplateID on the object passed in.
            Assert.True(DA.Template.Add(template));
            Assert.NotEqual(0, template.TemplateID);
            Assert.Contains(DA.Template.GetList(), t => t.Name == template.Name);
            ELBETO.AsureID.AppData.Template read = DA.Template.GetByName(template.Name);
            Assert.Equal(template.TemplateID, read.TemplateID);
            Assert.Equal(new byte[] { 7, 8, 9 }, read.Design);
            read.Design = new byte[] { 1 };
            // Update replaces Design, which is then read back by id. After Delete the name is no
            // longer found.
            Assert.True(DA.Template.Update(read));
            Assert.Equal(new byte[] { 1 }, DA.Template.Get(template.TemplateID).Design);
            Assert.True(DA.Template.Delete(template.TemplateID));
            Assert.False(DA.Template.FindByName(template.Name));
        }

        [Fact]
        public void AUserAndAGroupAreSavedAndRead()
        {
            DataTable groups = DA.Group.GetDataTable();
            DataRow group = groups.NewRow();
            // A group is a row in a table of the same shape as users, keyed by User ID. Data Entry
            // holds the access level as a long.
            group["User ID"] = "G" + Unique;
            group["Name"] = "Operators " + Unique;
            group["Card Printing"] = true;
            group["Data Entry"] = (long)ELBETO.AsureID.AppData.User.DataEntryAccessLevels.Add;
            groups.Rows.Add(group);
            DA.Group.UpdateRecords(groups);

            DataTable users = DA.User.GetDataTable();
            DataRow user = users.NewRow();
            user["User ID"] = "U" + Unique;
            user["Name"] = "Ann " + Unique;
            // The password is stored encoded; GetDecodedPassword below must give back "secret".
            user["Password"] = DA.User.GetEncodedPassword("secret");
            // GroupID links the user to the group row added above.
            user["GroupID"] = "G" + Unique;
            users.Rows.Add(user);
            DA.User.UpdateRecords(users);

            ELBETO.AsureID.AppData.User readUser = DA.User.Get("U" + Unique);
            Assert.Equal("Ann " + Unique, readUser.Name);
            Assert.Equal("secret", DA.User.GetDecodedPassword(readUser.Password));
            ELBETO.AsureID.AppData.User readGroup = DA.Group.Get(readUser.GroupID);
            Assert.True(readGroup.IsGroup && readGroup.CardPrintingAuth);
            Assert.Equal((long)ELBETO.AsureID.AppData.User.DataEntryAccessLevels.Add, readGroup.DataEntryAuthLevel);
            // User.Get returns null for the group's id, so groups and users are kept apart.
            Assert.Null(DA.User.Get("G" + Unique));
            // Another id with the same name counts as a clash; the user's own id does not.
            Assert.True(DA.User.IsOtherUserWithTheSameName("someone else", "Ann " + Unique));
            Assert.False(DA.User.IsOtherUserWithTheSameName("U" + Unique, "Ann " + Unique));
        }

        [Fact]
        public void TheActivityLogRecordsAnEntry()
        {
            string table = "Badges " + Unique;
            // Find is false before Add and true after it, for the same table, column, value and
            // activity type.
            Assert.False(DA.ActivityLog.Find(table, table, "Badge ID", "B1", ActivityLog.ActivityType.CardPrinted));
            Assert.True(DA.ActivityLog.Add(table, 5, "Badge ID", "B1", ActivityLog.ActivityType.CardPrinted));
            Assert.True(DA.ActivityLog.Find(table, table, "Badge ID", "B1", ActivityLog.ActivityType.CardPrinted));
        }

        /// <summary>
        /// A template named (and its table) by name with the key field "Badge ID" and "Last Name";
        /// the caller adds its other fields.
        /// </summary>
        private static CardTemplate TemplateWithBadgeAndName(string name)
        {
            var template = new CardTemplate();
            template.TemplateName = name;
            template.TableName = name;
            DataFieldManager fields = template.DataFieldManager;
            // The final argument true makes Badge ID the key field; Last Name gets false.
            fields.CreateAndAddDataField(DataFieldType.Text, "Badge ID", null, fields.DataEntryDataSource, template.TableName, string.Empty, true);
            fields.CreateAndAddDataField(DataFieldType.Text, "Last Name", null, fields.DataEntryDataSource, template.TableName, string.Empty, false);
            return template;
        }

        [Fact]
        public void ATemplatesCardTableIsCreatedAndItsRecordsKept()
        {
            CardTemplate template = TemplateWithBadgeAndName("Cards " + Unique);
            DataFieldManager fields = template.DataFieldManager;
            fields.CreateAndAddDataField(DataFieldType.Bool, "Voided", null, fields.DataEntryDataSource, template.TableName, string.Empty, false);
            fields.CreateAndAddDataField(DataFieldType.Text, "Void By", null, fields.DataEntryDataSource, template.TableName, string.Empty, false);
            fields.CreateAndAddDataField(DataFieldType.Date, "Void Date", null, fields.DataEntryDataSource, template.TableName, string.Empty, false);
            // Called after all fields are added; CardRecordTableExits then confirms that the table
            // exists.
            template.CheckForExistingTable();
            var cardDatabase = new CardDatabase(template);
            Assert.True(cardDatabase.CardRecordTableExits());
            cardDatabase.Open();
            IBindingList records = cardDatabase.VirtualRecordList;
            // Records are added as B2, A1, C3. Each AddNew starts a row, its values are set
            // through the field manager, and UpdateRecords(false) writes it.
            foreach (string[] card in new[] { new[] { "B2", "Brown" }, new[] { "A1", "Adams" }, new[] { "C3", "Clark" } })
            {
                records.AddNew();
                fields["Badge ID"].SetRawValue(fields, card[0]);
                fields["Last Name"].SetRawValue(fields, card[1]);
                cardDatabase.UpdateRecords(false);
            }

            var byName = new QueryContext();
            // Filters use the column names with underscores; Like %r% matches Brown and Clark but
            // not Adams.
            byName.FilterItems.Add(new Filter("Last_Name", Filter.Operator.Like, "%r%"));
            cardDatabase.Refresh(byName);
            Assert.Equal(new[] { "B2", "C3" }, Enumerable.Range(0, (int)cardDatabase.RecordCount).Select(i => (string)cardDatabase.GetRecordAt(i).Fields["Badge_ID"].Value));

            // Position 1 of the filtered list is C3, which is renamed Carter; VoidRecordAt(0) then
            // voids B2.
            cardDatabase.MoveToRecordPosition(1);
            fields["Last Name"].SetRawValue(fields, "Carter");
            cardDatabase.UpdateRecords(false);
            cardDatabase.VoidRecordAt(0);
            cardDatabase.Refresh(new QueryContext());
            // Unfiltered, the records are expected in the order A1, B2, C3, not the insertion
            // order, so B2 at 1 is voided and C3 at 2 reads Carter. Voiding keeps the row, so the
            // count stays 3.
            Assert.Equal(3, cardDatabase.RecordCount);
            Assert.True(cardDatabase.RecordIsVoidedAt(1));
            Assert.Equal("Carter", cardDatabase.GetRecordAt(2).Fields["Last_Name"].Value);

            ((IList)records).RemoveAt(0);
            cardDatabase.UpdateRecords(false);
            cardDatabase.Refresh(new QueryContext());
            Assert.Equal(2, cardDatabase.RecordCount);
            // The card table is dropped so that the run leaves none behind.
            cardDatabase.RemoveCardRecordTable();
        }

        /// <summary>
        /// A record edited in the grid keeps its edit when another record of a template with a
        /// photo is read before the save (reading it blanked the edited record's photo and marked
        /// the whole row unchanged, so the save wrote nothing).
        /// </summary>
        [Fact]
        public void AGridEditIsSavedAfterAnotherRecordIsRead()
        {
            CardTemplate template = TemplateWithBadgeAndName("Photos " + Unique);
            DataFieldManager fields = template.DataFieldManager;
            fields.CreateAndAddDataField(DataFieldType.Photo, "Photo", null, fields.DataEntryDataSource, template.TableName, string.Empty, false);
            template.CheckForExistingTable();
            var cardDatabase = new CardDatabase(template);
            cardDatabase.Open();
            IBindingList records = cardDatabase.VirtualRecordList;
            foreach (string id in new[] { "A1", "B2" })
            {
                records.AddNew();
                fields["Badge ID"].SetRawValue(fields, id);
                fields["Last Name"].SetRawValue(fields, "Adams");
                ((FieldImage)fields["Photo"]).SetImage(fields, new System.Drawing.Bitmap(8, 8));
                cardDatabase.UpdateRecords(false);
            }
            cardDatabase.Refresh(new QueryContext());

            cardDatabase.GetRecordAt(0);
            ((ITypedList)records).GetItemProperties(null)["Last Name"].SetValue(0, "Carter");
            // Reading record 1 before the save is the step under test.
            cardDatabase.GetRecordAt(1);
            // UpdateRecords(true) writes the pending edit; row 0 must then read back Carter.
            cardDatabase.UpdateRecords(true);
            cardDatabase.Refresh(new QueryContext());
            Assert.Equal("Carter", cardDatabase.GetRecordAt(0).Fields["Last_Name"].Value);
            cardDatabase.RemoveCardRecordTable();
        }
    }
}
