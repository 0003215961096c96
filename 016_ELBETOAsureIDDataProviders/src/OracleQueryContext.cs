/*
 * Holds the current and reverse sort strings and rewrites a free-text filter into Oracle syntax.
 */
namespace ELBETO.AsureID.Data.Providers
{
	using System;
	using System.Data.Odbc;


	class OracleQueryContext : QueryContext
	{
		private string m_currentSort = "";
		private string m_reverseSort = "";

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



		/// <summary>
		/// Runs only when FilterItems is empty. For example, "[Active] = True" becomes "\"Active\"
		/// = 1". Matching is case-sensitive and needs the leading space, so "=True" or " true" is
		/// left unchanged.
		/// </summary>
		public override void FixFilterValues()
        {
			if (FilterItems.Count == 0)
			{
				FilterBy = FilterBy.Replace("[","\"");
				FilterBy = FilterBy.Replace("]","\"");
				FilterBy = FilterBy.Replace(" True", " 1");
				FilterBy = FilterBy.Replace(" False", " 0");
			}
		}

	}
}
