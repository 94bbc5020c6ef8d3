/*
 * Args for IncomingLight: the header and a duration byte, stored unchanged and settable by
 * handlers.
 */
using System;

namespace Tallavel.SCP
{
	public class IncomingLightEventArgs : EventArgs
	{
		private SCPHeader _header;
		private byte _duration;

		public IncomingLightEventArgs(SCPHeader header, byte duration)
		{
			_header = header;
			_duration = duration;
		}
		
		public SCPHeader Header
		{
			get { return _header; }
			set { _header = value; }
		}

		public byte Duration
		{
			get { return _duration; }
			set { _duration = value; }
		}
	}
}
