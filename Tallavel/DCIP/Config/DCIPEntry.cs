namespace Tallavel.DCIP.Config
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Enumeration für die Zieladressen.
	/// </summary>
	public enum DCIPDestination : byte
	{
		/// <summary>
		/// SCP.
		/// </summary>
		SCP = 16,
		/// <summary>
		/// SUS.
		/// </summary>
		SUS = 32,
		/// <summary>
		/// SCP and SUS.
		/// </summary>
		SCP_SUS = 48,
		/// <summary>
		/// The DCIP gateway.
		/// </summary>
		DCIP_SELF = 0x40
	}

	/// <summary>
	/// Enumeration für den DisplaytextType.
	/// </summary>
	public enum DCIPDisplaytextType : byte
	{
		/// <summary>
		/// Displaytext von einem Türruf.
		/// </summary>
		EventCallDoor = 0x00,
		/// <summary>
		/// Displaytext von einem Türruf mit aktiver Umleitung.
		/// </summary>
		EventCallDoorWithActiveRedirection = 0x01,
		/// <summary>
		/// Displaytext von einem Türöffner
		/// </summary>
		EventOpenDoor = 0x02, 
	}

	/// <summary>
	/// Enumeration mir den unterschiedlichen Geräte Typen aus
	/// dem SIE_003_Teletest_Protocol_v24.pdf aus dem Kapitel 6-33
	/// </summary>
	public enum DCIPEntryDeviceType : byte 
	{
		/// <summary>
		/// Innensprechstelle mit Video (Audio)
		/// </summary>
		DoorWithVideo = 0x00,
		/// <summary>
		/// Innensprechstelle ohne Video (nur Audio)
		/// </summary>
		DoorWithoutVideo = 0x01,
		/// <summary>
		/// Telefon
		/// </summary>
		Phone = 0x02,
		/// <summary>
		/// Telefon-Emulation DCIP
		/// </summary>
		VirtualPhone = 0x03,
		/// <summary>
		/// PC Client
		/// </summary>
		PC_Client = 0x04,
		/// <summary>
		/// Unbekanntes Gerät Typ
		/// </summary>
		Unknown = 0xFF

	}

	/// <summary>
	/// Tallavel.DCIP.Config.DCIPEntry.
	/// </summary>
	public class DCIPEntry : IEditableObject
	{
		private string _address;
		private string _comaemnumber;
		private string _phonenumber;
		private string _tmecode;
		/// <summary>
		/// ConnectedBus uses the same DCIPDestination enum as IO functions, so values such as
		/// SCP_SUS or DCIP_SELF can also be assigned.
		/// </summary>
		private DCIPDestination _connectedbus;
		private string _freeconfiguration;
		private string _designation;
		/// <summary>
		/// DeviceType is kept as free text, not as DCIPEntryDeviceType, so any imported value is
		/// stored unchanged.
		/// </summary>
		private string _devicetype;

		/// <summary>
		/// Eigener Konstruktor. 
		/// </summary>
		public DCIPEntry()
		{
			// Defaults give a six-character address of zeros, SCP as the bus and "unbekannt" as
			// device type; all other text fields start empty rather than null.
			_address = "000000";
			_comaemnumber = "";
			_phonenumber = ""; 
			_tmecode = "";
			_connectedbus = DCIPDestination.SCP;
			_freeconfiguration = "";
			// This default is a plain string and does not match any DCIPEntryDeviceType member
			// name such as Unknown.
			_devicetype = "unbekannt";
			_designation = "";
		}

		/// <summary>
		/// Eigenschaft für die Adresse.
		/// </summary>
		/// <remarks>
		/// Es können Adressen 0 bis Adresse 64 der Hauslage gesetzt werden auf einer 
		/// DCIP Kommuniktions Einheit. Plansystem mit mehr Hauslageneinträgen bedürfen 
		/// zusätzlicher DCIP Kommunikations Einheiten.
		/// </remarks>
		public string Address
		{
			get { return _address; }
			// No range or format check is made here; the stored string is whatever the caller
			// passes.
			set { _address = value;}
		}

		/// <summary>
		/// Eigenschaft für eine Com/AEM Nummer.
		/// </summary>
		/// <remarks>
		/// Eine Com/AEM Nummer hat das Format xxxxxxxxxx-01. 
		/// (Form. 97123456-01).
		/// </remarks>	
		public string COM_AEM_Number
		{
			// Stored as given; the format described above is not checked.
			get { return _comaemnumber; }
			set { _comaemnumber = value;}
		}

		/// <summary>
		/// Eigenschaft für eine Telefonnummer.
		/// </summary>
		/// <remarks>
		/// Wenn innerhalb einer Anlage wird meistens die gleiche nummer wie in der
		/// Com/AEM liste angeben, es können aber auch unterschiedliche angegeben 
		/// werden. Format ist hier z.B.: 97123456
		/// </remarks>	
		public string Phonenumber
		{
			get { return _phonenumber; }
			set { _phonenumber = value;}
		}

		/// <summary>
		/// Eigenschaft für den TME Code.
		/// </summary>
		/// <remarks>
		/// Der Format hierbei ist z.B.: 097-1234 wobei die Zahlenfolge auch 9 oder 8
		/// Zeichen haben kann.
		/// </remarks>	
		public string TME_Code
		{
			get { return _tmecode; }
			// Stored as given; length and format of the code are not checked.
			set { _tmecode = value;}
		}

		/// <summary>
		/// Eigenschaft für das ConnectedBus.
		/// </summary>
		/// <remarks>
		/// In welchem Bus die Teilnehmer auf einer DCIPDriver_Com_01 hängen,
		/// muss auch angegeben werden. Möglich sind bei DCIP nur SCP für normale
		/// DCI Anlagen oder SUS (Universal Master).
		/// </remarks>	
		public DCIPDestination ConnectedBus
		{
			get { return _connectedbus; }
			set { _connectedbus = value;}
		}

		/// <summary>
		/// Eigenschaft für die Freie Konfiguration.
		/// </summary>
		public string FreeConfiguration
		{
			get { return _freeconfiguration; }
			set { _freeconfiguration = value;}
		}

		/// <summary>
		/// Eigenschaft für die Bezeichnung des Eintrags.
		/// </summary>
		/// <remarks>
		/// Hierbei kann der Plannersteller wieder steuern, was auf der 
		/// DCIP Innnestation im Display angezeigt werden soll, d.h.
		/// der Hausbewohner.
		/// </remarks>	
		public string Designation
		{
			get { return _designation; }
			set { _designation = value;}
		}

		/// <summary>
		/// Eigenschaft für den DeviceType.
		/// </summary>
		/// <remarks>
		/// Ab dem DKS Gerät kann abgefragt und auch auf der DCIP Server
		/// lin/win gesetzt werden. D.h. Das es sich um eine Innensprechstelle
		/// mit Video handelt. Oft wird das Attribute nicht von Plansystem
		/// exportiert, hat dann aber nicht wirkliche DCIP Releveanz.
		/// (Sprich die DCIP Innensprechstellen rufen eh alle mit Video an, egal
		/// was vom Plansystem vorgibt)
		/// </remarks>	
		public string DeviceType
		{
			get { return _devicetype; }
			// Stored as given, including values that are not one of the device types in
			// DCIPEntryDeviceType.
			set { _devicetype = value;}
		}

		/// <summary>
		/// Interface
		/// </summary>
		public void EndEdit()
		{
		
		}

		/// <summary>
		/// Interface
		/// </summary>
		public void CancelEdit()
		{
		}

		/// <summary>
		/// Interface
		/// </summary>
		public void BeginEdit()
		{
		}
	}
}
