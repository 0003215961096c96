using System;
using System.Data;
using System.Collections.Generic;
using ELBETO.AsureID.CardData;


namespace ELBETO.AsureID.SDK
{
    /// <summary>
    /// Provides members for accessing the Cards database using an AsureID template.
    /// </summary>
    public class CardDatabase
    {
        /// <summary>
        /// Gets the AsureID Template.
        /// </summary>
        public Template Template { get; private set; }

        /// <summary>
        /// Gets the Cards database DataTable.
        /// </summary>
        public DataTable CardDataTable { get; private set; }

        /// <summary>
        /// Gets a list of all Cards in the database.
        /// </summary>
        public List<Card> Cards
        {
            get
            {
                // The shared list is cleared and refilled on every read, so a list returned
                // earlier changes with the next read of this property, and each read moves the
                // underlying record cursor.
                _cards.Clear();

                // On an empty record set the cursor is never moved and an empty list comes back.
                if (_cardDatabase.RecordCount <= 0)
                    return _cards;

                _cardDatabase.MoveToFirstRecord();

                // The first record is added before the loop because the loop tests for the end
                // before it advances; with a single record the loop body never runs.
                _cards.Add(CardRecordToCard(
                    _cardDatabase.CurrentCardRecord,
                    _cardDatabase.CurrentIndex));

                // The loop stops once the cursor reports it is at the end, after the last record
                // has been added, so every record appears once.
                while (!_cardDatabase.CurrentRecordIsAtEnd)
                {
                    _cardDatabase.MoveToNextRecord();

                    _cards.Add(CardRecordToCard(
                        _cardDatabase.CurrentCardRecord,
                        _cardDatabase.CurrentIndex));
                }

                return _cards;
            }
        }

        private List<Card> _cards = new List<Card>();

        /// <summary>
        /// Gets indication whether the Cards database is open.
        /// </summary>
        public bool IsOpen => _cardDatabase.IsOpen;

        /// <summary>
        /// Gets indication whether the Cards database at end of file.
        /// </summary>
        public bool AtEnd => _cardDatabase.CurrentRecordIsAtEnd;

        /// <summary>
        /// Gets indication whether the Cards database at begining of the file.
        /// </summary>
        public bool AtBegin => _cardDatabase.CurrentRecordIsAtBegin;

        private CardPreview CardPreview { get; set; }

        private CardPrinting CardPrinting { get; set; }

        private ELBETO.AsureID.CardData.CardDatabase _cardDatabase;

        private ELBETO.AsureID.Template.CardTemplate CardTemplate { get; set; }

        /// <summary>
        /// Holds the last public query so Refresh can repeat it; an empty string means no filter.
        /// </summary>
        private string _lastQueryString = string.Empty;

        #region Constructors

        /// <summary>
        /// Initialize a new instance of the <see cref="CardDatabase"/> object.
        /// </summary>
        /// <param name="template">The AsureID <see cref="Template"/> object to use to access the Cards database.</param>
        public CardDatabase(Template template)
        {
            Template = template;

            CardTemplate = Template.CardTemplate;

            // The inner database is created from the template's card template; the meaning of the
            // false and null arguments is left to that constructor.
            _cardDatabase = new ELBETO.AsureID.CardData.CardDatabase(CardTemplate, false, null);

            CardPreview = new CardPreview(template);

            CardPrinting = new CardPrinting(template);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Opens the Cards database by retrieving all records from the database.
        /// </summary>
        public void Open()
        {
            _cardDatabase.Open();
            // Opening loads every record, so any saved filter is dropped and a later Refresh also
            // loads everything.
            _lastQueryString = string.Empty;
            // The table is read again after each load because the inner database may supply a new
            // data set.
            CardDataTable = _cardDatabase.CardDataSet.Tables[0];
        }

        /// <summary>
        /// Executes a query on the Cards database.
        /// This updates the <see cref="CardDataTable"/> property with the filtered data results.
        /// </summary>
        /// <param name="queryString">The query to process against the Cards database.
        /// Set to an empty string ""
        /// to return all records (no filtering).
        /// </param>
        public void Query(string queryString)
        {
            Query(queryString, true);
        }

        /// <summary>
        /// When saveQuery is false the filter runs but is not remembered, so key lookups do not
        /// replace the user's filter that Refresh repeats.
        /// </summary>
        private void Query(string queryString, bool saveQuery)
        {
            _cardDatabase.Refresh(QueryStringToQueryContext(queryString));
            if (saveQuery)
            {
                _lastQueryString = queryString;
            }
            // The table must be read again after the refresh, otherwise CardDataTable keeps the
            // rows from before the filter.
            CardDataTable = _cardDatabase.CardDataSet.Tables[0];
        }

        /// <summary>
        /// Refreshes the loaded Cards database.
        /// </summary>
        public void Refresh()
        {
            // Repeats the last saved filter; key lookups never save theirs, so after GetCardByKey
            // the user's own filter comes back.
            _cardDatabase.Refresh(QueryStringToQueryContext(_lastQueryString));
            CardDataTable = _cardDatabase.CardDataSet.Tables[0];
        }

        /// <summary>
        /// Moves to the first record and returns it as a <see cref="Card"/> object.
        /// </summary>
        /// <returns>
        /// The <see cref="Card"/> object from retrieved from the database.
        /// </returns>
        public Card GetFirstCard()
        {
            var cardRecord = _cardDatabase.GetFirstRecord();
            // Passes the index after the move, so RecordIndex on the card matches the cursor
            // position.
            return CardRecordToCard(cardRecord, _cardDatabase.CurrentIndex);
        }

        /// <summary>
        /// Moves to the next record and returns it as a <see cref="Card"/> object.
        /// </summary>
        /// <returns>The <see cref="Card"/> object from retrieved from the database.</returns>
        public Card GetNextCard()
        {
            var cardRecord = _cardDatabase.GetNextRecord();
            return CardRecordToCard(cardRecord, _cardDatabase.CurrentIndex);
        }

        /// <summary>
        /// Moves to the last record and returns it as a <see cref="Card"/> object.
        /// </summary>
        /// <returns>The <see cref="Card"/> object from retrieved from the database.</returns>
        public Card GetLastCard()
        {
            var cardRecord = _cardDatabase.GetLastRecord();
            return CardRecordToCard(cardRecord, _cardDatabase.CurrentIndex);
        }

        /// <summary>
        /// Moves to the previous record and returns it as a <see cref="Card"/> object.
        /// </summary>
        /// <returns>The <see cref="Card"/> object from retrieved from the database.</returns>
        public Card GetPreviousCard()
        {
            var cardRecord = _cardDatabase.GetPreviousRecord();
            return CardRecordToCard(cardRecord, _cardDatabase.CurrentIndex);
        }

        /// <summary>
        /// Returns the card at the key value specified.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>The card record.</returns>
        public Card GetCardByKey(string keyValue)
        {
            // Builds a filter of the form [Key] = value, quoting the value to suit the key field's
            // type.
            string queryString = string.Empty;
            bool keyValuebool = false;

            //[Key] = value;
            queryString = string.Format("[{0}] = ",
                Template.KeyFieldName);

            // A value that fails to convert, or a key field missing from the field manager, is
            // caught here and leads to a null return rather than an exception.
            try
            {
                switch (Template.CardTemplate.DataFieldManager[Template.KeyFieldName].FieldType)
                {
                    case ELBETO.AsureID.Template.DataField.DataFieldType.Date:

                        // Date literals go inside # signs; QueryStringToQueryContext turns them
                        // into quotes for non-Access providers.
                        queryString += string.Format("#{0}#", Convert.ToDateTime(keyValue).ToShortDateString());
                        keyValuebool = true;

                        break;

                    case ELBETO.AsureID.Template.DataField.DataFieldType.Int64:
                        // Parsing then printing again means only a valid Int64 reaches the filter
                        // text; anything else throws and ends in null.
                        queryString += Convert.ToInt64(keyValue).ToString();
                        keyValuebool = true;

                        break;

                    case ELBETO.AsureID.Template.DataField.DataFieldType.Text:
                        // Single quotes are doubled so a value such as O'Brien stays inside the
                        // literal; a null key becomes ''.
                        queryString += string.Format("'{0}'", keyValue?.Replace("'", "''"));
                        keyValuebool = true;

                        break;
                    // Key fields of any other type cannot be searched this way, so the method
                    // returns null.
                    default:
                        keyValuebool = false;
                        break;
                }
            }
            catch
            {
                keyValuebool = false;
            }

            if (keyValuebool)
            {
                // This refresh replaces the loaded record set with the filtered one, so later
                // navigation, Cards and RecordIndex all refer to the lookup result until Refresh
                // or Query runs.
                Query(queryString, false);

                // No match gives null; with several matches the current record is returned.
                if (_cardDatabase.RecordCount <= 0)
                    return null;

                var card = CardRecordToCard(
                    _cardDatabase.CurrentCardRecord,
                    _cardDatabase.CurrentIndex);

                return card;
            }
 
            return null;
        }

        /// <summary>
        /// Returns the card at the key value specified.
        /// </summary>
        /// <param name="keyValue">The key value.</param>
        /// <returns>The card record.</returns>
        public Card GetCardByKey(object keyValue)
        {
            string queryString = string.Empty;
            bool keyValuebool = false;
            //[Key] = value
            queryString = string.Format("[{0}] = ",
                Template.KeyFieldName);

            try
            {
                switch (Template.CardTemplate.DataFieldManager[Template.KeyFieldName].FieldType)
                {
                    case ELBETO.AsureID.Template.DataField.DataFieldType.Date:

                        queryString += string.Format("#{0}#", Convert.ToDateTime(keyValue).ToShortDateString());
                        keyValuebool = true;

                        break;

                    case ELBETO.AsureID.Template.DataField.DataFieldType.Int64:
                        // As in the string overload, only a valid Int64 reaches the filter text;
                        // anything else throws and ends in null.
                        queryString += Convert.ToInt64(keyValue).ToString();
                        keyValuebool = true;

                        break;

                    case ELBETO.AsureID.Template.DataField.DataFieldType.Text:
                        // Convert.ToString returns an empty string for null, so the ?. check only
                        // guards the Replace call.
                        queryString += string.Format("'{0}'", Convert.ToString(keyValue)?.Replace("'", "''"));
                        keyValuebool = true;

                        break;
                    default:
                        keyValuebool = false;
                        break;
                }
            }
            catch
            {
                keyValuebool = false;
            }

            if (keyValuebool)
            {
                Query(queryString, false);

                if (_cardDatabase.RecordCount <= 0)
                    return null;

                var card = CardRecordToCard(
                    _cardDatabase.CurrentCardRecord,
                    _cardDatabase.CurrentIndex);

                return card;
            }

            return null;
        }

        /// <summary>
        /// Updates the specified card information in the Cards database table.
        /// </summary>
        /// <param name="card">The card to update.</param>
        public void UpdateCard(Card card)
        {
            // Writes to the record under the cursor, so the cursor must already be on the card
            // being updated; Card.RecordIndex is not consulted.
            foreach (var dataField in card.DataFields.Values)
            {
                // replace invalid characters with '_'
                var name = ELBETO.AsureID.Common.Global.CreateValidDBName(dataField.Name);

                // A field with no matching column makes the indexer throw, and fields already
                // written before it stay changed.
                _cardDatabase.CurrentCardRecord.Fields[name].Value = dataField.Value;
            }

            _cardDatabase.UpdateRecords(false);
        }

        /// <summary>
        /// Adds a card record to the database.
        /// </summary>
        /// <param name="card">The card object to add to the card Database.</param>
        public void AddCard(Card card)
        {
            // The new record is bound to the row added below, so the record list and the table
            // stay in step.
            var rec =  Template.CardTemplate.DataFieldManager.CardRecordDefinition.CreateInstance();
            var columns = _cardDatabase.CurrentRecordSet.CardDataSet.Tables[0].Columns;

            var cellValues = new Object[columns.Count];

            foreach (var dataField in card.DataFields.Values)
            {
                // Create the valid DB Name. for BarcodeText, SerialNumber, Raw Barcode Data, Barcode Data, etc. for Custom
                var validDbName = ELBETO.AsureID.Common.Global.CreateValidDBName(dataField.Name);
                // IndexOf returns -1 for a field with no column, and SetValue then throws.
                var colIndex = columns.IndexOf(validDbName);

                // Columns with no matching field stay null in the new row.
                cellValues.SetValue(dataField.Value, colIndex);
            }

            DataRow row = _cardDatabase.CurrentRecordSet.CardDataSet.Tables[0].Rows.Add(cellValues);

            rec.Bind(row);

            _cardDatabase.CurrentRecordCount++;

            // Bind is assumed to append the record to CardRecords, so the new record is the last
            // one.
            int index = _cardDatabase.CurrentRecordSet.CardRecords.Count - 1;

            _cardDatabase.MoveToRecordPosition(index);
            // The cursor and the last-added index must be set before UpdateRecords so that the
            // save sees the new row.
            _cardDatabase.LastRecordAddedIndex = index;
            _cardDatabase.UpdateRecords(false);

            // Reloads with no filter, so any saved query stops applying until Refresh is called.
            _cardDatabase.Refresh();
        }

        /// <summary>
        /// Deletes a card record from the Cards database.
        /// </summary>
        /// <param name="card">The card to delete.</param>
        public void DeleteCard(Card card)
        {
            // The record is found again by its key rather than by card.RecordIndex, because after
            // a filter or reload the old index may point to a different row.
            Card card2Delete = GetCardByKey(card.DataFields[Template.KeyFieldName].Value);

            // The record and its row are removed at the same index so the table and the record
            // list stay aligned; the record first, while the list (which follows the rows not
            // deleted) still holds it. If the key finds nothing, card2Delete is null and this
            // throws.
            _cardDatabase.CurrentRecordSet.CardRecords.RemoveAt(card2Delete.RecordIndex);
            _cardDatabase.CurrentRecordSet.CardDataSet.Tables[0].Rows[card2Delete.RecordIndex].Delete();
            _cardDatabase.UpdateRecords(false);
        }

        /// <summary>
        /// Show a card preview dialog.
        /// </summary>
        /// <param name="card">The card to show in the dialog.</param>
        /// <param name="PrinterName">The printer name to use in the dialog - if not specified it'll use the default printer name.</param>
        public void PreviewCard(Card card, string PrinterName)
        {
            // Preview and printing render whatever record the field manager holds, so it must be
            // set from card.RecordIndex first; an index from an earlier load may point to a
            // different record.
            Template.CardTemplate.DataFieldManager.CardRecord =
                _cardDatabase.CurrentRecordSet.CardRecords[card.RecordIndex];

            CardPreview.PreviewCard(PrinterName);
        }

        /// <summary>
        /// Show a card preview dialog.
        /// </summary>
        /// <param name="card">The card to show in the dialog.</param>
        public void PreviewCard(Card card)
        {
            PreviewCard(card, null);
        }

        /// <summary>
        /// Prints a card.
        /// </summary>
        /// <param name="card">The card to print.</param>
        /// <param name="printerName">The name of the printer to use.</param>
        /// <param name="showPrintDialog">Whether to show the print dialog.</param>
        /// <param name="printAsync">Whether to print asyncronously using another thread.</param>
        public void PrintCard(Card card, string printerName, bool showPrintDialog, bool printAsync)
        {
            // A bound template prints the database's current record: the card's is made current.
            _cardDatabase.MoveToRecordPosition(card.RecordIndex);
            Template.CardTemplate.DataFieldManager.CardRecord =
                _cardDatabase.CurrentRecordSet.CardRecords[card.RecordIndex];


            CardPrinting.PrintCard(printerName, showPrintDialog, printAsync);
        }

        /// <summary>
        /// Prints a card.
        /// </summary>
        /// <param name="card">The card to print.</param>
        /// <param name="printerName">The name of the printer to use.</param>
        /// <param name="showPrintDialog">Whether to show the print dialog.</param>
        public void PrintCard(Card card, string printerName, bool showPrintDialog)
        {
            // The shorter overloads print asynchronously by default.
            PrintCard(card, printerName, showPrintDialog, true);
        }

        /// <summary>
        /// Prints a card using the default printer.
        /// </summary>
        /// <param name="card">The card to print.</param>
        /// <param name="showPrintDialog">Whether to show the print dialog.</param>
        public void PrintCard(Card card, bool showPrintDialog)
        {
            PrintCard(card, null, showPrintDialog);
        }

        /// <summary>
        /// Prints a card using the default printer.
        /// This method will not show a  print dialog.
        /// </summary>
        /// <param name="card">The card to print.</param>
        public void PrintCard(Card card)
        {
            PrintCard(card, null, false);
        }

        /// <summary>
        /// Prints all cards in the database using the specified printer.
        /// </summary>
        /// <param name="printerName">The name of the printer to use.</param>
        /// <param name="showPrintDialog">Whether to show the print dialog.</param>
        public void PrintAllCards(string printerName, bool showPrintDialog)
        {
            CardPrinting.PrintAllCards(printerName, showPrintDialog);
        }

        /// <summary>
        /// Prints all cards in the database using the specified printer.
        /// </summary>
        /// <param name="printerName">The name of the printer to use.</param>
        public void PrintAllCards(string printerName)
        {
            CardPrinting.PrintAllCards(printerName);
        }

        /// <summary>
        /// Prints all cards in the database using the default printer.
        /// </summary>
        public void PrintAllCards()
        {
            CardPrinting.PrintAllCards(null);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Returns null when there is no record, such as when navigation goes past either end.
        /// </summary>
        private Card CardRecordToCard(CardRecord cardRecord, long recordIndex)
        {
            var dataFieldManager = Template.CardTemplate.DataFieldManager;
            var card = new Card(Template);
            if (cardRecord != null)
            {
                foreach (var df in card.DataFields.Values)
                {
                    try
                    {
                        // Fields with no matching column, or whose value cannot be assigned, keep
                        // their template default value.
                        df.Value = cardRecord.Fields[ELBETO.AsureID.Common.Global.CreateValidDBName(df.Name)].Value;
                    }
                    catch
                    {
                        // Ignore
                    }
                }

                // Larger indexes cannot fit in RecordIndex, which is an int, so the card keeps its
                // default index.
                if (recordIndex <= int.MaxValue)
                {
                    card.RecordIndex = (int)recordIndex;
                }

                return card;
            }
            return null;
        }

        /// <summary>
        /// Turns a filter written with template field names into one using database names and
        /// provider syntax; an empty result means no filter.
        /// </summary>
        private ELBETO.AsureID.Data.QueryContext QueryStringToQueryContext(string queryString)
        {
            var queryContext = new ELBETO.AsureID.Data.QueryContext();
            var foundQueryStringKeyWord = false;
            

            if (string.IsNullOrEmpty(queryString))
                return queryContext;

            foreach (var templateField in Template.CardTemplate.DataFieldManager)
            {

                // This is a plain substring test, so a field whose name is part of another field's
                // name also matches.
                if (queryString.Contains(templateField.Name))
                {
                    foundQueryStringKeyWord = true;

                    // A filter on this internal field returns with no filter set, so all records
                    // are loaded.
                    if (templateField.DBName == "#TEMPLATE#NAME#")
                        return queryContext;

                    // if this field is not part of the key table, can't process query.
                    if ((!templateField.DataSource.Equals(Template.CardTemplate.DataFieldManager.KeyField.DataSource))
                        || (templateField.TableName != Template.CardTemplate.DataFieldManager.KeyField.TableName))
                    {
                        return queryContext;
                    }

                    //do not process query when CustomId is part of the field.
                    if (templateField is ELBETO.AsureID.Template.DataField.FieldList)
                    {
                        return queryContext;
                    }

                    // Only bracketed names are rewritten, so a field named without brackets
                    // matches the test above but is passed through unchanged.
                    queryString = queryString.Replace(string.Format("[{0}]", templateField.Name),
                        string.Format("[{0}]", templateField.DBName));


                    // for Access 
                    if (templateField.FieldType == ELBETO.AsureID.Template.DataField.DataFieldType.Date)
                    {
                        if (templateField.DataSource.ProviderType != DataSource.ProviderTypeEnum.ADODbMSAccess
                            && templateField.DataSource.ProviderType != DataSource.ProviderTypeEnum.OleDbMSAccess
                            && templateField.DataSource.ProviderType != DataSource.ProviderTypeEnum.OdbcMSAccess)
                        {
                            // Non-Access providers get quoted dates instead, e.g. #1/2/2020#
                            // becomes '1/2/2020'; every # in the filter is replaced, including any
                            // inside text values.
                            queryString = queryString.Replace('#', '\'');
                        }

                    }

                    if (templateField.FieldType == ELBETO.AsureID.Template.DataField.DataFieldType.Date && templateField.DataSource.ProviderType == DataSource.ProviderTypeEnum.OracleDataClient)
                    {
                        if (queryString.Contains(">=") && queryString.Contains("<"))
                        {
                            // This takes a fixed 12 characters after ">= ", which assumes a quoted
                            // 10-character date such as '2020-01-31' and one space after each
                            // operator; other layouts give wrong cuts or throw.
                            var sSubString = queryString.Substring(queryString.IndexOf(">=") + 3, 12);
                            var sEndSubString = queryString.Substring(queryString.IndexOf("<") + 2, 12);

                            // Oracle needs to_date, e.g. '2020-01-31' becomes
                            // to_date('2020-01-31', 'YYYY-MM-DD').
                            var replaceString = string.Format("to_date({0}, 'YYYY-MM-DD')", sSubString);
                            var replaceEndString = string.Format("to_date({0}, 'YYYY-MM-DD')", sEndSubString);

                            queryString = queryString.Replace(sSubString, replaceString);
                            queryString = queryString.Replace(sEndSubString, replaceEndString);
                        }
                        else if (queryString.Contains("="))
                        {
                            var sSubString = queryString.Substring(queryString.IndexOf("=") + 2, 12);
                            var replaceString = string.Format("to_date({0}, 'YYYY-MM-DD')", sSubString);
                            queryString = queryString.Replace(sSubString, replaceString);
                        }
                    }

                    if (templateField.FieldType == ELBETO.AsureID.Template.DataField.DataFieldType.List)
                    {
                        var nullString = "= ''";
                        var notNullString = "<> ''";

                        // For list fields, comparing with empty text is turned into a null test,
                        // e.g. [F] = '' becomes [F] Is Null.
                        if (queryString.Contains(nullString))
                        {
                            queryString = queryString.Replace(nullString, "Is Null");
                        }

                        if (queryString.Contains(notNullString))
                        {
                            queryString = queryString.Replace(notNullString, "Is Not Null");
                        }
                    }

                    if (templateField.DataSource.ProviderType == DataSource.ProviderTypeEnum.ADODbMSAccess)
                    {
                        // This provider gets the null tests in lower case.
                        if (queryString.Contains("Is Null"))
                        {
                            queryString = queryString.Replace("Is Null", "is null");
                        }
                        if (queryString.Contains("Is Not Null"))
                        {
                            queryString = queryString.Replace("Is Not Null", "is not null");
                        }
                    }
                }
            }

            if (!foundQueryStringKeyWord)
            {
                // A filter that names no template field is dropped, so all records are returned.
                queryString = string.Empty;
            }

            queryContext.FilterBy = queryString;
            return queryContext;

        }

        #endregion Private Methods

       
    }

}
