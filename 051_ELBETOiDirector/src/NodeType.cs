/*
 * Kinds of registry node: categories, volumes, devices and applications.
 */
namespace ELBETO.iDirector
{
    internal enum NodeType
    {
        Category,
        Volume,
        Device,
        Application
    }
}
