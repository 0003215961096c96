namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    /// <summary>
    /// The simulator's strings are kept hidden by number and are not decoded here: each string
    /// reads as its own number ("#-1695002651").
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string GetResourceString(int id)
        {
            return "#" + id;
        }
    }
}
