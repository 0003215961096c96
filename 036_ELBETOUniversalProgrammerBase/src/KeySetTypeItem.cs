/*
 * Describes one slot of a key set type: the type it belongs to, the slot name, and optional
 * display hints used by the tables in KeySet.
 */
using System.Data.SQLite;

namespace ELBETO.UniversalProgrammer.Base
{
	public class KeySetTypeItem
	{
		protected string _connString = SQLiteDbConfiguration.ConnString;
		protected bool _isNew = true;
		protected string _keySetTypeName = "";
		protected string _keyTypeValue = "";

		public KeySetTypeItem()
		{
		}

		public KeySetTypeItem(string SetName, string KeyType)
		{
			_keySetTypeName = SetName;
			_keyTypeValue = KeyType;
		}


		public bool HighlightKey { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Zero unless set; the KeySet table sets it to 18 for the Seos GDF slots.
		/// </summary>
		public int MinimumOidLength { get; set; }
		public string GroupName { get; set; }

		public string KeySetTypeName
		{
			get { return _keySetTypeName; }
			set { _keySetTypeName = value; }
		}

		public string KeyTypeValue
		{
			get { return _keyTypeValue; }
			set { _keyTypeValue = value; }
		}
	}
}
