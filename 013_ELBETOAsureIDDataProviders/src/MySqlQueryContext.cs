/*
 * Adapts a query context's filter text to MySQL syntax and holds two sort strings that start out
 * empty. FixFilterValues turns bracket-quoted identifiers into backtick quoting and turns
 * True/False literals into 1/0, but only when no structured FilterItems exist.
 */
using System;


namespace ELBETO.AsureID.Data.Providers
{
	internal class MySqlQueryContext : QueryContext
	{
        private string                          m_currentSort = "";
        private string                          m_reverseSort = "";
		
		public MySqlQueryContext()
		{
		}

        public string CurrentSort
        {
            get
            {
                return( m_currentSort );
            }
            set
            {
                m_currentSort = value;
            }
        }

        public string ReverseSort
        {
            get
            {
                return( m_reverseSort );
            }
            set
            {
                m_reverseSort = value;
            }
        }

        public override void FixFilterValues()
        {
            if (FilterItems.Count == 0)
            {
                // For example "[Active] = True" becomes "`Active` = 1". The leading space in "
                // True" leaves words such as IsTrue untouched.
                FilterBy = FilterBy.Replace( "[", "`" );
                FilterBy = FilterBy.Replace( "]", "`" );
                FilterBy = FilterBy.Replace( " True", " 1");
                FilterBy = FilterBy.Replace( " False", " 0");
            }
        }
	}
}
