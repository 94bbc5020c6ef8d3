/*
 * Args for IncomingControlCamera, holding the header, a CAMCTRLTYPE and a duration byte. The
 * two-argument constructor chains to the full one with SCPEngine.DefaultCamCtrlDuration, so a
 * duration is always assigned.
 */
using System;

namespace Tallavel.SCP
{
	public class IncomingControlCameraEventArgs : EventArgs
	{
		private SCPHeader _header;
		private CAMCTRLTYPE _type;
		private byte _duration;

		public IncomingControlCameraEventArgs(SCPHeader header, CAMCTRLTYPE type)
			: this(header, type, SCPEngine.DefaultCamCtrlDuration)
		{}

		public IncomingControlCameraEventArgs(SCPHeader header, CAMCTRLTYPE type, byte duration)
		{
			_header = header;
			_type = type;
			_duration = duration;
		}
		
		public SCPHeader Header
		{
			get { return _header; }
			set { _header = value; }
		}

		public CAMCTRLTYPE Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public byte Duration
		{
			get { return _duration; }
			set { _duration = value; }
		}
	}
}
