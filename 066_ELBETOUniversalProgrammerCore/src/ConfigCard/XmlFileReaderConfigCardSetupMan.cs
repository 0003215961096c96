/*
 * Stores reader configuration plug-in records as attributes of Plugin elements in one XML file.
 * Every method reloads the whole file and finds or edits elements in memory; when it changes
 * anything, it writes the whole document back. No state lives in the object between calls. ToInfo
 * is the only place where attributes become a ReaderConfigPluginInfo, and Save does the reverse.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.Core.ConfigCard
{
    /// <summary>
    /// The installed reader configuration plug-ins, kept in ReaderConfigPlugins.xml in the program
    /// data folder: one Plugin element per plug-in, keyed by its class name.
    /// </summary>
    public class XmlFileReaderConfigCardSetupMan : IReaderConfigSetupManager
    {
        private static string FilePath
        {
            // This is plain concatenation, so RootProgramDataDir must end with a path separator.
            get { return PluginManager.RootProgramDataDir + "ReaderConfigPlugins.xml"; }
        }

        private static XmlDocument LoadDocument()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(FilePath))
                doc.Load(FilePath);
            else
                doc.AppendChild(doc.CreateElement("ReaderConfigPlugins"));
            return doc;
        }

        private static XmlElement Find(XmlDocument doc, string className)
        {
            foreach (XmlElement element in doc.DocumentElement.SelectNodes("Plugin"))
            {
                // Linear scan; the first Plugin element with the class name wins.
                if (element.GetAttribute("FullClassName") == className)
                    return element;
            }
            return null;
        }

        private static ReaderConfigPluginInfo ToInfo(XmlElement element)
        {
            return new ReaderConfigPluginInfo
            {
                FullClassName = element.GetAttribute("FullClassName"),
                FileLocation = element.GetAttribute("FileLocation"),
                PluginName = element.GetAttribute("PluginName"),
                Enabled = bool.Parse(element.GetAttribute("Enabled")),
                HiveFileNames = element.HasAttribute("HiveFileName") ? element.GetAttribute("HiveFileName").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries) : ReaderConfigPluginManager.CONFIG_CARD_PROGRAMMER_APP
            };
        }

        public ReaderConfigPluginInfo Load(string pluginClassName)
        {
            XmlElement element = Find(LoadDocument(), pluginClassName);
            return element == null ? null : ToInfo(element);
        }

        public bool Save(ReaderConfigPluginInfo info)
        {
            try
            {
                XmlDocument doc = LoadDocument();
                // An unknown class name appends a new Plugin element; a known one is updated in
                // place.
                XmlElement element = Find(doc, info.FullClassName) ?? (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement("Plugin"));
                element.SetAttribute("FullClassName", info.FullClassName);
                element.SetAttribute("FileLocation", info.FileLocation);
                element.SetAttribute("PluginName", info.PluginName);
                element.SetAttribute("Enabled", info.Enabled.ToString());
                // The attribute is always written, so an empty HiveFileNames saves an empty
                // string, which reloads as an empty array rather than the default.
                element.SetAttribute("HiveFileName", string.Join("|", info.HiveFileNames));
                doc.Save(FilePath);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a file write error, is logged and reported as false
                // instead of thrown; Delete and DeleteAll do not catch.
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }
        }

        public void Delete(ReaderConfigPluginInfo info)
        {
            XmlDocument doc = LoadDocument();
            XmlElement element = Find(doc, info.FullClassName);
            if (element != null)
            {
                doc.DocumentElement.RemoveChild(element);
                doc.Save(FilePath);
            }
        }

        public SortedList<string, ReaderConfigPluginInfo> ListAll()
        {
            return ListAll(false);
        }

        public SortedList<string, ReaderConfigPluginInfo> ListAll(bool EnabledOnly)
        {
            SortedList<string, ReaderConfigPluginInfo> list = new SortedList<string, ReaderConfigPluginInfo>();
            foreach (XmlElement element in LoadDocument().DocumentElement.SelectNodes("Plugin"))
            {
                ReaderConfigPluginInfo info = ToInfo(element);
                if (!EnabledOnly || info.Enabled)
                    list.Add(info.PluginName, info);
            }
            return list;
        }

        public int Count()
        {
            // Disabled plug-ins are counted too.
            return LoadDocument().DocumentElement.SelectNodes("Plugin").Count;
        }

        public void DeleteAll()
        {
            XmlDocument doc = LoadDocument();
            doc.DocumentElement.RemoveAll();
            // Writes the file even when none existed, leaving just the empty root element.
            doc.Save(FilePath);
        }
    }
}
