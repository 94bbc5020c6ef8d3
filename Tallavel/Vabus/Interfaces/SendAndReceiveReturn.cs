using System;

namespace Tallavel.Vabus.Interfaces
{
    /// <summary>
    /// Data from IVabusAL.SendAndWaitForReceive()
    /// </summary>
    public class SendAndReceiveReturn
    {
        private UInt16 _sendStatus;
        private DateTime _sendDTTele;
        private UInt16 _recStatus;
        private DateTime _recDTTele;
        /// <summary>
        /// Starts as a 256-byte buffer, so ReceiveTelebytes is non-null until a caller assigns
        /// null. Its length says nothing about how many bytes were received.
        /// </summary>
        private byte[] _recTelebytes = new byte[256];

        /// <summary>
        /// The status of the telegram send process.
        /// </summary>
        public UInt16 SendStatus
        {
            get { return this._sendStatus; }
            set { this._sendStatus = value; }
        }

        /// <summary>
        /// The Time And Date Info of Send.
        /// </summary>
        public DateTime SendTimeAndDateInfo
        {
            get { return this._sendDTTele; }
            set { this._sendDTTele = value; }
        }

        /// <summary>
        /// The status of the telegram receive process.
        /// </summary>
        public UInt16 ReceiveStatus
        {
            // Compare against ReceiveTelegramStatusEventValues, for example 6 for a positive
            // answer or 61443 for a timeout.
            get { return this._recStatus; }
            set { this._recStatus = value; }
        }

        /// <summary>
        /// The Time And Date Info of Receive.
        /// </summary>
        public DateTime ReceiveTimeAndDateInfo
        {
            get { return this._recDTTele; }
            set { this._recDTTele = value; }
        }

        /// <summary>
        /// The telegram date received.
        /// </summary>
        public byte[] ReceiveTelebytes
        {
            get { return this._recTelebytes; }
            // Replaces the array reference, so the default 256-byte buffer is dropped. Callers
            // must not assume a fixed length after this.
            set { this._recTelebytes = value; }
        }
    }
}
