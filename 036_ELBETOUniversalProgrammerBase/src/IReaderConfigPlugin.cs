using System.Linq;
using System.Windows.Forms;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// IReaderConfigPlugin seek to provide a common interface for any reader configuration plug-in that
    /// a change resulting from configuration reader needs to take place.  
    /// </summary>
    /// <remarks>For configuration changes that evoke a keyset change, the ConfigurationManager
    /// will initiate the creation of the job(s) necessary to facilitate the configuration change.
    /// For configuration changes that may evict with a CRDT or a CP this keyset change, the ISecureIssuanceBinder
    /// will initiate an Access Service call with out the specific configuration data being indiginous
    /// </remarks>
    public interface IReaderConfigPlugin
    {
        string Name { get; }
        Control Control { get; }

        void InitializePlugin();

        /// <summary>
        /// Selects the reader the plug-in works against. ProgramConfigCard still takes its own
        /// reader name.
        /// </summary>
        void SetCurrentReader(string Readername);

        bool ProgramConfigCard(string ReaderName, int NumberOfCredits);

        /// <summary>
        /// Takes the same string form that SaveConfiguration returns, so a saved configuration can
        /// be loaded back.
        /// </summary>
        bool LoadConfiguration(string Configuration);

        string SaveConfiguration();
    }
}
