/*
 * Gives a read-only view of a received telegram's 13-byte header, laid out as SCPTelegram writes
 * it; SCPEngine builds one from the incoming bytes for each event it raises.
 */
using System;

namespace Tallavel.SCP
{
	public class SCPHeader
	{
		private byte	_version;
		private byte	_telenr;
		private IWA		_destination;
		private IWA		_source;
		private SCP_FUNCTION _function;
		private SCP_ACTION	_action;
		private byte	_length;

		/// <summary>
		/// These defaults match a real DCIP_INPUT write request with length 0, so Function alone
		/// cannot tell an unparsed header apart.
		/// </summary>
		public SCPHeader()
		{
			_version = 0;
			_telenr = 0;
			_destination = new IWA();
			_source = new IWA();
			_function = SCP_FUNCTION.DCIP_INPUT;
			_action = SCP_ACTION.WRITE_REQUEST;
			_length = 0;
		}

		public SCPHeader(byte[] header):this()
		{
			// Arrays of 12 bytes or fewer leave the defaults from the parameterless constructor.
			if (header.Length > 12)
			{
				_version = header[1];
				_telenr = header[2];
				// Bytes 3-5 are the destination and 6-8 the source, as SCPTelegram writes them.
				_destination = new IWA(header[3],header[4],header[5]);
				_source = new IWA(header[6],header[7],header[8]);
				// Bytes 9 and 10 join high byte first, e.g. 02 06 gives 0x0206; a value with no
				// enum member stays a plain number.
				_function = (SCP_FUNCTION)SCPEngine.getFunctionType(header[9],header[10]);
				// Cast without masking, so flag bits such as CONFIRM stay set in Action.
				_action = (SCP_ACTION)header[11];
				// Declared information count, not checked against the array's size.
				_length = header[12];
			}
		}

		public byte Version
		{
			get  
			{ 
				return _version; 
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
				return _length; 
			}
		}
	}
}
