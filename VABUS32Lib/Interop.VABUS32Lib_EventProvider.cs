/*
 * Connects .NET handlers for the TeleReceived event to a COM object's connection point. The first
 * add finds the connection point through Init. Each handler then gets its own sink helper, advised
 * on that point, which keeps its cookie for unadvise. Removing the last handler releases the
 * point, so the next add starts over.
 */
namespace VABUS32Lib
{
#region "_DVaBus32Events"
internal sealed partial class _DVaBus32Events_EventProvider : VABUS32Lib._DVaBus32Events_Event, System.IDisposable
{
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    private System.Collections.ArrayList m_aEventSinkHelpers;
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    /// <summary>
    /// Finds the connection point for the event interface given by the byte-array GUID and starts
    /// an empty sink list. Add calls it only while no point is held.
    /// </summary>
    void Init()
    {
        System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
        System.Guid eventInterfaceId = new System.Guid(new byte[] {
            0x2A,
            0x7F,
            0x64,
            0x62,
            0xFD,
            0xFE,
            0xD2,
            0x11,
            0xAA,
            0x98,
            0x00,
            0x60,
            0x97,
            0x60,
            0xCE,
            0x89});
        m_ConnectionPointContainer.FindConnectionPoint(ref eventInterfaceId, out pConnectionPoint);
        m_ConnectionPoint = pConnectionPoint;
        m_aEventSinkHelpers = new System.Collections.ArrayList();
    }

    public void add_TeleReceived(VABUS32Lib._DVaBus32Events_TeleReceivedEventHandler handler)
    {
        lock (this)
        {
            if (m_ConnectionPoint == null)
            {
                this.Init();
            }
            _DVaBus32Events_SinkHelper sinkHelper = new _DVaBus32Events_SinkHelper();
            int cookie = 0;
            // Advise runs before the sink is stored, so if it throws, nothing is added to the
            // list.
            m_ConnectionPoint.Advise(sinkHelper, out cookie);
            sinkHelper.m_dwCookie = cookie;
            sinkHelper.m_TeleReceivedDelegate = handler;
            m_aEventSinkHelpers.Add(sinkHelper);

        }
    }
    public void remove_TeleReceived(VABUS32Lib._DVaBus32Events_TeleReceivedEventHandler handler)
    {
        lock (this)
        {
            if (m_aEventSinkHelpers != null)
            {
                int count = m_aEventSinkHelpers.Count;
                // Only the first sink whose delegate equals the handler is removed, so a handler
                // added twice needs two removes.
                for (int i = 0; i < count; i++)
                {
                    _DVaBus32Events_SinkHelper sinkHelper = (_DVaBus32Events_SinkHelper)m_aEventSinkHelpers[i];
                    if ((sinkHelper.m_TeleReceivedDelegate != null) && (sinkHelper.m_TeleReceivedDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // count was read before RemoveAt, so 1 means the list is now empty.
                        if (count <= 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
    }

    public _DVaBus32Events_EventProvider(object container)
    {
        // The cast throws if the object is not a connection point container.
        m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
    }

    public void Dispose()
    {
        System.GC.SuppressFinalize(this);
    }
}
#endregion
}
