/*
 * Event arguments that carry a byte array to event handlers.
 */
using System;

namespace Tallavel.SCP
{
    public class SCPTelegramEventArgs : EventArgs
    {
        public SCPTelegramEventArgs(byte[] data) 
        {
            // The array is stored by reference, so caller changes to it show through Data.
            Data = data;
        }

        byte[] _data;
        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }

    }
}
