/*
 * Carries a telegram header and the function error code that SCPEngine reads from byte 13. That
 * code is UNKNOWN when an error telegram arrives without one.
 */
using System;

namespace Tallavel.SCP
{
	public class SCPErrorEventArgs : EventArgs
	{
		private SCPHeader	_header;
		private SCP_FUNCTION_ERROR _error;

		public SCPErrorEventArgs(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			_header = header;
			_error = error;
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
		public SCP_FUNCTION_ERROR Error
		{
			get
			{
				return _error;
			}
			set
			{
				_error = value;
			}
		}
	}
}
