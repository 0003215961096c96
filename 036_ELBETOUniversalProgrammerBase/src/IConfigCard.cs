namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// A stored reader configuration: its name, the plug-in class that made it and its data.
    /// </summary>
    public interface IConfigCard
    {
        bool IsNew { get; }
        string ConfigName { get; set; }
        string FullClassName { get; set; }
        string ConfigData { get; set; }

        void Save();
        void Delete();
    }
}
