using System;
using Tallavel.SCP;

namespace Tallavel.DCIP 
{
	public class SystemAccess : IGateway
	{
		private Gateway _gateway;
		private IWA _destaddress;
		private ushort _nr;
		private string _text;
		private SystemAccessType _type;
		private StatusTextCollection _statustexts;

		public SystemAccess()
			: this(new Gateway(), new IWA(), 0, string.Empty, SystemAccessType.FUNCTION)
		{
		}
		
		public SystemAccess(Gateway gateway, IWA destinationaddress, ushort nr, string text, SystemAccessType type)
		{
			_gateway = gateway;
			_destaddress = destinationaddress;
			_nr = nr;
			_text = text;
			_type = type;
			_statustexts = new StatusTextCollection();
		}
		
		public override string ToString()
		{
			return (_gateway.Name+" - "+_text);
		}
		
		[System.Xml.Serialization.XmlIgnore]
		public Gateway Gateway 
		{
			get 
			{
				return _gateway;
			}
			set 
			{
				_gateway = value;
			}
		}
		public IWA DestinationAddress 
		{
			get 
			{
				return _destaddress;
			}

			set 
			{
				_destaddress = value;
			}
		}

		public ushort Nr 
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

		// Type
		public SystemAccessType SystemAccessType 
		{
			get 
			{
				return _type;
			}

			set 
			{
				_type = value;
			}
		}
		public StatusTextCollection StatusTexts 
		{
			get 
			{
				return _statustexts;
			}

			set 
			{
				_statustexts = value;
			}
		}
	}
}
