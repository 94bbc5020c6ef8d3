using System;
using System.Collections;            

namespace Tallavel.DCIP
{
	/// <summary>
	/// Enumeration for available Communication-Types. (Reference: DCIP-D60, 7.4.18)
	/// </summary>
	public enum CommunicationType
	{
		/// <summary>
		/// Gateway is in fullduplex emode
		/// </summary>
		FullDuplex = 0x00,
		/// <summary>
		/// Gateway is in halfduplex mode
		/// </summary>
		HalfDuplex = 0x01
	}


	/// <summary>
	/// Interface for storing connected DOOR.com-Gateway
	/// </summary>
	public class Gateway
	{
		#region fields
		private string _ipaddress;
		private IWA _iwa;
		private string _name;
		private string _password;
		private CommunicationType _comtype;
		private DeviceCollection _devices;
		private SystemAccessCollection _systemAccesses;
		#endregion

		/// <summary>
		/// Class constructor
		/// </summary>
		public Gateway()
		{
			// Every field starts non-null, so Equals and the serializer can read them without null
			// checks.
			_ipaddress = string.Empty;
			_iwa = new IWA();
			_name = string.Empty;
			_password = string.Empty;
			// A gateway built without arguments defaults to half duplex.
			_comtype = CommunicationType.HalfDuplex;
			_devices = new DeviceCollection();
			_systemAccesses = new SystemAccessCollection();
		}

		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="ipaddress"></param>
		/// <param name="iwa"></param>
		/// <param name="name"></param>
		/// <param name="password"></param>
		/// <param name="comtype"></param>
		public Gateway(string ipaddress, IWA iwa, string name, string password, CommunicationType comtype)
		{
			// The values are stored as given, with no null or format check; Equals later
			// dereferences IWA, Name and Password.
			_ipaddress = ipaddress;
			_iwa = iwa;
			_name = name;
			_password = password;
			_comtype = comtype;	
			// Each gateway gets its own empty collections, even when the other fields come from
			// arguments.
			_devices = new DeviceCollection();
			_systemAccesses = new SystemAccessCollection();
		}

		/// <summary>
		/// Compares the given gateway with this one.
		/// </summary>
		/// <param name="gateway"></param>
		/// <returns></returns>
		public bool Equals(Gateway gateway)
		{
			// Compares field by field, dereferencing each property of the argument, so a null
			// argument or null property throws. The collections are CollectionBase instances, so
			// Devices and SystemAccesses match only when both gateways hold the very same
			// collection objects, not equal contents.
			if ( gateway.IPAddress.Equals(_ipaddress) && 
				gateway.IWA.Equals(_iwa) && 
				gateway.Name.Equals(_name) && 
				gateway.Password.Equals(_password) && 
				gateway.CommunicationType.Equals(_comtype) &&
				gateway.Devices.Equals(_devices) &&
				gateway.SystemAccesses.Equals(_systemAccesses))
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
		/// IP-address of given DOOR.com-Gateway in XXX.XXX.XXX.XXX-Form
		/// </summary>
		public string IPAddress
		{
			// Stored as given; no check of the dotted form is made here.
			get { return _ipaddress; }
			set { _ipaddress = value; }
		}

		/// <summary>
		/// IWA of given DOOR.com-Gateway.
		/// </summary>
		public IWA IWA
		{
			get { return _iwa; }
			set { _iwa = value; }
		}

		/// <summary>
		/// Name of given DOOR.com-Gateway. Will be provided by DOOR.com infrastructure.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Password of given DOOR.com-Gateway. Will be provided by DOOR.com infrastructure.
		/// Written to XML only encrypted, as CryptoPassword.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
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

		/// <summary>
		/// Communication type of given DOOR.com-Gateway (FullDuplex / HalfDuplex).
		/// </summary>
		public CommunicationType CommunicationType
		{
			get { return _comtype; }
			set { _comtype = value; }
		}

		/// <summary>
		/// List of depending DOOR.com-Devices.
		/// </summary>
		public DeviceCollection Devices
		{
			get { return _devices; }
			set { _devices = value; }
		}

		/// <summary>
		/// List of system access to DOOR.com-Gateway.
		/// </summary>
		public SystemAccessCollection SystemAccesses
		{
			get { return _systemAccesses; }
			set { _systemAccesses = value; }
		}
	

		#endregion		
	}

	#region ClientGateway
	/// <summary>
	/// Interface for storing DOOR.com client-Gateway
	/// </summary>
	public class ClientGateway : Gateway
	{
		#region fields
		private IWA _owniwa;
		private bool _httptunnel;
		private ExtendedIWA _mainiwa;
		private ExtendedDeviceCollection _furtheriwas;
		#endregion

		/// <summary>
		/// Class constructor
		/// </summary>
		public ClientGateway()
			: this(new ExtendedIWA(), false)
		{
		}
		
		public ClientGateway(ExtendedIWA mainiwa, bool httptunnel)
		{
			_mainiwa = mainiwa;
			_httptunnel = httptunnel;
			_furtheriwas = new ExtendedDeviceCollection();
		}

		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="owniwa"></param>
		/// <param name="httptunnel"></param>
		public ClientGateway(IWA owniwa, bool httptunnel)
		{
			// The implicit base Gateway() runs first, so this overload always starts with default
			// gateway fields and empty collections.
			_owniwa = owniwa;
			_httptunnel = httptunnel;
			_furtheriwas = new ExtendedDeviceCollection();
		}
		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="gateway">A valid configured instance of class Gateway</param>
		public ClientGateway(Gateway gateway):base(gateway.IPAddress, gateway.IWA, gateway.Name, gateway.Password, gateway.CommunicationType)
		{
			// The collections are shared with the source gateway, not copied; adding a device
			// through either object shows up in both.
			Devices = gateway.Devices;
			SystemAccesses = gateway.SystemAccesses;
			_furtheriwas = new ExtendedDeviceCollection();
		}
		/// <summary>
		/// Class constructor with preconfigured Gateway-class.
		/// </summary>
		/// <param name="gateway">valid configured instance of class Gateway</param>
		/// <param name="owniwa"></param>
		/// <param name="httptunnel"></param>
		public ClientGateway(Gateway gateway, IWA owniwa, bool httptunnel):this(gateway)
		{
			// Runs after the Gateway-copy constructor, which leaves ClientIWA null and HTTPTunnel
			// false until these two lines set them.
			_owniwa = owniwa;
			_httptunnel = httptunnel;
		}
		
		public ClientGateway(Gateway gateway, ExtendedIWA mainiwa, bool httptunnel)
			:this(gateway)
		{
			_mainiwa = mainiwa;
			_httptunnel = httptunnel;
		}

		#region Properties
		/// <summary>
		/// Own IWA-Address for integration in DOOR.com-Network (all devices can talk directly to this client gateway).
		/// </summary>
		public IWA ClientIWA
		{
			get { return _owniwa; }
			set { _owniwa = value; }
		}

		/// <summary>
		/// Activation of HTTP-Tunnel for traveling through http proxies.
		/// </summary>
		public bool HTTPTunnel
		{
			get { return _httptunnel; }
			set { _httptunnel = value; }
		}

		public ExtendedIWA MainIWA 
		{
			get 
			{
				return _mainiwa;
			}
			set 
			{
				_mainiwa = value;
			}
		}

		public ExtendedDeviceCollection FurtherIWAs 
		{
			get 
			{
				return _furtheriwas;
			}
			set 
			{
				_furtheriwas = value;
			}
		}
		#endregion
	}
	#endregion

	#region ClientGatewayCollection
	/// <summary>
	/// Interface for creating a collection of client gateways.
	/// A typed list of ClientGateway that raises an event for each single insert or remove, which
	/// SystemConfiguration uses to save on change.
	/// </summary>
	public class ClientGatewayCollection: CollectionBase
	{
		#region events

		/// <summary>
		/// Event listener type for event ClientGatewayAdded.
		/// </summary>
		public  event ClientGatewayChangedEventHandler ClientGatewayAdded;

		/// <summary>
		/// Event listener type for event ClientGatewayRemoved.
		/// </summary>
		public event ClientGatewayChangedEventHandler ClientGatewayRemoved;

		/// <summary>
		/// Implementation of OnClientGatewayAdded.
		/// </summary>
		/// <param name="e">Event argument object.</param>
		protected void OnClientGatewayAdded(ClientGatewayEventArgs e)
		{
			// Raised only after the list has changed, so handlers already see the new count.
			if ( ClientGatewayAdded != null ) ClientGatewayAdded(this, e);
		}

		/// <summary>
		/// Implementation of OnClientGatewayRemoved.
		/// </summary>
		/// <param name="e">Event argument object.</param>
		protected void OnClientGatewayRemoved(ClientGatewayEventArgs e)
		{
			if ( ClientGatewayRemoved != null ) ClientGatewayRemoved(this, e);
		}

		#endregion

		#region ClientGatewayCollection override methods
		/// <summary>
		/// This fires after the item is already in the list. Replacing an entry through the indexer
		/// goes through OnSetComplete instead, so it raises no ClientGatewayAdded.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{	
			OnClientGatewayAdded(new ClientGatewayEventArgs((ClientGateway)value));
		
			base.OnInsertComplete (index, value);
		}
		
		/// <summary>
		/// Clear() goes through OnClear, not this method, so clearing the collection raises no
		/// ClientGatewayRemoved event.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			OnClientGatewayRemoved(new ClientGatewayEventArgs((ClientGateway)value));
		
			base.OnRemoveComplete (index, value);
		}

		#endregion

		/// <summary>
		/// Add given client gateway.
		/// </summary>
		/// <param name="gw">Existing client gateway object.</param>
		public void Add(ClientGateway gw)
		{
			// The item is added first and the event fires afterwards; if List.Add throws, no event
			// is raised.
			List.Add(gw);
		}

		/// <summary>
		/// Remove client gateway with given index.
		/// </summary>
		/// <param name="index">Index of existing client gateway on given position.</param>
		public void Remove(int index)
		{
			// Valid range is 0 to Count - 1; on an empty collection every index throws.
			if ((index > Count - 1) || (index < 0))
			{
				throw new System.IndexOutOfRangeException();
			}
			else
			{
				List.RemoveAt(index);
			}
		}

		/// <summary>
		/// Returns the client gateway object with given index.
		/// The setter replaces an entry without raising either event.
		/// </summary>
		public ClientGateway this[int Index]
		{
			get { return ((ClientGateway)List[Index]) ; }
			set { List[Index] = value; }
		}

		/// <summary>
		/// Returns the index of given client gateway object.
		/// </summary>
		/// <param name="value">Existing client gateway object.</param>
		/// <returns>Index of given client gateway object.</returns>
		public int IndexOf(ClientGateway value)
		{
			return(List.IndexOf(value));
		}

		/// <summary>
		/// Insert new client gateway object at the given position.
		/// </summary>
		/// <param name="index">Position to insert new client gateway object.</param>
		/// <param name="value">Value of new client gateway object.</param>
		public void Insert(int index, ClientGateway value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes the given client gateway object.
		/// </summary>
		/// <param name="value">Existing gateway object.</param>
		public void Remove(ClientGateway value)
		{
			// The removed event fires only when the value was in the list.
			List.Remove(value);
		}

		/// <summary>
		/// Returns a boolean value if the given client gateway object belongs to this collection.
		/// </summary>
		/// <param name="value">Existing client gateway object.</param>
		/// <returns>Boolean value which determines the belonging to this collection.</returns>
		public bool Contains(ClientGateway value)
		{
			return(List.Contains(value));
		}
	}
	#endregion

	#region ClientGatewayEventArgs
	/// <summary>
	/// Event argument type for events ClientGatewayCollection.ClientGatewayAdded and ClientGatewayRemoved.
	/// </summary>
	public class ClientGatewayEventArgs: EventArgs
	{
		/// <summary>
		/// Held by reference, so handlers see the live gateway object.
		/// </summary>
		private ClientGateway _clientgw;	//< Client gateway already added or removed

		public ClientGatewayEventArgs(ClientGateway clientgateway)
		{
			_clientgw = clientgateway;
		}

		public ClientGateway ClientGateway
		{
			get { return _clientgw; }
			set { _clientgw = value; }
		}
	}
	#endregion

	/// <summary>
	/// Event handler type for added or removed client gateways.
	/// </summary>
	public delegate void ClientGatewayChangedEventHandler(object sender, ClientGatewayEventArgs e);
}
