/*
 * Pages through the card records that a query context selects, keeping one page of records from
 * CardDB loaded at a time along with a 1-based page number and a 1-based position inside that
 * page. Each Refresh resets the page and position to 1 and loads the first page. The Move methods
 * change the position, and when it leaves the loaded page they query CardDB again for another
 * page. CurrentCardRecord and CurrentIndex read from the loaded set at the current position, so
 * callers move first and read afterwards.
 */
using System;

namespace ELBETO.AsureID.Data
{
    public class SimpleDbBrowser : ICardDBBrowser
    {
        /// <summary>
        /// The loaded page of records; Refresh, MoveToFirst and MoveToRecordPos clear the old set
        /// before replacing it.
        /// </summary>
        private CardRecordSet m_currRS = null;
        private CardDB m_cardRecordDB;
        private QueryContext m_qryContext;
        private int m_pageSize = 50000;
        /// <summary>
        /// Position inside the loaded page, not across the whole result; CurrentIndex returns it
        /// 0-based.
        /// </summary>
        private long m_curPos;
        private long m_curPage;

        public SimpleDbBrowser(CardDB asCardDB, QueryContext qryContext, int pageSize)
        {
            m_cardRecordDB = asCardDB;
            
            m_qryContext = qryContext;

            m_pageSize = pageSize;

            Refresh();            
        }

        public SimpleDbBrowser(CardDB asCardDB, QueryContext qryContext, int pageSize, bool performPhotoExistsQuery)
        {
            m_cardRecordDB = asCardDB;

            m_qryContext = qryContext;

            m_pageSize = pageSize;

            Refresh(performPhotoExistsQuery);
        }

        /// <summary>
        /// Clears the previous set, then loads from position 1 and passes the photo flag through to
        /// QueryDB.
        /// </summary>
        public void Refresh(bool performPhotoExistsQuery)
        {
            if (m_currRS != null)
                m_currRS.Clear();

            m_currRS = m_cardRecordDB.QueryDB(1, m_pageSize, m_qryContext, performPhotoExistsQuery);

            m_curPos = 1;
            m_curPage = 1;
        }

        /// <summary>
        /// Replaces the query context before reloading, so later moves use it.
        /// </summary>
        public void Refresh(QueryContext qryContext, bool performPhotoExistsQuery)
        {
            m_qryContext = qryContext;
            Refresh(performPhotoExistsQuery);
        }

        public void Refresh()
        {
            if (m_currRS != null)
                m_currRS.Clear();

            m_currRS = m_cardRecordDB.QueryDB(1, m_pageSize, m_qryContext);
            
            m_curPos = 1;
            m_curPage = 1;
        }

        public void Refresh(QueryContext qryContext)
        {
            m_qryContext = qryContext;

            Refresh();
        }

        /// <summary>
        /// Maps a 1-based overall position to its page: at 50 per page, position 50 gives page 1
        /// and position 51 gives 50/50+1 = 2.
        /// </summary>
        private long GetPageNumber(long position)
        {
            return (position - 1) / PageSize + 1;
        }

        public void MoveToFirst()
        {
            long recCount = GetCurrentRecordCount();

            m_curPos = 1;

            if (m_curPage == 1)
                return;

            m_curPage = 1;

            if (recCount > 0)
            {
                if (m_currRS != null)
                    m_currRS.Clear();

                m_currRS = m_cardRecordDB.QueryDB(m_curPage, PageSize, m_qryContext);
            }
        }

        public void MoveToNext()
        {
            // The records up to the end of the loaded page.
            long recCount = (m_curPage - 1) * PageSize + GetCurrentRecordCount();
            // Rounds up: 120 records at 50 per page gives 3 pages.
            long numPages = recCount % PageSize == 0 ? recCount / PageSize : recCount / PageSize + 1;

            if (m_curPos < PageSize)
            {
                ++m_curPos;
                // A step past the last loaded record is held on that record: with 20 records
                // loaded on page 3, position 21 becomes 120 - 100 = 20.
                if (m_curPos > recCount - (m_curPage - 1) * PageSize)
                    m_curPos = recCount - (numPages - 1) * PageSize;
            }
            else
            {
                // There is no further page to fetch when the query counts no record past this
                // page.
                if (m_cardRecordDB.GetCardRecordCount(m_qryContext) <= recCount)
                    return;

                // Reached only at the last slot of a page; leaving page 1 at 50 per page loads
                // from overall position 51.
                ++m_curPage;
                m_curPos = 1;

                m_currRS = m_cardRecordDB.QueryDB((m_curPage - 1) * PageSize + 1, PageSize, m_qryContext);
            }
        }

        public void MoveToPrevious()
        {
            long recCount = GetCurrentRecordCount();

            if (m_curPos > 1)
            {
                --m_curPos;
            }
            else
            {   
                // On the first record of the first page there is nowhere to go, so nothing
                // changes.
                if (m_curPage == 1)
                    return;
                    
                --m_curPage;

                m_currRS = m_cardRecordDB.QueryDB((m_curPage - 1) * PageSize + 1, PageSize, m_qryContext);
                // Lands on the last record of the newly loaded page.
                m_curPos = GetCurrentRecordCount();
            }
        }

        public void MoveToLast()
        {
            long recCount = GetCurrentRecordCount();
            // Counts pages from the loaded page's records, not from the query's total.
            long numPages = recCount % PageSize == 0 ? recCount / PageSize : recCount / PageSize + 1;

            if (m_curPage == numPages)
            {
                m_curPos = recCount - (numPages - 1) * PageSize;
            }
            else
            {
                 m_currRS = m_cardRecordDB.QueryDB(numPages, PageSize, m_qryContext);
                m_curPage = numPages;
                m_curPos = GetCurrentRecordCount();
            }
        }

        public void MoveToRecordPos(int newPos)
        {
            // Rejects positions below 1, and positions beyond both the loaded count and the
            // query's total; the total is only fetched when newPos exceeds the loaded count.
            if (newPos < 1 || (newPos > GetCurrentRecordCount() && newPos > m_cardRecordDB.GetCardRecordCount(m_qryContext)))
                return;

            if (m_curPage == GetPageNumber(newPos))
            {
                // Position 120 on page 3 at 50 per page gives offset 120 - 100 = 20.
                m_curPos = newPos - (m_curPage - 1) * PageSize;
            }
            else
            {
                m_curPage = GetPageNumber(newPos);
                if (m_currRS != null)
                    m_currRS.Clear();

                m_currRS = m_cardRecordDB.QueryDB((m_curPage - 1) * PageSize + 1, PageSize, m_qryContext);
                m_curPos = newPos - (m_curPage - 1) * PageSize;
            }
        }

        public bool IsAtBegin()
        {
            if (GetCurrentRecordCount() == 0)
                return true;
             return (m_curPage == 1 && m_curPos == 1);
        }
        
        public bool IsAtEnd()
        {
            long recCount = GetCurrentRecordCount();
            if (recCount == 0)
                return true;

            // True at the last slot of a full page or at or past the last loaded record.
            return (m_curPos >= PageSize || m_curPos >= recCount);
        }
        
        public ICardRecord CurrentCardRecord
        {
            get
            {
                try
                {
                    // Returns null for an unloaded or empty set or a position outside 1..PageSize,
                    // and also when the lookup throws.
                    if (m_currRS != null && m_curPos > 0 && m_curPos <= PageSize && m_currRS.CardRecords.Count > 0)
                    {
                        return m_currRS.CardRecords[Convert.ToInt32(m_curPos) - 1];
                    }
                    return null;
                }
                catch
                {
                    return null;
                }
            }
        }

        public CardRecordSet CurrentRecordSet
        {
            get
            {
                return m_currRS;
            }
        }

        public long GetRecordCount()
        {
            // Reads CardDB's CurrentRecordCount rather than counting the loaded page as
            // GetCurrentRecordCount does.
            return m_cardRecordDB.CurrentRecordCount;
        }

        public long GetCurrentRecordCount()
        {
            return m_currRS.CardRecords.Count;
        }

        public long CurrentIndex
        {
            get
            {
                return m_curPos - 1;
            }
        }

        public QueryContext QryContext
        {
            get
            {
                return m_qryContext;
            }

            set
            {
                // Setting the context does not reload; it applies from the next Refresh or page
                // query.
                m_qryContext = value;
            }
        }

        public int PageSize
        {
            get
            {
                // When the loaded page holds more records than the configured size, the loaded
                // count is used instead: 60 loaded with a size of 50 gives 60.
                if (GetCurrentRecordCount() > m_pageSize)
                    return (int)GetCurrentRecordCount();
                return m_pageSize;
            }
            set
            {
                m_pageSize = value;
            }
        }
    }
}
