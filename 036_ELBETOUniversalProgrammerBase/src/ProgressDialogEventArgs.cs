using System;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Progress of a long operation: a message and how far it is (0-100).
    /// </summary>
    public class ProgressDialogEventArgs : EventArgs
    {
        public string Message { get; private set; }
        public int PercentComplete { get; private set; }

        public ProgressDialogEventArgs(string message, int percentComplete)
        {
            Message = message;
            PercentComplete = percentComplete;
        }
    }
}
