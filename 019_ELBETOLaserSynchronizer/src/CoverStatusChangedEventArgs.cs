/*
 * Carries the new cover position to handlers of a cover status change.
 */
using System;

namespace ELBETO.Laser.Synchronizer
{
    public class CoverStatusChangedEventArgs : EventArgs
    {
        public CoverPosition CoverStatus;
        public CoverStatusChangedEventArgs(CoverPosition Position) { CoverStatus = Position; }
    }
}
