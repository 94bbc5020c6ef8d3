using System;
using Tallavel.DCIP.Config.DB.Interfaces;

namespace Tallavel.DCIP.Config.DB
{
	/// <summary>
	/// Projektdateien: die Gateway Collection als XML-Datei.
	/// </summary>
	public class DALGateway : IDALGateway
	{
		/// <summary>
		/// Standarddatei, wie sie AppConfig beim ersten Start als LastFilename einträgt.
		/// </summary>
		private const string DEFAULTFILENAME = "datastorage.xml";

		public DALGateway()
		{
		}

		public DCIPGatewayCollection GetAllGateways()
		{
			return GetAllGatewaysByFileName(DEFAULTFILENAME);
		}

		/// <summary>
		/// Fehlt die Datei oder enthält sie kein Projekt, ist das Ergebnis eine leere Collection.
		/// </summary>
		public DCIPGatewayCollection GetAllGatewaysByFileName(string filename)
		{
			DCIPGatewayCollection gwcol = new DCIPGatewayCollection();
			try
			{
				gwcol = (DCIPGatewayCollection)ObjectXMLSerializer.Load(gwcol, filename);
			}
			catch
			{
				gwcol = new DCIPGatewayCollection();
			}
			return gwcol;
		}

		public void StoreAllGatewaysByFileName(DCIPGatewayCollection gwcol, string filename)
		{
			ObjectXMLSerializer.Save(gwcol, filename);
		}
	}
}
