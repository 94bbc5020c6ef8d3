using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;
using System.Threading;
using AxVABUS32Lib;
using Tallavel.Vabus;
using Tallavel.Vabus.Interfaces;
using Xunit;

namespace DCIPConfig.Tests
{
	/// <summary>
	/// The bus jobs through VabusTL over VabusAL, driven as DCIPConn and SIMConn drive them: open the
	/// port, call on the calling thread, take the results from the result events.
	/// </summary>
	[Collection("VABUS")]
	public class BusTests
	{
		private const byte Dcip = 0xD1;
		private const byte Sim = 0x82;

		private static VabusTL OpenBus()
		{
			VabusTL tl = new VabusTL();
			tl.MaximumWaitTimeForRequest = 1;
			Assert.Equal(0, tl.Open("1"));
			return tl;
		}

		private static BlockingCollection<int> Results(Action<StatusChangedEventHandler> subscribe)
		{
			BlockingCollection<int> results = new BlockingCollection<int>();
			subscribe((sender, e) => results.Add(e.Result));
			return results;
		}

		private static int Next(BlockingCollection<int> results)
		{
			int result;
			Assert.True(results.TryTake(out result, 3000), "no result event");
			return result;
		}

		private static string InfoText(string status)
		{
			// As DCIPConn reads it: "ADR:D1 INFO:" then one hex byte and a blank per character.
			StringBuilder text = new StringBuilder();
			for (int i = 12; i + 1 < status.Length; i += 3)
				text.Append((char) Convert.ToByte(status.Substring(i, 2), 16));
			return text.ToString();
		}

		private static byte[] Bytes(int count, int first)
		{
			byte[] data = new byte[count];
			for (int i = 0; i < count; i++)
				data[i] = (byte) (first + i);
			return data;
		}

		[Fact]
		public void OpenAndClose_SecondOpenIsReported()
		{
			using (VabusTL tl = OpenBus())
			{
				Assert.Equal((ushort) VabusOpenPortReturnValues.PortJustOpened, tl.Open("1"));
				Assert.True(tl.Close());
				Assert.Equal(0, tl.Open("1"));
				Assert.True(tl.Close());
			}
		}

		[Fact]
		public void StatusOfDevice_GivesTypeThenVersion()
		{
			using (VabusTL tl = OpenBus())
			{
				BlockingCollection<int> results = Results(h => tl.StatusOfAddressResultEvent += h);
				tl.GetStatusOfAddress(Dcip, 1);
				Assert.Equal(0, Next(results));
				Assert.Single(tl.DeviceStatus);
				Assert.StartsWith("ADR:D1 INFO:", tl.DeviceStatus[0]);
				string type = InfoText(tl.DeviceStatus[0]);
				Assert.StartsWith("DCIP", type);

				tl.GetStatusOfAddress(Dcip, 2);
				Assert.Equal(0, Next(results));
				Assert.StartsWith("ADR:D1 INFO:", tl.DeviceStatus[0]);
				string version = InfoText(tl.DeviceStatus[0]);
				Assert.NotEqual("", version);
				Assert.NotEqual(type, version);
			}
		}

		[Fact]
		public void WriteDataBlockThenReadDataBlock_ReturnsTheBytes_EmptyReadsFF()
		{
			byte[] start = { 0x01, 0xD0, 0x00 };
			byte[] data = Bytes(40, 1);
			using (VabusTL writer = OpenBus())
			using (VabusTL reader = OpenBus())
			{
				BlockingCollection<int> written = Results(h => writer.WriteDataBlockResultEvent += h);
				int writeSteps = 0;
				writer.WriteDataBlockProgressEvent += (s, e) => writeSteps++;
				writer.WriteDataBlock(Sim, start, data);
				Assert.Equal(0, Next(written));
				Assert.Equal(3, writeSteps);

				// A second instance (as SIMConn beside DCIPConn) sees the same device memory.
				BlockingCollection<int> read = Results(h => reader.ReadDataBlockResultEvent += h);
				int readSteps = 0;
				reader.ReadDataBlockProgressEvent += (s, e) => readSteps++;
				reader.ReadDataBlock(Sim, start, 56);
				Assert.Equal(0, Next(read));
				Assert.Equal(4, readSteps);
				Assert.Equal(data, new ArraySegment<byte>(reader.ReadDataBlockValues, 0, 40));
				Assert.All(new ArraySegment<byte>(reader.ReadDataBlockValues, 40, 16), b => Assert.Equal(0xFF, b));

				// A block over 64 KB is read whole.
				reader.ReadDataBlock(Sim, new byte[] { 0x02, 0x00, 0x00 }, 0x10010);
				Assert.Equal(0, Next(read));
				Assert.All(reader.ReadDataBlockValues, b => Assert.Equal(0xFF, b));
			}
		}

		[Fact]
		public void Firmware_ChecksumThenDelete_AndWriteReadDataOnTheEventPath()
		{
			byte[] firmware = Bytes(20, 0x30);
			byte[] start = { 0xFF, 0x00, 0x00 };
			using (VabusTL tl = OpenBus())
			{
				BlockingCollection<int> written = Results(h => tl.WriteDataBlockResultEvent += h);
				BlockingCollection<int> checks = Results(h => tl.SystemCheckResultEvent += h);
				BlockingCollection<int> read = Results(h => tl.ReadDataBlockResultEvent += h);
				// This handler takes its time, as the firmware dialog's does: still one result only.
				BlockingCollection<int> deleted = new BlockingCollection<int>();
				tl.DeleteMemoryResultEvent += (s, e) => { Thread.Sleep(30); deleted.Add(e.Result); };

				tl.DeleteMemory(Dcip, new byte[] { 0x00, 0x01, 0x02, 0x03 });
				Assert.Equal(0, Next(deleted));
				tl.WriteDataBlock(Dcip, start, firmware);
				Assert.Equal(0, Next(written));
				// The block write leaves event notification off; the firmware dialog reopens the bus.
				Assert.True(tl.Close());
				Assert.Equal(0, tl.Open("1"));
				tl.DoSystemCheck(Dcip, 0xFF);
				Assert.Equal(0, Next(checks));
				int sum = 0;
				foreach (byte b in firmware)
					sum += b;
				Assert.Equal((byte) sum, tl.SystemCheckStatus[0]);
				Assert.Equal((byte) (sum >> 8), tl.SystemCheckStatus[1]);

				tl.DeleteMemory(Dcip, new byte[] { 0x00, 0x01, 0x02, 0x03 });
				Assert.Equal(0, Next(deleted));
				Assert.Equal(0, deleted.Count);
				tl.ReadDataBlock(Dcip, start, 20);
				Assert.Equal(0, Next(read));
				Assert.All(tl.ReadDataBlockValues, b => Assert.Equal(0xFF, b));

				// Single word write and read go out with TransmitTele; the replies come as events.
				BlockingCollection<int> wordWritten = Results(h => tl.WriteDataResultEvent += h);
				BlockingCollection<int> wordRead = Results(h => tl.ReadDataResultEvent += h);
				byte[] address = { 0x03, 0xE2, 0x00 };
				tl.WriteData(Dcip, address, Bytes(5, 0x41));
				Assert.Equal(0, Next(wordWritten));
				tl.ReadData(Dcip, address);
				Assert.Equal(0, Next(wordRead));
				Assert.Equal(Bytes(5, 0x41), new ArraySegment<byte>(tl.ReadDataValues, 0, 5));
				Assert.Equal(0xFF, tl.ReadDataValues[5]);
				// A short memory address is the low end of a three-byte one.
				tl.WriteData(Dcip, new byte[] { 0x00, 0xE2, 0x00 }, Bytes(5, 0x61));
				Assert.Equal(0, Next(wordWritten));
				tl.ReadData(Dcip, new byte[] { 0xE2, 0x00 });
				Assert.Equal(0, Next(wordRead));
				Assert.Equal(Bytes(5, 0x61), new ArraySegment<byte>(tl.ReadDataValues, 0, 5));

				// The device replies while the send call is still running: each job gives one result.
				AxVaBus32.AcknowledgeTime = 100;
				try
				{
					tl.DeleteMemory(Dcip, new byte[] { 0x00 });
					Assert.Equal(0, Next(deleted));
					tl.WriteData(Dcip, address, Bytes(5, 0x51));
					Assert.Equal(0, Next(wordWritten));
					tl.ReadData(Dcip, address);
					Assert.Equal(0, Next(wordRead));
					Assert.Equal(0, deleted.Count + wordWritten.Count + wordRead.Count);
				}
				finally
				{
					AxVaBus32.AcknowledgeTime = 0;
				}
			}
		}

		[Fact]
		public void NoDeviceAtAddress_ReportsErrors_WithoutHanging()
		{
			const byte nobody = 0xD5;
			Stopwatch watch = Stopwatch.StartNew();
			using (VabusTL tl = OpenBus())
			{
				BlockingCollection<int> status = Results(h => tl.StatusOfAddressResultEvent += h);
				tl.GetStatusOfAddress(nobody, 1);
				Assert.Equal((int) SendTelegramStatusValues.NoAnswerReceived, Next(status));
				Assert.Null(tl.DeviceStatus);

				BlockingCollection<int> read = Results(h => tl.ReadDataResultEvent += h);
				tl.ReadData(nobody, new byte[] { 0x03, 0xE2, 0x00 });
				Assert.Equal(0xF002, Next(read));

				BlockingCollection<int> deleted = Results(h => tl.DeleteMemoryResultEvent += h);
				tl.DeleteMemory(nobody, new byte[] { 0x04 });
				Assert.Equal(0xF002, Next(deleted));

				BlockingCollection<int> readBlock = Results(h => tl.ReadDataBlockResultEvent += h);
				tl.ReadDataBlock(nobody, new byte[] { 0x03, 0xE1, 0xF0 }, 32);
				Assert.Equal(0xF003, Next(readBlock));

				// Each block is retried MaxRetryValue times, then the write gives up.
				BlockingCollection<int> written = Results(h => tl.WriteDataBlockResultEvent += h);
				tl.WriteDataBlock(nobody, new byte[] { 0x03, 0xE1, 0xF0 }, Bytes(16, 0));
				Assert.Equal(0xF003, Next(written));
				// Event notification is on again: a single read gets its reply.
				tl.ReadData(Dcip, new byte[] { 0x03, 0xE2, 0x00 });
				Assert.Equal(0, Next(read));
			}
			Assert.True(watch.ElapsedMilliseconds < 5000, "took " + watch.ElapsedMilliseconds + " ms");
		}
	}
}
