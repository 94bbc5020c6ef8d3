/*
 * Args for IncomingCallInternal, holding the header and the IWA destination. It has the same shape
 * as the call-door args but is a separate type, so the two events stay distinct.
 */
using System;

namespace Tallavel.SCP
{
	public class IncomingCallInternalEventArgs : EventArgs
	{
		private SCPHeader _header;
		private IWA _destination;

		public IncomingCallInternalEventArgs(SCPHeader header, IWA destination)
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
