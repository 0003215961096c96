namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// An installed reader configuration plug-in: its class, file, name, state and hive files.
    /// </summary>
    public class ReaderConfigPluginInfo
    {
        public string FullClassName { get; set; }
        public string FileLocation { get; set; }
        public string PluginName { get; set; }
        public bool Enabled { get; set; }
        public string[] HiveFileNames { get; set; }

        public override string ToString()
        {
            return PluginName;
        }
    }
}
