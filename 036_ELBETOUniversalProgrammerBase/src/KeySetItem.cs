/*
 * Plain data record for one key slot in a key set; it is serializable and derives from
 * MarshalByRefObject so it can cross application domain boundaries.
 */
using System;
using QuaroFen.Smartcard.CardEdge.Artemis;
using System.Data.SQLite;

namespace ELBETO.UniversalProgrammer.Base
{
	[Serializable()]
	public class KeySetItem : MarshalByRefObject, IKeySetItem
	{
		public KeySetItem()
		{
		}

		/// <summary>
		/// Copies the name, OID, type name and slot name; EngineID and IsNew keep their defaults.
		/// </summary>
		public KeySetItem(IKeySetItem keySetItem)
		{
			KeySetName = keySetItem.KeySetName;
			KeyOID = keySetItem.KeyOID;
			KeySetTypeName = keySetItem.KeySetTypeName;
			KeyTypeValue = keySetItem.KeyTypeValue;
		}

		public string EngineID { get; set; }
		public string KeySetName { get; set; }
		public string KeySetTypeName { get; set; }
		public string KeyTypeValue { get; set; }
		public string KeyOID { get; set; }
		public bool IsNew { get; set; }

		public void Save()
		{
		}
	}
}
