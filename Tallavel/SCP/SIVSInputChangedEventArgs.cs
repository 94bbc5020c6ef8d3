/*
 * Event data for a DCIP input report: the telegram header plus the input number and status that
 * SCPEngine reads from information bytes 13 and 14. Handlers can set all three values.
 */
using System;

namespace Tallavel.SCP
{
	public class SIVSInputChangedEventArgs : EventArgs
	{
		private SCPHeader	_header;
		private byte _nr;
		private byte _status;

		public SIVSInputChangedEventArgs(SCPHeader header, byte nr, byte status)
		{
			_header = header;
			_nr = nr;
			_status = status;
		}

		public SCPHeader Header
		{
			get
			{
				return _header;
			}
			set
			{
				_header = value;
			}
		}
		public byte Nr
		{
			get
			{
				return _nr;
			}
			set
			{
				_nr = value;
			}
		}
		public byte Status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
			}
		}
	}
}
