// Stand-in for the ActivIdentity card management system (CMS) web service that the CMS licence
// levels keep their templates in. The server cannot be had here: this one keeps the templates as
// files in a local folder (%ProgramData%\ELBETO Global\CMS), so saving, listing, opening and
// deleting work; it knows no CMS data fields.
using System;
using System.Collections.Generic;
using System.IO;

namespace ELBETO.AsureID.ActivIdentity
{
    public static class CMSAccess
    {
        private static string Folder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ELBETO Global", "CMS");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>The names of the templates the CMS holds.</summary>
        public static List<string> GetTemplateList()
        {
            var names = new List<string>();
            foreach (string file in Directory.GetFiles(Folder))
            {
                names.Add(Path.GetFileName(file));
            }
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }

        /// <summary>The stored bytes of a template; null when the CMS does not hold it.</summary>
        public static byte[] GetTemplate(string templateName)
        {
            string path = Path.Combine(Folder, Path.GetFileName(templateName));
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public static bool SaveTemplate(string templateName, byte[] template)
        {
            File.WriteAllBytes(Path.Combine(Folder, Path.GetFileName(templateName)), template);
            return true;
        }

        public static bool DeleteTemplate(string templateName)
        {
            string path = Path.Combine(Folder, Path.GetFileName(templateName));
            if (!File.Exists(path))
            {
                return false;
            }
            File.Delete(path);
            return true;
        }

        /// <summary>Reads the data fields the CMS defines; the stand-in defines none.</summary>
        public static void GetCmsDataFields()
        {
        }
    }
}
