/*
 * Links the import/export tool to an Excel workbook. On Windows the workbook is reached through an
 * ACE OLE DB connection, and listing tables, reading schema and reading rows are left to the base
 * connector. Elsewhere each sheet is read into a DataTable with ExcelDataReader. WriteData
 * reshapes incoming rows to the link layout, writing image bytes to files and biometric bytes as
 * Base64 text, then runs one insert or update per row, opening and closing the connection around
 * each. On export, CreateTable first builds the workbook table, and CreateInsertStatement orders
 * columns so the parameters WriteData adds line up.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Data.Odbc;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using ELBETO.AsureID.ImportExportUtil.Properties;
using Leadtools;
using Leadtools.ImageProcessing;

namespace ELBETO.AsureID.ImportExportUtil.DBDataConnectors
{
	public class ExcelDBDataConnector : DBDataConnector
	{
		public override string DataSourceName
		{
			get
			{
				return (base.DataSourceName);
			}
			set
			{
				base.DataSourceName = value;
			}
		}
		/// <summary>
		/// The provider and version descriptor are chosen by file extension, case-insensitively.
		/// For any other extension the Provider stays unset and Extended Properties carries only
		/// the HDR part. Example: "data.xlsx" with a header row gives Extended Properties "Excel
		/// 12.0 XML;HDR=YES;Mode=ReadWrite;IMEX=0".
		/// </summary>
		public override string BuildConnectionString()
		{
			OleDbConnectionStringBuilder ConnectionStringBuilder = new OleDbConnectionStringBuilder();
			FileInfo DbFileInfo = new FileInfo(DataSourceName);
			string ExcelPropertyDescriptor = string.Empty;
			string ExtraConnectionProperties = string.Empty;

			if (DbFileInfo.Extension.Equals(".xls", StringComparison.OrdinalIgnoreCase))
			{
				ConnectionStringBuilder.Provider = "Microsoft.ACE.OLEDB.12.0";
				ExcelPropertyDescriptor = "Excel 8.0;";
				ExtraConnectionProperties = ";Mode=ReadWrite;IMEX=0";
			}
			else if (DbFileInfo.Extension.Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
			{
				ConnectionStringBuilder.Provider = "Microsoft.ACE.OLEDB.12.0";
				ExcelPropertyDescriptor = "Excel 12.0 XML;";
				ExtraConnectionProperties = ";Mode=ReadWrite;IMEX=0";
			}

			ConnectionStringBuilder.DataSource = DataSourceName;
			string tmpHdr = "HDR=" + ((ContainsHeaderRow) ? "YES" : "NO");
			ConnectionStringBuilder.Add("Extended Properties", ExcelPropertyDescriptor + tmpHdr + ExtraConnectionProperties);

			return (ConnectionStringBuilder.ConnectionString);
		}

		protected override DbDataAdapter CreateDataAdapter(string TableName, List<string> keys, DbConnection dbConn)
		{
			// dbConn is cast to OleDbConnection, so only a connection from this connector's OLE DB
			// path works here.
			return (new OleDbDataAdapter(CreateReadDataSelectStatement(TableName), (OleDbConnection)dbConn));
		}

		/// <summary>
		/// The ACE provider exists on Windows only. Elsewhere the workbook is read with
		/// ExcelDataReader: each sheet is a table named as ACE names it ("Sheet1$"), its first row
		/// giving the column names when ContainsHeaderRow is set (else F1, F2, ... as ACE names them).
		/// </summary>
		private static readonly bool AceProvider = Environment.OSVersion.Platform == PlatformID.Win32NT;

		/// <summary>
		/// Opens the file with backslashes turned into the platform separator, then walks every
		/// sheet through NextResult. The columns of a sheet come from the first row read: its cell
		/// texts when ContainsHeaderRow is set, else F1, F2 and so on. A sheet with no rows gives a
		/// table with no columns.
		/// </summary>
		private List<DataTable> ReadWorkbook()
		{
			List<DataTable> sheets = new List<DataTable>();
			using (FileStream stream = File.OpenRead(DataSourceName.Replace('\\', Path.DirectorySeparatorChar)))
			using (ExcelDataReader.IExcelDataReader reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
			{
				do
				{
					// The "$" suffix makes the names match the ACE sheet names, so a TableName
					// picked on one path finds the same sheet on the other.
					DataTable sheet = new DataTable(reader.Name + "$");
					bool header = ContainsHeaderRow;
					while (reader.Read())
					{
						if (sheet.Columns.Count == 0)
							for (int i = 0; i < reader.FieldCount; i++)
								sheet.Columns.Add(header ? Convert.ToString(reader.GetValue(i)) : "F" + (i + 1));
						object[] values = new object[reader.FieldCount];
						for (int i = 0; i < values.Length; i++)
							values[i] = reader.GetValue(i);
						if (!header)
							sheet.Rows.Add(values);
						// Cleared after the first row, so only that row is taken as names and
						// skipped as data.
						header = false;
					}
					sheets.Add(sheet);
				} while (reader.NextResult());
			}
			return sheets;
		}

		/// <summary>
		/// Re-reads the whole workbook on each call and returns the sheet whose name equals
		/// TableName exactly, or null when none does.
		/// </summary>
		private DataTable ReadSheet()
		{
			return ReadWorkbook().Find(sheet => sheet.TableName == TableName);
		}

		public override List<string> GetTableNames()
		{
			if (AceProvider)
				return base.GetTableNames();
			try
			{
				// Any failure while reading is reported as a single exception carrying the
				// ErrorGettingTables message and the file name.
				return ReadWorkbook().ConvertAll(sheet => sheet.TableName);
			}
			catch (Exception)
			{
				throw new Exception(string.Format(Resources.ErrorGettingTables, DataSourceName));
			}
		}

		public override TableInfo GetTableInfo()
		{
			if (AceProvider)
				return base.GetTableInfo();
			try
			{
				return GetTableInfo(ReadSheet());
			}
			catch (Exception)
			{
				// Any read failure falls back to info built from an empty table named TableName,
				// so the caller gets no columns rather than an error.
				return GetTableInfo(new DataTable(TableName));
			}
		}

		public override DataTable ReadData(string TableName, ArrayList KeyValues)
		{
			return AceProvider ? base.ReadData(TableName, KeyValues) : ReadLinkedColumns(TableName, ReadSheet);
		}

		public override void WriteData(DataTable Data)
		{
			// On export, nothing is written when CreateTable reports failure.
			if (IsExport && !CreateTable(TableName))
			{
				return;
			}

			DataTable tmpTable = new DataTable(TableName);
			List<string> keys = null;
			List<string> biometricColumns = new List<string>();

			// Establish structure of tmpTable to match export format
			foreach (Linker Link in LinkArray)
			{
				if (Link.IsBiometricData)
				{
					if (IsExport)
					{
						tmpTable.Columns.Add(Link.ExportColumn.Name, typeof (string));
					}
					else
					{
						tmpTable.Columns.Add(Link.TargetColumn.DBFieldName, typeof (byte[]));
					}

					// Holds export column names, which are later matched against the column names
					// of Data.
					biometricColumns.Add(Link.ExportColumn.Name);
				}
				else if (Link.ExportColumn.DbType != DbType.Binary)
				{
					if (IsExport)
                    {
                        tmpTable.Columns.Add(Link.ExportColumn.Name, Link.ExportColumn.SystemType);
                    }
                    else
                    {
                        tmpTable.Columns.Add(Link.TargetColumn.DBFieldName, Link.TargetColumn.dataType);
                    }
				}
				else if (IsExport)
				{
					tmpTable.Columns.Add(Link.ExportColumn.Name);
				}
			}

			int columnCounter;
			// Each row is converted in its own try, so a failing row is reported and skipped while
			// the rest go on.
			foreach (DataRow dRow in Data.Rows)
			{
				try
				{
					ArrayList tmpRow = new ArrayList();
					// Values are taken by position in Data and added to tmpRow in that order, so
					// Data's columns must line up with tmpTable's columns built above.
					for (columnCounter = 0; columnCounter < dRow.ItemArray.Length; columnCounter++)
					{
						try
						{
							// Add binary columns for image files
							if (Data.Columns[columnCounter].DataType == typeof (byte[]))
							{
								#region byte array type handling (biometric, image)
								#region  Begin determine filename and directory handling (if requested)
								bool isBiometricColumn = biometricColumns.Contains(Data.Columns[columnCounter].ColumnName);
								int fileNameExtension = 0;

                                #region  Begin determine export directory
                                // Images go to ImageExportDirectory when it is set, else to a
                                // folder beside the workbook named after the column.
                                string ExportDirectory = String.IsNullOrEmpty(this.ImageExportDirectory) ? Path.Combine(
										new FileInfo(DataSourceName).DirectoryName,
										Data.Columns[columnCounter].ColumnName) : this.ImageExportDirectory;
								#endregion End determine export directory

								#region Begin Create unique filename for export
								bool isFileNameUnique = false;
								// The name comes from the ImageNameColumn value. If "1001.jpg"
								// exists, "1001_1.jpg" is tried, then "1001_2.jpg", until a free
								// name is found. A folder that does not exist yet means no
								// collision is possible.
								string testFileName = Path.Combine(ExportDirectory + @"\",dRow[ImageNameColumn].ToString() + "." + GetFileExtension(ImageExportType, isBiometricColumn));
								while (!isFileNameUnique)
								{
									if (Directory.Exists(ExportDirectory))
									{
										if (File.Exists(testFileName))
										{
											// the file exists, increment the counter
											fileNameExtension++;
											testFileName = 
												Path.Combine(
												ExportDirectory + @"\",
												dRow[ImageNameColumn].ToString() + "_" + fileNameExtension + "." +
												GetFileExtension(ImageExportType, isBiometricColumn));
										}
										else
										{
											// the file does not exist, we are guaranteed not to have a file-name collision
											isFileNameUnique = true;
										}
									}
									else
									{
										// the export folder does not exist yet, we are guaranteed not to have a file-name collision
										isFileNameUnique = true;
									}
								}
								string testFile = Path.GetFileName(testFileName); 
								#endregion End Create unique filename for export
								#endregion End determine filename and directory handling (if requested)

								#region begin media file type handling (biometric, image, document, etc.)
								// The file name is added even when the cell is DBNull, so the row
								// keeps one value per target column.
								if (!isBiometricColumn)
                                {
                                    // isn't a biometric, but still need an image filename
                                    tmpRow.Add(testFile);
                                }
								if (dRow[columnCounter].GetType() != DBNull.Value.GetType())
								{
									if (isBiometricColumn)
                                    {
                                        // biometric: encode bytes to Base64 and write to string
                                        tmpRow.Add(Convert.ToBase64String((byte[])dRow[columnCounter], Base64FormattingOptions.None));
                                    }
									else
									{
										// File to write: encode to binary and send to file (and write only filename to string)
										WriteOutImage((byte[])dRow[columnCounter], Path.GetFileNameWithoutExtension(testFileName), Data.Columns[columnCounter].ColumnName);
                                    } 
								}
                                else 
								{ // If value of destination data is null, 
									// set Image with and empty string. Else a "" is going to be set 
									//which is wrong in case of image and biometric field type
									if (isBiometricColumn)
									{
										// A null biometric cell is stored as null rather than as
										// empty text.
										tmpRow.Add(null);
                                    } 
								}
								#endregion end media file type handling (biometric, image, document, etc.)
								#endregion
							}
							else if (Data.Columns[columnCounter].DataType == typeof (Int64))
							{
								#region Integer data handling
								// The value is parsed from its trimmed text. DBNull and empty text
								// turn to ToString() as "" and become null.
								if (!String.IsNullOrEmpty(dRow[columnCounter].ToString()))
								{
									tmpRow.Add(Convert.ToInt64(dRow[columnCounter].ToString().Trim()));
								}
								else
								{
									tmpRow.Add(null);
								}
								#endregion
							}
							else if (Data.Columns[columnCounter].DataType == typeof (DateTime))
							{
								#region DateTime data handling
								if (!String.IsNullOrEmpty(dRow[columnCounter].ToString()))
								{
									tmpRow.Add(Convert.ToDateTime(dRow[columnCounter].ToString().Trim()));
								}
								else
								{
									tmpRow.Add(null);
								}
								#endregion
							}
							else if (!IsExport && biometricColumns.Contains(Data.Columns[columnCounter].ColumnName) && dRow[columnCounter] is string)
							{
								// biometric: decode Base64 text to bytes
								string base64Text = ((string)dRow[columnCounter]).Trim();
								// Blank Base64 text becomes null instead of a zero-length array.
								tmpRow.Add(String.IsNullOrEmpty(base64Text) ? null : Convert.FromBase64String(base64Text));
							}
							else // Just add the unknown value.
							{
								tmpRow.Add(dRow[columnCounter]);
							}
						}
						catch (Exception)
						{
							// Reports the value and the target column type at the same position,
							// then rethrows so the row-level catch skips the row.
							OnImportExportEvent(new ImportExportEventArgs(string.Format(Resources.ErrorConvertingValue, dRow[columnCounter].ToString(),
								tmpTable.Columns[columnCounter].DataType.Name)));
							throw;
						}
					}
					tmpTable.Rows.Add(tmpRow.ToArray());
				}
				catch (Exception exc)
				{
					OnImportExportEvent(new ImportExportEventArgs(Resources.ErrorCopyingRow));
					OnImportExportEvent(new ImportExportEventArgs(exc.Message));
				}
			}
            Console.WriteLine(tmpTable.Rows.Count);
			// The insert text is built once; the parameters are rebuilt for each row below.
			InsertCommand.CommandText = CreateInsertStatement();

			if (!IsExport)
			{
				// Updates need a primary-key link. The existing key values are fetched only when
				// updates are on. Without a key link, updates are switched off for the whole run.
				if (GetPKLink() != null)
				{
					if (PerformUpdates)
					{
						OnImportExportEvent(new ImportExportEventArgs(Resources.RetrievingKeyValues));
						keys = GetKeys();
					}

					UpdateCommand.CommandText = CreateUpdateStatement();
				}
				else
				{
					if (PerformUpdates)
					{
						OnImportExportEvent(new ImportExportEventArgs(Resources.NoUniqueIdentifier));
					}
					PerformUpdates = false;
				}
			}

			// With updates on, a row whose key text is in keys is updated. Otherwise it is
			// inserted only if PerformInserts is set, else skipped. With updates off, every row is
			// inserted.
			foreach (DataRow dRow in tmpTable.Rows)
			{
				DbCommand dbComm = null;
				if (PerformUpdates)
				{
					if (keys.Contains(dRow[GetPKLink().TargetColumn.DBFieldName].ToString()))
					{
						dbComm = UpdateCommand;
					}
					else if (PerformInserts)
					{
						dbComm = InsertCommand;
					}
				}
				else
				{
					dbComm = InsertCommand;
				}

				if (dbComm != null)
				{
					// Cleared on each row because the chosen command can change from row to row.
					dbComm.Parameters.Clear();
					for (int x = 0; x < LinkArray.Length; x++)
					{
						if (IsExport)
						{
							if (LinkArray[x].ExportColumn.DbType != DbType.Binary)
							{
								AddParameter(QuoteParameter(LinkArray[x].ExportColumn.Name), LinkArray[x].ExportColumn.DbType, ref dbComm);
							}
							else
							{
								AddParameter(QuoteParameter(LinkArray[x].ExportColumn.Name), DbType.String, ref dbComm);
							}
						}
						else if (dbComm != InsertCommand || !LinkArray[x].IsFileImport)
						{
							AddParameter(QuoteParameter(LinkArray[x].TargetColumn.DBFieldName), LinkArray[x].TargetColumn.DBDataType, ref dbComm);
						}
					}
					// The insert statement lists file-imported columns last, so their parameters follow.
					if (!IsExport && dbComm == InsertCommand)
					{
						for (int x = 0; x < LinkArray.Length; x++)
						{
							if (LinkArray[x].IsFileImport)
							{
								AddParameter(QuoteParameter(LinkArray[x].TargetColumn.DBFieldName), LinkArray[x].TargetColumn.DBDataType, ref dbComm);
							}
						}
					}
					foreach (DataColumn dCol in tmpTable.Columns)
					{
						// Values are bound by quoted column name, so parameter names must come
						// from the same names as the tmpTable columns.
						dbComm.Parameters[QuoteParameter(dCol.ColumnName)].Value = dRow[dCol];
					}

					try
					{
						// The connection is opened and closed around each row. Execution errors
						// are reported and the loop moves on to the next row.
						if (dbComm.Connection.State != ConnectionState.Open)
						{
							dbComm.Connection.Open();
						}
						// A row counts only when at least one record is affected. Inserts log id
						// 0. Updates log the key converted to Int64, so the key value must be
						// numeric.
						if (dbComm.ExecuteNonQuery() > 0)
						{
							if (dbComm == InsertCommand)
							{
								InsertedRecords++;
								LogEntry(0, TableName, true);
							}
							else
							{
								LogEntry(Convert.ToInt64(dRow[GetPKLink().TargetColumn.DBFieldName]), TableName, false);
								UpdatedRecords++;
							}
						}
					}
					catch (Exception exc)
					{
						OnImportExportEvent(new ImportExportEventArgs(Resources.Error));
						OnImportExportEvent(new ImportExportEventArgs(exc.Message));
					}
					finally
					{
						if (dbComm.Connection.State != ConnectionState.Closed)
						{
							dbComm.Connection.Close();
						}
					}
				}
			}

			if (PerformInserts)
			{
				OnImportExportEvent(new ImportExportEventArgs(string.Format(Resources.InsertedRecords, InsertedRecords.ToString())));
			}
			if (PerformUpdates)
			{
				OnImportExportEvent(new ImportExportEventArgs(string.Format(Resources.UpdatedRecords, UpdatedRecords.ToString())));
			}
		}

		// This will create a new table in the database if it does not exist.
		protected override bool CreateTable(string name)
		{
			try
			{
				if (!Directory.Exists(new FileInfo(DataSourceName).DirectoryName))
				{
					try
					{
						OnImportExportEvent(new ImportExportEventArgs(Resources.CreatingDatabaseDirectory));
						Directory.CreateDirectory(new FileInfo(DataSourceName).DirectoryName);
					}
					catch (Exception)
					{
						throw;
					}
				}
                
				if (!File.Exists(DataSourceName))
				{
					OnImportExportEvent(new ImportExportEventArgs(string.Format(Resources.CreatingDatabaseFile, DataSourceName)));
					// The using block disposes the shared Connection when done; the finally below
					// also closes it if it is still open.
					using (Connection)
					{
						if(Connection.State != ConnectionState.Open)
							Connection.Open();
						OnImportExportEvent(new ImportExportEventArgs(string.Format(Resources.CreatingTableOnDatabase, name, DataSourceName)));
						string commandString = string.Format("CREATE TABLE {0} (", QuoteString(TableName));

						foreach (Linker Link in LinkArray)
						{
							// Biometric links and plain binary links both end up as text columns.
							// Example: links Name (String) and Photo (Binary) give "CREATE TABLE T
							// ( Name text,Photo text);" with names quoted by QuoteString.
							if (Link.ExportColumn.DbType != DbType.Binary || Link.IsBiometricData)
							{
								ColumnInfo ColInfo = Link.ExportColumn;
								StringBuilder tmpCommandString = new StringBuilder();
								if (Link.IsBiometricData)
                                {
                                    tmpCommandString.AppendFormat(" {0} {1}", QuoteString(ColInfo.Name), LookupDBType(DbType.String));
                                }
                                else
                                {
                                    tmpCommandString.AppendFormat(" {0} {1}", QuoteString(ColInfo.Name), LookupDBType(ColInfo.DbType));
                                }

								tmpCommandString.Append(',');
								commandString += tmpCommandString;
							}
							else
							{
								ColumnInfo ColInfo = Link.ExportColumn;
								commandString += string.Format("{0} {1},", QuoteString(ColInfo.Name), LookupDBType(DbType.String));
							}
						}
						// Removes the comma left after the last column.
						commandString = commandString.TrimEnd(',');
						commandString += ");";
                        Console.WriteLine(commandString);
						OleDbCommand cmd = new OleDbCommand(commandString);
						cmd.Connection = (OleDbConnection)Connection;
						cmd.ExecuteNonQuery();
						OnImportExportEvent(new ImportExportEventArgs(Resources.DatabaseCreatedSuccessfully));
					}
					return true;
				}
			}
			catch (Exception exc)
			{
				OnImportExportEvent(new ImportExportEventArgs(Resources.ErrorCreatingTable));
				OnImportExportEvent(new ImportExportEventArgs(exc.Message));
				return false;
			}
			finally
			{
				if (Connection.State == ConnectionState.Open)
				{
					Connection.Close();
				}
			}

			return true;
		}

		/// <summary>
		/// Maps a DbType to the column type name used in CREATE TABLE. Any type not listed, such as
		/// Guid, throws. Example: Int64 gives "number".
		/// </summary>
		protected override string LookupDBType(DbType dbType)
		{
			switch (dbType)
			{
				case DbType.AnsiString:
				case DbType.AnsiStringFixedLength:
					return "text";
				case DbType.Binary:
					return "image";
				case DbType.Boolean:
					return "bit";
				case DbType.Byte:
					return "byte";
				case DbType.Currency:
					return "currency";
				case DbType.Date:
					return "date";
				case DbType.DateTime:
					return "datetime";
				case DbType.Time:
					return "time";
				case DbType.Decimal:
					return "numeric";
				case DbType.Double:
					return "float";
				case DbType.Int16:
					return "smallInt";
				case DbType.Int32:
					return "int";
				case DbType.Object:
					return "image";
				case DbType.Single:
					return "real";
				case DbType.String:
					return "text";
				case DbType.StringFixedLength:
					return "text";
				case DbType.Int64:
					return "number";
				default:
					throw new Exception(string.Format("Jet DbType not supported: {0}", dbType.ToString()));
			}
		}

		/// <summary>
		/// When ImageResizeTarget is set, the image is scaled to fit inside it, keeping its aspect
		/// ratio and never enlarging, with integer division. Example: 1200x800 into 300x400 gives
		/// width 300 and height 800*300/1200=200. Example: 400x1200 into 300x400 gives height
		/// 1200*300/400=900, which is over 400, so width becomes 400*400/1200=133 and height 400.
		/// </summary>
		private void WriteOutImage(byte[] ImageData, string fileName, String DirectoryName, string ColumnName, Size RescaleSize)
		{
			string FileExtension = "." + GetFileExtension(ImageExportType, false);
			System.Drawing.Imaging.ImageFormat imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;

			if (!Directory.Exists(DirectoryName))
			{
				Directory.CreateDirectory(DirectoryName);
			}

			Image image;
			if (!this.ImageResizeTarget.IsEmpty)
			{

                Bitmap bmp = (Bitmap)(Image.FromStream(new MemoryStream(ImageData)));
				int rescaledWidth = this.ImageResizeTarget.Width;
				if (bmp.Width <= rescaledWidth) rescaledWidth = bmp.Width;
				int rescaledHeight = (bmp.Height * rescaledWidth) / bmp.Width;
				if (rescaledHeight > this.ImageResizeTarget.Height)
				{
					rescaledWidth = (bmp.Width * this.ImageResizeTarget.Height) / bmp.Height;
					rescaledHeight = this.ImageResizeTarget.Height;
				}
				RasterImage image2 = new RasterImage(bmp);
				// The target raster copies the source's bits per pixel, order, view perspective
				// and palette, so ResizeCommand only changes the size.
				RasterImage image3 = new RasterImage(RasterMemoryFlags.Conventional, rescaledWidth, rescaledHeight, image2.BitsPerPixel, image2.Order, image2.ViewPerspective, image2.GetPalette(), IntPtr.Zero, 0L);

				ResizeCommand command = new ResizeCommand();
				command.DestinationImage = image3;
				command.Run(image2);
				image = image3.ConvertToGdiPlusImage();
				bmp.Dispose();
				image2.Dispose();
			}
			else
			{
				image = Image.FromStream(new MemoryStream(ImageData));
			}
			// The save format follows ImageExportType, with JPEG for any other value.
			switch (this.ImageExportType)
			{
				case Linker.ImgType.GIF:
					imgFormat = System.Drawing.Imaging.ImageFormat.Gif;
					break;

				case Linker.ImgType.BMP:
					imgFormat = System.Drawing.Imaging.ImageFormat.Bmp;
					break;

				case Linker.ImgType.TIFF:
					imgFormat = System.Drawing.Imaging.ImageFormat.Tiff;
					break;

				case Linker.ImgType.PNG:
					imgFormat = System.Drawing.Imaging.ImageFormat.Png;
					break;

				default:
				case Linker.ImgType.JPG:
					imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
					break;
			}
			string path = Path.Combine(DirectoryName, fileName + FileExtension);

			// An existing file is never overwritten; the clash is reported instead.
			if (!System.IO.File.Exists(path))
			{
				image.Save(path, imgFormat);
			}
			else
			{
				OnImportExportEvent(new ImportExportEventArgs(Resources.ErrorExportingImage));
				OnImportExportEvent(new ImportExportEventArgs(String.Format(Resources.ErrorImageAlreadyExists, path)));
			}
			image.Dispose();
		}

		private void WriteOutImage(byte[] ImageData, string fileName, String ColumnName)
		{
			// Uses a folder named after the column beside the workbook. The empty Size passed on
			// is not read by the overload.
			String DirectoryName = Path.Combine(
					(new FileInfo(DataSourceName)).DirectoryName,
					ColumnName);

			// An ImageExportDirectory, when set, replaces the per-column folder. Note that the
			// unique-name check in WriteData looks in the same folder.
			if (String.IsNullOrEmpty(this.ImageExportDirectory))
			{
				this.WriteOutImage(ImageData, fileName, DirectoryName, ColumnName, new Size());
			}
			else
			{
                this.WriteOutImage(ImageData, fileName, this.ImageExportDirectory, ColumnName, new Size());
			}

		}

		/// <summary>
		/// On import, target fields not filled from files come first and file-imported fields come
		/// last. On export, the export names are used in link order. Parameter names are
		/// QuoteParameter of the same names, so WriteData can bind by name. Example: links A (file
		/// import) and B give the columns B, A and the parameters for B, then A.
		/// </summary>
		protected override string CreateInsertStatement()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Insert into {0} ( ", QuoteString(TableName));
			List<string> names = new List<string>();

			if (!IsExport)
			{
				for (int i = 0; i < LinkArray.Length; i++)
				{
					if (!LinkArray[i].IsFileImport)
					{
						names.Add(LinkArray[i].TargetColumn.DBFieldName);
					}
				}
				for (int i = 0; i < LinkArray.Length; i++)
				{
					if (LinkArray[i].IsFileImport)
					{
						names.Add(LinkArray[i].TargetColumn.DBFieldName);
					}
				}
			}
			else
			{
				for (int i = 0; i < LinkArray.Length; i++)
				{
					names.Add(LinkArray[i].ExportColumn.Name);
				}
			}

			for (int i = 0; i < names.Count; i++)
			{
				sb.Append(QuoteString(names[i]));
				if (i != names.Count - 1)
					sb.Append(", ");
			}

			sb.Append(") VALUES (");

			for (int i = 0; i < names.Count; i++)
			{
				sb.Append(QuoteParameter(names[i]));
				if (i != names.Count - 1)
					sb.Append(", ");
			}
			sb.Append(")");
			return sb.ToString();
		}
	}
}
