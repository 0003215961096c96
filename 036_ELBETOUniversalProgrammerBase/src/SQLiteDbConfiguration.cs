namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// The SQLite connection string the encoder's row classes open; set by SQLiteDataManager.
    /// </summary>
    public static class SQLiteDbConfiguration
    {
        private static string _connString = null;

        public static string ConnString
        {
            get { return _connString; }
        }

        public static void SetConnString(string connString)
        {
            _connString = connString;
        }

        /// <summary>
        /// Points the connection string at the database file (backslash paths in this platform's form,
        /// as the native SQLite library opens the file itself).
        /// </summary>
        public static void SetDbLocation(string dbPath)
        {
            _connString = string.Format("Data Source={0}", dbPath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
        }
    }
}
