/*
 * Describes database tables and their columns as name-keyed dictionaries of schema objects, and
 * saves and loads one column's description as XML. DatabaseSchema fills its table collection only
 * on the first request, through an override hook. DatabaseTableSchema gets a data reader from the
 * overridable ExecuteSchemaCommand, reads its schema table, and turns each row into a
 * DataFieldSchema through FillSchema. GetDataFields caches the result and adds one extra
 * placeholder field. DataFieldSchema holds one column's metadata and writes and reads it element
 * by element through IXmlSerializable.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace ELBETO.AsureID.Data
{
	public class DatabaseSchema
	{
		/// <summary>
		/// Cache of table schemas. It stays empty until InitDatabaseTableSchemaCollection adds
		/// entries.
		/// </summary>
		protected DatabaseTableSchemaCollection _databaseTables = new DatabaseTableSchemaCollection();
		public DatabaseSchema()
		{

		}
		/// <summary>
		/// Runs the init hook only while the cache is empty. Once it is filled, later calls return
		/// the same object and ignore their arguments, so a second call with a different connString
		/// still gets the first result. If init adds nothing, it runs again on every call.
		/// </summary>
		public DatabaseTableSchemaCollection GetDatabaseTableSchemaCollection(string connString, string dbUser, string schema)
		{
			if (_databaseTables.Count == 0)
				InitDatabaseTableSchemaCollection(connString, dbUser, schema);
			return _databaseTables;
		}
		/// <summary>
		/// Returns the cache as it stands, without running the init hook.
		/// </summary>
		protected virtual DatabaseTableSchemaCollection GetDataFolders()
		{
			return _databaseTables;
		}

		/// <summary>
		/// Hook for subclasses that fill _databaseTables. The base body adds nothing, so without an
		/// override the collection stays empty.
		/// </summary>
		protected virtual void InitDatabaseTableSchemaCollection(string connString, string dbUser, string schema)
		{
		}

	}
			

	public abstract class DatabaseTableSchema
	{
		/// <summary>
		/// Key of the extra string-typed field that GetDataFields adds after the real columns.
		/// </summary>
		public static string DataViewTemplateName = "#TEMPLATE#NAME#";
		public static string PhotoFieldName = "#PHOTO#";
		public static string SignatureFieldName = "#SIGNATURE#";

		protected string _name;
		protected string _connString;
		protected string _tableSchema;

		/// <summary>
		/// Set by the constructor, the Connection property or GetItemSchema; ExecuteSchemaCommand
		/// overrides can use it.
		/// </summary>
		protected DbConnection m_connection = null;

		/// <summary>
		/// Column cache for this table. Once it holds any entry, GetDataFields returns it without
		/// querying again.
		/// </summary>
		protected DataFieldSchemaCollection _dataFields = new DataFieldSchemaCollection();
		protected DatabaseTableSchemaCollection _databaseTables = new DatabaseTableSchemaCollection();

		public DatabaseTableSchema()
		{
		}

		public DatabaseTableSchema(string connString, string folderName)
		{
			_connString = connString;
			_name = folderName;
		}

		public DatabaseTableSchema(DbConnection connection, string tableName)
		{
			m_connection = connection;
			_name = tableName;
		}

		public DbConnection Connection
		{
			get { return m_connection; }
			set { m_connection = value; }
		}

		private string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string TableSchema //the schema of the table (e.g. dbo)
		{
			get { return _tableSchema; }
			set { _tableSchema = value; }
		}

		public bool RequiresLinkInfo
		{
			get
			{
				return true;
			}
		}

		public DatabaseTableSchemaCollection DatabaseTables
		{
			get
			{
				return GetDatabaseTables();
			}
		}

		/// <summary>
		/// Passes the stored TableSchema. After the first fill, a changed TableSchema no longer has
		/// any effect because the cache is returned.
		/// </summary>
		public DataFieldSchemaCollection DataFields
		{
			get
			{
				return GetDataFields(_tableSchema);
			}
		}

		public string ConnString
		{
			get { return _connString; }
			set { _connString = value; }
		}

		public virtual DatabaseTableSchemaCollection GetDatabaseTables()
		{
			return _databaseTables;
		}

		/// <summary>
		/// Sets the connection and table name, runs the schema command and returns the FillSchema
		/// result for the first row whose ColumnName equals itemName exactly (case-sensitive).
		/// Returns null when no row matches. The reader is closed on every path.
		/// </summary>
		public virtual DataFieldSchema GetItemSchema(DbConnection connection, string folderName, string itemName, string tableSchema)
		{
			m_connection = connection;
			_name = folderName;

			DbDataReader reader = ExecuteSchemaCommand(folderName, tableSchema);
			try
			{
				DataTable tbl = reader.GetSchemaTable();
				foreach (DataRow row in tbl.Rows)
				{
					if (itemName == row["ColumnName"].ToString())
					{
						return FillSchema(row);
					}
				}
			}
			catch (Providers.Exceptions.ProviderException e)
			{
				// Provider exceptions pass through unchanged, so they are not wrapped a second
				// time by the general handler below.
				throw e;
			}
			catch (Exception e)
			{
				// Any other failure is wrapped with a "table:column" message, keeping the original
				// as the inner exception.
				throw new Providers.Exceptions.ProviderException(string.Format("An error occurred attempting to get the schema of {0}:{1}", folderName, itemName), e);
			}
			finally
			{
				reader.Close();
			}

			return null;
		}
        
		/// <summary>
		/// Builds the column cache from the reader's schema table. If two rows share a ColumnName,
		/// ContainsKey keeps only the first. The placeholder field is then added, so a filled cache
		/// always has one more entry than the number of distinct columns.
		/// </summary>
		public virtual DataFieldSchemaCollection GetDataFields(string tableSchema)
		{
			if (_dataFields.Count > 0)
				return _dataFields;

			DbDataReader reader = null;
			try
			{
				reader = ExecuteSchemaCommand(_name, tableSchema);

				DataTable tbl = reader.GetSchemaTable();
				foreach (DataRow row in tbl.Rows)
				{
					string columnName = row["ColumnName"].ToString();
					if (!_dataFields.ContainsKey(columnName))
						_dataFields.Add(columnName, FillSchema(row));
				}
                
				// The placeholder is typed as string/AnsiString. Its name is never set, and every
				// other property keeps its default (0 or false).
				DataFieldSchema schema = new DataFieldSchema();
				schema.SystemType = typeof(string);
				schema.DataType = DbType.AnsiString;
				_dataFields.Add(DataViewTemplateName, schema);
			}
			catch (Providers.Exceptions.ProviderException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new Providers.Exceptions.ProviderException(string.Format("An error occurred attempting to get the schema of {0}", _name), e);
			}
			finally
			{
				// The reader stays null if ExecuteSchemaCommand itself threw, so it is closed only
				// when it was assigned.
				if (reader != null)
					reader.Close();
			}

			return _dataFields;
		}

		/// <summary>
		/// Maps one schema-table row to a DataFieldSchema. Each property is read in its own try, so
		/// a missing column, DBNull or bad cast only sets that property to its fallback. For
		/// example, a DBNull NumericPrecision makes Convert.ToInt32 throw, and Size becomes 10.
		/// </summary>
		protected virtual DataFieldSchema FillSchema(DataRow row)
		{
			DataFieldSchema fieldSchema = new DataFieldSchema();

			fieldSchema.Name = row["ColumnName"].ToString();
			try
			{
				fieldSchema.KeyField = Convert.ToBoolean(row["IsKey"]);
			}
			catch
			{
				fieldSchema.KeyField = false;
			}
			try
			{
				fieldSchema.Identity = Convert.ToBoolean(row["IsIdentity"]);
			}
			catch
			{
				fieldSchema.Identity = false;
			}
			try
			{
				// Looks the type name up in the core library assembly (the one holding int).
				// Assembly.GetType returns null rather than throwing for a type not found there,
				// so SystemType can be null. The int fallback applies only when an exception is
				// thrown.
				fieldSchema.SystemType = typeof(int).Assembly.GetType(row["DataType"].ToString());
			}
			catch
			{
				fieldSchema.SystemType = typeof(int);
			}

			try
			{
				// Unboxes ProviderType as SqlDbType. If that cast or the conversion throws, the
				// type converted from SqlDbType.Int is used.
				fieldSchema.DataType = TypeConverters.SqlDbTypeToDbType((SqlDbType) row["ProviderType"]);
			}
			catch
			{
				fieldSchema.DataType = TypeConverters.SqlDbTypeToDbType(SqlDbType.Int);
			}
			try
			{
				fieldSchema.MaxCharacters = Convert.ToInt32(row["ColumnSize"]);
			}
			catch
			{
				fieldSchema.MaxCharacters = 100;
			}
			try
			{
				fieldSchema.Size = Convert.ToInt32(row["NumericPrecision"]);
			}
			catch
			{
				fieldSchema.Size = 10;
			}
			try
			{
				fieldSchema.AllowDBNull = Convert.ToBoolean(row["AllowDBNull"]);
			}
			catch
			{
				fieldSchema.AllowDBNull = false;
			}
			try
			{
				fieldSchema.AutoIncrement = Convert.ToBoolean(row["IsAutoIncrement"]);
			}
			catch
			{
				fieldSchema.AutoIncrement = false;
			}
			try
			{
				fieldSchema.Compute = Convert.ToBoolean(row["IsExpression"]);
			}
			catch
			{
				fieldSchema.Compute = false;
			}
			try
			{
				fieldSchema.Long = Convert.ToBoolean(row["IsLong"]);
			}
			catch
			{
				fieldSchema.Long = false;
			}
			try
			{
				fieldSchema.IsUnique = Convert.ToBoolean(row["IsUnique"]);
			}
			catch
			{
				fieldSchema.IsUnique = false;
			}

			return fieldSchema;
		}

		/// <summary>
		/// The base version returns a new empty dictionary on each call.
		/// </summary>
		public virtual Dictionary<string, string> GetAutoSeqInfo()
		{
			return new Dictionary<string, string>();
		}
		/// <summary>
		/// Hook that must return an open reader for the table. The base returns null.
		/// </summary>
		protected virtual DbDataReader ExecuteSchemaCommand(string folderName, string tableSchema)
		{
			return null;
		}

		protected virtual string BuildColumnInfoQuery(string folderName, string tableSchema)
		{
			return null;
		}
		public virtual DataTable BuildUniqueColumnInfoQuery(string folderName)
		{
			return null;
		}
	}


	/// <summary>
	/// Table schemas keyed by name with the default, case-sensitive string comparer.
	/// </summary>
	public class DatabaseTableSchemaCollection : Dictionary<string, DatabaseTableSchema>
	{
		public DatabaseTableSchemaCollection()
		{
		}
	}


	/// <summary>
	/// The XmlRoot element name is also read back by ReadXml, which uses it to find where its own
	/// element ends.
	/// </summary>
	[Serializable]
	[XmlRoot("data_item_schema", Namespace = "http://asureid.net/schema")]
	public class DataFieldSchema : IXmlSerializable
	{

		#region Private Data Members
		private string m_name;
		private Type m_systemType;
		private DbType m_dataType;
		private int m_maxCharacters;
		private int m_size;
		private bool m_allowDBNull;
		private bool m_autoIncrement;
		private bool m_compute;
		private bool m_keyField;
		private bool m_identity;
		private bool m_long;
		private bool m_isUnique;
		#endregion

		#region Public Properties

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}
        
		public Type SystemType
		{
			get { return m_systemType; }
			set { m_systemType = value; }
		}
        
		public DbType DataType
		{
			get { return m_dataType; }
			set { m_dataType = value; }
		}
        
		public int MaxCharacters
		{
			get { return m_maxCharacters; }
			set { m_maxCharacters = value; }
		}
        
		public int Size
		{
			get { return m_size; }
			set { m_size = value; }
		}
        
		public bool AllowDBNull
		{
			get { return m_allowDBNull; }
			set { m_allowDBNull = value; }
		}

		public bool AutoIncrement
		{
			get { return m_autoIncrement; }
			set { m_autoIncrement = value; }
		}
        

		public bool Compute
		{
			get { return m_compute; }
			set { m_compute = value; }
		}
        
		public bool KeyField
		{
			get { return m_keyField; }
			set { m_keyField = value; }
		}
        
		public bool Identity
		{
			get { return m_identity; }
			set { m_identity = value; }
		}
        
		public bool Long
		{
			get { return m_long; }
			set { m_long = value; }
		}
		public bool IsUnique
		{
			get { return m_isUnique; }
			set { m_isUnique = value; }
		}
		#endregion

		#region IXmlSerializable Members

		/// <summary>
		/// Returns null, so no schema is supplied to the serializer.
		/// </summary>
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads the root element's name from this type's XmlRoot attribute, then walks the nodes
		/// and fills one property for each known child element. An exception while reading one
		/// element is written to debug output, and that property keeps its current value. The loop
		/// stops on the end tag that carries the root name, and that tag is then consumed.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			object[] rootAttributes = this.GetType().GetCustomAttributes(typeof(XmlRootAttribute), false);
			Debug.Assert(rootAttributes.Length > 0 && rootAttributes[0] is XmlRootAttribute);
            
			XmlRootAttribute rootAttribute = rootAttributes[0] as XmlRootAttribute;

			// The first Read moves off the node the reader starts on. If the input has nothing
			// more, the loop is skipped.
			bool done = !reader.Read();
			while (!done)
			{
				if (reader.IsStartElement())
				{
					try
					{
						switch (reader.LocalName)
						{
							case "name":
								this.Name = reader.ReadElementContentAsString("name", "http://asureid.net/schema");
								break;
                            
							case "system_type":
								string assemblyName = reader.GetAttribute("assembly_name");
								string typeName = reader.GetAttribute("type_name");
								// The type is given by attributes, not by content, so a single
								// Read moves past the element. Assembly.Load takes the full
								// assembly name that WriteXml stored.
								reader.Read();
								if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
								{
									Assembly asm = Assembly.Load(assemblyName);
									this.SystemType = asm.GetType(typeName);
								}
								else
									this.SystemType = null;
								break;
                            
							case "data_type":
								string strDbType = reader.ReadElementContentAsString("data_type", "http://asureid.net/schema");
								// The case-insensitive parse accepts the enum names that WriteXml
								// writes with DbType.ToString().
								this.DataType = (DbType) Enum.Parse(typeof(DbType), strDbType, true);
								break;
                            
							case "max_characters":
								this.MaxCharacters = Convert.ToInt32(reader.ReadElementContentAsString("max_characters", "http://asureid.net/schema"));
								break;
                            
							case "size":
								this.Size = Convert.ToInt32(reader.ReadElementContentAsString("size", "http://asureid.net/schema"));
								break;
                            
							case "allow_dbnull":
								this.AllowDBNull = Convert.ToBoolean(reader.ReadElementContentAsString("allow_dbnull", "http://asureid.net/schema"));
								break;
                            
							case "autoincrement":
								this.AutoIncrement = Convert.ToBoolean(reader.ReadElementContentAsString("autoincrement", "http://asureid.net/schema"));
								break;
                            
							case "compute":
								this.Compute = Convert.ToBoolean(reader.ReadElementContentAsString("compute", "http://asureid.net/schema"));
								break;
                            
							case "key_field":
								this.KeyField = Convert.ToBoolean(reader.ReadElementContentAsString("key_field", "http://asureid.net/schema"));
								break;
                            
							case "identity":
								this.Identity = Convert.ToBoolean(reader.ReadElementContentAsString("identity", "http://asureid.net/schema"));
								break;
                            
							case "long":
								this.Long = Convert.ToBoolean(reader.ReadElementContentAsString("long", "http://asureid.net/schema"));
								break;

							case "is_unique":
								this.IsUnique = Convert.ToBoolean(reader.ReadElementContentAsString("is_unique", "http://asureid.net/schema"));
								break;
                            
							// An unknown start element is passed by a single Read, which moves to
							// the next node, so its children are visited in turn.
							default:
								reader.Read();
								break;
						}
					}
					catch (Exception ex)
					{
						Debug.Write(ex);
					}
                    
				}

				// ReadElementContentAsString already leaves the reader on the next node, so this
				// test is made after every step, not only after a plain Read.
				done = ((reader.LocalName == rootAttribute.ElementName) && (!reader.IsStartElement()));
				if (done)
					reader.ReadEndElement();
					
			}
		}

		/// <summary>
		/// Writes only the child elements. The enclosing element is expected to be written by the
		/// caller. Booleans are written as "True"/"False", which Convert.ToBoolean parses back in
		/// ReadXml. A null SystemType leaves system_type with no attributes, and ReadXml reads that
		/// back as null.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteElementString("name", this.Name);
			writer.WriteStartElement("system_type");
			if (this.SystemType != null)
			{
				writer.WriteAttributeString("assembly_name", this.SystemType.Assembly.FullName);
				writer.WriteAttributeString("type_name", this.SystemType.FullName);
			}
			writer.WriteEndElement();
            
			writer.WriteElementString("data_type", this.DataType.ToString());
			writer.WriteElementString("max_characters", this.MaxCharacters.ToString());
			writer.WriteElementString("size", this.Size.ToString());
			writer.WriteElementString("allow_dbnull", this.AllowDBNull.ToString());
			writer.WriteElementString("autoincrement", this.AutoIncrement.ToString());
			writer.WriteElementString("compute", this.Compute.ToString());
			writer.WriteElementString("key_field", this.KeyField.ToString());
			writer.WriteElementString("identity", this.Identity.ToString());
			writer.WriteElementString("long", this.Long.ToString());
			writer.WriteElementString("is_unique", this.IsUnique.ToString());
		}
		#endregion
	}


	/// <summary>
	/// Column schemas keyed by column name. GetDataFields checks ContainsKey on this collection
	/// before adding.
	/// </summary>
	public class DataFieldSchemaCollection : Dictionary<string, DataFieldSchema>
	{
		public DataFieldSchemaCollection()
		{
		}
	}
}
