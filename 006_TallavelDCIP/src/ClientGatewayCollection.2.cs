using System;
using System.Collections;
using System.Xml.Serialization;

namespace Tallavel.DCIP
{	
	#region ClientGatewayEventArgs
	public class ClientGatewayEventArgs : EventArgs
	{
		#region ClientGatewayEventArgs variables
		private ClientGateway _clientgateway;
		#endregion
		#region ClientGatewayEventArgs properties
		public ClientGateway ClientGateway
		{
			get{return _clientgateway;}
			set{_clientgateway = value;}
		}
		#endregion
		#region ClientGatewayEventArgs constructors
		public ClientGatewayEventArgs(ClientGateway clientGateway) : base()
		{
			_clientgateway = clientGateway;
		}
		#endregion
	}
	#endregion

	#region ClientGatewayChangedEventHandler
	public delegate void ClientGatewayChangedEventHandler(object sender, ClientGatewayEventArgs e);
	#endregion

	#region ClientGatewayCollection
	/// <summary>
	/// A typed list of ClientGateway that raises an event for each single insert or remove, which
	/// SystemConfiguration uses to save on change.
	/// </summary>
	public class ClientGatewayCollection : CollectionBase
	{
		#region ClientGatewayCollection constructors
		public ClientGatewayCollection() : base()
		{
		}
		#endregion

		#region ClientGatewayCollection [] indexer
		/// <summary>
		/// The setter replaces an entry without raising either event.
		/// </summary>
		public ClientGateway this[int index] 
		{
			get { return (ClientGateway)(List[index]); }
			set { List[index] = value; }
		}
		#endregion

		#region ClientGatewayCollection override methods
		/// <summary>
		/// This fires after the item is already in the list. Replacing an entry through the indexer
		/// goes through OnSetComplete instead, so it raises no ClientGatewayAdded.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{	
            
			if (ClientGatewayAdded!= null)
				this.ClientGatewayAdded(this, new ClientGatewayEventArgs((ClientGateway)value));					
		
			base.OnInsertComplete (index, value);
		}
		
		/// <summary>
		/// Clear() goes through OnClear, not this method, so clearing the collection raises no
		/// ClientGatewayRemoved event.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			if (ClientGatewayRemoved!= null)
				this.ClientGatewayRemoved(this, new ClientGatewayEventArgs((ClientGateway)value));
		
			base.OnRemoveComplete (index, value);
		}

		#endregion

		#region ClientGatewayChanged events
		public event ClientGatewayChangedEventHandler ClientGatewayAdded;
	
		public event ClientGatewayChangedEventHandler ClientGatewayRemoved;
	
		#endregion

	}
	#endregion
}
