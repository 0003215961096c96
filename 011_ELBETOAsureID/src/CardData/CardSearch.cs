/*
 * Searches card templates, data views or both for one string or date value, collecting every
 * matching field value as a row in a shared results table. For each template or view it builds an
 * Or-combined filter query, opens a CardDatabase and checks every field of every record in memory
 * against the value. After each item it raises IncrementalSearchResult with that item's matches,
 * the fraction done and status flags. One counter of finished items, templates first and then
 * views, is the resume point. PauseAsync sets a flag the loop checks before each item, and
 * ResumeSearch carries on from the counter with the same lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using Global = ELBETO.AsureID.Common.Global;
using ELBETO.AsureID.Core.Properties;


namespace ELBETO.AsureID.CardData
{
    /// <summary>
    /// 
    /// </summary>
    public class CardSearch
    {
        /// <summary>
        /// Chooses which name lists StartSearch walks; TemplatesAndDataViews runs every template
        /// before any data view.
        /// </summary>
        public enum SearchType
        {
            Template,
	        DataView,
            TemplatesAndDataViews
        }
        /// <summary>
        /// Equals matches the whole value and Contains a substring; both compare lower-cased text
        /// in memory, and Contains becomes a %value% Like pattern in the query filters.
        /// </summary>
        public enum CardSearchOperator
        {
            Equals,
            Contains
        }

        /// <summary>
        /// Localized text written into the Type column of each result row that came from a
        /// template.
        /// </summary>
        public static string SEARCH_TYPE_COLUMN_NAME_TEMPLATE
        {
            get
            {
                return Resources.GlobalFindTemplate;
            }
        }

        public static string SEARCH_TYPE_COLUMN_NAME_DATA_VIEW
        {
            get
            {
                return Resources.GlobalFindDataView;
            }
        }

        /// <summary>
        /// The search methods return Completed or Paused alone, but the event combines them:
        /// Completed or InProgress, with Paused and Error OR-ed in when they apply.
        /// </summary>
        [Flags ]
        public enum SearchStatus
        {
            InProgress = 1,
            Completed = 2,
            Paused = 4,
            Error = 8
        } ;

        /// <summary>
        /// Opens the application database before any template or view is read. Both lists start
        /// empty, so a first StartSearch loads every name. The results table is made once here, and
        /// every search on this instance adds rows to it.
        /// </summary>
        public CardSearch()
        {
            ELBETO.AsureID.AppData.DA.Database.Open();
            TemplateSearchList = new List<String>();
            DataViewSearchList = new List<String>();
            _searchResultsTable = CreateResultsTable();
        }

        #region events
        /// <summary>
        /// resultsList holds only the last item's matches. percentComplete is a fraction from 0 to
        /// 1: 3 items done of 12 gives 0.25. errorMessage is empty on success, otherwise the item
        /// name, a blank line and the exception message.
        /// </summary>
        [Serializable]
        public delegate void IncrementalSearchResultDelegate
        (
            List<Object[]> resultsList,
            double percentComplete,
            SearchStatus status,
            String errorMessage
        );

        /// <summary>
        /// Raised on the thread running the search, once per finished item, and only when there are
        /// subscribers.
        /// </summary>
        public event IncrementalSearchResultDelegate IncrementalSearchResult;
        /// <summary>
        /// Written by PauseAsync, possibly from another thread, and read by the search loops when
        /// they stop.
        /// </summary>
        private volatile EventHandler _searchPausedNotification;
        #endregion

        #region properties

        /// <summary>
        /// A null or empty list at StartSearch is replaced by all template names. In combined
        /// searches its Count also marks where data view indexes begin in the shared counter.
        /// </summary>
        public List<String> TemplateSearchList
        {
            get;
            set;
        }
        public List<String> DataViewSearchList
        {
            get;
            set;
        }

        /// <summary>
        /// True only while StartSearch or ResumeSearch runs; also false again after a search stops
        /// at a pause.
        /// </summary>
        public bool SearchInProgress
        {
            get;
            private set;
        }

        /// <summary>
        /// Volatile because PauseAsync may set it from another thread while the loop reads it
        /// before each item.
        /// </summary>
        private volatile bool _searchPaused = false;
        public bool SearchPaused
        {
            get
            {
                return _searchPaused;
            }
            private set
            {
                _searchPaused = value;
            }
        }
        /// <summary>
        /// Kept so ResumeSearch runs the same kind of search that StartSearch began.
        /// </summary>
        private volatile SearchType _searchType = SearchType.Template;
        /// <summary>
        /// Its runtime type picks the mode: a string gives text and number matching, a DateTime
        /// gives day matching. Any other value adds no filters and makes PerformQuery skip every
        /// field, so nothing matches.
        /// </summary>
        private object _searchValue = string.Empty;
        public object SearchValue
        {
            get
            {
                return _searchValue;
            }
            set
            {
                _searchValue = value;
            }
        }

        private DateTime _searchDate = DateTime.Now;

        private CardSearchOperator _searchOperator = CardSearchOperator.Equals;
        public CardSearchOperator SearchOperator
        {
            get
            {
                return _searchOperator;
            }
            set
            {
                _searchOperator = value;
            }
        }

        public bool IsStringSearch
        {
            get
            {
                return SearchValue != null && SearchValue is string;
            }
        }
        public bool IsDateSearch
        {
            get
            {
                return SearchValue != null && SearchValue is DateTime;
            }
        }

        /// <summary>
        /// Empty when the search value is not a string, so string filters built from it never see
        /// null.
        /// </summary>
        private string SearchString
        {
            get
            {
                return IsStringSearch ? (SearchValue as string) : string.Empty;
            }
        }

        /// <summary>
        /// Falls back to today when the search value is not a DateTime.
        /// </summary>
        private DateTime SearchDate
        {
            get
            {
                return IsDateSearch ? (DateTime)SearchValue : DateTime.Today;
            }
        }

        private DataTable _searchResultsTable = null;

        #endregion

        #region private member variables
        /// <summary>
        /// Items finished so far, counting templates before views in combined searches. It is both
        /// the progress numerator and the index each loop restarts from.
        /// </summary>
        private int _searchCounter = 0;
        /// <summary>
        /// Total items of the current search; with 3 templates and 2 views it is 5.
        /// </summary>
        private int _numSearchItems = 0;
        #endregion

        #region public methods

        /// <summary>
        /// Runs the whole search synchronously and returns the shared table. If a pause cuts it
        /// short, the table holds only the rows found so far, and ResumeSearch continues. The
        /// counter and pause flag are reset first, so a new start never resumes an earlier search.
        /// </summary>
        public DataTable StartSearch(object searchValue, SearchType searchType)
        {
            _searchType = searchType;
            _numSearchItems = 0;
            _searchCounter = 0;
            SearchPaused = false;
            SearchInProgress = true;
            SearchValue = searchValue;
            switch (searchType)
            {
                case SearchType.Template:
                    // The loaded list is stored back in the property, so ResumeSearch walks the
                    // same names.
                    TemplateSearchList = TemplateSearchList == null || TemplateSearchList.Count == 0 ? GetTemplateNameList() : TemplateSearchList;
                    _numSearchItems = TemplateSearchList.Count;
                    SearchTemplates(TemplateSearchList);
                    break;
                case SearchType.DataView:
                    DataViewSearchList = DataViewSearchList == null || DataViewSearchList.Count == 0 ? GetDataViewNameList() : DataViewSearchList;
                    _numSearchItems = DataViewSearchList.Count;
                    SearchDataViews(DataViewSearchList);
                    break;
                case SearchType.TemplatesAndDataViews:
                    TemplateSearchList = TemplateSearchList == null || TemplateSearchList.Count == 0 ? GetTemplateNameList() : TemplateSearchList;
                    DataViewSearchList = DataViewSearchList == null || DataViewSearchList.Count == 0 ? GetDataViewNameList() : DataViewSearchList;
                    _numSearchItems = TemplateSearchList.Count + DataViewSearchList.Count;
                    // A Paused result means the template loop stopped midway; the views then wait
                    // for ResumeSearch.
                    if (SearchTemplates(TemplateSearchList) != SearchStatus.Paused)
                    {
                        SearchDataViews(DataViewSearchList);
                    }
                    break;
            }
            SearchInProgress = false;
            return _searchResultsTable;
        }
        /// <summary>
        /// If items remain and no pause is pending, the handler is kept for the loop to call when
        /// it stops. Otherwise, already paused or nothing left, the handler runs at once on the
        /// caller's thread.
        /// </summary>
        public void PauseAsync(EventHandler PauseNotification)
        {
            if (!SearchPaused && _searchCounter < _numSearchItems)
            {
                // Called by the search loop at its next pause check, on the thread that runs the
                // search. Stored before the flag is set, so a loop that sees the flag finds it.
                _searchPausedNotification = PauseNotification;
                SearchPaused = true;
            }
            else
            {
                if (PauseNotification != null)
                {
                    PauseNotification(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Clears the pause and continues from _searchCounter over the stored lists. Example with 3
        /// templates and 2 views paused after 4 items: the counter is 4, not below 3, so templates
        /// are skipped and views restart at index 4 - 3 = 1.
        /// </summary>
        public DataTable ResumeSearch()
        {
            SearchInProgress = true;
            SearchPaused = false;
            switch (_searchType)
            {
                case SearchType.Template:
                    SearchTemplates(TemplateSearchList);
                    break;
                case SearchType.DataView:
                    SearchDataViews(DataViewSearchList);
                    break;
                case SearchType.TemplatesAndDataViews:
                    // Starts as InProgress so that when every template is already done, the data
                    // views still run.
                    SearchStatus status = SearchStatus.InProgress;
                    if (_searchCounter < TemplateSearchList.Count)
                    {   
                        status=SearchTemplates(TemplateSearchList);
                    }
                    if (status != SearchStatus.Paused)
                    {
                        SearchDataViews(DataViewSearchList);
                    }
                    break;
            }
            SearchInProgress = false;
            return _searchResultsTable;
        }

        /// <summary>
        /// One name per template, in the order DA.Template.GetList gives them.
        /// </summary>
        public static List<String> GetTemplateNameList()
        {
            List<String> templateList = new List<String>();
            List<AppData.Template> templates = ELBETO.AsureID.AppData.DA.Template.GetList();
            foreach (AppData.Template template in templates)
            {
                templateList.Add(template.Name);
            }
            return templateList;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Each view is opened, queried if its template has fields, counted and reported. An
        /// exception from one view is caught, the view is counted and reported with its name and
        /// message, and the loop goes on.
        /// </summary>
        SearchStatus SearchDataViews(List<String> dataViewSearchList)
        {
            QueryContext queryContext = null;
            DataFieldManager dataFieldManager = null;
            CardDatabase cardDatabase = null;

            // In combined searches the shared counter already includes every template, so it is
            // offset to a view index: counter 4 with 3 templates starts at view 1.
            int searchItemCounter = _searchType == SearchType.TemplatesAndDataViews ? _searchCounter - TemplateSearchList.Count : _searchCounter;
            for (int i = searchItemCounter; i < dataViewSearchList.Count; i++)
            {
                List<Object[]> searchResults = new List<Object[]>(0);
                string dataViewName = dataViewSearchList[i];
                try
                {
                    // Checked before any work on an item, so an item already under way finishes
                    // first. The counter is not advanced here, so a resume starts at this same
                    // view.
                    if (SearchPaused)
                    {
                        if (_searchPausedNotification != null)
                        {
                            _searchPausedNotification(this, EventArgs.Empty);
                        }
                        return SearchStatus.Paused;
                    }

                    DataView Asdataview = DataView.Open(dataViewName);
                    if (Asdataview != null)
                    {
                        cardDatabase = new CardDatabase(Asdataview);
                        CardTemplate cardTemplate = cardDatabase.CardTemplate;

                        // Views whose template has no data fields are counted but never queried.
                        if (cardTemplate.DataFieldManager.Count > 0)
                        {
                            dataFieldManager = cardTemplate.DataFieldManager;
                            queryContext = CreateQueryContext(dataFieldManager);
                            searchResults = PerformQuery(cardDatabase, queryContext, dataFieldManager, dataViewName, SearchType.DataView);
                        }
                    }
                    // A view that cannot be opened is counted and reported too, with no results.
                    _searchCounter++;
                    GenerateIncrementalSearchResultsEvent(searchResults, string.Empty);
                }
                catch (Exception e)
                {
                    _searchCounter++;
                    GenerateIncrementalSearchResultsEvent(searchResults, dataViewName + "\n\n" + e.Message);
                }
            }
            return SearchStatus.Completed;
        }

        /// <summary>
        /// Templates come first in every search, so the shared counter is used directly as the
        /// starting index. Errors are caught per template, like the data view loop.
        /// </summary>
        SearchStatus SearchTemplates(List<String> templateSearchList)
        {
            QueryContext queryContext = null;
            DataFieldManager dataFieldManager = null;
            CardDatabase cardDatabase = null;

            for (int i = _searchCounter; i < templateSearchList.Count; i++)
            {
                List<Object[]> searchResults = new List<Object[]>(0);
                string templateName = templateSearchList[i];
                try
                {
                    if (SearchPaused)
                    {
                        if (_searchPausedNotification != null)
                        {
                            _searchPausedNotification(this, EventArgs.Empty);
                        }
                        return SearchStatus.Paused;
                    }
                    string state;
                    CardTemplate cardTemplate = CardTemplate.Open(templateName, false, true, out state, false);
                    if (cardTemplate.DataFieldManager.Count > 0)
                    {
                        cardDatabase = new CardDatabase(cardTemplate,false,null);
                        dataFieldManager = cardTemplate.DataFieldManager;
                        queryContext = CreateQueryContext(dataFieldManager);
                        searchResults = PerformQuery(cardDatabase, queryContext, dataFieldManager, templateName, SearchType.Template);
                    }
                    _searchCounter++;
                    GenerateIncrementalSearchResultsEvent(searchResults, string.Empty);
                }
                catch (Exception e)
                {
                    _searchCounter++;
                    // An exception whose message equals the CreateCardRecordTableFailed resource
                    // is reported with an empty error text, so it carries no Error flag; any other
                    // message is shown with the template's name.
                    if (e.Message != Resources.CreateCardRecordTableFailed)
                    {
                        GenerateIncrementalSearchResultsEvent(searchResults, templateName + "\n\n" + e.Message);
                    }
                    else
                    {
                        GenerateIncrementalSearchResultsEvent(searchResults, string.Empty);
                    }
                }
            }
            return SearchStatus.Completed;
        }

        /// <summary>
        /// Completed is set only when the counter reaches the total, for example 5 of 5 with
        /// fraction 1.0. Paused is added whenever a pause is pending, even on an item that
        /// finished, and Error whenever there is error text.
        /// </summary>
        void GenerateIncrementalSearchResultsEvent(List<Object[]> incrementalResults, String errorString)
        {
            if (IncrementalSearchResult != null)
            {
                SearchStatus status = _searchCounter == _numSearchItems ? SearchStatus.Completed : SearchStatus.InProgress;
                if (SearchPaused)
                {
                    status |= SearchStatus.Paused;
                }
                if (!String.IsNullOrEmpty(errorString))
                {
                    status |= SearchStatus.Error;
                }
                IncrementalSearchResult(incrementalResults, ((double)_searchCounter / (double)_numSearchItems), status, errorString);
            }
        }

        /// <summary>
        /// Opens the database with the query context, walks every record and tests each field
        /// against the search value. Each match goes to the returned list and the shared table.
        /// Global.MaxQueryRecords is a static setting, so its change here holds for the whole call.
        /// </summary>
        List <Object[]> PerformQuery(CardDatabase cardDatabase, QueryContext queryContext, DataFieldManager dataFieldManager, String name, SearchType searchType)
        {
            int defaultMaxRecords = Global.MaxQueryRecords;
            // When fields span tables the filtered context is swapped for an empty one and the
            // record limit lifted, so all records are read and matching happens only in memory.
            if (IsMultiTable(dataFieldManager))
            {
                queryContext = new QueryContext();
				Global.MaxQueryRecords = int.MaxValue;
            }
            try
            {
                // Date searches drop every filter, so all records come back and days are compared
                // below; date filters from CreateQueryContext never reach the query.
                if (IsDateSearch)
                {
                    queryContext.FilterItems.Clear();
                }
                cardDatabase.Open(queryContext);
                cardDatabase.MoveToFirstRecord();
                // Capacity is clamped to int.MaxValue so the cast of the record count to int
                // cannot overflow.
                List<Object[]> results = new List<object[]>((int)(cardDatabase.RecordCount > int.MaxValue ? int.MaxValue : cardDatabase.RecordCount));
                while (true)
                {
                    if (cardDatabase.CurrentCardRecord != null)
                    {
                        foreach (ITemplateField field in dataFieldManager)
                        {
                            // Internal fields are skipped unless they are listed among the system
                            // fields.
                            if (field.IsInternal && !Global.SystemFields.Contains(field.Name))
                            {
                                //skip internal fields
                                continue;
                            }
                            else
                            {
                                object o = field.GetRawValue(dataFieldManager); 
                                if (o != null)
                                {
                                    bool isSkipRecord = false;
                                    // Text and Number64 values are compared as lower-cased
                                    // strings. Contains "smi" matches "Smith", Equals "smith"
                                    // matches "SMITH", and Contains "234" matches the number
                                    // 12345.
                                    if (IsStringSearch && (field.FieldType == DataFieldType.Text || field.FieldType == DataFieldType.Number64))
                                    {
                                        string data = field.GetRawValue(dataFieldManager).ToString().ToLower();
                                        string searchValue = SearchString.ToLower();
                                        switch (SearchOperator)
                                        {
                                            case CardSearchOperator.Contains:
                                                isSkipRecord = !data.Contains(searchValue);
                                                break;
                                            case CardSearchOperator.Equals:
                                                isSkipRecord = (data != searchValue);
                                                break;
                                        }
                                    }
                                    else if ( IsDateSearch && o is DateTime)
                                    {
                                        DateTime val = (DateTime)o;
                                        // Only day, month and year are compared, so a value at
                                        // 17:30 on the searched day still matches.
                                        isSkipRecord = val.Date.Day != SearchDate.Date.Day || val.Date.Month != SearchDate.Date.Month  ||  val.Date.Year != SearchDate.Date.Year;
                                    }
                                    else
                                    {
                                        // Any other field type, or a value not of the searched
                                        // kind, is never a match. One record can still give
                                        // several rows, one per matching field.
                                        isSkipRecord =  true;
                                    }
                                    if (!isSkipRecord)
                                    {
                                        // The six values follow the column order of
                                        // CreateResultsTable, because Rows.Add matches an array to
                                        // columns by position.
                                        object[] result = new object[]
                                        { 
                                            searchType == SearchType.Template ? SEARCH_TYPE_COLUMN_NAME_TEMPLATE : SEARCH_TYPE_COLUMN_NAME_DATA_VIEW,
                                            name,
                                            dataFieldManager.KeyField.Name,
                                            dataFieldManager.KeyField.GetFormattedDisplayValue(dataFieldManager),
                                            field.DBName,
                                            o
                                        };
                                        results.Add(result);
                                        _searchResultsTable.Rows.Add(result);
                                    }
                                }
                            }
                        }
                    }
                    // Tested after the current record is handled, so the last record is checked
                    // before the loop ends.
                    if (cardDatabase.CurrentRecordIsAtEnd)
                    {
                        break;
                    }
                    cardDatabase.MoveToNextRecord();
                }
                System.GC.Collect();
                return results;
            }
            finally
            {
                // Puts back the record limit that was saved before the multi-table change, also
                // when the open or the record walk throws.
                Global.MaxQueryRecords = defaultMaxRecords;
            }
        }

        /// <summary>
        /// Builds one filter per searchable field, combined with Or, so a record passes when any
        /// field matches. The key field is always searched; other fields only when not internal and
        /// not masked as passwords. Spaces in field names become underscores: "Last Name" becomes
        /// "Last_Name". When the value is neither string nor date, the context has no filters.
        /// </summary>
        QueryContext CreateQueryContext(DataFieldManager dataFieldManager)
        {
            QueryContext queryContext = new QueryContext();
            queryContext.FilterItems.FilterType = FilterCollection.FilterCriteriaType.Or;
            if (IsStringSearch || IsDateSearch)
            {
                foreach (ITemplateField field in dataFieldManager)
                {
                    if (field.IsKeyField ||
                        (!field.IsInternal && !(field is IMaskableField && ((IMaskableField)field).MaskPasswordChars)))
                    {
                        switch (field.FieldType)
                        {
                            case DataFieldType.Text:
                                Data.Filter.Operator op = SearchOperator == CardSearchOperator.Equals ? Data.Filter.Operator.Equal : Data.Filter.Operator.Like;
                                // Contains wraps the text in percent signs: "ann" becomes "%ann%";
                                // Equals passes it unchanged.
                                string filterValue = string.Format("{0}{1}{2}", SearchOperator == CardSearchOperator.Contains ? "%" : string.Empty, SearchString, SearchOperator == CardSearchOperator.Contains ? "%" : string.Empty);
                                queryContext.FilterItems.Add(new Data.Filter(field.Name.Replace(' ', '_'), op, filterValue));
                                break;
                            case DataFieldType.Number64:
                                long val = 0;
                                // Text that does not parse as a 64-bit integer adds no filter for
                                // number fields. When it parses, the filter uses Like for both
                                // operators, with the parsed number as its value.
                                if (Int64.TryParse(SearchString, out val))
                                {
                                    Data.Filter.Operator intOp = SearchOperator == CardSearchOperator.Equals ? Data.Filter.Operator.Equal : Data.Filter.Operator.Like;
                                    queryContext.FilterItems.Add(new Data.Filter(field.Name.Replace(' ', '_'), SearchOperator == CardSearchOperator.Contains ? Data.Filter.Operator.Like : Data.Filter.Operator.Like, val));
                                }
                                break;
                            case DataFieldType.Date:
                                if (IsDateSearch)
                                {
                                    queryContext.FilterItems.Add(new Data.Filter(field.Name.Replace(' ', '_'), Data.Filter.Operator.Equal, SearchDate));
                                }
                                break;
                        }
                    }
                }
            }
            return queryContext;
        }
        List<String> GetDataViewNameList()
        {
            return DataView.GetDataViewList();
        }

        /// <summary>
        /// Six string columns whose order must stay in step with the result arrays built in
        /// PerformQuery.
        /// </summary>
        DataTable CreateResultsTable()
        {
            DataTable results = new DataTable("SearchResults");
            DataColumn[] columns = new DataColumn[] 
            { 
                new DataColumn("Type",typeof(string)),
                new DataColumn("Name",typeof(string)),
                new DataColumn("Key Field Name",typeof(string)),
                new DataColumn("Key Field Value",typeof(string)),
                new DataColumn("Datafield",typeof(string)),
                new DataColumn("Value",typeof(string))
            };
            results.Columns.AddRange(columns);
            return results;
        }

        /// <summary>
        /// True as soon as one non-internal field comes from a table other than the key field's;
        /// internal fields never count. Such templates are read unfiltered in PerformQuery.
        /// </summary>
        bool IsMultiTable(DataFieldManager dataFieldManager)
        {
            bool isMultiTable = false;
            string keyFieldTableName = dataFieldManager.KeyField.TableName;
            foreach (ITemplateField field in dataFieldManager)
            {
                if (!field.IsInternal && keyFieldTableName != field.TableName)
                {
                    isMultiTable = true;
                    break;
                }
            }
            return isMultiTable;
        }
        #endregion

    }
}
