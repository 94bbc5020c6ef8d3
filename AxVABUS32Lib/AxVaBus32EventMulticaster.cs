/*
 * Relays each TeleReceived call to its AxVaBus32 owner, which raises its own TeleReceived event
 * with itself as sender.
 */
namespace AxVABUS32Lib {
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxVaBus32EventMulticaster : VABUS32Lib._DVaBus32Events {

        private AxVaBus32 parent;

        public AxVaBus32EventMulticaster(AxVaBus32 parent) {
            this.parent = parent;
        }

        public virtual void TeleReceived() {
            // AxVaBus32.TransmitTele calls this from a background thread while holding the receive
            // lock, so handlers run there.
            this.parent.RaiseOnTeleReceived(this.parent, new System.EventArgs());
        }
    }
}
