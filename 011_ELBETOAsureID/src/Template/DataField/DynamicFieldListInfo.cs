using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Xml.Serialization;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.Template.DataField
{
    /// <summary>
    /// Where a list field takes its entries from: the key and display columns of a table of a data
    /// source. DynamicList reads them as key to display text.
    /// </summary>
    public class DynamicFieldListInfo : ICloneable
    {
        public DataSource DataSource { get; set; }

        [XmlIgnore]
        public string DataSourceName
        {
            get { return (DataSource != null) ? DataSource.DataSourceName : null; }
        }

        public string TableName { get; set; }

        public string KeyFieldName { get; set; }

        public string DisplayFieldName { get; set; }

        /// <summary>
        /// The entries of the list table, read on each call; empty when no source is set or the
        /// source cannot be read. A repeated key keeps its first display text.
        /// </summary>
        [XmlIgnore]
        public SortedList<string, string> DynamicList
        {
            get
            {
                SortedList<string, string> list = new SortedList<string, string>();
                if (DataSource == null || string.IsNullOrEmpty(TableName) || string.IsNullOrEmpty(KeyFieldName) || string.IsNullOrEmpty(DisplayFieldName))
                    return list;
                try
                {
                    IBaseProvider provider = DataSource.DataProvider;
                    provider.Bind(DataSource.ConnectionString, provider.SaveConfig(), DataSource.Schema);
                    try
                    {
                        DataSet ds = provider.GetList(new string[] { TableName }, KeyFieldName, DisplayFieldName);
                        if (ds.Tables.Count > 0)
                        {
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                string key = Convert.ToString(row[0]);
                                if (!list.ContainsKey(key))
                                    list.Add(key, Convert.ToString(row[1]));
                            }
                        }
                    }
                    finally
                    {
                        provider.Unbind();
                    }
                }
                catch (Exception e)
                {
                    Debug.Write(e);
                }
                return list;
            }
        }

        /// <summary>
        /// Type of the display column, string when the source does not describe it.
        /// </summary>
        [XmlIgnore]
        public Type DisplayFieldType
        {
            get { return GetKeyFieldType(DataSource, TableName, DisplayFieldName); }
        }

        /// <summary>
        /// Type of a column of a data source table, string when the source does not describe it.
        /// </summary>
        public static Type GetKeyFieldType(DataSource dataSource, string tableName, string fieldName)
        {
            DataSource.TableInfo table;
            DataSource.ColumnInfo column;
            if (dataSource != null && tableName != null && fieldName != null
                && dataSource.Tables.TryGetValue(tableName, out table)
                && table.Columns.TryGetValue(fieldName, out column) && column.SystemType != null)
            {
                return column.SystemType;
            }
            return typeof(string);
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
