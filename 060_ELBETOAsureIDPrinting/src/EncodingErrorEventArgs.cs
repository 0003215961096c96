/*
 * Carries an encoding error's caption and message to event handlers; the constructor sets both
 * fields.
 */
using System;

namespace ELBETO.AsureID.Printing
{
    public class EncodingErrorEventArgs : EventArgs
    {
        /// <summary>
        /// These are public fields, so any handler can read or overwrite them.
        /// </summary>
        public string ErrorCaption;
        public string ErrorMessage;

        public EncodingErrorEventArgs(string caption, string message)
        {
            ErrorCaption = caption;
            ErrorMessage = message;
        }
    }
}
