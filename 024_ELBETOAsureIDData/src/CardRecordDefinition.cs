using System;
using System.Collections.Generic;
using System.Data;

namespace ELBETO.AsureID.Data
{
    /// <summary>
    /// Describes one column of a card record: its database name, the caption the template shows,
    /// and the type the column holds.
    /// </summary>
    public interface IDataFieldDefinition
    {
        uint ID { get; }
        string Name { get; set; }
        string Caption { get; set; }
        Type DataType { get; }
        DbType PreferredDBType { get; }
        object DefaultValue { get; set; }
        int Size { get; set; }
        bool AllowNull { get; set; }
        bool AllowDuplicates { get; set; }
        bool IsReadOnly { get; set; }
    }

    /// <summary>
    /// A field definition whose column the database can number by itself.
    /// </summary>
    public interface IAutoIncDataFieldDef : IDataFieldDefinition
    {
        bool AutoIncrement { get; set; }
        long AutoIncrementSeed { get; set; }
        long AutoIncrementStep { get; set; }
    }

    /// <summary>
    /// Common part of the typed field definitions. The caption starts as the name.
    /// </summary>
    public abstract class DataFieldDefinition : IDataFieldDefinition
    {
        private uint m_id;
        private string m_name;
        private string m_caption;
        private object m_defaultValue = DBNull.Value;
        private int m_size;
        private bool m_allowNull = true;
        private bool m_allowDuplicates = true;
        private bool m_isReadOnly;

        protected DataFieldDefinition(string name, uint id)
        {
            m_name = name;
            m_caption = name;
            m_id = id;
        }

        public uint ID
        {
            get { return m_id; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        public abstract Type DataType { get; }

        public abstract DbType PreferredDBType { get; }

        public object DefaultValue
        {
            get { return m_defaultValue; }
            set { m_defaultValue = value; }
        }

        public int Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        public bool AllowNull
        {
            get { return m_allowNull; }
            set { m_allowNull = value; }
        }

        public bool AllowDuplicates
        {
            get { return m_allowDuplicates; }
            set { m_allowDuplicates = value; }
        }

        public bool IsReadOnly
        {
            get { return m_isReadOnly; }
            set { m_isReadOnly = value; }
        }
    }

    /// <summary>
    /// A text column; 255 characters unless the field sets another size.
    /// </summary>
    public class TextField : DataFieldDefinition
    {
        public TextField(string name, uint id) : base(name, id)
        {
            Size = 255;
        }

        public override Type DataType
        {
            get { return typeof(string); }
        }

        public override DbType PreferredDBType
        {
            get { return DbType.String; }
        }
    }

    public class BooleanField : DataFieldDefinition
    {
        public BooleanField(string name, uint id) : base(name, id)
        {
        }

        public override Type DataType
        {
            get { return typeof(bool); }
        }

        public override DbType PreferredDBType
        {
            get { return DbType.Boolean; }
        }
    }

    public class DateField : DataFieldDefinition
    {
        public DateField(string name, uint id) : base(name, id)
        {
        }

        public override Type DataType
        {
            get { return typeof(DateTime); }
        }

        public override DbType PreferredDBType
        {
            get { return DbType.DateTime; }
        }
    }

    public class BinaryField : DataFieldDefinition
    {
        public BinaryField(string name, uint id) : base(name, id)
        {
        }

        public override Type DataType
        {
            get { return typeof(byte[]); }
        }

        public override DbType PreferredDBType
        {
            get { return DbType.Binary; }
        }
    }

    /// <summary>
    /// A 64-bit number column, which the database may number by itself.
    /// </summary>
    public class Int64Field : DataFieldDefinition, IAutoIncDataFieldDef
    {
        private bool m_autoIncrement;
        private long m_autoIncrementSeed = 1;
        private long m_autoIncrementStep = 1;

        public Int64Field(string name, uint id) : base(name, id)
        {
        }

        public override Type DataType
        {
            get { return typeof(long); }
        }

        public override DbType PreferredDBType
        {
            get { return DbType.Int64; }
        }

        public bool AutoIncrement
        {
            get { return m_autoIncrement; }
            set { m_autoIncrement = value; }
        }

        public long AutoIncrementSeed
        {
            get { return m_autoIncrementSeed; }
            set { m_autoIncrementSeed = value; }
        }

        public long AutoIncrementStep
        {
            get { return m_autoIncrementStep; }
            set { m_autoIncrementStep = value; }
        }
    }

    /// <summary>
    /// The field definitions of a record, in column order, found by template field id, name or
    /// caption. Lookups that find nothing return null.
    /// </summary>
    public class DataFieldDefinitionCollection : List<IDataFieldDefinition>
    {
        public IDataFieldDefinition this[uint id]
        {
            get { return Find(f => f.ID == id); }
        }

        public IDataFieldDefinition FindByName(string name)
        {
            return Find(f => f.Name == name);
        }

        public IDataFieldDefinition FindByCaption(string caption)
        {
            return Find(f => f.Caption == caption);
        }
    }

    /// <summary>
    /// The layout of a card record: its table name, its fields and the key field.
    /// </summary>
    public interface ICardRecordDefinition
    {
        string Name { get; set; }
        Guid ID { get; }
        DataFieldDefinitionCollection FieldDefinitions { get; }
        IDataFieldDefinition KeyField { get; set; }
        ICardRecord CreateInstance();
    }

    public class CardRecordDefinition : ICardRecordDefinition
    {
        private string m_name;
        private Guid m_id;
        private DataFieldDefinitionCollection m_fieldDefinitions = new DataFieldDefinitionCollection();
        private IDataFieldDefinition m_keyField;

        public CardRecordDefinition(string name, Guid id)
        {
            m_name = name;
            m_id = id;
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public Guid ID
        {
            get { return m_id; }
        }

        public DataFieldDefinitionCollection FieldDefinitions
        {
            get { return m_fieldDefinitions; }
        }

        public IDataFieldDefinition KeyField
        {
            get { return m_keyField; }
            set { m_keyField = value; }
        }

        /// <summary>
        /// A record of this definition, not yet bound to a row.
        /// </summary>
        public ICardRecord CreateInstance()
        {
            return new CardRecord(this);
        }
    }

    /// <summary>
    /// Something that holds a record definition and the record currently bound to it (a
    /// template's field list).
    /// </summary>
    public interface ICardRecordManager
    {
        ICardRecordDefinition CardRecordDefinition { get; set; }
        ICardRecord CardRecord { get; set; }
    }
}
