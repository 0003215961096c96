using System;
using System.Collections.Generic;

namespace ELBETO.AsureID.Data
{
    /// <summary>
    /// Binds one record field to a provider item: FieldName is the record set column, LinkPath
    /// the table and column (or provider, table and column) it comes from.
    /// </summary>
    public class DataLinkInfo
    {
        private string m_fieldName;
        private string[] m_linkPath;
        private DataFieldSchema m_schema;

        public DataLinkInfo()
        {
        }

        public DataLinkInfo(string fieldName, string[] linkPath, DataFieldSchema schema)
        {
            m_fieldName = fieldName;
            m_linkPath = linkPath;
            m_schema = schema;
        }

        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value; }
        }

        public string[] LinkPath
        {
            get { return m_linkPath; }
            set { m_linkPath = value; }
        }

        public DataFieldSchema Schema
        {
            get { return m_schema; }
            set { m_schema = value; }
        }
    }

    /// <summary>
    /// Joins a provider item (table and column) to another node, such as the template key
    /// "$$ASUREID_TEMPLATE$$".
    /// </summary>
    public class NodeLinkInfo
    {
        private string[] m_dataItemPath;
        private string[] m_linkingInfo;

        public string[] DataItemPath
        {
            get { return m_dataItemPath; }
            set { m_dataItemPath = value; }
        }

        public string[] LinkingInfo
        {
            get { return m_linkingInfo; }
            set { m_linkingInfo = value; }
        }
    }

    /// <summary>
    /// A table a provider serves, with its key and the foreign key that joins it to another
    /// table.
    /// </summary>
    public class TableInfo
    {
        private string m_tableName = string.Empty;
        private string m_keyColumnName = string.Empty;
        private string m_foreignKeyTableName = string.Empty;
        private string m_foreignKeyColumnName = string.Empty;
        private bool m_isReadOnly;

        public TableInfo()
        {
        }

        public TableInfo(string tableName)
        {
            m_tableName = tableName;
        }

        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }

        public string KeyColumnName
        {
            get { return m_keyColumnName; }
            set { m_keyColumnName = value; }
        }

        public string ForeignKeyTableName
        {
            get { return m_foreignKeyTableName; }
            set { m_foreignKeyTableName = value ?? string.Empty; }
        }

        public string ForeignKeyColumnName
        {
            get { return m_foreignKeyColumnName; }
            set { m_foreignKeyColumnName = value ?? string.Empty; }
        }

        public bool IsReadOnly
        {
            get { return m_isReadOnly; }
            set { m_isReadOnly = value; }
        }
    }

    /// <summary>
    /// One provider taking part in a card database: which provider, how to connect, its saved
    /// binding configuration, and the node and data links it serves.
    /// </summary>
    public class ProviderLinkInfo
    {
        private string m_providerName;
        private ProviderInfo m_providerInfo;
        private string m_providerConnString = string.Empty;
        private string m_providerConfig = string.Empty;
        private DatabaseTableSchemaCollection m_schema;
        private string m_tableSchema;
        private Dictionary<string, TableInfo> m_tables = new Dictionary<string, TableInfo>();
        private List<NodeLinkInfo> m_nodeLinks = new List<NodeLinkInfo>();
        private List<DataLinkInfo> m_dataLinks = new List<DataLinkInfo>();

        public ProviderLinkInfo(string providerName, ProviderInfo providerInfo)
        {
            m_providerName = providerName;
            m_providerInfo = providerInfo;
        }

        public string ProviderName
        {
            get { return m_providerName; }
            set { m_providerName = value; }
        }

        public ProviderInfo ProviderInfo
        {
            get { return m_providerInfo; }
            set { m_providerInfo = value; }
        }

        public string ProviderConnString
        {
            get { return m_providerConnString; }
            set { m_providerConnString = value; }
        }

        /// <summary>
        /// The provider configuration as saved by IProviderConfig.SaveConfig.
        /// </summary>
        public string ProviderConfig
        {
            get { return m_providerConfig; }
            set { m_providerConfig = value; }
        }

        public DatabaseTableSchemaCollection Schema
        {
            get { return m_schema; }
            set { m_schema = value; }
        }

        public string TableSchema
        {
            get { return m_tableSchema; }
            set { m_tableSchema = value; }
        }

        public Dictionary<string, TableInfo> Tables
        {
            get { return m_tables; }
            set { m_tables = value; }
        }

        public List<NodeLinkInfo> NodeLinks
        {
            get { return m_nodeLinks; }
        }

        public List<DataLinkInfo> DataLinks
        {
            get { return m_dataLinks; }
        }
    }

    /// <summary>
    /// How the fields of a record definition are linked to the providers that hold them.
    /// </summary>
    public class CardDBLink
    {
        private ICardRecordDefinition m_cardRecordDefinition;
        private List<ProviderLinkInfo> m_providerLinks = new List<ProviderLinkInfo>();

        public CardDBLink(ICardRecordDefinition cardRecordDefinition)
        {
            m_cardRecordDefinition = cardRecordDefinition;
        }

        public ICardRecordDefinition CardRecordDefinition
        {
            get { return m_cardRecordDefinition; }
        }

        public List<ProviderLinkInfo> ProviderLinks
        {
            get { return m_providerLinks; }
        }

        /// <summary>
        /// Every data link, of any provider, bound to the given record set column.
        /// </summary>
        public DataLinkInfo[] GetFieldLinkings(string fieldName)
        {
            List<DataLinkInfo> links = new List<DataLinkInfo>();
            foreach (ProviderLinkInfo providerLink in m_providerLinks)
                links.AddRange(providerLink.DataLinks.FindAll(link => link.FieldName == fieldName));
            return links.ToArray();
        }
    }
}
