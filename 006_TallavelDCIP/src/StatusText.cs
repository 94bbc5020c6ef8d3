using System;

namespace Tallavel.DCIP 
{
	public class StatusText 
	{
		private byte _status;
		private string _text;
		
		public StatusText()
			: this(0, string.Empty)
		{
		}
		
		public StatusText(byte status, string text)
		{
			_status = status;
			_text = text;
		}
		
		[System.Xml.Serialization.XmlIgnore]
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
		
		[System.Xml.Serialization.XmlElement("Status")]
		public string StatusSerialize 
		{
			get 
			{
				return String.Format("{0,2:X2}", _status);
			}
			set 
			{
				_status = byte.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier);
			}
		}
		
		public string Text 
		{
			get 
			{
				return _text;
			}

			set 
			{
				_text = value;
			}
		}
	}
}
