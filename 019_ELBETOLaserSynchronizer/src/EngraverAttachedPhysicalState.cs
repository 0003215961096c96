namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// Unknown is zero, so a default or uninitialised value reads as Unknown and never as None.
    /// </summary>
    public enum EngraverAttachedPhysicalState : int
    {
        /// <summary>
        /// Engraver state is unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Engraver is physically attached
        /// </summary>
        Attached = 1,

        /// <summary>
        /// Engraver is not attached 
        /// </summary>
        None = 2,
    }
}
