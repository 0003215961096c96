using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ELBETO.AsureID.CardData
{
    /// <summary>
    /// A data view: tables of one or more data sources joined by foreign keys, shown as one
    /// record. Saved by name in the native database (DA.DataView), as XML in its Design.
    /// </summary>
    public class DataView
    {
        #region Nested types

        public class DataViewException : Exception
        {
            public DataViewException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// More than one table of the view is a data source's primary table.
        /// </summary>
        public class MultiPrimaryTableException : DataViewException
        {
            public MultiPrimaryTableException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// Two columns of the view are shown under the same name.
        /// </summary>
        public class InvalidColumnNameException : DataViewException
        {
            public InvalidColumnNameException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// A column of a view table and the name the view shows it under (null: its own).
        /// </summary>
        public class DataViewColumnInfo
        {
            public string ColumnName { get; set; }
            public string AliasName { get; set; }
        }

        /// <summary>
        /// A table of the view and the column of another view table it joins on.
        /// </summary>
        public class DataViewTableInfo
        {
            private List<DataViewColumnInfo> _columns = new List<DataViewColumnInfo>();

            public string TableName { get; set; }
            public DataSource DataSource { get; set; }
            public string ForeignKeyDataViewTableName { get; set; }
            public string ForeignKeyColumnName { get; set; }

            public List<DataViewColumnInfo> Columns
            {
                get { return _columns; }
                set { _columns = value; }
            }

            /// <summary>
            /// The view column of a table column, or null when the view does not show it.
            /// </summary>
            public DataViewColumnInfo GetColumnInfo(string columnName)
            {
                return _columns.Find(column => column.ColumnName == columnName);
            }

            /// <summary>
            /// The name a table goes by in a view: its data source and table.
            /// </summary>
            public static string CreateDataViewTableName(DataSource dataSource, string tableName)
            {
                return string.Format("{0}.{1}", dataSource.DataSourceName, tableName);
            }
        }

        #endregion

        private Dictionary<string, DataViewTableInfo> _dataViewTables = new Dictionary<string, DataViewTableInfo>();

        public long DataViewID { get; set; }

        public string DataViewName { get; set; }

        /// <summary>
        /// The view's tables by view table name (CreateDataViewTableName).
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, DataViewTableInfo> DataViewTables
        {
            get { return _dataViewTables; }
        }

        /// <summary>
        /// The tables as a list, the form the view is saved in.
        /// </summary>
        public List<DataViewTableInfo> Tables
        {
            get { return new List<DataViewTableInfo>(_dataViewTables.Values); }
            set
            {
                _dataViewTables.Clear();
                foreach (DataViewTableInfo table in value)
                    _dataViewTables.Add(DataViewTableInfo.CreateDataViewTableName(table.DataSource, table.TableName), table);
            }
        }

        /// <summary>
        /// The saved view of that name, or null when there is none.
        /// </summary>
        public static DataView Open(string dataViewName)
        {
            AppData.DA.Database.Open();
            AppData.DataView row = AppData.DA.DataView.GetByName(dataViewName);
            if (row == null || row.Design == null || row.Design.Length == 0)
                return null;
            DataView dataView;
            using (MemoryStream stream = new MemoryStream(row.Design))
                dataView = (DataView)new XmlSerializer(typeof(DataView)).Deserialize(stream);
            dataView.DataViewID = row.DataViewID;
            dataView.DataViewName = row.DataViewName;
            return dataView;
        }

        /// <summary>
        /// Saves the view under the name, replacing a view of that name. Refuses a view with
        /// two primary tables or two columns shown under one name.
        /// </summary>
        public static void Save(DataView dataView, string dataViewName, out string warning)
        {
            warning = string.Empty;
            int primaryTables = 0;
            List<string> shownNames = new List<string>();
            foreach (DataViewTableInfo table in dataView._dataViewTables.Values)
            {
                if (table.DataSource.PrimaryTableName == table.TableName)
                    primaryTables++;
                foreach (DataViewColumnInfo column in table.Columns)
                {
                    string shownName = column.AliasName ?? column.ColumnName;
                    if (shownNames.Contains(shownName))
                        throw new InvalidColumnNameException(string.Format("The column name {0} is used more than once.", shownName));
                    shownNames.Add(shownName);
                }
            }
            if (primaryTables > 1)
                throw new MultiPrimaryTableException("A data view can have only one primary table.");

            dataView.DataViewName = dataViewName;
            AppData.DA.Database.Open();
            AppData.DataView row = AppData.DA.DataView.GetByName(dataViewName);
            bool isNew = row == null;
            if (isNew)
                row = new AppData.DataView { DataViewName = dataViewName };
            using (MemoryStream stream = new MemoryStream())
            {
                new XmlSerializer(typeof(DataView)).Serialize(stream, dataView);
                row.Design = stream.ToArray();
            }
            if (isNew)
                AppData.DA.DataView.Add(row);
            else
                AppData.DA.DataView.Update(row);
            dataView.DataViewID = row.DataViewID;
        }

        /// <summary>
        /// The names of the saved views.
        /// </summary>
        public static List<string> GetDataViewList()
        {
            AppData.DA.Database.Open();
            return AppData.DA.DataView.GetNameList();
        }
    }
}
