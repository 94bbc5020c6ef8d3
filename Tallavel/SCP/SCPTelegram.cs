/*
 * Holds the fields of one outgoing telegram and turns them into bytes on demand. SCPEngine builds
 * one per request and returns its Telegram bytes.
 */
using System;

namespace Tallavel.SCP
{
	public class SCPTelegram
	{
		private byte	_telenr;
		private IWA		_destination;
		private IWA		_source;
		private SCP_FUNCTION _function;
		private SCP_ACTION	_action;
		private byte[] _information;

		public SCPTelegram(byte telegramnumber, IWA destination, IWA source, SCP_FUNCTION function, SCP_ACTION action, byte[] information)
		{
			_telenr = telegramnumber;
			_destination = destination;
			_source = source;
			_function = function;
			_action = action;
			// The array is kept by reference, so later changes to it alter Length and Telegram.
			_information = information;
		}

		public byte Version
		{
			get  
			{ 
				return SCPEngine.VERSION; 
			}
		}
		public byte TelegramNumber
		{
			get  
			{ 
				return _telenr; 
			}
		}
		public IWA Destination
		{
			get  
			{ 
				return _destination; 
			}
		}
		public IWA Source
		{
			get  
			{ 
				return _source; 
			}
		}
		public SCP_FUNCTION Function
		{
			get  
			{ 
				return _function; 
			}
		}
		public SCP_ACTION Action
		{
			get  
			{ 
				return _action; 
			}
		}
		public byte Length
		{
			get  
			{ 
				return Convert.ToByte(_information.Length); 
			}
		}
		public byte[] Information
		{
			get  
			{ 
				return _information; 
			}
		}

		/// <summary>
		/// Layout is SOH, version, number, three destination bytes, three source bytes, function
		/// high then low, action, length, then the information. func_bytes[1] is the high byte on a
		/// little-endian machine. For example, LiftUp numbered 5 from 000002 to 000001 gives 01 01
		/// 05 00 00 01 00 00 02 02 01 10 00. Information longer than 255 bytes makes Convert.ToByte
		/// throw.
		/// </summary>
		public byte[] Telegram
		{
			get
			{
				byte[] rv = new byte[13 + _information.Length];
				byte[] func_bytes = BitConverter.GetBytes((ushort)_function);
				byte[] dst = _destination.Value;
				byte[] src = _source.Value;
				rv[0] = SCPEngine.SOH;
				rv[1] = SCPEngine.VERSION;
				rv[2] = _telenr;
				rv[3] = dst[0];
				rv[4] = dst[1];
				rv[5] = dst[2];
				rv[6] = src[0];
				rv[7] = src[1];
				rv[8] = src[2];
				rv[9] = func_bytes[1];
				rv[10] = func_bytes[0];
				rv[11] = (byte)_action;
				rv[12] = Convert.ToByte(_information.Length);
				for (int i=0;i<_information.Length;i++)
				{
					rv[i+13]=_information[i];
				}
				return rv;
			}
		}
	}
}
