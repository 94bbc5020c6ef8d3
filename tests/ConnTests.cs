/*
 * Drives the DCIP and SIM connection classes through the calls the main window makes, against
 * devices on the bus at 0xD1 and 130, and checks what their completion events deliver. Every
 * device job reports its end through an event. A helper attaches a Waiter to the matching finish
 * event before starting the call, blocks on it for up to 30 seconds, and detaches it again, so a
 * later wait on the same connection sees only its own event. The write tests read the
 * configuration back, through the connection or its file, and compare it field by field with what
 * went out.
 */
using System;
using System.IO;
using System.Threading;
using Tallavel.DCIP.Config;
using Tallavel.DCIP.Config.Conn;
using Tallavel.SIM.Config;
using Tallavel.SIM.Config.Conn;
using Xunit;
using DFinished = Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventArgs;
using SFinished = Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventArgs;

namespace DCIPConfig.Tests
{
	/// <summary>
	/// Issue 4: DCIPConn and SIMConn called as frmMain calls them, on the bus stand-in
	/// (DCIP at 0xD1, SIM 740 at 130).
	/// </summary>
	[Collection("VABUS")]
	public class ConnTests
	{
		/// <summary>Holds the first value an event delivers; Get fails after 30 s.</summary>
		class Waiter<T>
		{
			/// <summary>
			/// Stays set once the first value has arrived, so any later Set call is ignored and a
			/// handler that fires several times keeps only its first event.
			/// </summary>
			readonly ManualResetEventSlim _set = new ManualResetEventSlim();
			T _value;
			/// <summary>
			/// The value is stored before the event is set, so a Get waiting on another thread
			/// finds it as soon as Wait returns.
			/// </summary>
			public void Set(T value) { if (!_set.IsSet) { _value = value; _set.Set(); } }
			/// <summary>
			/// Wait gives false after 30000 ms, which fails the test with the message instead of
			/// blocking forever. Get can be called again and returns the same value, as Job1 does
			/// with type.Get().
			/// </summary>
			public T Get() { Assert.True(_set.Wait(30000), "event did not come"); return _value; }
		}

		/// <summary>
		/// Targets serial port 1 and bus address 0xD1. Job1 later moves the same connection to
		/// another address to probe an empty one.
		/// </summary>
		static DCIPConn NewDcip()
		{
			DCIPConn conn = new DCIPConn();
			conn.SetSerialPort(1);
			conn.SetDCIPVaBusAddress(0xD1);
			return conn;
		}

		/// <summary>frmMain: GetCurrentDCIPs, the status window waits for ReadStatusProcessFinish.</summary>
		static byte FindDcip(DCIPConn conn)
		{
			// The handler is attached before GetCurrentDCIPs so the status event cannot slip past
			// while the call runs. It is removed afterwards so later status waits on this
			// connection get their own waiter.
			Waiter<DFinished> status = new Waiter<DFinished>();
			Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler h = (s, e) => status.Set(e);
			conn.ReadStatusProcessFinish += h;
			// GetCurrentDCIPs returns the registered addresses at once. Element 0 must equal the
			// address the asynchronous status reports.
			byte registered = conn.GetCurrentDCIPs()[0];
			byte found = status.Get().Gateway.VabusAddress;
			conn.ReadStatusProcessFinish -= h;
			Assert.Equal(registered, found);
			return found;
		}

		/// <summary>frmMain's transmit: erase the configuration sectors first.</summary>
		static void Erase(DCIPConn conn)
		{
			// SetDCIPAddress starts the erase, whose end arrives through
			// DeleteMemoryProzessFinish. The event's payload is not inspected.
			Waiter<DFinished> deleted = new Waiter<DFinished>();
			Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler h = (s, e) => deleted.Set(e);
			conn.DeleteMemoryProzessFinish += h;
			conn.SetDCIPAddress();
			deleted.Get();
			conn.DeleteMemoryProzessFinish -= h;
		}

		/// <summary>
		/// The read address is passed explicitly, not taken from the connection, and the gateway
		/// comes back inside the finish event.
		/// </summary>
		static DCIPGateway Read(DCIPConn conn)
		{
			Waiter<DFinished> read = new Waiter<DFinished>();
			Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler h = (s, e) => read.Set(e);
			conn.ReadConfigurationProcessFinish += h;
			conn.ReadConfigurationFromDCIP(0xD1);
			DCIPGateway gw = read.Get().Gateway;
			conn.ReadConfigurationProcessFinish -= h;
			return gw;
		}

		/// <summary>
		/// Checks discovery, the chained type and version query, and the not-found path on one
		/// connection.
		/// </summary>
		[Fact]
		public void Job1_DcipFoundWithTypeAndVersion_UnknownAddressNotFound()
		{
			DCIPConn conn = NewDcip();
			Assert.Equal(0xD1, FindDcip(conn));

			Waiter<DFinished> type = new Waiter<DFinished>(), version = new Waiter<DFinished>(), done = new Waiter<DFinished>();
			conn.ReadStatusProcessFinishInfoDCIP_0 += (s, e) => type.Set(e);
			// The type query chains into the version query; a last event with address 0 ends it.
			conn.ReadStatusProcessFinishInfoDCIP_1 += (s, e) => { if (e.Gateway.objVabusAddress != 0) version.Set(e); else done.Set(e); };
			// The call's return value must be nonzero, while the type and version themselves
			// arrive only through the two events.
			Assert.NotEqual(0, conn.GetCurrentDCIPsInfo(0xD1, 1));
			Assert.Equal(0xD1, type.Get().Gateway.objVabusAddress);
			Assert.StartsWith("DCIP", type.Get().Gateway.DeviceType);
			Assert.NotEqual("", version.Get().Gateway.Version);
			// Waiting for the closing event makes sure the chain has ended before the connection
			// is reused for the status query below.
			done.Get();

			// No device at 0xD5: the status reports address 0, which frmMain refuses.
			conn.SetDCIPVaBusAddress(0xD5);
			Waiter<DFinished> status = new Waiter<DFinished>();
			// This handler stays attached, but its waiter keeps only the first status event.
			conn.ReadStatusProcessFinish += (s, e) => status.Set(e);
			conn.GetCurrentDCIPs();
			Assert.Equal(0, status.Get().Gateway.VabusAddress);
			// The USB system check there fails at its first exchange and still reports its end.
			Waiter<DFinished> check = new Waiter<DFinished>();
			conn.SystemCheckResultFinish += (s, e) => check.Set(e);
			// ReadChkSum(true) is started against the empty address, and only the arrival of
			// SystemCheckResultFinish is checked.
			conn.ReadChkSum(true);
			check.Get();
			// Closing releases the port for the next test in the collection.
			conn.CloseVaBus();
		}

		[Fact]
		public void Job2_DcipConfigurationWrittenAndReadBack()
		{
			// Builds a gateway covering both connected buses, a phone number with * and #, an
			// empty TME code, three display texts and three IOs.
			DCIPGateway gw = new DCIPGateway();
			gw.VabusAddress = 0xD1;
			string[,] entries = { { "000101", "97123456-01", "0711*23#", "0971" }, { "000102", "97123457-01", "0711123", "" } };
			for (int i = 0; i < 2; i++)
			{
				DCIPEntry entry = new DCIPEntry();
				entry.Address = entries[i, 0];
				entry.COM_AEM_Number = entries[i, 1];
				entry.Phonenumber = entries[i, 2];
				entry.TME_Code = entries[i, 3];
				// Entry 0 goes to SCP and entry 1 to SUS, so the read-back check of ConnectedBus
				// sees both values.
				entry.ConnectedBus = i == 0 ? DCIPDestination.SCP : DCIPDestination.SUS;
				gw.Entries.Add(entry);
			}
			for (int i = 0; i < 3; i++)
			{
				DCIPDisplaytext text = new DCIPDisplaytext();
				// The casts of 0, 1 and 2 give one text for each of the first three
				// DCIPDisplaytextType values.
				text.DisplaytextType = (DCIPDisplaytextType)i;
				// Four lines, one of them empty and one with a non-ASCII letter, which must all
				// come back unchanged.
				text.Lines = new string[] { "Türruf " + i, "", "Zeile drei", "Ende" };
				gw.Displaytexts.Add(text);
			}
			// Two inputs as ucInput sets them, and a switch output.
			for (int n = 1; n <= 3; n++)
			{
				DCIPIO io = new DCIPIO();
				io.Number = n;
				DCIPIOFunction func = new DCIPIOFunction();
				func.Destination = DCIPDestination.SCP;
				// n % 2 picks entry 1's address for n = 1 and 3 and entry 0's for n = 2, so IO 2
				// gets "000101  Haus 2".
				func.Parameter = entries[n % 2, 0] + "  Haus " + n;
				io.Functions.Add(func);
				if (n == 2)
				{
					DCIPIOFunction release = new DCIPIOFunction();
					// The second record for IO 2 is what the raw memory read after the write looks
					// at.
					release.FunctionType = DCIPIOFunctionType.release_callandotherunits;
					release.Parameter = func.Parameter;
					io.Functions.Add(release);
				}
				if (n == 3)
				{
					// The @ prefix is needed because switch is a C# keyword.
					io.IOType = DCIPIOType.@switch;
					io.Direction = DCIPIODirection.output;
				}
				gw.IOs.Add(io);
			}
			// frmMain appends the update entry (0xFFD1, the DCIP itself) for the transfer only.
			DCIPEntry update = new DCIPEntry();
			update.Address = "65489";
			update.ConnectedBus = DCIPDestination.DCIP_SELF;
			gw.Entries.Add(update);

			DCIPConn conn = NewDcip();
			// An entry whose address is no number: the write reports a failure and takes its
			// fixed entries off again.
			DCIPGateway bad = new DCIPGateway();
			// failed counts DeleteMemoryProzessFinish calls. The write of this entry must raise
			// exactly one and leave the entry count at 1.
			bad.Entries.Add(new DCIPEntry());
			bad.Entries[0].Address = "0001a1";
			int failed = 0;
			conn.DeleteMemoryProzessFinish += (s, e) => failed++;
			conn.WriteConfigurationToDCIP(bad);
			Assert.Equal(new[] { 1, 1 }, new[] { failed, bad.Entries.Count });

			FindDcip(conn);
			// A checksum write in the same session does not take over the configuration write.
			Waiter<DFinished> sum = new Waiter<DFinished>();
			Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler h = (s, e) => sum.Set(e);
			conn.WriteConfigurationProcessFinish += h;
			// Only the arrival of WriteConfigurationProcessFinish is awaited. The handler is then
			// removed, so the configuration write below is awaited through its own waiter only.
			conn.WriteChkSum(new byte[] { 0xFF, 0xFF, 0xFE, 0, 0x12, 0x34 });
			sum.Get();
			conn.WriteConfigurationProcessFinish -= h;
			Erase(conn);
			Waiter<DFinished> written = new Waiter<DFinished>();
			conn.WriteConfigurationProcessFinish += (s, e) => written.Set(e);
			conn.WriteConfigurationToDCIP(gw);
			written.Get();
			gw.Entries.Remove(gw.Entries.Count - 1);
			// IO 2's second record follows its first (13 bytes) in IO 2's own slot.
			Tallavel.Vabus.VabusTL tl = new Tallavel.Vabus.VabusTL();
			tl.Open("1");
			tl.ReadDataBlock(0xD1, new byte[] { 3, 0xE3, 0x5D }, 1);
			tl.Close();
			// ReadDataBlockValues is taken after Close and holds the bytes of the completed block
			// read.
			Assert.Equal(new byte[] { 0x40 }, tl.ReadDataBlockValues);

			// A fresh status query precedes the read, as the main window does before a job.
			FindDcip(conn);
			DCIPGateway read = Read(conn);
			// Only the two ordinary entries come back, not the update entry that went out with the
			// transfer.
			Assert.Equal(2, read.Entries.Count);
			for (int i = 0; i < 2; i++)
			{
				Assert.Equal(new[] { entries[i, 0], entries[i, 1], entries[i, 2], entries[i, 3] },
					new[] { read.Entries[i].Address, read.Entries[i].COM_AEM_Number, read.Entries[i].Phonenumber, read.Entries[i].TME_Code });
				Assert.Equal(gw.Entries[i].ConnectedBus, read.Entries[i].ConnectedBus);
			}
			Assert.Equal(3, read.Displaytexts.Count);
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal(gw.Displaytexts[i].Lines, read.Displaytexts[i].Lines);
				Assert.Equal(gw.Displaytexts[i].DisplaytextType, read.Displaytexts[i].DisplaytextType);
			}
			Assert.Equal(3, read.IOs.Count);
			// ucInput's IOs are the DCIP's call inputs (digital inputs).
			Assert.Equal(new object[] { DCIPIOType.digital, DCIPIODirection.input }, new object[] { read.IOs[0].IOType, read.IOs[0].Direction });
			for (int i = 0; i < 3; i++)
			{
				DCIPIO a = gw.IOs[i], b = read.IOs[i];
				// The written parameter is the address plus a designation, but only the first six
				// characters are expected back, e.g. "000102  Haus 1" reads as "000102".
				Assert.Equal(new object[] { a.Number, a.IOType, a.Direction, a.Functions[0].FunctionType, a.Functions[0].Destination, a.Functions[0].Parameter.Substring(0, 6) },
					new object[] { b.Number, b.IOType, b.Direction, b.Functions[0].FunctionType, b.Functions[0].Destination, b.Functions[0].Parameter });
			}
			// Leave the DCIP's configuration empty for the other bus tests.
			FindDcip(conn);
			Erase(conn);
			conn.CloseVaBus();
		}

		/// <summary>
		/// Reading right after an erase must give a gateway with no entries and no IOs rather than
		/// a failure.
		/// </summary>
		[Fact]
		public void EmptyDcipMemoryReadsAsEmptyGateway()
		{
			DCIPConn conn = NewDcip();
			FindDcip(conn);
			Erase(conn);
			DCIPGateway read = Read(conn);
			Assert.Empty(read.Entries);
			Assert.Empty(read.IOs);
		}

		/// <summary>
		/// Targets the SIM at address 130 on serial port 1.
		/// </summary>
		static SIMConn NewSim()
		{
			SIMConn sim = new SIMConn();
			sim.SetDeviceAddress(130);
			sim.SetSerialPort(1);
			return sim;
		}

		/// <summary>frmMain: GetCurrentSIM, then the status window waits for ReadStatusProcessFinish.</summary>
		static void FindSim(SIMConn sim)
		{
			// Both the synchronous result of GetCurrentSIM and the SimAdress in the status event
			// must be 130. The handler is removed afterwards, as in FindDcip.
			Waiter<SFinished> status = new Waiter<SFinished>();
			Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventHandler h = (s, e) => status.Set(e);
			sim.ReadStatusProcessFinish += h;
			Assert.Equal(130, sim.GetCurrentSIM()[0]);
			Assert.Equal(130, status.Get().SIMGateway.BaseParameter.SimAdress);
			sim.ReadStatusProcessFinish -= h;
		}

		/// <summary>
		/// Fills the parts AssertSimConfig compares: eight base parameters, three DCIP receive
		/// codes, messages 2 and 5, one key and two multi addresses.
		/// </summary>
		static SIMGateway SimConfig(SIMConn sim)
		{
			SIMGateway gw = new SIMGateway();
			gw.BaseParameter.Speach2 = "00";
			gw.BaseParameter.Country = 49;
			gw.BaseParameter.Transparent = 1;
			gw.BaseParameter.Group = 5;
			gw.BaseParameter.VideoMode = 2;
			gw.BaseParameter.System = "3";
			gw.BaseParameter.KaAdress = "300";
			gw.BaseParameter.MoAdress = "301";
			gw.ReciveDCIP.DoorOpen = new byte[] { 0x4E, 1, 2 };
			gw.ReciveDCIP.Light = new byte[] { 0x13, 3, 4 };
			gw.ReciveDCIP.HV_left = new byte[] { 0x61, 5, 6 };
			foreach (short nr in new short[] { 2, 5 })
			{
				SIMMessage msg = new SIMMessage();
				msg.Nr = nr;
				msg.Description = "Meldung " + nr;
				gw.FixedMultiMessages.Add(msg);
			}
			SIMTaste key = new SIMTaste();
			key.Taste_Number = "4";
			// The function text comes from sim.GetText. Job4 adds a second key without this
			// function, which is not written as a remote-switch key.
			key.Taste_Function = sim.GetText("Fernschaltfunktion");
			key.Taste_Parameter = "7";
			key.Taste_Description = "Garage";
			gw.Button.Add(key);
			foreach (int a in new[] { 19, 200 })
			{
				SIMAddresses address = new SIMAddresses();
				address.Addresses = a;
				address.Devicetype = "DCIP Software Client";
				gw.MultiAddresses.Add(address);
			}
			return gw;
		}

		/// <summary>What the SIM's configuration read and its file keep of SimConfig.</summary>
		static void AssertSimConfig(SIMGateway a, SIMGateway b)
		{
			// Compares the base parameters as one array, so a mismatch shows all eight values side
			// by side.
			SIMBaseParameter p = a.BaseParameter, q = b.BaseParameter;
			Assert.Equal(new object[] { p.Country, p.Speach2, p.Group, p.VideoMode, p.Transparent, p.System, p.KaAdress, p.MoAdress },
				new object[] { q.Country, q.Speach2, q.Group, q.VideoMode, q.Transparent, q.System, q.KaAdress, q.MoAdress });
			Assert.Equal(a.ReciveDCIP.DoorOpen, b.ReciveDCIP.DoorOpen);
			Assert.Equal(a.ReciveDCIP.Light, b.ReciveDCIP.Light);
			Assert.Equal(a.ReciveDCIP.HV_left, b.ReciveDCIP.HV_left);
			Assert.Equal(2, b.FixedMultiMessages.Count);
			for (int i = 0; i < 2; i++)
				Assert.Equal(a.FixedMultiMessages[i].Nr + a.FixedMultiMessages[i].Description, b.FixedMultiMessages[i].Nr + b.FixedMultiMessages[i].Description);
			// Exactly one key must come back, so Job4's extra key with another function must not
			// reappear.
			Assert.Single(b.Button);
			Assert.Equal(new[] { "4", a.Button[0].Taste_Function, "7", "Garage" },
				new[] { b.Button[0].Taste_Number, b.Button[0].Taste_Function, b.Button[0].Taste_Parameter, b.Button[0].Taste_Description });
			Assert.Equal(2, b.MultiAddresses.Count);
			for (int i = 0; i < 2; i++)
				Assert.Equal(a.MultiAddresses[i].Addresses, b.MultiAddresses[i].Addresses);
		}

		[Fact]
		public void Job3_SimFoundWithTypeAndVersion_UnknownAddressNotFound()
		{
			SIMConn sim = NewSim();
			FindSim(sim);
			Waiter<SFinished> type = new Waiter<SFinished>(), version = new Waiter<SFinished>();
			sim.ReadStatusProcessFinishInfo_0 += (s, e) => type.Set(e);
			sim.ReadStatusProcessFinishInfo_1 += (s, e) => version.Set(e);
			// GetCurrentSIMInfo returns the address, 130. Type and version arrive through the
			// Info_0 and Info_1 events.
			Assert.Equal(130, sim.GetCurrentSIMInfo());
			Assert.Contains("SIM", type.Get().SIMGateway.BaseParameter.DeviceType);
			Assert.NotEqual("", version.Get().SIMGateway.BaseParameter.Version);

			// No device at 131: the status reports address 0, which frmMain refuses.
			sim.SetDeviceAddress(131);
			Waiter<SFinished> status = new Waiter<SFinished>();
			sim.ReadStatusProcessFinish += (s, e) => status.Set(e);
			sim.GetCurrentSIM();
			Assert.Equal(0, status.Get().SIMGateway.BaseParameter.SimAdress);
			sim.CloseVaBus();
		}

		[Fact]
		public void Job4_SimConfigurationWrittenAndReadBack_DeviceListRead()
		{
			SIMConn sim = NewSim();
			SIMGateway gw = SimConfig(sim);
			// A key with another function is not written as a remote-switch key.
			SIMTaste other = new SIMTaste();
			other.Taste_Number = "6";
			other.Taste_Parameter = "8";
			gw.Button.Add(other);
			FindSim(sim);
			Waiter<SFinished> written = new Waiter<SFinished>();
			sim.WriteConfigurationProcessFinish += (s, e) => written.Set(e);
			sim.WriteConfigurationToSIM(gw);
			written.Get();
			// Called once the write has reported its end and before the next job starts on this
			// connection.
			sim.StopCurrentThreed();

			Waiter<SFinished> read = new Waiter<SFinished>();
			Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventHandler h = (s, e) => read.Set(e);
			sim.ReadConfigurationProcessFinish += h;
			FindSim(sim);
			sim.ReadConfigurationFromSIM(130);
			AssertSimConfig(gw, read.Get().SIMGateway);
			// The default focus-minus code went out apart from the down code.
			Assert.NotEqual(gw.ReciveDCIP.HV_down[0], read.Get().SIMGateway.ReciveDCIP.HV_fominus[0]);
			// Removed because the device-list read below also reports through
			// ReadConfigurationProcessFinish and must be awaited by its own waiter only.
			sim.ReadConfigurationProcessFinish -= h;

			// The SIM keeps the device types it found from 0x01D002, two bytes an address:
			// addresses 100 to 103 here.
			Tallavel.Vabus.VabusTL tl = new Tallavel.Vabus.VabusTL();
			tl.Open("1");
			// The block is written directly through the transport and the port closed before
			// FindSim, so the connection then finds these bytes at the address it reads the device
			// list from.
			tl.WriteDataBlock(130, new byte[] { 1, 0xD0, 202 }, new byte[] { 0x08, 0, 0x18, 0, 0x80, 0, 0x00, 0 });
			tl.Close();
			Waiter<SFinished> devices = new Waiter<SFinished>();
			sim.ReadConfigurationProcessFinish += (s, e) => devices.Set(e);
			FindSim(sim);
			sim.ReadDeviceListFromSIM(130);
			// AddressDeviceType is indexed by bus address, so index 100 is address 100.
			string[] types = devices.Get().SIMGateway.AddressDeviceType;
			// Three of the expected names come from sim.GetText and one is a literal.
			Assert.Equal(new[] { sim.GetText("selAddress_04"), sim.GetText("selAddress_03"), "Tallavel HT", sim.GetText("unbekannt") },
				new[] { types[100], types[101], types[102], types[103] });

			// A firmware write returns to the caller's thread; the write goes on behind it.
			SIMConn fw = NewSim();
			Waiter<SFinished> firmware = new Waiter<SFinished>();
			fw.WriteConfigurationProcessFinish += (s, e) => firmware.Set(e);
			FindSim(fw);
			fw.WriteFirmware(new byte[] { 0x12, 0x34 });
			firmware.Get();
		}

		[Fact]
		public void Job5_SimConfigurationStoredAndLoadedFromFile()
		{
			SIMConn sim = NewSim();
			SIMGateway gw = SimConfig(sim);
			// A unique temporary name keeps runs apart, and the finally block deletes the file
			// even when an assertion fails.
			string file = Path.Combine(Path.GetTempPath(), "conntests_" + Guid.NewGuid().ToString("N") + ".xml");
			try
			{
				sim.StoreAllGatewaysByFileName(gw, file);
				// A second connection loads the file, so nothing held by the storing connection
				// can make the comparison pass.
				SIMConn loaded = NewSim();
				AssertSimConfig(gw, loaded.GetAllSimByFileName(file));
				// A SIM with three fixed messages on, one more than the loaded file holds.
				byte[] memory = new byte[5620];
				for (int i = 0; i < memory.Length; i++)
					memory[i] = 0xFF;
				memory[0xD0] = 0xF8;
				// Decoding the raw image into an empty gateway must give three messages, more than
				// the two the file loaded into this connection held.
				Assert.Equal(3, loaded.SaveConfigurationFromSIM(new SIMGateway(), memory).FixedMultiMessages.Count);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
