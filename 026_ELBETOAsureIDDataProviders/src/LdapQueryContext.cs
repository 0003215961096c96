/*
 * Query context for the LDAP provider that adds a current sort string and a reverse sort string,
 * both empty by default; LdapAdapter casts the base context to this type.
 */
namespace ELBETO.AsureID.Data.Providers
{
	/// <summary>
	/// Summary description for LdapQueryContext.
	/// </summary>
	internal class LdapQueryContext : QueryContext
	{
		private string		m_currentSort = "";
		private string		m_reverseSort = "";
		
		public LdapQueryContext()
		{
		}
		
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

	}
}
