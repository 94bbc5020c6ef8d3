namespace Tallavel.DCIP 
{
	public class ClientGateway : Gateway 
	{
		private ExtendedIWA _mainiwa;
		private bool _httptunnel;
		private ExtendedDeviceCollection _furtheriwas;
		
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
		
		public ClientGateway(Gateway gateway)
			: base(gateway.IPAddress, gateway.IWA, gateway.Name, gateway.Password, gateway.CommunicationType)
		{
			this.Devices = gateway.Devices;
			this.SystemAccesses = gateway.SystemAccesses;
			_furtheriwas = new ExtendedDeviceCollection();
		}
		
		public ClientGateway(Gateway gateway, ExtendedIWA mainiwa, bool httptunnel)
			:this(gateway)
		{
			_mainiwa = mainiwa;
			_httptunnel = httptunnel;
			_furtheriwas = new ExtendedDeviceCollection();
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

		public bool HTTPTunnel 
		{
			get 
			{
				return _httptunnel;
			}
			set 
			{
				_httptunnel = value;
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
	}
}
