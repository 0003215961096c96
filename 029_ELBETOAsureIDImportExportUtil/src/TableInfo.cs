/*
 * Pairs a table name with its list of ColumnInfo entries, and the constructor starts the list
 * empty so callers can add to Columns at once.
 */
using System.Collections.Generic;

namespace ELBETO.AsureID.ImportExportUtil
{
    public class TableInfo
    {
        public TableInfo(string name)
        {
            _name = name;
            _columns = new List<ColumnInfo>();
        }

        private string _name;
        private List<ColumnInfo> _columns;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public List<ColumnInfo> Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                // Replaces the whole list, and the object then shares the caller's list reference.
                _columns = value;
            }
        }
    }
}
