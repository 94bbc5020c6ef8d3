using System;
using System.Collections;

namespace Tallavel.DCIP
{
	/// <summary>
	/// Enumeration for available DOOR.com-Device-Types. (Reference: DCIP-D60, 7.4.16)
	/// </summary>
	public enum DeviceType
	{
		/// <summary>
		/// DOOR.com-Device is a door
		/// </summary>
		DOOR = 0x00,
		/// <summary>
		/// DOOR.com-Device is a handset
		/// </summary>
		HT_STATION = 0x01,
		/// <summary>
		/// DOOR.com-Device is a personal computer
		/// </summary>
		PC_STATION = 0x02,
		/// <summary>
		/// DOOR.com-Device is a camera
		/// </summary>
		CAMERA = 0x03
	}

	/// <summary>
	/// Lets devices and system accesses point back to the gateway that owns them.
	/// </summary>
	public interface IGateway
	{
		Gateway Gateway
		{
			get;	//get depending gateway
			set;	//set depending gateway
		}
	}

	/// <summary>
	/// Interface for storing informations related to a door.com device
	/// </summary>
	[System.Xml.Serialization.XmlInclude(typeof(Door))]
	public class Device: IGateway
	{
		#region fields

		private IWA _address;
		private string _name;
		private DeviceType _type;
		private Gateway _gateway;

		#endregion

		/// <summary>
		/// Class constructor
		/// </summary>
		public Device()
		{
			// A placeholder gateway keeps ToString from dereferencing null on a default-built
			// device.
			_gateway = new Gateway();
			_address = new IWA();
			_name = string.Empty;
			_type = DeviceType.DOOR;
		}

		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="gateway"></param>
		/// <param name="address"></param>
		/// <param name="name"></param>
		/// <param name="type"></param>
		public Device(Gateway gateway, IWA address, string name, DeviceType type)
		{
			_gateway = gateway;
			_address = address;
			_name = name;
			_type = type;
		}

		public override string ToString()
		{
			// After XML reload Gateway is the placeholder with an empty name, giving for example "
			// - Front".
			return _gateway.Name + " - " + _name;
		}


		#region Properties
		
		/// <summary>
		/// Excluded from XML because the gateway already lists this device under Devices;
		/// serializing the back reference would make a cycle. The link must be set again after
		/// loading.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Gateway Gateway
		{
			get { return _gateway; }
			set { _gateway = value; }
		}
		public IWA Address 
		{
			get { return _address; }
			set { _address = value; }
		}
		public string Name 
		{
			get { return _name; }
			set { _name = value; }
		}
		public DeviceType DeviceType
		{
			get { return _type; }
			set { _type = value; }
		}
		#endregion
		/// <summary>
		/// Returns whether this device is a door.
		/// </summary>
		/// <returns></returns>
		public bool isDoor()
		{
			// Tests the stored DeviceType, not the runtime class, so a plain Device with type DOOR
			// also counts as a door.
			return DeviceType.DOOR.Equals(_type);
		}

		public string Description()
		{
			return Name+" - "+Address.ToDecimalString()+" ("+Address.ToString()+")";
		}
	}

	#region DeviceCollection
	/// <summary>
	/// Interface for creating a collection of devices
	/// </summary>
	public class DeviceCollection: CollectionBase
	{
		/// <summary>
		/// Add given device.
		/// </summary>
		/// <param name="device">Existing device object.</param>
		public void Add(Device device)
		{
			// No duplicate or null check; the same device may be added twice.
			List.Add(device);
		}

		/// <summary>
		/// Returns the device object with given index.
		/// </summary>
		public Device this[int Index]
		{
			// Throws ArgumentOutOfRangeException for an index outside 0 to Count - 1.
			get { return ((Device)List[Index]); }
		}

		/// <summary>
		/// Returns the index of given device object.
		/// </summary>
		/// <param name="value">Existing device object.</param>
		/// <returns>Index of given device object.</returns>
		public int IndexOf(Device value)
		{
			// Matching uses Device.Equals, which Device does not override, so lookup is by
			// reference.
			return(List.IndexOf(value));
		}

		/// <summary>
		/// Insert new device object at the given position.
		/// </summary>
		/// <param name="index">Position to insert new device object.</param>
		/// <param name="value">Value of new device object.</param>
		public void Insert(int index, Device value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes the given device object.
		/// </summary>
		/// <param name="value">Existing device object.</param>
		public void Remove(Device value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Returns a boolean value if the given device object belongs to this collection.
		/// </summary>
		/// <param name="value">Existing device object.</param>
		/// <returns>Boolean value which determines the belonging to this device collection.</returns>
		public bool Contains(Device value)
		{
			return(List.Contains(value));
		}
	}
	#endregion
}
