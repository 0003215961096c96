/*
 * Exposes the folder image store as a BaseProvider. SetFolderProviderParms parses a positional,
 * semicolon-separated connection string into FolderParms, then replaces the provider config and
 * the adapter with ones built from it. SetFolderCardRecordSet stores the card record set that
 * BuildAdapter passes to each new FolderAdapter. The ODBC factory methods return plain ODBC
 * objects, and opening or closing a connection does nothing.
 */
using ELBETO.AsureID.Data.Providers.Exceptions;
using System;
using System.Data.Common;
using System.Data.Odbc;

namespace ELBETO.AsureID.Data.Providers
{
	/// <summary>
	/// The attribute carries the provider's id string, display name and description.
	/// </summary>
	[AsureIDDataProvider("8A472D98-1572-4e8e-831D-7F08AB67DBB8", DisplayName = "Folder Provider", Description = "AsureID Data Provider for storing and retreiving images from folders.")]
	public class FolderProvider : BaseProvider
	{
        private CardRecordSet _cardRecordSet;
		private FolderParms _folderParms;
        
        #region Properties
        public FolderParms FolderProviderParms
        {
            get
            {
                return _folderParms;
            }
            set
            {
                _folderParms = value;
            }
        }
      
        #endregion

        #region Provider Creation and Setup
        public FolderProvider()
        {
        }

        /// <summary>
        /// Parts are read by position, not by name: 0 folder path, 1 no-image file name, 2 key
        /// field name, 3 image format, 4 read-only flag, optional 5 use-template-key flag. Each
        /// value is the text after the first '=' up to any second '='. For example,
        /// "Path=C:\Cards;NoImage=none.png;Key=ID;Format=jpg;ReadOnly=true" gives folder C:\Cards
        /// with read-only on. Fewer than five parts, or a part without '=', throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override void SetFolderProviderParms(string connectionString)
        {
            string[] arrConString = connectionString.Split(new char[] { ';' });
            string strFolderPath = arrConString[0].Split(new char[] { '=' })[1];
            string strNoImageFileName = arrConString[1].Split(new char[] { '=' })[1];
            string strKeyFieldName = arrConString[2].Split(new char[] { '=' })[1];
            string strImageFormat = arrConString[3].Split(new char[] { '=' })[1];
            string strIsReadOnly = arrConString[4].Split(new char[] { '=' })[1];
            bool useTemplateKeyField = false;
            try
            {
                // bool.Parse accepts "true" or "false" in any case. A missing sixth part or an
                // unparsable value leaves the flag false.
                useTemplateKeyField = (arrConString.Length >5 ? bool.Parse(arrConString[5].Split(new char[] { '=' })[1]) : false);
            }
            catch
            {
            }
            // The read-only flag, by contrast, is on only for the exact lowercase text "true".
            bool isReadOnly = strIsReadOnly == "true" ? true : false;
            _folderParms = new FolderParms(strFolderPath, strNoImageFileName, strKeyFieldName, strImageFormat, useTemplateKeyField, isReadOnly);
            // The adapter receives whatever _cardRecordSet holds at this moment, which is null if
            // SetFolderCardRecordSet has not run yet.
            ProviderConfig = BuildProviderConfig();
            m_adapter = BuildAdapter();
        }

        /// <summary>
        /// Keeps the set locally for adapters built later, and also in the base CardRecordSet
        /// property.
        /// </summary>
        public override void SetFolderCardRecordSet(CardRecordSet set)
        {
            _cardRecordSet = set;
            this.CardRecordSet = set;
        }

		/// <summary>
		/// Wraps the current FolderParms in a new FolderProviderConfig, the same as
		/// BuildProviderConfig.
		/// </summary>
		protected override IProviderConfig CreateDataProviderConfig()
		{
            if (!_folderParms.Equals(null))
            {
                return new FolderProviderConfig(_folderParms);
            }
            return null;
        }

        #endregion


        public override QueryContext BuildQueryContext()
        {
            return new FolderQueryContext();
        }

        protected override ProviderConfig BuildProviderConfig()
        {
            if (!_folderParms.Equals(null))
            {
                return new FolderProviderConfig(_folderParms);
            }
            return null;
        }

        protected override BaseAdapter BuildAdapter()
        {
            if (!_folderParms.Equals(null))
            {
                FolderAdapter adapter = new FolderAdapter(_folderParms, _cardRecordSet);
                adapter.SetFolderCardRecordSet(_cardRecordSet);
                return adapter;
            }
            return null;
        }

        #region Factory Methods

        /// <summary>
        /// Returns unconfigured ODBC objects; the overload below passes the connection string to
        /// OdbcConnection unchanged.
        /// </summary>
        public override DbConnection BuildConnection()
        {
            return new OdbcConnection();
        }

        public override DbConnection BuildConnection(string connectionString)
        {
            return new OdbcConnection(connectionString);
        }

        public override DbDataAdapter BuildDataAdaptor()
        {
            return new OdbcDataAdapter();
        }

        public override DbCommand BuildCommand()
        {
            return new OdbcCommand();
        }

        public override DbCommandBuilder BuildCommandBuilder()
        {
            return new OdbcCommandBuilder();
        }

        #endregion

        #region Connection Related Methods

        /// <summary>
        /// Opening and closing are no-ops, since FolderAdapter reads and writes files directly.
        /// </summary>
        protected override void OpenConnection()
        {
        }

        protected override void CloseConnection()
        {
        }

        #endregion
    }
}
