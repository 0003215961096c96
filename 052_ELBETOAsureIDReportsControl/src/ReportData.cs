/*
 * Builds the DataSets and DbDataAdapters that the reports read from the application's native data
 * source: activity log queries for logins and logouts, other activity and print history, plus the
 * template list, user list, template data fields and the card records of one template. Every query
 * goes through CreateNativeDataSourceAdapter, which hands back an adapter whose connection is
 * already open, so whoever fills it must close that connection, as GetActivityLogDataSet,
 * TemplateListDataSet and UserDataSet do. Table and column names are wrapped in the quote
 * characters of the current provider type. After loading, number-coded columns are swapped for
 * readable string or bool columns by ReplaceColumn, and column captions are set from localized
 * resources.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;

using ELBETO.AsureID.Common;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.ReportsControl.DataSets;

namespace ELBETO.AsureID.ReportsControl
{
	public class ReportData
	{
		/// <summary>
		/// Set once when the class is first initialized, so a later change to the native data
		/// source's connection string is not seen here.
		/// </summary>
		internal static string _connectionString = AppData.DA.Database.NativeDataSource.OleDbConnectionString;
		/// <summary>
		/// Matches the seven columns of MultiTemplateDataFieldsDataSet: template name, key field
		/// name and type, then two field name and type pairs.
		/// </summary>
		private const int TEMPLATE_DATA_FIELD_COLUMN_MAX = 7;

		/// <summary>
		/// Access quotes identifiers with brackets, SQL Server with double quotes and MySQL with backticks. Any other
		/// provider falls back to brackets.
		/// </summary>
		internal static char[] QuoteChar
		{
			// Reads the provider type and allocates a new two-element array on every get; index 0
			// is the opening character and index 1 the closing one.
			get
			{
				switch (AppData.DA.Database.NativeDataSource.ProviderType)
				{
					case CardData.DataSource.ProviderTypeEnum.Access:
						{
							return new char[] { '[', ']' };
						}
					case CardData.DataSource.ProviderTypeEnum.SQLServer:
						{
							return new char[] { '\"', '\"' };
						}
					case CardData.DataSource.ProviderTypeEnum.MySQL:
						{
							return new char[] { '`', '`' };
						}

					default:
						{
							return new char[] { '[', ']' };
						}
				}
			}
		}

		/// <summary>
		/// Leaves a name that already starts and ends with the provider's quote characters as it
		/// is, so quoting twice is harmless; for example on Access "ActivityLog" becomes
		/// "[ActivityLog]" and "[ActivityLog]" stays unchanged.
		/// </summary>
		private static string QuoteTableName(string tableName)
		{
			if (tableName.StartsWith(QuoteChar[0].ToString()) &&
				tableName.EndsWith(QuoteChar[1].ToString()))
			{
				return tableName;
			}

			return String.Format("{0}{1}{2}", QuoteChar[0], tableName, QuoteChar[1]);
		}

		/// <summary>
		/// Same rule as QuoteTableName; on MySQL "UserID" becomes "`UserID`".
		/// </summary>
		private static string QuoteColumnName(string columnName)
		{
			if (columnName.StartsWith(QuoteChar[0].ToString()) &&
				columnName.EndsWith(QuoteChar[1].ToString()))
			{
				return columnName;
			}

			return String.Format("{0}{1}{2}", QuoteChar[0], columnName, QuoteChar[1]);
		}

		/// <summary>
		/// Expects an adapter from one of the activity queries below, because the six named columns
		/// must be present. Any failure, including a missing column, returns a fresh
		/// ActivityLogDataSet in place of the loaded data, and the finally block closes the
		/// connection that CreateNativeDataSourceAdapter left open.
		/// </summary>
		public static DataSet GetActivityLogDataSet(DbDataAdapter adapter)
		{
			try
			{
				string tableName = "ActivityLog";
				ActivityLogDataSet activityLogDataSet = new ActivityLogDataSet();
				// The typed dataset's own ActivityLog table is taken out so that a table of the
				// same name, with the schema the query returned, can be added at the end.
				activityLogDataSet.Tables.Remove(tableName);
				DataTable shadowTable = new DataTable(tableName);
				adapter.Fill(shadowTable);
				// Clone copies the schema only, so the copy loop below is the only thing that adds
				// rows.
				DataTable dt = shadowTable.Clone();
				int activityCodeColumnIndex = dt.Columns.IndexOf("ActivityCode");
				foreach (DataRow row in shadowTable.Rows)
				{
					// Copies every value of the row unchanged, ActivityCode included, so the code
					// stays the stored number.
					object[] newRow = new object[row.ItemArray.Length];
					for (int i = 0; i < row.ItemArray.Length; i++)
					{
						if (i == activityCodeColumnIndex)
						{
							newRow[i] = row[i];
						}
						else
						{
							newRow[i] = row[i];
						}
					}
					dt.Rows.Add(newRow);
				}
				dt.Columns["TemplateName"].Caption = Properties.Resources.ActivityColumnTemplateName;
				dt.Columns["KeyName"].Caption = Properties.Resources.ActivityColumnKeyName;
				dt.Columns["KeyValue"].Caption = Properties.Resources.ActivityColumnKeyValue;
				dt.Columns["ActivityDateTime"].Caption = Properties.Resources.ActivityColumnDate;
				dt.Columns["ActivityBy"].Caption = Properties.Resources.ActivityColumnBy;
				dt.Columns["ActivityCode"].Caption = Properties.Resources.ActivityColumnCode;

				activityLogDataSet.Tables.Add(dt);
				return activityLogDataSet;
			}
			catch (Exception)
			{
				return new ActivityLogDataSet();
			}
			finally
			{
				// Runs on success and on failure, because a connection left open before Fill is
				// not closed by Fill.
				adapter.SelectCommand.Connection.Close();
			}
		}

		#region Activity

		/// <summary>
		/// Selects the six report columns for rows whose ActivityCode is the Login or the Logout
		/// code. Format slot 0 is the table, slot 1 the code column, slots 2 and 3 the two codes,
		/// and slots 4 to 9 the selected columns. No order is given.
		/// </summary>
		public static DbDataAdapter LoginLogoutDataAdapter
		{
			get
			{
				return CreateNativeDataSourceAdapter(String.Format("select {4}, {5}, {6}, {7}, {8}, {9} from {0} where {1}={2} OR {1}={3}",
					QuoteTableName("ActivityLog"),
					QuoteColumnName("ActivityCode"),
					(int)AcceptRuleCode.Login,
					(int)AcceptRuleCode.Logout,
					QuoteColumnName("TemplateName"),
					QuoteColumnName("KeyName"),
					QuoteColumnName("KeyValue"),
					QuoteColumnName("ActivityDateTime"),
					QuoteColumnName("ActivityBy"),
					QuoteColumnName("ActivityCode")));
			}
		}

		/// <summary>
		/// The complement of LoginLogoutDataAdapter, sorted by TemplateName (slot 4). Under SQL
		/// null rules a row whose ActivityCode is NULL fails both &lt;&gt; tests, so it appears in
		/// neither query.
		/// </summary>
		public static DbDataAdapter ActivityLogDataAdapter
		{
			get
			{
				return CreateNativeDataSourceAdapter(String.Format("select {4}, {5}, {6}, {7}, {8}, {9} from {0} where {1}<>{2} AND {1}<>{3} order by {4}",
					QuoteTableName("ActivityLog"),
					QuoteColumnName("ActivityCode"),
					(int)AcceptRuleCode.Login,
					(int)AcceptRuleCode.Logout,
					QuoteColumnName("TemplateName"),
					QuoteColumnName("KeyName"),
					QuoteColumnName("KeyValue"),
					QuoteColumnName("ActivityDateTime"),
					QuoteColumnName("ActivityBy"),
					QuoteColumnName("ActivityCode")));
			}
		}

		/// <summary>
		/// Creates a new native data source on each call and opens the connection before returning.
		/// The caller owns the open connection and has to close it after Fill, because an adapter
		/// leaves an already-open connection open.
		/// </summary>
		private static DbDataAdapter CreateNativeDataSourceAdapter(string commandText)
		{
			DataSource nativeDataSource = AppData.DA.CreateNativeDataSource();

			DbConnection dbCon = nativeDataSource.DataProvider.BuildConnection(nativeDataSource.ConnectionString);

			DbDataAdapter da = nativeDataSource.DataProvider.BuildDataAdaptor();
			da.SelectCommand = nativeDataSource.DataProvider.BuildCommand();	
			da.SelectCommand.Connection = dbCon;
			da.SelectCommand.Connection.Open();

			da.SelectCommand.CommandText = commandText;

			return da;
		}

        /// <summary>
        /// Query Print History
        /// </summary>
		public static DbDataAdapter PrintHistoryDataAdapter
		{
			get
			{
                // Only one code is compared here, so the selected columns occupy slots 3 to 8
                // instead of 4 to 9.
                return CreateNativeDataSourceAdapter(String.Format("select {3}, {4}, {5}, {6}, {7}, {8} from {0} where {1}={2}",
                    QuoteTableName("ActivityLog"),
                    QuoteColumnName("ActivityCode"),
                    (int)AcceptRuleCode.IDCreation,
                    QuoteColumnName("TemplateName"),
                    QuoteColumnName("KeyName"),
                    QuoteColumnName("KeyValue"),
                    QuoteColumnName("ActivityDateTime"),
                    QuoteColumnName("ActivityBy"),
                    QuoteColumnName("ActivityCode")));
			}
		}
		#endregion

		#region Template Data Fields
		/// <summary>
		/// Gives one row for each template that opens; a template for which Open returns null gets
		/// no row and its error message is ignored. The key field is inserted at positions 1 and 2
		/// ahead of any fields collected earlier. For fields A, B, C, K with K the key, A, B and C
		/// fill the row to seven, then inserting K makes nine, so C's pair is removed. For A, K, B
		/// the row is name, K, A, B. With no key field the first three fields fill the row and the
		/// key columns hold A. Short rows leave the remaining columns null.
		/// </summary>
		public static DataSet MultiTemplateDataFieldsDataSet
		{
			get 
			{
				DataSet dataSet = new DataSet();
				DataTable table = new DataTable("TemplateDataFields");
				table.Columns.AddRange(new DataColumn[] 
					{
						new DataColumn(Properties.Resources.ReportColumnNameTemplateName),
						new DataColumn(Properties.Resources.ReportColumnNameKeyFieldName),
						new DataColumn(Properties.Resources.ReportColumnNameKeyFieldType),
						new DataColumn(Properties.Resources.ReportColumnNameFieldName + " 1"),
						new DataColumn(Properties.Resources.ReportColumnNameFieldType + " 1"),
						new DataColumn(Properties.Resources.ReportColumnNameFieldName + " 2"),
						new DataColumn(Properties.Resources.ReportColumnNameFieldType + " 2"),
					});

				foreach (string templateName in CardSearch.GetTemplateNameList())
				{
					bool foundKeyField = false;
					string errMsg;
					ITemplate templ = CardTemplate.Open(templateName, false, true, out errMsg, false);
					if (templ == null)
						continue;
					List<object> rowList = new List<object>(TEMPLATE_DATA_FIELD_COLUMN_MAX);
					rowList.Add(templateName);

					for (int i = 0; i < templ.DataFieldManager.Count; i++)
					{
						if (templ.DataFieldManager[i].IsKeyField)
						{
							rowList.Insert(1, templ.DataFieldManager[i].Name);
							rowList.Insert(2, GetDataFieldTypeString(templ.DataFieldManager[i].FieldType));

							if (rowList.Count > TEMPLATE_DATA_FIELD_COLUMN_MAX)
							{
								rowList.RemoveRange(rowList.Count - 2, 2);
								break;
							}
							else if (rowList.Count == TEMPLATE_DATA_FIELD_COLUMN_MAX)
							{
								break;
							}
							else
							{
								foundKeyField = true;
							}
						}
						else if (rowList.Count < TEMPLATE_DATA_FIELD_COLUMN_MAX)
						{
							rowList.Add(templ.DataFieldManager[i].Name);
							rowList.Add(GetDataFieldTypeString(templ.DataFieldManager[i].FieldType));

							if ((foundKeyField) && (rowList.Count == TEMPLATE_DATA_FIELD_COLUMN_MAX))
							{
								break;
							}
						}
					}

					table.Rows.Add(rowList.ToArray());
				}

				dataSet.Tables.Add(table);
				return dataSet;
			}
		}

		/// <summary>
		/// Adds one row per data field. The data source, table and field columns are filled only
		/// for a field whose data source is neither template-bound nor a data entry source, and are
		/// empty strings otherwise. If Open returns null or anything throws, the error is logged
		/// and the dataset comes back with the rows added so far.
		/// </summary>
		public static DataSet GetSingleTemplateDataFieldsDataSet(string templateName)
		{
			DataSet dataSet = new DataSet();
			DataTable table = new DataTable("TemplateDataFields");
			table.Columns.AddRange(new DataColumn[] 
					{
						new DataColumn(Properties.Resources.ReportColumnNameFieldName),
						new DataColumn(Properties.Resources.ReportColumnNameFieldType),
						new DataColumn(Properties.Resources.LiveLinkDataSourceName),
						new DataColumn(Properties.Resources.LiveLinkTable),
						new DataColumn(Properties.Resources.LiveLinkField),
						new DataColumn(Properties.Resources.ReportColumnNameIsKeyField, typeof(bool)),
					});
			dataSet.Tables.Add(table);

			try
			{
				string errMsg;
				ITemplate templ = CardTemplate.Open(templateName, false, true, out errMsg, false);
				for (int i = 0; i < templ.DataFieldManager.Count; i++)
				{
					ITemplateField dataField = templ.DataFieldManager[i];
                    bool isLiveLink = (!dataField.DataSource.TemplateBind) && (!dataField.DataSource.IsDataEntryDataSource);
					table.Rows.Add(new object[] 
						{
							dataField.Name,
							GetDataFieldTypeString(dataField.FieldType),
							isLiveLink ? dataField.DataSource.DataSourceName : string.Empty,
							isLiveLink ? dataField.TableName : string.Empty,
							isLiveLink ? dataField.DBName : string.Empty,
							dataField.IsKeyField,
						});
				}
			}
			catch (Exception ex)
			{
				Logging.Instance.LogException(typeof(ReportData).ToString(), TraceEventType.Error, ex);
			}

			return dataSet;
		}

		/// <summary>
		/// Picture maps to the image resource string. Every type without a case here, for example
		/// Signature or Fingerprint, is shown by its enum name.
		/// </summary>
		private static string GetDataFieldTypeString(DataFieldType dataFieldType)
		{
			switch (dataFieldType)
			{
				case DataFieldType.Barcode:
					{
						return Properties.Resources.FieldTypeBarcode;
					}
				case DataFieldType.Boolean:
					{
						return Properties.Resources.FieldTypeBoolean;
					}
				case DataFieldType.Date:
					{
						return Properties.Resources.FieldTypeDate;
					}
				case DataFieldType.List:
					{
						return Properties.Resources.FieldTypeList;
					}
				case DataFieldType.Number:
					{
						return Properties.Resources.FieldTypeNumber;
					}
				case DataFieldType.Picture:
					{
						return Properties.Resources.FieldTypeImage;
					}
				case DataFieldType.Text:
					{
						return Properties.Resources.FieldTypeText;
					}
				default:
					{
						return dataFieldType.ToString();
					}
			}
		}
		#endregion

		#region Template
		/// <summary>
		/// Fills the typed Template table and then closes the connection that Fill left open. The
		/// four ReplaceColumn calls must run before the captions are set, because each one swaps in
		/// a new column object under the same name.
		/// </summary>
		public static DataSet TemplateListDataSet
		{
			get
			{
				string tableName = "Template";
				TemplateDataSet templateDataSet = new TemplateDataSet();
				DbDataAdapter adapter = TemplateListDataAdapter;
				adapter.Fill(templateDataSet, tableName);
				adapter.SelectCommand.Connection.Close();
				DataTable dt = templateDataSet.Tables[tableName];
				// The table stores numbers; the column formatters read the names.
				ReplaceColumn(dt, "CardOrientation", "CardOrientation", typeof(string), v => ((CardOrientation)v).ToString());
				ReplaceColumn(dt, "CardSide", "CardSide", typeof(string), v => ((CardNumberOfSides)v).ToString());
				ReplaceColumn(dt, "CardSize", "CardSize", typeof(string), v => CardSizeName.Of((CardSize)v));
				ReplaceColumn(dt, "CardTechnology", "CardTechnology", typeof(string), v => TechnologyName((TechnologyType)v));
				dt.Columns["Name"].Caption = Properties.Resources.TemplateName;
				dt.Columns["CardOrientation"].Caption = Properties.Resources.TemplateOrientation;
				dt.Columns["CardSide"].Caption = Properties.Resources.TemplateNumberOfSides;
				dt.Columns["CardTechnology"].Caption = Properties.Resources.TemplateTechnology;
				dt.Columns["DataViewName"].Caption = Properties.Resources.TemplateDataViewID;
				dt.Columns["CreateDateTime"].Caption = Properties.Resources.TemplateCreatedDate;
				dt.Columns["CreateBy"].Caption = Properties.Resources.TemplateCreatedBy;
				dt.Columns["ModifyDateTime"].Caption = Properties.Resources.TemplateModifiedDate;
				dt.Columns["ModifyBy"].Caption = Properties.Resources.TemplateModifiedBy;

				return templateDataSet;
			}
		}

		/// <summary>
		/// Puts a column of the given type in place of a number column, its values converted.
		/// </summary>
		private static void ReplaceColumn(DataTable dt, string columnName, string newName, Type type, Func<long, object> convert)
		{
			// The new column is added under newName plus "_" so it can exist beside the old one
			// when both names match, as in every call here. For example, a CardSide column at
			// ordinal 2 holding 2 gets CardSide_ holding convert(2), which moves to ordinal 2, the
			// old column is removed and the new one renamed to CardSide. DBNull values stay null,
			// and AcceptChanges clears the modified state the copy left on each row.
			DataColumn numbers = dt.Columns[columnName];
			DataColumn values = dt.Columns.Add(newName + "_", type);
			foreach (DataRow row in dt.Rows)
				if (row[numbers] != DBNull.Value)
					row[values] = convert(Convert.ToInt64(row[numbers]));
			values.SetOrdinal(numbers.Ordinal);
			dt.Columns.Remove(numbers);
			values.ColumnName = newName;
			dt.AcceptChanges();
		}

		/// <summary>
		/// The technologies by the names they are declared with (ToString may give an alias on Mono).
		/// </summary>
		private static string TechnologyName(TechnologyType technology)
		{
			// Collects the name of each public enum member whose bits are all present in the value
			// and clears those bits once matched, so a later member made only of bits already used
			// does not match again. None is skipped because a zero flag would match every value. A
			// value with two declared flags set gives "X, Y", and a value that matches no member
			// gives None's name.
			List<string> names = new List<string>();
			foreach (System.Reflection.FieldInfo field in typeof(TechnologyType).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
			{
				TechnologyType flag = (TechnologyType)field.GetValue(null);
				if (flag != TechnologyType.None && (technology & flag) == flag)
				{
					names.Add(field.Name);
					technology &= ~flag;
				}
			}
			return names.Count == 0 ? TechnologyType.None.ToString() : string.Join(", ", names);
		}

		/// <summary>
		/// The left outer join on DataViewID keeps templates that have no matching DataView, with a
		/// null DataViewName. The view's name is aliased to DataViewName, and rows are sorted by
		/// Template.Name.
		/// </summary>
		public static DbDataAdapter TemplateListDataAdapter
		{
			get
			{
				return CreateNativeDataSourceAdapter(String.Format("select {0}.{2}, {3}, {4}, {5}, {6}, {1}.{7} as DataViewName, {0}.{8}, {0}.{9}, {0}.{10}, {0}.{11} from {0} left outer join {1} on {0}.{12} = {1}.{12} order by {0}.{13}",
					QuoteTableName("Template"),
					QuoteTableName("DataView"),
					QuoteColumnName("Name"),
					QuoteColumnName("CardOrientation"),
					QuoteColumnName("CardSide"),
					QuoteColumnName("CardSize"),
					QuoteColumnName("CardTechnology"),
					QuoteColumnName("DataViewName"),
					QuoteColumnName("CreateDateTime"),
					QuoteColumnName("CreateBy"),
					QuoteColumnName("ModifyDateTime"),
					QuoteColumnName("ModifyBy"),
					QuoteColumnName("DataViewID"),
					QuoteColumnName("Name")));
			}
		}
		#endregion

		#region User
		public static DataSet UserDataSet
		{
			get
			{
				string tableName = "User";
				UserDataSet userDataSet = new UserDataSet();
				DbDataAdapter adapter = UserDataAdapter;
				adapter.Fill(userDataSet, tableName);
				adapter.SelectCommand.Connection.Close();
				DataTable dt = userDataSet.Tables[tableName];
				// Data entry is Read/Write at level 1 (Read/Write) and 2 (Standard Read/Write).
				ReplaceColumn(dt, "DataEntryAuthLevel", "DataEntryAuth", typeof(bool), v => v == 1 || v == 2);
				// DataEntryAuth now holds true for stored levels 1 and 2 and false for any other
				// number such as 0 or 3. A null level stays null.
				dt.Columns["UserID"].Caption = Properties.Resources.UserColumnUserID;
				dt.Columns["Name"].Caption = Properties.Resources.UserColumnName;
				dt.Columns["UseWindowsAuthentication"].Caption = Properties.Resources.UserColumnUseWindowsAuthentication;
				dt.Columns["CardDesignAuth"].Caption = Properties.Resources.UserColumnCardDesignAuth;
				dt.Columns["DataEntryAuth"].Caption = Properties.Resources.UserColumnDataEntryAuth;
				dt.Columns["CardPrintingAuth"].Caption = Properties.Resources.UserColumnPrintingAuth;
				dt.Columns["UserConfigAuth"].Caption = Properties.Resources.UserColumnUserConfigAuth;
				dt.Columns["ReportsAuth"].Caption = Properties.Resources.UserColumnReportsAuth;
				dt.Columns["ProgramOptionsAuth"].Caption = Properties.Resources.UserColumnProgramOptions;
				dt.Columns["TemplateGroup"].Caption = Properties.Resources.UserColumnTemplateGroup;
				dt.Columns["CreateDateTime"].Caption = Properties.Resources.UserColumnCreatedDate;
				dt.Columns["CreateBy"].Caption = Properties.Resources.UserColumnCreatedBy;
				dt.Columns["ModifyDateTime"].Caption = Properties.Resources.UserColumnModifiedDate;
				dt.Columns["ModifyBy"].Caption = Properties.Resources.UserColumnModifiedBy;

				return userDataSet;
			}
		}

		/// <summary>
		/// Uses select *, so the columns come straight from the User table; UserDataSet sets a
		/// caption by name on each column it expects, and that fails if one is absent.
		/// </summary>
		public static DbDataAdapter UserDataAdapter
		{
			get
			{
				return CreateNativeDataSourceAdapter(String.Format("select * from {0} order by {1}",
					QuoteTableName("User"),
					QuoteColumnName("UserID")));
			}
		}
		#endregion

		#region Template
		/// <summary>
		/// GetRecordsForTemplate treats PhotolessRecords differently from the other values.
		/// </summary>
		public enum RecordRetrievalType
		{
			AllRecords,
			PhotolessRecords,
			UnprintedRecords,
			VoidedRecords,
		}

		/// <summary>
		/// Returns a RecordsTable with one column per template data field, in DataFieldManager
		/// order, and one row per accepted record. keyFieldColumnName ends as the name of the last
		/// key field, or empty if there is none. A null template or one with no fields gives a
		/// table with no columns. Any exception is logged and ends the scan, and the rows added so
		/// far are kept.
		/// </summary>
		internal static DataSet GetRecordsForTemplate(string templateName, RecordRetrievalType retrievalType, out string keyFieldColumnName, out string errorMsg)
		{
			errorMsg = string.Empty;
			keyFieldColumnName = string.Empty;
			DataSet returnDS = new DataSet();
			DataTable returnDT = new DataTable("RecordsTable");
			returnDS.Tables.Add(returnDT);
			try
			{
				CardTemplate template = CardTemplate.Open(templateName, false, retrievalType != RecordRetrievalType.PhotolessRecords, out errorMsg, false);
				if ((template == null) || (template.DataFieldManager.Count == 0))
				{
					return returnDS;
				}

				CardDatabase cardDatabase = new CardData.CardDatabase(template, false, null);
				QueryContext context = new QueryContext();

				foreach (ITemplateField dataField in template.DataFieldManager)
				{
					switch (dataField.FieldType)
					{
						case DataFieldType.Date:
							{
								returnDT.Columns.Add(new DataColumn(dataField.Name, typeof(DateTime)));
								break;
							}
						case DataFieldType.Boolean:
							{
								returnDT.Columns.Add(new DataColumn(dataField.Name, typeof(bool)));
								break;
							}
						case DataFieldType.Picture:
						case DataFieldType.Signature:
						case DataFieldType.Fingerprint:
							{
								// The row loop below adds their raw bytes.
								returnDT.Columns.Add(new DataColumn(dataField.Name, typeof(byte[])));
								break;
							}
						default:
							{
								// Text, list, number, barcode and any other remaining type get a
								// string column, which is filled from the field's display value.
								returnDT.Columns.Add(new DataColumn(dataField.Name));
							}
							break;
					}

					if (dataField.IsKeyField)
					{
						keyFieldColumnName = dataField.Name;
					}
				}

				cardDatabase.Open(context, true);
				cardDatabase.MoveToFirstRecord();
				// Only the photoless mode needs the first card's field list, to see which image
				// fields that card shows as a Photo.
				DataFieldList photoDataFieldList = (retrievalType == RecordRetrievalType.PhotolessRecords) ? template.Cards[0].TemplateDataFieldList : null;
				while (cardDatabase.CurrentCardRecord != null)
				{
					bool accept = true;
					// Row values are added in the same DataFieldManager order as the columns were
					// created, so the positions line up.
					List<object> rowData = new List<object>(template.DataFieldManager.Count);
					foreach (ITemplateField dataField in template.DataFieldManager)
					{
						switch (dataField.FieldType)
						{
							case DataFieldType.Picture:
							case DataFieldType.Signature:
							case DataFieldType.Fingerprint:
								{
									object rawDataValue = dataField.GetRawValue(template.DataFieldManager);
									// The record list holds a placeholder for a stored image: the
									// record's own images are read for the report to show.
									if ((retrievalType != RecordRetrievalType.PhotolessRecords) && (rawDataValue is byte[]))
									{
										cardDatabase.GetRecordAt((int)cardDatabase.CurrentIndex);
										rawDataValue = dataField.GetRawValue(template.DataFieldManager);
									}
									// In photoless mode, a record is dropped if an image-type
									// field has a value and the first card shows that field as a
									// Photo. Null values never cause a drop.
									if ((retrievalType == RecordRetrievalType.PhotolessRecords) && (rawDataValue != null))
									{
										ITemplateDataContainer photoDataField = (photoDataFieldList != null) ? photoDataFieldList.FindByName(dataField.Name) : null;
										if ((photoDataField != null) && (photoDataField.FieldType == DataFieldType.Photo))
										{
											accept = false;
											break;
										}
									}
									rowData.Add(rawDataValue);
									break;
								}
							// Takes the raw value so the bool column receives a value rather than
							// display text.
							case DataFieldType.Boolean:
								{
									rowData.Add(dataField.GetRawValue(template.DataFieldManager));
									break;
								}
							// Date fields also take this branch, so the DateTime column is handed
							// their display value.
							default:
								{
									rowData.Add(dataField.GetDisplayValue(template.DataFieldManager));
								}
								break;
						}

						// The break inside the switch only leaves the switch; this one leaves the
						// field loop once a record has been rejected.
						if (!accept)
						{
							break;
						}
					}

					if (accept)
					{
						returnDT.Rows.Add(rowData.ToArray());
					}
					// Checked after the current record is handled, so the last record is still
					// processed before the loop stops.
					if (cardDatabase.CurrentRecordIsAtEnd)
					{
						break;
					}

					cardDatabase.MoveToNextRecord();
				}
			}
			catch (Exception ex)
			{
				Logging.Instance.LogException(typeof(ReportData).ToString(), TraceEventType.Error, ex);
			}

			return returnDS;
		}
		#endregion
	}
}
