using System;

namespace Tallavel.DCIP 
{
	public class ClientGatewayCollection : System.Collections.CollectionBase 
	{
		public event ClientGatewayChangedEventHandler ClientGatewayAdded;
		public event ClientGatewayChangedEventHandler ClientGatewayRemoved;
		
		protected void OnClientGatewayAdded(ClientGatewayEventArgs e)
		{
			if (ClientGatewayAdded != null)
				ClientGatewayAdded(this, e);
		}
		
		protected void OnClientGatewayRemoved(ClientGatewayEventArgs e)
		{
			if (ClientGatewayRemoved != null)
				ClientGatewayRemoved(this, e);
		}
		
		public void Add(ClientGateway gw)
		{
			List.Add(gw);
			
			OnClientGatewayAdded(new ClientGatewayEventArgs(gw));
		}
		
		public void Remove(int index)
		{
			if (index > Count - 1 || index < 0)
				throw new System.IndexOutOfRangeException();

			ClientGateway gw = this[index];
			List.RemoveAt(index);

			OnClientGatewayRemoved(new ClientGatewayEventArgs(gw));
		}
		
		public ClientGateway this[int Index]
		{
			get { return (ClientGateway) List[Index]; }
		}
		
		public int IndexOf(ClientGateway value)
		{
			return(List.IndexOf(value));
		}
		
		public void Insert(int index, ClientGateway value)
		{
			List.Insert(index, value);

			OnClientGatewayAdded(new ClientGatewayEventArgs(value));
		}
		
		public void Remove(ClientGateway value)
		{
			List.Remove(value);

			OnClientGatewayRemoved(new ClientGatewayEventArgs(value));
		}
		
		public bool Contains(ClientGateway value)
		{
			return (List.Contains(value));
		}
	}
}
