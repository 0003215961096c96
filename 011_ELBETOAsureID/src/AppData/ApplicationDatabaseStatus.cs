namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// How the database version compares with the program's.
    /// </summary>
    public enum ApplicationDatabaseStatus
    {
        UpToDate,
        RequiresUpdate,
        DatabaseNewerThanApp,
        UpdateRequired = RequiresUpdate,
        NewerThanApplication = DatabaseNewerThanApp
    }

    /// <summary>
    /// What a user may do in data entry, as stored in User.DataEntryAuthLevel.
    /// </summary>
    public enum UserAuthorizationLevel
    {
        None = 0,
        Full = 1,
        RecordAdd = 2
    }
}
