/*
 * Holds one constraint: its name, the column it applies to and whether it is a primary key, all
 * set through properties after the empty constructor.
 */
namespace ELBETO.AsureID.ImportExportUtil
{
    public class ConstraintInfo
    {
        public ConstraintInfo( )
        {
        }

        private string _Name;
        private string _ColumnName;
        /// <summary>
        /// Defaults to false, so a constraint is not a primary key unless this is set.
        /// </summary>
        private bool _IsPrimaryKey;

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public string ColumnName
        {
            get
            {
                return _ColumnName;
            }
            set
            {
                _ColumnName = value;
            }
        }

        public bool IsPrimaryKey
        {
            get
            {
                return _IsPrimaryKey;
            }
            set
            {
                _IsPrimaryKey = value;
            }
        }
    }
}
