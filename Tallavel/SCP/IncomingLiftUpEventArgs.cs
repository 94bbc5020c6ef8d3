/*
 * Args for IncomingLiftUp, wrapping only the SCP header, which has a public setter.
 */
using System;

namespace Tallavel.SCP
{
	public class IncomingLiftUpEventArgs : EventArgs
	{
		private SCPHeader _header;

		public IncomingLiftUpEventArgs(SCPHeader header)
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
