/*
 * Args for IncomingCallDoor, holding the SCP header and the IWA destination. Both stay settable
 * after construction, so a handler can replace them.
 */
using System;

namespace Tallavel.SCP
{
	public class IncomingCallDoorEventArgs : EventArgs
	{
		private SCPHeader _header;
		private IWA _destination;

		public IncomingCallDoorEventArgs(SCPHeader header, IWA destination)
		{
			_header = header;
			_destination = destination;
		}
		
		public SCPHeader Header
		{
			get { return _header; }
			set { _header = value; }
		}

		public IWA Destination
		{
			get { return _destination; }
			set { _destination = value; }
		}
	}
}
