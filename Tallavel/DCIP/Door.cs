namespace Tallavel.DCIP
{
	/// <summary>
	/// Interface for storing informations related to a door.com door
	/// </summary>
	public class Door: Device
	{
		#region fields

		private bool _ctrlable_cam;
		private bool _cam;

		#endregion

		/// <summary>
		/// Class constructor
		/// </summary>
		public Door():this(new Gateway(), new IWA(), string.Empty, false, false)
		{
		}
		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="gateway"></param>
		/// <param name="address"></param>
		/// <param name="name"></param>
		/// <param name="hasCam"></param>
		public Door(Gateway gateway, IWA address, string name, bool hasCam):this(gateway, address, name, hasCam, false)
		{
		}
		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="gateway"></param>
		/// <param name="address"></param>
		/// <param name="name"></param>
		/// <param name="hasCam"></param>
		/// <param name="hasCtrlableCam"></param>
		public Door(Gateway gateway, IWA address, string name, bool hasCam, bool hasCtrlableCam)
			:base(gateway, address, name, DeviceType.DOOR)
		{
			// CameraAvailable and CameraControlable are stored separately; neither setter keeps
			// them consistent with the other.
			_cam = hasCam;
			_ctrlable_cam = hasCtrlableCam;
		}

		
		#region Properties

		public bool CameraAvailable 
		{
			get { return _cam; }
			set { _cam = value; }
		}
		public bool CameraControlable
		{
			get { return _ctrlable_cam; }
			set { _ctrlable_cam = value; }
		}

		#endregion
	}
}
