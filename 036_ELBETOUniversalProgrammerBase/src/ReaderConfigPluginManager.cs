namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Holds the data manager the reader configuration plug-ins work with.
    /// </summary>
    public class ReaderConfigPluginManager
    {
        /// <summary>
        /// The hive files of a plug-in that names none: the config card programmer applet.
        /// </summary>
        public static readonly string[] CONFIG_CARD_PROGRAMMER_APP = new string[] { "ConfigCardProgrammer" };

        private static readonly ReaderConfigPluginManager _instance = new ReaderConfigPluginManager();

        public static ReaderConfigPluginManager Instance
        {
            get { return _instance; }
        }

        public IDataManager DataManager { get; set; }
    }
}
