namespace Tallavel.DCIP.Config
{
	using System;
	using Tallavel.SIM.Config;

	/// <summary>
	/// Klasse des DCIPGateways
	/// </summary>
	public class DCIPGateway
	{
		/// <summary>
		/// EventHandler welcher ausgelöst wird, 
		/// wenn Änderungen am DCIP-Gateway gemacht worden sind.    
		/// </summary>
		public event System.EventHandler DCIPGatewayChanged;
		
		/// <summary>
		/// private klassenweite Variablen
		/// </summary>
		private int _id;
		private int _partid;
		private string _partname;
		private string _ipaddress;
		private byte _vabusaddress;
		private string _address;
		private byte _objvabusaddress;
		private string _objaddress;
		private string _name;
		private string _password;
		private string _communication;

		private string _DeviceType;
		private string _Version;
		private string _System;
		private bool _GatwayChanged;

		/// <summary>
		/// private DCIPEntryCollection
		/// </summary>
		private DCIPEntryCollection _dcipentrycollection;
		
		/// <summary>
		/// private DCIPIOCollection
		/// </summary>
		private DCIPIOCollection _dcipiocollection;
		
		/// <summary>
		/// private DCIPDisplaytextCollection
		/// </summary>
		private DCIPDisplaytextCollection _dcipdisplaytextcollection;

		/// <summary>
		/// private DCIPEntrySelect
		/// </summary>
		private DCIPEntrySelect _dcipentryselect;

		/// <summary>
		/// private SIMGatewayCollection
		/// </summary>
		private SIMGatewayCollection _simgatewaycollection;

		/// <summary>
		/// private DCIPProject
		/// </summary> 
		private DCIPProject _dcipproject;

		/// <summary>
		/// One generator for all gateways: generators made in quick succession share their clock
		/// seed and give the same numbers.
		/// </summary>
		private static Random _random = new Random();

		/// <summary>
		/// Standartkonstruktor
		/// </summary>
		public DCIPGateway()
		{
			// IDs start as random non-negative ints, so two gateways created without explicit IDs
			// normally differ; persisted values are set through the ID setter.
			_id = _random.Next();
			_partid = _random.Next();
			_partname = "";
			_ipaddress = "192.168.0.1";
			// The VABUS byte 0xD1 matches the last two hex digits of the default address "00FFD1";
			// the object pair uses the same defaults.
			_vabusaddress = 0xD1;
			_address = "00FFD1";
			_objvabusaddress = 0xD1;
			_objaddress = "00FFD1";
			_name = "DCIP1";
			_password = "";
			_communication = "Full Duplex";

			// These informational values start empty, not null, because their setters call Equals
			// on the current value.
			_DeviceType = "";
			_Version = "";
			_System = "";
			_GatwayChanged = false;

			// Every child collection and the project are created up front, so reading them on a
			// new gateway never yields null.
			_dcipentrycollection = new DCIPEntryCollection();
			_dcipiocollection = new DCIPIOCollection();
			_dcipdisplaytextcollection = new DCIPDisplaytextCollection();
			_dcipentryselect = new DCIPEntrySelect();
			_simgatewaycollection = new SIMGatewayCollection();
			_dcipproject = new DCIPProject();
		}

		/// <summary>
		/// Eigenschaft für die ID.
		/// </summary>
		public int ID
		{
			get { return _id;}
			set { _id = value;}
		}

		/// <summary>
		/// Letzte PartNr auf dem Bus, 
		/// bitte nicht mit PrjPartNr verwechseln.
		/// </summary>
		public int PartID
		{
			get { return _partid;}
			set { _partid = value;}
		}

		/// <summary>
		///  Eigenschaft für die DCIP-Geräte IP-Addresse.
		/// </summary>
		public string IPAddress
		{
			get { return _ipaddress;}
			set 
			{ 
				// The change event fires only when the value actually differs, so assigning the
				// same value again does not mark the gateway as changed.
				if(_ipaddress.Equals(value))
					return;
				_ipaddress = value;
				OnDCIPGatewayChanged();
			}
		}

		/// <summary>
		/// Eigenschaft für die VabusAdresse.
		/// </summary>
		public byte VabusAddress
		{
			get { return _vabusaddress;}
			// Byte comparison; the event fires only on a real change.
			set { if(_vabusaddress.Equals(value))
					return;
				_vabusaddress = value;
				OnDCIPGatewayChanged();}
		}


		/// <summary>
		/// Eigenschaft für die Teilnehmeradresse.
		/// </summary>
		public string Address
		{
			get { return _address;}
			set 
			{ 
				if(_address.Equals(value))
					return;
				_address = value ;
				OnDCIPGatewayChanged();
			}
		}


		
		/// <summary>
		/// Eigenschaft für die Objekt-VABUS Adresse.V1.4.
		/// </summary>
		public byte objVabusAddress
		{
			get { return _objvabusaddress;}
			set { if(_objvabusaddress.Equals(value))
					return;
				_objvabusaddress = value;
				OnDCIPGatewayChanged();
			}
		}


		/// <summary>
		/// Eigenschaft für die Objekt-Adresse.V1.4.
		/// </summary>
		public string objAddress
		{
			get { return _objaddress;}
			set 
			{ 
				if(_objaddress.Equals(value))
					return;
				_objaddress = value;
				OnDCIPGatewayChanged();
			}
		}


		/// <summary>
		/// Eigenschaft für den Namen.
		/// </summary>
		public string Name
		{
			get { return _name;}
			set 
			{ if(_name.Equals(value))
					return;
				_name = value;
				OnDCIPGatewayChanged();
			}
		}

		/// <summary>
		/// Eigenschaft für das Passwort.
		/// </summary>
		public string Password
		{
			get { return _password;}
			// The password is held as plain text in this object and a change raises the same event
			// as other settings.
			set 
			{ if(_password.Equals(value))
					return;
				_password = value;
				OnDCIPGatewayChanged();
			}
		}

		/// <summary>
		/// Eigenschaft für die Anlage.
		/// </summary>
		public string PartName
		{
			get { return _partname;}
			set 
			{ 
				if(_partname.Equals(value))
					return;
				_partname = value ;
				OnDCIPGatewayChanged();
			}
		}

		/// <summary>
		/// Eigenschaft für die Kommunikation.
		/// </summary>
		public string Communication
		{
			get { return _communication;}
			set
			{
				if(_communication.Equals(value))
					return;
				_communication = value ;
				OnDCIPGatewayChanged();
			}
		}

		/// <summary>
		/// Eigenschaft für den DCIPEntry
		/// </summary>
		public DCIPEntryCollection Entries
		{ 
			get { return _dcipentrycollection; }
			// Replacing the collection does not raise DCIPGatewayChanged; only the scalar settings
			// above notify listeners.
			set { _dcipentrycollection = value; }
		}

		/// <summary>
		/// Eigenschaft für die DCIPIO.
		/// </summary>
		public DCIPIOCollection IOs
		{
			get { return _dcipiocollection; }
			set { _dcipiocollection = value; }
		}
		
		/// <summary>
		/// Eigenschaft für die DCIPDisplaytext.
		/// </summary>
		public DCIPDisplaytextCollection Displaytexts
		{
			get { return _dcipdisplaytextcollection; }
			set { _dcipdisplaytextcollection = value; }
		}

		/// <summary>
		/// Eigenschaft für den Entryselect.
		/// </summary>
		public DCIPEntrySelect EntrySelect
		{
			get { return _dcipentryselect; }
			set { _dcipentryselect = value; }
		}

		/// <summary>
		/// Eigenschaft für die SIM Gateways die mit dem DCIP Gateway Verbunden werden.
		/// </summary>
		public SIMGatewayCollection SIMGateway
		{
			get { return _simgatewaycollection; }
			set { _simgatewaycollection = value; }
		}

		/// <summary>
		/// Eigenschaft für DCIPProject
		/// </summary>
		public DCIPProject Project
		{
			get {return _dcipproject;}
			set {_dcipproject = value;}
		}


		/// <summary>
		/// Eigenschaft für die DCIP Gateway Version.
		/// </summary>
		public string Version
		{
			get{ return _Version;}
			set{ 
				// Version, System, GatwayChanged and DeviceType never raise DCIPGatewayChanged;
				// they are updated without notifying listeners.
				if(_Version.Equals(value))
					return;
					_Version = value;
			}
		}
		/// <summary>
		/// Eigenschaft für das system des DCIP Gateway.		/// </summary>
		public string System
		{
			get{return _System;}
			set{ 
				if(_System.Equals(value))
					return;
				_System = value;
			}
		}

		/// <summary>
		/// Eigenschaft für das die Statusbank im Transfer.
		/// </summary>
		public bool GatwayChanged
		{
			// This flag is only stored here; it is not set by OnDCIPGatewayChanged, so callers
			// must set and clear it themselves.
			get{return _GatwayChanged;}
			set{
				if(_GatwayChanged.Equals(value))
					return;
				_GatwayChanged = value;
			}
		} 

		/// <summary>
		/// Eigenschaft für den DCIP Typ. Rein Informellen wert.
		/// Wird automatisch beim Verbindungsaufbau gesetzt.
		/// </summary>
		public string DeviceType
		{
			get{ return _DeviceType;}
			set{ 
				if(_DeviceType.Equals(value))
					return;
				_DeviceType = value;
			}
		}
		
		/// <summary>
		/// Wenn DCIPGatewayChanged aufgerufen werden soll
		/// </summary>
		protected void OnDCIPGatewayChanged()
		{
			// Without this check, raising the event with no subscribers would throw a
			// NullReferenceException.
			if(this.DCIPGatewayChanged!=null)
			{
				// Handlers run synchronously on the caller's thread before the property setter
				// returns.
				DCIPGatewayChanged.Invoke(this, new EventArgs());
			}
		}
	}

}
