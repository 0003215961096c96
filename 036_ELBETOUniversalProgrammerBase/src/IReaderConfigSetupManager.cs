using System.Collections.Generic;
using System.Linq;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Every member works on ReaderConfigPluginInfo records, which are looked up by plug-in class
    /// name.
    /// </summary>
    public interface IReaderConfigSetupManager
    {
        	/// <summary>
		/// Provides access to information about all Credential plug-ins that are currently installed
		/// on the local system and defined in the database.
		/// </summary>
		/// <param name="pluginClassName">The PluginClassName value as defined in the IReaderConfigPluginInfo interface</param>
		/// <returns>An IReaderConfigPluginInfo object that represents the selected Credential plug-in.</returns>
		ReaderConfigPluginInfo Load(string pluginClassName);
		
		/// <summary>
		/// Saves a Credential plug-in to the database. This plug-in save relies on the
		/// value of the PluginAssemblyName field in the IReaderConfigPluginInfo object. If 
		/// that value is null, the plug-in will not be stored.
		/// </summary>
		/// <param name="rdrCnfgPluginInfo">The Credential plug-in object to save</param>
		/// <returns>true if the save is successful, otherwise false</returns>
		bool Save(ReaderConfigPluginInfo rdrCnfgPluginInfo);

		/// <summary>
		/// Deletes a Credential plug-in from the database
		/// </summary>
		/// <param name="rdrCnfgPluginInfo">The Credential plug-in to delete</param>
		void Delete(ReaderConfigPluginInfo rdrCnfgPluginInfo);

		/// <summary>
		/// Generates a list of all Credential plug-ins that are currently installed on the local 
		/// system and defined in the database.
		/// </summary>
		SortedList<string, ReaderConfigPluginInfo> ListAll();

		/// <summary>
		/// EnabledOnly set to true leaves out disabled plug-ins. The SortedList keeps entries
		/// ordered by their string key.
		/// </summary>
		SortedList<string, ReaderConfigPluginInfo> ListAll(bool EnabledOnly);

		/// <summary>
		/// Counts the number of Credential plug-ins that are currently installed.
		/// </summary>
		/// <returns>The number of installed plug-ins</returns>
		int Count();

		/// <summary>
		/// Removes all Credential plug-ins from the database
		/// </summary>
		void DeleteAll();
    }
}
