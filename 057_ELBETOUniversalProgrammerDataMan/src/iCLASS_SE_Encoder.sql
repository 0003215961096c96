-- Fixed tables of the encoder database (iCLASS_SE_Encoder.db / iCLASS_SE_Work_Order_Data.db).
-- Work orders that hold records get a table of their own name at run time.
CREATE TABLE IF NOT EXISTS WorkOrders (ID INTEGER PRIMARY KEY, Name TEXT NOT NULL, XmlData TEXT, LastOpenedDate INTEGER);
CREATE TABLE IF NOT EXISTS KnownKey (EngineID TEXT NOT NULL, OID TEXT NOT NULL, Configuration TEXT, DisplayName TEXT, Value TEXT, Type TEXT, KeyID TEXT, DeleteKeySnmpMessage TEXT, CreateKeySnmpMessage TEXT, IsLoadedOnEncoder BOOLEAN NOT NULL DEFAULT 0, PRIMARY KEY (EngineID, OID, Configuration));
CREATE TABLE IF NOT EXISTS CustomKey (Label TEXT PRIMARY KEY, OID TEXT NOT NULL, KeyLength INT NOT NULL);
CREATE TABLE IF NOT EXISTS KeySet (KeySetName TEXT NOT NULL, KeySetTypeName TEXT NOT NULL, KeyTypeValue TEXT NOT NULL, KeyOID TEXT NOT NULL, PRIMARY KEY (KeySetName, KeyTypeValue));
CREATE TABLE IF NOT EXISTS SAM (EngineID TEXT NOT NULL, Username TEXT NOT NULL, Dirty BOOLEAN NOT NULL, AuthKey TEXT NOT NULL, PrivacyKey TEXT NOT NULL, SecureChannelKey TEXT NOT NULL, PRIMARY KEY (EngineID, Username));
CREATE TABLE IF NOT EXISTS ConfigCard (ConfigName TEXT PRIMARY KEY, FullClassName TEXT NOT NULL, ConfigData TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS ReaderConfigPlugin (FullClassName TEXT PRIMARY KEY, FileLocation TEXT NOT NULL, PluginName TEXT NOT NULL, Enabled BOOLEAN NOT NULL, HiveFileName TEXT);
CREATE TABLE IF NOT EXISTS Settings (Name TEXT PRIMARY KEY, Value TEXT);
