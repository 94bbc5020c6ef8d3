using System;

namespace Tallavel.DCIP
{
	#region Interface ISystemConfiguration
	/// <summary>
	/// Interface for reading system configuration. Intended to implement within config-reader-class of application
	/// Implementations own a single configuration file, which LoadSystemConfiguration names and
	/// SaveSystemConfiguration rewrites.
	/// </summary>
	public interface ISystemConfiguration
	{
		#region Methods and Eventhandler
		/// <summary>
		/// Loads the systemconfiguration from a file
		/// </summary>
		/// <param name="filename">Filename the configurations are in</param>
		void LoadSystemConfiguration(string filename);
		/// <summary>
		/// Saves the systemconfiguration into a file
		/// </summary>
		void SaveSystemConfiguration();

		/// <summary>
		/// Returns a list of "official" valid functions
		/// </summary>
		/// <returns>list of functions</returns>
		SystemAccessCollection AvailableFunctionsLoad();

		/// <summary>
		/// Returns a list of "official" valid messages
		/// </summary>
		/// <returns>list of messages</returns>
		SystemAccessCollection AvailableMessagesLoad();

		/// <summary>
		/// Returns a list of "official" valid client-gateways
		/// </summary>
		/// <returns>list of client gateways</returns>
		ClientGatewayCollection AvailableClientGatewaysLoad();

		/// <summary>
		/// Event which is fired if a new client gateway was added to discovery process
		/// </summary>
		event ClientGatewayChangedEventHandler AvailableClientGatewayAdded;
	
		/// <summary>
		/// Event which is fired if a client gateway was removed from discovery process
		/// </summary>
		event ClientGatewayChangedEventHandler AvailableClientGatewayRemoved;
		/// <summary>
		/// Event throws, when load of configFile fails
		/// </summary>
		event EventHandler ErrorLoadingConfigFile;
		/// <summary>
		/// Event throws, when store of configFile fails
		/// </summary>
		event EventHandler ErrorSavingConfigFile;
		#endregion
	}
	#endregion
}
