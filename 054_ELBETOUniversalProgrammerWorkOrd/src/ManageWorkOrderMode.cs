namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    /// <summary>
    /// An enum indicating the mode for which the Work Order Manager was opened.
    /// </summary>
    public enum ManageWorkOrderMode
    {
        /// <summary>
        /// Mode to rename the current work order
        /// </summary>
        Rename,
        /// <summary>
        /// Mode to deleted the current work order
        /// </summary>
        Delete,
        /// <summary>
        /// The name the applet uses for Rename
        /// </summary>
        Edit = Rename
    }
}
