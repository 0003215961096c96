/*
 * Configures a data provider backed by a folder. Node bindings are recorded in the inherited
 * m_folders and m_relationship collections, and data bindings go through the base AddBinding. The
 * schema is built by a FolderSchema created from the stored FolderParms. GetProviderSchema throws
 * if m_connString has not been set, so the connection string must be assigned before
 * CheckFolderBinding first loads the schema. All type strings map to DbType.Object, and all
 * DbTypes map to an empty SQL string.
 */
using System;
using System.Data;

using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.Data.Providers
{
    class FolderProviderConfig : ProviderConfig
    {
        private FolderParms _folderParms;
        public FolderProviderConfig(FolderParms folderParms)
        {
            _folderParms = folderParms;
        }

        public override void SetNodeBinding(string[] nodeItemPath, string[] bindingInfo)
        {
            // nodeItemPath[0] is the key in both m_folders and m_relationship; nodeItemPath and
            // bindingInfo each need at least two elements.
            m_folders.Add(nodeItemPath[0], new FolderLinkInfo(nodeItemPath[0]));
            MasterDetailDictionary d = new MasterDetailDictionary();
            d.Add(bindingInfo[0], new MasterDetailInfo(nodeItemPath[1], bindingInfo[0], bindingInfo[1]));
            m_relationship.Add(nodeItemPath[0], d);
        }

        private string m_imgFormat;
        public string ImgFormat
        {
            get { return m_imgFormat; }
        }

        public override void SetDataBinding(string name, string[] dataItemPath)
        {
            // dataItemPath needs at least two elements.
            base.AddBinding(name, dataItemPath[0], dataItemPath[1], false);
        }
        public override void SetListDefinition(string[] nodeItemPath, string valueItem, string displayItem)
        {
            throw new Exception("Not implemented");
        }

        protected override DbType StrToDbType(string dbType)
        {
            return DbType.Object;
        }

        protected override string DbTypeToSqlStr(DbType dbType)
        {
            return "";
        }

        /// <summary>
        /// tableSchema always comes back null. The result only says whether folderName is a key in
        /// the cached tables, which FolderSchema fills with the single "#FOLDER#" entry.
        /// </summary>
        protected bool CheckFolderBinding(string folderName, out DatabaseTableSchema tableSchema)
        {
            tableSchema = null;

            // The schema is fetched once with an empty schema name and reused on later calls.
            if (_databaseTables == null)
                _databaseTables = GetProviderSchema("");

            return _databaseTables.ContainsKey(folderName);
        }
        protected DataFieldSchema CheckItemBinding(string folderName, DatabaseTableSchema tableSchema)
        {
            return null;
        }

        public override DatabaseTableSchemaCollection GetProviderSchema(string schema)
        {
            if (m_connString == null)
                throw new Exception();
            return new FolderSchema(_folderParms).GetDatabaseTableSchemaCollection(m_connString, m_dbUser, schema);
        }
    }
}
