/*
 * Builds the MySQL query text for paging through records and for finding records with or without a
 * photo. Both methods start from a MySqlQueryContext normalised with FixFilterValues. They join
 * the adapter's fixed m_where with the context's FilterBy, adding AND only when both are
 * non-empty. The browsing query appends LIMIT and OFFSET taken from a page start and size. The
 * photo query chooses between a PhotoExists flag column and a NULL test on the image column, and
 * caps the rows with LIMIT alone.
 */
using System;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// <summary>
        /// This override adds the "Limit" construct to the select command query so that
        /// a subset of the total number of records is returned.
        /// </summary>
        /// <param name="startIdx"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        protected override string BuildSelectCommandForBrowsing(
            long startIdx, long pageSize, QueryContext context, bool keysOnly, bool includeImages)
        {
            // With no context, a new default MySqlQueryContext stands in, so the code below always
            // has a context to read.
            MySqlQueryContext qContext = new MySqlQueryContext();
            if (context != null)
            {
                qContext = context as MySqlQueryContext;
                qContext.FixFilterValues();
            }
                

            // A negative start is a flag (read with images), its value the page start; the
            // OFFSET of the first page is 0.
            if (startIdx < 0)
                startIdx = -startIdx;
            // startIdx is one-based: a start of 21 with pageSize 20 gives LIMIT 20 OFFSET 20, and
            // a start of 0 or 1 both give OFFSET 0.
            long offset = Math.Max(startIdx - 1, 0);

            string sortBy = "";
            if (qContext.SortBy.Length > 0)
                sortBy = "ORDER BY " + qContext.SortBy;
            string groupBy = "";
            if (qContext.GroupBy.Length > 0)
                groupBy = "GROUP BY " + qContext.GroupBy;            
            // The three-slot format leaves spaces even when both parts are empty, which is why the
            // checks below trim it. For example, m_where "a=1" and FilterBy "b=2" give "a=1 AND
            // b=2".
            string filterBy = string.Format("{0} {1} {2}",
                                            m_where,
                                            m_where.Length > 0 && qContext.FilterBy.Trim().Length > 0 ? "AND " : "",
                                            qContext.FilterBy);
            // Slot 5 (GROUP BY) is placed before slot 4 (ORDER BY) because SQL requires that
            // clause order; slot 2 carries either the WHERE keyword or a blank.
            string format = "SELECT {0} FROM {1} {2} {3} {5} {4} LIMIT {6} OFFSET {7}";           

            string query = String.Empty;
            // The two branches differ only in the column list: m_selectWithImages versus m_select.
            if (includeImages)
            {
                if (filterBy.Trim().Length > 0)
                    query = string.Format(format, 
                        m_selectWithImages, m_from, " WHERE ", filterBy, sortBy, groupBy, pageSize, offset);
                else
                    query = string.Format(format, 
                        m_selectWithImages, m_from, " ", filterBy, sortBy, groupBy, pageSize, offset);
            }
            else
            {
                if (filterBy.Trim().Length > 0)
                    query = string.Format(format, 
                        m_select, m_from, " WHERE ", filterBy, sortBy, groupBy, pageSize, offset);
                else
                    query = string.Format(format, 
                        m_select, m_from, " ", filterBy, sortBy, groupBy, pageSize, offset);
            }
            return query;
        }

        /// <summary>
        /// Constructs a custom SELECT statement that queries for a photo that either exists or does not exist.
        /// The clauses constructed by this method filter for the PhotoExists column and for a photo itself.
        /// </summary>
        /// <param name="keyFieldName"></param>
        /// <param name="tableName"></param>
        /// <param name="imageFieldName"></param>
        /// <param name="context"></param>
        /// <param name="startId"></param>
        /// <param name="pageSize"></param>
        /// <param name="photoDoesNotExistQuery"></param>
        /// <returns></returns>
        protected override string BuildSelectCommandForPhotoExits(
            string keyFieldName, string tableName, string imageFieldName, QueryContext context,
            long startId, long pageSize, bool photoDoesNotExistQuery)
        {
            MySqlQueryContext qContext = new MySqlQueryContext();
            if (context != null)
            {
                qContext = context as MySqlQueryContext;
                qContext.FixFilterValues();
            }            
            
            string filterBy = string.Format("{0} {1} {2}",
                m_where, m_where.Length > 0 && qContext.FilterBy.Trim().Length > 0 ? "AND " : "", qContext.FilterBy);

            string query;

            if (filterBy.Trim().Length > 0)
            {
                // When the select adapter's first table mapping has a PhotoExists column, that
                // flag decides, and a NULL flag counts as no photo. Otherwise the image column
                // itself is tested for NULL.
                if (m_selectAdapter.TableMappings[0].ColumnMappings.Contains("PhotoExists"))
                {
                    if (photoDoesNotExistQuery)
                        query = "SELECT {0} FROM {1} WHERE (PhotoExists=0 OR PhotoExists IS NULL) AND {3} LIMIT {4}";
                    else
                        query = "SELECT {0} FROM {1} WHERE PhotoExists=1 AND {3} LIMIT {4}";
                }
                else
                    if (photoDoesNotExistQuery)
                        query = "SELECT {0} FROM {1} WHERE {2} IS NULL AND {3} LIMIT {4}";
                    else
                        query = "SELECT {0} FROM {1} WHERE {2} IS NOT NULL AND {3} LIMIT {4}";
                // imageFieldName fills slot 2 even in the PhotoExists formats that never use it;
                // string.Format ignores unused arguments.
                return string.Format(query, keyFieldName, m_from, imageFieldName, filterBy, pageSize);
            }
            else
            {
                if (m_selectAdapter.TableMappings[0].ColumnMappings.Contains("PhotoExists"))
                {
                    if (photoDoesNotExistQuery)
                        query = "SELECT {0} FROM {1} WHERE (PhotoExists=0 OR PhotoExists IS NULL) LIMIT {3}";
                    else
                        query = "SELECT {0} FROM {1} WHERE PhotoExists=1 LIMIT {3}";
                }
                else
                {
                    if (photoDoesNotExistQuery)
                        query = "SELECT {0} FROM {1} WHERE {2} IS NULL LIMIT {3}";
                    else
                        query = "SELECT {0} FROM {1} WHERE {2} IS NOT NULL LIMIT {3}";
                }
                // Without a filter, pageSize moves to slot 3, so these formats use LIMIT {3}
                // rather than {4}.
                return string.Format(query, keyFieldName, m_from, imageFieldName, pageSize);
            } 
        }
    }
}
