/*
 * Connects .NET code to the events of two COM event interfaces through standard COM connection
 * points. Each event provider wraps a COM object that must implement IConnectionPointContainer.
 * Its Init looks up the connection point for one fixed interface id and creates an empty list for
 * sink helpers. Init has to run before the connection point or the list is used, since both stay
 * null until then.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace DATASTRIP2DELib
{
/// <summary>
/// IDatastrip2DEncodeEvents Sink Helper... (Object)
/// </summary>
[TypeLibType(TypeLibTypeFlags.FHidden)]
[ClassInterface(ClassInterfaceType.None)]
public sealed class _IDatastrip2DEncodeEvents_SinkHelper : _IDatastrip2DEncodeEvents
{
    /// <summary>
    /// Zero after construction; a public field, so code outside the helper can record a connection
    /// cookie here.
    /// </summary>
    public int m_dwCookie;
    internal _IDatastrip2DEncodeEvents_SinkHelper()
    {
        m_dwCookie = 0;
    }
};

/// <summary>
/// IDatastrip2DEncodeEvents Event Provider...
/// </summary>
internal sealed partial class _IDatastrip2DEncodeEvents_EventProvider : _IDatastrip2DEncodeEvents_Event, IDisposable
{
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Untyped list that Init creates empty; it is null before Init runs.
    /// </summary>
    private ArrayList m_aEventSinkHelpers;
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    private void Init()
    {
        System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp;
        // Fixed interface id of the event interface whose connection point is requested.
        Guid guid = new Guid(new byte[] {51,110,173,0,172,125,212,17,129,13,0,80,4,10,236,127});
        // A failing HRESULT here surfaces as an exception, leaving m_ConnectionPoint and the sink
        // list unset.
        m_ConnectionPointContainer.FindConnectionPoint(ref guid, out tmp);
        m_ConnectionPoint = tmp;
        m_aEventSinkHelpers = new ArrayList();
    }
    
    public _IDatastrip2DEncodeEvents_EventProvider(object obj)
    {
        // The cast throws InvalidCastException when obj does not expose IConnectionPointContainer;
        // Init is not called here.
        m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)obj;
    }

    #region IDisposable Members

    public void Dispose()
    {
        // Runs this class's Finalize cleanup directly, then SuppressFinalize keeps the garbage
        // collector from running it a second time.
        Finalize();
        GC.SuppressFinalize(this);
    }

    #endregion
}

/// <summary>
/// IDatastrip2DEncodePropEvents Sink Helper... (Object)
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(TypeLibTypeFlags.FHidden)]
public sealed class _IDatastrip2DEncodePropEvents_SinkHelper : _IDatastrip2DEncodePropEvents
{
    public int m_dwCookie;
    internal _IDatastrip2DEncodePropEvents_SinkHelper()
    {
        m_dwCookie = 0;
    }
};

/// <summary>
/// IDatastrip2DEncodePropEvents Event Provider...
/// </summary>
internal sealed partial class _IDatastrip2DEncodePropEvents_EventProvider : _IDatastrip2DEncodePropEvents_Event, IDisposable
{
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    private ArrayList m_aEventSinkHelpers;
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
    private void Init()
    {
        System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp;

        // Same steps as the other provider's Init, but with a different fixed interface id.
        Guid guid = new Guid(new byte[] {148,118,212,252,33,132,212,17,129,22,0,80,4,10,236,127});
        m_ConnectionPointContainer.FindConnectionPoint(ref guid, out tmp);
        m_ConnectionPoint = tmp;
        m_aEventSinkHelpers = new ArrayList();
    }
    
    public _IDatastrip2DEncodePropEvents_EventProvider(object obj)
    {
        m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)obj;
    }

    #region IDisposable Members

    public void Dispose()
    {
        // Same order as the other provider: cleanup first, then finalizer suppression.
        Finalize();
        GC.SuppressFinalize(this);
    }

    #endregion
}

}
