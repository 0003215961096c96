namespace ELBETO.AsureID.SDK
{
    /// <summary>
    /// The Card Class represents a single card in the CardManager.
    /// </summary>
    public class Card
    {
        /// <summary>
        /// Gets or sets the template.
        /// </summary>
        /// <value>The template.</value>
        public Template Template { get; private set; }

        /// <summary>
        /// Gets or sets the data fields.
        /// </summary>
        /// <value>The data fields.</value>
        public DataFieldCollection DataFields { get; private set; }

        /// <summary>
        /// Gets or sets the card manager.
        /// </summary>
        /// <value>The card manager.</value>
        internal CardManager CardManager { get; set; }

        /// <summary>
        /// Gets or sets the index of the record.
        /// </summary>
        /// <value>The index of the record.</value>
        internal int RecordIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Card" /> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public Card(Template template)
        {
            this.Template = template;
            // The data fields are created empty from the template.
            this.DataFields = new DataFieldCollection(this.Template);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Card"/> class.
        /// </summary>
        /// <param name="dataFields">The data fields.</param>
        public Card(DataFieldCollection dataFields)
        {
            // The template comes from the data fields, so the card and its fields always share one
            // template.
            this.Template = dataFields.Template;
            this.DataFields = dataFields;
        }

        /// <summary>
        /// Previews the card using asure ID dialog.
        /// </summary>
        public void PreviewCardUsingAsureIdDialog()
        {
            // CardManager is set only from inside the library. A Card built directly by a caller
            // has it null, so these methods throw until a manager adopts the card.
            this.CardManager.PreviewCardUsingAsureIdDialog(this);
        }

        /// <summary>
        /// Displays the Card Preview
        /// </summary>
        /// <param name="PrinterName"></param>
        public void Preview(string PrinterName)
        {
            this.CardManager.PreviewCard(this, PrinterName);
        }
        /// <summary>
        /// Displays the Card Preview
        /// </summary>
        public void Preview()
        {
            this.Preview(null);
        }

        /// <summary>
        /// Prints the specified printer name.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="showPrintDialog">if set to <c>true</c> [show print dialog].</param>
        public void Print(string printerName, bool showPrintDialog, bool printAsync)
        {
            // printAsync is not passed on; the manager decides whether to wait.
            this.CardManager.PrintCard(this, printerName, showPrintDialog);
        }

        /// <summary>
        /// Prints the specified printer name.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="showPrintDialog">if set to <c>true</c> [show print dialog].</param>
        public void Print(string printerName, bool showPrintDialog)
        {
            this.Print(printerName, showPrintDialog, true);
        }

        /// <summary>
        /// Prints the specified show print dialog.
        /// </summary>
        /// <param name="showPrintDialog">if set to <c>true</c> [show print dialog].</param>
        public void Print(bool showPrintDialog)
        {
            // null keeps the manager's current or default printer, unlike an empty string.
            this.Print(null, showPrintDialog, true);
        }

        /// <summary>
        /// Prints this instance.
        /// </summary>
        public void Print()
        {
            this.Print(null, false);
        }

        /// <summary>
        /// Cancels the print.
        /// </summary>
        public void CancelPrint()
        {
            this.CardManager.CancelPrint();
        }
    }
}
