using System;

namespace Tallavel.Vabus.Interfaces
{
    /// <summary>  Provides data for <see cref="IVabusTL.ReadDataBlockProgressEvent"/>.
    /// </summary>
    public class ProgressVChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Backing field for Percent. A byte, so 0..255 can be stored and nothing here clamps it to
        /// 100.
        /// </summary>
        private byte _Percent;
        private int _Position;
        /// <summary>  Gets or sets the progress in percent.
        /// </summary>
        public byte Percent
        {
            get { return this._Percent; }
            set { this._Percent = value; }
        }
        /// <summary>  Gets or sets the position.
        /// </summary>
        public int Position
        {
            get { return this._Position; }
            set { this._Position = value; }
        }

        /// <summary>
        /// The arguments pass through the property setters, which store them unchanged, so no range
        /// check applies at construction.
        /// </summary>
        public ProgressVChangedEventArgs(byte percent, int position)
        {
            this.Percent = percent;
            this.Position = position;
        }
    }
}
