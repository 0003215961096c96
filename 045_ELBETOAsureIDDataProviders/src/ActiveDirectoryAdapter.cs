/*
 * Reads directory entries through an ActiveDirectoryInterface and turns them into card record rows
 * for an adapter built on LdapAdapter. The constructor gives the base class an LdapParms made from
 * the same settings and keeps the full parms, because a fresh interface is built from them on
 * every read. GetKeys loads all matching entries into ds.Tables[0] and remembers how many rows
 * that table then holds. GetRecordCount returns that number, so it reports zero until GetKeys has
 * run. FillData reads one existing row again by its key. In both directions, column names are
 * translated through the first table mapping of m_selectAdapter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ELBETO.AsureID.Data.Providers.Exceptions;

namespace ELBETO.AsureID.Data.Providers
{
    /// <summary>
    /// The Active Directory provider's adapter: the LDAP adapter's read-only plumbing, reading
    /// through ActiveDirectoryInterface (domain, site and query filter) instead of LDAPInterface.
    /// </summary>
    internal class ActiveDirectoryAdapter : LdapAdapter
    {
        /// <summary>
        /// Kept for CreateInterface, which needs the domain and site that the LdapParms handed to
        /// the base class is not given.
        /// </summary>
        private ActiveDirectoryParms _activeDirectoryParms;
        /// <summary>
        /// Row count left by the last successful GetKeys. It stays zero before the first call and
        /// keeps its old value when GetKeys throws.
        /// </summary>
        private int _recordCount;

        public ActiveDirectoryAdapter(ActiveDirectoryParms activeDirectoryParms)
            : base(new LdapParms(activeDirectoryParms.SearchRoot, activeDirectoryParms.UserName, activeDirectoryParms.Password,
                activeDirectoryParms.AuthType.ToString(), activeDirectoryParms.MaxRecords, activeDirectoryParms.ObjectClass, activeDirectoryParms.PrimaryKey))
        {
            _activeDirectoryParms = activeDirectoryParms;
        }

        /// <summary>
        /// A new interface for each call. Its PageSize comes from MaxRecords, the same value the
        /// base class receives as its record limit.
        /// </summary>
        private ActiveDirectoryInterface CreateInterface()
        {
            ActiveDirectoryInterface directory = new ActiveDirectoryInterface(_activeDirectoryParms.Domain, _activeDirectoryParms.Site,
                _activeDirectoryParms.SearchRoot, _activeDirectoryParms.UserName, _activeDirectoryParms.Password,
                _activeDirectoryParms.AuthType, _activeDirectoryParms.ObjectClass, _activeDirectoryParms.PrimaryKey);
            directory.PageSize = _activeDirectoryParms.MaxRecords;
            return directory;
        }

        /// <summary>
        /// Collects the source column names of the first table mapping, in mapping order. These are
        /// the names requested from the directory, and CopyRow maps them back to data set columns.
        /// </summary>
        private List<string> SelectFields()
        {
            List<string> selectFields = new List<string>();
            foreach (DataColumnMapping column in m_selectAdapter.TableMappings[0].ColumnMappings)
                selectFields.Add(column.SourceColumn);
            return selectFields;
        }

        /// <summary>
        /// Copies the directory values of one entry into a card record row, by column mapping;
        /// empty byte values are stored as null.
        /// </summary>
        private void CopyRow(DataRow source, DataRow target)
        {
            // Each source column is looked up by its own name in the first table mapping to find
            // the target column. The source table therefore carries the mapped source names as
            // column names.
            foreach (DataColumn column in source.Table.Columns)
            {
                string dest = m_selectAdapter.TableMappings[0].ColumnMappings[column.ColumnName].DataSetColumn;
                object value = source[column];
                // A zero-length byte array is stored as DBNull, and a null value also becomes
                // DBNull. The target therefore never holds an empty array.
                if (value is byte[] && ((byte[])value).Length == 0)
                    value = DBNull.Value;
                target[dest] = value ?? DBNull.Value;
            }
        }

        /// <summary>
        /// Ignores the connection and the context and returns the count kept by GetKeys.
        /// </summary>
        public override long GetRecordCount(DbConnection connection, QueryContext context)
        {
            return _recordCount;
        }

        /// <summary>
        /// Loads every entry of the object class matching the context's filter (data, then
        /// photo attributes) as card record rows.
        /// </summary>
        public override void GetKeys(DataSet ds, DbConnection connection, long startIdx, long pageSize, QueryContext context, bool keysOnly)
        {
            List<string> selectFields = SelectFields();
            // Set before reading, because FillData also uses this name to pick the key column.
            KeyProviderKeyName = m_keyFieldName;
            try
            {
                ActiveDirectoryInterface directory = CreateInterface();
                // A null context falls back to a new ActiveDirectoryQueryContext with its default
                // settings.
                QueryContext queryContext = context ?? new ActiveDirectoryQueryContext();
                DataTable data = new DataTable("LDAPRecords");
                // Both calls write into the same data table, first with false and then with true.
                directory.GetRecordAll(false, selectFields, data, queryContext);
                directory.GetRecordAll(true, selectFields, data, queryContext);
                foreach (DataRow row in data.Rows)
                {
                    DataRow newRow = ds.Tables[0].NewRow();
                    CopyRow(row, newRow);
                    ds.Tables[0].Rows.Add(newRow);
                }
                // Counts every row of ds.Tables[0], including any rows that were there before this
                // call.
                _recordCount = ds.Tables[0].Rows.Count;
            }
            catch (Exception exc)
            {
                // The message carries the requested field names. For example, an error "failed"
                // with fields a and b gives "failed; a, b".
                throw new ProviderException(string.Format("{0}; {1}", exc.Message, string.Join(", ", selectFields.ToArray())), exc);
            }
        }

        /// <summary>
        /// Only a zero or negative startIdx does anything: the row at -startIdx is read again
        /// from its directory entry.
        /// </summary>
        public override void FillData(DataSet ds, long startIdx, long pageSize, QueryContext context, bool isKeyProvider, bool performPhotoExistsQuery)
        {
            // A positive startIdx does nothing. Zero or a negative value selects row -startIdx, so
            // -3 reads row 3 again.
            if (startIdx > 0)
                return;
            List<string> selectFields = SelectFields();
            KeyProviderKeyName = m_keyFieldName;
            try
            {
                DataRow target = ds.Tables[0].Rows[(int)-startIdx];
                // The key comes from the key provider column when the table has one, otherwise
                // from the link field column.
                string key = (ds.Tables[0].Columns.Contains(KeyProviderKeyName) ? target[KeyProviderKeyName] : target[m_linkFieldName]).ToString();
                // Every returned row is copied onto the same target row, so when several entries
                // match, the last one wins.
                foreach (DataRow row in CreateInterface().GetRecordSingle(selectFields, key).Rows)
                    CopyRow(row, target);
            }
            catch (Exception exc)
            {
                throw new ProviderException(string.Format("{0}; {1}", exc.Message, string.Join(", ", selectFields.ToArray())), exc);
            }
        }
    }
}
