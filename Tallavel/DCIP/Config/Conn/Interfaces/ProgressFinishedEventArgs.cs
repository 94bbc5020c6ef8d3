namespace Tallavel.DCIP.Config.Conn.Interfaces
{
    /// <summary>
    /// Carries the gateway handed to the finish events. It does not derive from EventArgs, unlike
    /// ProgressChangedEventArgs.
    /// </summary>
    public class ProgressFinishedEventArgs
    {
        /// <summary>
        /// Private attibut of property Gateway
        /// </summary>
        private DCIPGateway _gw;

        /// <summary>
        /// Constructor of ProgressFinishedEventArgs
        /// </summary>
        /// <param name="gateway"></param>
        public ProgressFinishedEventArgs(DCIPGateway gateway)
        {
            // The gateway is stored as given, with no null check, so handlers should allow for a
            // null Gateway.
            Gateway = gateway;
        }

        /// <summary>
        /// Gateway
        /// </summary>
        public DCIPGateway Gateway
        {
            get { return _gw; }
            set { _gw = value; }
        }
    }
}
