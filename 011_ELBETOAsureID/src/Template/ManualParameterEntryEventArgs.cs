/*
 * Event data for asking the user to type a value. The raiser supplies a default text and a
 * caption, and the handler writes back UserText and may set Cancel.
 */
using System;

namespace ELBETO.AsureID.Template
{
    public class ManualParameterEntryEventArgs : EventArgs
    {
        private string _userText = String.Empty;
        private bool _cancel = false;
        private string _caption = String.Empty;


        /// <summary>
        /// Leaves UserText and Caption empty and Cancel false.
        /// </summary>
        public ManualParameterEntryEventArgs()
        {
        }

        public ManualParameterEntryEventArgs(string defaultText, string caption)
        {
            _userText = defaultText;
            _caption = caption;
        }

        public string UserText
        {
            get { return _userText; }
            set { _userText = value; }
        }

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// Has no setter; the caption is fixed when the event data is built.
        /// </summary>
        public string Caption
        {
            get { return _caption; }
        }
    }
}
