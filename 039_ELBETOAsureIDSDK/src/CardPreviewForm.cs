namespace ELBETO.AsureID.SDK
{
    using System;

    /// <summary>
    /// The Class CardPreviewForm.
    /// </summary>
    public static class CardPreviewForm
    {
        /// <summary>
        /// Occurs when [print].
        /// </summary>
        public static event EventHandler Print;

        /// <summary>
        /// Raises the print event.
        /// </summary>
        private static void RaisePrintEvent()
        {
            // The sender is an empty object array, not this class; handlers must not rely on the
            // sender.
            Print(new object[] { }, new EventArgs());
        }

        /// <summary>
        /// Print eventhandler.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">The event argument.</param>
        private static void printEventHandler(object sender, EventArgs e)
        {
            // The null check stops RaisePrintEvent from invoking an event with no subscribers.
            if (Print != null)
            {
                RaisePrintEvent();
            }
        }

        /// <summary>
        /// Binds the event.
        /// </summary>
        private static void BindEvent()
        {
            // The printing dialog's Print is forwarded only when someone listens here. Any earlier
            // subscription to the static dialog event is removed first, so repeated ShowForm calls
            // raise Print once per click.
            if (Print != null)
            {
                ELBETO.AsureID.Printing.Dialogs.CardPreviewForm.Print -= printEventHandler;
                ELBETO.AsureID.Printing.Dialogs.CardPreviewForm.Print += printEventHandler;
            }
        }

        /// <summary>
        /// Shows the form.
        /// </summary>
        /// <param name="Template">The template.</param>
        public static void ShowForm(Template Template, bool EnableQuickPrint)
        {
            BindEvent();
            // The false argument is passed through unchanged, and EnableQuickPrint is forwarded as
            // given.
            AsureID.Printing.Dialogs.CardPreviewForm.ShowForm(Template.CardTemplate, false, EnableQuickPrint);
        }
    }
}
