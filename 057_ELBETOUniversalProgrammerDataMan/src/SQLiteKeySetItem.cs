/*
 * Maps rows of the KeySet table, where each row is identified by the pair KeySetName and
 * KeyTypeValue and carries a KeySetTypeName and a KeyOID. The two-argument constructor loads one
 * row by that pair, and Save inserts or updates by the same pair. The static methods read rows by
 * set name (List), by the pair (FindOid) or by KeyTypeValue alone (GetConfiguration); Count and
 * DeleteAll act on the whole table. Every method opens its own connection. EngineID is held only
 * in memory and never stored.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DataManager
{
    public class SQLiteKeySetItem : IKeySetItem
    {
        #region Data
        /// <summary>
        /// Captured when the instance is built. The static methods read
        /// SQLiteDbConfiguration.ConnString at call time.
        /// </summary>
        protected string _connString = SQLiteDbConfiguration.ConnString;

        /// <summary>
        /// new key or existing
        /// </summary>
        internal bool _isNew = true;

        protected string _keySetName = "";
        protected string _keySetTypeName = "";
        protected string _keyTypeValue = "";
        protected string _keyOID = "";
        private string _engineID = "";

        public bool IsNew
        {
            get { return _isNew; }
        }

        public string KeySetName
        {
            get { return _keySetName; }
            set { _keySetName = value; }
        }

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

        public string KeyOID
        {
            get { return _keyOID; }
            set { _keyOID = value; }
        }

        public string EngineID
        {
            get { return _engineID; }
            set { _engineID = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// create new key item
        /// </summary>
        public SQLiteKeySetItem()
        {
        }
        #endregion

        /// <summary>
        /// create and load an existing key from the database
        /// </summary>
        /// <param name="KeySetName"></param>
        /// <param name="KeyTypeValue"></param>
        public SQLiteKeySetItem(string KeySetName, string KeyTypeValue)
        {
            // Both parts of the pair are set before Load because its query binds them. If nothing
            // matches, these values stay, KeySetTypeName and KeyOID stay empty, and IsNew remains
            // true.
            _keySetName = KeySetName;
            _keyTypeValue = KeyTypeValue;
            Load();
        }

        /// <summary>
        /// populate this object by sql
        /// </summary>
        private void Load()
        {
            // Only the first matching row is read.
            string strSQL = "SELECT * FROM KeySet WHERE KeySetName = @id AND KeyTypeValue = @keytypevalue";

            using (SQLiteConnection connection = new SQLiteConnection(_connString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@id", _keySetName);
                cmd.Parameters.AddWithValue("@keytypevalue", _keyTypeValue);
                connection.Open();

                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        _isNew = false;
                        // A NULL column makes the string cast throw InvalidCastException.
                        _keySetName = (string)rdr["KeySetName"];
                        _keySetTypeName = (string)rdr["KeySetTypeName"];
                        _keyTypeValue = (string)rdr["KeyTypeValue"];
                        _keyOID = (string)rdr["KeyOID"];
                    }
                }

                cmd.Dispose();
            }
        }

        /// <summary>
        /// save this key to the database
        /// </summary>
        public void Save()
        {
            // Upsert keyed on the pair. For example, set "S" with type value "T" and no row gives
            // count 0 and an INSERT of all four columns; otherwise only KeySetTypeName and KeyOID
            // are updated.
            string strSQL = "SELECT Count(*) FROM KeySet WHERE KeySetName = @id AND KeyTypeValue = @keytypevalue";

            using (SQLiteConnection connection = new SQLiteConnection(_connString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@id", _keySetName);
                cmd.Parameters.AddWithValue("@keytypevalue", _keyTypeValue);
                connection.Open();

                if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                {
                    strSQL = "INSERT INTO KeySet (KeySetName, KeySetTypeName, KeyTypeValue, KeyOID) VALUES(@id, @keysettypename, @keytypevalue, @keyoid)";
                }
                else
                {
                    strSQL = "UPDATE KeySet SET KeySetTypeName=@keysettypename, KeyOID=@keyoid WHERE KeySetName = @id AND KeyTypeValue = @keytypevalue";
                }

                // A new command on the still-open connection, so all four parameters are bound
                // again. The UPDATE uses @id and @keytypevalue in its WHERE clause.
                cmd = new SQLiteCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@id", _keySetName);
                cmd.Parameters.AddWithValue("@keysettypename", _keySetTypeName);
                cmd.Parameters.AddWithValue("@keytypevalue", _keyTypeValue);
                cmd.Parameters.AddWithValue("@keyoid", _keyOID);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                _isNew = false;
            }
        }

        /// <summary>
        /// List all of the items of a key set in the local database
        /// </summary>
        /// <returns>List of key set items</returns>
        public static List<IKeySetItem> List(string keySetName)
        {
            // Yields one item per row of the named set, typed as IKeySetItem, or an empty list
            // when the set has no rows.
            string strSQL = "SELECT * FROM KeySet WHERE KeySetName = @id";
            List<IKeySetItem> keysetItems = new List<IKeySetItem>();

            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@id", keySetName);
                connection.Open();

                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        SQLiteKeySetItem newKey = new SQLiteKeySetItem();
                        newKey._isNew = false;
                        newKey._keySetName = (string)rdr["KeySetName"];
                        newKey._keySetTypeName = (string)rdr["KeySetTypeName"];
                        newKey._keyTypeValue = (string)rdr["KeyTypeValue"];
                        newKey._keyOID = (string)rdr["KeyOID"];
                        keysetItems.Add(newKey);
                    }
                }
                cmd.Dispose();
            }
            return keysetItems;
        }

        /// <summary>
        /// Counts every row in KeySet across all sets, not just one set.
        /// </summary>
        public static Int32 Count()
        {
            string strSQL = "SELECT Count(*) FROM KeySet";
            Int32 count = 0;

            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                connection.Open();
                count = Convert.ToInt32(cmd.ExecuteScalar());
                cmd.Dispose();
            }
            return count;
        }

        /// <summary>
        /// Removes every row of every set in KeySet.
        /// </summary>
        public static void DeleteAll()
        {
            string strSQL = "DELETE FROM KeySet";

            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// get key set item by key set name and key type value
        /// </summary>
        /// <returns></returns>
        public static SQLiteKeySetItem FindOid(String Configuration, String KeyID)
        {
            // Runs the same lookup as Load, but with the caller's values. When no row matches, it
            // returns this blank item with IsNew true and all fields empty, not null, and unlike
            // the constructor it does not keep the values passed in.
            var item = new SQLiteKeySetItem();    //blank, empty
		    string strSQL = "SELECT * FROM KeySet WHERE KeySetName = @id AND KeyTypeValue = @keytypevalue";

            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@id", Configuration);
                cmd.Parameters.AddWithValue("@keytypevalue", KeyID);
                connection.Open();

                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        item._isNew = false;
                        item._keySetName = (string)rdr["KeySetName"];
                        item._keySetTypeName = (string)rdr["KeySetTypeName"];
                        item._keyTypeValue = (string)rdr["KeyTypeValue"];
                        item._keyOID = (string)rdr["KeyOID"];
                    }
                }

                cmd.Dispose();
            }
            return item;
        }

        /// <summary>
        /// Collects every row whose KeyTypeValue matches, from any set. Each item therefore shows
        /// one set that contains that key type value. The list is empty when none match.
        /// </summary>
        public static List<SQLiteKeySetItem> GetConfiguration(String KeyID)
        {
		    string strSql = "SELECT * FROM KeySet WHERE KeyTypeValue=@id";
            List<SQLiteKeySetItem> configurations = new List<SQLiteKeySetItem>();

            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSql, connection);
                cmd.Parameters.AddWithValue("@id", KeyID);
                connection.Open();
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        SQLiteKeySetItem newKey = new SQLiteKeySetItem();
                        newKey._isNew = false;
                        newKey._keySetName = (string)rdr["KeySetName"];
                        newKey._keySetTypeName = (string)rdr["KeySetTypeName"];
                        newKey._keyTypeValue = (string)rdr["KeyTypeValue"];
                        newKey._keyOID = (string)rdr["KeyOID"];
                        configurations.Add(newKey);
                    }
                }
                cmd.Dispose();
            }
            return configurations;
        }
    }
}
