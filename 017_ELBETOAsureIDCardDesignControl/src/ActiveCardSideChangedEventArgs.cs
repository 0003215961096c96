/*
 * Event data that carries the newly active card side control and its side type, which is copied
 * from that control when constructed.
 */
using System;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class ActiveCardSideChangedEventArgs : EventArgs
    {
        public AsCardSideControl ActiveCardSide;
        public ELBETO.AsureID.Template.Side ActiveSideType;
        public ActiveCardSideChangedEventArgs(AsCardSideControl activeCardSide)
        {
            this.ActiveCardSide = activeCardSide;
            this.ActiveSideType = activeCardSide.Side;
        }
    }
}
