/*
 * Implements the event interface in managed code so the control can call TeleReceived, which
 * forwards to a stored delegate.
 */
namespace VABUS32Lib
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DVaBus32Events_SinkHelper : _DVaBus32Events
    {
        public _DVaBus32Events_TeleReceivedEventHandler m_TeleReceivedDelegate;
        public int m_dwCookie;

        public void TeleReceived()
        {
            // A null delegate means no handler is attached, and the call then does nothing.
            if (this.m_TeleReceivedDelegate != null)
            {
                this.m_TeleReceivedDelegate();
            }
        }

        /// <summary>
        /// Internal, so only this assembly creates sinks; both fields start empty.
        /// </summary>
        internal _DVaBus32Events_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_TeleReceivedDelegate = null;
        }
    }
}
