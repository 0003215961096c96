using System;
using System.Runtime.InteropServices;

namespace DATASTRIP2DELib
{
    /// <summary>
    /// The coclass interface of the Datastrip 2D encoder: the encoding interface and its event
    /// source.
    /// </summary>
    [ComImport, Guid("00AD6E31-7DAC-11D4-810D-0050040AEC7F")]
    public interface Datastrip2DEncode : IDatastrip2DEncode, _IDatastrip2DEncodeEvents_Event
    {
    }

    /// <summary>
    /// Outgoing event interface of the encoder; the code handles none of its events.
    /// </summary>
    [ComImport, Guid("00AD6E33-7DAC-11D4-810D-0050040AEC7F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IDatastrip2DEncodeEvents
    {
    }

    [ComVisible(false)]
    public interface _IDatastrip2DEncodeEvents_Event
    {
    }

    /// <summary>
    /// Outgoing property-change event interface of the encoder; the code handles none of its
    /// events.
    /// </summary>
    [ComImport, Guid("FCD47694-8421-11D4-8116-0050040AEC7F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IDatastrip2DEncodePropEvents
    {
    }

    [ComVisible(false)]
    public interface _IDatastrip2DEncodePropEvents_Event
    {
    }

    internal sealed partial class _IDatastrip2DEncodeEvents_EventProvider
    {
        /// <summary>
        /// Disconnects every sink this provider advised and releases the connection point.
        /// </summary>
        private void Finalize()
        {
            if (m_ConnectionPoint == null)
                return;
            foreach (_IDatastrip2DEncodeEvents_SinkHelper sink in m_aEventSinkHelpers)
                m_ConnectionPoint.Unadvise(sink.m_dwCookie);
            m_aEventSinkHelpers.Clear();
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
        }
    }

    internal sealed partial class _IDatastrip2DEncodePropEvents_EventProvider
    {
        /// <summary>
        /// Disconnects every sink this provider advised and releases the connection point.
        /// </summary>
        private void Finalize()
        {
            if (m_ConnectionPoint == null)
                return;
            foreach (_IDatastrip2DEncodePropEvents_SinkHelper sink in m_aEventSinkHelpers)
                m_ConnectionPoint.Unadvise(sink.m_dwCookie);
            m_aEventSinkHelpers.Clear();
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
        }
    }
}
