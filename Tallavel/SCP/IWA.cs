/*
 * Stores a three-byte address as most-significant, middle and least-significant byte, and converts
 * it between byte arrays, six-digit hex strings and a 24-bit decimal number. The string
 * constructor, the ValueSerialize setter and convertToIWA each parse the same hex layout and wrap
 * parse failures in IWAException. XML serialization goes through the hex attribute only.
 */
using System;

namespace Tallavel.SCP
{
	[Serializable]
	public class IWA
	{
		private byte msb;
		private byte middle;
		private byte lsb;

		[System.Xml.Serialization.XmlIgnore]
		public byte[] Value
		{
			// Each call returns a new array, so changing it does not change this address.
			get 
			{
				byte[] rv = {msb, middle, lsb}; 
				return rv;
			}
			set
			{
				// Arrays of any other length are ignored and leave the address unchanged, without
				// an error.
				if (value.Length == 3)
				{
					this.msb = value[0];
					this.middle = value[1];
					this.lsb = value[2];
				}
			}
		}

		[System.Xml.Serialization.XmlAttribute(AttributeName = "value")]
		public string ValueSerialize
		{
			get
			{
				return this.ToString();
			}
			set
			{
				try 
				{
					// Reads hex pairs at positions 0, 2 and 4, so characters after the sixth are
					// ignored. A shorter or non-hex string ends in an IWAException that wraps the
					// original error.
					this.msb	= Byte.Parse(value.Substring(0,2),System.Globalization.NumberStyles.AllowHexSpecifier);
					this.middle = Byte.Parse(value.Substring(2,2),System.Globalization.NumberStyles.AllowHexSpecifier);
					this.lsb	= Byte.Parse(value.Substring(4,2),System.Globalization.NumberStyles.AllowHexSpecifier);
				}
				catch (Exception ex)
				{
					throw(new IWAException("String don't represent an IWA-Address",ex));
				}
			}
		}


		/// <summary>
		/// Indexer
		/// </summary>
		public byte this[int idx]
		{
			get
			{
				switch (idx)
				{
					case 0:
						return msb;
					case 1:
						return middle;
					case 2:
						return lsb;
					default:
						throw(new ArgumentOutOfRangeException());
				}
			}
			set
			{
				switch (idx)
				{
					case 0:
						msb = value;
						break;
					case 1:
						middle = value;
						break;
					case 2:
						lsb = value;
						break;
					default:
						throw(new ArgumentOutOfRangeException());
				}
			}
		}

		public IWA() : this (0,0,0)
		{
		}

		public IWA(byte msb, byte middle, byte lsb) : this(new byte[] {msb, middle, lsb})
		{
		}

		public IWA(byte[] address)
		{
			// Any other length gives address 000000 instead of an exception.
			if (address.Length == 3)
			{
				this.msb	= address[0];
				this.middle = address[1];
				this.lsb	= address[2];
			}
			else
			{
				this.msb	= 0;
				this.middle = 0;
				this.lsb	= 0;
			}
		}
		public IWA(string address)
		{
			// Length is checked before parsing, so a wrong length throws ArgumentException here
			// rather than IWAException.
			if (address.Length != 6)
			{
				throw (new ArgumentException());
			}

			try 
			{
				this.msb	= Byte.Parse(address.Substring(0,2),System.Globalization.NumberStyles.AllowHexSpecifier);
				this.middle = Byte.Parse(address.Substring(2,2),System.Globalization.NumberStyles.AllowHexSpecifier);
				this.lsb	= Byte.Parse(address.Substring(4,2),System.Globalization.NumberStyles.AllowHexSpecifier);
			}
			catch (Exception ex)
			{
				throw(new IWAException("String don't represent an IWA-Address",ex));
			}
		}

		public override string ToString()
		{
			// Each byte becomes two uppercase hex digits, e.g. 0x0A, 0x1B, 0xFF gives "0A1BFF",
			// the form the string constructor parses.
			return String.Format("{0,2:X2}{1,2:X2}{2,2:X2}",msb,middle,lsb);
		}

		public string ToDecimalString()
		{
			// Reads the bytes as one big-endian number, e.g. 0x01, 0x02, 0x03 gives 65536 + 512 +
			// 3 = 66051.
			return((((int)(msb) << 16) + ((int)(middle) << 8) + (int)(lsb)).ToString());
		}

		// Konvertierung in IWA aus String
		public static IWA convertToIWA(string address)
		{
			try 
			{
				byte msb	= Byte.Parse(address.Substring(0,2),System.Globalization.NumberStyles.AllowHexSpecifier);
				byte middle = Byte.Parse(address.Substring(2,2),System.Globalization.NumberStyles.AllowHexSpecifier);
				byte lsb	= Byte.Parse(address.Substring(4,2),System.Globalization.NumberStyles.AllowHexSpecifier);
				return(convertToIWA(msb,middle,lsb));
			}
			catch (Exception ex)
			{
				throw(new IWAException("String don't represent an IWA-Address",ex));
			}
		}

		// Konvertierung in IWA aus 3 Bytes
		public static IWA convertToIWA(byte msb, byte middle, byte lsb)
		{
			IWA iwaaddress = new IWA(msb,middle,lsb);
			return iwaaddress;
		}

		/// <summary>
		/// This overloads Equals for IWA and does not override object.Equals, so == and
		/// object-typed comparisons still compare references.
		/// </summary>
		public bool Equals(IWA address)
		{
			byte[] ba = address.Value;
			if (ba[0] == msb && ba[1] == middle && ba[2] == lsb) 
			{
				return true;
			} 
			else 
			{
				return false;
			}
		}
	}
}
