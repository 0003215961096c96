/*
 * Message event data for the end of a run; it adds whether a restart is required and whether one
 * has already been started.
 */
namespace IxtaTia.Models
{
    public class FinishMessageEventArgs : MessageEventArgs
    {
        public FinishMessageEventArgs(string message, bool restartRequired, bool restartInitiated) : base(message)
        {
            RestartRequired = restartRequired;
            RestartInitiated = restartInitiated;
        }

        public bool RestartRequired { get; private set; }
        public bool RestartInitiated { get; private set; }
    }
}
