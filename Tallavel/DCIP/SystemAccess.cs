using System;
using System.Collections;
using System.Xml.Serialization;

namespace Tallavel.DCIP
{
	/// <summary>
	/// Enumeration for available system access types. (Reference: DCIP-D60)
	/// </summary>
	public enum SystemAccessType
	{
		FUNCTION = 0x00,
		MESSAGE = 0x01
	}

	/// <summary>
	/// A structure defining a system-access (=function or message) for DOOR.com sub system
	/// </summary>
	public class SystemAccess: IGateway
	{
		#region fields

		private Gateway _gateway;
		private IWA _destaddress;
		private ushort _nr;
		private string _text;
		private SystemAccessType _type;
		private StatusTextCollection _statustexts;
	
		#endregion

		#region constructors
		
		/// <summary>
		/// Default constructor which is necessary for serialization.
		/// </summary>
		public SystemAccess():
			this(new Gateway(), new IWA(), 0, string.Empty, SystemAccessType.FUNCTION)
		{
		}

		/// <summary>
		/// Given full initialized constructor.
		/// </summary>
		/// <param name="gateway">Valid gateway object.</param>
		/// <param name="destinationaddress">Valid IWA object.</param>
		/// <param name="nr">Valid number.</param>
		/// <param name="text">Valid text.</param>
		/// <param name="type">Type of system access.</param>
		public SystemAccess(Gateway gateway, IWA destinationaddress, ushort nr, string text, SystemAccessType type)
		{
			// Stored as given; a null gateway would make ToString throw.
			_gateway = gateway;
			_destaddress = destinationaddress;
			_nr = nr;
			_text = text;
			_type = type;
			// Each access starts with its own empty status-text list.
			_statustexts = new StatusTextCollection();
		}

		#endregion

		public override string ToString()
		{
			// After XML reload Gateway is the placeholder with an empty name, so this returns " -
			// " followed by the text.
			return _gateway.Name + " - " + _text;
		}

		#region Properties
		/// <summary>
		/// Excluded from XML for the same reason as Device.Gateway; the gateway already lists this
		/// access, so the link must be set again after loading.
		/// </summary>
		[XmlIgnore]
		public Gateway Gateway
		{
			get { return _gateway; }
			set { _gateway = value; }
		}

		public IWA DestinationAddress
		{
			get { return _destaddress; }
			set { _destaddress = value; }
		}
		/// <summary>
		/// The number is an unsigned 16-bit value, from 0 to 65535.
		/// </summary>
		public ushort Nr
		{
			get { return _nr; }
			set { _nr = value; }
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public SystemAccessType SystemAccessType
		{
			get { return _type; }
			set { _type = value; }
		}

		public StatusTextCollection StatusTexts
		{
			get { return _statustexts; }
			set { _statustexts = value; }
		}

		#endregion
	}

	#region SystemAccessCollection
	/// <summary>
	/// Interface for creating a collection of system accesses
	/// </summary>
	public class SystemAccessCollection: CollectionBase
	{

		/// <summary>
		/// Add given system access.
		/// </summary>
		/// <param name="sysaccess">Existing system access object.</param>
		public void Add(SystemAccess sysaccess)
		{
			// No duplicate check; several accesses may share the same Nr and destination address.
			List.Add(sysaccess);
		}

		/// <summary>
		/// Returns the system access object with given index.
		/// </summary>
		public SystemAccess this[int Index]
		{
			get { return ((SystemAccess)List[Index]) ; }
		}

		/// <summary>
		/// Returns the index of given system access object.
		/// </summary>
		/// <param name="value">Existing system access object.</param>
		/// <returns>Index of given system access object.</returns>
		public int IndexOf(SystemAccess value)
		{
			return(List.IndexOf(value));
		}

		/// <summary>
		/// Insert new system access object at the given position.
		/// </summary>
		/// <param name="index">Position to insert new system access object.</param>
		/// <param name="value">Value of new system access object.</param>
		public void Insert(int index, SystemAccess value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes the given system access object.
		/// </summary>
		/// <param name="value">Existing system access object.</param>
		public void Remove(SystemAccess value)
		{
			// Removes only the first match by reference and does nothing when the value is absent.
			List.Remove(value);
		}

		/// <summary>
		/// Returns a boolean value if the given system access object belongs to this collection.
		/// </summary>
		/// <param name="value">Existing system access object.</param>
		/// <returns>Boolean value which determines the belonging to this collection.</returns>
		public bool Contains(SystemAccess value)
		{
			return(List.Contains(value));
		}
	}
	#endregion
}
