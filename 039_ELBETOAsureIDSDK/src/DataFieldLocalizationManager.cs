/*
 * Gives SDK callers access to data-field display names and internal names through static members
 * that each forward to DataFieldDisplayNameManager. The four list properties each ask for one
 * DataFieldType: Text, Photo, Signature or Fingerprint. No state is held here, so every read calls
 * through again and gets a fresh result.
 */
using System.Collections.Generic;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.SDK
{
    public static class DataFieldLocalizationManager
    {
        public static SortedList<string, string> OemDataFieldList
        {
            get { return DataFieldDisplayNameManager.GetOemDataFieldList(DataFieldType.Text); }
        }
        public static SortedList<string, string> OemPhotoFieldList
        {
            get { return DataFieldDisplayNameManager.GetOemDataFieldList(DataFieldType.Photo); }
        }
        public static SortedList<string, string> OemSignatureFieldList
        {
            get { return DataFieldDisplayNameManager.GetOemDataFieldList(DataFieldType.Signature); }
        }
        public static SortedList<string, string> OemFingerprintFieldList
        {
            get { return DataFieldDisplayNameManager.GetOemDataFieldList(DataFieldType.Fingerprint); }
        }
        /// <summary>
        /// True when at least one of the four lists has an entry. The || chain stops at the first
        /// non-empty list, but when all four are empty it fetches each list in turn.
        /// </summary>
        public static bool UsingDataFieldLists
        {
            get
            {
                return (OemDataFieldList.Count > 0 ||
                OemPhotoFieldList.Count > 0 ||
                OemSignatureFieldList.Count > 0 ||
                OemFingerprintFieldList.Count > 0);
            }
        }

        public static string GetInternalFieldName(string displayName)
        {
            return DataFieldDisplayNameManager.GetInternalFieldName(displayName);
        }
        public static string GetFieldDisplayName(string fieldName)
        {
            return DataFieldDisplayNameManager.GetFieldDisplayName(fieldName);
        }
        public static SortedList<string, string> GetOemDataFieldList(DataFieldType fieldType)
        {
            return DataFieldDisplayNameManager.GetOemDataFieldList(fieldType);
        }
    }
}
