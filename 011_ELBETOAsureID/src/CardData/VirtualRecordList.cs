/*
 * Exposes a CardDatabase's records to Windows Forms data binding without copying them. Each list
 * item is only its row index, and each column is a VirtualPropertyDescriptor that calls back into
 * GetRowValue or SetRowValue. Those methods move the database to that row, read or write one
 * template field, and GetRowValue then moves back. Column 0 is a "Select" flag bound to the
 * record's IsSelected, and the remaining columns map to template fields, leaving out names ending
 * in "(Exists)". AddNew and RemoveAt change the underlying DataTable and record list and set the
 * RecordAdded, RecordDeleted, RecordModified and SelectModified flags for callers to read. The
 * list raises no change events, and sorting, searching and most IList members throw
 * NotSupportedException.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using Forms=System.Windows.Forms;

using ELBETO.AsureID.Data;
using ELBETO.AsureID.Data.Providers.Exceptions;
using ELBETO.AsureID.Exceptions;

namespace ELBETO.AsureID.CardData
{
	#region Virtual Record List
	public class VirtualRecordList : ITypedList, IBindingList
	{
		#region private variables
		/// <summary>
		/// Row whose column 0 was read last. -1 means no row has been read yet.
		/// </summary>
		private int                	_lastRowIndex = -1;
		private int                	_columnCount;
		private int                	_recordCount;
		private bool                _selectModified;
		private bool                _recordModified;
		private bool                _recordAdded;
		private bool                _recordDeleted;
		private bool                _includeImages;

		private PropertyDescriptorCollection	_columnCollection;
		private VirtualDataTable	_virtualDataTable;
		private VirtualDataColumn	_virtualDataColumn;

		public CardDatabase _cardDatabase;
		private ELBETO.AsureID.Template.DataFieldManager _dataFieldManager;

		#endregion

		/// <summary>
		/// _dataFieldManager must be set before CreateColumnCollection, which reads it.
		/// </summary>
		public VirtualRecordList(CardDatabase cardDatabase) 
		{
			_cardDatabase = cardDatabase;
			_dataFieldManager = cardDatabase.CardTemplate.DataFieldManager;
            
			_recordCount = (int)_cardDatabase.RecordCount;
			// One column per template field plus the leading Select column; for example, 5 fields
			// give 6.
			_columnCount = _dataFieldManager.Count + 1;

			_recordModified = false;
			_recordAdded = false;
			_recordDeleted = false;
			_includeImages = false;
			_virtualDataTable = new VirtualDataTable();
			
			CreateColumnCollection();
						
		}

		public int RecordCount
		{
			get{ return _recordCount; }
			set
			{
				// Values below 1 clamp to 0, so -3 gives 0.
				if(value < 1) 
					value = 0;

				if(RecordCount == value) return;
				_recordCount = value;
			}
		}

		public int ColumnCount
		{
			get{ return _columnCount; }
		}

		public bool SelectModified
		{
			get{ return _selectModified; }
			set{ _selectModified = value; }
		}

		public bool RecordModified
		{
			get{ return _recordModified; }
			set{ _recordModified = value; }
		}

		public bool RecordAdded
		{
			get{ return _recordAdded; }
			set{ _recordAdded = value; }
		}

		public bool RecordDeleted
		{
			get{ return _recordDeleted; }
			set{ _recordDeleted = value; }
		}

		public bool IncludeImages
		{
			get{ return _includeImages; }
			set{ _includeImages = value; }
		}

		public VirtualDataTable VirtualDataTable
		{
			get{ return _virtualDataTable; }
		}

		public DataColumnCollection Columns
		{
			get{ return _virtualDataTable.Columns; }
		}
				
		public VirtualDataColumn VirtualDataColumn
		{
			get{ return _virtualDataColumn; }
		}
		#region Import
		/// <summary>
		/// row is the list item, which the IList indexer returns as the plain row index. The
		/// database's current position is saved here and restored before returning, so reading a
		/// cell does not change the record the rest of the program sees as current.
		/// </summary>
		internal object GetRowValue(object row, int colIndex)
		{
			int rowIndex = (int)row; //true for most cases
			
			bool loadCardRecord = false;

			int currentRecordPosition = (int)_cardDatabase.CurrentIndex;

			// A new row is detected only on column 0. When images are included, the previous row's
			// image fields are cleared at that point, and the new row is later fully loaded with
			// GetRecordAt instead of only being moved to.
			if(colIndex == 0)
			{
				if(rowIndex != _lastRowIndex)
				{
					if(_includeImages)
					{
						_cardDatabase.ClearImageFieldsForRecordAt(_lastRowIndex);
					}

					_lastRowIndex = rowIndex;

					loadCardRecord = true;					
				}
			}
			
			Debug.WriteLine("Get Windows Registry");
			int skipRecordCount = 0;
			try
			{
				// Read again on every cell. A missing value name yields the default 0, and any
				// failure while reading or unboxing it is caught and leaves 0.
				skipRecordCount = (int)(Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\ELBETO Global\Asure ID","SkipRecordCount",0));
			}
			catch(Exception reg)
			{
				Debug.WriteLine(reg.Message);
			}
			Debug.WriteLine("Done Getting Windows Registry");
			if(skipRecordCount == 0)
			{
				// The row is treated as empty only when it lies beyond both counts. For example,
				// with CurrentRecordCount 10 and TotalRecordCount 12, row 11 is read and row 12
				// returns "<EMPTY>". A nonzero registry value skips this check.
				if(rowIndex > _cardDatabase.CurrentRecordCount - 1 && rowIndex > _cardDatabase.TotalRecordCount - 1)
				{
					return "<EMPTY>";
				}
				else
				{
					if(colIndex == 0)
					{
						bool selected = false;
						if(loadCardRecord && _includeImages)
						{
							//load the card record
							_cardDatabase.GetRecordAt(rowIndex);		
						}
						else
						{
							_cardDatabase.MoveToRecordPosition(rowIndex);		
						}

						if (_cardDatabase.CurrentCardRecord != null)
							selected = _cardDatabase.CurrentCardRecord.IsSelected;

						if(currentRecordPosition != rowIndex)
						{
							_cardDatabase.MoveToRecordPosition(currentRecordPosition);
						}
						return selected;
					}
					else
					{
						if(loadCardRecord && _includeImages)
						{
							//load the card record
							_cardDatabase.GetRecordAt(rowIndex);		
						}
						else
						{
							_cardDatabase.MoveToRecordPosition(rowIndex);		
						}

						// A descriptor's index is its template field's position plus one, even
						// when earlier "(Exists)" fields were skipped, so colIndex - 1 is the
						// field's position. The display value is taken while the database sits on
						// rowIndex.
						Template.DataField.ITemplateField templateField = _dataFieldManager[colIndex - 1];
						object value = templateField.GetDisplayValue(_cardDatabase.CardTemplate.DataFieldManager);
						if(currentRecordPosition != rowIndex)
						{
							_cardDatabase.MoveToRecordPosition(currentRecordPosition);
						}
						return value;
					}
				}
			}
			else
			{
				if(colIndex == 0)
				{
					bool selected = false;
					if(loadCardRecord && _includeImages)
					{
						//load the card record
						_cardDatabase.GetRecordAt(rowIndex);		
					}
					else
					{
						_cardDatabase.MoveToRecordPosition(rowIndex);		
					}

					if (_cardDatabase.CurrentCardRecord != null)
						selected = _cardDatabase.CurrentCardRecord.IsSelected;

					if(currentRecordPosition != rowIndex)
					{
						_cardDatabase.MoveToRecordPosition(currentRecordPosition);
					}
					return selected;
				}
				else
				{
					if(loadCardRecord && _includeImages)
					{
						//load the card record
						_cardDatabase.GetRecordAt(rowIndex);		
					}
					else
					{
						_cardDatabase.MoveToRecordPosition(rowIndex);		
					}

					Template.DataField.ITemplateField templateField = _dataFieldManager[colIndex - 1];
					object value = templateField.GetDisplayValue(_cardDatabase.CardTemplate.DataFieldManager);
					if(currentRecordPosition != rowIndex)
					{
						_cardDatabase.MoveToRecordPosition(currentRecordPosition);
					}
					return value;
				}
			}
		}
		/// <summary>
		/// Unlike GetRowValue, the database stays on the edited row afterwards.
		/// </summary>
		internal void SetRowValue(object row, int colIndex, object val)
		{
			int rowIndex = (int)row; //need this for some reason to allow search to return

			if (colIndex != 0)
			{
				Console.WriteLine(string.Format("Set Row: {0}; Col: {1}", rowIndex, colIndex));

				_lastRowIndex = rowIndex;
			}
			

			if(colIndex == 0)
			{
				{
					//load the card record
					_cardDatabase.MoveToRecordPosition(rowIndex);		
				}

				if (_cardDatabase.CurrentCardRecord != null)
				{
					// val must be a bool, or the cast throws.
					_cardDatabase.CurrentCardRecord.IsSelected = (bool)val;
					_selectModified = true;
				}

			}
			else
			{
				{
					//load the card record
					_cardDatabase.MoveToRecordPosition(rowIndex);		
				}

				if (_cardDatabase.CurrentCardRecord != null)
				{
					Template.DataField.ITemplateField dataField = _dataFieldManager[colIndex - 1];
					//changed to look at a specific field and make sure the field is it when saving the data
					if (_cardDatabase.CurrentCardRecord.Fields[colIndex - 1].DataFieldDefinition.Name.Equals(dataField.DBName.Replace(' ', '_'))) _cardDatabase.CurrentCardRecord.Fields[colIndex - 1].Value = dataField.GetKeyValueFromDisplayedValue(val);
					else
					{
						int index = _cardDatabase.CurrentCardRecord.Fields.FindIndex(p => p.DataFieldDefinition.Name.Equals(dataField.DBName.Replace(' ', '_')));
						if (index > -1) _cardDatabase.CurrentCardRecord.Fields[index].Value = dataField.GetKeyValueFromDisplayedValue(val);
					}
				}

				_recordModified = true;
			}
		}
		#endregion

		// Create the property collection and 
		// perform some initialization.
		protected virtual void CreateColumnCollection() 
		{
			// Each "(Exists)" field removes one slot. For example, 5 fields with 2 such names give
			// ColumnCount 6 and an array of 4: Select plus 3.
			int colCount = ColumnCount;

			foreach(Template.DataField.ITemplateField fld in _dataFieldManager)
			{
				if(fld.Name.EndsWith("(Exists)"))
				{
					colCount --;
				}
			}

			var columnArray = new VirtualPropertyDescriptor[colCount];

			columnArray[0] = 
				new VirtualPropertyDescriptor(this, 0, "Select", typeof (bool), false);

			_virtualDataTable.Columns.Add(new DataColumn(columnArray[0].Name, columnArray[0].PropertyType));

			// make prop descriptors from the array
			int j = 1;
			// i walks every template field, while j indexes the output slot and only advances on
			// kept fields, so a skipped "(Exists)" field does not advance j.
			for(int i = 1; i < ColumnCount; i++)
			{
				Template.DataField.ITemplateField templateField = _dataFieldManager[i - 1];
				if(!templateField.Name.EndsWith("(Exists)"))
				{
					// Looks up each column already added by its name. The new field becomes
					// read-only if it is a cloned field for the template's table, or if an earlier
					// writable column already targets the same table and DB column. This leaves
					// only the first column bound to a database column editable.
					foreach (DataColumn temp in _virtualDataTable.Columns)
					{
						Template.DataField.ITemplateField field = _dataFieldManager[temp.ColumnName];
						if(temp.ColumnName != "Select")
						{
							if (templateField.IsClonedField(_cardDatabase.CardTemplate.TableName) || (!field.IsReadOnlyField && field.TableName == templateField.TableName && field.DBName == templateField.DBName))
							{
								Common.Logging.Instance.LogEvent(this, TraceEventType.Verbose, string.Format("Setting field: {0} Read Only", templateField.Name));
								templateField.IsReadOnlyField = true;
								break;
							}
						}
					}

					try
					{
						if(!templateField.IsReadOnlyField)
						{
							Common.Logging.Instance.LogEvent(this, TraceEventType.Verbose, string.Format("Checking Read Only for field: {0}", templateField.Name));
							// Otherwise the flag comes from the source DataColumn. Any lookup
							// failure, such as a missing table or column, is swallowed and leaves
							// the field writable.
							templateField.IsReadOnlyField = templateField.DataSource.Tables[templateField.TableName].Columns[templateField.DBName].IsReadOnly;
						}
					}
					catch
					{
					}

					// The descriptor gets i, the field position plus one, while j only picks the
					// array slot.
					columnArray[j] = 
						new VirtualPropertyDescriptor(this, i, templateField.Name, templateField.DisplayType, templateField.IsReadOnlyField);

					_virtualDataTable.Columns.Add(new DataColumn(columnArray[j].Name, columnArray[j].PropertyType));
					j++;
				}
			}
			_columnCollection = 
				new PropertyDescriptorCollection(columnArray);
		}

		/// <summary>
		/// descs is ignored, so every request gets the same top-level column set.
		/// </summary>
		PropertyDescriptorCollection ITypedList.GetItemProperties(
			PropertyDescriptor[] descs) 
		{
			return _columnCollection;
		}
		 
		string ITypedList.GetListName(PropertyDescriptor[] descs) 
		{ 
			return ""; 
		}


		/// <summary>
		/// The list length is the cached RecordCount, which AddNew and RemoveAt adjust. It is not
		/// recomputed from the database.
		/// </summary>
		public virtual int Count
		{
			get { return RecordCount; }
		}

		public virtual bool IsSynchronized
		{
			get { return true; }
		}
		public virtual object SyncRoot
		{
			get { return true; }
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		/// <summary>
		/// Logs the deletion before touching data. For the PelveRo provider the row is soft-deleted
		/// by setting EMP_STATUS to "D". Without that field nothing is removed, the flag is
		/// cleared, and the count stays unchanged.
		/// </summary>
		void IList.RemoveAt ( int index )
		{
			try
			{
				_cardDatabase.LogActivity(_cardDatabase.GetRecordAt(index),
					ELBETO.AsureID.AppData.ActivityLog.ActivityType.CardDeleted);

				if (_dataFieldManager.KeyField.DataSource.ProviderType == DataSource.ProviderTypeEnum.PelveRo)
				{
					if (_cardDatabase.CardTemplate.DataFieldManager.ContainsFieldWithDBName("EMP_STATUS"))
					{
						string fieldName = _cardDatabase.CardTemplate.DataFieldManager.GetDataFieldByDBName(_cardDatabase.CardTemplate.DataFieldManager.KeyField.TableName, "EMP_STATUS").Name;
						_cardDatabase.CurrentRecordSet.CardDataSet.Tables[0].Rows[index][fieldName] = "D";
						_cardDatabase.CurrentRecordSet.CardRecords.RemoveAt(index);
					}
					else
					{
						this._recordDeleted = false;
						return;
					}
				}
				else
				{
					// The index is the record's, not the table's: a row deleted and not yet saved stays
					// in the table but leaves the records, so the row is taken from its record. The
					// record goes first, because a row added since the last save leaves the table at
					// once. For the soft delete above, only the record leaves the list.
					DataRow row = _cardDatabase.CurrentRecordSet.CardRecords[index].CardRow;
					_cardDatabase.CurrentRecordSet.CardRecords.RemoveAt(index);
					row.Delete();
				}

				this._recordDeleted = true;

			}
			catch (Exception ex) 
			{ 
				// Provider exceptions are passed to DBException.FromProvider directly. Any other
				// exception is first wrapped as a ProviderDeleteException with the message "Record
				// Not Found.".
				Common.Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
				if (ex is ProviderException) throw DBException.FromProvider(ex);
				throw DBException.FromProvider(new ProviderDeleteException(@"Record Not Found.", ex));
			}
			// Reached only when the try block completes. The early return for a missing EMP_STATUS
			// field and any exception both leave the count unchanged.
			RecordCount--;
		}

		/// <summary>
		/// An item is the index itself, which the descriptors use to address the row. Assignments
		/// are ignored.
		/// </summary>
		object IList.this [int index] 
		{
			get { return index; }
			set { }
		}

		public virtual IEnumerator GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
				yield return ((IList)this)[i];
		}
		public virtual void CopyTo(System.Array array, int index)
		{
			throw new NotSupportedException();
		}
 

		int IList.Add ( object val )
		{
			throw new NotSupportedException();
		}
		void IList.Clear ( )
		{
			throw new NotSupportedException();
		}
		bool IList.Contains ( object val )
		{
			throw new NotSupportedException();
		}
		int IList.IndexOf ( object val )
		{
			throw new NotSupportedException();
		}
		void IList.Insert ( int index, object val )
		{
			throw new NotSupportedException();
		}
		void IList.Remove(object val)
		{
			throw new NotSupportedException();
		}

		// IBindingList members
		bool IBindingList.AllowEdit
		{
			get { return true; }
		}
		bool IBindingList.AllowNew
		{
			get { return true; }
		}
		bool IBindingList.AllowRemove
		{
			get { return true; }
		}
		bool IBindingList.SupportsChangeNotification
		{
			get { return false; }
		}
		bool IBindingList.SupportsSearching
		{
			get { return false; }
		}
		bool IBindingList.SupportsSorting
		{
			get { return false; }
		}

		/// <summary>
		/// Handlers are discarded, which matches SupportsChangeNotification returning false.
		/// </summary>
		public event ListChangedEventHandler ListChanged
		{ add { } remove { } }

		object IBindingList.AddNew( )
		{
			ICardRecord newRecord = _dataFieldManager.CardRecordDefinition.CreateInstance();

			// Builds one value per column of the first table of the record set. Template field i
			// is assumed to line up with column i.
			int numFields = _cardDatabase.CurrentRecordSet.CardDataSet.Tables[0].Columns.Count;

			object[] fields = new object[numFields];
			for(int i = 0; i < fields.Length; i++)
			{
				bool skip = false;
				
				string fieldName =_cardDatabase.CurrentRecordSet.CardDataSet.Tables[0].Columns[i].ColumnName;
				Template.DataField.ITemplateField templateField = _dataFieldManager[i];

				if(templateField.FieldType == Template.DataField.DataFieldType.Date)
				{
					Template.DataField.FieldDate date = templateField as Template.DataField.FieldDate;
					// Dates whose default comes from the live-link print date or a live-link field
					// are left null here.
					if(date.DefaultDateType == Template.DataField.DefaultDateFieldSource.LiveLinkPrintDate || date.DefaultDateType == Template.DataField.DefaultDateFieldSource.LiveLinkField)
					{
						skip = true;
					}
				}

				// An internal field whose column name has no underscore, or any read-only field,
				// is given its raw default. Every other column starts null.
				if (((!fieldName.Contains("_") && _dataFieldManager[fieldName].IsInternal) || (_dataFieldManager.ContainsFieldWithName(fieldName) && _dataFieldManager[fieldName].IsReadOnlyField)) && !skip)
				{
					fields.SetValue(_dataFieldManager[fieldName].RawDefaultValue, i);
				}
			}

			//this is to allow null values for fields that are auto generated on insert
			//	- it is up to the database to determine whether the fields are required
			foreach (DataColumn c in this._cardDatabase.CurrentRecordSet.CardDataSet.Tables[0].Columns)
				c.AllowDBNull = true;

			try
			{
				// A failure here, for example a duplicate-key constraint, is logged and rethrown
				// as a DBException. Anything that is not a provider exception is first wrapped as
				// "Duplicate Record Found.".
				DataRow newRow = _cardDatabase.CurrentRecordSet.CardDataSet.Tables[0].Rows.Add(fields);
				newRecord.Bind(newRow);

				_cardDatabase.CurrentRecordCount++;
				// The bound record is taken to be the last entry in CardRecords. The database
				// moves to it and remembers it as LastRecordAddedIndex.
				int newCardDatabaseRecordPosition = _cardDatabase.CurrentRecordSet.CardRecords.Count - 1;
				_cardDatabase.MoveToRecordPosition(newCardDatabaseRecordPosition);
				_cardDatabase.LastRecordAddedIndex = newCardDatabaseRecordPosition;

				_recordAdded = true;

			}
			catch(Exception ex)
			{
				Common.Logging.Instance.LogException(this, TraceEventType.Error, ex);
				if (ex is ProviderException) throw DBException.FromProvider(ex);
				throw DBException.FromProvider(new ProviderInsertException(@"Duplicate Record Found.", ex));
			}

			// Incremented only after a successful insert, so the cached count matches the records.
			RecordCount += 1;

			// The object returned is not a row index, so it does not address the new row.
			return new Object();
		}

		bool IBindingList.IsSorted
		{
			get { throw new NotSupportedException(); }
		}
		ListSortDirection IBindingList.SortDirection
		{
			get { throw new NotSupportedException(); }
		}
		PropertyDescriptor IBindingList.SortProperty
		{
			get { throw new NotSupportedException(); }
		}
		void IBindingList.AddIndex(PropertyDescriptor property)
		{ 
			throw new NotSupportedException(); 
		}
		void IBindingList.ApplySort(PropertyDescriptor property, 
			ListSortDirection direction)
		{ 
			throw new NotSupportedException(); 
		}
		int IBindingList.Find( PropertyDescriptor property, object key)
		{
			throw new NotSupportedException(); 
		}
		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{ 
			throw new NotSupportedException(); 
		}
		void IBindingList.RemoveSort()
		{ 
			throw new NotSupportedException(); 
		}
	}
	#endregion

	#region VirtualPropertyDescriptor
	/// <summary>
	/// Binds one column to the list. The component passed in is the row index, and each get or set
	/// is forwarded with the column index stored at construction.
	/// </summary>
	internal class VirtualPropertyDescriptor : PropertyDescriptor
	{
		string _propertyName;
		Type _propertyType;
		bool _isReadOnly;

		VirtualRecordList _list; 
		int _index;

		public VirtualPropertyDescriptor(VirtualRecordList list, int index, 
			string propertyName, Type propertyType, bool isReadOnly) 
			: base(propertyName, null)
		{
			_propertyName = propertyName;
			_propertyType = propertyType;
			_isReadOnly = isReadOnly;

			_list = list;
			_index = index;
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override object GetValue(object component)
		{
			return _list.GetRowValue(component, _index);
		}

		public override void SetValue(object component, object val)
		{
			_list.SetRowValue(component, _index, val);
		}

		public override bool IsReadOnly
		{
			get {return _isReadOnly; }
		}

		public override string Name
		{ 
			get { return _propertyName; }
		}

		public override Type ComponentType
		{
			// Reports VirtualRecordList, not the index type, as the component type.
			get{ return typeof(VirtualRecordList); }
		}

		public override Type PropertyType
		{
			get{ return _propertyType; }
		}

		public override void ResetValue(object component)
		{
		}

		public override bool ShouldSerializeValue(
			object component)
		{
			return true;
		}
	}
	#endregion

	#region VirtualDataTable
	/// <summary>
	/// Contains the column information.
	/// </summary>
	public class VirtualDataTable : DataTable
	{
		//Columns Collection
		public DataColumnCollection VirtualColumns
		{
			// Returns the table's own Columns collection, the one CreateColumnCollection adds to.
			get { return Columns; }
		}
	}
	#endregion

	#region VirtualDataColumn
	/// <summary>
	/// To be used for columns collection only.
	/// </summary>
	public class VirtualDataColumn : DataColumn
	{
		//Constructor
		public VirtualDataColumn() : base() {}
	}
	#endregion
}
