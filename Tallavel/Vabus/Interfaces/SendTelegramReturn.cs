using System;

namespace Tallavel.Vabus.Interfaces
{
    /// <summary>
    /// Data send by VABUS-Interface.
    /// </summary>
    public class SendTelegramReturn
    {
        private UInt16 _status;
        private DateTime _DTTele;

        /// <summary>
        /// The status of the telegram send process.
        /// </summary>
        public Int32 Status
        {
            // Widens the stored UInt16, so the value read back is always in 0..65535.
            get { return this._status; }
            // The cast keeps only the low 16 bits. For example, 65536 reads back as 0 and -1 reads
            // back as 65535. Values outside ushort range do not survive.
            set { this._status = (UInt16)value; }
        }

        /// <summary>
        /// The Time And Date Info of Send.
        /// </summary>
        public DateTime TimeAndDateInfo
        {
            get { return this._DTTele; }
            set { this._DTTele = value; }
        }
    }
}
