namespace ELBETO.AsureID.SDK
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using ELBETO.AsureID.Printing;
    using ELBETO.AsureID.Printing.Dialogs;
    using ELBETO.AsureID.Template;

    /// <summary>
    /// The Class CardPreview.
    /// </summary>
    internal class CardPreview
    {
        /// <summary>
        /// The template
        /// </summary>
        private Template _template;

        /// <summary>
        /// Print preview dialog
        /// </summary>
        private PrintPreviewDialog _printPreviewDialog;

        /// <summary>
        /// Print document
        /// </summary>
        private PrintDocument _printDocument;

        /// <summary>
        /// Front card rendering
        /// </summary>
        private CardRendering _cardRenderingFront;

        /// <summary>
        /// Back card rendering
        /// </summary>
        private CardRendering _cardRenderingBack;

        /// <summary>
        /// The _front rendered
        /// </summary>
        private bool _frontRendered;

        /// <summary>
        /// The _back rendered
        /// </summary>
        private bool _backRendered;

        /// <summary>
        /// Initializes a new instance of the <see cref="CardPreview"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public CardPreview(Template template)
        {
            // The constructor only wires the print document; rendering waits for PreviewCard, so
            // the preview always reflects the card record bound at that moment.
            this._template = template;
            this._printDocument = new PrintDocument();
            this._printDocument.BeginPrint += this._printDocument_BeginPrint;
            this._printDocument.PrintPage += this.printDocument_PrintPage;
        }

        /// <summary>
        /// Display the preview.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        public void PreviewCard(string printerName)
        {
            // Only the first card of the template is previewed; an empty Cards list throws here.
            this._cardRenderingFront = new CardRendering(this._template.CardTemplate.Cards[0].FrontSide);
            this._cardRenderingFront.RenderToImage();
            // The back side is rendered only for two-sided cards, so _cardRenderingBack stays null
            // for one-sided ones and must not be used then.
            if (this._template.CardTemplate.Cards[0].CardNumberOfSides == CardNumberOfSides.Two)
            {
                this._cardRenderingBack = new CardRendering(this._template.CardTemplate.Cards[0].BackSide);
                this._cardRenderingBack.RenderToImage();
            }

            // PaperSize takes hundredths of an inch, and the page size is scaled by 10000/30000,
            // i.e. divided by 3; for example, a width of 1011 gives 337. Integer division
            // truncates any remainder.
            this._printDocument.DefaultPageSettings.PaperSize = new PaperSize(
                string.Empty, 
                (this._cardRenderingFront.PageSize.Width * 10000) / 30000, 
                (this._cardRenderingFront.PageSize.Height * 10000) / 30000);
            // A null printer name keeps the system default printer, while an empty string is
            // assigned as given.
            if (printerName != null)
            {
                this._printDocument.DefaultPageSettings.PrinterSettings.PrinterName = printerName;
            }

            // Both flags are reset so that each preview starts again from the front page, because
            // the preview dialog reruns PrintPage from the start.
            this._frontRendered = false;
            this._backRendered = false;

            // Mono's preview leaves its own controller on the document and a later dialog prints
            // through it, getting no pages: each dialog starts from a plain controller.
            this._printDocument.PrintController = new StandardPrintController();
            this._printPreviewDialog = new PrintPreviewDialog();
            this._printPreviewDialog.StartPosition = FormStartPosition.CenterScreen;
            this._printPreviewDialog.Document = this._printDocument;
            this._printPreviewDialog.ShowDialog();
        }

        /// <summary>
        /// Handles the BeginPrint event of the document control.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.Drawing.Printing.PrintEventArgs"/> instance containing the event data.</param>
        private void _printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            // A run whose print controller is no preview one (the preview dialog's print button) is a
            // real print: it is cancelled here and sent through CardPrinting instead, so the card
            // prints with the card printer path rather than as a plain page.
            if (!this._printDocument.PrintController.IsPreview)
            {
                e.Cancel = true;
                this._printPreviewDialog.Hide();
                this._printPreviewDialog.Dispose();

                // PrintCard(true) shows the print dialog and returns without waiting for the job.
                CardPrinting cardPrinting = new CardPrinting(this._template);
                cardPrinting.PrintCard(true);
            }
        }

        /// <summary>
        /// Handles the PrintPage event of the printDocument control.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.Drawing.Printing.PrintPageEventArgs"/> instance containing the event data.</param>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Pages are produced in order: front first, then back, only when the card has two
            // sides. HasMorePages tells the print system whether to call this handler again.
            if (!this._frontRendered)
            {
                this._cardRenderingFront.RenderToGraphics(e.Graphics, CardMode.Print);
                this._frontRendered = true;
                if (this._template.CardTemplate.Cards[0].CardNumberOfSides == CardNumberOfSides.Two)
                {
                    // Returning early keeps HasMorePages true, so this handler is called once more
                    // for the back side.
                    e.HasMorePages = true;
                    return;
                }
            }
            else if (!this._backRendered
                    && this._template.CardTemplate.Cards[0].CardNumberOfSides == CardNumberOfSides.Two)
            {
                this._cardRenderingBack.RenderToGraphics(e.Graphics, CardMode.Print);
                this._backRendered = true;
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// Display the preview in the Asure ID Preview Dialog
        /// </summary>
        /// <param name="card">Card object to preview</param>
        public void AsureIDPreviewDialog(Card card)
        {
            // The handler removes itself after one print, so each call to this method allows one
            // print from the dialog. If the dialog is closed without printing, the handler stays
            // subscribed until the next call, which removes it before adding it again.
            CardPreviewForm.Print -= this.printEventHandler;
            CardPreviewForm.Print += this.printEventHandler;
            CardPreviewForm.ShowForm(this._template, true);
        }

        /// <summary>
        /// Handles the Print event of the cardPreviewDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void printEventHandler(object sender, EventArgs e)
        {
            CardPrinting cardPrinting = new CardPrinting(this._template);
            cardPrinting.PrintCard(true);
            CardPreviewForm.Print -= this.printEventHandler;
        }
    }
}
