/*
 * Delegates and argument types for iDirector events. Driver events carry a DirEventArgs with its
 * event type, and property changes add the property id with its old and new values. Volume changes
 * on a device carry an argument class with no data.
 */
using System;

namespace ELBETO.iDirector
{
    public delegate void DirDriverEventHandler(ELBETO.iDirector.Driver.IDriver sender, DirEventArgs e);

    public delegate void DirVolumeChangedEventHandler(DirDeviceObject sender, DirVolumeChangedEventArgs e);

    public class DirEventArgs : EventArgs
    {
        public DirEventArgs(DirEventArgType type)
        {
            EventType = type;
        }

        public DirEventArgType EventType { get; private set; }
    }

    public class DirPropertyEventArgs : DirEventArgs
    {
        /// <summary>
        /// EventType is always PropertyChanged for this class.
        /// </summary>
        public DirPropertyEventArgs(uint propID, object oldValue, object newValue) : base(DirEventArgType.PropertyChanged)
        {
            PropID = propID;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public uint PropID { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    /// <summary>
    /// Raised by a device when the card in front of it changes (another card, or none).
    /// </summary>
    public class DirVolumeChangedEventArgs : EventArgs
    {
    }
}
