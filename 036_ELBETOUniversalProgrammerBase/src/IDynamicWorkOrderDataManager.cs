using System.Collections.Generic;
using System.Data;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Tables created at run time for the work orders and their records.
    /// </summary>
    public interface IDynamicWorkOrderDataManager
    {
        bool CreateTable(string tableName, IList<DataColumn> tableColumns, string primaryKeyColumnName);
        bool AddColumnsToTable(string tableName, IList<DataColumn> tableColumns);
        bool TableExists(string tableName);
        bool ColumnExists(string tableName, string columnName);
        bool RenameTable(string oldtableName, string newTableName);
        bool DeleteTable(string tableName);
        bool AddRecords(DataTable dataTable, string primaryKeyName);

        /// <summary>
        /// Writes every row of the table back, matched on the primary key.
        /// </summary>
        bool UpdateRecords(DataTable dataTable, string primaryKeyColumnName);
        bool UpdateRecords(DataTable dataTable, string primaryKeyColumnName, int recordNumber);
        bool RemoveRecords(string tableName, string primaryKeyColumnName, List<object> primaryKeyList);
        string CreateValidColumnName(string p);
        ulong? GetColumnMaxValue(string tableName, string columnName);
        DataTable GetDataForTable(string tableName);
        DataTable GetDataForTable(string tableName, IList<string> selectColumnNames);
        DataTable GetDataForTable(string tableName, IList<string> selectColumnNames, string filterColumn, object filterValue);
    }
}
