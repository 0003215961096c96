/*
 * Describes one card-template field for import and export: its caption, column name, types, key
 * and unique flags, and whether it holds signature data. ToString gives the caption, which Linker
 * prints and compares.
 */
using System;
using System.Data;
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.ImportExportUtil
{
    public class TemplateFieldInfo
    {
        public string ObjectName = string.Empty;
        public string DBFieldName = string.Empty;
        public Type dataType;
        public bool isKey;
        public bool isUnique;
        public DbType DBDataType = DbType.String;
        /// <summary>
        /// The constructor does not set this; TemplateInfo.GetTemplateFieldInfo fills it in for
        /// byte-array fields.
        /// </summary>
        public bool isBiometricData;

        public TemplateFieldInfo(string ObjName, Type type, string dbFieldName, bool isKey, bool isUnique, DbType dbtype)
        {
            this.ObjectName = ObjName;
            this.dataType = type;
            this.DBFieldName = dbFieldName;
            this.isKey = isKey;
            this.isUnique = isUnique;
            this.DBDataType = dbtype;
        }
        public override string ToString()
        {
            return this.ObjectName;
        }
    }
}
