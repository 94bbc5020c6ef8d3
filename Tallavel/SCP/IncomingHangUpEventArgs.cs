/*
 * Args for IncomingHangUp, wrapping only the SCP header, which has a public setter.
 */
using System;

namespace Tallavel.SCP
{
	public class IncomingHangUpEventArgs : EventArgs
	{
		private SCPHeader _header;

		public IncomingHangUpEventArgs(SCPHeader header)
		{
			_header = header;
		}
		
		public SCPHeader Header
		{
			get { return _header; }
			set { _header = value; }
		}
	}
}
