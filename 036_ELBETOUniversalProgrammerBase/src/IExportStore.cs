using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ELBETO.UniversalProgrammer.Base
{
	/// <summary>
	/// Encrypt, Decrypt and ImportDataFromStore take a Control so the store has a UI context to
	/// show forms through. StoreExportData takes none and gets everything from ExportParameters.
	/// ImportDataFromStore must assign importedWorkOrderIDs on every path, as C# requires of out
	/// parameters.
	/// </summary>
	public interface IExportStore
	{
        /// <summary>
        /// Gets or sets the store's ID.
        /// </summary>
        uint StoreID { get; set; }

        /// <summary>
        /// Gets the store's name
        /// </summary>
        string StoreName
        {
            // Read-only to callers; of the two identifying members, only StoreID can be
            // reassigned.
            get;
        }

		/// <summary>
		/// Encrypts the specified payload using the store's internal key.
		/// </summary>
		/// <param name="payload">The string payload to be encrypted</param>
		/// <returns>Return the encrypted data</returns>
		string Encrypt(Control invokableControl, IDataManager dataManager, string payload);

		/// <summary>
		/// Decrypt the specified data using the store's key.
		/// </summary>
		/// <param name="payload">The data to be decrypted</param>
		/// <returns>Return the decrypted data.</returns>
		string Decrypt(Control invokableControl, IDataManager dataManager, string payload);

        /// <summary>
        /// Import data from an external data store into the supplied data manager.
        /// </summary>
        /// <param name="invokableControl">A form to be used as an invokable context when the export cd store attempts to show forms</param>
        /// <param name="dataManager">The data manager the return data will be loaded into.</param>
        /// <param name="encoderName">The name of the encoder that will be used to filter out the results from the file store.</param>
        /// <param name="importedWorkOrderIDs">IWorkOrderIDs of the records that were imported.</param>
        bool ImportDataFromStore(Control invokableControl, IDataManager dataManager, string encoderName, out IList<int> importedWorkOrderIDs);

		/// <summary>
		/// Stores the generated data for the specified export store 
		/// </summary>
		void StoreExportData(ExportParameters exportParams);
	}
}
