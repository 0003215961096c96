using ELBETO.AsureID.Data;
using ELBETO.AsureID.Printing;
using System;
using System.Collections.Generic;
using System.Data;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Printing.Dialogs;
using System.Drawing;

using System.Security;

namespace ELBETO.AsureID.SDK
{
    /// <summary>
    /// Provides method for managing cards using an AsureID template.
    /// </summary>
    public class CardManager
    {
        /// <summary>
        /// Gets the template to use to when managing the cards.
        /// </summary>
        public Template Template { get; private set; }

        /// <summary>
        /// Gets the collection of managed cards.
        /// </summary>
        public List<Card> Cards { get; private set; }

        /// <summary>
        /// Gets the Cards database table.
        /// </summary>
        public DataTable CardDataTable { get; private set; }

        /// <summary>
        /// Gets or sets the name of the printer for iClass encoding.
        /// </summary>
        public string iClassDeviceName { get; set; }

        /// <summary>
        /// Gets or sets the name of the printer for MiFare encoding.
        /// </summary>
        public string MiFareDeviceName { get; set; }

        /// <summary>
        /// Gets or sets the name of the printer for ProxCard encoding.
        /// </summary>
        public string ProxDeviceName { get; set; }

        /// <summary>
        /// Gets or sets the name of the printer for CP1000 encoding.
        /// </summary>
        public string CP1000DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the name of the printer for CK Mini encoding.
        /// </summary>
        public string CkMiniDeviceName { get; set; }


        /// <summary>
        /// Gets or sets the Universal Programmer (CP-1000) Username.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the Universal Programmer (CP-1000) Password.
        /// </summary>
        public string Password { private get; set; }

        // this is here mostly for internal development.  It's not meant to be a supported mechanism
        internal CardRecordSet CardRecordSet { get; set; }


        internal ELBETO.AsureID.Template.CardTemplate CardTemplate { get; private set; }

        private CardPreview CardPreview { get; set; }

        private CardPrinting CardPrinting { get; set; }

        CardRecordDefinition _cardRecordDefinition;

        CardDBLink _cardDBLink;

        #region Events

        /// <summary>
        /// This event is fired when there is an exception in the printing process.
        /// </summary>
        public event UnhandledExceptionEventHandler UnhandledPrintingExceptionOccurred;
       /// <summary>
         /// This event is fired when there is an exception in the printing process.
         /// </summary>
        public event EventHandler<ELBETO.AsureID.Printing.CardPrinting.PrintingEncodingStatusArgs> PrintEncodeStatusChange;
        /// <summary>
        /// This event is fired when the user is asked to authentication while writing a key using CP-1000 
        /// </summary>
        public event EventHandler<ELBETO.AsureID.Template.PasswordPromptEventArgs> PasswordPromptEventHandler;

        private void CardPrinting_PasswordPromptEventHandler(object sender, ELBETO.AsureID.Template.PasswordPromptEventArgs e)
        {
            if (PasswordPromptEventHandler != null)
                this.PasswordPromptEventHandler(this, e);
        }
        private void CardPrinting_PrintEncodeStatus(object sender, ELBETO.AsureID.Printing.CardPrinting.PrintingEncodingStatusArgs e)
        {
            if (this.PrintEncodeStatusChange != null)
                this.PrintEncodeStatusChange(this, e);
        }
        private void CardPrinting_UnhandledPrintingExceptionOccurred(object sender, UnhandledExceptionEventArgs e)
        {
            if (UnhandledPrintingExceptionOccurred != null)
            {
                UnhandledPrintingExceptionOccurred(this, e);
            }
        }

        #endregion Events

        #region Constructors

        /// <summary>
        /// Initialize a new instance of the <see cref="CardManager"/> object.
        /// </summary>
        /// <param name="template">The AsureID <see cref="Template"/> object to use to "manage" the cards.</param>
        public CardManager(Template template)
        {
            this.Template = template;

            CardTemplate = Template.CardTemplate;

            Cards = new List<Card>();

            _cardRecordDefinition = CardTemplate.DataFieldManager.CardRecordDefinition as CardRecordDefinition;

            _cardDBLink = new CardDBLink(_cardRecordDefinition);

            CardRecordSet = new CardRecordSet(_cardRecordDefinition);

            CardRecordSet.CreateDataSet(_cardDBLink);

            CardDataTable = CardRecordSet.CardDataSet.Tables[0];

            CardPreview = new CardPreview(template);

            CardPrinting = new CardPrinting(template);


            CardPrinting.UnhandledPrintingExceptionOccurred += CardPrinting_UnhandledPrintingExceptionOccurred;

            CardPrinting.PrintEncodeStatusChange += CardPrinting_PrintEncodeStatus;

            CardPrinting.PasswordPromptEventHandler += CardPrinting_PasswordPromptEventHandler;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Adds a new card record to the managed cards.
        /// </summary>
        /// <param name="card">The card to be added.</param>
        /// <returns>The added card.</returns>
        public Card Add(Card card)
        {
            return AddCard(card);
        }

        /// <summary>
        /// Adds a new card record to the managed cards.
        /// </summary>
        /// <param name="card">The card to be added.</param>
        /// <returns>The added card.</returns>
        public Card AddCard(Card card)
        {
            card.CardManager = this;

            Cards.Add(card);

            // Values go in by position, so the field order must match the column order of
            // CardDataTable, which was built from the same definition.
            var cellValues = new Object[card.DataFields.Count];

            int index = 0;

            foreach (var datafield in card.DataFields.Values)
            {
                cellValues[index++] = datafield.Value;
            }

            // Adding the row is expected to create the matching record in CardRecordSet, so the
            // last record index below points to this card.
            CardDataTable.Rows.Add(cellValues);

            card.RecordIndex = CardRecordSet.CardRecords.Count - 1;

            return card;
        }

        /// <summary>
        /// Updates a card record in the managed cards collection.
        /// </summary>
        /// <param name="card">The card to be updated.</param>
        /// <returns>The updated card.</returns>
        public Card UpdateCard(Card card)
        {
            int index = 0;

            // The row is found by RecordIndex, which DeleteCard shifts down for cards after a
            // deleted one.
            DataRow dataRow = CardDataTable.Rows[card.RecordIndex];

            foreach (var datafield in card.DataFields.Values)
            {
                dataRow[index++] = datafield.Value;
            }

            return card;
        }

        /// <summary>
        /// Update the datafiels from iClass card read
        /// </summary>
        /// <param name="card">card to be updated</param>
        /// <returns>The updated card.</returns>
        public Card UpdateEncodingReadFields(Card card)
        {
            int index = 0;

            DataRow dataRow = CardDataTable.Rows[card.RecordIndex];

            foreach (var datafield in card.DataFields.Values)
            {
                // This is the reverse of UpdateCard: it copies the row back into the card, for
                // example after an encoder has filled fields.
                datafield.Value = dataRow[index++];
            }

            return card;
        }

        /// <summary>
        /// Deletes a card record in the managed cards collection.
        /// </summary>
        /// <param name="card">The card to be deleted.</param>
        public void Delete(Card card)
        {
            DeleteCard(card);
        }

        /// <summary>
        /// Deletes a card record in the managed cards collection.
        /// </summary>
        /// <param name="card">The card to be deleted.</param>
        public void DeleteCard(Card card)
        {
            // The row is removed by the card's place in Cards rather than by RecordIndex; a card
            // not in the list gives -1, and RemoveAt(-1) throws.
            int index = Cards.IndexOf(card);

            Cards.Remove(card);

            if (CardDataTable.Rows.Count > index)
            {
                CardDataTable.Rows.RemoveAt(index);

                foreach (var other in Cards)
                {
                    if (other.RecordIndex > card.RecordIndex)
                    {
                        other.RecordIndex--;
                    }
                }
            }
        }

        /// <summary>
        /// Display an ASUREID preview dialog.
        /// </summary>
        /// <param name="card">The card to preview.</param>
        public void PreviewCardUsingAsureIdDialog(Card card)
        {
            // Rendering reads the field manager's current record, so it is pointed at this card
            // first.
            Template.CardTemplate.DataFieldManager.CardRecord =
                CardRecordSet.CardRecords[card.RecordIndex];

            CardPreview.AsureIDPreviewDialog(card);
        }

        /// <summary>
        /// Display a preview dialog.
        /// </summary>
        /// <param name="card">The card to preview.</param>
        /// <param name="PrinterName">The name of the printer to use for the preview.</param>
        public void PreviewCard(Card card, string PrinterName)
        {
            Template.CardTemplate.DataFieldManager.CardRecord =
                CardRecordSet.CardRecords[card.RecordIndex];

            CardPreview.PreviewCard(PrinterName);
        }

        /// <summary>
        /// Display a preview dialog for the specified card, using the default printer.
        /// </summary>
        /// <param name="card">The card to preview.</param>
        public void PreviewCard(Card card)
        {
            PreviewCard(card, null);
        }

        /// <summary>
        /// Creates an image of the card design - front only.
        /// </summary>
        /// <param name="card">The card to render.</param>
        /// <returns>The image of the front of the card.</returns>
        public Bitmap PreviewCardImageFront(Card card)
        {
            this.Template.CardTemplate.DataFieldManager.CardRecord =
                CardRecordSet.CardRecords[card.RecordIndex];

            return ELBETO.AsureID.Printing.Dialogs.CardPreviewForm.GetPreviewImageFront(this.Template.CardTemplate);
        }

        /// <summary>
        /// Creates an image of the card design - back only.
        /// </summary>
        /// <param name="card">The card to render.</param>
        /// <returns>The image of the back of the card.</returns>
        public Bitmap PreviewCardImageBack(Card card)
        {
            this.Template.CardTemplate.DataFieldManager.CardRecord =
                CardRecordSet.CardRecords[card.RecordIndex];

            return ELBETO.AsureID.Printing.Dialogs.CardPreviewForm.GetPreviewImageBack(this.Template.CardTemplate);
        }


        /// <summary>
        /// print all the printable cards
        /// </summary>
        /// <param name="cards">Card Range to print</param>
        /// <param name="printerName">The name of the printer to use.</param>
        /// <param name="showPrintDialog">Whether to show the print dialog.</param>
        /// <param name="printAsync">Whether to print asyncronously using another thread.</param>
        public void PrintCardRange(Card[] cards, string printerName, bool showPrintDialog, bool printAsync)
        {
            CardRecordCollection range = new CardRecordCollection();
            // Device names must be set on the technology objects before any record is queued for
            // printing.
            SetPrintEncodingParams();
            foreach(Card card in cards)
            {
                // Each call replaces the current record, so after the loop it holds the last card
                // in the range.
                SetCurrentCardRecord(card);
                range.Add(CardRecordSet.CardRecords[card.RecordIndex]);
            }
            CardPrinting.PrintCardRange(range, printerName, showPrintDialog, printAsync);
        }


        /// <summary>
        /// Prints the specified card.
        /// </summary>
        /// <param name="card">The card to print.</param>
        /// <param name="printerName">The name of the printer to use.</param>
        /// <param name="showPrintDialog">Whether to show the print dialog.</param>
        /// <param name="printAsync">Whether to print asyncronously using another thread.</param>
        public void PrintCard(Card card, string printerName, bool showPrintDialog, bool printAsync)
        {
            PrintCard(card, printerName, showPrintDialog, printAsync, false);
        }

        /// <summary>
        /// Prints the specified card.
        /// </summary>
        /// <param name="card">The card to print.</param>
        /// <param name="printerName">The name of the printer to use.</param>
        /// <param name="showPrintDialog">Whether to show the print dialog.</param>
        /// <param name="printAsync">Whether to print asyncronously using another thread.</param>
        /// <param name="UseSynchronizer">Whether to print synchronizes or independent of printing.</param>
        public void PrintCard(Card card, string printerName, bool showPrintDialog, bool printAsync, bool UseSynchronizer)
        {
            SetPrintEncodingParams();

           
            if(UseSynchronizer)
            {
                // This path does not write database records back during printing.
                CardPrinting.UpdateDatabaseRecords = false;

                CardPrinting.PrintCardWithSynchronizer( printerName, CardRecordSet.CardRecords[card.RecordIndex] );
            }else
            {
                this.Template.CardTemplate.DataFieldManager.CardRecord =
                CardRecordSet.CardRecords[card.RecordIndex];

                CardPrinting.PrintCard(printerName, showPrintDialog, printAsync);
            }

        }

        private void SetPrintEncodingParams()
        {
            // Only the technologies on the first card face of the template are set up.
            foreach (var tech in Template.CardTemplate.Cards[0].TechnologyObjects)
            {
                if (tech is ELBETO.AsureID.Template.ITemplateIDirectorTechnology)
                {
                    switch (tech.TechType)
                    {
                        case ELBETO.AsureID.Template.TechnologyType.ElbetoIClassSeActive:
                            CardEncoding.SetDeviceForTechType(this.Template, ELBETO.AsureID.Template.TechnologyType.ElbetoIClassSeActive, iClassDeviceName);
                            break;
                        case ELBETO.AsureID.Template.TechnologyType.MiFareSe:
                            CardEncoding.SetDeviceForTechType(this.Template, ELBETO.AsureID.Template.TechnologyType.MiFareSe, MiFareDeviceName);
                            break;
                        case ELBETO.AsureID.Template.TechnologyType.ElbetoProximity:
                            CardEncoding.SetDeviceForTechType(this.Template, ELBETO.AsureID.Template.TechnologyType.ElbetoProximity, ProxDeviceName);
                            break;
                    }
                }
                else if (tech.TechType == ELBETO.AsureID.Template.TechnologyType.IseSeActive)
                {
                    this.CardPrinting.UserName = UserName;
                    this.CardPrinting.Password = Password;

                    // Plugins are loaded once per process because the flag is static and shared by
                    // all CardManager instances.
                    if (!IClassSeInitialized)
                    {
                        ELBETO.UniversalProgrammer.Base.PluginManager.RootProgramDataDir = Global.AppDataUserPath;
                        ELBETO.UniversalProgrammer.Base.PluginManager.Instance.ReloadPlugins();
                        IClassSeInitialized = true;
                    }

                    // Authentication runs on every print, using the current UserName and Password.
                    ELBETO.UniversalProgrammer.Base.UserAuthentication.AuthenticateAsureIdUser(UserName, Password, true);

                    (tech as ELBETO.AsureID.Template.Objects.TemplateIseTechnology).SelectedEncoderName = CP1000DeviceName;
                }else if(tech.TechType == ELBETO.AsureID.Template.TechnologyType.MiniSe)
                {
                    (tech as ELBETO.AsureID.Template.Objects.TemplateMiniTechnology).SelectedEncoderName = CkMiniDeviceName;
                }
            }

        }

        private static bool IClassSeInitialized;

        /// <summary>
        /// Prints the specified card.
        /// </summary>
        /// <param name="card">The card to print.</param>
        /// <param name="printerName">The name of the printer to use.</param>
        /// <param name="showPrintDialog">Whether to show the print dialog.</param>
        public void PrintCard(Card card, string printerName, bool showPrintDialog)
        {
            PrintCard(card, printerName, showPrintDialog, true);
        }

        /// <summary>
        /// Prints the specified card using the default printer.
        /// </summary>
        /// <param name="card">The card to print.</param>
        /// <param name="showPrintDialog">Whether to show the print dialog.</param>
        public void PrintCard(Card card, bool showPrintDialog)
        {
            PrintCard(card, null, showPrintDialog);
        }

        /// <summary>
        /// Prints the specified card using the default printer, without showing the print dialog.
        /// </summary>
        /// <param name="card">The card to print.</param>
        public void PrintCard(Card card)
        {
            PrintCard(card, false);
        }

        /// <summary>
        /// Prints the specified card.
        /// </summary>
        /// <param name="card">The card to print.</param>
        /// <param name="printerName">The name of the printer to use.</param>
        public void PrintCardWithSynchronizer(Card card, string printerName)
        {
            PrintCard(card, printerName, false, false, true);
        }

        /// <summary>
        /// Prints all cards in the managed cards collection.
        /// </summary>
        /// <param name="printerName">The name of the printer to use.</param>
        /// <param name="showPrintDialog">Whether to show the print dialog.</param>
        public void PrintAllCards(string printerName, bool showPrintDialog)
        {
            if (showPrintDialog)
            {
                // The dialog is shown once and its printer is used for every card, with no dialog
                // per card.
                printerName = CardPrinting.GetPrinterFromPrintDialog(printerName);
            }

            foreach (var card in Cards)
            {
                PrintCard(card, printerName, false);
            }
        }

        /// <summary>
        /// Prints all cards in the managed cards collection using the specified printer.
        /// </summary>
        /// <param name="printerName">The name of the printer to use.</param>
        public void PrintAllCards(string printerName)
        {
            PrintAllCards(printerName, false);
        }

        /// <summary>
        /// Prints all cards in the managed cards collection using the specified printer.
        /// </summary>
        public void PrintAllCards()
        {
            // Each card prints asynchronously on the default printer with no dialog.
            foreach (var card in Cards)
            {
                PrintCard(card, false);
            }
        }

        /// <summary>
        /// Cancels the current print / encoding process
        /// </summary>
        public void CancelPrint()
        {
            CardPrinting.CancelPrint();
        }

        #endregion Public Methods

        internal void SetCurrentCardRecord(Card card)
        {
            Template.CardTemplate.DataFieldManager.CardRecord =
                CardRecordSet.CardRecords[card.RecordIndex];
        }
    }
}
