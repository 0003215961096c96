/*
 * Shows a small window with a marquee bar while card information is read, one technology at a
 * time, from the first card of the entry control's current template. StartCardInfoRetrieval shows
 * the form over the entry control and paints it at once. It then builds a TechnologyEncodeInfo for
 * each supporting technology and joins the texts they return, one per line. The form is hidden in
 * finally on every path, including exceptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Shows "connecting to card" while the card information of the template's technologies is read
    /// through the selected encoder.
    /// </summary>
    public class CardInfoProgressForm : DevExpress.XtraEditors.XtraForm
    {
        private LabelControl messageLabel;
        private MarqueeProgressBarControl progressBar;

        public CardInfoProgressForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the card information of every technology of the template's first card that
        /// supports it. The information read comes back in message with EncodeResult.Warning (the
        /// caller shows it); a technology that reads nothing gives EncodeResult.Error.
        /// </summary>
        public EncodeResult StartCardInfoRetrieval(AsEntryControl entryControl, string printer, out string message)
        {
            message = string.Empty;
            // A null or empty printer fills the placeholder with nothing; otherwise a space
            // followed by the name is inserted.
            messageLabel.Text = String.Format(Properties.Resources.strConnectingToCardOnEncoder, String.IsNullOrEmpty(printer) ? string.Empty : " " + printer);
            Show(entryControl);
            // The reads below run on this thread, so without an explicit Refresh the label and bar
            // could stay unpainted until the method returns.
            Refresh();
            try
            {
                CardTemplate template = entryControl.CurrentTemplate;
                // Only Cards[0] is read. An empty card list throws, and the catch turns that into
                // Error with the exception text.
                foreach (ITemplateTechnology technology in template.Cards[0].TechnologyObjects)
                {
                    if (!technology.SupportsCardInfo)
                        continue;
                    TechnologyEncodeInfo encodeInfo = new TechnologyEncodeInfo(entryControl.IClassSeDataManager);
                    encodeInfo.Reader = printer;
                    encodeInfo.DataFieldManager = template.DataFieldManager;
                    encodeInfo.LoggedInUser = entryControl.LoggedInUser;
                    string info;
                    bool read = technology.GetCardInfo(encodeInfo, out info);
                    // The text is appended even when the read fails, so an Error carries every
                    // text up to and including the failing technology. For example, texts "A" and
                    // "B" give "A", a new line, then "B".
                    message += (message.Length > 0 ? Environment.NewLine : string.Empty) + info;
                    if (!read)
                        return EncodeResult.Error;
                }
                // This is also returned, with an empty message, when no technology supports card
                // info.
                return EncodeResult.Warning;
            }
            catch (Exception ex)
            {
                // The exception text replaces anything collected so far.
                message = ex.Message;
                return EncodeResult.Error;
            }
            finally
            {
                Hide();
            }
        }

        private void InitializeComponent()
        {
            this.messageLabel = new LabelControl();
            this.progressBar = new MarqueeProgressBarControl();
            this.SuspendLayout();
            this.messageLabel.Location = new Point(12, 12);
            this.messageLabel.Text = Properties.Resources.strConnectingToCard;
            this.progressBar.Location = new Point(12, 36);
            this.progressBar.Size = new Size(300, 18);
            this.ClientSize = new Size(324, 68);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.progressBar);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.strCardInfo;
            this.ResumeLayout(false);
        }
    }
}
