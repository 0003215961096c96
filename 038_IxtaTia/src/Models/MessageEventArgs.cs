/*
 * Event data carrying a single message string, used for progress and error reports.
 */
using System;

namespace IxtaTia.Models
{
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
