/*
 * Event data that holds one data view name, stored exactly as the constructor receives it.
 */
using System;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class DataViewLinkChangedEventArgs : EventArgs
    {
        public string DataViewName;
        public DataViewLinkChangedEventArgs(string dataViewName)
        {
            this.DataViewName = dataViewName;
        }
    }
}
