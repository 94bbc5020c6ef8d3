using System;
using System.Globalization;
using System.Resources;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Hilfsklasse für Ressourcen: Texte aus res/texts/Texts.resx, für frmMain.GetText und für
	/// Fenster ohne frmMain-Instanz. ucEntries legt sie nur an.
	/// </summary>
	public class RessourceHelper
	{
		private static ResourceManager _rm_texts;

		public RessourceHelper()
		{
		}

		/// <summary>
		/// Text in der Sprache der UI-Kultur, die frmMain.InitStartUp aus appconfig.xml setzt.
		/// </summary>
		public static string GetText(string name)
		{
			return GetText(name, CultureInfo.CurrentUICulture);
		}

		/// <summary>
		/// Text in der Sprache info; ein fehlender Schlüssel gibt einen leeren Text.
		/// </summary>
		public static string GetText(string name, CultureInfo info)
		{
			if (_rm_texts == null)
			{
				_rm_texts = new ResourceManager("Tallavel.DCIP.Config.res.texts.Texts",
					typeof(RessourceHelper).Assembly);
			}
			string result = _rm_texts.GetString(name, info);
			if (result == null)
			{
				return string.Empty;
			}
			return result;
		}
	}
}
