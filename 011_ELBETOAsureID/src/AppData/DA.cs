/*
 * Static data-access layer over the application's own database. It builds the native data source,
 * which is a Jet file by default and can be overridden by registry settings. It opens each table
 * wrapper through Database.Open and compares the stored schema version with the running assembly's
 * version to decide on updates. It also offers tolerant getters and setters that read or write one
 * field of a CardRecordSet and turn any failure into a default value or false. Each table wrapper,
 * such as ActivityLog, registers its fields with a data field manager, binds them through
 * SetProviderLinkInfo and then opens a CardDB. Table wrappers keep their last query result in
 * static fields, so Update depends on the record set left by its own preceding Get.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.Win32;


using ELBETO.AsureID.Common;
using ELBETO.AsureID.CardData;

using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.License;

namespace ELBETO.AsureID.AppData
{
    #region Abstract Data Access Methods and Database

    public static partial class DA
    {
        #region Abstract Internal Data Access Methods

        /// <summary>
        /// Reads the "Version" config value and trims it to major.minor.build, forcing a missing
        /// build to 0 so that revision numbers never affect comparisons. For example, "7.2" parses
        /// with Build -1 and comes back as 7.2.0. Config must already be open, which
        /// Database.PreOpen arranges.
        /// </summary>
        static System.Version GetDatabaseVersion()
        {
            System.Version dbVersion =
                new System.Version(Config.GetStringValue("Version"));
            ELBETO.AsureID.Common.Logging.Instance.LogEvent(
                typeof(DA.Database),
                System.Diagnostics.TraceEventType.Information,
                string.Format("Retrieved DB Version: {0}",
                    dbVersion.ToString()));
            return new System.Version(
                dbVersion.Major,
                dbVersion.Minor,
                dbVersion.Build < 0 ? 0 : dbVersion.Build);
        }

        static System.Version GetProgramVersion()
        {
            System.Version programVersion =
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            ELBETO.AsureID.Common.Logging.Instance.LogEvent(
                typeof(DA.Database),
                System.Diagnostics.TraceEventType.Information,
                string.Format("Retrieved Executing Assembly Version: {0}",
                    programVersion.ToString()));
            return new System.Version(
                programVersion.Major,
                programVersion.Minor,
                programVersion.Build < 0 ? 0 : programVersion.Build);
        }

        /// <summary>
        /// Builds the data source that every table wrapper starts from. It begins as a Jet file and
        /// then lets registry settings replace the provider type, name and credentials. The message
        /// output of Initialize is discarded, so a caller gets no initialization error text from
        /// here.
        /// </summary>
        public static DataSource CreateNativeDataSource()
        {
            // Default provider is Access.  May be another type based on Database Initialization
            DataSource native = new DataSource();
            native.ProviderType = DataSource.ProviderTypeEnum.Jet;
            // The Jet file path is Global.DatabasePath joined to the file name with a backslash.
            // SetConnectionParametersFromRegistry may replace it with the registry's DataSource
            // value.
            native.DataSourceName = Global.DatabasePath + "\\AsureID.mdb";

            // Set the connection paramters from the registry
            DA.SetConnectionParametersFromRegistry(native);

            string message = string.Empty;
            native.Initialize(out message);

            return native;
        }

        /// <summary>
        /// Binds every field in the manager to the key field's provider configuration and records
        /// the same bindings in cardDBLink. The node and data links are always added to
        /// ProviderLinks[0]. They therefore land on the link added here only when the list was
        /// empty on entry.
        /// </summary>
        static void SetProviderLinkInfo(DataFieldManager dataFieldManager, ref CardDBLink cardDBLink)
        {
            ITemplateField theKeyField = dataFieldManager.KeyField;

            // Manipulate the configuration
            DataSource theDataSource = dataFieldManager.KeyField.DataSource;
            IProviderConfig aConfig = theDataSource.ProviderConfig;
            // The schema is copied into the configuration before any binding is set, so the
            // bindings below are applied against that table schema.
            aConfig.TableSchema = theDataSource.Schema;
            cardDBLink.ProviderLinks.Add(theDataSource.ProviderLinkInfo);

            // Link to the template table
            NodeLinkInfo newNodeLink = new NodeLinkInfo();
            // The node link pairs the key field's table and column with the "$$ASUREID_TEMPLATE$$"
            // token and the same column name. The pair is stored in the link info and applied to
            // the configuration, so the two descriptions agree.
            newNodeLink.DataItemPath = new string[] { theKeyField.TableName, theKeyField.DBName };
            newNodeLink.LinkingInfo = new string[] { "$$ASUREID_TEMPLATE$$", theKeyField.DBName };
            cardDBLink.ProviderLinks[0].NodeLinks.Add(newNodeLink);
            aConfig.SetNodeBinding(newNodeLink.DataItemPath, newNodeLink.LinkingInfo);

            // Every field, the key field included, gets a data binding on the path table.column.
            // The key field is additionally registered as the binding key.
            foreach (ITemplateField aDataField in dataFieldManager)
            {
                DataLinkInfo newDataLink = new DataLinkInfo();
                newDataLink.FieldName = aDataField.DBName;
                newDataLink.LinkPath = new string[] { aDataField.TableName, aDataField.DBName };
                cardDBLink.ProviderLinks[0].DataLinks.Add(newDataLink);
                aConfig.SetDataBinding(newDataLink.FieldName, newDataLink.LinkPath);
                if (aDataField.IsKeyField)
                {
                    aConfig.SetBindingKey(newDataLink.FieldName, newDataLink.LinkPath);
                }

            }

            // The configuration is serialized only after all bindings are applied; saving it
            // earlier would leave them out of the stored link.
            cardDBLink.ProviderLinks[0].ProviderConfig = aConfig.SaveConfig();
            cardDBLink.ProviderLinks[0].Schema = aConfig.Schema;
        }

        /// <summary>
        /// Returns the string form of the field's value. If the record index or field name is
        /// missing, or Value is null so ToString throws, the catch returns an empty string instead.
        /// </summary>
        internal static string GetFieldStringValue(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                if (cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value.ToString() == null)
                {
                    return string.Empty;
                }
                return (cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value.ToString());
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Behaves like GetFieldStringValue but returns null on any lookup failure. This lets a
        /// caller tell an absent value from one whose text is empty.
        /// </summary>
        internal static string GetFieldStringValueOrNull(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                if (cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value.ToString() == null)
                {
                    return null;
                }
                return (cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value.ToString());
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parses the value's text as an Int32. Text that is not a whole number in range, such as
        /// "12.5" or "3000000000", yields 0, the same result as a failed lookup, so 0 does not
        /// prove the field held zero.
        /// </summary>
        internal static int GetFieldIntValue(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                int intValue = 0;
                if (int.TryParse(cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value.ToString(), out intValue))
                {
                    return int.Parse(cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value.ToString());
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Unboxes the value directly, so only a boxed Int32 or null gets through. A DBNull or a
        /// value boxed as Int64 throws InvalidCastException and comes back as null rather than
        /// converted.
        /// </summary>
        internal static int? GetFieldIntValueOrNull(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                return ((int?)cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value);
            }
            catch
            {
                return (null);
            }
        }

        /// <summary>
        /// Parses the value's text as Int64, so a value stored as Int32 or as numeric text also
        /// works. Unparseable text or a failed lookup gives 0.
        /// </summary>
        internal static Int64 GetFieldInt64Value(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                Int64 intValue = 0;
                if (Int64.TryParse(cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value.ToString(), out intValue))
                {
                    return intValue;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// A direct unbox needs an exact Int64. A value boxed as Int32, or DBNull, throws and
        /// yields null.
        /// </summary>
        internal static Int64? GetFieldInt64ValueOrNull(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                return ((Int64?)cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value);
            }
            catch
            {
                return (null);
            }
        }

        /// <summary>
        /// bool.TryParse accepts "True" or "false" in any letter case but not "1" or "0", which,
        /// like a failed lookup, give false.
        /// </summary>
        internal static bool GetFieldBoolValue(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                bool boolValue = false;
                if (bool.TryParse(cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value.ToString(), out boolValue))
                {
                    return boolValue;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A direct unbox to bool?, so DBNull or any non-bool value yields null.
        /// </summary>
        internal static bool? GetFieldBoolValueOrNull(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                return ((bool?)cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value);
            }
            catch
            {
                return (null);
            }
        }

        /// <summary>
        /// Parses the value's text using the current culture. Unparseable text or a failed lookup
        /// returns DateTime.MinValue, which callers can test as "no date".
        /// </summary>
        internal static DateTime GetFieldDateValue(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                DateTime dtValue = DateTime.Now;
                if (DateTime.TryParse(cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value.ToString(), out dtValue))
                {
                    return DateTime.Parse(cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value.ToString());
                }
                else
                {
                    return DateTime.MinValue;
                }
                
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// A direct unbox to DateTime?. A date stored as text is not converted and yields null.
        /// </summary>
        internal static DateTime? GetFieldDateValueOrNull(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                return ((DateTime?)cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value);
            }
            catch
            {
                return (null);
            }
        }

        /// <summary>
        /// DBNull's string form is empty, so a null column gives an empty array. A value that is
        /// not a byte[] fails the cast and also gives an empty array, never null.
        /// </summary>
        internal static byte[] GetFieldByteValue(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                if (cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value.ToString().Length == 0)
                {
                    return new byte[0];
                }
                return ((byte[])cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value);
            }
            catch
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// Convert.ToSingle accepts numeric types and numeric text. DBNull or non-numeric text
        /// throws, and the catch returns 0.
        /// </summary>
        internal static float GetFieldFloatValue(
            CardRecordSet cardRecordSet, int recordIndex, string fieldName)
        {
            try
            {
                return Convert.ToSingle(cardRecordSet.CardRecords[recordIndex].Fields[fieldName].Value);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Each SetFieldValue overload writes only record 0 of the set, so it fits a set just
        /// narrowed to one row, as Update does after Get. It returns false on any failure, which
        /// lets callers chain calls with &amp;&amp; and stop at the first failing field.
        /// </summary>
        static bool SetFieldValue(
            CardRecordSet cardRecordSet, string fieldName, string value)
        {
            try
            {
                cardRecordSet.CardRecords[0].Fields[fieldName].Value = value;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        static bool SetFieldValue(
            CardRecordSet cardRecordSet, string fieldName, int value)
        {
            try
            {
                cardRecordSet.CardRecords[0].Fields[fieldName].Value = value;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// The Int64 overload is the one chosen when callers cast enum codes to Int64, as
        /// ActivityLog.Update does for ActivityCode.
        /// </summary>
        static bool SetFieldValue(
            CardRecordSet cardRecordSet, string fieldName, Int64 value)
        {
            try
            {
                cardRecordSet.CardRecords[0].Fields[fieldName].Value = value;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        static bool SetFieldValue(
            CardRecordSet cardRecordSet, string fieldName, float value)
        {
            try
            {
                cardRecordSet.CardRecords[0].Fields[fieldName].Value = value;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        static bool SetFieldValue(
            CardRecordSet cardRecordSet, string fieldName, bool value)
        {
            try
            {
                cardRecordSet.CardRecords[0].Fields[fieldName].Value = value;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        static bool SetFieldValue(
            CardRecordSet cardRecordSet, string fieldName, DateTime value)
        {
            try
            {
                cardRecordSet.CardRecords[0].Fields[fieldName].Value = value;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        static bool SetFieldValue(
            CardRecordSet cardRecordSet, string fieldName, byte[] value)
        {
            try
            {
                cardRecordSet.CardRecords[0].Fields[fieldName].Value = value;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Appends a row to the first table of the record set's DataSet; newItemArray must list
        /// values in that table's column order. The row is added before cardDB.Update runs, so if
        /// Update throws the method returns false while the row stays in the DataSet.
        /// </summary>
        static bool AddRecord(CardDB cardDB, CardRecordSet cardRecordSet, object[] newItemArray)
        {
            try
            {
                DataRow newRecord = cardRecordSet.CardDataSet.Tables[0].Rows.Add(newItemArray);
                cardDB.Update(cardRecordSet);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// AcceptChanges first marks pending edits as unchanged, so Update sends only the deletion
        /// of the first row and drops any unsaved edits in the set. An empty table makes Rows[0]
        /// throw, which returns false.
        /// </summary>
        static bool DeleteRecord(CardDB cardDB, CardRecordSet cardRecordSet)
        {
            try
            {
                cardRecordSet.CardDataSet.AcceptChanges();
                cardRecordSet.CardDataSet.Tables[0].Rows[0].Delete();
                cardDB.Update(cardRecordSet);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        #endregion

        #region Abstract Registry Access Methods

        /// <summary>
        /// Overrides the defaults only when a non-empty DatabaseType string exists under the
        /// application's key in LOCAL_MACHINE. The type name is matched case-insensitively through
        /// ToUpper, and unknown names fall back to Jet.
        /// </summary>
        internal static void SetConnectionParametersFromRegistry(DataSource dataSource)
        {

            if (HasRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DatabaseType"))
            {

                // A DatabaseType value that is present but empty skips every setting below, so the
                // caller's Jet defaults stay in force.
                if (GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DatabaseType") != string.Empty)
                {
                    switch (GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DatabaseType").ToUpper())
                    {
                        case "MSACCESS":
                            dataSource.ProviderType = DataSource.ProviderTypeEnum.Jet;
                            break;
                        case "MSSQL":
                            dataSource.ProviderType = DataSource.ProviderTypeEnum.MsSql;
                            break;
                        case "ORACLE": // Use when connecting to ODP or DLL, using host name, port, service name
                            dataSource.ProviderType = DataSource.ProviderTypeEnum.Oracle;
                            break;
                        case "ORACLETNS": // Use when connecting to ODP or DLL, using tns name
                            dataSource.ProviderType = DataSource.ProviderTypeEnum.OracleTns;
                            break;
                        case "MYSQL": // MySQL or MariaDB: host, port and database name
                            dataSource.ProviderType = DataSource.ProviderTypeEnum.MySQL;
                            break;
                        default:
                            dataSource.ProviderType = DataSource.ProviderTypeEnum.Jet;
                            break;
                    }
                    // DataSource, DatabaseName and DatabaseUserID each overwrite the current
                    // setting only when their registry value is present, so an absent value keeps
                    // the earlier default.
                    if (HasRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DataSource"))
                    {
                        dataSource.DataSourceName = GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DataSource");
                    }
                    if (HasRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DatabaseName"))
                    {
                        dataSource.DatabaseName = GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DatabaseName");
                    }
                    if (HasRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DatabaseUserID"))
                    {
                        dataSource.UserID = GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DatabaseUserID");
                    }
                    
                    // A non-empty EncryptedPassword is decoded and used. Otherwise the plain
                    // DatabasePassword is read, stored encoded under EncryptedPassword and
                    // deleted, so the plain value is migrated on first read. With neither value
                    // present, the password becomes empty and an encoded empty string is written.
                    // Both write helpers swallow failures, so if the write fails the plain value
                    // stays and the migration runs again next time.
                    string encryptedPassword = GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "EncryptedPassword");
                    if (encryptedPassword != null && encryptedPassword.Length > 0)
                    {
                        dataSource.Password = KeyEncoder.Decode(GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "EncryptedPassword"));
                    }
                    // Support for unencrypted password if option to store encrypted fails
                    else 
                    {
                        dataSource.Password = GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DatabasePassword");
                        string strEncrypted = KeyEncoder.Encode(dataSource.Password);
                        SetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "EncryptedPassword", strEncrypted);
                        DeleteRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DatabasePassword");
                    }

                    // Text other than a boolean accepted by bool.Parse throws, and the catch
                    // leaves integrated security off.
                    if (HasRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "UseIntegratedSecurity"))
                    {
                        try
                        {
                            dataSource.UseIntegratedSecurity = bool.Parse(GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "UseIntegratedSecurity"));
                        }
                        catch
                        {
                            dataSource.UseIntegratedSecurity = false;
                        } 
                    }
                    // The port is copied as a string and is not checked for being numeric.
                    if (HasRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DataSourcePort"))
                    {
                        dataSource.HostPort = GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "DataSourcePort");
                    }
                    // Support TNS names and Oracle ODP
                    if (HasRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "TnsName"))
                    {
                        dataSource.TnsName = GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "TnsName");
                    }
                }
            }

        }

        #region Registry Helper Methods

        /// <summary>
        /// Checks a key under LOCAL_MACHINE for a valueName
        /// </summary>
        /// <param name="key">A key such as "SOFTWARE\ELBETO Global\Asure ID"</param>
        /// <param name="valueName">A value name such as "InitializationMode"</param>
        /// <returns>True if the value is present in the key, else false</returns>
        public static bool HasRegistryValue(string key, string valueName)
        {
            // Looks only in LOCAL_MACHINE, the hive SetConnectionParametersFromRegistry reads.
            return HasRegistryValue(key, true, valueName);
        }

        /// <summary>
        /// Checks a key in either the Local_Machine or Current_User hives for a valueName
        /// </summary>
        /// <param name="key">A key such as "SOFTWARE\ELBETO Global\Asure ID"</param>
        /// <param name="isSystem">True to search in LOCAL_MACHINE else false to search in CURRENT_USER</param>
        /// <param name="valueName">A value name such as "InitializationMode"</param>
        /// <returns>True if the value is present in the key, else false</returns>
        public static bool HasRegistryValue(string key, bool isSystem, string valueName)
        {
            try
            {
                RegistryKey hive;
                if (isSystem)
                    hive = Registry.LocalMachine;
                else
                    hive = Registry.CurrentUser;
                // A missing key makes OpenSubKey return null, and a non-string value such as a
                // DWORD fails the cast. Both throw and give false, so only string values count as
                // present.
                string value = (string)hive.OpenSubKey(key).GetValue(valueName);
                return value == null ? false : true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Retrieves the value of the registry specified relative to LOCAL_MACHINE
        /// </summary>
        /// <param name="key">A key such as "SOFTWARE\ELBETO Global\Asure ID"</param>
        /// <param name="valueName">A value name such as "InitializationMode"</param>
        /// <returns>The value found under LOCAL_MACHINE, or string.Empty if the value
        /// does not exist.</returns>
        public static string GetRegistryValue(string key, string valueName)
        {
            return GetRegistryValue(key, true, valueName);
        }

        /// <summary>
        /// Retrieves the value of the registry specified in either the Local_Machine or Current_User hives
        /// </summary>
        /// <param name="key">A key such as "SOFTWARE\ELBETO Global\Asure ID"</param>
        /// <param name="isSystem">True to search in LOCAL_MACHINE else false to search in CURRENT_USER</param>
        /// <param name="valueName">A value name such as "InitializationMode"</param>
        /// <returns>The value found in the selected hive, or string.Empty if the value
        /// does not exist.</returns>
        public static string GetRegistryValue(string key, bool isSystem, string valueName)
        {
            try
            {
                RegistryKey hive;
                if (isSystem)
                    hive = Registry.LocalMachine;
                else
                    hive = Registry.CurrentUser;
                // A missing key, a missing value and an empty value all come back as string.Empty.
                // A non-string value throws on the cast and also gives string.Empty, so callers
                // cannot tell these cases apart.
                RegistryKey regKey = hive.OpenSubKey(key);
                string value;
                if (regKey != null)
                {
                    value = (string)regKey.GetValue(valueName);
                }
                else
                {
                    return string.Empty;
                }
                    
                return value == null ? string.Empty : value;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Opens the existing key for writing and sets a string value. A missing key yields null,
        /// and the resulting exception is swallowed, so the key is never created here.
        /// </summary>
        static void SetRegistryValue(string key, string valueName, string value)
        {
            SetRegistryValue(key, true, valueName, value);
        }

        static void SetRegistryValue(string key, bool isSystem, string valueName, string value)
        {
            RegistryKey hive;
            if (isSystem)
                hive = Registry.LocalMachine;
            else
                hive = Registry.CurrentUser;
            try
            {
                hive.OpenSubKey(key, true).SetValue(valueName, value);
            }
            catch { }  // succeed or fail, we want to continue on...
        }
        static void DeleteRegistryValue(string key, string valueName)
        {
            DeleteRegistryValue(key, true, valueName);
        }

        /// <summary>
        /// Deleting a value that is absent makes DeleteValue throw, and that exception is swallowed
        /// like any other failure.
        /// </summary>
        static void DeleteRegistryValue(string key, bool isSystem, string valueName)
        {
            RegistryKey hive;
            if (isSystem)
                hive = Registry.LocalMachine;
            else
                hive = Registry.CurrentUser;
            try
            {
                hive.OpenSubKey(key, true).DeleteValue(valueName);
            }
            catch { }  // succeed or fail, we want to continue on...
        }


        #endregion

        #endregion


        #region Database Access Methods
        

        /// <summary>
        /// Holds process-wide state that records whether the native source and all table wrappers
        /// have been opened.
        /// </summary>
        public static class Database
        {
            public static bool IsOpen
            {
                get
                {
                    return _isOpen;
                }
            }

            /// <summary>
            /// _nativeDbInitialized becomes true only when Config.Open succeeds. A failed config
            /// open therefore makes the next Open run PreOpen again.
            /// </summary>
            private static bool _nativeDbInitialized = false;
            private static bool _isOpen = false;

            /// <summary>
            /// This starting instance is replaced by PreOpen with the one built by
            /// CreateNativeDataSource.
            /// </summary>
            private static DataSource _nativeDataSource = new DataSource();
            public static DataSource NativeDataSource
            {
                get
                {
                    return _nativeDataSource;
                }
                set
                {
                    _nativeDataSource = value;
                }
            }

            /// <summary>
            /// Must run before any table wrapper opens, because each wrapper builds its DataSource
            /// from NativeDataSource. It also opens Config, which GetDatabaseVersion reads.
            /// </summary>
            public static void PreOpen()
            {
                _nativeDataSource = CreateNativeDataSource();
                if (Config.Open()) _nativeDbInitialized = true;
            }

            /// <summary>
            /// Opens the table wrappers in a fixed order chained with &amp;&amp;. The first one
            /// returning false stops the rest and leaves IsOpen false, so the next call starts
            /// again from the first wrapper. ActivityLog.Open rethrows its errors instead of
            /// returning false, so those escape this method. Once IsOpen is true, further calls do
            /// nothing.
            /// </summary>
            public static void Open()
            {
                if (!_nativeDbInitialized)
                    PreOpen();

                if (!_isOpen)
                {
                    if (ActivityLog.Open() &&
                        DataView.Open() &&
                        Printer.Open() &&
                        PrinterKeyWord.Open() &&
                        Report.Open() &&
                        Template.Open() &&
                        User.Open() &&
                        SamAuthData.Open() &&
                        iClassSeWorkOrders.Open() &&
                        iClassSeCustomKey.Open() &&
                        iClassSeKnownKey.Open() &&
                        iClassSeKeySetItem.Open() &&
                        Group.Open() &&
                        iClassSeReaderConfig.Open())
                    {
                        _isOpen = true;
                    }
                    else
                    {
                        _isOpen = false;
                    }
                }
            }

            public static ApplicationDatabaseStatus UpdateDatabaseRequired()
            {
                System.Version dbVersion = DA.GetDatabaseVersion();
                System.Version programVersion = DA.GetProgramVersion();

                if (dbVersion > programVersion)
                {
                    return ApplicationDatabaseStatus.DatabaseNewerThanApp;
                }
                else if (dbVersion < programVersion)
                {
                    return ApplicationDatabaseStatus.RequiresUpdate;
                }
                return ApplicationDatabaseStatus.UpToDate;
            }

            /// <summary>
            /// Both versions are read before the update, so the template check below uses the
            /// version the database had before the update. A database at 7.2.5 triggers the
            /// template update. A database at 7.3.0 does not, because it compares greater than
            /// Version(7, 3), whose build is undefined.
            /// </summary>
            public static void UpdateDatabaseAndTemplates(ErrorMessageHandler errorMsgHandler)
            {
                System.Version dbVersion = DA.GetDatabaseVersion();
                System.Version programVersion = DA.GetProgramVersion();

                //Database update is run from data layer
                DatabaseUpdate DBUpdate = new DatabaseUpdate(NativeDataSource);
                DBUpdate.UpdateDatabase(dbVersion, programVersion, errorMsgHandler);


                // Must be run after database update

                // Needs to be contingent on: < 7.3.0
                if (dbVersion < new System.Version(7, 3))
                {
                    TemplateUpdate tempUpdate = new TemplateUpdate(); // Entry point for the update to templates
                    tempUpdate.UpdateTemplates();
                }

            }


            // This is called to generate the native database for a single user scenario
            public static bool GenerateDefaultAccessDb()
            {
                // Copies the bundled file from .\Database, relative to the working directory, to
                // DataSourceName, and only when nothing exists there yet. It returns true only
                // when the copy was made. It returns false when the file already exists or when
                // the copy fails, and a failure is logged as critical.
                try
                {
                    if (!File.Exists(_nativeDataSource.DataSourceName))
                    {
                        File.Copy(@".\Database\AsureID.mdb", _nativeDataSource.DataSourceName);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(typeof(DA.Database), System.Diagnostics.TraceEventType.Critical, ex);
                    return false;
                }
                return false;
            }

            /// <summary>
            /// Lists the application's own table names. The activity log entry comes from
            /// ActivityLog.TableName, so the two stay in step.
            /// </summary>
            public static List<string> RESERVED_TABLE_NAMES =
                new List<string>(new string[] 
                {
                    ActivityLog.TableName,
                    "DataView",
                    "Config",
                    "Printer",
                    "PrinterKeyWord",
                    "Template",
                    "Report",
                    "User",
                    "LaserTextPens",
                    "LaserVisionProfile",
                    "SamAuthentication",
                    "WorkOrders",
                    "CustomKey",
                    "KnownKey",
                    "KeySetItem",
                    "ReaderConfiguration",
                });
        } // class ELBETO.AsureID.AppData.DA.Database



        public static partial class ActivityLog
        {

            #region Private Data Members

            /// <summary>
            /// These fields are shared by every call. Each query replaces _queryContext and
            /// _cardRecordSet, and Update writes into the set its own Get has just loaded.
            /// </summary>
            private static DataSource _nativeDataSource;
            private static CardDBLink _cardDBLink;
            private static CardDB _cardDB;
            private static QueryContext _queryContext;
            private static CardRecordSet _cardRecordSet;
            /// <summary>
            /// The same constant names the table for every field registration and for the
            /// reserved-name list.
            /// </summary>
            internal const string TableName = "ActivityLog";

            #endregion

            #region Initialization Code

            /// <summary>
            /// Builds a DataSource from the shared native one and registers nine fields, with
            /// ActivityLogID as the key because its last argument is true. It then binds them to
            /// the provider and opens the CardDB. It must run after Database.PreOpen. Errors are
            /// logged and rethrown, so this method never returns false.
            /// </summary>
            internal static bool Open()
            {
                try
                {
                    _nativeDataSource = new DataSource(DA.Database.NativeDataSource);

                    // Add the DataFieldDescriptors to the DataFieldManager
                    _dataFieldManager.CreateAndAddDataField(DataFieldType.Number64, "ActivityLogID", null, _nativeDataSource, TableName, "ActivityLogID", true);
                    _dataFieldManager.CreateAndAddDataField(DataFieldType.Text, "TemplateName", null, _nativeDataSource, TableName, "TemplateName", false);
                    _dataFieldManager.CreateAndAddDataField(DataFieldType.Text, "TableName", null, _nativeDataSource, TableName, "TableName", false);
                    _dataFieldManager.CreateAndAddDataField(DataFieldType.Number64, "RecordID", null, _nativeDataSource, TableName, "RecordID", false);
                    _dataFieldManager.CreateAndAddDataField(DataFieldType.Text, "KeyName", null, _nativeDataSource, TableName, "KeyName", false);
                    _dataFieldManager.CreateAndAddDataField(DataFieldType.Text, "KeyValue", null, _nativeDataSource, TableName, "KeyValue", false);
                    _dataFieldManager.CreateAndAddDataField(DataFieldType.Date, "ActivityDateTime", null, _nativeDataSource, TableName, "ActivityDateTime", false);
                    _dataFieldManager.CreateAndAddDataField(DataFieldType.Text, "ActivityBy", null, _nativeDataSource, TableName, "ActivityBy", false);
                    _dataFieldManager.CreateAndAddDataField(DataFieldType.Number64, "ActivityCode", null, _nativeDataSource, TableName, "ActivityCode", false);

                    // The link is created from the record definition first, and
                    // SetProviderLinkInfo then fills in its provider, node and data bindings.
                    _cardDBLink = new ELBETO.AsureID.Data.CardDBLink(_dataFieldManager.CardRecordDefinition);
                    DA.SetProviderLinkInfo(_dataFieldManager, ref _cardDBLink);

                    // Open the DB
                    _cardDB = new CardDB(_dataFieldManager.CardRecordDefinition as CardRecordDefinition, _cardDBLink);
                    _cardDB.Open();

                    return true;
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException("ELBETO.AsureIDSDK.AppDatabase.DA.ActivityLog", System.Diagnostics.TraceEventType.Error, ex);

                    throw ex;
                }

            }

            #endregion

            #region AsureID Table Access Methods

            // GET METHODS
            public static List<AsureID.AppData.ActivityLog> GetList()
            {
                List<AsureID.AppData.ActivityLog> list = new List<AsureID.AppData.ActivityLog>();
                // A fresh query context is used for each call, sorted by ascending key field so
                // records come back in ActivityLogID order.
                _queryContext = _cardDB.NewQueryContext();
                _queryContext.SortingItems.Add(new SortCriteria(_dataFieldManager.KeyField.DBName, SortDirection.ASC));
                _cardRecordSet = _cardDB.QueryDB(1, Global.MaxRecords, _queryContext);

                // Each wrapper is built from the shared record set and an index, reading its
                // fields from that set by record number.
                for (int i = 0; i < _cardRecordSet.CardRecords.Count; i++)
                {
                    list.Add(new AsureID.AppData.ActivityLog(_cardRecordSet, i));
                }

                return list;
            }
            /// <summary>
            /// Matches all five criteria with AND. Spaces in templateName become underscores before
            /// matching, so "Employee Badge" matches a stored "Employee_Badge". Results are sorted
            /// newest first by ActivityDateTime, and only whether a match exists is returned, while
            /// _cardRecordSet keeps the match. A null templateName throws from Replace.
            /// </summary>
            public static bool Find(string templateName, string tableName, string keyName, string keyValue, AsureID.AppData.ActivityLog.ActivityType activityCode)
            {
                _queryContext = _cardDB.NewQueryContext();

                _queryContext.FilterItems.FilterType = FilterCollection.FilterCriteriaType.AND;
                _queryContext.FilterItems.Add(new Filter("TemplateName", Filter.Operator.Is, templateName.Replace(' ', '_')));
                _queryContext.FilterItems.Add(new Filter("TableName", Filter.Operator.Is, tableName));
                _queryContext.FilterItems.Add(new Filter("KeyName", Filter.Operator.Is, keyName));
                _queryContext.FilterItems.Add(new Filter("KeyValue", Filter.Operator.Is, keyValue));
                _queryContext.FilterItems.Add(new Filter("ActivityCode", Filter.Operator.Is, (Int64)activityCode));

                _queryContext.SortingItems.Add(new SortCriteria("ActivityDateTime", SortDirection.DESC));

                _cardRecordSet = _cardDB.QueryDB(-1, 1, _queryContext);

                return (_cardRecordSet.CardRecords.Count > 0);
            }
            /// <summary>
            /// Filters on the key and returns null when no row matches. It leaves _cardRecordSet
            /// holding the found row, which Update relies on.
            /// </summary>
            public static AsureID.AppData.ActivityLog Get(Int64 activityLogID)
            {
                AsureID.AppData.ActivityLog result = null;

                _queryContext = _cardDB.NewQueryContext();

                _queryContext.FilterItems.Add(new Filter("ActivityLogID", Filter.Operator.Is, activityLogID));
                _cardRecordSet = _cardDB.QueryDB(-1, 1, _queryContext);
                if (_cardRecordSet.CardRecords.Count > 0)
                {
                    result = new AsureID.AppData.ActivityLog(_cardRecordSet, 0);
                }

                return result;
            }

            // UPDATE METHODS

            public static bool Update(AsureID.AppData.ActivityLog activityLog)
            {
                bool result = false;
                // Get reloads _cardRecordSet with the stored row, and SetFieldValue then writes
                // into record 0. It returns false when no row has that ID or when any field write
                // fails. The chain stops at the first failure, leaving earlier fields changed in
                // memory but unsaved, and ActivityLogID itself is never rewritten.
                if (Get(activityLog.ActivityLogID) != null)
                {
                    if (SetFieldValue(_cardRecordSet, "TemplateName", activityLog.TemplateName) &&
                        SetFieldValue(_cardRecordSet, "TableName", activityLog.TableName) &&
                        SetFieldValue(_cardRecordSet, "RecordID", activityLog.RecordID) &&
                        SetFieldValue(_cardRecordSet, "KeyName", activityLog.KeyName) &&
                        SetFieldValue(_cardRecordSet, "KeyValue", activityLog.KeyValue) &&
                        SetFieldValue(_cardRecordSet, "ActivityDateTime", activityLog.ActivityDateTime) &&
                        SetFieldValue(_cardRecordSet, "ActivityBy", activityLog.ActivityBy) &&
                        SetFieldValue(_cardRecordSet, "ActivityCode", (Int64)activityLog.ActivityCode))
                    {
                        // The set is saved only after all eight field writes have succeeded.
                        _cardDB.Update(_cardRecordSet);
                        result = true;
                    }
                }

                return result;
            }

            #endregion
        }
        #endregion

        #endregion
    } // MODULE: ELBETO.AsureID.AppData.DA
} // NAMESPACE: ELBETO.AsureID.AppData
