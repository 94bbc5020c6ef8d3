// Stand-in (stubs/) for DevClasses.ClassInfo and DevInfo.DeviceInfo, which enumerate the classes
// and devices of the Windows device manager (setupapi). frmFirmwareUpdate asks them whether the
// USB programming adapter is plugged in. Here they answer from this machine's Linux device tree:
// class "USB" lists the product names under /sys/bus/usb/devices, class "Ports" the serial ports
// under /sys/class/tty that belong to a device. No such adapter is found here, so the serial path runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DevClasses
{
	public class ClassInfo
	{
		/// <summary>
		/// CR_NO_SUCH_VALUE: keine weitere Klasse.
		/// </summary>
		private const int CR_NO_SUCH_VALUE = 37;

		private static readonly string[] _names = { "USB", "Ports" };
		private static readonly string[] _descriptions = { "USB-Controller", "Anschlüsse (COM und LPT)" };

		/// <summary>
		/// Liefert Namen und Beschreibung der Klasse Nummer index; deviceClassesFound ist true,
		/// wenn die Klasse hier Geräte hat.
		/// </summary>
		public static int EnumerateClasses(uint index, StringBuilder className, StringBuilder classDescription, ref bool deviceClassesFound)
		{
			if (index >= _names.Length)
			{
				return CR_NO_SUCH_VALUE;
			}
			className.Append(_names[index]);
			classDescription.Append(_descriptions[index]);
			deviceClassesFound = DevInfo.DeviceInfo.Devices(_names[index]).Count > 0;
			return 0;
		}
	}
}

namespace DevInfo
{
	public class DeviceInfo
	{
		/// <summary>
		/// Liefert die Beschreibung des Geräts Nummer index der Klasse: 0, -1 nach dem letzten
		/// Gerät, -2 für eine unbekannte Klasse.
		/// </summary>
		public static int EnumerateDevices(uint index, string className, StringBuilder deviceDescription)
		{
			List<string> devices = Devices(className);
			if (devices == null)
			{
				return -2;
			}
			if (index >= devices.Count)
			{
				return -1;
			}
			deviceDescription.Length = 0;
			deviceDescription.Append(devices[(int)index]);
			return 0;
		}

		internal static List<string> Devices(string className)
		{
			List<string> devices = new List<string>();
			if (className == "USB")
			{
				foreach (string dir in Dirs("/sys/bus/usb/devices"))
				{
					if (File.Exists(Path.Combine(dir, "product")))
					{
						devices.Add(File.ReadAllText(Path.Combine(dir, "product")).Trim());
					}
				}
			}
			else if (className == "Ports")
			{
				foreach (string dir in Dirs("/sys/class/tty"))
				{
					if (Directory.Exists(Path.Combine(dir, "device")))
					{
						devices.Add("Serieller Anschluss (" + Path.GetFileName(dir) + ")");
					}
				}
			}
			else
			{
				return null;
			}
			return devices;
		}

		private static string[] Dirs(string path)
		{
			return Directory.Exists(path) ? Directory.GetDirectories(path) : new string[0];
		}
	}
}
