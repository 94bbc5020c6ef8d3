using Tallavel.SCP;

namespace Tallavel.DCIP 
{
	public class Door : Device
	{
		private bool _ctrlable_cam;
		private bool _cam;
		
		public Door()
			: this(new Gateway(), new IWA(), string.Empty, false, false)
		{
		}
		
		public Door(Gateway gateway, IWA address, string name, bool hasCam)
			: this(gateway, address, name, hasCam, false)
		{
		}
		
		public Door(Gateway gateway, IWA address, string name, bool hasCam, bool hasCtrlableCam)
			: base(gateway, address, name, DeviceType.DOOR)
		{
			_cam = hasCam;
			_ctrlable_cam = hasCtrlableCam;
		}

		public bool CameraAvailable 
		{
			get 
			{
				return _cam;
			}

			set 
			{
				_cam = value;
			}
		}

		public bool CameraControlable 
		{
			get 
			{
				return _ctrlable_cam;
			}
			set 
			{
				_ctrlable_cam = value;
			}
		}
	}
}
