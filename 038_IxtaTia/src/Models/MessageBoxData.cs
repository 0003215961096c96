/*
 * Header and body text of one message box, as split from a bundle variable by MessageBoxManager.
 */
namespace IxtaTia.Models
{
    class MessageBoxData
    {
        public MessageBoxData(string header, string text)
        {
            Header = header;
            Text = text;
        }

        public string Header { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
    }
}
