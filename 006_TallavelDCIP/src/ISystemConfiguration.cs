using System;

namespace Tallavel.DCIP
{
	/// <summary>
	/// Implementations own a single configuration file, which LoadSystemConfiguration names and
	/// SaveSystemConfiguration rewrites.
	/// </summary>
	public interface ISystemConfiguration
	{
		#region Functions
		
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
		/// gets a ordered list of all AvailableFunctions
		/// </summary>
		/// <returns>A SystemAccessFunctionCollection containing all functions available</returns>
		SystemAccessCollection AvailableFunctionsLoad();

		/// <summary>
		/// gets an ordered list of all AvailableMessages
		/// </summary>
		/// <returns>A SystemAccessFunctionCollection containing all messages available</returns>
		SystemAccessCollection AvailableMessagesLoad();

		/// <summary>
		/// gets an ordered list of all AvailableClientGateways
		/// from the SystemConfiguration
		/// </summary>
		/// <returns>A ClientGatewaycollection containing all systemGateways available</returns>
		ClientGatewayCollection AvailableClientGatewaysLoad();

		#endregion
		#region Events
		/// <summary>
		/// Event throws, when ClientGateway is added to the Collection AvailableClientGateways
		/// </summary>
		event ClientGatewayChangedEventHandler AvailableClientGatewayAdded;
		/// <summary>
		/// Event throws, when ClientGateway is removed from the Collection AvailableClientGateways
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
}
