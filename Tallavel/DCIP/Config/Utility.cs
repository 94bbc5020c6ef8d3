using System;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Hilfsfunktionen des Hauptfensters.
	/// </summary>
	public class Utility
	{
		public Utility()
		{
		}

		/// <summary>
		/// Nummer des letzten SIVS am ausgewählten DCIP. Die SIVS eines DCIP sind die Gateways
		/// mit gleicher PartID und gleichem Namen; ihre Nummer ist die VABUS-Adresse - 208.
		/// </summary>
		/// <param name="gwcol">Alle Gateways des Projekts.</param>
		/// <param name="selected">Index des ausgewählten Gateways.</param>
		/// <returns>Nummer des letzten SIVS, aus der der Aufrufer die nächste bildet.</returns>
		public byte SelectGateway(DCIPGatewayCollection gwcol, byte selected)
		{
			DCIPGateway dcip = gwcol[selected];
			byte number = 0;
			foreach (DCIPGateway gateway in gwcol)
			{
				if (gateway.PartID == dcip.PartID && gateway.Name == dcip.Name)
				{
					number = (byte)(gateway.VabusAddress - 208);
				}
			}
			return number;
		}
	}
}
