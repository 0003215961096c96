namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// One setting of the Config table: a name and its value as text.
    /// </summary>
    public class Config
    {
        public Config(string configName, string configValue)
        {
            ConfigName = configName;
            ConfigValue = configValue ?? string.Empty;
        }

        public string ConfigName { get; set; }

        public string ConfigValue { get; set; }
    }
}
