using System.Collections.Generic;

namespace ELBETO.AsureID.Template.DataField
{
    /// <summary>
    /// Maps internal data field names to the display names an OEM field list gives them. Each list
    /// is keyed by display name and holds the internal name; a name no list holds shows as itself.
    /// </summary>
    public static class DataFieldDisplayNameManager
    {
        private static readonly Dictionary<DataFieldType, SortedList<string, string>> m_oemLists = new Dictionary<DataFieldType, SortedList<string, string>>();

        public static SortedList<string, string> OemDataFieldList
        {
            get { return GetOemDataFieldList(DataFieldType.Text); }
        }

        public static SortedList<string, string> OemFingerprintFieldList
        {
            get { return GetOemDataFieldList(DataFieldType.Fingerprint); }
        }

        public static bool UsingDataFieldLists
        {
            get
            {
                lock (m_oemLists)
                {
                    foreach (SortedList<string, string> list in m_oemLists.Values)
                    {
                        if (list.Count > 0)
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The OEM list for a field type: text, photo, signature or fingerprint fields.
        /// </summary>
        public static SortedList<string, string> GetOemDataFieldList(DataFieldType fieldType)
        {
            lock (m_oemLists)
            {
                SortedList<string, string> list;
                if (!m_oemLists.TryGetValue(fieldType, out list))
                {
                    list = new SortedList<string, string>();
                    m_oemLists.Add(fieldType, list);
                }
                return list;
            }
        }

        public static string GetFieldDisplayName(string fieldName)
        {
            lock (m_oemLists)
            {
                foreach (SortedList<string, string> list in m_oemLists.Values)
                {
                    int index = list.IndexOfValue(fieldName);
                    if (index >= 0)
                        return list.Keys[index];
                }
            }
            return fieldName;
        }

        public static string GetInternalFieldName(string displayName)
        {
            if (displayName == null)
                return null;
            lock (m_oemLists)
            {
                foreach (SortedList<string, string> list in m_oemLists.Values)
                {
                    string fieldName;
                    if (list.TryGetValue(displayName, out fieldName))
                        return fieldName;
                }
            }
            return displayName;
        }
    }
}
