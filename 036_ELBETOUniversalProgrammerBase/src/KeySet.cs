/*
 * Groups named keys into key sets for one encoder engine ID and persists them through a key
 * manager. Two lazily built static tables describe each key set type: the key lengths it accepts
 * and its ordered list of key slots. A set built with a key manager loads its items from the
 * store. SetKeySetType replaces them with fresh empty slots from the table, SetKey fills in OIDs
 * by slot, and Save rewrites the whole set. Sets built without a key manager only hold the values
 * passed in.
 */
using ELBETO.UniversalProgrammer.Base.Properties;
using System.Collections.Generic;

namespace ELBETO.UniversalProgrammer.Base
{
	public class KeySet
	{
		/// <summary>
		/// Both tables are built on first access and then shared by every instance.
		/// </summary>
		private static SortedList<string, int[]> _keySetTypeLengthTable = null;
		private static SortedList<string, KeySetTypeItem[]> _keySetItemTypeTable = null;

		private string _keySetName;
		private string _keySetTypeName;
		private string _engineID;
		private IList<IKeySetItem> _items;

		/// <summary>
		/// Maps a key set type name to the key lengths it accepts; iCLASS and DESFire accept two
		/// lengths, the others one.
		/// </summary>
		public static SortedList<string, int[]> KeySetTypeLengthTable
		{
			get
			{
				if (_keySetTypeLengthTable == null)
				{
					_keySetTypeLengthTable = new SortedList<string, int[]>(6);
					_keySetTypeLengthTable.Add("SO", new int[] {16 });
					_keySetTypeLengthTable.Add("SNMP", new int[] {16 });
					_keySetTypeLengthTable.Add("iCLASS", new int[] {8, 16 });
					_keySetTypeLengthTable.Add("Mifare", new int[] {6 });
					_keySetTypeLengthTable.Add("DESFire", new int[] {16, 24 });
					_keySetTypeLengthTable.Add("Seos", new int[] {16 });
					_keySetTypeLengthTable.Add("Seos GDF", new int[] { 16 });
				}

				return _keySetTypeLengthTable;
			}
		}

		/// <summary>
		/// Maps a key set type name to its slots in order. The Seos GDF slots also carry
		/// highlighting, a minimum OID length and group names from the resources.
		/// </summary>
		public static SortedList<string, KeySetTypeItem[]> KeySetItemTypeTable
		{
			get
			{
				if (_keySetItemTypeTable == null)
				{
					_keySetItemTypeTable = new SortedList<string, KeySetTypeItem[]>();
					_keySetItemTypeTable.Add("SO", new[] 
					{ 
						new KeySetTypeItem("SO", "SO_ENCRYPTION_KEY")
					});

					_keySetItemTypeTable.Add("SNMP", new[] 
					{ 
						new KeySetTypeItem("SNMP", "SNMP_AUTHENTICATION_KEY"),
						new KeySetTypeItem("SNMP", "SNMP_PRIVACY_KEY"),
					});

					_keySetItemTypeTable.Add("iCLASS", new[] 
					{ 
						new KeySetTypeItem("iCLASS", "ICLASS_LEGACY_APP_ENCRYPTION_KEY"),
						new KeySetTypeItem("iCLASS", "ICLASS_LEGACY_APP_AUTHENTICATION_KEY"),
						new KeySetTypeItem("iCLASS", "ICLASS_SO_ONLY_AUTHENTICATION_KEY")
					});

					_keySetItemTypeTable.Add("Mifare", new[] 
					{ 
						new KeySetTypeItem("Mifare", "MIFARE_SO_AUTHENTICATION_KEY_A"),
						new KeySetTypeItem("Mifare", "MIFARE_SO_AUTHENTICATION_KEY_B"),
						new KeySetTypeItem("Mifare", "MIFARE_MAD_ELBETO_KEY_B"),
						new KeySetTypeItem("Mifare", "SO_ENCRYPTION_KEY")
					});

					_keySetItemTypeTable.Add("DESFire", new[] 
					{ 
						new KeySetTypeItem("DESFire", "DESFIRE_SO_APPLICATION_KEY_0"),
						new KeySetTypeItem("DESFire", "DESFIRE_SO_APPLICATION_KEY_1"),
						new KeySetTypeItem("DESFire", "DESFIRE_SO_APPLICATION_KEY_2"),
						new KeySetTypeItem("DESFire", "DESFIRE_SO_APPLICATION_KEY_3")
					});

					_keySetItemTypeTable.Add("Seos GDF", new[] 
					{ 
						new KeySetTypeItem("Seos GDF", "SEOS_GDF_ENCRYPTION_PRIVACY_KEY") { HighlightKey = true, MinimumOidLength = 18, GroupName = Resources.GroupNameIssuer},
						new KeySetTypeItem("Seos GDF", "SEOS_GDF_MAC_PRIVACY_KEY") { HighlightKey = true, MinimumOidLength = 18, GroupName = Resources.GroupNameIssuer},
						new KeySetTypeItem("Seos GDF", "SEOS_GDF_ELBETO_AUTH_KEY") { HighlightKey = true, Description = Resources.VTypeOnly, MinimumOidLength = 18, GroupName = Resources.GroupNameIssuer},
						new KeySetTypeItem("Seos GDF", "SEOS_GDF_INTEGRATOR_CHANGE_KEY") { HighlightKey = true, MinimumOidLength = 18, GroupName = Resources.GroupNameAdminChange},
						new KeySetTypeItem("Seos GDF", "SEOS_GDF_INTEGRATOR_0_PRIV_ENC_KEY") { HighlightKey = true, MinimumOidLength = 18, GroupName = Resources.GroupNameAdmin0},
						new KeySetTypeItem("Seos GDF", "SEOS_GDF_INTEGRATOR_0_PRIV_MAC_KEY") { HighlightKey = true, MinimumOidLength = 18, GroupName = Resources.GroupNameAdmin0},
						new KeySetTypeItem("Seos GDF", "SEOS_GDF_INTEGRATOR_0_AUTH_KEY") { HighlightKey = true, MinimumOidLength = 18, GroupName = Resources.GroupNameAdmin0}
					});

					_keySetItemTypeTable.Add("Seos", new[] 
					{ 
						new KeySetTypeItem("Seos", "SEOS_SO_ADF_ENCRYPTION_PRIVACY_KEY"),
						new KeySetTypeItem("Seos", "SEOS_SO_ADF_MAC_PRIVACY_KEY"),
						new KeySetTypeItem("Seos", "SEOS_SO_ADF_READ_KEY"),
						new KeySetTypeItem("Seos", "SEOS_SO_ADF_WRITE_KEY"),
						new KeySetTypeItem("Seos", "SEOS_SO_ADF_ADMIN_KEY"),
						new KeySetTypeItem("Seos", "SEOS_SO_ADF_OID")
					});
				}

				return _keySetItemTypeTable;
			}
		}

		public string KeySetName
		{
			get { return _keySetName; }
			// Renaming also updates every item, so their KeySetName stays in step with the set.
			set 
			{ 
				_keySetName = value;
				if (_items != null)
				{
					foreach (IKeySetItem item in _items)
						item.KeySetName = value;
				}
			}
		}

		public string KeySetTypeName
		{
			get { return _keySetTypeName; }
		}

		public string EngineID
		{
			get { return _engineID; }
			set { _engineID = value; }
		}

		public IList<IKeySetItem> KeySetItems
		{
			get { return _items; }
		}

		private IKeyManager _keyManager = null;

		/// <summary>
		/// No key manager is set here, so SetKeySetType, Save, Delete and ListKeySetNames need the
		/// constructor that takes one.
		/// </summary>
		public KeySet(string keySetName, string engineID)
		{
			_keySetName = keySetName;
			_engineID = engineID;
		}

		public KeySet(string keySetName, string engineID, IList<IKeySetItem> keySetItems)
			: this(keySetName, engineID)
		{
			_items = keySetItems;
		}

		/// <summary>
		/// Loads the stored items at once. A set with no stored items keeps the given engine ID and
		/// has no type name.
		/// </summary>
		public KeySet(IKeyManager keyManager, string keySetName, string engineID)
			: this(keySetName, engineID)
		{
			_keyManager = keyManager;
			LoadKeySet(engineID);
		}

		public override string ToString()
		{
			return _keySetName;
		}

		private void LoadKeySet(string engineID)
		{
			_items = _keyManager.ListKeySetItems(engineID, KeySetName);
			if (_items.Count > 0)
			{
				// The type name and engine ID are copied from the first item only.
				_keySetTypeName = _items[0].KeySetTypeName;
				_engineID = _items[0].EngineID;
			}
		}

		public void SetKeySetType(string keySetTypeName)
		{
			_keySetTypeName = keySetTypeName;

			//
			// create the new key set items...
			//
			_items = new List<IKeySetItem>();
			// Any OIDs set on the previous items are discarded. An unknown type name makes the
			// SortedList indexer throw KeyNotFoundException after the type name and the empty list
			// are already in place.
			foreach (KeySetTypeItem ksIter in KeySetItemTypeTable[_keySetTypeName])
			{
				IKeySetItem ki = _keyManager.CreateKeySetItem(_engineID, _keySetName, ksIter.KeyTypeValue);
				ki.KeySetTypeName = _keySetTypeName;
				_items.Add(ki);
			}
		}

		public void SetKey(string KeyType, Key key)
		{
			SetKey(KeyType, key.OID);
		}

		/// <summary>
		/// Sets the OID on every item whose slot name matches; an unknown slot name changes
		/// nothing.
		/// </summary>
		public void SetKey(string KeyType, string keyOID)
		{
			foreach (IKeySetItem item in _items)
				if (item.KeyTypeValue == KeyType)
					item.KeyOID = keyOID;
		}

		public void Save()
		{
			//
			// in the current database version, just delete the key set to wipe out what was there originally, then
			// re-save all of the items...
			//
			_keyManager.DeleteKeySet(_engineID, _keySetName);

			foreach (IKeySetItem item in _items)
				item.Save();
		}

		public void Delete()
		{
			_keyManager.DeleteKeySet(_engineID, _keySetName);
		}

		public IList<string> ListKeySetNames(string engineID)
		{
			return _keyManager.ListKeySetNames(engineID);
		}
	}
}
