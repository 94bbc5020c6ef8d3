using System;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Einstellungen des Programms, gespeichert in appconfig.xml.
	/// </summary>
	public class AppConfig
	{
		private string _language;
		private byte _comport;
		private string _lastfilename;

		/// <summary>
		/// Eigener Konstruktor.
		/// </summary>
		public AppConfig()
		{
		}

		/// <summary>
		/// Sprache der Oberfläche, "de" oder "en".
		/// </summary>
		public string Language
		{
			get { return _language;}
			set { _language = value;}
		}

		/// <summary>
		/// Nummer der seriellen Schnittstelle.
		/// </summary>
		public byte ComPort
		{
			get { return _comport;}
			set { _comport = value;}
		}

		/// <summary>
		/// Zuletzt verwendete Projektdatei.
		/// </summary>
		public string LastFilename
		{
			get { return _lastfilename;}
			set { _lastfilename = value;}
		}
	}
}
