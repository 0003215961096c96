using System;

namespace ELBETO.AsureID.Data.Providers.Exceptions
{
    /// <summary>
    /// Raised when a record could not be written; DBException.FromProvider reads it as a record
    /// not found.
    /// </summary>
    public class ProviderUpdateException : ProviderException
    {
        public ProviderUpdateException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Raised when a record could not be added, such as a duplicate key.
    /// </summary>
    public class ProviderInsertException : ProviderException
    {
        public ProviderInsertException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Raised when a record could not be deleted.
    /// </summary>
    public class ProviderDeleteException : ProviderException
    {
        public ProviderDeleteException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Raised when a card table could not be created.
    /// </summary>
    public class ProviderCreateCardTableException : ProviderException
    {
        public ProviderCreateCardTableException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Raised when a card table could not be removed.
    /// </summary>
    public class ProviderRemoveCardTableException : ProviderException
    {
        public ProviderRemoveCardTableException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Raised when a column could not be added to a card table.
    /// </summary>
    public class ProviderCreateCardColumnException : ProviderException
    {
        public ProviderCreateCardColumnException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Raised when a column could not be removed from a card table.
    /// </summary>
    public class ProviderRemoveCardColumnException : ProviderException
    {
        public ProviderRemoveCardColumnException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A node binding (table join) of a saved configuration names a table or column the
    /// database lacks.
    /// </summary>
    public class NodeBindingException : ProviderException
    {
        public NodeBindingException(string message, string masterTable, string masterColumn, string detailTable, string detailColumn) : base(message)
        {
            MasterTable = masterTable;
            MasterColumn = masterColumn;
            DetailTable = detailTable;
            DetailColumn = detailColumn;
        }

        public string MasterTable { get; private set; }
        public string MasterColumn { get; private set; }
        public string DetailTable { get; private set; }
        public string DetailColumn { get; private set; }
    }

    /// <summary>
    /// A data binding of a saved configuration names a column the database lacks.
    /// </summary>
    public class DataBindingException : ProviderException
    {
        public DataBindingException(string message, string linkName, string tableName, string columnName) : base(message)
        {
            LinkName = linkName;
            TableName = tableName;
            ColumnName = columnName;
        }

        public string LinkName { get; private set; }
        public string TableName { get; private set; }
        public string ColumnName { get; private set; }
    }

    /// <summary>
    /// A list definition of a saved configuration names a table the database lacks.
    /// </summary>
    public class ListBindingException : ProviderException
    {
        public ListBindingException(string message, string folderPath, string valueItem) : base(message)
        {
            FolderPath = folderPath;
            ValueItem = valueItem;
        }

        public string FolderPath { get; private set; }
        public string ValueItem { get; private set; }
    }

    /// <summary>
    /// A key value holds characters a file name cannot (folder provider).
    /// </summary>
    public class InvalidCharcterException : ProviderException
    {
        public InvalidCharcterException(string message) : base(message)
        {
        }
    }
}
