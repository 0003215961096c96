using System;

namespace ELBETO.AsureID.ImportExportUtil
{
    /// <summary>
    /// Links a source column either to a template field or to an export column. The constructor
    /// used decides which of the two is set.
    /// </summary>
    public class Linker 
    {
        public Linker( ColumnInfo SourceColumn, TemplateFieldInfo TargetColumn )
        {
            _SourceColumn = SourceColumn;
            _TargetColumn = TargetColumn;
        }
        /// <summary>
        /// Default Linker Constructor
        /// </summary>
        public Linker()
        {
        }

        /// <summary>
        /// Construct a Linker of source ColumnInfo to Export ColumnInfo
        /// </summary>
        public Linker( ColumnInfo SourceColumn, ColumnInfo ExportColumn )
        {
            _SourceColumn = SourceColumn;
            _ExportColumn = ExportColumn;
        }

        #region Public Members

        private ColumnInfo _SourceColumn;
        /// <summary>
        /// This is the SourceColumn as a ColumnInfo class.
        /// </summary>
        public ColumnInfo SourceColumn
        {
            get
            {
                return _SourceColumn;
            }
            set
            {
                _SourceColumn = value;
            }
        }

        private ColumnInfo _ExportColumn;
        /// <summary>
        /// This is the OleDB or SQL source column
        /// </summary>
        public ColumnInfo ExportColumn
        {
            get { return _ExportColumn; }
            set { _ExportColumn = value; }
        }

        /// <summary>
        /// The Target column is where the data being fetched will be entered
        /// </summary>
        private TemplateFieldInfo _TargetColumn;
        public TemplateFieldInfo TargetColumn
        {
            get
            {
                return _TargetColumn;
            }
            set
            {
                _TargetColumn = value;
            }
        }

        /// <summary>
        /// This is a unique Identifier for the Access Db that is used when Appending.
        /// </summary>
        private bool _IsUnique;
        public bool IsUnique
        {
            get
            {
                return _IsUnique;
            }
            set
            {
                _IsUnique = value;
            }
        }

        private bool _IsFileImport;
        public bool IsFileImport
        {
            get
            {
                return _IsFileImport;
            }
            set
            {
                _IsFileImport = value;
            }
        }

        private bool _IsBiometricData;
        public bool IsBiometricData
        {
            get
            {
                return _IsBiometricData;
            }
            set
            {
                _IsBiometricData = value;
            }
        }

        private string _FileImportPath;
        public string FileImportPath
        {
            get
            {
                return _FileImportPath;
            }
            set
            {
                _FileImportPath = value;
            }
        }

        private string _FileImportColumnForName;
        public string FileImportColumnForName
        {
            get
            {
                return _FileImportColumnForName;
            }
            set
            {
                // Assigning a name column, even null, switches the link into file-import mode,
                // which changes how ToString renders it.
                _IsFileImport = true;
                _FileImportColumnForName = value;
            }
        }

        private bool _ColumnContainsActualNames;
        public bool ColumnContainsActualNames
        {
            get
            {
                return _ColumnContainsActualNames;
            }
            set
            {
                _ColumnContainsActualNames = value;
            }
        }

        public enum ImgType
        {
            JPEG = 0,
            GIF = 1,
            BMP = 2,
            TIFF = 3,
            PICT = 4,
            PNG = 5,
            PCX = 6,
            JPG = JPEG
        }

        /// <summary>
        /// An unset value is JPEG, because that member is numbered zero.
        /// </summary>
        private ImgType _FileImportExtension;
        public ImgType FileImportExtension
        {
            get
            {
                return _FileImportExtension;
            }
            set
            {
                _FileImportExtension = value;
            }
        }

        // Support for Date/Time import. Need to define the column where the data will be retrieved from in the
        // CSV, Oracle, SQL, Sybase database.
        public string ImportColumnName
        {
            get; set; 
        }

        /// <summary>
        /// The format of the image:  PNG, TIFF, WMF, etc.
        /// </summary>
        public string ImageColumnFormat
        {
            get; set; 
        }

        public override string ToString()
        {
            // The plain form names TargetColumn, or ExportColumn for a link to an export column.
            // For example, source Id and target Badge give "Id -> Badge (Unique)", or "Id -> Badge"
            // after Trim. The equality operators compare these strings.
            if( !_IsFileImport )
                return string.Format( "{0} -> {1} {2}", _SourceColumn, (object)_TargetColumn ?? _ExportColumn, (_IsUnique ? "(Unique)" : "") ).Trim();
            else
                return string.Format( "{1}\\{2} -> {0}", _TargetColumn, _FileImportPath, _FileImportColumnForName ).Trim();
        }

        /// <summary>
        /// Returns the same text as ToString, exposed as a property.
        /// </summary>
        public string DisplayInfo
        {
            get
            {
                return this.ToString();
            }
        }

        #endregion

        #region Operator Overlodings
        public static bool operator ==(Linker left, Linker Right)
        {
            // Two null references are equal. If exactly one side is null, the exception is caught
            // and the result is false.
            if ((object)left == null && (object)Right == null)
                return true;
            try
            {
                if (left.ToString().Equals(Right.ToString()))
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool operator !=(Linker left, Linker Right)
        {
            return !(left == Right);
        }
        #endregion

    }
}
