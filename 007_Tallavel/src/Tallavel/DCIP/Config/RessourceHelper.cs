using System;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Hilfsklasse für Ressourcen des Eintrags-Editors; ucEntries legt sie nur an.
	/// </summary>
	public class RessourceHelper
	{
		public RessourceHelper()
		{
		}
	}
}
