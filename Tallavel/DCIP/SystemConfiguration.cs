/*
 * Keeps the list of client gateways in memory and mirrors it to an XML configuration file.
 * LoadSystemConfiguration reads the file, or creates it if it is missing, then links each device
 * and system access back to its gateway. After that it subscribes to the collection's add and
 * remove events. From then on, every add or remove through the collection is saved at once and
 * passed on as this class's own event. Load and save failures are written to trace output and
 * reported through error events, not thrown.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace Tallavel.DCIP
{
	public class SystemConfiguration : ISystemConfiguration
	{
		#region ISystemConfiguration variables
		/// <summary>
		/// Replaced by the deserialized collection when loading succeeds, so anything holding the
		/// previous instance is cut off from later changes.
		/// </summary>
		private ClientGatewayCollection _clientgatewaycol;
		/// <summary>
		/// Null until LoadSystemConfiguration runs, so saving only works after a load has set the
		/// path.
		/// </summary>
		private string _configfile;
		#endregion

		#region ISystemConfiguration events


		#region AvailableClientGatewayAdded
		public event ClientGatewayChangedEventHandler AvailableClientGatewayAdded;
		
		protected void OnAvailableClientGatewayAdded(ClientGatewayEventArgs e)
		{
			// The check skips raising the event when nothing is subscribed, because invoking a
			// null delegate would throw.
			if (AvailableClientGatewayAdded != null)
				this.AvailableClientGatewayAdded(this, e);
		}
		#endregion

		#region AvailableClientGatewayRemoved
		public event ClientGatewayChangedEventHandler AvailableClientGatewayRemoved;
		
		protected void OnAvailableClientGatewayRemove(ClientGatewayEventArgs e)
		{
			if (AvailableClientGatewayRemoved != null)
				this.AvailableClientGatewayRemoved(this, e);
		}
		#endregion



		#region ErrorLoadingConfigFile
		public event EventHandler ErrorLoadingConfigFile;
		
		private void OnErrorLoadingConfigFile()
		{
			if (ErrorLoadingConfigFile != null)
				this.ErrorLoadingConfigFile(this, new EventArgs());
		}
		#endregion

		#region ErrorSavingConfigFile
		public event EventHandler ErrorSavingConfigFile;
		
		private void OnErrorSavingConfigFile()
		{
			if (ErrorSavingConfigFile != null)
				this.ErrorSavingConfigFile(this, new EventArgs());
		}
		#endregion


		#endregion

		#region ISystemConfiguration functions
		public SystemConfiguration()
		{
            _clientgatewaycol = new ClientGatewayCollection();
		}

		/// <summary>
		/// stores the current _clientgatewaycol to a file defined by _configfile.
		/// </summary>
		private void storeGatewayCollection()
		{
			try
			{
				// Any exception is caught below, so callers never see a failed write; they must
				// listen to ErrorSavingConfigFile.
				ObjectXMLSerializer.Save(_clientgatewaycol, _configfile);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(this, ex.ToString());
				OnErrorSavingConfigFile();
			}		
		}

		/// <summary>
		/// loads the ClientGateway settings into the _clientgatewaycol
		/// from the file _configfile.
		/// </summary>
		private void loadGatewayCollection()
		{
			// A missing file is not an error: the current collection, which is empty straight
			// after construction, is written out so the file exists for later saves.
			if (File.Exists(_configfile))
			{
				try
				{
					// The result is cast to ClientGatewayCollection. If loading throws, the old
					// collection stays in place and only ErrorLoadingConfigFile is raised.
					_clientgatewaycol = (ClientGatewayCollection)ObjectXMLSerializer.Load(_clientgatewaycol, _configfile);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(this, ex.ToString());
					OnErrorLoadingConfigFile();
				}
			}
			else
				storeGatewayCollection();

			// This runs on every path (loaded, failed or newly created), so the Gateway
			// back-references are always set from the in-memory tree and never taken from the
			// file.
			initGatewaysAsParents();
		}
		
		/// <summary>
		/// initialize all SystemAccesses und Devices to be a child
		/// of its ClientGateway.
		/// </summary>
		private void initGatewaysAsParents()
		{
			foreach (ClientGateway clientGateway in _clientgatewaycol)
			{
				initGatewayAsParent(clientGateway);
			}
		}
		
		/// <summary>
		/// Sets Gateway on every device and system access of one gateway, so each child can reach
		/// its owner; both the load path and the add handler use it.
		/// </summary>
		private void initGatewayAsParent(ClientGateway clientGateway)
		{
			foreach (Device device in clientGateway.Devices)
			{
				device.Gateway = clientGateway;
			}	

			foreach (SystemAccess sysAccess in clientGateway.SystemAccesses)
			{
				sysAccess.Gateway = clientGateway;
			}
		}

		/// <summary>
		/// adds test gateways to _clientgatewaycol.
		/// </summary>
		private void GenerateTestGatewayCollection()
		{
    
			
				// Builds three client gateways, each with a door, several stations and three
				// system accesses: one FUNCTION and two MESSAGE entries that differ by the number
				// passed before the text. Each one is added to the live collection.
				ClientGateway devendGateway;
				Gateway phyGateway;
				
				//----------------------------------------------------
				phyGateway = new Gateway( "10.32.3.222",
					new Tallavel.SCP.IWA("00FFD1"), 
					"DCIP ET Muster", "<password>",
					CommunicationType.HalfDuplex);
      
				//Devices of Gateway
				phyGateway.Devices.Add(
					new Door(phyGateway, 
					new Tallavel.SCP.IWA("00FFD1"),
					"Front Door",true));
			
				phyGateway.Devices.Add(
					new Device(phyGateway,
					new Tallavel.SCP.IWA("000003"),
					"Station Berger", DeviceType.PC_STATION ));
				phyGateway.Devices.Add(
					new Device(phyGateway, 
					new Tallavel.SCP.IWA("000081"),
					"Station M.Muster", DeviceType.PC_STATION));
				
				//SystemAccesses of Gateway
				phyGateway.SystemAccesses.Add(
					new SystemAccess(phyGateway, new Tallavel.SCP.IWA("00FF82"),
					0,"Open Garage",SystemAccessType.FUNCTION));			
				phyGateway.SystemAccesses.Add(
					new SystemAccess(phyGateway, new Tallavel.SCP.IWA("00FF82"),
					0,"Garage closed",SystemAccessType.MESSAGE));
				phyGateway.SystemAccesses.Add(
					new SystemAccess(phyGateway, new Tallavel.SCP.IWA("00FF82"), 
					1, "Garage opened", SystemAccessType.MESSAGE));
      
				//Gateway	
				devendGateway = new ClientGateway(phyGateway, new ExtendedIWA(new Tallavel.SCP.IWA("000081")), false);
				_clientgatewaycol.Add(devendGateway);
      
			//--------------------------------------------------
			phyGateway = new Gateway( "10.32.4.222", 
				new Tallavel.SCP.IWA("00FFD1"), 
				"DCIP ET Berger", "",
				CommunicationType.HalfDuplex);
      
			//Devices of Gateway
			phyGateway.Devices.Add(
				new Door(phyGateway, 
				new Tallavel.SCP.IWA("00FFD1"),
					"Back Door",false));

			phyGateway.Devices.Add(
				new Device(phyGateway,
				new Tallavel.SCP.IWA("000002"),
				"Station Lindner", DeviceType.PC_STATION));

			phyGateway.Devices.Add(
				new Device(phyGateway, 
				new Tallavel.SCP.IWA("000063"),
				"Station M.Muster", DeviceType.PC_STATION));

			phyGateway.Devices.Add(
				new Device(phyGateway, 
				new Tallavel.SCP.IWA("000004"),
				"Station Berger", DeviceType.PC_STATION));

			
			//SystemAccesses of Gateway
			phyGateway.SystemAccesses.Add(
				new SystemAccess(phyGateway, new Tallavel.SCP.IWA("00FF82"), 
				0, "Open Window", SystemAccessType.FUNCTION));			
			phyGateway.SystemAccesses.Add(
				new SystemAccess(phyGateway, new Tallavel.SCP.IWA("00FF82"),
				0,"Window closed",SystemAccessType.MESSAGE));
			phyGateway.SystemAccesses.Add(
				new SystemAccess(phyGateway, new Tallavel.SCP.IWA("00FF82"),
				1, "Window opened", SystemAccessType.MESSAGE));
      
			//Gateway	
			devendGateway = new ClientGateway(phyGateway, new ExtendedIWA(new Tallavel.SCP.IWA("000063")), false);
			_clientgatewaycol.Add(devendGateway);
      
			//---------------------------------------------------
			phyGateway = new Gateway( "10.32.33.80",
				new Tallavel.SCP.IWA("00FFD1"), 
				"DCIP ES Keller","",
				CommunicationType.FullDuplex);
      
			//Devices of Gateway
			phyGateway.Devices.Add(
				new Door(phyGateway,
				new Tallavel.SCP.IWA("00FFD1"),"Front Door",true));
			
			phyGateway.Devices.Add(
				new Device(phyGateway,
				new Tallavel.SCP.IWA("000004"),"Station Keller",DeviceType.PC_STATION));

			phyGateway.Devices.Add(
				new Device(phyGateway,
				new Tallavel.SCP.IWA("000063"), "Station M.Muster",DeviceType.PC_STATION));
			
			//SystemAccesses of Gateway
			phyGateway.SystemAccesses.Add(
				new SystemAccess(phyGateway, new Tallavel.SCP.IWA("00FF82"),
				0,"Open Window",SystemAccessType.FUNCTION));			
			phyGateway.SystemAccesses.Add(
				new SystemAccess(phyGateway, new Tallavel.SCP.IWA("00FF82"),
				0,"Window closed",SystemAccessType.MESSAGE));
			phyGateway.SystemAccesses.Add(
				new SystemAccess(phyGateway, new Tallavel.SCP.IWA("00FF82"),
				1,"Window opened",SystemAccessType.MESSAGE));
      
			//Gateway  
			devendGateway = new ClientGateway(phyGateway, new ExtendedIWA(new Tallavel.SCP.IWA("000063")),true);
			_clientgatewaycol.Add(devendGateway);
      
		}
		
		#endregion

		#region ISystemConfiguration public methods
		public void LoadSystemConfiguration(string filename)
		{
			_configfile = filename;
			loadGatewayCollection();
			
			// The subscriptions come after loading because loading may swap in a new collection
			// instance. Subscribing earlier would attach the handlers to the discarded one.
			_clientgatewaycol.ClientGatewayAdded += new ClientGatewayChangedEventHandler(_clientgatewaycol_ClientGatewayAdded);
			_clientgatewaycol.ClientGatewayRemoved += new ClientGatewayChangedEventHandler(_clientgatewaycol_ClientGatewayRemoved);
		}
		
		public void SaveSystemConfiguration()
		{
			// Writes to the path from the last LoadSystemConfiguration call. Errors surface only
			// through ErrorSavingConfigFile.
			storeGatewayCollection();
		}
		
		/// <summary>
		/// Flattens the accesses of all gateways into a new collection in gateway order, keeping
		/// only FUNCTION entries. For example, a gateway holding one FUNCTION and two MESSAGE
		/// accesses adds one item.
		/// </summary>
		public SystemAccessCollection AvailableFunctionsLoad()
		{
			SystemAccessCollection sac = new SystemAccessCollection() ;
      
			foreach (ClientGateway cg in _clientgatewaycol)
            {
				foreach (SystemAccess sa in cg.SystemAccesses)
                {
					if (sa.SystemAccessType == SystemAccessType.FUNCTION) sac.Add(sa);
                }
            }

			return sac;
		}
		
		/// <summary>
		/// Mirrors AvailableFunctionsLoad but keeps MESSAGE entries. With the same three accesses
		/// it adds two items.
		/// </summary>
		public SystemAccessCollection AvailableMessagesLoad()
		{
			SystemAccessCollection sac = new SystemAccessCollection() ;
			foreach (ClientGateway cg in _clientgatewaycol)
            {
				foreach (SystemAccess sa in cg.SystemAccesses)
                {
					if (sa.SystemAccessType == SystemAccessType.MESSAGE) sac.Add(sa);
                }
            }

			return sac;		
		}
		
		/// <summary>
		/// Returns the live collection rather than a copy, so adding or removing through it
		/// triggers the handlers below, which save the file.
		/// </summary>
		public ClientGatewayCollection AvailableClientGatewaysLoad()
		{
			return _clientgatewaycol;
		}
		#endregion

		#region ISystemConfiguration event handlers
        /// <summary>
        /// The order matters: links are set before saving and before notifying, so subscribers
        /// receive a gateway whose children already point to it, and the file already contains the
        /// addition.
        /// </summary>
        private void _clientgatewaycol_ClientGatewayAdded(object sender, ClientGatewayEventArgs e)
		{
			initGatewayAsParent(e.ClientGateway);
			storeGatewayCollection();
			OnAvailableClientGatewayAdded(e);		
		}

        /// <summary>
        /// Saves before notifying, so subscribers see a file that no longer holds the removed
        /// gateway.
        /// </summary>
        private void _clientgatewaycol_ClientGatewayRemoved(object sender, ClientGatewayEventArgs e)
		{
			storeGatewayCollection();
			this.OnAvailableClientGatewayRemove(e);
		}
		#endregion
	}
}
