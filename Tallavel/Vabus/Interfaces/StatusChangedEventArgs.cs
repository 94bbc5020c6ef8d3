using System;

namespace Tallavel.Vabus.Interfaces
{
    /// <summary>  Provides data for the result events of <see cref="IVabusTL"/>.
    /// </summary>
    public class StatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the raw result code. It is an int, so it can carry any of the ushort status enum
        /// values without a cast.
        /// </summary>
        private int _Result;
        /// <summary>  Gets or sets the result.
        /// </summary>
        public int Result
        {
            get { return this._Result; }
            set { this._Result = value; }
        }

        /// <summary>
        /// The result is stored as given. The receiver decides which status enum applies to it.
        /// </summary>
        public StatusChangedEventArgs(int result)
        {
            this.Result = result;
        }
    }
}
