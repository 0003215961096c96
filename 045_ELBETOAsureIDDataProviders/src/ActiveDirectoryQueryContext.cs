/*
 * Query context for the directory provider that adds a current and a reverse sort string to the
 * base context; both start empty, and nothing in this class reads them.
 */
using System.DirectoryServices;

namespace ELBETO.AsureID.Data.Providers
{
    class ActiveDirectoryQueryContext : QueryContext
    {
        private string m_currentSort = "";
        private string m_reverseSort = "";

#region properties
        public string CurrentSort
        {
            get { return m_currentSort; }
            set {m_currentSort = value; }
        }

        public string ReverseSort
        {
            get { return m_reverseSort; }
            set { m_reverseSort = value; }
        }
#endregion
#region methods
        public ActiveDirectoryQueryContext()
            : base()
        {
        }
#endregion
    }
}
