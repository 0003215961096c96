/*
 * Tells handlers whether the card should be flipped 180 degrees on eject.
 */
using System;

namespace ELBETO.Laser.Synchronizer
{
    public class LamReadyForLaserEjectArgs : EventArgs
    {
        public bool EjectCardFlip180;
        public LamReadyForLaserEjectArgs(bool Eject180) { EjectCardFlip180 = Eject180; }
    }
}
