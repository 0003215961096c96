/*
 * Event data for a prompt before continuing. The raiser sets the message and caption, and handlers
 * may set Cancel. The tracking flags default to false, and the parameterless form leaves both
 * strings null.
 */
using System;

namespace ELBETO.AsureID.Template
{
	public class UserPromptBeforeContinueEventArgs : EventArgs
	{
		public string Caption { get; set; }
		public string Message { get; set; }
		public bool TrackingPlaceNextCardOnReader { get; set; }
		public bool TrackingNextCardFound { get; set; }
		public bool Cancel { get; set; }


        public UserPromptBeforeContinueEventArgs()
        {
        }

        public UserPromptBeforeContinueEventArgs(string message, string caption)
		{
			this.Message = message;
			this.Caption = caption;
		}
	}
}
