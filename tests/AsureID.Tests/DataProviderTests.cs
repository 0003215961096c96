/*
 * Tests the data-provider layer: finding providers, creating and querying a card table through
 * CardDB, the paging browsers, list and binding configuration, Oracle type naming, an LDAP field
 * binding against a local listener, the folder image provider and the XML form of a field schema.
 * The database tests create a table with a random name and drop it in a finally block, so a failed
 * assertion still removes it. Open is the shared path from a data source and record definition to
 * an opened CardDB. BindFolder plays the same part for the folder provider and builds the data set
 * that its FillData and Update work on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Data.Providers;
using Xunit;

namespace AsureID.Tests
{
    public class DataProviderTests
    {
        [Fact]
        public void ProviderManagerFindsTheProvidersByTheirAttribute()
        {
            // Providers are matched by display name, so renaming any of the four display names
            // makes this test fail.
            var names = ProviderManager.Instance.Providers.Select(p => p.DisplayName).ToList();
            Assert.Contains("AsureID MySQL Data Provider", names);
            Assert.Contains("Folder Provider", names);
            Assert.Contains("Oracle Provider", names);
            Assert.Contains("AsureID MS SQL Provider", names);
            // Setting ProviderType alone is expected to make DataProvider a MySqlProvider and to
            // give ProviderLinkInfo a name built from that provider's display name.
            var dataSource = new DataSource { ProviderType = DataSource.ProviderTypeEnum.MySQL };
            Assert.IsType<MySqlProvider>(dataSource.DataProvider);
            Assert.Equal("Link to AsureID MySQL Data Provider", dataSource.ProviderLinkInfo.ProviderName);
        }

        /// <summary>
        /// A card table made by the MySQL provider on MariaDB, written and read through CardDB
        /// the way the application tables are bound.
        /// </summary>
        [Fact]
        public void MySqlProviderCreatesACardTableAndKeepsItsRecords()
        {
            DataSource dataSource = NativeDatabase.CreateDataSource();
            // The first 8 of the 32 hex digits of a new Guid make the name unique per run, e.g.
            // "ProviderTest_3f9a0c12", so leftover or parallel tables do not collide.
            string tableName = "ProviderTest_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var definition = new CardRecordDefinition(tableName, Guid.NewGuid());
            // Only the key field gets an explicit Size of 20; LastName keeps whatever size
            // TextField defaults to.
            var key = new TextField("BadgeID", 1) { Size = 20 };
            definition.FieldDefinitions.Add(key);
            definition.FieldDefinitions.Add(new TextField("LastName", 2));
            definition.FieldDefinitions.Add(new Int64Field("Level", 3));
            definition.KeyField = key;
            IBaseProvider provider = dataSource.DataProvider;
            // Checking absence first proves that the later true comes from CreateCardRecordDB and
            // not from a leftover table.
            Assert.False(provider.CardRecordDBExists(dataSource.ConnectionString, definition));
            provider.CreateCardRecordDB(dataSource.ConnectionString, definition, null);
            try
            {
                Assert.True(provider.CardRecordDBExists(dataSource.ConnectionString, definition));
                CardDB cardDB = Open(dataSource, definition);
                // Querying page 1, 10 per page, on the empty table gives a set whose first table
                // has the columns in definition order, so the rows below are added positionally as
                // BadgeID, LastName, Level; 2L matches the Int64Field.
                CardRecordSet set = cardDB.QueryDB(1, 10, cardDB.NewQueryContext());
                set.CardDataSet.Tables[0].Rows.Add("B2", "Brown", 2L);
                set.CardDataSet.Tables[0].Rows.Add("A1", "Adams", 1L);
                set.CardDataSet.Tables[0].Rows.Add("C3", "Clark", 3L);
                cardDB.Update(set);

                // The rows were inserted B, A, C, so the order Clark, Brown, Adams can only come
                // from the descending sort in the query.
                QueryContext sorted = cardDB.NewQueryContext();
                sorted.SortingItems.Add(new SortCriteria("LastName", SortDirection.Descending));
                set = cardDB.QueryDB(1, 10, sorted);
                Assert.Equal(new[] { "Clark", "Brown", "Adams" }, set.CardRecords.Select(r => (string)r.Fields["LastName"].Value));

                QueryContext filtered = cardDB.NewQueryContext();
                filtered.FilterItems.Add(new Filter("BadgeID", Filter.Operator.Equal, "B2"));
                set = cardDB.QueryDB(1, 10, filtered);
                Assert.Single(set.CardRecords);
                // The edit goes through CardRecords, not the DataTable; the test expects Update on
                // the same set to persist it.
                set.CardRecords[0].Fields["LastName"].Value = "Baker";
                cardDB.Update(set);
                filtered = cardDB.NewQueryContext();
                // "B%" would still match Brown if the rename had not been written, so reading back
                // "Baker" proves the update reached the table.
                filtered.FilterItems.Add(new Filter("LastName", Filter.Operator.Like, "B%"));
                Assert.Equal("Baker", cardDB.QueryDB(1, 10, filtered).CardRecords.Single().Fields["LastName"].Value);

                set = cardDB.QueryDB(1, 10, filtered);
                // Delete only marks the row; Update removes it, leaving Adams and Clark, hence the
                // count of 2.
                set.CardDataSet.Tables[0].Rows[0].Delete();
                cardDB.Update(set);
                Assert.Equal(2, cardDB.QueryDB(1, 10, cardDB.NewQueryContext()).CardRecords.Count);
                cardDB.Close();
            }
            finally
            {
                // The table is dropped even when an assertion above throws; Close is skipped in
                // that case.
                provider.RemoveCardRecordDB(dataSource.ConnectionString, definition);
            }
        }

        /// <summary>A browser with pages of 3 over 5 records steps from the last record of page 1 onto page 2.</summary>
        [Fact]
        public void SimpleDbBrowserStepsOntoTheNextPage()
        {
            WithFiveRecords((cardDB, context) =>
            {
                // Page size 3 over five records: page 1 holds A1 to A3 and page 2 holds A4 and A5.
                var browser = new SimpleDbBrowser(cardDB, context, 3);
                var keys = new List<object> { browser.CurrentCardRecord.Fields["BadgeID"].Value };
                for (int i = 0; i < 4; i++)
                {
                    // The third move goes from A3, the last record of page 1, to A4, so the
                    // browser must load page 2.
                    browser.MoveToNext();
                    keys.Add(browser.CurrentCardRecord.Fields["BadgeID"].Value);
                }
                Assert.Equal(new object[] { "A1", "A2", "A3", "A4", "A5" }, keys);
            });
        }

        /// <summary>Both browsers, with pages of 3 over 5 records, move to record 4 on page 2.</summary>
        [Fact]
        public void DbBrowsersMoveToARecordOnAnotherPage()
        {
            WithFiveRecords((cardDB, context) =>
            {
                // Both browser types are driven through the same interface, so each must give the
                // same answer for the same call.
                foreach (ICardDBBrowser browser in new ICardDBBrowser[] { new SimpleDbBrowser(cardDB, context, 3), new PagingDbBrowser(cardDB, context, 3) })
                {
                    // Positions are 1-based: position 4 is A4, the first record of page 2, so the
                    // browser has to leave page 1.
                    browser.MoveToRecordPos(4);
                    Assert.Equal("A4", browser.CurrentCardRecord.Fields["BadgeID"].Value);
                }
            });
        }

        /// <summary>A MySQL card table holding A1 to A5, opened through CardDB with a context sorted by BadgeID.</summary>
        private static void WithFiveRecords(Action<CardDB, QueryContext> test)
        {
            DataSource dataSource = NativeDatabase.CreateDataSource();
            var definition = new CardRecordDefinition("BrowserTest_" + Guid.NewGuid().ToString("N").Substring(0, 8), Guid.NewGuid());
            var key = new TextField("BadgeID", 1) { Size = 20 };
            definition.FieldDefinitions.Add(key);
            definition.KeyField = key;
            IBaseProvider provider = dataSource.DataProvider;
            provider.CreateCardRecordDB(dataSource.ConnectionString, definition, null);
            try
            {
                CardDB cardDB = Open(dataSource, definition);
                CardRecordSet set = cardDB.QueryDB(1, 10, cardDB.NewQueryContext());
                for (int i = 1; i <= 5; i++)
                    set.CardDataSet.Tables[0].Rows.Add("A" + i);
                cardDB.Update(set);
                // A fresh context sorted ascending by BadgeID makes the browser order A1 to A5
                // whatever order the table returns.
                QueryContext context = cardDB.NewQueryContext();
                context.SortingItems.Add(new SortCriteria("BadgeID", SortDirection.Ascending));
                test(cardDB, context);
                cardDB.Close();
            }
            finally
            {
                provider.RemoveCardRecordDB(dataSource.ConnectionString, definition);
            }
        }

        /// <summary>
        /// Builds a CardDBLink with one provider link and records each binding twice: in the link's
        /// lists and in the provider config. keyName must name a field of the definition. The
        /// caller must Close the returned CardDB.
        /// </summary>
        internal static CardDB Open(DataSource dataSource, CardRecordDefinition definition, string keyName = "BadgeID")
        {
            var link = new CardDBLink(definition);
            IProviderConfig config = dataSource.ProviderConfig;
            ProviderLinkInfo providerLink = dataSource.ProviderLinkInfo;
            link.ProviderLinks.Add(providerLink);
            // The key node binding joins the table's key column, path [table, key], to the same
            // key under the template name.
            var node = new NodeLinkInfo { DataItemPath = new[] { definition.Name, keyName }, LinkingInfo = new[] { ProviderConfig.AsureTemplateName, keyName } };
            providerLink.NodeLinks.Add(node);
            config.SetNodeBinding(node.DataItemPath, node.LinkingInfo);
            // Every field, the key included, gets a data link whose path is [table, field].
            foreach (IDataFieldDefinition field in definition.FieldDefinitions)
            {
                var data = new DataLinkInfo { FieldName = field.Name, LinkPath = new[] { definition.Name, field.Name } };
                providerLink.DataLinks.Add(data);
                config.SetDataBinding(data.FieldName, data.LinkPath);
            }
            config.SetBindingKey(keyName, new[] { definition.Name, keyName });
            // The config is saved only after every Set call, so the stored text holds all
            // bindings; saving earlier would drop the later ones.
            providerLink.ProviderConfig = config.SaveConfig();
            providerLink.Schema = config.Schema;
            var cardDB = new CardDB(definition, link);
            // Open must come before QueryDB; the tests call Close on the success path.
            cardDB.Open();
            return cardDB;
        }

        [Fact]
        public void AListOnAnotherTableCanBeDefinedAfterTheKeyTableIsBound()
        {
            var config = (ProviderConfig)NativeDatabase.CreateDataSource().ProviderConfig;
            // The key table "Template" is bound first; the list is then defined on the separate
            // table "Config".
            config.SetNodeBinding(new[] { "Template", "Name" }, new[] { ProviderConfig.AsureTemplateName, "Name" });
            config.SetListDefinition(new[] { "Config" }, "ConfigName", "ConfigValue");
            // Assert.Single requires exactly one list, and its display column is the third
            // argument, ConfigValue.
            Assert.Equal("ConfigValue", Assert.Single(config.ListLinkInfo.Values).DisplayItem);
        }

        /// <summary>A list keeps its value and display columns through its saved configuration (loading swapped them).</summary>
        [Fact]
        public void AListKeepsItsValueAndDisplayColumnsThroughTheSavedConfiguration()
        {
            var config = (ProviderConfig)NativeDatabase.CreateDataSource().ProviderConfig;
            config.SetNodeBinding(new[] { "Template", "Name" }, new[] { ProviderConfig.AsureTemplateName, "Name" });
            config.SetListDefinition(new[] { "Config" }, "ConfigName", "ConfigValue");
            // The config saves and reloads itself, so the assertion sees only what survives the
            // saved text.
            config.LoadConfig(config.SaveConfig());
            ListLinkInfo list = Assert.Single(config.ListLinkInfo.Values);
            // Value and display are compared together, so a swap of the two columns fails even
            // though both names are still present.
            Assert.Equal(new[] { "ConfigName", "ConfigValue" }, new[] { list.ValueItem, list.DisplayItem });
        }

        /// <summary>The Oracle provider gives a Unicode string column the national type nvarchar2 (it gave varchar2, an ANSI column).</summary>
        [Fact]
        public void OracleNamesAUnicodeStringColumnWithTheNationalType()
        {
            // The converter is looked up by its full name via reflection; if the type or method is
            // renamed, GetType or GetMethod returns null and the test fails with a
            // NullReferenceException.
            Type converter = typeof(OracleProvider).Assembly.GetType("ELBETO.AsureID.Data.Providers.OracleDBTypeConverter");
            // DbTypeToSqlStr is invoked as a static method, hence the null target.
            Assert.Equal("nvarchar2", converter.GetMethod("DbTypeToSqlStr").Invoke(null, new object[] { DbType.String }));
        }

        /// <summary>
        /// Binding a field of the LDAP table a node binding named reads its attributes from the
        /// configured directory (the table's schema had no search root and asked none).
        /// </summary>
        [Fact]
        public void LdapFieldBindingReadsTheConfiguredDirectory()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the LDAP path.
            var directory = new TcpListener(IPAddress.Loopback, 0);
            directory.Start();
            // Stays null until the accept is set up, so the finally block can tell whether there
            // is a client to close.
            System.Threading.Tasks.Task<TcpClient> asked = null;
            try
            {
                // A directory that refuses every bind: it answers the first request (the bind, its
                // message ID at byte 4) with invalidCredentials.
                asked = directory.AcceptTcpClientAsync().ContinueWith(t =>
                {
                    NetworkStream stream = t.Result.GetStream();
                    var request = new byte[256];
                    // A single read of up to 256 bytes takes the bind request; its byte 4 is
                    // echoed into the reply.
                    stream.Read(request, 0, request.Length);
                    stream.Write(new byte[] { 0x30, 0x0c, 0x02, 0x01, request[4], 0x61, 0x07, 0x0a, 0x01, 0x31, 0x04, 0x00, 0x04, 0x00 }, 0, 14);
                    // The accepted client is returned so the finally block can close the
                    // directory's end.
                    return t.Result;
                });
                // The config LdapProvider makes (the provider itself needs OLE DB, which Mono lacks).
                var config = new LdapProviderConfig(new LdapParms("LDAP://127.0.0.1:" + ((IPEndPoint)directory.LocalEndpoint).Port + "/dc=example", "", "", "Anonymous", 10, "person", "uid"));
                config.SetNodeBinding(new[] { "person", "uid" }, new[] { ProviderConfig.AsureTemplateName, "uid" });
                // Binding the uid field makes the config contact the directory; the refused bind
                // comes back as an exception.
                Exception refused = Assert.ThrowsAny<Exception>(() => config.SetDataBinding("uid", new[] { "person", "uid" }));
                // The wait proves the listener got a connection, so the exception came from the
                // directory's reply and not from a local failure.
                Assert.True(asked.Wait(5000));
                Assert.Equal("Invalid Credentials", refused.Message);
            }
            finally
            {
                // Closing the directory's end lets the client connection's reader thread end by
                // itself; left open, the connection's finalizer aborts that thread in its read.
                if (asked != null && asked.Wait(5000))
                    asked.Result.Close();
                // The listener is stopped after the accepted client is closed.
                directory.Stop();
            }
        }

        [Fact]
        public void FolderProviderFillsTheImagesOfAFolder()
        {
            // A unique temp folder per run keeps image files of other runs out of the assertions.
            string folder = Path.Combine(Path.GetTempPath(), "asureid-folder-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // A 4x3 bitmap is saved as PNG for A1 and as JPEG for C3; B2 gets no file, and the
                // .jpg case shows that the extension is not fixed.
                using (var image = new Bitmap(4, 3))
                {
                    image.Save(Path.Combine(folder, "A1.png"), ImageFormat.Png);
                    image.Save(Path.Combine(folder, "C3.jpg"), ImageFormat.Jpeg);
                }
                var dataSource = new DataSource(DataSource.ProviderTypeEnum.Folder) { FolderPath = folder, FolderImageFieldName = "Photo", FolderKeyFieldName = "BadgeID" };
                DataSet data;
                IBaseProvider provider = BindFolder(dataSource, out data);
                DataTable fields = data.Tables[0];
                foreach (string badge in new[] { "A1", "B2", "C3" })
                    fields.Rows.Add(badge, null, false);
                provider.FillData(data, 0, 3, null, false, true);

                // Column 2 is the exists flag: A1 and C3 have files, B2 has none, giving true,
                // false, true.
                Assert.Equal(new[] { true, false, true }, fields.Rows.Cast<DataRow>().Select(r => (bool)r[2]));
                // The bytes filled into Photo must decode back to the saved 4x3 image.
                using (var loaded = Image.FromStream(new MemoryStream((byte[])fields.Rows[0]["Photo"])))
                    Assert.Equal(new Size(4, 3), loaded.Size);
            }
            finally
            {
                // Recursive delete removes the images along with the folder.
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The photo of a record that has no file yet is written into the folder (on Mono it went
        /// beside the folder, named with the folder and a backslash).
        /// </summary>
        [Fact]
        public void FolderProviderWritesANewPhotoIntoTheFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "asureid-folder-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // FolderImageFormat PNG decides the extension of the written file, so B2 becomes
                // B2.png.
                var dataSource = new DataSource(DataSource.ProviderTypeEnum.Folder) { FolderPath = folder, FolderImageFieldName = "Photo", FolderKeyFieldName = "BadgeID", FolderImageFormat = DataSource.ImageFormat.PNG };
                DataSet data;
                IBaseProvider provider = BindFolder(dataSource, out data);
                DataTable fields = data.Tables[0];
                using (var image = new Bitmap(4, 3))
                using (var png = new MemoryStream())
                {
                    image.Save(png, ImageFormat.Png);
                    // The row carries PNG bytes and a false exists flag, so the provider sees a
                    // photo with no file yet.
                    fields.Rows.Add("B2", png.ToArray(), false);
                }
                provider.Update(data, false);

                // The folder must hold exactly one file, B2.png, directly inside it.
                Assert.Equal(new[] { Path.Combine(folder, "B2.png") }, Directory.GetFiles(folder));
                // After Update, the row's exists flag is set to true.
                Assert.True((bool)fields.Rows[0][2]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Binds the folder's provider with BadgeID as its key and Photo as its image, and gives
        /// the card record set it fills: BadgeID, Photo and the photo-exists flag.
        /// </summary>
        private static IBaseProvider BindFolder(DataSource dataSource, out DataSet data)
        {
            IBaseProvider provider = dataSource.DataProvider;
            IProviderConfig config = provider.ProviderConfig;
            // "#FOLDER#" stands for the folder's table in every binding path; BadgeID is bound to
            // the template key.
            config.SetNodeBinding(new[] { "#FOLDER#", "BadgeID" }, new[] { ProviderConfig.AsureTemplateName, "BadgeID" });
            config.SetDataBinding("Photo", new[] { "#FOLDER#", "Photo" });
            config.SetBindingKey("BadgeID", new[] { "#FOLDER#", "BadgeID" });
            // Bind takes the config only after all three bindings are saved into it.
            provider.Bind(dataSource.ConnectionString, config.SaveConfig(), null);

            // The data set and table names come from BaseAdapter, so the provider can find the
            // table it fills.
            data = new DataSet(BaseAdapter.CardRecordDataSetName);
            DataTable fields = data.Tables.Add(BaseAdapter.CardRecordTableName);
            fields.Columns.Add("BadgeID", typeof(string));
            fields.Columns.Add("Photo", typeof(byte[]));
            // The flag column name is the image field name plus the BaseAdapter suffix; its index
            // 2 is what the tests read.
            fields.Columns.Add("Photo" + BaseAdapter.IMAGE_EXITS_SUFFIX, typeof(bool));
            return provider;
        }

        /// <summary>
        /// A field schema of a unique column is written and read back unique (the flag was lost).
        /// </summary>
        [Fact]
        public void AFieldSchemaKeepsItsUniqueFlagThroughXml()
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(DataFieldSchema));
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, new DataFieldSchema { Name = "BadgeID", DataType = DbType.String, IsUnique = true });
                // The stream is rewound after writing; otherwise Deserialize would start reading
                // at its end.
                stream.Position = 0;
                DataFieldSchema read = (DataFieldSchema)serializer.Deserialize(stream);
                Assert.Equal("BadgeID", read.Name);
                Assert.True(read.IsUnique);
            }
        }
    }
}
