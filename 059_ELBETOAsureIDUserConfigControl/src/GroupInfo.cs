/*
 * Pairs a group id with a name, and ToString returns only the name.
 */
namespace ELBETO.AsureID.UserConfig.Control
{
    class GroupInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public override string ToString() { return Name; }
    }
}
