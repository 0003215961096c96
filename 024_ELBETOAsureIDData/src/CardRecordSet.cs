using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using ELBETO.AsureID.Data.Providers;

namespace ELBETO.AsureID.Data
{
    /// <summary>
    /// One value of a card record: a column of the record's row.
    /// </summary>
    public interface IDataField
    {
        IDataFieldDefinition DataFieldDefinition { get; }
        object Value { get; set; }
    }

    public class DataField : IDataField
    {
        private IDataFieldDefinition m_definition;
        private DataRow m_row;
        private string m_columnName;

        public DataField(IDataFieldDefinition definition, DataRow row, string columnName)
        {
            m_definition = definition;
            m_row = row;
            m_columnName = columnName;
        }

        public IDataFieldDefinition DataFieldDefinition
        {
            get { return m_definition; }
        }

        /// <summary>
        /// The raw column value; a database null stays DBNull. A deleted row gives its original
        /// value. Setting null stores DBNull.
        /// </summary>
        public object Value
        {
            get
            {
                return m_row.RowState == DataRowState.Deleted ? m_row[m_columnName, DataRowVersion.Original] : m_row[m_columnName];
            }
            set
            {
                m_row[m_columnName] = value ?? DBNull.Value;
            }
        }

        /// <summary>
        /// Turns a field name into a column name: spaces, control characters and punctuation
        /// become '_'. "Staff No.1" gives "Staff_No_1".
        /// </summary>
        public static string CreateValidDBName(string fieldName)
        {
            return BaseAdapter.CreateValidDBName(fieldName);
        }
    }

    /// <summary>
    /// The fields of a record in column order. By name, a field is found by its column name, its
    /// database name or its caption, compared as valid database names; an unknown name gives null.
    /// </summary>
    public class DataFieldCollection : List<IDataField>
    {
        public IDataField this[string name]
        {
            get
            {
                string validName = DataField.CreateValidDBName(name);
                foreach (IDataField field in this)
                {
                    IDataFieldDefinition def = field.DataFieldDefinition;
                    if ((def.Caption != null && DataField.CreateValidDBName(def.Caption) == validName) ||
                        (def.Name != null && DataField.CreateValidDBName(def.Name) == validName))
                        return field;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// A field whose value has the type T (the typed template fields).
    /// </summary>
    public interface IDataField<T>
    {
    }

    public interface ICardRecord
    {
        ICardRecordDefinition CardRecordDefinition { get; }
        DataRow CardRow { get; }
        DataFieldCollection Fields { get; }
        void Bind(DataRow row);
    }

    /// <summary>
    /// One card record: a row of the record set's "fields" table seen through the record
    /// definition.
    /// </summary>
    public class CardRecord : ICardRecord
    {
        private static readonly ConditionalWeakTable<DataRow, CardRecord> s_boundRecords = new ConditionalWeakTable<DataRow, CardRecord>();
        private ICardRecordDefinition m_definition;
        private DataRow m_row;
        private DataFieldCollection m_fields = new DataFieldCollection();
        private bool m_isSelected;

        public CardRecord(ICardRecordDefinition definition)
        {
            m_definition = definition;
        }

        public ICardRecordDefinition CardRecordDefinition
        {
            get { return m_definition; }
        }

        public DataRow CardRow
        {
            get { return m_row; }
        }

        public DataFieldCollection Fields
        {
            get { return m_fields; }
        }

        public bool IsSelected
        {
            get { return m_isSelected; }
            set { m_isSelected = value; }
        }

        /// <summary>
        /// Binds the record to a row: one field per definition whose column the row's table has.
        /// The record set then lists this record for the row.
        /// </summary>
        public void Bind(DataRow row)
        {
            m_row = row;
            m_fields.Clear();
            foreach (IDataFieldDefinition def in m_definition.FieldDefinitions)
            {
                string column = CardRecordSet.ColumnName(def);
                if (row.Table.Columns.Contains(column))
                    m_fields.Add(new DataField(def, row, column));
            }
            s_boundRecords.Remove(row);
            s_boundRecords.Add(row, this);
        }

        internal static CardRecord ForRow(ICardRecordDefinition definition, DataRow row)
        {
            CardRecord record;
            if (!s_boundRecords.TryGetValue(row, out record))
            {
                record = new CardRecord(definition);
                record.Bind(row);
            }
            return record;
        }
    }

    /// <summary>
    /// A page of card records held in a data set "cardrecord" with one table "fields", one
    /// column per field definition. CardRecords follows the rows of that table.
    /// </summary>
    public class CardRecordSet : IDisposable
    {
        private ICardRecordDefinition m_definition;
        private DataSet m_dataSet;

        public CardRecordSet(ICardRecordDefinition cardRecordDefinition)
        {
            m_definition = cardRecordDefinition;
            m_dataSet = new DataSet(BaseAdapter.CardRecordDataSetName);
            m_dataSet.Tables.Add(BaseAdapter.CardRecordTableName);
        }

        public ICardRecordDefinition CardRecordDefinition
        {
            get { return m_definition; }
        }

        public DataSet CardDataSet
        {
            get { return m_dataSet; }
        }

        /// <summary>
        /// The column of a field: its caption (or name) with spaces as '_', the name the links
        /// bind it under.
        /// </summary>
        internal static string ColumnName(IDataFieldDefinition def)
        {
            return (def.Caption ?? def.Name).Replace(' ', '_');
        }

        /// <summary>
        /// Builds the "fields" table: a column per field definition, then an untyped column for
        /// each linked field name no definition covers.
        /// </summary>
        public void CreateDataSet(CardDBLink linkingInfo)
        {
            DataTable table = m_dataSet.Tables[0];
            table.Rows.Clear();
            table.Columns.Clear();
            foreach (IDataFieldDefinition def in m_definition.FieldDefinitions)
            {
                string column = ColumnName(def);
                if (!table.Columns.Contains(column))
                    table.Columns.Add(column, def.DataType);
            }
            if (linkingInfo == null)
                return;
            foreach (ProviderLinkInfo providerLink in linkingInfo.ProviderLinks)
            {
                foreach (DataLinkInfo dataLink in providerLink.DataLinks)
                {
                    if (!table.Columns.Contains(dataLink.FieldName))
                        table.Columns.Add(dataLink.FieldName, typeof(object));
                }
            }
        }

        /// <summary>
        /// The records of the rows not deleted, in row order.
        /// </summary>
        public List<CardRecord> CardRecords
        {
            get
            {
                List<CardRecord> records = new List<CardRecord>();
                foreach (DataRow row in m_dataSet.Tables[0].Rows)
                {
                    if (row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
                        records.Add(CardRecord.ForRow(m_definition, row));
                }
                return records;
            }
        }

        public void Clear()
        {
            m_dataSet.Clear();
        }

        public void Dispose()
        {
            m_dataSet.Dispose();
        }
    }
}
