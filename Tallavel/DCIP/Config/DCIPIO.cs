namespace Tallavel.DCIP.Config
{
	using System;

	/// <summary>
	/// Enumeration für den IO-Type.
	/// </summary>
	public enum DCIPIOType : byte
	{
		/// <summary>
		/// Digital (Rufeingänge und Basisausgänge)
		/// </summary>
		digital = 0,
		/// <summary>
		/// Schalter (Schaltereingänge und Zusatzausgänge)
		/// </summary>
		@switch = 1,
	}

	/// <summary>
	/// Enumeration für die IO.
	/// </summary>
	public enum DCIPIODirection : byte
	{
		/// <summary>
		/// Eingang
		/// </summary>
		input = 0,
		/// <summary>
		/// Ausgang
		/// </summary>
		output = 1
	}

	/// <summary>
	/// Klasse der ButtonIO welche in den DCI Innenstationen angelegt ist. 
	/// </summary>
	/// <remarks>
	/// Für die Einrichtung und Ansteuerung von den IO's auf den DCIPTeletest
	/// Kommunikationseinheiten musste hier nachgebessert werden.
	/// Ergänzung: Zuordnung bzw. Funktion der IO's (siehe DCI für IO3)
	/// (DCIPIOFunctionType wird bei Aktion aktiv)
	/// </remarks>
	public class DCIPIO
	{
		/// <summary>
		/// Konstante welche definiert wieviele IO's angelegt werden können.
		/// </summary>
		public const byte MAX_NUMBERS = 5;
		
		private int _number;
		private DCIPIOType _type;
		private DCIPIODirection _direction;
		/// <summary>
		/// The function collection is created in the constructor, so Functions is never null unless
		/// a caller assigns null through the setter.
		/// </summary>
		private DCIPIOFunctionCollection _functioncol;

		/// <summary>
		/// Standartkonstruktor
		/// </summary>
		public DCIPIO()
		{
			// A new IO starts as digital input 1 (a call input) with an empty function list, so a
			// freshly added IO is always valid against the Number range check.
			_number = 1;
			_type = DCIPIOType.digital;
			_direction = DCIPIODirection.input;
			_functioncol = new DCIPIOFunctionCollection();
		}
	
		/// <summary>
		/// Eigenschaft für die Nummer 
		/// </summary>
		/// <remarks>
		/// Es können nur die Nummern von 1 bis 5 gesetzt werden, das
		/// DCIP Brett kann wenn verfügbar 2 DCIPIOModule anhängen
		/// </remarks>
		public int Number
		{
			get { return _number; }
			set 
			{
				// Only 1 to MAX_NUMBERS (5) are accepted; 0 or 6 throws ArgumentException and
				// leaves the previous number in place.
				if(value<1 || value>MAX_NUMBERS)
				{
					throw new ArgumentException("Number '"+value+"' is not supportet, only numbers from 1 to "+MAX_NUMBERS);
				}
				_number = value;
			}
		}
		
		/// <summary>
		/// Eigenschaft für den IO-Typ
		/// </summary>
		/// <remarks>
		/// kann nur digital oder switch sein.
		/// </remarks>
		public DCIPIOType IOType
		{
			get { return _type;}
			set { _type = value;}
		}

		/// <summary>
		/// Eigenschaft fpr die IO-Richtung.
		/// </summary>
		/// <remarks>
		/// kann nur input oder output sein.
		/// </remarks>
		public DCIPIODirection Direction
		{
			get { return _direction;}
			set { _direction = value;}
		}

		/// <summary>
		/// Eigenschaft für die Fkt-Collection des IO.
		/// </summary>
		public DCIPIOFunctionCollection Functions
		{
			get { return _functioncol; }
			// The setter replaces the whole collection reference; functions added to the previous
			// collection are not carried over.
			set { _functioncol = value;}
		}
	}
}
