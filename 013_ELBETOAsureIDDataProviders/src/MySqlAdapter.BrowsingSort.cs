/*
 * Turns the query context's sort criteria into a MySQL sort column list and stores it on the
 * context, but only when the sorting has changed. Each dataset column name is mapped to its source
 * column through the select adapter's first table mapping.
 */
using System.Data;
using System.Data.Common;
using System.Text;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// <summary>
        /// This builds the sorting criteria for a browsing/paging session.  Given the sorting criteria
        /// from the QueryContext, it will construct the sorting phrase.
        /// </summary>
        /// <param name="context">A QueryContext object that contains the sorting criteria.</param>
        protected override void BuildSortingForBrowsing(QueryContext context)
        {
            MySqlQueryContext qContext = context as MySqlQueryContext;
            qContext.FixFilterValues();
           
            System.Text.StringBuilder sortBy = new StringBuilder("", 255);        
            if (qContext.SortingHasChanged)
            {
                DataTableMapping tabMapping = m_selectAdapter.TableMappings[0];
                for (int i = 0; i < qContext.SortingItems.Count; i++)
                {
                    SortCriteria crit = qContext.SortingItems[i];
                    // A criterion whose field has no mapped column gives -1 and is skipped.
                    int colidx = tabMapping.ColumnMappings.IndexOfDataSetColumn(crit.Field);
                    if (colidx >= 0)
                    {
                        string comma = sortBy.Length > 0 ? "," : "";
                        string fieldName = tabMapping.ColumnMappings[colidx].SourceColumn;
                        // Each entry is a comma, the column and the direction text. The first
                        // entry gets an empty comma, so the finished string starts with a space.
                        sortBy.AppendFormat("{0} {1} {2}", comma, fieldName, crit.Direction.ToString());
                    }                    
                }
                qContext.SortBy = sortBy.ToString();
            }
        }
    }
}
