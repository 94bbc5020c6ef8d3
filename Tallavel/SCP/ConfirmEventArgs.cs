/*
 * Holds the result of a confirmation for IncomingConfirm: the confirmed number, a raw success byte
 * and an SCP_ERROR code. Unlike the other args it has no SCP header.
 */
using System;

namespace Tallavel.SCP
{
	public class ConfirmEventArgs : EventArgs
	{
		private byte _nr;
		private byte _success;
		private SCP_ERROR _error;

		public ConfirmEventArgs(byte nr, byte success, SCP_ERROR error)
		{
			_nr = nr;
			_success = success;
			_error = error;
		}
		
		public byte Nr
		{
			get { return _nr; }
			set { _nr = value; }
		}

		public byte Success
		{
			get { return _success; }
			set { _success = value; }
		}

		public SCP_ERROR Error
		{
			get { return _error; }
			set { _error = value; }
		}
	}
}
