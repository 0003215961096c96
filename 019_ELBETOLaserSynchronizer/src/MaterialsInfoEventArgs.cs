/*
 * Carries a MaterialsInfo value to handlers of materials information events.
 */
using System;

namespace ELBETO.Laser.Synchronizer
{
    public class MaterialsInfoEventArgs : EventArgs
    {
        public MaterialsInfo Information;
        public MaterialsInfoEventArgs(MaterialsInfo Info) { Information = Info; }
    }

}
