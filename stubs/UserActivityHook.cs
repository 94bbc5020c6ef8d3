// Stand-in for gma.System.Windows.UserActivityHook, a global keyboard hook that exists only on
// Windows. This one sees the keys pressed in this program only: a message filter raises KeyDown
// and KeyUp for every key message of the thread that created it, before the focused control gets
// the key, with the key code a low-level hook reports (Ctrl as LControlKey, 162). Stop ends it.
using System;
using System.Windows.Forms;

namespace gma.System.Windows
{
	public class UserActivityHook : IMessageFilter
	{
		private const int WM_KEYDOWN = 0x100;
		private const int WM_KEYUP = 0x101;
		private const int WM_SYSKEYDOWN = 0x104;
		private const int WM_SYSKEYUP = 0x105;

		private bool _running;

		public event KeyEventHandler KeyDown;
		public event KeyEventHandler KeyUp;

		/// <summary>
		/// Starts the hook at once, like the original.
		/// </summary>
		public UserActivityHook()
		{
			Application.AddMessageFilter(this);
			_running = true;
		}

		public void Stop()
		{
			if (_running)
			{
				Application.RemoveMessageFilter(this);
				_running = false;
			}
		}

		/// <summary>
		/// Never swallows the message, so the focused control still gets the key.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			KeyEventHandler handler = null;
			if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
			{
				handler = KeyDown;
			}
			else if (m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
			{
				handler = KeyUp;
			}
			if (handler != null)
			{
				Keys key = (Keys)(m.WParam.ToInt64() & 0xFFFF);
				// A low-level hook reports the left or right key; window messages only say Ctrl,
				// Shift or Alt (Mono sets no usable extended bit), so these count as the left key.
				if (key == Keys.ControlKey)
				{
					key = Keys.LControlKey;
				}
				else if (key == Keys.ShiftKey)
				{
					key = Keys.LShiftKey;
				}
				else if (key == Keys.Menu)
				{
					key = Keys.LMenu;
				}
				handler(this, new KeyEventArgs(key));
			}
			return false;
		}
	}
}
