namespace VABUS32Lib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Managed side of the event interface _DVaBus32Events: handlers are added and removed per
    /// delegate; _DVaBus32Events_EventProvider implements it over the connection point.
    /// </summary>
    [ComEventInterface(typeof(_DVaBus32Events), typeof(_DVaBus32Events_EventProvider)), ComVisible(false)]
    public interface _DVaBus32Events_Event
    {
        void add_TeleReceived(_DVaBus32Events_TeleReceivedEventHandler handler);
        void remove_TeleReceived(_DVaBus32Events_TeleReceivedEventHandler handler);
    }
}
