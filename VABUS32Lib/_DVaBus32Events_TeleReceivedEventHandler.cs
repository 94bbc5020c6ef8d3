/*
 * Parameterless handler type for TeleReceived, hidden from COM by ComVisible(false).
 */
namespace VABUS32Lib
{
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    [ComVisible(false)]
    public delegate void _DVaBus32Events_TeleReceivedEventHandler();
}
