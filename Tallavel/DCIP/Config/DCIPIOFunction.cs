using System;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Enumeration für die DCIP IO-Function Arten
	/// </summary>
	public enum DCIPIOFunctionType : byte
	{
		/// <summary>
		/// Türruf von AUT.
		/// </summary>
		call_door_unit = 0,
		/// <summary>
		/// Licht bei AUT.
		/// </summary>
		Licht = 1,
		/// <summary>
		/// Türöffner bei AUT (Freigabe für den Rufenden und weitere Teilnehmer).
		/// </summary>
		release_callandotherunits = 2,
		/// <summary>
		/// Ruf an die DA.
		/// </summary>
		Call_to_DA = 3,
		/// <summary>
		/// Ruf an die Zentrale.
		/// </summary>
		Call_to_Switchbord = 4,
		/// <summary>
		/// Reserviert, gleiche Funktion wie Type or Simulationskontakt.
		/// </summary>
		Reserved = 0xFF,
	}


	/// <summary>
	/// Tallavel.DCIP.Config.DCIPIOFunction
	/// </summary>
	public class DCIPIOFunction
	{
		/// <summary>
		/// A new function defaults to a door call on the SCP bus with an empty parameter.
		/// </summary>
		private DCIPDestination _destination;
		/// <summary>
		/// Reserved is 0xFF rather than the next value after 4, so code that switches on this enum
		/// must handle it separately.
		/// </summary>
		private DCIPIOFunctionType _functiontype;
		/// <summary>
		/// Parameter is free text whose meaning depends on FunctionType; no check is made here.
		/// </summary>
		private string _parameter;

		/// <summary>
		/// Eigener Konstruktor.
		/// </summary>
		public DCIPIOFunction()
		{
			_destination = DCIPDestination.SCP;
			_functiontype = DCIPIOFunctionType.call_door_unit;
			_parameter = "";
		}
		
		/// <summary>
		/// Eigenschaft für ein Ziel.
		/// </summary>
		public DCIPDestination Destination
		{
			get { return _destination;}
			set { _destination = value;}
		}
		
		/// <summary>
		/// Eigenschaft für IO-Function-Typ.
		/// </summary>
		public DCIPIOFunctionType FunctionType
		{
			get { return _functiontype;}
			set { _functiontype = value;}
		}


		/// <summary>
		/// Eigenschaft für dne Parameter.
		/// </summary>
		public string Parameter
		{
			get { return _parameter;}
			set { _parameter = value;}
		}

	}
}
