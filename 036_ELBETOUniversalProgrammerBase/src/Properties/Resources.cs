namespace ELBETO.UniversalProgrammer.Base.Properties
{
    /// <summary>
    /// The strings of the encoder base (key set group names and notes).
    /// </summary>
    internal static class Resources
    {
        internal static string GroupNameIssuer { get { return "Issuer"; } }
        internal static string GroupNameAdminChange { get { return "Administrator Change"; } }
        internal static string GroupNameAdmin0 { get { return "Administrator 0"; } }
        internal static string VTypeOnly { get { return "V type only"; } }
    }
}
