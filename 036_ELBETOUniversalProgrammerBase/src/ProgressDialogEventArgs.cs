using System;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Progress of a long operation: a message and how far it is (0-100).
    /// </summary>
    public class ProgressDialogEventArgs : EventArgs
    {
        public string Message { get; private set; }
        public uint PercentComplete { get; private set; }

        public ProgressDialogEventArgs(string message, uint percentComplete)
        {
            Message = message;
            PercentComplete = percentComplete;
        }
    }
}
