/*
 * Stores key records made of a label, an OID and a key length in the CustomKey table of the SQLite
 * database named by SQLiteDbConfiguration.ConnString. Building an instance with a label loads the
 * first matching row. Save inserts or updates by label, Delete removes rows by OID, and the static
 * List and GetKeyByOid build instances directly from rows. Each call opens and closes its own
 * connection, so no connection state carries over between calls. _isNew records whether the object
 * is believed to match a stored row.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DataManager
{
    public class SQLiteCustomKey : ICustomKey
    {
        #region Data
        /// <summary>
        /// new key or existing
        /// </summary>
        protected bool _isNew = true;

        protected int _keyLength;

        /// <summary>
        /// Read once when the instance is built. The static methods read
        /// SQLiteDbConfiguration.ConnString each time they are called instead.
        /// </summary>
        protected string _connString = SQLiteDbConfiguration.ConnString;
        protected string _label = "";
        protected string _oid = "";

        public bool IsNew
        {
            get { return _isNew; }
            internal set { _isNew = value; }
        }

        public bool KeyLoaded
        {
            get;
            set;
        }

        /// <summary>
        /// EncryptedKey, EngineID and KeyLoaded are plain auto-properties that no SQL in this class
        /// reads or writes.
        /// </summary>
        public string EncryptedKey
        {
            get;
            set;
        }

        public string EngineID
        {
            get;
            set;
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public string OID
        {
            get
            {
                return _oid;
            }
            set
            {
                _oid = value;
            }
        }

        public int KeyLength
        {
            get { return _keyLength; }
            set { _keyLength = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// create new key item
        /// </summary>
        public SQLiteCustomKey()
        {
        }

        /// <summary>
        /// create and load existing key
        /// </summary>
        /// <param name="KeyLabel"></param>
        public SQLiteCustomKey(String KeyLabel)
        {
            // The label must be assigned before Load because the query binds _label. If no row
            // matches, the object keeps this label with an empty OID, length 0 and IsNew still
            // true.
            _label = KeyLabel;
            Load();
        }
        #endregion

        #region ICustomKey Members
        /// <summary>
        /// populate this object by sql
        /// </summary>
        private void Load()
        {
            // Only the first row returned is read, so if several rows share a label only that one
            // is used.
            string strSQL = "SELECT * FROM CustomKey WHERE Label = @id";

            using (SQLiteConnection connection = new SQLiteConnection(_connString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@id", _label);
                connection.Open();

                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        _isNew = false;
                        // Each cast needs a non-NULL value of exactly that CLR type. A NULL column
                        // (DBNull) or a differently boxed integer, such as Int64 for KeyLength,
                        // throws InvalidCastException.
                        _label = (string)rdr["Label"];
                        _oid = (string)rdr["OID"];
                        _keyLength = (int)rdr["KeyLength"];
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
            // Save works as an upsert keyed on Label. For example, label "A" with no row gives
            // count 0 and an INSERT; a second Save gives count 1 and an UPDATE of OID and
            // KeyLength only.
            string strSQL = "SELECT Count(*) FROM CustomKey WHERE Label = @id";

            using (SQLiteConnection connection = new SQLiteConnection(_connString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@id", _label);
                connection.Open();

                if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                {
                    strSQL = "INSERT INTO CustomKey (Label, OID, KeyLength) VALUES(@id, @oid, @keylength)";
                }
                else
                {
                    strSQL = "UPDATE CustomKey SET OID=@oid, KeyLength=@keylength WHERE Label=@id";
                }

                // A fresh command replaces the count command on the same open connection, so every
                // parameter is bound again.
                cmd = new SQLiteCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@id", _label);
                cmd.Parameters.AddWithValue("@oid", _oid);
                cmd.Parameters.AddWithValue("@keylength", _keyLength);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                _isNew = false;
            }
        }

        /// <summary>
        ///  delete this key from the database
        /// </summary>
        public void Delete()
        {
            // Rows are matched on OID, not on the Label that Save and Load use, so every row
            // carrying this OID is removed.
            string strSQL = "DELETE FROM CustomKey WHERE OID = @id";
            using (SQLiteConnection connection = new SQLiteConnection(_connString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@id", _oid);
                connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                // The object is marked as unstored even when no row matched the OID.
                _isNew = true;
            }
        }

        /// <summary>
        /// List the custom keys of the given length in the local database
        /// </summary>
        /// <returns>List of CustomKeys</returns>
        public static List<SQLiteCustomKey> List(Int32 keyLength)
        {
            // Returns one new instance per row with the given length, or an empty list if none
            // match. There is no ORDER BY, so the order is not fixed.
            string strSQL = "SELECT * FROM CustomKey WHERE KeyLength = @id";
            List<SQLiteCustomKey> lstKeyList = new List<SQLiteCustomKey>();

            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
            {
                var cmd = new SQLiteCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@id", keyLength);
                connection.Open();

                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // The parameterless constructor does no database work. The fields are
                        // filled straight from the row.
                        SQLiteCustomKey newKey = new SQLiteCustomKey();
                        newKey._label = (string)rdr["Label"];
                        newKey._oid = (string)rdr["OID"];
                        newKey._keyLength = (int)rdr["KeyLength"];
                        newKey._isNew = false;
                        lstKeyList.Add(newKey);
                    }
                }
                cmd.Dispose();
            }
            return lstKeyList;
        }

        /// <summary>
        /// get key object by OID
        /// </summary>
        /// <returns></returns>
        public static SQLiteCustomKey GetKeyByOid(string OID)
        {
            string strSql = "SELECT * FROM CustomKey WHERE OID = @id";
            // Never returns null. When no row matches, the result is a blank key with IsNew true,
            // so callers must check IsNew rather than null.
            SQLiteCustomKey customKey = new SQLiteCustomKey();

            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSql, connection);
                cmd.Parameters.AddWithValue("@id", OID);
                connection.Open();

                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        customKey._label = (string)rdr["Label"];
                        customKey._oid = (string)rdr["OID"];
                        customKey._keyLength = (Int32)rdr["KeyLength"];
                        customKey._isNew = false;
                    }
                }

                cmd.Dispose();
            }
            return customKey;
        }
        #endregion
    }
}
