using System.Linq;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// A stored encoder configuration entry. Save handles both insert and update, so callers need
    /// not check whether the record already exists.
    /// </summary>
    public interface IEncoderConfig
    {
        long EncoderConfigID { get; set; }
        string EngineID { get; set; }
        string Description { get; set; }
        string SnmpCreate { get; set; }

        /// <summary>
        /// Saves the EncoderConfig to the database.  This encompass both the create and the 
        /// update scenarios. 
        /// </summary>
        bool Save();

        /// <summary>
        /// Deletes from the internal storage
        /// </summary>
        bool Delete();
    }
}
