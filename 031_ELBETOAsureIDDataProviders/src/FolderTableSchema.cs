/*
 * Describes a folder as a database with one table. FolderParms carries the folder path, image
 * format, key and image field names, and flags. FolderSchema registers one FolderTableSchema under
 * the fixed name "#FOLDER#", passing the connection string as its location. That table reports
 * exactly two fields: a string key and a binary image. The fields are built on the first
 * GetDataFields call and cached in _dataFields.
 */
using System;
using System.Data;

using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.Data.Providers
{
    public struct FolderParms
    {
        private string _folderPath;

        public string FolderPath
        {
            get { return _folderPath; }
            set { _folderPath = value; }
        }
        private string _imageFormat;

        public string ImageFormat
        {
            get { return _imageFormat; }
            set { _imageFormat = value; }
        }
        private string _keyFieldName;

        public string KeyFieldName
        {
            get { return _keyFieldName; }
            set { _keyFieldName = value; }
        }
        private string _imageFieldName;

        public string ImageFieldName
        {
            get { return _imageFieldName; }
            set { _imageFieldName = value; }
        }
        private bool _useTemplateKeyField;

        public bool UseTemplateKeyField
        {
            get { return _useTemplateKeyField; }
            set { _useTemplateKeyField = value; }
        }

        private bool _isReadOnly;
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }

        /// <summary>
        /// imagePath is stored as FolderPath.
        /// </summary>
        public FolderParms(string imagePath, string imageFormat, string keyFieldName, string imageFieldName, bool useTemplateKeyField, bool isReadOnly)
        {
            _folderPath = imagePath;
            _imageFormat = imageFormat;
            _keyFieldName = keyFieldName;
            _imageFieldName = imageFieldName;
            _useTemplateKeyField = useTemplateKeyField;
            _isReadOnly = isReadOnly;
        }
    }
    class FolderTableSchema : DatabaseTableSchema   
    {
        FolderParms _folderParms;
        public FolderTableSchema(string fullPathLocation, string folderName, FolderParms folderParms)
            : base(fullPathLocation, folderName)
        {
            _folderParms = folderParms;
        }

        /// <summary>
        /// The tableSchema argument is ignored. Once _dataFields holds anything, the cached
        /// collection is returned unchanged.
        /// </summary>
        public override DataFieldSchemaCollection GetDataFields(string tableSchema)
        {
            if (_dataFields.Count > 0)
                return _dataFields;

            DataFieldSchema d = new DataFieldSchema();
            // The key field is a required string whose length is unlimited, shown by -1 for both
            // MaxCharacters and Size.
            d.Name = _folderParms.KeyFieldName; 
            d.AutoIncrement = false;
            d.KeyField = true;
            d.DataType = DbType.String;
            d.SystemType = typeof(string);
            d.MaxCharacters = -1;
            d.Size = -1;
            d.AllowDBNull = false;
            d.Compute = false;
            d.Long = false;
            _dataFields.Add(_folderParms.KeyFieldName, d);

            // The image field is a required, non-key byte array flagged as Long. Its dictionary
            // key is ImageFieldName, so it must differ from KeyFieldName.
            d = new DataFieldSchema();
            d.Name = _folderParms.ImageFieldName; 
            d.AutoIncrement = false;
            d.KeyField = false;
            d.DataType = DbType.Binary;
            d.SystemType = typeof(byte[]);
            d.MaxCharacters = -1;
            d.Size = -1;
            d.AllowDBNull = false;
            d.Compute = false;
            d.Long = true;
            _dataFields.Add(_folderParms.ImageFieldName, d);

            return _dataFields;
        }
    }
    public class FolderSchema : DatabaseSchema
    {
        /// <summary>
        /// Each FolderSchema exposes only this table name, whatever the folder path or the schema
        /// argument.
        /// </summary>
        private const string FOLDER_TABLE_NAME = "#FOLDER#";
        private FolderParms _folderParms;

        public FolderSchema(FolderParms folderParms)
        {
            _folderParms = folderParms;
        }

        protected override void InitDatabaseTableSchemaCollection(string connString, string dbUser, string schema)
        {
            // connString becomes the table's full path location, and dbUser and schema are unused.
            FolderTableSchema d = new FolderTableSchema(connString, FOLDER_TABLE_NAME, _folderParms);
            _databaseTables.Add(FOLDER_TABLE_NAME, d);
        }
    }
}
