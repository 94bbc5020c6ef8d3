using System;
using Tallavel.SCP;

namespace Tallavel.DCIP 
{
	public class Gateway
	{
		private string _ipaddress;
		private IWA _iwa;
		private string _name;
		private string _password;
		private CommunicationType _comtype;
		private DeviceCollection _devices;
		private SystemAccessCollection _systemAccesses;
		
		public Gateway()
			: this(string.Empty, new IWA(), string.Empty, string.Empty, CommunicationType.HalfDuplex)
		{
		}
		
		public Gateway(string ipaddress, IWA iwa, string name, string password, CommunicationType comtype)
		{
			_ipaddress = ipaddress;
			_iwa = iwa;
			_name = name;
			_password = password;
			_comtype = comtype;
			_devices = new DeviceCollection();
			_systemAccesses = new SystemAccessCollection();
		}
		
		public bool Equals(Gateway gateway)
		{
			if (!gateway.IPAddress.Equals(_ipaddress))
				return false;
			if (!gateway.IWA.Equals(_iwa))
				return false;
			if (!gateway.Name.Equals(_name))
				return false;
			if (!gateway.Password.Equals(_password))
				return false;
			if (!gateway.CommunicationType.Equals(_comtype))
				return false;
			if (!gateway.Devices.Equals(_devices))
				return false;
			if (!gateway.SystemAccesses.Equals(_systemAccesses))
				return false;
			return true;
		}
		
		public string IPAddress 
		{
			get 
			{
				return _ipaddress;
			}

			set 
			{
				_ipaddress = value;
			}
		}

		public IWA IWA 
		{
			get 
			{
				return _iwa;
			}

			set 
			{
				_iwa = value;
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

		[System.Xml.Serialization.XmlIgnore]
		public string Password 
		{
			get 
			{
				return _password;
			}

			set 
			{
				_password = value;
			}
		}

		[System.Xml.Serialization.XmlElement("Password")]
		public string CryptoPassword 
		{
			get 
			{
				string password = "<PASSWORD_ENCRYPTION_KEY>";
				string cipher = string.Empty;
				try
				{
					if (!_password.Equals(string.Empty))
						cipher = CryptorEngine.Encrypt(_password, password, true);
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(this, ex.ToString());
					cipher = string.Empty;
				}

				return cipher;
			}
			set 
			{
				string password = "<PASSWORD_ENCRYPTION_KEY>";
				try
				{
					_password = CryptorEngine.Decrypt(value, password, true);
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(this, ex.ToString());
					_password = string.Empty;
				}
			}
		}

		public CommunicationType CommunicationType 
		{
			get 
			{
				return _comtype;
			}

			set 
			{
				_comtype = value;
			}
		}

		public DeviceCollection Devices 
		{
			get 
			{
				return _devices;
			}

			set 
			{
				_devices = value;
			}
		}

		public SystemAccessCollection SystemAccesses 
		{
			get 
			{
				return _systemAccesses;
			}

			set 
			{
				_systemAccesses = value;
			}
		}
	}
}
