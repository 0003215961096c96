using System;
using System.Linq;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// A key record for one encoder engine. It holds both the SNMP message that creates the key and
    /// the one that deletes it.
    /// </summary>
    public interface IKnownKey
    {
        /// <summary>
        /// Has the known key been stored in the database?
        /// </summary>
        bool IsNew { get; }

        /// <summary>
        /// Tracks presence on the encoder separately from IsNew, which tracks the database.
        /// GetUnloadedElbetoKeysForEngineID relies on keys being stored but not yet loaded.
        /// </summary>
        bool IsLoadedOnEncoder { get; set; }

        /// <summary>
		/// Gets or sets the Engine ID
		/// </summary>
        string EngineID { get; set; }

        /// <summary>
        /// Gets the OID of the Known Key
        /// </summary>
        string OID { get; set; }

        /// <summary>
		/// Gets or sets the configuration
		/// </summary>
        string Configuration { get; set; }

        /// <summary>
		/// Gets the display name of the Known Key
		/// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Gets the value of the Key
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Gets the type of the stored key (i.e. AES)
        /// </summary>
        string Type { get; set; }

        /// <summary>
		/// Gets or sets the ID of the need to be used for referencing this key.
		/// </summary>
        string KeyID { get; set; }

        /// <summary>
        /// Gets the DeleteKey SNMP message that is stored in the database.
        /// </summary>
        string DeleteKeySnmpMessage { get; set; }

        /// <summary>
        /// Get the CreateKey SNMP messgge that is stored in the database.
        /// </summary>
        string CreateKeySnmpMessage { get; set; }

        /// <summary>
        /// Saves the Known Key object to the database. This covers both the create and update scenarios.
        /// </summary>
        void Save();

        /// <summary>
        /// Updates the Created Key. (Revision 13 Devices and higher.) If the optional addIfNotDefined parameter is true, the key will
        /// be added if it is not defined in the selected key set, otherwise it will be updated in place,
        /// </summary>
        /// <param name="addIfNotDefined"></param>
        void Update(bool addIfNotDefined);

        /// <summary>
        /// Remove the revoked Key from the database.
        /// </summary>
        void DeleteRevokedElbetoKeyFromDatabase();

        /// <summary>
        /// Attempts to remove any instance of the OID for the KnownKey from the database.
        /// </summary>
        void DeleteElbetoKeyFromDatabase();
    }
}
