using System;

namespace Tallavel.DCIP 
{
	public class ClientGatewayEventArgs : EventArgs
	{
		private ClientGateway _clientgw;

		public ClientGatewayEventArgs(ClientGateway clientgateway)
		{
			_clientgw = clientgateway;
		}
		
		public ClientGateway ClientGateway 
		{
			get 
			{
				return _clientgw;
			}
			set 
			{
				_clientgw = value;
			}
		}
	}
}
