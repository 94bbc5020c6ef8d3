using System;
using Tallavel.SCP;

namespace Tallavel.DCIP 
{
	[System.Xml.Serialization.XmlInclude(typeof(Door))]
	public class Device : IGateway 
	{
		private IWA _address;
		private string _name;
		private DeviceType _type;
		private Gateway _gateway;

		public Device()
			: this(new Gateway(), new IWA(), string.Empty, DeviceType.DOOR)
		{
		}
		
		public Device(Gateway gateway, IWA address, string name, DeviceType type)
		{
			_gateway = gateway;
			_address = address;
			_name = name;
			_type = type;
		}
		
		public override string ToString()
		{
			return (_gateway.Name+" - "+_name);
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

		public IWA Address 
		{
			get 
			{
				return _address;
			}

			set 
			{
				_address = value;
			}
		}

		public string Name 
		{
			get 
			{
				return _name;
			}

			set 
			{
				_name = value;
			}
		}

		public DeviceType DeviceType 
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

		public bool isDoor()
		{
			return DeviceType.DOOR.Equals(_type);
		}

		public string Description()
		{
			return Name+" - "+Address.ToDecimalString()+" ("+Address.ToString()+")";
		}
	}
}
