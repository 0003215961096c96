using System;

namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// Custom EventArgs used to when reporting LaserManager status.
    /// </summary>
    public class LaserStatusEvent : EventArgs
    {
       
        #region Public Properties
        /// <summary>
        /// Message text of the status event.
        /// </summary>
        public string StatusMessage
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default class constructor.
        /// </summary>
        /// <param name="statusMessage">Status message text.</param>
        public LaserStatusEvent(string statusMessage)
        {
            // Status text as given; null is kept as is.
            this.StatusMessage = statusMessage;
        }
        #endregion
    }
}
