// Stand-in (stubs/) for AxVABUS32Lib.AxVaBus32, the Windows Forms wrapper of the VABUS bus driver's
// ActiveX control, and for the devices on the bus. No COM, serial port or device is here, so this
// control answers the telegrams itself: the bus holds a DCIP at 0xD1 and a SIM 740 at 130 (0x82),
// with empty (0xFF) memory, shared by all instances for the life of the process. Derived from
// Control, not AxHost (Mono's AxHost throws once shown). See ../shared/bus-standin.md.
namespace AxVABUS32Lib
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;

	public class AxVaBus32 : Control, ISupportInitialize
	{
		// Geräte am Bus; Adresse, Typtext, Versionstext, Basis der Konfigurationssektoren 4-7.
		private static readonly BusDevice[] _devices = {
			new BusDevice(0xD1, "DCIP 740", "V2.10", 0x030000),
			new BusDevice(0x82, "SIM 740", "V1.30", 0x010000) };
		// A device answers this many ms after the send (event path).
		private const int ReplyDelay = 50;
		// How long a send waits for the acknowledgement before it returns (ms): a longer wait, as a
		// driver may take, lets the reply come while the send call is still running.
		public static int AcknowledgeTime = 0;

		private readonly AxVaBus32EventMulticaster _eventMulticaster;
		private readonly object _receiveLock = new object();
		private bool _portOpen;
		private short[] _transmitTele = new short[0];
		private short[] _receivedTele = new short[0];
		private volatile bool _useEventNotification;
		private volatile bool _readyForReceive = true;

		public event EventHandler TeleReceived;

		public AxVaBus32()
		{
			this._eventMulticaster = new AxVaBus32EventMulticaster(this);
		}

		public void BeginInit() { }
		public void EndInit() { }
		public AxHost.State OcxState { get; set; }

		public short CommPort { get; set; }
		public int Baudrate { get; set; }
		public short PCAdr { get; set; }
		public bool PCAnswerMode { get; set; }
		public bool TeleAllBytes { get; set; }
		public bool TestForInterface { get; set; }
		public bool UseEventNotification { get { return this._useEventNotification; } set { this._useEventNotification = value; } }

		public short[] TransmitTeleArray { set { this._transmitTele = (short[]) value.Clone(); } }
		public short TransmitTeleStatus { get; private set; }
		public DateTime TransmitTeleTimeDate { get; private set; }
		public int TransmitTeleTimerTicks { get; private set; }

		public bool ReadyForReceive { get { return this._readyForReceive; } set { this._readyForReceive = value; } }
		public short ReceivedTeleLen { get { return (short) this._receivedTele.Length; } }
		public short get_ReceivedTeleBytes(short BytePos) { return this._receivedTele[BytePos]; }
		public short ReceivedTeleStatus { get; private set; }
		public DateTime ReceivedTeleTimeDate { get; private set; }
		public int ReceivedTeleTimerTicks { get; private set; }

		/// <summary>0 = opened; 0xF002 (port just opened) when this control has it open already.</summary>
		public short OpenPort()
		{
			if (this._portOpen)
				return unchecked((short) 0xF002);
			this._portOpen = true;
			return 0;
		}

		public short ClosePort()
		{
			this._portOpen = false;
			return 0;
		}

		internal void RaiseOnTeleReceived(object sender, EventArgs e)
		{
			if (this.TeleReceived != null)
				this.TeleReceived(sender, e);
		}

		/// <summary>
		/// Event path: the send status is set before returning; replies follow on another thread
		/// and raise TeleReceived, as long as event notification is on.
		/// </summary>
		public void TransmitTele()
		{
			List<short[]> replies = this.Send();
			if (replies.Count == 0)
				return;
			Thread replyThread = new Thread(delegate()
			{
				Thread.Sleep(ReplyDelay);
				foreach (short[] reply in replies)
				{
					lock (this._receiveLock)
					{
						if (!this._useEventNotification)
							return;
						this.SetReceived(reply);
						this._eventMulticaster.TeleReceived();
					}
				}
			});
			replyThread.IsBackground = true;
			replyThread.Start();
			Thread.Sleep(AcknowledgeTime);
		}

		/// <summary>
		/// Synchronous path: the first reply (or none) is in the received telegram on return,
		/// ReadyForReceive is false and no event is raised.
		/// </summary>
		public void TransmitAndReceive(int DurationTicks)
		{
			List<short[]> replies = this.Send();
			lock (this._receiveLock)
			{
				if (replies.Count > 0)
				{
					this.SetReceived(replies[0]);
				}
				else
				{
					this._receivedTele = new short[0];
					this.ReceivedTeleStatus = unchecked((short) 0xF001);
				}
				this._readyForReceive = false;
			}
		}

		/// <summary>Waits until a telegram was received or DurationTicks ms have passed.</summary>
		public void WaitForReceive(int DurationTicks)
		{
			int end = Environment.TickCount + DurationTicks;
			while (this._readyForReceive && (Environment.TickCount - end) < 0)
				Thread.Sleep(10);
		}

		/// <summary>
		/// Puts the transmit telegram on the bus and returns the devices' replies. Send status: 0 for
		/// a broadcast, 6 when a device took the unicast, 0xF001 (after the reply time) when no device has
		/// that address.
		/// </summary>
		private List<short[]> Send()
		{
			short[] tele = this._transmitTele;
			DateTime now = DateTime.Now;
			this.TransmitTeleTimeDate = now.AddMilliseconds(-now.Millisecond);
			this.TransmitTeleTimerTicks = (int) now.TimeOfDay.TotalMilliseconds;
			List<short[]> replies = new List<short[]>();
			bool broadcast = (tele[0] | 0xF0) == 0xFF;
			bool taken = false;
			foreach (BusDevice device in _devices)
			{
				if (broadcast || device.Address == tele[0])
				{
					taken = true;
					byte[] info = new byte[tele.Length - 3];
					for (int i = 0; i < info.Length; i++)
						info[i] = (byte) tele[i + 3];
					byte[] answer = device.Answer((byte) tele[1], info);
					if (answer != null)
					{
						// Reply: [sender, reply function, own address, info...].
						short[] reply = new short[answer.Length + 2];
						reply[0] = tele[2];
						reply[1] = answer[0];
						reply[2] = device.Address;
						for (int i = 1; i < answer.Length; i++)
							reply[i + 2] = answer[i];
						replies.Add(reply);
					}
				}
			}
			// Like a driver, the send reports a missing acknowledgement only after waiting for it.
			if (!broadcast && !taken)
				Thread.Sleep(ReplyDelay);
			this.TransmitTeleStatus = broadcast ? (short) 0 : (taken ? (short) 6 : unchecked((short) 0xF001));
			return replies;
		}

		private void SetReceived(short[] reply)
		{
			DateTime now = DateTime.Now;
			this._receivedTele = reply;
			this.ReceivedTeleStatus = 6;
			this.ReceivedTeleTimeDate = now.AddMilliseconds(-now.Millisecond);
			this.ReceivedTeleTimerTicks = (int) now.TimeOfDay.TotalMilliseconds;
			this._readyForReceive = false;
		}

		/// <summary>
		/// A device on the bus with its memory; unwritten cells read 0xFF. Sectors are 16 KB: 0-3 from
		/// 0xFF0000 (firmware, checksum at 0xFFFFFE), 4-7 from the device's configuration base.
		/// </summary>
		private class BusDevice
		{
			public readonly byte Address;
			private readonly string _type;
			private readonly string _version;
			private readonly int _configBase;
			private readonly Dictionary<int, byte> _memory = new Dictionary<int, byte>();

			public BusDevice(byte address, string type, string version, int configBase)
			{
				this.Address = address;
				this._type = type;
				this._version = version;
				this._configBase = configBase;
			}

			/// <summary>Returns [reply function, info...], or null where the device does not answer.</summary>
			public byte[] Answer(byte function, byte[] info)
			{
				lock (this._memory)
				{
					switch (function)
					{
						case 0x02:
							string text = (info.Length > 0 && info[0] == 2) ? this._version : this._type;
							return Reply(0x10, Encoding.ASCII.GetBytes(text));
						case 0x03:
							if (info.Length < 3)
								return null;
							byte[] data = new byte[16];
							int readAddress = ToAddress(info, info.Length);
							for (int i = 0; i < 16; i++)
								data[i] = this.ReadByte(readAddress + i);
							return Reply(0x11, data);
						case 0x04:
							// [address (3..8 bytes), n, n data bytes]
							for (int len = 3; len <= 8 && len < info.Length; len++)
							{
								if (info[len] == info.Length - len - 1)
								{
									int writeAddress = ToAddress(info, len);
									for (int i = 0; i < info[len]; i++)
										this._memory[writeAddress + i] = info[len + 1 + i];
									return Reply(0x1D, new byte[] { info[len] });
								}
							}
							return null;
						case 0x05:
							byte count = 0;
							for (int i = 0; i < info.Length && i < 4; i++)
							{
								if (info[i] == 0xFF)
									continue;
								count++;
								int start = (info[i] < 4) ? 0xFF0000 + info[i] * 0x4000 : this._configBase + (info[i] - 4) * 0x4000;
								foreach (int cell in new List<int>(this._memory.Keys))
									if (cell >= start && cell < start + 0x4000)
										this._memory.Remove(cell);
							}
							return Reply(0x1D, new byte[] { count });
						case 0x06:
							// Checksum: 16-bit sum of the firmware written (0xFF0000..0xFFFFFD).
							int sum = 0;
							foreach (KeyValuePair<int, byte> cell in this._memory)
								if (cell.Key >= 0xFF0000 && cell.Key < 0xFFFFFE)
									sum += cell.Value;
							return Reply(0x12, new byte[] { (byte) sum, (byte) (sum >> 8), 0, 0 });
						default:
							// 0x01 reset address, 0x07/0x08 configuration mode, 0x2E transparent mode
							return null;
					}
				}
			}

			private byte ReadByte(int address)
			{
				byte value;
				return this._memory.TryGetValue(address, out value) ? value : (byte) 0xFF;
			}

			private static int ToAddress(byte[] info, int length)
			{
				int address = 0;
				for (int i = 0; i < length; i++)
					address = (address << 8) + info[i];
				return address;
			}

			private static byte[] Reply(byte function, byte[] data)
			{
				byte[] reply = new byte[data.Length + 1];
				reply[0] = function;
				Array.Copy(data, 0, reply, 1, data.Length);
				return reply;
			}
		}
	}
}
