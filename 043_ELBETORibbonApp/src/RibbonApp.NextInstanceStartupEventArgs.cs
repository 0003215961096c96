using System;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Provides information for the NextInstanceStartup event.
    /// </summary>
    public class NextInstanceStartupEventArgs : EventArgs
    {
        /// <summary>Initializes a new NextInstanceStartupEventArgs.</summary>
        public NextInstanceStartupEventArgs()
        {
        }
    }
}
