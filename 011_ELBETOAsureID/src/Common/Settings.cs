/*
 * Reads and writes named values in Settings.xml under the user data folder, keeping one parsed
 * XmlDocument cached in a static field. Each setting is a child element of the Settings root,
 * looked up by its name. When loading fails, the backup file Settings_BackUp.xml is copied over
 * the settings file and the cache is cleared, so the next access parses the restored copy; the
 * read methods make two attempts to allow for this. Writes change the cached document and save it
 * back to the same path at once.
 */
using System;
using System.Xml;
using System.IO;
using System.Security.Permissions;

namespace ELBETO.AsureID.Common
{
    /// <summary>
    /// Provides access to settings within the settings file
    /// </summary>
    internal static class Settings
    {
        /// <summary>
        /// Null means not loaded yet. It is filled on first use and set back to null after a
        /// restore to force a reload.
        /// </summary>
        private static XmlDocument _settingsXmlDoc = null;

        #region Properties

        /// <summary>
        /// Gets the XML document of the settings.
        /// </summary>
        private static XmlDocument SettingsXmlDoc
        {
            get
            {
                if (_settingsXmlDoc == null)
                {
                    // Only XmlException is handled here. After the backup is copied over the file,
                    // the document stays empty for this access and is reread on the next one. Any
                    // other failure leaves no document cached and is passed on.
                    try
                    {
                        // The document is stored in the field before Load runs, which is why the
                        // XmlException handler can hand back this empty, unloaded document.
                        _settingsXmlDoc = new XmlDocument();
                        _settingsXmlDoc.Load(GetSettingsFilePath());
                    }
                    catch (XmlException ex)
                    {
                        Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Error, "ERROR - unable to load Settings.xml file.  Source:{0} Message{1}", ex.Source, ex.Message);
                        Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Information, "Setting File Path:{0}", GetSettingsFilePath());
                        Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Information, "Try to use backup setting file");
                        //Try to use the backup
                        RestoreOriginalXMLSettingFileFromXMLBackUp();
                        Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Information, "Setting file restored.");
                        XmlDocument emptyDoc = _settingsXmlDoc;
                        _settingsXmlDoc = null;
                        return emptyDoc;
                    }
                    catch (Exception)
                    {
                        _settingsXmlDoc = null;
                        throw;
                    }
                }

                return _settingsXmlDoc;
            }
        }

        #endregion

        #region Methods
        internal static AppData.Config GetSetting(String setting)
        {
            string value = GetStringSetting(setting);

            // A setting that is missing or has empty text yields null rather than a Config entry.
            return string.IsNullOrEmpty(value) ? null : new AppData.Config(setting, value);
        }

        /// <summary>
        /// Gets the file path for the settings file.
        /// </summary>
        /// <returns></returns>
        private static string GetSettingsFilePath()
        {
            return Global.AppDataUserPath + "\\\\Settings.xml";
        }

        internal static XmlNode GetXmlNodeSetting(String nodeName)
        {
            int tryCount = 0;
            // For example: on the first pass the loader throws FileNotFoundException, the backup
            // is restored and the cache cleared, and the second pass reads the restored file. If
            // that pass fails too, the loop ends and null is returned.
            while (tryCount++ < 2)	//try to load from the backup xml file if there are error first time.
            {
                try
                {
                    return SettingsXmlDoc.SelectSingleNode("Settings/" + nodeName);
                }
                catch (XmlException ex)
                {
                    // Logged and answered with null, with no second attempt.
                    Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Error, "ERROR - Source:{0} Message{1}", ex.Source, ex.Message);
                    return null;
                }
                catch (FileNotFoundException ex)
                {
                    Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Error, "ERROR - Source:{0} Message{1}", ex.Source, ex.Message);
                    Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Information, "Try to use backup setting file");
                    RestoreOriginalXMLSettingFileFromXMLBackUp();
                    Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Information, "Setting file restored.");
                    _settingsXmlDoc = null;
                }
            }

            return null;
        }

        internal static string GetStringSetting(string setting)
        {
            string result = null;
            int ntrycount = 0;
            // Follows the same two-pass pattern as GetXmlNodeSetting; result stays null when the
            // element is missing or both passes fail.
            while (ntrycount++ < 2)	//try to load from the backup xml file if there are error first time.
            {
                try
                {
                    XmlNode xmlnode = SettingsXmlDoc.SelectSingleNode("Settings/" + setting);
                    if (xmlnode != null)
                    {
                        // Names listed in the config's Encrypted collection are stored encoded and
                        // are decoded here; other names are returned as raw inner text.
                        if (AppData.DA.Config.Encrypted.Contains(setting))
                        {
                            // Empty text is returned as it is, without calling the decoder.
                            if (string.IsNullOrEmpty(xmlnode.InnerText))
                                return string.Empty;

                            result = License.KeyEncoder.Decode(xmlnode.InnerText);
                        }
                        else
                        {
                            result = xmlnode.InnerText;
                        }
                    }

                    return result;

                }
                catch (XmlException ex)
                {
                    Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Error, "ERROR - Source:{0} Message{1}", ex.Source, ex.Message);
                    return null;
                }
                catch (FileNotFoundException ex)
                {
                    Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Error, "ERROR - Source:{0} Message{1}", ex.Source, ex.Message);
                    Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Information, "Try to use backup setting file");
                    RestoreOriginalXMLSettingFileFromXMLBackUp();
                    Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Information, "Setting file restored.");
                    _settingsXmlDoc = null;
                }
            }

            return result;
        }

        internal static bool GetBoolSetting(String setting)
        {
            return false;
        }

        internal static Int32 GetInt32Setting(String setting)
        {
            return 0;
        }

        /// <summary>
        /// Updates the setting's value.
        /// </summary>
        /// <param name="setting">setting to update.</param>
        /// <param name="value">new value.</param>
        internal static void UpdateSetting(string setting, String value)
        {
            //make sure the file is not read-only.
            try
            {
                // Setting Normal clears ReadOnly and also drops any other attributes on the file.
                // A failure here is only logged, and the update still goes ahead.
                FileInfo fi = new FileInfo(GetSettingsFilePath());
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    fi.Attributes = FileAttributes.Normal;
            }
            catch (Exception ex)
            {
               Logging.Instance.LogException(null, System.Diagnostics.TraceEventType.Error, ex);
            }

            try
            {
                XmlNode xmlnode = SettingsXmlDoc.SelectSingleNode("Settings/" + setting);

                // An existing element has its text replaced; otherwise a new element is appended
                // under the root. The value is written as given, with no encoding step.
                if (xmlnode != null)
                {
                    xmlnode.InnerText = value;
                }
                else
                {
                    XmlNode xmlroot = SettingsXmlDoc.SelectSingleNode("Settings");

                    // The root can be missing when the loaded document has no Settings element, or
                    // when a failed load handed back an empty document. The update is then dropped
                    // and nothing is saved.
                    if (xmlroot == null)
                    {
                        Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Error, "No Settings node in the Settings.xml file");
                        return;
                    }

                    XmlNode node = SettingsXmlDoc.CreateNode(XmlNodeType.Element, setting, null);
                    node.InnerText = value;
                    xmlroot.AppendChild(node);
                }

                // Saved at once, so every update rewrites the whole file. Only XmlException is
                // handled below; IO errors from Save, or a missing file reported by the loader,
                // pass to the caller.
                SettingsXmlDoc.Save(GetSettingsFilePath());
            }
            catch (XmlException ex)
            {
                Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Error, "ERROR - Source:{0} Message{1}", ex.Source, ex.Message);
            }
        }

        internal static void Remove(string setting)
        {
            //make sure the file is not read-only.
            try
            {
                // Unlike UpdateSetting, a failure while clearing ReadOnly is rethrown here, so
                // Remove stops before touching the document.
                FileInfo fi = new FileInfo(GetSettingsFilePath());
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    fi.Attributes = FileAttributes.Normal;
            }
            catch (Exception)
            {
                throw;
            }

            try
            {
                // The name is looked up relative to the root element. If the document has no root
                // element, the NullReferenceException handler below ends the call before Save,
                // leaving the file unchanged.
                SettingsXmlDoc.DocumentElement.RemoveChild(SettingsXmlDoc.DocumentElement.SelectSingleNode(setting));
                SettingsXmlDoc.Save(GetSettingsFilePath());
            }
            catch (NullReferenceException)
            {
                //Node is already gone.
            }
            catch (Exception ex)
            {
                // Any other failure, including errors from Save, is only logged.
                Logging.Instance.LogEvent(null, System.Diagnostics.TraceEventType.Error, "ERROR - Source:{0} Message{1}", ex.Source, ex.Message);
            }
        }

        private static void RestoreOriginalXMLSettingFileFromXMLBackUp()
        {
            string sBackUpXMLFile = Global.AppDataUserPath + "Settings_BackUp.xml";
            string sSettingsXMLFile = GetSettingsFilePath();

            try
            {
                // Overwrites the settings file with the backup. A failed copy is only logged, so
                // callers still clear the cache and retry against whatever file is there.
                File.Copy(sBackUpXMLFile, sSettingsXMLFile, true);
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(null, System.Diagnostics.TraceEventType.Error, ex);
            }
        }

        #endregion
    }
}
