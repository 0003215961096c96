/*
 * Reads and writes card images as files in a folder, mapping each card row to a file whose base
 * name is the row's key value. FillData and Update both first resolve the configured key field
 * into one of two forms: a single column, or a '+'-joined list of columns, constants and operator
 * markers. They then compute a file name per row. FillData looks up name.* in
 * FolderParms.FolderPath, puts image bytes or a shared placeholder into the image column, and sets
 * the ImageFieldName_(Exists) flag. Update writes changed images back, while the ODBC command and
 * SQL builders it overrides return empty text or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using ELBETO.AsureID.Data.Providers.Exceptions;
using ELBETO.AsureID.Data.Providers.Properties;

namespace ELBETO.AsureID.Data.Providers
{
    /// <summary>
    /// Derives from BaseAdapter but issues no SQL of its own. _folderParms is fixed at construction
    /// and drives every file name, image format and read-only decision in FillData and Update.
    /// </summary>
    class FolderAdapter : BaseAdapter
    {
        #region constants
        /// <summary>
        /// Appended to FolderParms.ImageFieldName to form the boolean column name, for example
        /// Photo_(Exists). FillData and Update set that column to whether a matching file was found
        /// on disk.
        /// </summary>
        private const string IMAGE_EXITS_SUFFIX = "_(Exists)";
        private const string IMAGE_EXITS_DBNAME_SUFFIX = "(?)";
        #endregion

        #region member vars
        private const string FOLDER_PROVIDER = "Folder";

        /// <summary>
        /// Supplies FolderPath, KeyFieldName, UseTemplateKeyField, ImageFieldName, ImageFormat and
        /// IsReadOnly; it is assigned only in the constructor.
        /// </summary>
        private FolderParms _folderParms;
        private int _recordCount;
        /// <summary>
        /// Public and overwritable through SetFolderCardRecordSet. The caption lookups in FillData
        /// and Update go through the base class's m_cardRecordSet, not through this field.
        /// </summary>
        public CardRecordSet _currentCardRecordSet;
        #endregion

        #region Initialization
        /// <summary>
        /// Replaces the record set given to the constructor; FolderProvider.BuildAdapter calls it
        /// right after construction with the same value.
        /// </summary>
        public void SetFolderCardRecordSet(CardRecordSet set)
        {
            _currentCardRecordSet = set;
        }

        /// <summary>
        /// Square brackets are the identifier quote pair this adapter reports. A new array is
        /// returned on each read, so a caller cannot alter a shared copy.
        /// </summary>
        protected override char[] QuoteChar
        {
            get
            {
                return new char[] { '[', ']' };
            }
        }

        /// <summary>
        /// Both arguments are stored as given with no null check. A null folderParms fails only
        /// when FillData or Update first reads it.
        /// </summary>
        public FolderAdapter(FolderParms folderParms, CardRecordSet set)
        {
            _folderParms = folderParms;
            _currentCardRecordSet = set;
        }

        /// <summary>
        /// Builds an ODBC adapter whose four commands have empty text and share the given
        /// connection. The 'as' cast yields null for a non-ODBC connection, which leaves the
        /// commands without a connection instead of throwing here.
        /// </summary>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection)
        {
            OdbcDataAdapter dataAdapter = new OdbcDataAdapter();

            dataAdapter.SelectCommand = new OdbcCommand(String.Empty, connection as OdbcConnection);
            dataAdapter.InsertCommand = new OdbcCommand(String.Empty, connection as OdbcConnection);
            dataAdapter.UpdateCommand = new OdbcCommand(String.Empty, connection as OdbcConnection);
            dataAdapter.DeleteCommand = new OdbcCommand(String.Empty, connection as OdbcConnection);

            return dataAdapter;
        }

        /// <summary>
        /// Sets only the command that matches adapterType, again with empty text. Any other value
        /// falls to default and returns an adapter with no commands at all.
        /// </summary>
        protected override DbDataAdapter BuildDataAdapter(DbConnection connection, BaseAdapter.AdapterType adapterType)
        {
            OdbcDataAdapter dataAdapter = new OdbcDataAdapter();
            switch (adapterType)
            {
                case AdapterType.Select:
                    dataAdapter.SelectCommand = new OdbcCommand(String.Empty, connection as OdbcConnection);
                    break;
                case AdapterType.Insert:
                    dataAdapter.InsertCommand = new OdbcCommand(String.Empty, connection as OdbcConnection);
                    break;
                case AdapterType.Update:
                    dataAdapter.UpdateCommand = new OdbcCommand(String.Empty, connection as OdbcConnection);
                    break;
                case AdapterType.Delete:
                    dataAdapter.DeleteCommand = new OdbcCommand(String.Empty, connection as OdbcConnection);
                    break;
                default:
                    break;
            }

            return dataAdapter;
        }

        /// <summary>
        /// The DbType is mapped through TypeConverters.DbTypeToSqlDbType before it is handed to the
        /// OdbcParameter constructor.
        /// </summary>
        protected override DbParameter BuildParameter(string name, DbType dbType)
        {
            return new OdbcParameter(name, TypeConverters.DbTypeToSqlDbType(dbType));
        }

        /// <summary>
        /// Sorting, filtering and grouping add nothing to the QueryContext, because FillData only
        /// walks rows that are already present in the DataSet.
        /// </summary>
        protected override void BuildSortingForBrowsing(QueryContext context)
        {
        }
        protected override void BuildFilterForBrowsing(QueryContext context)
        {
        }

        protected override void BuildGroupingForBrowsing(QueryContext context)
        {
        }

        /// <summary>
        /// Adds to the ODBC parameter collection. A command of another provider type makes the cast
        /// null, and the call then throws NullReferenceException.
        /// </summary>
        protected override void AddWithValue(DbCommand command, string paramName, object paramValue)
        {
            (command as OdbcCommand).Parameters.AddWithValue(paramName, paramValue);
        }

        /// <summary>
        /// Browsing and counting both produce empty command text, since this adapter builds no SQL.
        /// </summary>
        protected override string BuildSelectCommandForBrowsing(long startIdx, long pageSize, QueryContext context, bool keysOnly, bool includeImages)
        {
            return String.Empty;
        }

        protected override string BuildSelectCommandForCounting(QueryContext context)
        {
            return String.Empty;

        }

        public override long GetRecordCount(DbConnection connection, QueryContext context)
        {
            return _recordCount;

        }

        /// <summary>
        /// Adds no keys; ds is returned to the caller exactly as it came in.
        /// </summary>
        public override void GetKeys(DataSet ds, DbConnection connection, long startIdx, long pageSize, QueryContext context, bool keysOnly)
        {

        }

        /// <summary>
        /// Folder data has no identity query, so the command text is empty.
        /// </summary>
        protected override string BuildSelectIdentityCmd(string tableName)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns null for any sequence field, so no number is generated for folder records.
        /// </summary>
        protected override object GetCurrentAutoIncrementNumber(DbDataAdapter adapter, string seqFieldName)
        {
            return null;
        }


        /// <summary>
        /// Select and update command setup are no-ops; Update writes image files directly instead
        /// of running commands.
        /// </summary>
        protected override void BuildSelectCommand(ProviderConfig baseConfig)
        {
        }

        protected override void BuildUpdateCommand(ProviderConfig baseConfig)
        {
        }

        /// <summary>
        /// Delegates with performPhotoExistsQuery set to true.
        /// </summary>
        public override void FillData(DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider)
        {
            FillData(data, startIdx, pageSize, context, isKeyProvider, true);
        }

        /// <summary>
        /// Fills the image column and the _(Exists) flag for one page of rows in the "fields"
        /// table. After the key field is resolved, exactly one of three row passes runs. The first
        /// evaluates a '+' list with &lt;&lt;Operator_Add&gt;&gt;/&lt;&lt;Operator_Sub&gt;&gt;
        /// markers left to right. The second concatenates a '+' list as it stands. The third treats
        /// a single column's value as the file base name. Each row runs in its own try with an
        /// empty catch, so a failing row is left as it was and the page continues.
        /// </summary>
        public override void FillData(DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider, bool performPhotoExistsQuery)
        {
            // Encodes BaseAdapter.NullImage once into imageBytes. Rows outside the image-loading
            // window receive these placeholder bytes when a file exists, without that file being
            // opened.
            MemoryStream ms = new MemoryStream();
            BaseAdapter.NullImage.Save(ms, BaseAdapter.NullImage.RawFormat);
            byte[] imageBytes = ms.ToArray();

            // The template key name wins when UseTemplateKeyField is set; otherwise the configured
            // KeyFieldName is used.
            String keyFieldName = _folderParms.UseTemplateKeyField ? m_keyProviderKeyName : _folderParms.KeyFieldName;
            // The separator is just "+". It joins resolved segments below and is later split on
            // again to recover them.
            string SYMBOL_EXPRESSION_COMBINATION = "+" + "";
            // A key that is already a column of "fields" is used unchanged. Otherwise it is
            // rewritten into captions from the record definition, and the later Columns.Contains
            // checks test those captions.
            if ((!data.Tables["fields"].Columns.Contains(keyFieldName)))
            {
                // A '?'-separated key lists its parts after the first '?'. Example:
                // "?First?:-?Last" splits to ["", "First", ":-", "Last"]. The loop starts at index
                // 1, keeps ":-" verbatim, and replaces First and Last with their captions, giving
                // for instance "First Name+:-+Last Name+" with a trailing '+'.
                if (keyFieldName.Contains("?"))
                {
                    string[] str_fieldnames = keyFieldName.Split(new char[] { '?' });
                    keyFieldName = "";
                    for (int k = 1; k < str_fieldnames.Length; k++)
                    {
                        if (str_fieldnames[k] != string.Empty)
                        {
                            // A segment holding ':' is a constant or an operator marker and is
                            // copied verbatim. Any other segment is a field name, and a field
                            // whose caption is empty is dropped from the key.
                            if (str_fieldnames[k].Contains(":"))
                            {
                                keyFieldName += (str_fieldnames[k] + SYMBOL_EXPRESSION_COMBINATION);
                            }
                            else if (m_cardRecordSet.CardRecordDefinition.FieldDefinitions.FindByName(str_fieldnames[k]).Caption != "")
                            {
                                keyFieldName += (m_cardRecordSet.CardRecordDefinition.FieldDefinitions.FindByName(str_fieldnames[k]).Caption + SYMBOL_EXPRESSION_COMBINATION);
                            }
                        }
                    }
                }
                else
                {
                    // A plain key that is not a column becomes the caption of the field found
                    // under its valid DB name. It gains no '+', so it reaches the single-column
                    // check at the end.
                    keyFieldName = m_cardRecordSet.CardRecordDefinition.FieldDefinitions.FindByName(DataField.CreateValidDBName(keyFieldName)).Caption;
                }
            }

            // Operator markers select the evaluating path. A key that holds a marker but no '+'
            // matches neither inner branch, so the method returns without touching any row.
            if (keyFieldName.Contains("<<Operator_Add>>") || keyFieldName.Contains("<<Operator_Sub>>"))
            {
                if (keyFieldName.Contains(SYMBOL_EXPRESSION_COMBINATION))
                {
                    // Splitting on '+' leaves an empty last segment from the trailing separator,
                    // and empty segments are skipped. The row pass below does not depend on k, so
                    // it runs once for each segment that names a column and not at all if none
                    // does.
                    string[] str_Fieldnames = keyFieldName.Split(new char[] { '+' });
                    for (int k = 0; k < str_Fieldnames.Length; k++)
                    {
                        if (str_Fieldnames[k] != string.Empty && data.Tables["fields"].Columns.Contains(str_Fieldnames[k]))
                        {
                            int startRowIdx = 0;
                            int endRowIdx = 0;
                            bool retrieveImage = false;
                            // Row window: when startIdx <= 0, rows -startIdx through -startIdx +
                            // pageSize - 1 get real image bytes; startIdx 0 with pageSize 20 gives
                            // rows 0..19. A positive startIdx covers rows 0..min(pageSize - 1,
                            // rows in Tables[0] - 1) and fills only placeholders. The first window
                            // is not clamped to the row count, so an index past the end throws
                            // inside the per-row try and is swallowed.
                            if (startIdx <= 0)
                            {
                                startRowIdx = 0 - (int)startIdx;
                                endRowIdx = 0 - (int)startIdx + (int)pageSize - 1;
                                retrieveImage = true;
                            }
                            else
                            {
                                startRowIdx = 0;
                                endRowIdx = Math.Min((int)(pageSize - 1), data.Tables[0].Rows.Count - 1);
                                retrieveImage = false;
                            }
                            List<string> tempExpArray = new List<string>();
                            List<string> ExpArray1 = new List<string>();
                            // Each row starts with fresh token lists, so nothing from the previous
                            // row's expression carries over.
                            for (int j = startRowIdx; j <= endRowIdx; j++)
                            {
                                tempExpArray = new List<string>();
                                ExpArray1 = new List<string>();
                                // Any failure for this row is swallowed by the empty catch, and
                                // the loop moves on to the next row. Such failures include a bad
                                // expression, a missing column, an unreadable or locked file, or
                                // an index past the end.
                                try
                                {
                                    string strRootKey = "";

                                    // Tokenising follows the segment order, so operands and
                                    // markers line up exactly as they were written in the key.
                                    for (int i = 0; i < str_Fieldnames.Length; i++)
                                    {
                                        if (str_Fieldnames[i] != string.Empty)
                                        {
                                            if (str_Fieldnames[i].Contains(":"))
                                            {
                                                // Only the element after the first ':' is used, so
                                                // "x:5:9" contributes "5" and a segment ending in
                                                // ':' contributes an empty constant. Operator
                                                // markers become the bare tokens Operator_Add or
                                                // Operator_Sub.
                                                string[] str_ConstantFields = str_Fieldnames[i].Split(new char[] { ':' });
                                                if (str_ConstantFields[1].Contains("<<Operator_Add>>"))
                                                {
                                                    tempExpArray.Add("Operator_Add");
                                                }
                                                else if (str_ConstantFields[1].Contains("<<Operator_Sub>>"))
                                                {
                                                    tempExpArray.Add("Operator_Sub");
                                                }
                                                else
                                                {
                                                    tempExpArray.Add(str_ConstantFields[1]);
                                                }
                                            }
                                            else
                                            {
                                                // A column segment contributes the row's value as
                                                // text; DBNull gives an empty string.
                                                tempExpArray.Add(data.Tables["fields"].Rows[j][str_Fieldnames[i]].ToString());
                                            }
                                        }
                                    }
                                    string tempString = "";
                                    // Evaluation: ExpArray1 collects the tokens already scanned.
                                    // On an operator at i, the operand at i - 1 (the last
                                    // collected token) is replaced by the result and the tokens
                                    // after i + 1 are appended. That list then becomes the new
                                    // token list, and i = -1 restarts the scan at 0. Example:
                                    // ["12", Operator_Add, "3", "A"] becomes ["15", "A"], then
                                    // "15A". There is no precedence, and an operator that is first
                                    // or last indexes out of range, so the catch skips the row.
                                    for (int i = 0; i < tempExpArray.Count; i++)
                                    {
                                        // Addition tries int, then decimal, on each operand.
                                        // Parsing and ToString both follow the current culture, so
                                        // the separator of a decimal result depends on the
                                        // machine's settings.
                                        if (string.Equals(tempExpArray[i].ToString(), "Operator_Add"))
                                        {
                                            string ConInt1 = tempExpArray[i - 1];
                                            string ConInt2 = tempExpArray[i + 1];
                                            int tempIntegerVal1;
                                            int tempIntegerVal2;
                                            decimal tempDecimalVal;
                                            if (int.TryParse(ConInt1, out tempIntegerVal1))
                                            {
                                                if (int.TryParse(ConInt2, out tempIntegerVal2))
                                                {
                                                    tempString = (tempIntegerVal1 + tempIntegerVal2).ToString();
                                                }
                                                else if (decimal.TryParse(ConInt2, out tempDecimalVal))
                                                {
                                                    tempString = ((Decimal)tempIntegerVal1 + tempDecimalVal).ToString();
                                                }
                                                else
                                                {
                                                    // An int left side with non-numeric right side joins
                                                    // as text: "7" and "B" give "7B".
                                                    tempString = tempIntegerVal1 + ConInt2;
                                                }
                                            }
                                            else if (decimal.TryParse(ConInt1, out tempDecimalVal))
                                            {
                                                decimal tempDecimalVal2;
                                                if (decimal.TryParse(ConInt2, out tempDecimalVal2))
                                                {
                                                    tempString = (tempDecimalVal + tempDecimalVal2).ToString();
                                                }
                                                else if (int.TryParse(ConInt2, out tempIntegerVal2))
                                                {
                                                    tempString = (tempDecimalVal + tempIntegerVal2).ToString();
                                                }
                                                else
                                                {
                                                    tempString = tempDecimalVal + ConInt2;
                                                }

                                            }
                                            else
                                            {
                                                // When neither side is numeric, the operands are
                                                // joined as text: "AB" and "C" give "ABC".
                                                tempString = ConInt1 + ConInt2;
                                            }
                                            ExpArray1.RemoveAt(i - 1);
                                            ExpArray1.Add(tempString);
                                            for (int k1 = i + 2; k1 < tempExpArray.Count; k1++)
                                            {
                                                ExpArray1.Add(tempExpArray[k1]);
                                            }
                                            tempExpArray.Clear();
                                            tempExpArray = new List<string>();
                                            tempExpArray = ExpArray1;
                                            ExpArray1 = new List<string>();
                                            i = -1;
                                        }
                                        else if (string.Equals(tempExpArray[i].ToString(), "Operator_Sub"))
                                        {
                                            string ConInt1 = tempExpArray[i - 1];
                                            string ConInt2 = tempExpArray[i + 1];
                                            int tempIntegerVal1;
                                            int tempIntegerVal2;
                                            decimal tempDecimalVal;
                                            if (int.TryParse(ConInt1, out tempIntegerVal1))
                                            {
                                                if (int.TryParse(ConInt2, out tempIntegerVal2))
                                                {
                                                    // Subtraction has no text fallback. If either side
                                                    // is not a number, the row is skipped below.
                                                    tempString = (tempIntegerVal1 - tempIntegerVal2).ToString();
                                                }
                                                else if (decimal.TryParse(ConInt2, out tempDecimalVal))
                                                {
                                                    tempString = ((Decimal)tempIntegerVal1 - tempDecimalVal).ToString();
                                                }
                                            }
                                            else if (decimal.TryParse(ConInt1, out tempDecimalVal))
                                            {
                                                decimal tempDecimalVal2;
                                                if (decimal.TryParse(ConInt2, out tempDecimalVal2))
                                                {
                                                    tempString = (tempDecimalVal - tempDecimalVal2).ToString();
                                                }
                                                else if (int.TryParse(ConInt2, out tempIntegerVal2))
                                                {
                                                    tempString = (tempDecimalVal - tempIntegerVal2).ToString();
                                                }

                                            }
                                            // Text that parses as an int also parses as a decimal,
                                            // so only a non-numeric operand reaches the throw.
                                            if (!decimal.TryParse(ConInt1, out tempDecimalVal) || !decimal.TryParse(ConInt2, out tempDecimalVal))
                                            {
                                                throw new FormatException();
                                            }
                                            ExpArray1.RemoveAt(i - 1);
                                            ExpArray1.Add(tempString);
                                            for (int k1 = i + 2; k1 < tempExpArray.Count; k1++)
                                            {
                                                ExpArray1.Add(tempExpArray[k1]);
                                            }
                                            tempExpArray.Clear();
                                            tempExpArray = new List<string>();
                                            tempExpArray = ExpArray1;
                                            ExpArray1 = new List<string>();
                                            i = -1;
                                        }
                                        else
                                        {
                                            ExpArray1.Add(tempExpArray[i]);
                                        }
                                    }
                                    // The final token list is concatenated into the file's base
                                    // name with no separators between the tokens.
                                    foreach (string tempVal in ExpArray1)
                                    {
                                        strRootKey += tempVal;
                                    }


                                    // The pattern <key>.* matches files in FolderPath with any
                                    // extension. requiredImageFile is the single name carrying the
                                    // configured ImageFormat extension, joined with a backslash.
                                    string filter = string.Format("{0}.{1}", Convert.ToString(strRootKey), "*");
                                    // GetFiles throws when FolderPath is missing or inaccessible.
                                    // The row's catch absorbs that, so every row in the page fails
                                    // the same way and keeps its old values.
                                    string[] pictureFiles = Directory.GetFiles(_folderParms.FolderPath, filter);
                                    string requiredImageFile = string.Format("{0}\\{1}.{2}", _folderParms.FolderPath, Convert.ToString(strRootKey), _folderParms.ImageFormat);
                                    // Flag column name, for example Photo_(Exists); it must exist
                                    // in "fields" for any flag to be written.
                                    string toverifyImageexits = _folderParms.ImageFieldName + IMAGE_EXITS_SUFFIX;


                                    // With no match, only the flag is set to false, and the image
                                    // column keeps whatever value the row already had.
                                    if (pictureFiles.Length > 0)
                                    {
                                        if (retrieveImage)
                                        {
                                            ms = new MemoryStream();

                                            // With a single match, or several matches that lack
                                            // the configured-format file, the first entry GetFiles
                                            // returned is loaded. Several matches that include
                                            // <key>.<ImageFormat> load that file. The image is
                                            // saved in its own RawFormat into a fresh stream, and
                                            // disposing the Image releases the file.
                                            if (pictureFiles.Length == 1 || !File.Exists(requiredImageFile))
                                            {
                                                using (Image img = Image.FromFile(pictureFiles[0], true))
                                                {
                                                    img.Save(ms, img.RawFormat);
                                                }
                                            }
                                            else
                                            {
                                                using (Image img = Image.FromFile(requiredImageFile, true))
                                                {
                                                    img.Save(ms, img.RawFormat);
                                                }
                                            }
                                            data.Tables["fields"].Rows[j][_folderParms.ImageFieldName] = ms.ToArray();
                                        }
                                        else
                                        {
                                            // Outside the loading window, the shared placeholder
                                            // bytes show that a file exists without reading it.
                                            data.Tables["fields"].Rows[j][_folderParms.ImageFieldName] = imageBytes;
                                        }
                                        // If the _(Exists) column is missing, this assignment
                                        // throws after the image column was already set. The catch
                                        // then leaves the row with the image but no flag.
                                        data.Tables["fields"].Rows[j][toverifyImageexits] = true;
                                    }
                                    else
                                    {
                                        data.Tables["fields"].Rows[j][toverifyImageexits] = false;
                                    }

                                }
                                catch
                                {
                                }


                            }
                        }
                    }
                    return;
                }

            }
            else
            {
                // Without operator markers, a '+' key is plain concatenation of constants and row
                // values in order. Example: "ID+:_A+" splits to ["ID", ":_A", ""], and ID 42 gives
                // the base name "42_A".
                if (keyFieldName.Contains(SYMBOL_EXPRESSION_COMBINATION))
                {
                    string[] str_Fieldnames = keyFieldName.Split(new char[] { '+' });
                    for (int k = 0; k < str_Fieldnames.Length; k++)
                    {
                        if (str_Fieldnames[k] != string.Empty && data.Tables["fields"].Columns.Contains(str_Fieldnames[k]))
                        {
                            int startRowIdx = 0;
                            int endRowIdx = 0;
                            bool retrieveImage = false;
                            // Same window rule as above. startIdx -10 with pageSize 5 selects rows
                            // 10..14 with real images. startIdx 3 with 8 rows and pageSize 5
                            // selects rows 0..4 with placeholders.
                            if (startIdx <= 0)
                            {
                                startRowIdx = 0 - (int)startIdx;
                                endRowIdx = 0 - (int)startIdx + (int)pageSize - 1;
                                retrieveImage = true;
                            }
                            else
                            {
                                startRowIdx = 0;
                                endRowIdx = Math.Min((int)(pageSize - 1), data.Tables[0].Rows.Count - 1);
                                retrieveImage = false;
                            }
                            for (int j = startRowIdx; j <= endRowIdx; j++)
                            {
                                // As in the operator path, a failing row is left unchanged and the
                                // loop continues.
                                try
                                {
                                    string strRootKey = "";

                                    for (int i = 0; i < str_Fieldnames.Length; i++)
                                    {
                                        if (str_Fieldnames[i] != string.Empty)
                                        {
                                            if (str_Fieldnames[i].Contains(":"))
                                            {
                                                string[] str_Fields = str_Fieldnames[i].Split(new char[] { ':' });

                                                // Only the part between the first and second ':' is
                                                // appended. Markers cannot appear here, since keys
                                                // containing them took the branch above.
                                                strRootKey += str_Fields[1];
                                            }
                                            else
                                            {
                                                // Row values are appended as text, with DBNull
                                                // adding nothing.
                                                strRootKey += data.Tables["fields"].Rows[j][str_Fieldnames[i]].ToString();
                                            }
                                        }
                                    }

                                    // Wildcard characters such as '*' or '?' inside the key widen
                                    // the GetFiles match beyond the exact name.
                                    string filter = string.Format("{0}.{1}", Convert.ToString(strRootKey), "*");
                                    string[] pictureFiles = Directory.GetFiles(_folderParms.FolderPath, filter);
                                    string requiredImageFile = string.Format("{0}\\{1}.{2}", _folderParms.FolderPath, Convert.ToString(strRootKey), _folderParms.ImageFormat);
                                    string toverifyImageexits = _folderParms.ImageFieldName + IMAGE_EXITS_SUFFIX;


                                    if (pictureFiles.Length > 0)
                                    {
                                        if (retrieveImage)
                                        {
                                            ms = new MemoryStream();

                                            // When only the configured-format file is absent among
                                            // several matches, the first match of another
                                            // extension is loaded instead.
                                            if (pictureFiles.Length == 1 || !File.Exists(requiredImageFile))
                                            {
                                                using (Image img = Image.FromFile(pictureFiles[0], true))
                                                {
                                                    img.Save(ms, img.RawFormat);
                                                }
                                            }
                                            else
                                            {
                                                using (Image img = Image.FromFile(requiredImageFile, true))
                                                {
                                                    img.Save(ms, img.RawFormat);
                                                }
                                            }
                                            data.Tables["fields"].Rows[j][_folderParms.ImageFieldName] = ms.ToArray();
                                        }
                                        else
                                        {
                                            data.Tables["fields"].Rows[j][_folderParms.ImageFieldName] = imageBytes;
                                        }
                                        data.Tables["fields"].Rows[j][toverifyImageexits] = true;
                                    }
                                    else
                                    {
                                        data.Tables["fields"].Rows[j][toverifyImageexits] = false;
                                    }

                                }
                                catch
                                {
                                }


                            }
                        }
                    }
                    // Composite keys finish here, so the single-column check below handles only
                    // keys without '+'.
                    return;
                }
                // Single-column key: the cell value itself is the file base name, so value 1007
                // matches 1007.jpg, 1007.png and so on. A key that is still not a column after
                // caption resolution leaves every row untouched.
                if (data.Tables["fields"].Columns.Contains(keyFieldName))
                {
                    int startRowIdx = 0;
                    int endRowIdx = 0;
                    bool retrieveImage = false;
                    // Only a non-positive startIdx loads real images; a positive one writes
                    // placeholders.
                    if (startIdx <= 0)
                    {
                        startRowIdx = 0 - (int)startIdx;
                        endRowIdx = 0 - (int)startIdx + (int)pageSize - 1;
                        retrieveImage = true;
                    }
                    else
                    {
                        startRowIdx = 0;
                        endRowIdx = Math.Min((int)(pageSize - 1), data.Tables[0].Rows.Count - 1);
                        retrieveImage = false;
                    }
                    for (int j = startRowIdx; j <= endRowIdx; j++)
                    {
                        try
                        {
                            // A DBNull key value converts to an empty name, so the pattern becomes
                            // ".*".
                            object value = data.Tables["fields"].Rows[j][keyFieldName];

                            string filter = string.Format("{0}.{1}", Convert.ToString(value), "*");
                            string[] pictureFiles = Directory.GetFiles(_folderParms.FolderPath, filter);
                            string requiredImageFile = string.Format("{0}\\{1}.{2}", _folderParms.FolderPath, Convert.ToString(value), _folderParms.ImageFormat);
                            string toverifyImageexits = _folderParms.ImageFieldName + IMAGE_EXITS_SUFFIX;


                            if (pictureFiles.Length > 0)
                            {
                                if (retrieveImage)
                                {
                                    ms = new MemoryStream();

                                    if (pictureFiles.Length == 1 || !File.Exists(requiredImageFile))
                                    {
                                        using (Image img = Image.FromFile(pictureFiles[0], true))
                                        {
                                            img.Save(ms, img.RawFormat);
                                        }
                                    }
                                    else
                                    {
                                        using (Image img = Image.FromFile(requiredImageFile, true))
                                        {
                                            img.Save(ms, img.RawFormat);
                                        }
                                    }
                                    data.Tables["fields"].Rows[j][_folderParms.ImageFieldName] = ms.ToArray();
                                }
                                else
                                {
                                    // Placeholder bytes stand in for the image while the flag
                                    // still records that a file exists.
                                    data.Tables["fields"].Rows[j][_folderParms.ImageFieldName] = imageBytes;
                                }
                                data.Tables["fields"].Rows[j][toverifyImageexits] = true;
                            }
                            else
                            {
                                data.Tables["fields"].Rows[j][toverifyImageexits] = false;
                            }

                        }
                        catch
                        {
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Writes changed images from Tables[0] back to FolderPath, one file per row named by its
        /// key. Added and Modified rows with decodable image bytes are saved, and non-deleted rows
        /// get their _(Exists) flag refreshed. The first exception leaves the method and stops the
        /// remaining rows. Such exceptions include invalid key characters, a read-only file or a
        /// failed save.
        /// </summary>
        protected override void Update(DataSet data, DbTransaction transaction, bool isKeyProvider)
        {
            try
            {
                // A read-only configuration writes nothing and leaves every row state as it was.
                if (_folderParms.IsReadOnly)
                    return;

                // Key resolution repeats FillData's. A name that is not a column of "fields"
                // becomes a caption, or a '+' list built from its '?' parts.
                String fileKeyFieldName = _folderParms.UseTemplateKeyField ? m_keyProviderKeyName : _folderParms.KeyFieldName;
                string SYMBOL_EXPRESSION_COMBINATION = "+" + "";
                if ((!data.Tables["fields"].Columns.Contains(fileKeyFieldName)))
                {
                    if (fileKeyFieldName.Contains("?"))
                    {
                        string[] str_fieldnames = fileKeyFieldName.Split(new char[] { '?' });
                        fileKeyFieldName = "";
                        for (int k = 1; k < str_fieldnames.Length; k++)
                        {
                            if (str_fieldnames[k] != string.Empty && str_fieldnames[k] != string.Empty)
                            {
                                if (str_fieldnames[k].Contains(":"))
                                {
                                    fileKeyFieldName += (str_fieldnames[k] + SYMBOL_EXPRESSION_COMBINATION);
                                }
                                else if (m_cardRecordSet.CardRecordDefinition.FieldDefinitions.FindByName(str_fieldnames[k]).Caption != "")
                                {
                                    fileKeyFieldName += (m_cardRecordSet.CardRecordDefinition.FieldDefinitions.FindByName(str_fieldnames[k]).Caption + SYMBOL_EXPRESSION_COMBINATION);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A plain key name is replaced by its field's caption, matching what
                        // FillData does with the same configuration.
                        fileKeyFieldName = m_cardRecordSet.CardRecordDefinition.FieldDefinitions.FindByName(DataField.CreateValidDBName(fileKeyFieldName)).Caption;
                    }
                }
                // Only Added, Modified and Deleted rows are handled, while Unchanged and Detached
                // rows are passed over.
                foreach (DataRow changedRow in data.Tables[0].Rows)
                {
                    if (changedRow.RowState == DataRowState.Added ||
                        changedRow.RowState == DataRowState.Modified ||
                        changedRow.RowState == DataRowState.Deleted)
                    {

                        List<string> tempExpArray = new List<string>();
                        List<string> ExpArray1 = new List<string>();
                        object keyValue = null;
                        try
                        {
                            // A deleted row's current values cannot be read, so its key comes from
                            // the Original version under the resolved name. If that name is not a
                            // column, the read throws and keyValue stays null.
                            if (changedRow.RowState == DataRowState.Deleted && changedRow.HasVersion(DataRowVersion.Original))
                            {
                                keyValue = changedRow[fileKeyFieldName, DataRowVersion.Original];
                            }
                            else
                            {
                                // A '+' key goes through the same tokeniser and left-to-right
                                // evaluator as in FillData, whether or not it holds operator
                                // markers. Without markers, the tokens are simply concatenated.
                                if (fileKeyFieldName.Contains(SYMBOL_EXPRESSION_COMBINATION))
                                {
                                    string[] str_Fieldnames = fileKeyFieldName.Split(new char[] { '+' });
                                    string SumRootKey = string.Empty;
                                    for (int i = 0; i < str_Fieldnames.Length; i++)
                                    {
                                        if (str_Fieldnames[i] != string.Empty)
                                        {
                                            if (str_Fieldnames[i].Contains(":"))
                                            {
                                                string[] str_ConstantFields = str_Fieldnames[i].Split(new char[] { ':' });
                                                if (str_ConstantFields[1].Contains("<<Operator_Add>>"))
                                                {
                                                    tempExpArray.Add("Operator_Add");
                                                }
                                                else if (str_ConstantFields[1].Contains("<<Operator_Sub>>"))
                                                {
                                                    tempExpArray.Add("Operator_Sub");
                                                }
                                                else
                                                {
                                                    tempExpArray.Add(str_ConstantFields[1].ToString());
                                                }
                                            }
                                            else
                                            {
                                                // Values come from the row's current version, so an
                                                // edited key value saves the image under the new
                                                // name.
                                                tempExpArray.Add(changedRow[str_Fieldnames[i]].ToString());
                                            }
                                        }
                                    }


                                    // Same scan-and-restart evaluation as FillData; each merged
                                    // result is held in SumRootKey for this row.
                                    for (int i = 0; i < tempExpArray.Count; i++)
                                    {
                                        if (string.Equals(tempExpArray[i].ToString(), "Operator_Add"))
                                        {
                                            string ConInt1 = tempExpArray[i - 1];
                                            string ConInt2 = tempExpArray[i + 1];
                                            int tempIntegerVal1;
                                            int tempIntegerVal2;
                                            decimal tempDecimalVal;
                                            if (int.TryParse(ConInt1, out tempIntegerVal1))
                                            {
                                                if (int.TryParse(ConInt2, out tempIntegerVal2))
                                                {
                                                    SumRootKey = (tempIntegerVal1 + tempIntegerVal2).ToString();
                                                }
                                                else if (decimal.TryParse(ConInt2, out tempDecimalVal))
                                                {
                                                    SumRootKey = ((Decimal)tempIntegerVal1 + tempDecimalVal).ToString();
                                                }
                                                else
                                                {
                                                    SumRootKey = tempIntegerVal1 + ConInt2;
                                                }
                                            }
                                            else if (decimal.TryParse(ConInt1, out tempDecimalVal))
                                            {
                                                decimal tempDecimalVal2;
                                                if (decimal.TryParse(ConInt2, out tempDecimalVal2))
                                                {
                                                    SumRootKey = (tempDecimalVal + tempDecimalVal2).ToString();
                                                }
                                                else if (int.TryParse(ConInt2, out tempIntegerVal2))
                                                {
                                                    SumRootKey = (tempDecimalVal + tempIntegerVal2).ToString();
                                                }
                                                else
                                                {
                                                    SumRootKey = tempDecimalVal + ConInt2;
                                                }

                                            }
                                            else
                                            {
                                                SumRootKey = ConInt1 + ConInt2;
                                            }
                                            ExpArray1.RemoveAt(i - 1);
                                            ExpArray1.Add(SumRootKey);
                                            for (int k = i + 2; k < tempExpArray.Count; k++)
                                            {
                                                ExpArray1.Add(tempExpArray[k]);
                                            }
                                            tempExpArray.Clear();
                                            tempExpArray = new List<string>();
                                            tempExpArray = ExpArray1;
                                            ExpArray1 = new List<string>();
                                            i = -1;
                                        }
                                        else if (string.Equals(tempExpArray[i].ToString(), "Operator_Sub"))
                                        {
                                            // Example: ["10", Operator_Sub, "2.5", "X"] gives 10 -
                                            // 2.5 = 7.5, so the tokens become ["7.5", "X"] and the
                                            // key "7.5X".
                                            string ConInt1 = tempExpArray[i - 1];
                                            string ConInt2 = tempExpArray[i + 1];
                                            int tempIntegerVal1;
                                            int tempIntegerVal2;
                                            decimal tempDecimalVal;
                                            if (int.TryParse(ConInt1, out tempIntegerVal1))
                                            {
                                                if (int.TryParse(ConInt2, out tempIntegerVal2))
                                                {
                                                    SumRootKey = (tempIntegerVal1 - tempIntegerVal2).ToString();
                                                }
                                                else if (decimal.TryParse(ConInt2, out tempDecimalVal))
                                                {
                                                    SumRootKey = ((Decimal)tempIntegerVal1 - tempDecimalVal).ToString();
                                                }
                                            }
                                            else if (decimal.TryParse(ConInt1, out tempDecimalVal))
                                            {
                                                decimal tempDecimalVal2;
                                                if (decimal.TryParse(ConInt2, out tempDecimalVal2))
                                                {
                                                    SumRootKey = (tempDecimalVal - tempDecimalVal2).ToString();
                                                }
                                                else if (int.TryParse(ConInt2, out tempIntegerVal2))
                                                {
                                                    SumRootKey = (tempDecimalVal - tempIntegerVal2).ToString();
                                                }

                                            }
                                            // A non-numeric operand leaves the key unresolved, so
                                            // keyValue stays null and the row is skipped.
                                            if (!decimal.TryParse(ConInt1, out tempDecimalVal) || !decimal.TryParse(ConInt2, out tempDecimalVal))
                                            {
                                                throw new FormatException();
                                            }
                                            ExpArray1.RemoveAt(i - 1);
                                            ExpArray1.Add(SumRootKey);

                                            for (int k = i + 2; k < tempExpArray.Count; k++)
                                            {
                                                ExpArray1.Add(tempExpArray[k]);
                                            }
                                            tempExpArray.Clear();
                                            tempExpArray = new List<string>();
                                            tempExpArray = ExpArray1;
                                            ExpArray1 = new List<string>();
                                            i = -1;
                                        }
                                        else
                                        {
                                            ExpArray1.Add(tempExpArray[i]);
                                        }
                                    }
                                    // keyValue starts null, and object + string concatenation
                                    // treats null as empty, so the result is one string of all
                                    // remaining tokens. An empty token list leaves keyValue null.
                                    foreach (string tempexp in ExpArray1)
                                    {
                                        keyValue = keyValue + tempexp;
                                    }
                                }
                                else
                                {
                                    // Single-column key: a missing column throws into the empty
                                    // catch, which leaves keyValue null.
                                    keyValue = changedRow[fileKeyFieldName];
                                }
                            }
                        }
                        catch
                        {
                        }

                        Image img;
                        try
                        {
                            // DBNull, non-image bytes, or a deleted row whose current values throw
                            // all leave img null, so no file is written for that row.
                            img = Image.FromStream(new MemoryStream((byte[])changedRow[_folderParms.ImageFieldName]));
                        }
                        catch
                        {
                            img = null;
                        }
                        // checking for invalid chars
                        char[] charSet = { '\\', '/', ':', '+', '*', '|', '"' };
                        // A row whose key could not be resolved causes no file access at all.
                        if (keyValue != null)
                        {
                            // A key containing \, /, :, +, *, | or " aborts the whole update with
                            // InvalidCharcterException. Other characters, such as '?', pass this
                            // check.
                            if ((Convert.ToString(keyValue)).LastIndexOfAny(charSet) == -1)
                            {
                                // Existing files for the key are found regardless of extension,
                                // and their count decides the target file.
                                String filter = string.Format("{0}.{1}", Convert.ToString(keyValue), "*");
                                string[] pictureFiles = Directory.GetFiles(_folderParms.FolderPath, filter);
                                string requiredImageFile = string.Empty;
                                // The converter resolves an extension such as "png" by matching
                                // ImageFormat property names. Png is only the starting value, and
                                // every branch below replaces it.
                                ImageFormatConverter converter = (ImageFormatConverter)TypeDescriptor.GetConverter(typeof(ImageFormat));
                                System.Drawing.Imaging.ImageFormat imgFormat = ImageFormat.Png;
                                string toverifyImageexits = _folderParms.ImageFieldName + IMAGE_EXITS_SUFFIX;

                                // With exactly one match, that file is overwritten in the format
                                // its extension names, and "jpg" is handled separately as Jpeg. If
                                // conversion fails, the configured ImageFormat is used. For
                                // example, a file without an extension makes Remove(0, 1) throw on
                                // the empty string.
                                if (pictureFiles.Length == 1)
                                {
                                    requiredImageFile = pictureFiles[0];
                                    try
                                    {
                                        string imageFileExtn = Path.GetExtension(requiredImageFile).Remove(0, 1);
                                        if (imageFileExtn.ToLower() == "jpg")
                                        {
                                            imgFormat = ImageFormat.Jpeg;
                                        }
                                        else
                                        {
                                            imgFormat = (ImageFormat)converter.ConvertFromString(imageFileExtn);
                                        }
                                    }
                                    catch
                                    {
                                        imgFormat = GetImageFormatForFileExtension(_folderParms.ImageFormat);
                                    }
                                }
                                else
                                {
                                    // With no match or several matches, the target is
                                    // <key>.<ImageFormat> in FolderPath. With several matches,
                                    // only that one file is written.
                                    requiredImageFile = Path.Combine(_folderParms.FolderPath, string.Format("{0}.{1}", Convert.ToString(keyValue), _folderParms.ImageFormat));
                                    imgFormat = GetImageFormatForFileExtension(_folderParms.ImageFormat);
                                }
                                // Attributes stay 0 for a file that does not exist yet, so a new
                                // file never trips the read-only check.
                                FileAttributes fileAttributes = 0;
                                if (File.Exists(requiredImageFile))
                                {
                                    fileAttributes = File.GetAttributes(requiredImageFile);
                                }
                                // For a read-only target file, the row is accepted first so it is
                                // no longer pending; for a Deleted row, AcceptChanges removes it
                                // from the table. ProviderException then ends the update for all
                                // remaining rows.
                                if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    changedRow.AcceptChanges();
                                    throw new ProviderException("Image file is read-only and cannot be modified or deleted.", null);
                                }
                                // Added and Modified rows write only when img was decoded, so a
                                // row whose image was cleared writes nothing. Deleted rows reach
                                // the default branch, and no file is removed.
                                switch (changedRow.RowState)
                                {
                                    case DataRowState.Added:
                                    case DataRowState.Modified:

                                        if (img != null)
                                        {
                                            // A failed write throws to the caller, which reports
                                            // the save as failed.
                                            img.Save(requiredImageFile, imgFormat);
                                        }
                                        break;
                                    case DataRowState.Deleted:
                                    default:
                                        break;

                                }
                                // The flag is rescanned from disk after the write, so it reflects
                                // the files now present. Deleted rows are skipped because their
                                // values cannot be set.
                                if (changedRow.RowState != DataRowState.Deleted)
                                {
                                    pictureFiles = Directory.GetFiles(_folderParms.FolderPath, filter);
                                    changedRow[toverifyImageexits] = (pictureFiles.Length == 0) ? false : true;
                                }
                            }
                            else
                            {
                                throw new InvalidCharcterException(Properties.Resources.InvalidCharacterString);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex; ;
            }
        }
        /// <summary>
        /// Maps an extension to a GDI+ format, with or without a leading dot and in any case.
        /// "jpeg" gives Jpeg and "TIF" gives Tiff. An unlisted value, or a null that makes ToUpper
        /// throw, gives Png.
        /// </summary>
        private ImageFormat GetImageFormatForFileExtension(string fileExtension)
        {
            try
            {
                switch (fileExtension.ToUpper())
                {
                    case ".BMP":
                    case "BMP":
                        {
                            return ImageFormat.Bmp;
                        }
                    case ".GIF":
                    case "GIF":
                        {
                            return ImageFormat.Gif;
                        }
                    case ".JPG":
                    case "JPG":
                    case ".JPEG":
                    case "JPEG":
                        {
                            return ImageFormat.Jpeg;
                        }
                    case ".PNG":
                    case "PNG":
                        {
                            return ImageFormat.Png;
                        }
                    case ".TIF":
                    case "TIF":
                    case ".TIFF":
                    case "TIFF":
                        {
                            return ImageFormat.Tiff;
                        }
                }
                return ImageFormat.Png;
            }
            catch
            {
                return ImageFormat.Png;
            }
        }

        /// <summary>
        /// No row update or insert event handlers are attached to the adapter.
        /// </summary>
        protected override void AddRowUpdateEventHandler(DbDataAdapter adapter)
        {
        }

        protected override void AddRowInsertEventHandler(DbDataAdapter adapter)
        {
        }

        #endregion

        #region CardDB Linking Related Methods

        /// <summary>
        /// Card-table linking is not supported for folder storage. Each of these members throws
        /// NotImplementedException naming the operation, the connection and the table.
        /// </summary>
        protected override void CreateCardTable(CardDBLink linkingInfo, DbConnection connection, String tableName, String keyColumnName, string tableSchema)
        {
            throw new NotImplementedException(string.Format("CreateCardTable: Connection={0}; Table={1}", connection, tableName));
        }

        protected override void RemoveCardTable(DbConnection connection, String tableName)
        {
            throw new NotImplementedException(string.Format("RemoveCardTable: Connection={0}; Table={1}", connection, tableName));
        }

        protected override void AddCardTableColumn(DbConnection connection, string tableName, IDataFieldDefinition fieldDefinition)
        {
            throw new NotImplementedException(string.Format("AddCardTableColumn: Connection={0}; Table={1}", connection, tableName));
        }

        protected override void RemoveCardTableColumn(DbConnection connection, string tableName, string columnName)
        {
            throw new NotImplementedException(string.Format("RemoveCardTableColumn: Connection={0}; Table={1}", connection, tableName));
        }

        protected override void ModifyCardTableColumn(DbConnection connection, string tableName, IDataFieldDefinition oldFieldDefinition, IDataFieldDefinition newFieldDefinition)
        {
            throw new NotImplementedException(string.Format("ModifyCardTableColumn: Connection={0}; Table={1}", connection, tableName));
        }

        protected override bool CardTableExists(DbConnection connection, string tableName)
        {
            throw new NotImplementedException(string.Format("CardTableExists: Connection={0}; Table={1}", connection, tableName));
        }

        protected override bool CardTableColumnExists(DbConnection connection, string tableName, string columnName)
        {
            throw new NotImplementedException(string.Format("CardTableColumnExists: Connection={0}; Table={1}", connection, tableName));
        }

        #endregion
    }
}
