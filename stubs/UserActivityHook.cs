// Stand-in for gma.System.Windows.UserActivityHook, a global keyboard hook that exists only on
// Windows. This one sees the keys pressed in this program only: a message filter raises KeyDown
// and KeyUp for every key message of the thread that created it, before the focused control gets
// the key, with the key code a low-level hook reports (left/right Ctrl, Shift and Alt told apart).
// Stop ends it.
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
				long lParam = m.LParam.ToInt64();
				bool extended = ((lParam >> 24) & 1) != 0;
				if (key == Keys.ControlKey)
				{
					key = extended ? Keys.RControlKey : Keys.LControlKey;
				}
				else if (key == Keys.Menu)
				{
					key = extended ? Keys.RMenu : Keys.LMenu;
				}
				else if (key == Keys.ShiftKey)
				{
					// Scan code 0x36 is the right Shift key.
					key = ((lParam >> 16) & 0xFF) == 0x36 ? Keys.RShiftKey : Keys.LShiftKey;
				}
				handler(this, new KeyEventArgs(key));
			}
			return false;
		}
	}
}
