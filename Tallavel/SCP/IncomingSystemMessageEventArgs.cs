/*
 * Args for IncomingSystemMessage: the header plus number and status bytes. The constructor takes
 * nr before status, the reverse of the field order, so positional calls must follow the
 * constructor's order.
 */
using System;

namespace Tallavel.SCP
{
	public class IncomingSystemMessageEventArgs : EventArgs
	{
		private SCPHeader _header;
		private byte _status;
		private byte _nr;

		public IncomingSystemMessageEventArgs(SCPHeader header, byte nr, byte status)
		{
			_header = header;
			_nr = nr;
			_status = status;
		}
		
		public SCPHeader Header
		{
			get { return _header; }
			set { _header = value; }
		}

		public byte Nr
		{
			get { return _nr; }
			set { _nr = value; }
		}

		public byte Status
		{
			get { return _status; }
			set { _status = value; }
		}
	}
}
