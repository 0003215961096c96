namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// The auth level set for a particular DataEntry instance.
    /// </summary>
    public enum DataEntryAuthLevel
    {
        /// <summary>
        /// Auth level is None. The user has no access to the control and it is read-only.
        /// </summary>
        None,

        /// <summary>
        /// Auth level is "Read-Write". The user is allowed to see and act upon all datasets.
        /// </summary>
        ReadWrite,

        /// <summary>
        /// Auth level is "Read-Write No PACS". The user is allowed to see and act upon all datasets, but no PACS data will be viewable.
        /// </summary>
        ReadWriteNoPacs,

        /// <summary>
        /// Auth level is "Read Only", The user is allowed to see and act upon all datasets, but cannot otherwise make changes the the data fields.
        /// </summary>
        ReadOnly,

        /// <summary>
        /// Auth level is "Read Only No PACS", The user is allowed to act upon all datasets, but cannot otherwise make changes to the data fields, nor
        /// can the user view the PACS data.
        /// </summary>
        ReadOnlyNoPacs,

        /// <summary>
        /// The applet's names for the levels: Admin edits with PACS data (ReadWrite), DataEditor
        /// edits without it (ReadWriteNoPacs), Normal views (ReadOnly).
        /// </summary>
        Admin = ReadWrite,
        DataEditor = ReadWriteNoPacs,
        Normal = ReadOnly
    }

}
