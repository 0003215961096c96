/*
 * Describes where a template data field takes its data: a named data source with a table and
 * field, or an image folder with an optional key field. PopulateDataField applies that description
 * to a field. It chooses an existing named source, a new folder source or the data-entry source,
 * then sets the table and database names and the master/child binding between cloned fields.
 * Static helpers map field types to the database types they accept, build list info for dynamic
 * lists, and check that a live-link table and column exist.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using System.Data;

using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class DataSourceProperties
    {
        public string DataSourceName = "";
        public string TableName = "";
        public string FieldName = "";
        /// <summary>
        /// Holds the second field: the display field for dynamic lists, or the key field name for
        /// folder sources.
        /// </summary>
        public string FieldName2 = "";
        public List<DbType> SupportedDbTypes = new List<DbType>(0);
        public bool AllowModifications = true;

        public bool IsFolderDataSource;
        public string FolderPath = String.Empty;
        public DataSource.ImageFormat FolderImageFormat = DataSource.ImageFormat.Any;
        public bool FolderUsesTemplateKeyField;

        public DataSourceProperties(List<DbType> supportedDbTypes, bool allowModifications)
        {
            SupportedDbTypes = supportedDbTypes;
            AllowModifications = allowModifications;
        }

        public DataSourceProperties(String dataSourceName, String table, String field, List<DbType> supportedDbTypes, bool allowModifications)
            : this(dataSourceName, table, field, "", supportedDbTypes, allowModifications)
        { }

        public DataSourceProperties(String dataSourceName, String table, String field, String field2, List<DbType> supportedDbTypes, bool allowModifications)
            :this(supportedDbTypes, allowModifications)
        {
            DataSourceName = dataSourceName;
            TableName = table;
            FieldName = field;
            FieldName2 = field2;
        }

        /// <summary>
        /// Folder sources use the fixed table name #FOLDER# and accept only binary data. Their data
        /// source name is derived from the folder path and the field.
        /// </summary>
        public DataSourceProperties(string folderPath, string field, string keyFieldName, DataSource.ImageFormat imageFormat, bool allowModifications)
            : this(DataSource.CreateFolderDataSourceName(folderPath, field), "#FOLDER#", field, keyFieldName, new List<DbType>(new DbType[] { System.Data.DbType.Binary }), allowModifications)
        {
            IsFolderDataSource = true;
            FolderPath = folderPath;
            FolderImageFormat = imageFormat;

            // A null, empty or #DEFAULT# key field means the template's own key field is used.
            // FieldName2 is normalised to #DEFAULT# so the empty case reads the same as the
            // explicit one.
            if (String.IsNullOrEmpty(keyFieldName) || keyFieldName.Equals("#DEFAULT#"))
            {
                FolderUsesTemplateKeyField = true;
                FieldName2 = "#DEFAULT#";
            }
        }

        public DataSourceProperties()
        { }

        public void PopulateDataField(DataSourceManager dataSourceManager, ITemplateField dataField)
        {
            if(dataField == null)
                return;

            // Captured before the source is replaced, because the data-entry naming rule below
            // compares against it.
            DataSource oldDataSource = dataField.DataSource;

            DataFieldManager dataFieldManager = dataSourceManager.DataFieldManager;

            // A name already known to the data field manager wins over the folder flag, so an
            // existing source is reused rather than a new folder source being added.
            if (DataSourceName != null && dataFieldManager.DataSourceList.ContainsKey(DataSourceName))
            {
                 dataField.DataSource = dataFieldManager.DataSourceList[DataSourceName];
            }
            else if (IsFolderDataSource) 
            {
                DataSource folderDataSource = new DataSource(DataSource.ProviderTypeEnum.Folder);
                folderDataSource.FolderPath = FolderPath;
                folderDataSource.FolderImageFieldName = Global.CreateValidDBName(FieldName);
                // The new source is registered with the manager before it is attached to the
                // field.
                dataSourceManager.AddDataSource(folderDataSource, null);
                dataField.DataSource = folderDataSource;
            }
            else
            {
                //Defaults to the Data Entry Data Source as it is safe for all Templates and
                //the Data Entry Data Source matches the Design Data Source
                dataField.DataSource = dataFieldManager.DataEntryDataSource;
            }

            dataField.TableName = TableName;

            // Folder fields take their folder settings and a validated database name, then return
            // before any of the binding or naming below.
            if (dataField.DataSource.ProviderType == DataSource.ProviderTypeEnum.Folder)
            {
                dataField.DataSource.FolderImageFormat = FolderImageFormat;
                dataField.DataSource.FolderKeyFieldName = FieldName2;
                dataField.DataSource.FolderUsesTemplateKeyField = FolderUsesTemplateKeyField;

                dataField.DBName = Global.CreateValidDBName(FieldName);

                return;
            }

            //Setup the Field and its slaves.
            if (dataField.DataSource.TemplateBind && dataField.IsClonedField(dataSourceManager.DesignControl.ActiveTableName))
            {
                //Clone is bound to its master so no Field name is needed.
                dataField.ChildBind = true;

                // Every field that is not itself a clone and whose database name equals FieldName
                // becomes a master. The field being populated is skipped, since it was just marked
                // ChildBind.
                foreach (ITemplateField templateField in dataFieldManager)
                {
                    if (!String.IsNullOrEmpty(templateField.DBName) && 
                        !templateField.ChildBind &&
                        templateField.DBName.Equals(FieldName))
                    {
                        templateField.MasterBind = true;
                    }
                }
            }

            if (dataField.DataSource.IsDataEntryDataSource)
            {
                // For the data-entry source, the database name is rebuilt from the field's own
                // Name only when the field came from another source, had no source, or has no
                // database name. Otherwise the existing name is kept.
                if (oldDataSource == null || !oldDataSource.IsDataEntryDataSource || 
                    String.IsNullOrEmpty(dataField.DBName))
                {
                    dataField.DBName = Global.CreateValidDBName(dataField.Name);
                }
            }
            else if (!dataField.MasterBind)
            {
                // A master-bound field keeps its database name; any other field on an external
                // source takes FieldName.
                dataField.DBName = FieldName;
            }
        }

        public static List<DbType> GetSupportedDbTypesForFieldType(DataFieldType fieldType)
        {
            // FieldNum and FieldNum64 share one list, as do the three image types. Any other type
            // yields a new empty list, meaning no database type is accepted.
            switch (fieldType)
            {
                case DataFieldType.FieldText:
                    return FieldText.SupportedDBTypes;
                case DataFieldType.FieldList:
                    return FieldList.SupportedDBTypes;
                case DataFieldType.FieldDate:
                    return FieldDate.SupportedDBTypes;
                case DataFieldType.FieldBool:
                    return FieldBool.SupportedDBTypes;
                case DataFieldType.FieldNum:
                case DataFieldType.FieldNum64:
                    return FieldNum64.SupportedDBTypes;
                case DataFieldType.FieldImage:
                case DataFieldType.FieldImagePrinted:
                case DataFieldType.FieldImageAuthorise:
                    return FieldImage.SupportedDBTypes;
                default:
                    return new List<DbType>(0);

            }
        }

        public static DynamicFieldListInfo AssignDynamicListDataSourceProps(DataFieldManager dataFieldManager, DataSourceProperties listDataSourceProps)
        {
            // When the name is null or unknown, the info is returned with its defaults untouched.
            // Otherwise FieldName becomes the key field and FieldName2 the display field.
            DynamicFieldListInfo dynamicFieldListInfo = new DynamicFieldListInfo();
            if (listDataSourceProps.DataSourceName != null && dataFieldManager.DataSourceList.ContainsKey(listDataSourceProps.DataSourceName))
            {
                dynamicFieldListInfo.DataSource = dataFieldManager.DataSourceList[listDataSourceProps.DataSourceName];
                dynamicFieldListInfo.TableName = listDataSourceProps.TableName;
                dynamicFieldListInfo.KeyFieldName = listDataSourceProps.FieldName;
                dynamicFieldListInfo.DisplayFieldName = listDataSourceProps.FieldName2;
            }
            return dynamicFieldListInfo;
        }

        public static bool IsLiveLinkDataSourceValid(DataSource datasource, string tableName, string fieldName)
        {
            // The conditions are evaluated left to right, so null and empty values are rejected
            // before Tables or Columns is indexed.
            if (datasource != null &&
                tableName != null && fieldName != null &&
                datasource.DataSourceName != null && datasource.DataSourceName.Length > 0 &&
                tableName.Length > 0 && fieldName.Length > 0 &&
                datasource.Tables.ContainsKey(tableName)&& datasource.Tables[tableName].Columns.ContainsKey(fieldName))
                    return true;
            return false;
       }
    }
}
