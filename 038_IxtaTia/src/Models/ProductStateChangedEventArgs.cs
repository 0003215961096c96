/*
 * Event data carrying the new ProductState, raised by StateMonitor whenever its product state is
 * set.
 */
using System;
using static IxtaTia.Defs;

namespace IxtaTia.Models
{
    public class ProductStateChangedEventArgs : EventArgs
    {
        public ProductStateChangedEventArgs(ProductState state)
        {
            State = state;
        }

        public ProductState State { get; }
    }
}
