/*
 * Discovers data providers by reflection and creates them by type. ProviderManager scans its own
 * assembly on the first use of Instance for concrete IBaseProvider classes marked with
 * AsureIDDataProviderAttribute. It wraps each in a ProviderInfo and looks them up by GUID or
 * display name. The interfaces declare the members a provider, its binding configuration and a
 * record browser must offer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace ELBETO.AsureID.Data
{
    /// <summary>
    /// Marks a class as a data provider: its GUID, the name shown to the user ("Link to " +
    /// DisplayName names its links) and a description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class AsureIDDataProviderAttribute : Attribute
    {
        private Guid m_guid;

        /// <summary>
        /// The text is parsed at once by new Guid(string), which throws FormatException for text
        /// that is not a GUID. A malformed attribute argument therefore fails when the attribute is
        /// read, for example by GetCustomAttribute.
        /// </summary>
        public AsureIDDataProviderAttribute(string guid)
        {
            m_guid = new Guid(guid);
        }

        public Guid Guid
        {
            get { return m_guid; }
        }

        public string DisplayName { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// A data provider found by its attribute: the type to create and what the attribute says.
    /// </summary>
    public class ProviderInfo
    {
        private Type m_providerType;
        private AsureIDDataProviderAttribute m_attribute;

        public ProviderInfo(Type providerType)
        {
            m_providerType = providerType;
            // GetCustomAttribute returns null when the type has no such attribute, and the
            // properties below then fall back. Types found by ProviderManager always have the
            // attribute, since the scan requires it.
            m_attribute = (AsureIDDataProviderAttribute)Attribute.GetCustomAttribute(providerType, typeof(AsureIDDataProviderAttribute));
        }

        public Type ProviderType
        {
            get { return m_providerType; }
        }

        public Guid Guid
        {
            // Without the attribute, the GUID is Guid.Empty, so GetProviderInfo(Guid.Empty) would
            // match such a provider.
            get { return m_attribute != null ? m_attribute.Guid : Guid.Empty; }
        }

        public string DisplayName
        {
            // An attribute whose DisplayName was never set gives null here, not the type name; the
            // fallback applies only when the attribute is absent.
            get { return m_attribute != null ? m_attribute.DisplayName : m_providerType.Name; }
        }

        public string Description
        {
            get { return m_attribute != null ? m_attribute.Description : string.Empty; }
        }
    }

    /// <summary>
    /// Finds the data providers (classes carrying AsureIDDataProviderAttribute) in this assembly
    /// and creates them.
    /// </summary>
    public class ProviderManager
    {
        private static ProviderManager s_instance;
        private List<ProviderInfo> m_providers = new List<ProviderInfo>();

        private ProviderManager()
        {
            // GetTypes lists every type in the assembly, public or not. Interfaces count as
            // abstract, so IBaseProvider itself is skipped. With inherit false, a subclass of a
            // marked provider is found only if it carries the attribute itself.
            foreach (Type type in typeof(ProviderManager).Assembly.GetTypes())
            {
                if (!type.IsAbstract && typeof(IBaseProvider).IsAssignableFrom(type) &&
                    type.IsDefined(typeof(AsureIDDataProviderAttribute), false))
                    m_providers.Add(new ProviderInfo(type));
            }
        }

        /// <summary>
        /// The instance is built on the first read. The assembly scan runs then, and its result is
        /// reused for the life of the process.
        /// </summary>
        public static ProviderManager Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new ProviderManager();
                return s_instance;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so a caller that changes it changes what later
        /// lookups see.
        /// </summary>
        public List<ProviderInfo> Providers
        {
            get { return m_providers; }
        }

        /// <summary>
        /// List.Find returns the first match in scan order, or null when none matches. If two
        /// providers share a GUID, the later one cannot be reached here.
        /// </summary>
        public ProviderInfo GetProviderInfo(Guid guid)
        {
            return m_providers.Find(p => p.Guid == guid);
        }

        /// <summary>
        /// String == is an ordinal, case-sensitive comparison, so the name must match exactly.
        /// </summary>
        public ProviderInfo GetProviderInfo(string displayName)
        {
            return m_providers.Find(p => p.DisplayName == displayName);
        }

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor and throws otherwise.
        /// Every call returns a new provider; none is cached.
        /// </summary>
        public IBaseProvider CreateProvider(ProviderInfo providerInfo)
        {
            return (IBaseProvider)Activator.CreateInstance(providerInfo.ProviderType);
        }
    }

    /// <summary>
    /// A provider's binding configuration: how record fields map to its tables and columns.
    /// </summary>
    public interface IProviderConfig
    {
        /// <summary>
        /// IProviderConfig repeats IBaseProvider's binding members, from SetNodeBinding through
        /// DeleteBinding, along with LoadConfig and SaveConfig. IBaseProvider also exposes an
        /// instance of it through ProviderConfig.
        /// </summary>
        string ConnectionString { get; set; }
        string TableSchema { get; set; }
        DatabaseTableSchemaCollection Schema { get; set; }
        string SaveConfig();
        void LoadConfig(string config);
        void SetNodeBinding(string[] nodeItemPath, string[] bindingInfo);
        void SetDataBinding(string name, string[] dataItemPath);
        void SetBindingKey(string name, string[] dataItemPath);
        void SetListDefinition(string[] nodeItemPath, string valueItem, string displayItem);
        bool DeleteLinkFolder(string[] dataFolderPath);
        bool DeleteBinding(string[] dataItemPath);
        DatabaseTableSchemaCollection GetProviderSchema(string schema);
    }

    /// <summary>
    /// A data provider: binds to a source, pages keys and records into a record set, writes
    /// them back, and builds card tables.
    /// </summary>
    public interface IBaseProvider
    {
        string ConnectionString { get; set; }
        CardRecordSet CardRecordSet { get; set; }
        string KeyProviderKeyName { get; set; }
        bool IsKeyProvider { get; set; }
        bool AllowInserts { get; set; }
        bool AllowDeletes { get; set; }
        bool AllowModifies { get; set; }
        bool UseOptimisticConcurrency { get; set; }
        Dictionary<string, TableInfo> Tables { get; set; }
        IProviderConfig ProviderConfig { get; set; }
        List<string> DisallowedColumnNames { get; set; }
        DbConnection BuildConnection();
        DbConnection BuildConnection(string connectionString);
        DbDataAdapter BuildDataAdaptor();
        DbCommand BuildCommand();
        DbCommandBuilder BuildCommandBuilder();
        CardDBLink CreateCardRecordDB(string connectionString, ICardRecordDefinition cardRecordDefinition, string tableSchema);
        void RemoveCardRecordDB(string connectionString, ICardRecordDefinition cardRecordDefinition);
        void AddCardRecordColumn(string connectionString, ICardRecordDefinition cardRecordDefinition, IDataFieldDefinition dataFieldDefinition);
        void RemoveCardRecordColumn(string connectionString, ICardRecordDefinition cardRecordDefinition, string columnName);
        void ModifyCardRecordColumn(string connectionString, ICardRecordDefinition cardRecordDefinition, IDataFieldDefinition oldDataFieldDefinition, IDataFieldDefinition newDataFieldDefinition);
        bool CardRecordDBExists(string connectionString, ICardRecordDefinition cardRecordDefinition);
        bool CardRecordColumnExists(string connectionString, ICardRecordDefinition cardRecordDefinition, string columnName);
        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
        void LoadConfig(string config);
        string SaveConfig();
        void SetNodeBinding(string[] nodeItemPath, string[] bindingInfo);
        void SetDataBinding(string name, string[] dataItemPath);
        void SetBindingKey(string name, string[] dataItemPath);
        void SetListDefinition(string[] nodeItemPath, string valueItem, string displayItem);
        bool DeleteLinkFolder(string[] dataFolderPath);
        bool DeleteBinding(string[] dataItemPath);
        void SetLdapProviderParms(string searchRoot, string userName, string password, string authType, int maxRecords, string objectClass, string primaryKey);
        void SetActiveDirectoryProviderParms(string domain, string site, string searchRoot, string userName, string password, string authType, int maxRecords, string objectClass, string primaryKey);
        void SetFolderProviderParms(string connectionString);
        void SetFolderCardRecordSet(CardRecordSet set);
        QueryContext BuildQueryContext();
        void Bind(string connectionString, string config, string tableSchema);
        void Unbind();
        /// <summary>
        /// The two FillData overloads differ only in performPhotoExistsQuery. Like GetKeys, they
        /// take a start index and page size with a QueryContext.
        /// </summary>
        void FillData(DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider);
        void FillData(DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider, bool performPhotoExistsQuery);
        void Update(DataSet data, bool isKeyProvider);
        DataSet GetList(string[] nodeItemPath, string valueItem, string displayItem);
        void GetKeys(DataSet ds, long startIdx, long pageSize, QueryContext context);
        void ClearPreviousSelect();
        void SetSchema(string schema);
        long GetRecordCount(QueryContext context);
    }

    /// <summary>
    /// Walks the records a card database query returns.
    /// </summary>
    public interface ICardDBBrowser
    {
        /// <summary>
        /// The four Refresh overloads cover each combination of an explicit QueryContext and the
        /// photo-exists flag. QryContext is also settable as a property.
        /// </summary>
        void Refresh();
        void Refresh(bool performPhotoExistsQuery);
        void Refresh(QueryContext qryContext);
        void Refresh(QueryContext qryContext, bool performPhotoExistsQuery);
        void MoveToFirst();
        void MoveToNext();
        void MoveToPrevious();
        void MoveToLast();
        void MoveToRecordPos(int newPos);
        bool IsAtBegin();
        bool IsAtEnd();
        ICardRecord CurrentCardRecord { get; }
        CardRecordSet CurrentRecordSet { get; }
        long GetRecordCount();
        long GetCurrentRecordCount();
        long CurrentIndex { get; }
        QueryContext QryContext { get; set; }
        int PageSize { get; set; }
    }
}
