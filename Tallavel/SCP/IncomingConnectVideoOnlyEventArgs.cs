/*
 * Args for IncomingConnectVideoOnly: the header plus a status byte that is kept uninterpreted,
 * both readable and writable by handlers.
 */
using System;

namespace Tallavel.SCP
{
	public class IncomingConnectVideoOnlyEventArgs : EventArgs
	{
		private SCPHeader _header;
		private byte _status;

		public IncomingConnectVideoOnlyEventArgs(SCPHeader header, byte status)
		{
			_header = header;
			_status = status;
		}
		
		public SCPHeader Header
		{
			get { return _header; }
			set { _header = value; }
		}

		public byte Status
		{
			get { return _status; }
			set { _status = value; }
		}
	}
}
