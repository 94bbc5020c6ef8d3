/*
 * Two independent parts run in sequence: an SCPEngine gets an open-door handler, then a telegram
 * it built itself goes back through processTelegram, so the build and decode paths meet in one
 * output. After that, a configuration file is written and then read back by a second, separate
 * SystemConfiguration instance.
 */
using System;
using System.IO;
using Tallavel.DCIP;
using Tallavel.SCP;
using IWA = Tallavel.SCP.IWA;

// Example: builds an SCP telegram and decodes it, then saves and loads a system configuration.
class Program
{
	static void Main()
	{
		SCPEngine engine = new SCPEngine();
		engine.IncomingOpenDoor += (s, e) => Console.WriteLine("decoded: open door from {0} to {1}, {2} s",
			e.Header.Source, e.Header.Destination, e.Duration);
		byte[] telegram = engine.OpenDoor(new IWA("00FFD1"), new IWA("000081"), SCPEngine.DefaultOpenDoorDuration);
		Console.WriteLine("built:   " + BitConverter.ToString(telegram));
		engine.processTelegram(telegram);

		string file = Path.Combine(Path.GetTempPath(), "systemconfiguration-example.xml");
		// File.Delete does not throw for an absent file; clearing it makes each run start without
		// a previous configuration.
		File.Delete(file);
		SystemConfiguration conf = new SystemConfiguration();
		conf.LoadSystemConfiguration(file);
		Gateway gw = new Gateway("10.32.3.222", new IWA("00FFD1"), "DCIP ET", "secret", CommunicationType.HalfDuplex);
		gw.Devices.Add(new Door(gw, new IWA("00FFD1"), "Front Door", true));
		gw.SystemAccesses.Add(new SystemAccess(gw, new IWA("00FF82"), 0, "Open Garage", SystemAccessType.FUNCTION));
		conf.AvailableClientGatewaysLoad().Add(new ClientGateway(gw, new ExtendedIWA(new IWA("000081")), false));
		// No save call comes before this line, and FileInfo.Length throws if the file is missing,
		// so the file must already exist after the Add.
		Console.WriteLine("saved:   {0} ({1} bytes)", file, new FileInfo(file).Length);

		SystemConfiguration loaded = new SystemConfiguration();
		loaded.LoadSystemConfiguration(file);
		foreach (ClientGateway cg in loaded.AvailableClientGatewaysLoad())
		{
			Console.WriteLine("loaded:  gateway {0} at {1}, password {2}", cg.Name, cg.IPAddress, cg.Password);
			foreach (Device d in cg.Devices)
				Console.WriteLine("         {0}: {1} ({2})", d.GetType().Name, d, d.Description());
		}
		foreach (SystemAccess sa in loaded.AvailableFunctionsLoad())
			Console.WriteLine("         function: " + sa);
	}
}
