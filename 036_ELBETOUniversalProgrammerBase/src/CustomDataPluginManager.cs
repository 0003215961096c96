/*
 * Loads custom data plugins once, on first access, from a CustomDataPluginConfig.xml file, and
 * keeps them in a table keyed and ordered by plugin ID. Each Plugin element names an assembly, a
 * class and an ID. LoadCustomDataPluginsFromAssembly creates the class by reflection, and the
 * instance is stored under that ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Reflection;
using System.IO;

namespace ELBETO.UniversalProgrammer.Base
{
	public static class CustomDataPluginManager
	{
		private static SortedList<uint, ICustomDataPlugin> _customDataPluginTable = null;

		public static SortedList<uint, ICustomDataPlugin> CustomDataPluginTable
		{
			get
			{
				// load the plugins if not already done
				if (_customDataPluginTable == null)
				{
					// The table is assigned before loading, so after a failure the partial or
					// empty table is kept and loading is not tried again.
					_customDataPluginTable = new SortedList<uint, ICustomDataPlugin>();

					// read plugin settings
					XmlDocument xmlDoc = new XmlDocument();
					try
					{

                        // First try to load the Asure ID default directory
                        string strCustomPluginDirectoryPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\ELBETO Global\Asure ID\Custom Data Plugins\";
                        // The first directory is used when it holds the file, otherwise the
                        // second, and the chosen directory also resolves relative Dll paths below.
                        // If neither file exists the document stays empty, reading its root fails,
                        // and the outer catch returns the empty table.
                        if (File.Exists(strCustomPluginDirectoryPath + "CustomDataPluginConfig.xml"))
                        {
                            xmlDoc.Load(strCustomPluginDirectoryPath + "CustomDataPluginConfig.xml");
                        }
                        else
                        { 
                            // if that doesn't exist try to load the new default directory
						    strCustomPluginDirectoryPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\ELBETO Global\iCLASS SE Encoder\Custom Data Plugins\";
						    if (File.Exists(strCustomPluginDirectoryPath + "CustomDataPluginConfig.xml"))
						    {
							    xmlDoc.Load(strCustomPluginDirectoryPath + "CustomDataPluginConfig.xml");
						    }
                        }

						if (xmlDoc.DocumentElement.Name == "Plugins")
						{
							foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
							{
								try
								{
									if (node.Name == "Plugin")
									{
										string name = node.Attributes["Name"].Value;
										string dll = node.Attributes["Dll"].Value;
										string class_id = node.Attributes["Class"].Value;
										string new_id = node.Attributes["ID"].Value;
                                        
                                        // A Dll value containing a backslash is used as given; any
                                        // other value is taken relative to the chosen directory.
                                        ICustomDataPlugin plugin = LoadCustomDataPluginsFromAssembly(dll.Contains(@"\") ? dll : strCustomPluginDirectoryPath + dll, class_id);

										if (plugin != null)
										{
											try
											{
												plugin.PluginID = uint.Parse(new_id);
												// An ID that is not a valid uint, or is already in
												// the table, reaches the catch below and that plugin
												// is dropped.
												_customDataPluginTable.Add(plugin.PluginID, plugin);
											}
											catch
											{
												Logging.Instance.LogEvent(typeof(CustomDataPluginManager), System.Diagnostics.TraceEventType.Error, string.Format(@"Error: invalid plugin ID {0}.", new_id));
											}
										}
									}
								}
								catch (Exception ex)
								{
									// A missing attribute or other failure skips only this node.
									Logging.Instance.LogException(typeof(CustomDataPluginManager), System.Diagnostics.TraceEventType.Error, ex);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Logging.Instance.LogException(typeof(CustomDataPluginManager), System.Diagnostics.TraceEventType.Error, ex);
						return _customDataPluginTable;
					}
				}

				// return loaded plugins
				return _customDataPluginTable;
			}
		}

		/// <summary>
		/// Returns null when the assembly cannot be loaded, when CreateInstance (ignoring case)
		/// finds no such class, or when the instance is not an ICustomDataPlugin.
		/// </summary>
		internal static ICustomDataPlugin LoadCustomDataPluginsFromAssembly(string assemblyName, string className)
		{
			try
			{
				Assembly asm = Assembly.LoadFrom(assemblyName);

				return (ICustomDataPlugin)asm.CreateInstance(className, true);
			}
			catch (Exception ex)
			{
				Logging.Instance.LogException(typeof(CustomDataPluginManager), System.Diagnostics.TraceEventType.Error, ex);
				return null;
			}
		}
	}
}
