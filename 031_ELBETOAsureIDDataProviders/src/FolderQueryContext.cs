/*
 * Adds current and reverse sort strings to a QueryContext, both starting as empty strings rather
 * than null.
 */
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.Data.Providers
{
    internal class FolderQueryContext : QueryContext
    {
        public string CurrentSort
        {
            get { return m_currentSort; }
            set { m_currentSort = value; }
        }
        public string ReverseSort
        {
            get { return m_reverseSort; }
            set { m_reverseSort = value; }
        }

        string m_currentSort = "";
        string m_reverseSort = "";
    }
}
