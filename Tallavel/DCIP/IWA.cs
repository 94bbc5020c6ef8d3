/*
 * Holds a three-byte address as its most significant, middle and least significant bytes, and
 * converts it between byte arrays, six-digit hex strings and the Tallavel.SCP.IWA type. Hex text
 * is parsed two characters per byte, and parse failures are rethrown as IWAException. XML
 * serialization skips the byte-array Value and writes only the hex form, as the attribute "value".
 * Reading the XML back goes through the setter of ValueSerialize.
 */
using System;
using System.Xml.Serialization;

namespace Tallavel.DCIP
{
	/// <summary>
	/// Interface to store an integrated workstation address
	/// </summary>

	[Serializable]
	public class IWA
	{
		#region fields

		private byte _msb;
		private byte _middle;
		private byte _lsb;

		#endregion

		public IWA() : this(0, 0, 0)
		{
		}

		public IWA(byte msb, byte middle, byte lsb)
			:this(new byte[]{msb, middle, lsb})
		{
		}

		/// <summary>
		/// An array whose length is not three gives the address 000000 rather than an error.
		/// </summary>
		public IWA(byte[] address)
		{
			if (address.Length == 3)
			{
				_msb = address[0];
				_middle = address[1];
				_lsb = address[2];
			}
			else
			{
				_msb = 0;
				_middle = 0;
				_lsb = 0;
			}
		}

		public IWA(string address)
		{
			// Short input is left-padded with zeros, so "1A2" becomes "0001A2" and parses to 0x00,
			// 0x01, 0xA2. Characters past the sixth are never read.
			while(address.Length < 6)
			{
				address = "0" + address;
			}
			try
			{
				_msb = System.Byte.Parse(address.Substring(0,2), System.Globalization.NumberStyles.AllowHexSpecifier);
				_middle = System.Byte.Parse(address.Substring(2,2), System.Globalization.NumberStyles.AllowHexSpecifier);
				_lsb = System.Byte.Parse(address.Substring(4,2), System.Globalization.NumberStyles.AllowHexSpecifier);
			}
			catch (Exception e)
			{
				throw new IWAException("String don't represent an IWA-Address", e);			
			}
		}

		public override string ToString()
		{
			// Each byte becomes two uppercase hex digits, so 0x01, 0xA2, 0x0F gives "01A20F".
			return string.Format("{0,2:X2}{1,2:X2}{2,2:X2}", _msb, _middle, _lsb);
		}

		public string ToDecimalString() { return ((Tallavel.SCP.IWA)this).ToDecimalString(); }
		/// <summary>
		/// Both conversions pass the three bytes through Value, which builds a fresh array on each
		/// call.
		/// </summary>
		public static implicit operator Tallavel.SCP.IWA(IWA address) { return new Tallavel.SCP.IWA(address.Value); }
		public static implicit operator IWA(Tallavel.SCP.IWA address) { return new IWA(address.Value); }

		public bool Equals(IWA address)
		{
			// Compares the addresses byte by byte. Gateway.Equals uses this overload to compare
			// its IWA.
			if (address.Value[0] == _msb && address.Value[1] == _middle && address.Value[2] == _lsb)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		#region Properties

		/// <summary>
		/// Array of single IWA-Parts
		/// </summary>
		[XmlIgnore]
		public byte[] Value
		{
			get 
			{
				// Builds a new array on every call, so changing the returned bytes leaves this
				// address unchanged.
				byte[] returnvalue = new byte[3] { _msb, _middle, _lsb };
				return returnvalue;
			}
			set
			{
				// An array of any other length is ignored, and the address keeps its old bytes.
				if (value.Length == 3)
				{
					_msb = value[0];
					_middle = value[1];
					_lsb = value[2];
				}
			}
		}

		[XmlAttribute("value")]
		public string ValueSerialize
		{
			get
			{
				return this.ToString();
			}
			set
			{
				// Unlike the string constructor, this setter does not pad. Text shorter than six
				// characters fails in Substring, and the error surfaces as IWAException.
				try
				{
					_msb = System.Byte.Parse(value.Substring(0,2), System.Globalization.NumberStyles.AllowHexSpecifier);
					_middle = System.Byte.Parse(value.Substring(2,2), System.Globalization.NumberStyles.AllowHexSpecifier);
					_lsb = System.Byte.Parse(value.Substring(4,2), System.Globalization.NumberStyles.AllowHexSpecifier);
				}
				catch (Exception e)
				{
					throw new IWAException("String don't represent an IWA-Address", e);			
				}
			}
		}

		/// <summary>
		/// Indexer for array
		/// </summary>
		public byte this[int idx]
		{
			get
			{
				switch(idx)
				{
					case 0:
						return _msb;
					case 1:
						return _middle;
					case 2:
						return _lsb;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			set
			{
				switch(idx)
				{
					case 0:
						_msb = value;
						break;
					case 1:
						_middle = value;
						break;
					case 2:
						_lsb = value;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}
		#endregion

		/// <summary>
		/// Convert string to IWA object.
		/// </summary>
		/// <param name="address">IWA as string (=> 6 char).</param>
		/// <returns>IWA-object.</returns>
		public static IWA convertToIWA(string address)
		{
			try
			{
				// This is also unpadded, so the input needs at least six characters.
				byte msb = System.Byte.Parse(address.Substring(0,2), System.Globalization.NumberStyles.AllowHexSpecifier);
				byte middle = System.Byte.Parse(address.Substring(2,2), System.Globalization.NumberStyles.AllowHexSpecifier);
				byte lsb = System.Byte.Parse(address.Substring(4,2), System.Globalization.NumberStyles.AllowHexSpecifier);
				return convertToIWA(msb, middle, lsb);
			}
			catch (Exception e)
			{
				throw new IWAException("String don't represent an IWA-Address", e);			
			}
		}
		/// <summary>
		/// Convert byte array to IWA object.
		/// </summary>
		/// <param name="msb">Most significant byte.</param>
		/// <param name="middle">Middle part of address.</param>
		/// <param name="lsb">Last significant byte.</param>
		/// <returns></returns>
		public static IWA convertToIWA(byte msb, byte middle, byte lsb)
		{
			return new IWA(msb, middle, lsb);
		}
	}

	/// <summary>
	/// Standard-Application-Exception class in terms of unvalid IWAs
	/// </summary>
	[Serializable]
	class IWAException : System.ApplicationException
	{
		/// <summary>
		/// Every message begins with this text, and any extra message follows after " - ".
		/// </summary>
		private const string faildconvertMessage = "Given string is no correct IWA.";
		public IWAException() : base(faildconvertMessage)
		{
		}
		public IWAException(string auxMessage) : base(faildconvertMessage + " - " + auxMessage)
		{
		}

		public IWAException(string auxMessage, Exception inner) :
			base(faildconvertMessage + " - " + auxMessage, inner){}
	}

}
