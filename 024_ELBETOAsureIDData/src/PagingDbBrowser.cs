/*
 * Browses the results of a card query one record at a time while holding at most three pages in
 * memory: the previous, current and next record sets. The position is kept as a page number and a
 * 1-based position within that page. The Move methods shift the three sets when crossing a page
 * boundary and load missing neighbours through CardDB.QueryDB. Adjacent pages are fetched on a
 * worker thread that is joined at once, so each move returns only after its load. Record totals
 * come from CardDB.CurrentRecordCount, and PageSize grows to the current set's size when that
 * exceeds the configured value.
 */
using System;
using System.Threading;

namespace ELBETO.AsureID.Data
{
  public class PagingDbBrowser : ICardDBBrowser
  {
    private CardDB m_cardRecordDB;
    private QueryContext m_qryContext;
	  private long m_curPos;
    private long m_curPage;
    private CardRecordSet m_prevRS = null;
    private CardRecordSet m_currRS = null;
    private CardRecordSet m_nextRS = null;
    private int m_pageSize = 50000;

    /// <summary>
    /// Loads records from 1 and, when the count exceeds the page size, preloads the next page; with
    /// a page size of 50 that page starts at record 51.
    /// </summary>
    public PagingDbBrowser(CardDB asCardDB, QueryContext qryContext, int pageSize)
    {
      m_cardRecordDB = asCardDB;
      m_qryContext = qryContext;
      m_pageSize = pageSize;
      m_prevRS = null;
      m_currRS = m_cardRecordDB.QueryDB(1, m_pageSize, m_qryContext);
      long recordCount = GetRecordCount();
      if (recordCount > m_pageSize)
        LoadPage(m_nextRS, (long)(m_pageSize + 1));
      m_curPos = 1;
      m_curPage = 1;
    }

    /// <summary>
    /// Both branches end in an overload that reloads page 1. True requests the photo-exists query
    /// for that page, but the preloaded next page goes through PageFetcher, which never passes the
    /// flag.
    /// </summary>
    public void Refresh(QueryContext qryContext, bool performPhotoExistsQuery)
    {
      m_qryContext = qryContext;

      if (performPhotoExistsQuery)
        Refresh(performPhotoExistsQuery);
      else
        Refresh();
    }

    public void Refresh(bool performPhotoExistsQuery)
    {
      // Neighbouring pages are dropped and the current set cleared before page 1 is queried again,
      // and the position returns to the start.
      m_prevRS = null;
      m_nextRS = null;
      if (m_currRS != null)
        m_currRS.Clear();
      m_currRS = m_cardRecordDB.QueryDB(1, m_pageSize, m_qryContext, performPhotoExistsQuery);
      long recordCount = GetRecordCount();
      m_curPos = 1;
      m_curPage = 1;
      if (recordCount > m_pageSize)
        LoadPage(m_nextRS, (long)(m_pageSize + 1));
    }

    public void Refresh()
    {
      m_prevRS = null;
      if (m_currRS != null)
        m_currRS.Clear();
      m_nextRS = null;
      m_currRS = m_cardRecordDB.QueryDB(1, m_pageSize, m_qryContext);
      long recordCount = GetRecordCount();
      m_curPos = 1;
      m_curPage = 1;
      if (recordCount > m_pageSize)
        LoadPage(m_nextRS, (long)(m_pageSize + 1));
    }

    public void Refresh(QueryContext qryContext)
    {
      m_qryContext = qryContext;
      Refresh();
    }

    /// <summary>
    /// Inside this method, m_prevRS refers to the parameter, not the field. The worker thread is
    /// joined, so this returns after the page has loaded.
    /// </summary>
    private void LoadPage(CardRecordSet m_prevRS, long startIdx)
    {
      // The fetcher decides from startIdx alone whether the result becomes the previous or the
      // next page.
      PageFetcher fetcher = new PageFetcher(this, m_prevRS, startIdx);
      Thread worker = new Thread(new ThreadStart(fetcher.Fetch));
      worker.Start();
      worker.Join();
    }

    /// <summary>
    /// Maps a 1-based record position to its page: with 50 per page, position 50 is on page 1 and
    /// position 51 is on page 2.
    /// </summary>
    private long GetPageNumber(long position)
    {
      return ((position - 1) / PageSize) + 1;
    }

    #region ICardDBBrowser Members

    public void MoveToFirst()
    {
		// count is the size of the current set before any shifting. From page 2, the previous page
		// already loaded becomes current without a query.
		long count = GetCurrentRecordCount();
      m_curPos = 1;
      if (m_curPage == 1) return;
      else if (m_curPage == 2)
      {
        m_curPage = 1;
        if (m_nextRS != null)
          m_nextRS.Dispose();
        m_nextRS = m_currRS;
        m_currRS = m_prevRS;
        m_prevRS = null;
      }
      else if (m_curPage == 3)
      {
        // From page 3, the loaded page 2 becomes the next page when the current set holds more
        // than a page. m_curPage is 1 here, so the query starts at record 1.
        m_curPage = 1;
        if (m_currRS != null)
          m_currRS.Dispose();
        if (m_nextRS != null)
          m_nextRS.Dispose();
        if (count > 0)
        {
          if (m_currRS != null)
            m_currRS.Clear();
          m_currRS = m_cardRecordDB.QueryDB(m_curPage, PageSize, m_qryContext);
        }
        m_nextRS = count > PageSize ? m_prevRS : null;
        m_prevRS = null;
      }
      else
      {
        // From page 4 onward no loaded page is reusable, so all sets are dropped, page 1 is
        // queried and page 2 is preloaded when needed.
        m_curPage = 1;
        if (m_prevRS != null)
        {
          m_prevRS.Dispose();
          m_prevRS = null;
        }
        if (m_currRS != null)
          m_currRS.Dispose();
        if (m_nextRS != null)
          m_nextRS.Dispose();
        m_prevRS = null;
        if (count > 0)
        {
          if (m_currRS != null)
            m_currRS.Clear();
          m_currRS = m_cardRecordDB.QueryDB(m_curPage, PageSize, m_qryContext);
        }
        if (count > PageSize)
        {
          LoadPage(m_nextRS, (long)(PageSize + 1));
        }
      }
    }

    public void MoveToNext()
    {
			long count = GetRecordCount();
      // maxPageNo is the count divided by the page size, rounded up: 120 records at 50 per page
      // give 3 pages.
      long maxPageNo = count % PageSize == 0 ? count / PageSize : (count / PageSize) + 1;
      if (m_curPos < PageSize)
      {
        m_curPos++;
        // Moving past the page's last record pulls the position back to the last page's record
        // count. With 120 records at 50 per page, moving from 20 to 21 on page 3 leaves it at 20.
        if (m_curPos > count - (m_curPage - 1) * PageSize)
          m_curPos = count - (maxPageNo - 1) * PageSize;
      }
      else
      {
        // At the end of a full page, the browser advances only if a later page exists. The
        // previous set is released, current becomes previous and next becomes current, and the
        // following page is preloaded if records remain.
        if (m_curPage >= maxPageNo) return;
        if (count < PageSize) return; // no more records
        m_curPage++;
        m_curPos = 1;
        if (m_prevRS != null)
          m_prevRS.Dispose();
        m_prevRS = m_currRS;
        m_currRS = m_nextRS;
        long nextPage = m_curPage + 1;
        if ((nextPage - 1) * PageSize < count)
          LoadPage(m_nextRS, (nextPage - 1) * PageSize + 1);
      }
    }

    public void MoveToPrevious()
    {
			long count = GetCurrentRecordCount();
      if (m_curPos > 1)
      {
        m_curPos--;
      }
      else
      {
        // Moving back from position 1, the sets shift the other way and the position lands on the
        // last slot of a full page. The page before the new current one is then loaded from record
        // (page - 2) * PageSize + 1.
        if (m_curPage == 1) return;
        if (m_nextRS != null)
          m_nextRS.Dispose();
        m_nextRS = m_currRS;
        m_currRS = m_prevRS;
        m_curPage--;
        m_curPos = PageSize;
        if (m_curPage > 1)
          LoadPage(m_prevRS, (m_curPage - 2) * PageSize + 1);
        else
          m_prevRS = null;
      }
    }

    public void MoveToLast()
    {
      long count = GetRecordCount();
      long maxPageNo = count % PageSize == 0 ? count / PageSize : (count / PageSize) + 1;
      // On the last page only the position moves, to the last page's record count; for 120 records
      // at 50 per page that is 20.
      if (m_curPage == maxPageNo)
      {
        m_curPos = count - (maxPageNo - 1) * PageSize;
      }
      else
      {
        // From the second-to-last page, the loaded next page becomes current. From further back,
        // the last page is queried directly and the page before it is preloaded.
        if (m_curPage == maxPageNo - 1)
        {
          if (m_prevRS != null)
            m_prevRS.Dispose();
          m_prevRS = m_currRS;
          m_currRS = m_nextRS;
          m_nextRS = null;
        }
        else if (m_curPage == (maxPageNo - 1))
        {
          if (m_prevRS != null)
            m_prevRS.Dispose();
          if (m_currRS != null)
            m_currRS.Dispose();
          m_prevRS = m_nextRS;
          if (m_currRS != null)
            m_currRS.Clear();
          m_currRS = m_cardRecordDB.QueryDB(maxPageNo, PageSize, m_qryContext);
          m_nextRS = null;
        }
        else
        {
          if (m_prevRS != null)
            m_prevRS.Dispose();
          if (m_currRS != null)
            m_currRS.Dispose();
          if (m_nextRS != null)
            m_nextRS.Dispose();
          if (m_currRS != null)
            m_currRS.Clear();
          m_currRS = m_cardRecordDB.QueryDB((maxPageNo - 1) * PageSize + 1, PageSize, m_qryContext);
          m_curPage = maxPageNo;
          LoadPage(m_prevRS, (maxPageNo - 2) * PageSize + 1);
          m_nextRS = null;
        }
        m_curPage = maxPageNo;
        m_curPos = count - (maxPageNo - 1) * PageSize;
      }
    }

		public void MoveToRecordPos(int newPos)
		{
      // newPos is 1-based. Values below 1, or past both the loaded records and the query's count,
      // are ignored without an error.
      if (newPos < 1 || (newPos > GetCurrentRecordCount() && newPos > m_cardRecordDB.GetCardRecordCount(m_qryContext))) return;
			// A target on the current page only changes the position. Otherwise the target page is
			// queried and both neighbours are dropped without preloading; with 50 per page,
			// position 75 means page 2, position 25.
			if (m_curPage == GetPageNumber(newPos))
			{
				m_curPos = newPos - ((m_curPage - 1) * PageSize);
			}
			else
			{
				m_curPage = GetPageNumber(newPos);
        if (m_currRS != null)
          m_currRS.Clear();
				m_currRS = m_cardRecordDB.QueryDB((m_curPage - 1) * PageSize + 1, PageSize, m_qryContext);
				m_curPos = newPos - ((m_curPage - 1) * PageSize);
				if (m_nextRS != null)
				{
					m_nextRS.Dispose();
					m_nextRS = null;
				}
				if (m_prevRS != null)
				{
					m_prevRS.Dispose();
					m_prevRS = null;
				}
			}
		}

    /// <summary>
    /// An empty current set counts as being at both the beginning and the end.
    /// </summary>
    public bool IsAtBegin()
    {
			long count = GetCurrentRecordCount ();
			if (count == 0) return true;
      return (m_curPage == 1 && m_curPos == 1);
    }

		public bool IsAtEnd()
		{
			long count = GetCurrentRecordCount ();
			if (count == 0) return true;
			// The absolute position, page offset plus position, is compared against
			// CardDB.CurrentRecordCount.
			return ((m_curPage - 1) * PageSize + m_curPos >= GetRecordCount());
		}

    public ICardRecord CurrentCardRecord
    {
			get
			{
        try
        {
					// The 1-based position becomes a 0-based list index. An out-of-range position,
					// or any exception while reading, yields null.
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
			return m_cardRecordDB.CurrentRecordCount;
		}

		public long GetCurrentRecordCount()
		{
			return m_currRS.CardRecords.Count;
		}

		/// <summary>
		/// Zero-based within the current page, not across the whole result.
		/// </summary>
		public long CurrentIndex
		{
			get
			{
				return (m_curPos - 1);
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
        m_qryContext = value;
      }
    }

    public int PageSize
    {
      get
      {
        // The configured size applies unless the current set holds more records, so 50 configured
        // with 60 loaded gives 60. The getter reads m_currRS, so it needs a current set.
        if (GetCurrentRecordCount() > m_pageSize)
          return (int)GetCurrentRecordCount();
        else
          return m_pageSize;
      }
      set
      {
        m_pageSize = value;
      }
    }

    internal class PageFetcher
    {
      private PagingDbBrowser m_browser;
      private CardRecordSet m_rs;
      private long m_startIdx;

      internal PageFetcher(PagingDbBrowser browser, CardRecordSet recordSet, long startIdx)
      {
        m_browser = browser;
        m_rs = recordSet;
        m_startIdx = startIdx;
      }

      internal void Fetch()
      {
        // The fetched page replaces the stored record set. A start at or before the last record of
        // the page before the current one goes to the previous slot, and any other start goes to
        // the next slot. On page 3 with 50 per page, start 51 goes to previous and start 151 to
        // next.
        m_rs = m_browser.m_cardRecordDB.QueryDB(m_startIdx, m_browser.PageSize, m_browser.QryContext);
        if (m_startIdx <= (m_browser.m_curPage - 1) * m_browser.PageSize)
          m_browser.m_prevRS = m_rs;
        else
          m_browser.m_nextRS = m_rs;
      }
    }

    #endregion
  }
}
