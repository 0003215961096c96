/*
 * Event data carrying the new InstallState, raised by StateMonitor whenever its installer state is
 * set.
 */
using System;
using static IxtaTia.Defs;

namespace IxtaTia.Models
{
    public class InstallerStateChangedEventArgs : EventArgs
    {
        public InstallerStateChangedEventArgs(InstallState state)
        {
            State = state;
        }

        public InstallState State { get; }
    }
}
