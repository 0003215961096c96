/*
 * Adapts a TechnologyStatusUpdate delegate to ICrossAppDomainProgressNotifier, passing progress
 * messages on and clearing the status once work completes.
 */
using System;

namespace ELBETO.UniversalProgrammer.Base
{
    [Serializable]
    public class CrossDomainStatusUpdater : ICrossAppDomainProgressNotifier
    {
        private TechnologyStatusUpdate _statusUpdater = null;

        public CrossDomainStatusUpdater(TechnologyStatusUpdate statusUpdater)
        {
            _statusUpdater = statusUpdater;
        }

        #region ICrossAppDomainProgressNotifier Members

        public void Notify(string message, uint percentComplete)
        {
            if (_statusUpdater != null)
            {
                // For example, ("Writing", 40) passes "Writing", while ("Done", 100) passes an
                // empty string.
                _statusUpdater(percentComplete < 100 ? message : string.Empty);
            }
        }

        #endregion
    }
}
