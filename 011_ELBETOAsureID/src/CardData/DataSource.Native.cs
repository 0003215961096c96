namespace ELBETO.AsureID.CardData
{
    /// <summary>
    /// The part of DataSource that reads the native database's settings from AppData.DA.
    /// </summary>
    public partial class DataSource
    {
        /// <summary>
        /// A template-bound source lives in the native database: it takes its engine and
        /// connection from DA's native data source.
        /// </summary>
        partial void CopyNativeSettings()
        {
            DataSource native = AppData.DA.Database.NativeDataSource;
            _providerType = native._providerType;
            _dataSourceName = native._dataSourceName;
            _databaseName = native._databaseName;
            _userID = native._userID;
            _password = native._password;
            _hostPort = native._hostPort;
            _tnsName = native._tnsName;
            _schema = native._schema;
            UseIntegratedSecurity = native.UseIntegratedSecurity;
        }
    }
}
