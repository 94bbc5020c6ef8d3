/*
 * Args for IncomingDoorCall: the header, a DOORCALLTYPE and a number byte. All three are stored as
 * the constructor receives them and can be replaced through setters.
 */
using System;

namespace Tallavel.SCP
{
	public class IncomingDoorCallEventArgs : EventArgs
	{
		private SCPHeader _header;
		private DOORCALLTYPE _type;
		private byte _nr;

		public IncomingDoorCallEventArgs(SCPHeader header, DOORCALLTYPE type, byte nr)
		{
			_header = header;
			_type = type;
			_nr = nr;
		}
		
		public SCPHeader Header
		{
			get { return _header; }
			set { _header = value; }
		}

		public DOORCALLTYPE Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public byte Nr
		{
			get { return _nr; }
			set { _nr = value; }
		}
	}
}
