using System;

namespace Tallavel.DCIP.Config.DB.Interfaces
{
	/// <summary>
	/// Zugriff auf die gespeicherten Gateways eines Projekts.
	/// </summary>
	public interface IDALGateway
	{
		/// <summary>
		/// Lädt alle Gateways aus der Standarddatei.
		/// </summary>
		DCIPGatewayCollection GetAllGateways();

		/// <summary>
		/// Lädt alle Gateways aus der Projektdatei.
		/// </summary>
		DCIPGatewayCollection GetAllGatewaysByFileName(string filename);

		/// <summary>
		/// Speichert alle Gateways in die Projektdatei.
		/// </summary>
		void StoreAllGatewaysByFileName(DCIPGatewayCollection gwcol, string filename);
	}
}
