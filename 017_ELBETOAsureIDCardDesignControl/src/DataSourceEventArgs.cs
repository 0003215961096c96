using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Event args for data source manager controller
    /// </summary>
    public class DataSourceEventArgs : System.EventArgs
    {
        /// <summary>
        /// A public field set once by the constructor; handlers could still reassign it.
        /// </summary>
        public DataSource DataSource;
        public DataSourceEventArgs(DataSource dataSource)
        {
            DataSource = dataSource;
        }
    }
}
