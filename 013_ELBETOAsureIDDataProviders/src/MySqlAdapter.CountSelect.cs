/*
 * Builds a SELECT COUNT(*) over m_from, applying the same m_where-plus-filter combination as the
 * browsing query so that counts match the filtered rows.
 */
using System;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// <summary>
        /// Constructs a SELECT COUNT(*) query.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override string BuildSelectCommandForCounting(QueryContext context)
        {
            MySqlQueryContext qContext = context as MySqlQueryContext;
            qContext.FixFilterValues();

            // The ?? guards only the AND test; a null FilterBy is then formatted as an empty
            // string.
            string filterBy = string.Format("{0} {1} {2}",
                m_where, m_where.Length > 0 && (qContext.FilterBy ?? "").Trim().Length > 0 ? "AND " : "", qContext.FilterBy);
            if (filterBy.Trim().Length > 0)
                return string.Format("SELECT COUNT(*) FROM {0} WHERE {1}", m_from, filterBy);
            else
                return string.Format("SELECT COUNT(*) FROM {0}", m_from);
        }                       
    }
}
