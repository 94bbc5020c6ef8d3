using System;


namespace Tallavel.DCIP.Config.Conn.Interfaces
{
    /// <summary>
    /// Carries the progress value raised by the read and write configuration update events. The
    /// value is a byte, so it can never be negative or above 255.
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Private attribut of Property Percent
        /// </summary>
        private byte _percent;

        /// <summary>
        /// Constructor of ProgressChangedEventArgs
        /// </summary>
        /// <param name="percent"></param>
        public ProgressChangedEventArgs(byte percent)
        {
            // Assigned through the property, so the constructor and later setters share the same
            // backing field.
            Percent= percent;
        }

        /// <summary>
        /// Percent
        /// </summary>
        public byte Percent
        {
            get { return _percent; }
            set { _percent = value; }
        }
    }
}
