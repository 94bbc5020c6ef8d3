using System.Collections;
using System;
using System.Xml.Serialization;

namespace Tallavel.DCIP
{

	/// <summary>
	/// Class defining a status text containing an byte value and string
	/// </summary>
	public class StatusText
	{
		#region fields

		private byte _status;
		private string _text;

		#endregion

		/// <summary>
		/// Class constructor
		/// 
		/// </summary>
		public StatusText()
		{
			_status = 0x00;
			_text = string.Empty;
		}

		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="status"></param>
		/// <param name="text"></param>
		public StatusText(byte status, string text)
		{
			_status = status;
			_text = text;
		}
	
		#region Properties
		[XmlIgnore]
		public byte Status
		{
			get { return _status; }
			set { _status = value; }
		}

		/// <summary>
		/// The status byte goes into XML as two hex digits, for example 10 is written as "0A".
		/// </summary>
		[XmlElement("Status")]
		public string StatusSerialize
		{
			get 
			{	// convert to 2-digit hex form
				// The X2 format pads with a leading zero, so the field is always two characters.
				return string.Format("{0,2:X2}", _status);
			}
			set 
			{
				// Reads plain hex digits only; a "0x" prefix, a value above FF, or null throws,
				// and no IWAException is used here.
				_status = System.Byte.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier);
			}
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}
		#endregion
	}


	#region StatusTextCollection
	/// <summary>
	/// Interface for creating a collection of statustexts
	/// </summary>
	public class StatusTextCollection: CollectionBase
	{

		/// <summary>
		/// Add given status text.
		/// </summary>
		/// <param name="statustext">Existing status text object.</param>
		public void Add(StatusText statustext)
		{
			// No duplicate or null check; two entries may share the same status byte.
			List.Add(statustext);
		}

		/// <summary>
		/// Returns the status text object with given index.
		/// </summary>
		public StatusText this[int Index]
		{
			get { return ((StatusText)List[Index]) ; }
		}

		/// <summary>
		/// Returns the index of given status text object.
		/// </summary>
		/// <param name="value">Existing status text object.</param>
		/// <returns>Index of given status text object.</returns>
		public int IndexOf(StatusText value)
		{
			// Lookup compares StatusText references, not status values.
			return(List.IndexOf(value));
		}

		/// <summary>
		/// Insert new status text object at the given position.
		/// </summary>
		/// <param name="index">Position to insert new status text object.</param>
		/// <param name="value">Value of new status text object.</param>
		public void Insert(int index, StatusText value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes the given status text object.
		/// </summary>
		/// <param name="value">Existing status text object.</param>
		public void Remove(StatusText value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Returns a boolean value if the given status text object belongs to this collection.
		/// </summary>
		/// <param name="value">Existing status text object.</param>
		/// <returns>Boolean value which determines the belonging to this collection.</returns>
		public bool Contains(StatusText value)
		{
			return(List.Contains(value));
		}
	}
	#endregion

}
