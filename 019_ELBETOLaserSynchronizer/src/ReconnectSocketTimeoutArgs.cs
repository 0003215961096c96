/*
 * Starts with ContinueToReconnect true, and a handler may set it to false.
 */
using System;

namespace ELBETO.Laser.Synchronizer
{
    public class ReconnectSocketTimeoutArgs : EventArgs
    {
        public bool ContinueToReconnect;
        public ReconnectSocketTimeoutArgs() { ContinueToReconnect = true; }
    }
}
