using System;
using System.Data;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using ELBETO.AsureID.Data.Providers.Exceptions;

namespace ELBETO.AsureID.Data.Providers
{
    public class BindingInfoDictionary : Dictionary<string, BindingInfo> { }
    public class FolderLinkInfoDictionary : Dictionary<string, FolderLinkInfo> { }
    public class ListLinkInfoDictionary : Dictionary<string, ListLinkInfo> { }
    /// <summary>
    /// Maps the detail table name to its link, so each master holds at most one link per detail
    /// table.
    /// </summary>
    public class MasterDetailDictionary : Dictionary<string, MasterDetailInfo> { }
    /// <summary>
    /// Maps the master table name to its details.
    /// </summary>
    public class FolderRelationshipDictionary : Dictionary<string, MasterDetailDictionary> { }

    public class TableRelationship
    {
        string m_masterTable;
        string m_masterColumn;
        string m_detailTable;
        string m_detailColumn;

        public TableRelationship(string masterTable, string masterColumn, string detailTable,
            string detailColumn)
        {
            m_masterTable = masterTable;
            m_masterColumn = masterColumn;
            m_detailTable = detailTable;
            m_detailColumn = detailColumn;
        }

        public string MasterTable
        {
            get { return m_masterTable; }
            set { m_masterTable = value; }
        }

        public string MasterColumn
        {
            get { return m_masterColumn; }
            set { m_masterColumn = value; }
        }

        public string DetailTable
        {
            get { return m_detailTable; }
            set { m_detailTable = value; }
        }

        public string DetailColumn
        {
            get { return m_detailColumn; }
            set { m_detailColumn = value; }
        }
    }

    public class TableRelationshipDic : Dictionary<string, List<TableRelationship>> { }

    /// <summary>
    /// This class is used to configure a data provider to use a database.
    /// </summary>
    public partial class ProviderConfig : IProviderConfig
    {
        #region Internal Fields

        // Provider general parameters
        protected string m_connString = null;
        protected string m_dbUser = null;
        protected string m_dbName = null;
        protected string m_tableSchema = null;
        protected DatabaseTableSchemaCollection _databaseTables = null;
        // Key = table path
        public const string AsureTemplateName = @"$$ASUREID_TEMPLATE$$";
        #endregion

        #region Properties
        public string TableSchema
        {
            get { return m_tableSchema; }
            set { m_tableSchema = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Obtains the Database Connection String.
        /// </summary>
        public string ConnectionString
        {
            get { return m_connString; }
            set { m_connString = value; }
        }
        public bool SchemaLoaded()
        {
            return (this._databaseTables != null);
        }
        /// <summary>
        /// The schema is loaded from the database on first read and then cached. Setting it to null
        /// forces a reload on the next read.
        /// </summary>
        public DatabaseTableSchemaCollection Schema
        {
            get {
                if (this._databaseTables == null) {
                    this._databaseTables = GetProviderSchema(m_tableSchema);
                }
                return this._databaseTables;
            }
            set {
                this._databaseTables = value;
            }
        }
        /// <summary>
        /// Generates a string of type XML with the provider configuration.
        /// </summary>
        /// <returns>A string of type XML with the provider configuration</returns>
        public string SaveConfig()
        {
            // An empty connection string is rejected first, since saving checks everything against
            // the live database.
            if (String.IsNullOrEmpty(m_connString)) {
                throw new ProviderException("The configuration cannot be saved: The connection string was not configured", null);
            }
            StringWriter xmlConfig = new StringWriter();
            XmlTextWriter txtWriter = new XmlTextWriter(xmlConfig);

            try {
                // Check the consistency of the configuration before save it
                CheckRelationships();

                // General configuration
                txtWriter.WriteStartDocument();
                txtWriter.WriteStartElement("sqlprovider");

                // Tables - Fields
                txtWriter.WriteStartElement("tables");
                // The schema is loaded here if it is not cached yet, because every table and
                // column below is checked against it. A missing one stops the save with an
                // exception.
                if (this._databaseTables == null) {
                    this._databaseTables = GetProviderSchema(m_tableSchema);
                }
                foreach(var link in this.m_folders) {
                    // Get the table
                    // Write a <table></table> element
                    string tableName = link.Key;
                    // Keys have the form "table.column". They let each column be written only once
                    // per table, even when it is both a field binding and one side of a
                    // relationship.
                    var firstLevelLinks = new List<string>();
                    if (_databaseTables.ContainsKey(link.Key) == false) {
                        throw new ProviderException(
                            String.Format("The table {0} could not be found in the database.",
                                link.Key), null);
                    }
                    txtWriter.WriteStartElement(@"table");
                    // Write the table name element: <name></name>
                    txtWriter.WriteStartElement(@"name");
                    txtWriter.WriteCData(tableName);
                    txtWriter.WriteEndElement();

                    // Write the <column></column> elements in the column collection
                    // foreach column link in the table
                    foreach(var fieldLink in this.m_folders[tableName].BindingInfo) {
                        // Get the Column Name
                        string columnName = fieldLink.Value.FieldName;
                        var relLvl1 = string.Format("{0}.{1}", link.Key, fieldLink.Value.FieldName);
                        if (firstLevelLinks.Contains(relLvl1) == false) {
                            firstLevelLinks.Add(relLvl1);
                            if (_databaseTables[link.Key].DataFields.ContainsKey(columnName) == false) {
                                throw new DataBindingException(String.Format("Configuration Error: The column {0} in the table {1} could not be found in the database.",
                                    columnName, link.Key), fieldLink.Value.LinkName, fieldLink.Value.TableName,
                                    fieldLink.Value.LinkName);
                            }

                            // Get the Data Field Schema
                            DataFieldSchema ci = _databaseTables[link.Key].DataFields[columnName];
                            // Write binding information
                            if (ci != null) {
                                WriteBindingInfo(ci, txtWriter, fieldLink.Value.FieldName, fieldLink.Value.LinkName,
                                       fieldLink.Value.BindingToKey, false, true);
                            }
                        }
                    }
                    // A relationship is written under the current table whether that table is its
                    // master or its detail. When it is the detail, the master and detail sides are
                    // swapped, so masterColumn always refers to a column of the current table.
                    foreach(var masterDetail in this.m_relationship) {
                        foreach(var detailDic in masterDetail.Value) {
                            bool isMaster = masterDetail.Key.Equals(link.Key);
                            bool isDetail = detailDic.Value.DetailTableName.Equals(link.Key);
                            string theTable = isMaster ? masterDetail.Key : 
                                              isDetail ? detailDic.Value.DetailTableName : null;
                            string masterColumn = isMaster ? detailDic.Value.MasterColumnName :
                                                  isDetail ? detailDic.Value.DetailColumnName : null;
                            string detailColumn = isMaster ? detailDic.Value.DetailColumnName : 
                                                  isDetail ? detailDic.Value.MasterColumnName : null;
                            string detailTable = isMaster ? detailDic.Value.DetailTableName :
                                                 isDetail ? masterDetail.Key : null;
                            // Links to the template pseudo-table are never written as columns,
                            // because that table has no schema in the database.
                            if (theTable != null && theTable.Equals(link.Key) &&
                                detailTable.Equals(AsureTemplateName)==false) {
                                if (_databaseTables.ContainsKey(detailTable) == false) {
                                    throw new NodeBindingException(String.Format("Configuration Error: The table {0} could not be found in the database.",
                                        detailTable), theTable, masterColumn, detailColumn,
                                        detailTable);
                                }
                                var relLvl1 = string.Format("{0}.{1}", detailTable, detailColumn);
                                // If the same column was already written as a plain field binding,
                                // it is skipped here, so the column element is not duplicated.
                                if (firstLevelLinks.Contains(relLvl1) == false) {
                                    if (_databaseTables[theTable].DataFields.ContainsKey(masterColumn) == false) {
                                        throw new NodeBindingException(
                                            String.Format("Configuration Error: The column {0} in the table {1} could not be found in the database.",
                                            masterColumn, detailTable), theTable, masterColumn, detailTable, detailColumn);
                                    }

                                    // Get the Data Field Schema
                                    DataFieldSchema ci = _databaseTables[theTable].DataFields[masterColumn];
                                    // Write binding information
                                    if (ci != null) {
                                        // The linked name is "detailTable.detailColumn". For
                                        // example, a link to table B, column Id is written as
                                        // "B.Id".
                                        WriteBindingInfo(ci, txtWriter, masterColumn,
                                            string.Format("{0}.{1}", detailTable, detailColumn),
                                           false, true, detailDic.Value.IsTemplateField);
                                    }
                                }
                            }
                        }
                    }
                    // Close the column collection element
                    txtWriter.WriteEndElement();
                }
                // End the <tables> element
                txtWriter.WriteEndElement();

                // Write the relationships
                txtWriter.WriteStartElement(@"relationships");

                foreach(var masterDetail in this.m_relationship) {
                    foreach(var detailDic in masterDetail.Value) {
                        string masterTable = masterDetail.Key;
                        string detailTable = detailDic.Value.DetailTableName;
                        string masterColumn = detailDic.Value.MasterColumnName;
                        string detailColumn = detailDic.Value.DetailColumnName;
                        // The template pseudo-table name is never checked against the database.
                        // Only real tables and columns on each side must exist.
                        if (masterTable.Equals(AsureTemplateName) == false) {
                            if (_databaseTables.ContainsKey(masterTable) == false) {
                                throw new NodeBindingException(String.Format("Configuration Error: The table {0} included in the relashinships could not be found in the database.",
                                    masterTable), masterTable, masterColumn, detailTable, detailColumn);
                            }
                            if (_databaseTables[masterTable].DataFields.ContainsKey(masterColumn) == false) {
                                throw new NodeBindingException(
                                    String.Format("Configuration Error: The column {0} in the table {1} included in the relationship could not be found in the database.",
                                    masterColumn, masterTable), masterTable, masterColumn, detailTable, detailColumn);
                            }
                        }
                        if (detailTable.Equals(AsureTemplateName) == false) {
                            if (_databaseTables.ContainsKey(detailTable) == false) {
                                throw new NodeBindingException(String.Format("Configuration Error: The table {0} included in the relashinships could not be found in the database.",
                                    detailTable), masterTable, masterColumn, detailTable, detailColumn);
                            }
                            if (_databaseTables[detailTable].DataFields.ContainsKey(detailColumn) == false) {
                                throw new NodeBindingException(
                                    String.Format("Configuration Error: The column {0} in the table {1} included in the relationship could not be found in the database.",
                                    detailColumn, detailTable), masterTable, masterColumn, detailTable, detailColumn);
                            }
                        }
                        // Write the relationship
                        // Start the "relationship" element            
                        txtWriter.WriteStartElement(@"relationship");
                        txtWriter.WriteAttributeString(@"master_table", masterTable);
                        txtWriter.WriteAttributeString(@"master_column", masterColumn);
                        txtWriter.WriteAttributeString(@"detail_table", detailTable);
                        txtWriter.WriteAttributeString(@"detail_column", detailColumn);
                        // End the "relationship" element            
                        txtWriter.WriteEndElement();
                    }
                }
                // End the </relationships> element
                txtWriter.WriteEndElement();

                // Write the Lists
                txtWriter.WriteStartElement(@"lists");
                foreach(var pair in this.m_lists) {
                    if (_databaseTables.ContainsKey(pair.Value.FolderPath) == false) {
                        throw new ListBindingException(String.Format("Configuration Error: The table {0} included in the relashinships could not be found in the database.",
                                        pair.Value.FolderPath), pair.Value.FolderPath, pair.Value.ValueItem);
                    }
                    txtWriter.WriteStartElement(@"list");
                    txtWriter.WriteAttributeString(@"folder_path", pair.Value.FolderPath);
                    txtWriter.WriteAttributeString(@"display_item", pair.Value.DisplayItem);
                    txtWriter.WriteAttributeString(@"value_item", pair.Value.ValueItem);
                    txtWriter.WriteEndElement();
                }
                // End the </lists> element
                txtWriter.WriteEndElement();
                //Close the sqlprovider element
                txtWriter.WriteEndElement();

                // End the file
                txtWriter.WriteEndDocument();
            }
            catch(ProviderException ex) {
                // This rethrows ProviderException and its subclasses unchanged, so they are not
                // wrapped as XML errors below. Other exception types pass through without being
                // wrapped.
                throw ex;
            }
            catch(XmlException ex) {
                throw new ProviderException(@"An error occurred trying to save the xml configuration.", ex);
            }
            finally {
                // Close the text Writer
                txtWriter.Close();
            }

            return xmlConfig.ToString();
        }


        /// <summary>
        /// Reset the configuration and loads the provider configuration from an xml configuration string.
        /// </summary>
        /// <param name="config">Xml configuration string.</param>
        public void LoadConfig(string config)
        {
            // Clean the configuration
            m_folders.Clear();
            m_lists.Clear();
            m_relationship.Clear();

            StringReader strReader = new StringReader(config);
            XmlDocument xmlConfig = new XmlDocument();
            // Setting a null resolver stops external entities and DTDs from being fetched while
            // the XML is parsed.
            xmlConfig.XmlResolver = null;
            // Load runs outside the try block. A parse failure here escapes as a raw XmlException
            // instead of being wrapped in ProviderException.
            xmlConfig.Load(strReader);
            try {
                XmlNode rootNode = xmlConfig.DocumentElement;
                XmlNode node = null;

                // Reads the tables information
                foreach(XmlNode tableNode in rootNode.SelectNodes(@"tables/table")) {
                    string tablename;
                    node = tableNode.SelectSingleNode("./name");
                    if (node == null) {
                        throw new ProviderException(@"An error ocurred reading the node ""tables/table"" in the xml configuration file", null);
                    }
                    // The table name must be the first child of <name> and must be a CDATA
                    // section, the way SaveConfig writes it. Any other node type gives null here
                    // and a NullReferenceException.
                    tablename = (node.ChildNodes[0] as XmlCDataSection).Data;
                    // A table that appears twice in the XML makes Add throw ArgumentException.
                    m_folders.Add(tablename, new FolderLinkInfo(tablename));

                    foreach(XmlNode colNode in tableNode.SelectNodes("./column")) {
                        node = colNode.SelectSingleNode("./name");
                        string columnname;
                        string linkedName;
                        bool readonlyField;
                        bool keyField;
                        bool linksToKeyField;
                        bool compute;
                        bool relationship;
                        bool linkedToTemplate;
                        DbType dbType;
                        int precision = 0;
                        int scale = 0;
                        if (node == null) {
                            throw new ProviderException(String.Format(@"An error ocurred reading the node ""tables/table[{0}]/columns/name"" in the xml configuration file", tablename), null);
                        }
                        // Get the attributes for the node
                        readonlyField = node.Attributes[@"read_only"] != null;
                        keyField = node.Attributes[@"key"] != null;
                        linksToKeyField = node.Attributes[@"links_to_key_field"] != null;
                        compute = node.Attributes[@"compute"] != null;
                        relationship = node.Attributes[@"relationship"] != null;
                        // A column that is not part of a relationship is always treated as linked
                        // to the template.
                        linkedToTemplate = (relationship == false || node.Attributes[@"linked_to_template"] != null);
                        // db_type is required. A missing attribute throws NullReferenceException,
                        // and the text is turned back into a DbType by the subclass override.
                        dbType = StrToDbType(node.Attributes[@"db_type"].Value);
                        XmlAttribute pposition = node.Attributes[@"precision"];
                        if (pposition != null) {
                            scale = Convert.ToInt32(pposition.Value);
                        }
                        // Get the scale and the precition parameters Just If the DbType is VarNumeric
                        if (dbType == DbType.VarNumeric) {
                            // Get the scale parameter
                            XmlAttribute sposition = node.Attributes[@"scale"];
                            if (sposition != null) {
                                precision = Convert.ToInt32(sposition.Value);
                            }
                        }

                        // Obtiene el nombre de la columna
                        columnname = (node.ChildNodes[0] as XmlCDataSection).Data;

                        // Get the linked name to the datasource file
                        node = colNode.SelectSingleNode("./linkedname");
                        if (node == null) {
                            throw new ProviderException(String.Format(@"An error ocurred reading the node ""tables/table[{0}]/columns/linkedname"" in the xml configuration file", tablename), null);
                        }
                        linkedName = (node.ChildNodes[0] as XmlCDataSection).Data;

                        // Create a new binding info
                        BindingInfo bInfo = new BindingInfo(linkedName, tablename, columnname, dbType, precision, scale,
                            keyField, readonlyField, linksToKeyField, compute,
                            relationship, linkedToTemplate);
                        // Add the column mapping info to a column info placeholder
                        m_folders[tablename].BindingInfo.Add(linkedName, bInfo);
                    }
                }
                // Get the table relationship in the config file
                foreach(object rnode in rootNode.SelectNodes(@"relationships/relationship")) {
                    // Selecting "." returns the node itself, so this check never fails for an
                    // element from the list above.
                    XmlNode rInfoNode = ((XmlNode)rnode).SelectSingleNode(@".");
                    if (rInfoNode != null) {
                        // All four attributes are required. A missing one throws
                        // NullReferenceException, which is not wrapped in ProviderException.
                        string masterFolderName = rInfoNode.Attributes[@"master_table"].Value;
                        string detailFolderName = rInfoNode.Attributes[@"detail_table"].Value;
                        string masterFieldName = rInfoNode.Attributes[@"master_column"].Value;
                        string detailFieldName = rInfoNode.Attributes[@"detail_column"].Value;

                        if (m_relationship.ContainsKey(masterFolderName)) {
                            // Each master keeps at most one link per detail table. A second
                            // relationship between the same pair makes Add throw.
                            m_relationship[masterFolderName].Add(detailFolderName, new MasterDetailInfo(masterFieldName, detailFolderName, detailFieldName));
                        }
                        else {
                            MasterDetailDictionary mdd = new MasterDetailDictionary();
                            mdd.Add(detailFolderName, new MasterDetailInfo(masterFieldName, detailFolderName, detailFieldName));
                            m_relationship.Add(masterFolderName, mdd);
                        }
                    }
                }
                foreach(object rnode in rootNode.SelectNodes(@"lists/list")) {
                    XmlNode rInfoNode = ((XmlNode)rnode).SelectSingleNode(@".");
                    if (rInfoNode != null) {
                        string folderName = rInfoNode.Attributes[@"folder_path"].Value;
                        string dispItem = rInfoNode.Attributes[@"display_item"].Value;
                        string valueItem = rInfoNode.Attributes[@"value_item"].Value;
                        // Lists are keyed on load as "table.valueColumn". A second list on the
                        // same table and value column is rejected.
                        string key = string.Format("{0}.{1}", folderName, valueItem);
                        if (m_lists.ContainsKey(key)) {
                            throw new ProviderException(
                                String.Format("The folder {0} is is already been linked to a list field",
                                folderName), null);
                        }
                        m_lists.Add(key, new ListLinkInfo(folderName, valueItem, dispItem));
                    }
                }
            }
            catch(ProviderException ex) {
                // This rethrows ProviderException unchanged, so the general XML error wrapper
                // below does not hide the specific message.
                throw ex;
            }
            catch(XmlException ex) {
                throw new ProviderException(@"An error ocurred reading from the xml configuration file", ex);
            }
            finally {
                strReader.Close();
            }
        }
        /// <summary>
        /// Delete the Link between a folder and a table
        /// </summary>
        /// <param name="dataFolderPath">The data folder path.</param>
        /// <returns>True if the link was removed.</returns>
        public bool DeleteLinkFolder(string[] dataFolderPath)
        {
            // Folders are flat, so a path must have exactly one part, the table name.
            if (dataFolderPath.Length!=1) {
                throw new Exception();
            }
            // Only the folder entry is removed. Relationships and lists that name the table stay
            // in place.
            return m_folders.Remove(dataFolderPath[0]);
        }

        /// <summary>
        /// Delete a binding information.
        /// </summary>
        /// <param name="dataItemPath">The data item path.</param>
        /// <returns>Always false.</returns>
        public bool DeleteBinding(string[] dataItemPath)
        {
            return false;
        }

        #region Database User name
        public string DbUser
        {
            get { return m_dbUser; }
        }
        #endregion

        #region FolderLinkInfo
        /// <summary>
        /// Gets the folderLinkInfo for the folder given
        /// </summary>
        /// <value>The <see cref="ELBETO.AsureID.Data.Providers.FolderLinkInfo"/>.</value>
        /// <param name="tableName">Table Name.</param>
        /// <returns>The binging information</returns>
        public FolderLinkInfo this[string tableName]
        {
            get
            {
                FolderLinkInfo fl = null;
                if (m_folders.TryGetValue(tableName, out fl))
                {
                    return fl;
                }
                return null;
            }
        }
        #endregion

        #region BindingInfo
        /// <summary>
        /// Gets the binding info for the folder and name given
        /// </summary>
        /// <param name="tableName">Directory path where the BindingInfo is set</param>
        /// <param name="name">Name of the BindingInfo</param>
        /// <returns>The binging information</returns>
        public BindingInfo this[string tableName, string name]
        {
            get
            {
                FolderLinkInfo fl = null;
                BindingInfo bi = null;
                if (m_folders.TryGetValue(tableName, out fl))
                {
                    bi = fl[name];
                }
                return bi;
            }
        }
        #endregion

        #region FolderLinkInfo
        /// <summary>
        /// Gets the folderLinkInfo for all the folders
        /// </summary>
        /// <value>The <see cref="ELBETO.AsureID.Data.Providers.FolderLinkInfoDictionary"/>.</value>
        public FolderLinkInfoDictionary FolderLinkInfo
        {
            get
            {
                return this.m_folders;
            }
        }
        #endregion

        #region FolderRelationship
        /// <summary>
        /// Gets the folderRelationship.
        /// </summary>
        /// <value>The <see cref="ELBETO.AsureID.Data.Providers.FolderRelationshipDictionary"/>.</value>
        public FolderRelationshipDictionary Relationship
        {
            get
            {
                return this.m_relationship;
            }
        }
        #endregion

        #region ListLinkInfo
        public ListLinkInfoDictionary ListLinkInfo
        {
            get
            {
                return m_lists;
            }
        }
        #endregion
        #endregion

        #region Protected Methods
        /// <summary>
        /// Transform from a string to a DbType value, this function must be override in a child class in
        /// order to work properly.
        /// </summary>
        /// <param name="dbType">Database type in string format.</param>
        /// <returns>Database type in DbType format.</returns>
        protected virtual DbType StrToDbType(string dbType) { return DbType.String; }

        /// <summary>
        /// Transform from a DbType to a String value, this function must be override in a child class 
        /// in order to work properly.
        /// </summary>
        /// <param name="dbType">Database type in DbType format.</param>
        /// <returns>Database type in string format.</returns>
        protected virtual string DbTypeToSqlStr(DbType dbType) { return string.Empty; }

        /// <summary>
        /// This function can be overridden in a child class in order to write in the stream
        /// custom attributes that depend on the data source.
        /// </summary>
        /// <param name="attributeName">Attribute name.</param>
        /// <param name="txtWriter">Text Stream.</param>
        protected virtual void WriteAttribute(string attributeName, ref XmlTextWriter txtWriter) { }

        /// <summary>
        /// This function can be overridden in a child class in order to read from the configuration
        /// custom attributes that depend on the data source.
        /// </summary>
        /// <param name="attributeName">Attribute name.</param>
        /// <param name="node">Xml node that holds the attribute.</param>
        protected virtual void ReadAttribute(string attributeName, XmlNode node) { }

        /// <summary>
        /// Register a binding information between a template record and a column of a table.
        /// </summary>
        /// <param name="name">Name of the template record.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="fieldName">Name of the column.</param>
        /// <param name="keyField">True if the template record is the template key.</param>
        protected void AddBinding(string name, string tableName, string fieldName, bool keyField)
        {
            //Validate the table and field in the database
            if (_databaseTables == null) {
                _databaseTables = GetProviderSchema(m_tableSchema);
            }
            if (_databaseTables.ContainsKey(tableName) == false) {
                throw new ProviderException(
                    String.Format("The table {0} could not be found in the database.", tableName), null);
            }
            // The configured schema name is stored on the table schema before its columns are
            // checked.
            _databaseTables[tableName].TableSchema = m_tableSchema;
            if (_databaseTables[tableName].DataFields.ContainsKey(fieldName) == false) {
                throw new ProviderException(
                    String.Format("The column {0} in the table {1} could not be found in the database.",
                        fieldName, tableName), null);
            }

            // Create a new binding info
            BindingInfo bInfo = this[tableName, name];
            // The template record is already bound in this table. Only a key binding updates it,
            // and a plain binding returns with no change.
            if (bInfo != null) {
                if (keyField) {
                    // Only one template field may be the key across all tables. Any binding
                    // already flagged as a key blocks a second one, and this includes the record
                    // being updated.
                    foreach(var folderLink in m_folders) {
                        foreach(var nameField in folderLink.Value.BindingInfo.Values) {
                            if (nameField.KeyField) {
                                throw new ProviderException(String.Format("The template record [{0}] has been already linked as the template key. Only one template field can be the key field", nameField.LinkName), null);
                            }
                        }
                    }
                    bInfo.TableName = tableName;
                    bInfo.FieldName = fieldName;
                    bInfo.KeyField = keyField;
                    bInfo.BindingToKey = keyField;
                }
                return;
            }
            else {
                // A new binding name must be unique across all tables, not only within this table.
                foreach (var folderLink in m_folders) {
                    if (folderLink.Value.BindingInfo.ContainsKey(name)) {
                        throw new ProviderException(
                            string.Format("The template record [{0}] has already been linked", name), null);
                    }
                    if (keyField) {
                        foreach(var nameField in folderLink.Value.BindingInfo.Values) {
                            if (nameField.KeyField) {
                                throw new ProviderException(String.Format("The template record [{0}] has been already linked as the template key. Only one template field can be the key field", nameField.LinkName), null);
                            }
                        }
                    }
                }
            }

            // The table must already have a folder, created by SetNodeBinding or LoadConfig. A
            // table that only exists in the database schema is not enough.
            if (this[tableName] != null) {
                foreach(var master in m_relationship) {
                    if (master.Key.Equals(tableName)) {
                        foreach(var detail in master.Value) {
                            // Relationships of this table that use the record name as a column are
                            // flagged as template fields. SaveConfig then writes
                            // linked_to_template for them.
                            if (detail.Value.MasterColumnName.Equals(name) ||
                                detail.Value.DetailColumnName.Equals(name)) {
                                detail.Value.IsTemplateField = true;
                            }
                        }
                    }
                }
                this[tableName].BindingInfo.Add(name, new BindingInfo(name, tableName, fieldName, keyField));
            }
            else {
                throw new ProviderException(
                    string.Format("The folder Schema does not contain the definition of the table [{0}]", tableName), null);
            }
        }

        /// <summary>
        /// Write binding information to a Xml text node.
        /// </summary>
        /// <param name="itemSchema">Schema of the data field.</param>
        /// <param name="txtWriter">Text writer object of an configuration Xml file.</param>
        void WriteBindingInfo(DataFieldSchema itemSchema, XmlTextWriter txtWriter, string columnName, 
            string linkedName, bool bindingToKey, bool relationship, bool LinkedToTemplate)
        {
            // Write an start element for a column configuration
            txtWriter.WriteStartElement(@"column");

            // Write the binding info
            txtWriter.WriteStartElement(@"name");

            // Write attributes to show if the field is read-only
            if (itemSchema.AutoIncrement == true) {
                txtWriter.WriteAttributeString(@"read_only", @"true");
            }

            // Write attributes to show if the field links to the key field
            if (bindingToKey == true) {
                txtWriter.WriteAttributeString(@"links_to_key_field", @"true");
            }

            // Write attributes to show if the field is a key field
            if (itemSchema.KeyField == true) {
                txtWriter.WriteAttributeString(@"key", @"true");
            }

            // Write attributes to show if the field is a computed field
            if (itemSchema.Compute == true) {
                txtWriter.WriteAttributeString(@"compute", @"true");
            }
            
            // Write attributes to show if the column is part of a relationship
            if (relationship == true) {
                txtWriter.WriteAttributeString(@"relationship", @"true");
                // Write attributes to show if the column might be changed
                if (LinkedToTemplate) {
                    txtWriter.WriteAttributeString(@"linked_to_template", @"true");
                }
            }
            
            // Get the data type
            DbType dataType = itemSchema.DataType;
            // Write the DB type
            txtWriter.WriteAttributeString(@"db_type", DbTypeToSqlStr(dataType));

            // If the dataType is a varchar or a varchar for unicode chars o char write the precision attribute
            if (dataType == DbType.String || dataType == DbType.StringFixedLength ||
                dataType == DbType.AnsiString || dataType == DbType.AnsiStringFixedLength) {
                txtWriter.WriteAttributeString(@"precision", itemSchema.MaxCharacters.ToString());
            }
            // If the dataType is a decimal write precition and scaled attributes
            else if (dataType == DbType.VarNumeric) {
                txtWriter.WriteAttributeString(@"precision", itemSchema.Size.ToString());
                txtWriter.WriteAttributeString(@"scale", itemSchema.MaxCharacters.ToString());
            }

            // Write the column name
            txtWriter.WriteCData(columnName);
            // End the "name" element
            txtWriter.WriteEndElement();

            // Write the linked name
            txtWriter.WriteStartElement(@"linkedname");
            // CDATA keeps names intact even when they contain XML markup characters. LoadConfig
            // requires CDATA here.
            txtWriter.WriteCData(linkedName);
            txtWriter.WriteEndElement();

            // End the "column" element
            txtWriter.WriteEndElement();
        }

        
        /// <summary>
        /// The method checks if the configuration does not have any error.
        /// </summary>
        void CheckRelationships()
        {
            string templateFolder = null;
            string templateField = null;
            bool found = false;
            // Get the template information
            foreach(var master in m_relationship) {
                if (found==true) {
                    break;
                }
                foreach(var detail in master.Value) {
                    // Any detail keyed by AsureTemplateName marks its master as the template
                    // folder, and its master column as the template field. Only the first such
                    // link is used; later ones are handled by the loop below.
                    if (detail.Key.Equals(AsureTemplateName)) {
                        templateFolder = master.Key;
                        templateField = detail.Value.MasterColumnName;
                        found = true;
                        break;
                    }
                }
            }
            // Rewired links are collected here first and applied after both loops end, because
            // m_relationship cannot be changed while it is being enumerated.
            var copy = new MasterDetailDictionary();
            if (found) {
                // Links all the tables realted to the tempalte
                foreach(var master in m_relationship) {
                    foreach(var detail in master.Value) {
                        // Every other table linked to the template is rewired onto the template
                        // folder. The template folder itself is skipped, so it is never linked to
                        // itself.
                        if (detail.Key.Equals(AsureTemplateName) &&
                            master.Key.Equals(templateFolder)==false) {
                            string bindingName = string.Format("{0}.{1}", 
                                    master.Key, detail.Value.MasterColumnName);
                            if (FolderLinkInfo[templateFolder].BindingInfo.ContainsKey(bindingName) == false) {
                                BindingInfo binding = new BindingInfo(bindingName, templateFolder, templateField);
                                binding.MasterDetail = true;
                                FolderLinkInfo[templateFolder].BindingInfo.Add(master.Key, binding);
                            }
                            MasterDetailInfo mdi = new MasterDetailInfo(detail.Value.MasterColumnName, templateFolder, templateField);
                            copy.Add(master.Key, mdi);
                        }
                    }
                }
            }
            else {
                // Saving needs exactly one table bound to the template key. With no such table,
                // the configuration is rejected before any XML is written.
                throw new ProviderException("There is not any table linked to the template key", null);
            }
            foreach(var relationship in copy) {
                if (m_relationship.ContainsKey(relationship.Key) &&
                    m_relationship[relationship.Key].ContainsKey(AsureTemplateName)) {
                    m_relationship[relationship.Key].Remove(AsureTemplateName);
                }
                // The template link for this table was removed just above, so this adds a direct
                // link from the table to the template folder instead, keyed by the template folder
                // name. A link the table already has to that folder is kept as it stands.
                if (m_relationship[relationship.Key].ContainsKey(templateFolder) == false) {
                    m_relationship[relationship.Key].Add(templateFolder, relationship.Value);
                }
            }
        }

        /// <summary>
        /// Register a node binding information between the directory service provider path and the hidden folder and 
        /// binding information between an nodedata item and the hidden folder properties.
        /// </summary>
        /// <param name="nodeItemPath">Directory Service provider Path to the node</param>
        /// <param name="bindingInfo">Binding information between the node item and the node data item.</param>
        public virtual void SetNodeBinding(string[] nodeItemPath, string[] bindingInfo)
        {
            // nodeItemPath is {master table, column}. bindingInfo is either {column} for a link to
            // the template, or {detail table, column}.
            if (nodeItemPath.Length != 2) {
                throw new ProviderException("The nodeItempath is not a valid path", null);
            }
            if (bindingInfo.Length < 1 || bindingInfo.Length > 2) {
                throw new ProviderException("The binding info is not valid", null);
            }

            // Obtains the table path from the file. This will be usefoul in the future if
            // the providers need to support nested folders.
            string tablePath = nodeItemPath[0];
            string detailColumn = nodeItemPath[1];

            // Obtain the file path and the file layer to be used.
            string detailTable = (bindingInfo.Length == 1) ? AsureTemplateName : bindingInfo[0];
            string masterColumn = (bindingInfo.Length == 1) ? bindingInfo[0] : bindingInfo[1];

            // Check if the database tables have been initialized
            if (_databaseTables == null) {
                // Create a new schema collection
                _databaseTables = new DatabaseTableSchemaCollection();
            }

            // Obtains a new database scheme
            DatabaseTableSchema newTableSchema;
            if (!_databaseTables.ContainsKey(tablePath)) {
                newTableSchema = GetTableSchema(tablePath);
                if (newTableSchema!=null){
                    _databaseTables.Add(tablePath, newTableSchema);
                }
                else {
                    throw new ProviderException(
                        String.Format("The table {0} could not be found in the database.", tablePath), null);
                }
            }
            if (!m_folders.ContainsKey(tablePath)) {
                m_folders.Add(tablePath, new FolderLinkInfo(tablePath));
            }
            // The template pseudo-table gets neither a schema lookup nor a folder.
            if (detailTable.Equals(AsureTemplateName)==false) {
                if (!_databaseTables.ContainsKey(detailTable)) {
                    newTableSchema = GetTableSchema(detailTable);
                    if (newTableSchema!=null) {
                        _databaseTables.Add(detailTable, newTableSchema);
                    }
                    else {
                        throw new ProviderException(
                            String.Format("The table {0} could not be found in the database.", detailTable), null);
                    }
                }
                if (!m_folders.ContainsKey(detailTable)) {
                    m_folders.Add(detailTable, new FolderLinkInfo(detailTable));
                }
            }
            // Add the new Relationship
            if (m_relationship.ContainsKey(tablePath)) {
                // Only one relationship is allowed per pair of tables, in either direction. Both
                // A->B and B->A are checked.
                if (m_relationship[tablePath].ContainsKey(detailTable) ||
                    (m_relationship.ContainsKey(detailTable) && m_relationship[detailTable].ContainsKey(tablePath))) {
                    throw new ProviderException(
                        string.Format("There is already a relationship using this two tables: {0} and {1}",
                            tablePath, detailTable), null);
                }
                else {
                    // The arguments are stored in the order (detailColumn, detailTable,
                    // masterColumn). Here detailColumn is a column of tablePath, which is the
                    // master side of the pair.
                    m_relationship[tablePath].Add(detailTable, new MasterDetailInfo(detailColumn, detailTable, masterColumn));
                }
            }
            else {
                // Add
                MasterDetailDictionary mdd = new MasterDetailDictionary();
                mdd.Add(detailTable, new MasterDetailInfo(detailColumn, detailTable, masterColumn));
                m_relationship.Add(tablePath, mdd);
            }
        }

        /// <summary>
        /// Register a binding information between a template record and a column of a table.
        /// </summary>
        /// <param name="name">Name of the template record.</param>
        /// <param name="dataItemPath">Table name and column name.</param>
        public virtual void SetDataBinding(string name, string[] dataItemPath)
        {
            if (dataItemPath.Length != 2) {
                throw new ProviderException("The DataItemPath contains an invalid Path", null);
            }
            AddBinding(name, dataItemPath[0], dataItemPath[1], false);
        }

        /// <summary>
        /// Same as SetDataBinding, but marks the record as the single template key.
        /// </summary>
        public virtual void SetBindingKey(string name, string[] dataItemPath)
        {
            if (dataItemPath.Length != 2) {
                throw new ProviderException("The DataItemPath contains an invalid Path", null);
            }
            AddBinding(name, dataItemPath[0], dataItemPath[1], true);
        }
        /// <summary>
        /// Register a binding between a table and a property that contains a list of PropertyValue
        /// </summary>
        /// <param name="nodeItemPath">Path to the table</param>
        /// <param name="valueItem">Name of the column that holds the value</param>
        /// <param name="displayItem">Name of the column that holds the displayed text</param>
        public virtual void SetListDefinition(string[] nodeItemPath, string valueItem, string displayItem)
        {
            if (nodeItemPath.Length != 1) {
                throw new ProviderException("The path to the table is not valid", null);
            }
            if (_databaseTables == null) {
                _databaseTables = GetProviderSchema(m_tableSchema);
            }
            if (_databaseTables.ContainsKey(nodeItemPath[0])==false) {
                // SetNodeBinding caches only the tables it binds, so any other table is looked up
                // on its own, as SetNodeBinding does.
                DatabaseTableSchema newTableSchema = GetTableSchema(nodeItemPath[0]);
                if (newTableSchema == null) {
                    throw new ProviderException(
                        String.Format("The table {0} could not be found in the database.", nodeItemPath[0]), null);
                }
                _databaseTables.Add(nodeItemPath[0], newTableSchema);
            }
            // Validate that the value column exists
            if (_databaseTables[nodeItemPath[0]].DataFields.ContainsKey(valueItem) == false) {
                throw new ProviderException(
                    String.Format(@"The column {0} in the table {1} could not be found in the database.",
                        valueItem, nodeItemPath[0]), null);
            }
            // Validate that the display column in the table exists
            if (_databaseTables[nodeItemPath[0]].DataFields.ContainsKey(displayItem) == false) {
                throw new ProviderException(
                    String.Format("The column {0} in the table {1} could not be found in the database.",
                        displayItem, nodeItemPath[0]), null);
            }
            // At definition time, lists are keyed by "table.value", as on load. Adding the same list
            // again does nothing and does not throw.
            string key = string.Format("{0}.{1}", nodeItemPath[0], valueItem);
            if (m_lists.ContainsKey(key)==false) {
                m_lists.Add(key, new ListLinkInfo(nodeItemPath[0], valueItem, displayItem));
            }
        }

        /// <summary>
        /// This needs a connection string set beforehand. Every call queries the database again,
        /// and the result is cached only by the callers that assign it.
        /// </summary>
        public virtual DatabaseTableSchemaCollection GetProviderSchema(string schema)
        {
            if (m_connString == null) {
                throw new ProviderException("The connection string has not been configured", null);
            }
            return new DatabaseSchema().GetDatabaseTableSchemaCollection(m_connString, m_dbUser, schema);
        }
        #endregion

#region Internal Fields
        protected FolderRelationshipDictionary m_relationship = new FolderRelationshipDictionary();
        protected FolderLinkInfoDictionary m_folders = new FolderLinkInfoDictionary();
        protected ListLinkInfoDictionary m_lists = new ListLinkInfoDictionary();
#endregion
    }
}
