namespace ELBETO.AsureID.Core.Common
{
    /// <summary>
    /// Which icon the launch button of an outside application shows.
    /// </summary>
    public enum LaunchApplicationIconSelection
    {
        Default = 0,
        ApplicationIcon = 1,
        CustomIcon = 2
    }
}
