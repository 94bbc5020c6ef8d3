/*
 * Carries one received telegram's function, destination and source bytes, info bytes, status code
 * and timestamp as event data; the constructor fills every property, and handlers can overwrite
 * any of them afterwards.
 */
using System;

namespace Tallavel.Vabus.Interfaces
{
    /// <summary>
    /// Class for event ReceiveTelegramme
    /// </summary>
    public class ReceiveTelegrammeEventArgs: EventArgs
    {
        /// <summary>
        /// Takes function before destination, unlike the Destination, Function, Source order of
        /// IVabusAL.SendTelegram, so check positional arguments carefully.
        /// </summary>
        public ReceiveTelegrammeEventArgs(
            byte function, byte destination, byte source, byte[] info, int status, DateTime DTTele)
        {
            this.Function = function;
            this.Destination = destination;
            this.Source = source;
            // Stores the caller's array reference, so later changes to that array show through
            // Info.
            this.Info = info;
            this.Status = status;
            this.DateAndTimeInfo = DTTele;
        }

        private byte _function;
        public byte Function
        {
            get { return this._function; }
            set { this._function = value; }
        }

        private byte _destination;
        public byte Destination
        {
            get { return this._destination; }
            set { this._destination = value; }
        }

        private byte _source;
        /// <summary>  Gets or sets the source address.
        /// </summary>
        public byte Source
        {
            get { return this._source; }
            set { this._source = value; }
        }

        private byte[] _info;
        public byte[] Info
        {
            get { return this._info; }
            set { this._info = value; }
        }

        private int _status;
        public int Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        /// <summary>
        /// Backs DateAndTimeInfo, taken from the constructor's DTTele argument.
        /// </summary>
        private DateTime _DTTele;
        public DateTime DateAndTimeInfo
        {
            get { return this._DTTele; }
            set { this._DTTele = value; }
        }
    }
}
