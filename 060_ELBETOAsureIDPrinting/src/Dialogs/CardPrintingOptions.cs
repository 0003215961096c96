using System;
using System.Windows.Forms;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.AsureID.Printing.Dialogs
{
    /// <summary>
    /// What the card printing dialog prints: the template, the records it starts with, the user
    /// and encoder data it prints for, and the query the records come from.
    /// </summary>
    public class CardPrintingOptions
    {
        public CardPrintingOptions(CardTemplate template, Form parentForm, bool showPageLayout, PrintCardRecords printCardRecords,
            User loggedInUser, IDataManager dataManager, object currentKeyValue, QueryContext queryContext)
            : this(template, parentForm, showPageLayout, printCardRecords, loggedInUser, dataManager, currentKeyValue, null, queryContext)
        {
        }

        /// <param name="keysProgrammed">Called once a printed card has programmed encoder keys, so the caller can take them in.</param>
        public CardPrintingOptions(CardTemplate template, Form parentForm, bool showPageLayout, PrintCardRecords printCardRecords,
            User loggedInUser, IDataManager dataManager, object currentKeyValue, EventHandler keysProgrammed, QueryContext queryContext)
        {
            Template = template;
            ParentForm = parentForm;
            ShowPageLayout = showPageLayout;
            PrintCardRecords = printCardRecords;
            LoggedInUser = loggedInUser;
            DataManager = dataManager;
            CurrentKeyValue = currentKeyValue;
            KeysProgrammed = keysProgrammed;
            QueryContext = queryContext;
        }

        public CardTemplate Template { get; private set; }

        public Form ParentForm { get; private set; }

        /// <summary>
        /// Prints a sheet of cards on a page printer instead of cards on a card printer.
        /// </summary>
        public bool ShowPageLayout { get; private set; }

        public PrintCardRecords PrintCardRecords { get; private set; }

        public User LoggedInUser { get; private set; }

        public IDataManager DataManager { get; private set; }

        public object CurrentKeyValue { get; private set; }

        public EventHandler KeysProgrammed { get; private set; }

        public QueryContext QueryContext { get; private set; }
    }
}
