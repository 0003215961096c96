/*
 * Wraps one opened CardTemplate for import and export. The constructor opens the application
 * database and loads a template by name into a static field, and the instance and static methods
 * then read that template. Because the field is static, each new TemplateInfo replaces the
 * template for all callers, and GetTemplateFieldInfo and FieldList fail unless a constructor has
 * run first. GetFieldNames and GetTemplateTableName keep this order by constructing an instance
 * before reading. Field discovery keeps only fields bound directly to the data-entry database,
 * matches each one to its record definition, and marks key, unique and signature fields.
 */
using System;
using System.Collections.Generic;

using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.ImportExportUtil
{
    /// <summary>
    /// This is a wrapper for the CardTemplate class
    /// </summary>
    public class TemplateInfo
    {
        /// <summary>
        /// Shared by every instance and static member, it holds the template from the most recent
        /// constructor call.
        /// </summary>
        private static CardTemplate template = null;
        private static List<TemplateFieldInfo> m_FieldList = new List<TemplateFieldInfo>( );

        public static List<TemplateFieldInfo> FieldList
        {
            get
            {
                // Recomputed on every read, so each access walks the template's fields again.
                m_FieldList = TemplateInfo.GetTemplateFieldInfo( );

                TemplateFieldInfo[] objectList = new TemplateFieldInfo[m_FieldList.Count];
                m_FieldList.CopyTo( objectList );
                // Callers get a fresh list and cannot change m_FieldList through it, though the
                // TemplateFieldInfo objects are the same instances.
                return new List<TemplateFieldInfo>( objectList );
            }
        }


        public TemplateInfo( string templateName )
        {
            AsureID.AppData.DA.Database.Open( );
            // Overwrites the static template, so any earlier TemplateInfo now also reports this
            // template.
            template = ELBETO.AsureID.Template.CardTemplate.Open( templateName );
        }

        public string TemplateName
        {
            get
            {
                return template.TemplateName;
            }
        }

        public static List<string> GetTemplateNames( )
        {
            List<string> templateNames = new List<string>( );

            try
            {
                ELBETO.AsureID.AppData.DA.Database.Open();
                foreach (ELBETO.AsureID.AppData.Template dbTemplate in ELBETO.AsureID.AppData.DA.Template.GetList())
                    templateNames.Add(dbTemplate.Name);
                    
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return templateNames;
        }

        public static bool DoesTemplateExist( string templateName )
        {
            AsureID.AppData.DA.Database.Open( );
            if( ELBETO.AsureID.AppData.DA.Template.GetByName( templateName ) == null )
                return false;
            return true;
        }

        // Gets the table name directly from the database given a template name
        public static string GetTemplateTableName( string templateName )
        {
            TemplateInfo TplInfo = new TemplateInfo( templateName );
            return TplInfo.GetTemplateTableName( );            
        }

        public static List<TemplateFieldInfo> GetFieldNames( string templateName )
        {
            // The instance is discarded, since constructing it only serves to load the template
            // that FieldList reads.
            new TemplateInfo( templateName );
            return FieldList;
        }

        /// <summary>
        /// Read From Array of names
        /// </summary>
        public static List<TemplateFieldInfo> GetTemplateFieldInfo( )
        {
            List<TemplateFieldInfo> fieldDefinitions = new List<TemplateFieldInfo>( );
            if( template.DataFieldManager.Count > 0 )
            {
                AsureID.AppData.DA.CreateNativeDataSource( );
                CardData.DataSource dataSource = template.DataFieldManager.DataEntryDataSource;
                string KeyFieldName = template.DataFieldManager.KeyField.DBName;
                foreach( ITemplateField field in template.DataFieldManager )
                {
                    string errorMessages = string.Empty;
                    field.DataSource.Initialize( out errorMessages );
                    // Child-bound fields and fields stored in a database other than the data-entry
                    // source are skipped.
                    if( !field.ChildBind && field.DataSource.DatabaseName == dataSource.DatabaseName )
                    {
                        foreach( IDataFieldDefinition obj in template.DataFieldManager.CardRecordDefinition.FieldDefinitions )
                        {
                            // Stops at the first definition whose name equals the field's DBName,
                            // and a field with no matching definition is left out.
                            if( obj.Name == field.DBName )
                            {
                                Type TheDataType;
                                // Nullable value types have a type name such as "Nullable`1", so a
                                // nullable int column is recorded as Int32.
                                if( obj.DataType.Name.Contains( "Nullable" ) )
                                    TheDataType = Nullable.GetUnderlyingType( obj.DataType );
                                else
                                    TheDataType = obj.DataType;
                                // The caption becomes ObjectName, so field lists and Linker show
                                // the caption while DBFieldName keeps the column name.
                                TemplateFieldInfo FieldInfo = new TemplateFieldInfo( obj.Caption, TheDataType, obj.Name, ( obj.Name == KeyFieldName ), field.IsUnique, obj.PreferredDBType );
                                fieldDefinitions.Add( FieldInfo );
                                // Check for Biometric data in case we are importing something that contains a thumb print.
                                // Since all image data types are byte arrays, we give special treatment for byte arrays
                                // and check the field type of that field to see whether it is a signature instead of an image type.
                                if( TheDataType == typeof( byte[] ) )
                                {
                                    try
                                    {
                                        // Only the first card's field list is consulted. If there
                                        // is no card or the lookup throws, the field stays
                                        // non-biometric.
                                        ITemplateDataContainer templateField = template.Cards[0].TemplateDataFieldList.FindByName( obj.Name );
                                        if( templateField != null )
                                            fieldDefinitions[fieldDefinitions.Count-1].isBiometricData = templateField.FieldType == DataFieldType.Signature;
                                        break;
                                    }
                                    catch
                                    {
                                        break;
                                    }
                                }

                                break;
                            }
                        }
                    }
                }                
            }
            return fieldDefinitions;
        }


        /// <summary>
        /// Gets the database table name for the specified template
        /// </summary>
        public string GetTemplateTableName()
        {
            try
            {
                // Failures while opening are swallowed, so the table name is returned whether or
                // not the open succeeded.
                CardData.CardDatabase templateDatabase = new CardData.CardDatabase(template, false, null);
                templateDatabase.Open();
            }
            catch
            { }
            return template.TableName;
        }

        public bool DoesDatabaseExist()
        {
            try
            {
                CardData.CardDatabase templateDatabase = new CardData.CardDatabase(template, false, null);
                // Any exception during the check is treated as the table not existing.
                return templateDatabase.CardRecordTableExits();
            }
            catch
            { }
            return false;
        }

        // Get the format of this image column
        public string GetColumnImageFormat( string ColumnName )
        {
            if( template.DataFieldManager.Count > 0 )
            {
                AsureID.AppData.DA.CreateNativeDataSource();
                CardData.DataSource dataSource = template.DataFieldManager.DataEntryDataSource;
                string KeyFieldName = template.DataFieldManager.KeyField.DBName;
                foreach( ITemplateField field in template.DataFieldManager )
                    if( field.Name == ColumnName)
                        return Enum.GetName(typeof(CardData.DataSource.ImageFormat), (field as FieldImage).ImageFormat);
            }
            // Also returned when no field has that name or the template has no fields.
            return string.Empty;
        }
    }
}
