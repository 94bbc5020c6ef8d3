/*
 * Exercises the library layer directly. SystemConfiguration is checked for writing client gateways
 * to an XML file, reading them back in a second instance, and raising its error events on a
 * malformed file and on a path it cannot write. The CryptorEngine round trip and the conversions
 * between the two IWA address types are checked last. Each test works on its own path from
 * TempFile.
 */
using System;
using System.Collections;
using System.IO;
using Tallavel.DCIP;
using Xunit;
using ScpIWA = Tallavel.SCP.IWA;

namespace DCIPConfig.Tests
{
	public class LibraryTests
	{
		/// <summary>
		/// The GUID in "N" format is 32 hex digits without hyphens, so two calls do not share a
		/// file name.
		/// </summary>
		static string TempFile()
		{
			return Path.Combine(Path.GetTempPath(), "dcip-" + Guid.NewGuid().ToString("N") + ".xml");
		}

		[Fact]
		public void SystemConfigurationSavesAndLoadsClientGateways()
		{
			string file = TempFile();
			SystemConfiguration conf = new SystemConfiguration();
			// The added counter must reach 2, because the typed Add and the non-generic IList Add
			// below are both expected to raise AvailableClientGatewayAdded.
			int added = 0, removed = 0;
			conf.AvailableClientGatewayAdded += (s, e) => added++;
			conf.AvailableClientGatewayRemoved += (s, e) => removed++;
			// Loading a path that does not exist yet must create the file. Later assertions read
			// this file without an explicit save, so changes to the collection are expected to be
			// written to it.
			conf.LoadSystemConfiguration(file);
			Assert.True(File.Exists(file));

			// Both system accesses share one IWA and differ only by index 0 or 1 and by FUNCTION
			// or MESSAGE type. The function and message loads at the end must each pick exactly
			// one of them.
			Gateway gw = new Gateway("10.32.3.222", new IWA("00FFD1"), "DCIP ET", "geheim", CommunicationType.FullDuplex);
			gw.Devices.Add(new Door(gw, new IWA("00FFD1"), "Front Door", true));
			gw.Devices.Add(new Device(gw, new IWA("000081"), "Station", DeviceType.PC_STATION));
			gw.SystemAccesses.Add(new SystemAccess(gw, new IWA("00FF82"), 0, "Open Garage", SystemAccessType.FUNCTION));
			gw.SystemAccesses.Add(new SystemAccess(gw, new IWA("00FF82"), 1, "Garage opened", SystemAccessType.MESSAGE));
			ClientGatewayCollection col = conf.AvailableClientGatewaysLoad();
			// The main address is given as an SCP IWA; after the reload MainIWA.Address must print
			// as 000081.
			col.Add(new ClientGateway(gw, new ExtendedIWA(new ScpIWA("000081")), false));
			// An empty gateway is added through the IList interface and removed again, so both add
			// paths and the remove path are counted, and the reload must find only the first
			// gateway.
			ClientGateway other = new ClientGateway();
			((IList)col).Add(other);
			col.Remove(other);
			Assert.Equal(2, added);
			Assert.Equal(1, removed);
			// The password must not appear as plain text in the XML. The reloaded gateway below
			// must still return it unchanged, so it is stored transformed and restored on load.
			Assert.DoesNotContain("geheim", File.ReadAllText(file));

			// A fresh instance reads the same file, so the checks below see only what was written
			// to disk.
			SystemConfiguration again = new SystemConfiguration();
			again.LoadSystemConfiguration(file);
			ClientGateway loaded = again.AvailableClientGatewaysLoad()[0];
			Assert.Single(again.AvailableClientGatewaysLoad());
			Assert.Equal("geheim", loaded.Password);
			Assert.Equal("000081", loaded.MainIWA.Address.ToString());
			Assert.IsType<Door>(loaded.Devices[0]);
			Assert.True(((Door)loaded.Devices[0]).CameraAvailable);
			// Devices and system accesses read back must point to the loaded gateway object
			// itself.
			Assert.Same(loaded, loaded.Devices[1].Gateway);
			Assert.Same(loaded, loaded.SystemAccesses[1].Gateway);
			// The description joins the name, the address in decimal and the address in hex:
			// 0x000081 is 129.
			Assert.Equal("Station - 129 (000081)", loaded.Devices[1].Description());
			SystemAccessCollection functions = again.AvailableFunctionsLoad(), messages = again.AvailableMessagesLoad();
			Assert.Equal("Open Garage", ((SystemAccess)Assert.Single(functions)).Text);
			Assert.Equal("Garage opened", ((SystemAccess)Assert.Single(messages)).Text);
			File.Delete(file);
		}

		[Fact]
		public void SystemConfigurationReportsUnreadableAndUnwritableFiles()
		{
			string file = TempFile();
			// Malformed XML must raise ErrorLoadingConfigFile once and leave the collection empty
			// instead of throwing.
			File.WriteAllText(file, "<kein xml");
			SystemConfiguration conf = new SystemConfiguration();
			int loadErrors = 0, saveErrors = 0;
			conf.ErrorLoadingConfigFile += (s, e) => loadErrors++;
			conf.ErrorSavingConfigFile += (s, e) => saveErrors++;
			conf.LoadSystemConfiguration(file);
			Assert.Equal(1, loadErrors);
			Assert.Empty(conf.AvailableClientGatewaysLoad());
			File.Delete(file);
			// A directory with the file's name makes the save fail. SaveSystemConfiguration takes
			// no path, so it targets the path given to the last load.
			Directory.CreateDirectory(file);
			conf.SaveSystemConfiguration();
			Assert.Equal(1, saveErrors);
			Directory.Delete(file);
		}

		[Fact]
		public void CryptorEngineAndIWA()
		{
			// Decrypting with a different key must throw rather than return wrong text.
			string cipher = CryptorEngine.Encrypt("geheim", "schluessel", true);
			Assert.NotEqual("geheim", cipher);
			Assert.Equal("geheim", CryptorEngine.Decrypt(cipher, "schluessel", true));
			Assert.ThrowsAny<Exception>(() => CryptorEngine.Decrypt(cipher, "anderer", true));

			ScpIWA scp = new ScpIWA("12AB05");
			// Traced: 0x12AB05 = 0x12 * 65536 + 0xAB05 = 1179648 + 43781 = 1223429.
			Assert.Equal("1223429", scp.ToDecimalString());
			Assert.Equal("12AB05", new ScpIWA(new byte[] { 0x12, 0xAB, 0x05 }).ToString());
			// A non-hex digit gives an ApplicationException, and the three-digit string gives an
			// ArgumentException.
			Assert.ThrowsAny<ApplicationException>(() => new ScpIWA("12AZ05"));
			Assert.Throws<ArgumentException>(() => new ScpIWA("123"));

			// Unlike ScpIWA, IWA accepts a short string and pads it to six digits: 1F becomes
			// 00001F, which is 31 in decimal.
			IWA dcip = new IWA("1F");
			Assert.Equal("00001F", dcip.ToString());
			Assert.Equal("31", dcip.ToDecimalString());
			// The two address types convert into each other both ways and compare equal after
			// conversion.
			Assert.True(dcip.Equals((IWA)new ScpIWA("00001F")));
			Assert.Equal("00001F", ((ScpIWA)dcip).ToString());
			Assert.ThrowsAny<ApplicationException>(() => new IWA("XY0000"));
		}
	}
}
