/*
 * Event data carrying a DialogResult; its field and constructor are internal, so only this
 * assembly can create or read it.
 */
using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class DataControlClosedEventArgs : EventArgs
    {
        internal DialogResult CloseResult;
        internal DataControlClosedEventArgs(DialogResult closeResult)
        {
            CloseResult = closeResult;
        }
    }
}
