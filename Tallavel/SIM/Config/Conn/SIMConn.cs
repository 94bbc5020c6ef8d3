/*
 * Runs configuration and status exchanges with devices on a serial bus through the embedded
 * transport control vabusTL1, and reports the results as this control's progress and finish
 * events. Public methods first set shared state: the target address, the three-byte
 * BlockStartAdress, the payload in _tmpbytes and the step counter _eeprom. They then start a short
 * thread that issues one transport request, and the transport's result events, wired in
 * InitializeComponent, carry the work on. A configuration write is a chain:
 * WriteConfigurationToSIM sends the base block, and each successful write result calls
 * GetAndWriteData, which builds and sends the next area until it closes the port and raises
 * WriteConfigurationProcessFinish. Reads end in ReadDataBlockResultEvent, which decodes the buffer
 * with SaveConfigurationFromSIM; StopTransmission is the cancel flag the handlers share.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Text;
using Tallavel.Vabus.Interfaces;
using Tallavel.DCIP;
using Tallavel.DCIP.Config;
using Tallavel.SIM.Config.Conn;
using Tallavel.SIM.Config.Conn.Interfaces;

using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ProgressChangedEventHandler = Tallavel.SIM.Config.Conn.Interfaces.ProgressChangedEventHandler;
using ProgressChangedEventArgs = Tallavel.SIM.Config.Conn.Interfaces.ProgressChangedEventArgs;
using StatusChangedEventArgs = Tallavel.Vabus.Interfaces.StatusChangedEventArgs;

namespace Tallavel.SIM.Config.Conn
{
	/// <summary>
	/// SIMConn zur Verwaltung der SIM-Config
	/// </summary>
	public class SIMConn : UserControl, ISIMConn
	{
		/// <summary>
		/// Every bus request and every Open and Close goes through this control, and its result and
		/// progress events drive the rest of the class.
		/// </summary>
		private Tallavel.Vabus.VabusTL vabusTL1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Created on the first GetText call and reused after that.
		/// </summary>
		private System.Resources.ResourceManager _rm_texts;
		private AppConfig _appconfig;
		private ObjectXMLSerializer _ObjectXMLSerializer;

		/// <summary>
		/// Holds the last configuration loaded from XML or passed to WriteConfigurationToSIM. The
		/// write steps read their data from it, and decoding takes descriptions and the
		/// AddressDeviceType array from it.
		/// </summary>
		private SIMGateway _simgateway;
		/// <summary>
		/// Passed as a string to vabusTL1.Open, so port 1 becomes "1".
		/// </summary>
		private byte _serialport = 1;
		/// <summary>
		/// Target bus address used by every helper thread; SetDeviceAddress changes it.
		/// </summary>
		private byte _vabusadr = 130;
		/// <summary>
		/// Set to true when GetAndWriteData starts a block write. WriteDataResultEvent continues
		/// the chain only while it is false, and WriteDataBlockResultEvent clears it again.
		/// </summary>
		private bool Transmission = false;
		/// <summary>
		/// Cancel flag. StopCurrentThreed and the last write step set it; GetCurrentSIM, each
		/// GetAndWriteData step and a skipped status result clear it.
		/// </summary>
		private bool StopTransmission = false;		
		/// <summary>
		/// Shared with the helper threads, so it must hold the right address before the thread
		/// starts.
		/// </summary>
		private byte[] BlockStartAdress = {1,192,0};
		/// <summary>
		/// Payload of the next write. Its length picks a single or a block write. Byte 0 also
		/// selects which status info to query.
		/// </summary>
		private byte[] _tmpbytes = new byte[256];
		/// <summary>
		/// Nonzero makes StatusOfAddressResultEvent decode info text instead of an address. It is a
		/// byte, so the 256th increment in GetCurrentSIMInfo wraps it back to 0.
		/// </summary>
		private byte GetStatusInfo = 0;
		/// <summary>
		/// Write step counter from 0 up to 7. For reads it selects the decoding: 0 means the full
		/// configuration, any other value the device-type block only.
		/// </summary>
		private byte _eeprom=0;
		private string _Language="de";
		private const string STDTEXTRESFILE = "Tallavel.SIM.Config.Conn.res.texts.Texts";
		private const string APPCONFIGFILENAME = "appconfig.xml";

		private System.ComponentModel.Container components = null;

		public event ProgressFinishedEventHandler ReadStatusProcessFinish;
		public event ProgressFinishedEventHandler ReadStatusProcessFinishInfo_0;
		public event ProgressFinishedEventHandler ReadStatusProcessFinishInfo_1;
		public event ProgressChangedEventHandler ReadConfigurationProcessUpdate;
		public event ProgressFinishedEventHandler ReadConfigurationProcessFinish;
		public event ProgressChangedEventHandler WriteConfigurationProcessUpdate;
		public event ProgressFinishedEventHandler WriteConfigurationProcessFinish;

		/// <summary>
		/// Reads the language from the XML settings file in the user's application data folder. Any
		/// exception while loading, such as a missing file, leaves the language at "de".
		/// </summary>
		public SIMConn()
		{
			InitializeComponent();
			_simgateway = new SIMGateway();
			_appconfig = new AppConfig();
			string _file = System.Windows.Forms.Application.UserAppDataPath + @"\" + APPCONFIGFILENAME;
			_ObjectXMLSerializer = new ObjectXMLSerializer();
			try
			{
				_appconfig = (AppConfig) ObjectXMLSerializer.Load(_appconfig, _file);
				_Language = _appconfig.Language;
			}
			catch
			{
				_Language = "de";
			}
		}

		#region Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// Each On* method checks for null first, so raising an event with no subscribers does
		/// nothing; the other six follow the same pattern.
		/// </summary>
		protected void OnReadStatusProcessFinish(ProgressFinishedEventArgs e)
		{
			if(ReadStatusProcessFinish != null)
			{
				ReadStatusProcessFinish(this, e);
			}
		}

		protected void OnReadStatusProcessFinishInfo_0(ProgressFinishedEventArgs e)
		{
			if(ReadStatusProcessFinishInfo_0 != null)
			{
				ReadStatusProcessFinishInfo_0(this, e);
			}
		}
		
		protected void OnReadStatusProcessFinishInfo_1(ProgressFinishedEventArgs e)
		{
			if(ReadStatusProcessFinishInfo_1 != null)
			{
				ReadStatusProcessFinishInfo_1(this, e);
			}
		}

		protected void OnReadConfigurationProcessUpdate(ProgressChangedEventArgs e)
		{
			if(ReadConfigurationProcessUpdate != null)
			{
				ReadConfigurationProcessUpdate(this, e);
			}
		}

		protected void OnReadConfigurationProcessFinish(ProgressFinishedEventArgs e)
		{
			if(ReadConfigurationProcessFinish != null)
			{
				ReadConfigurationProcessFinish(this, e);
			}
		}

		protected void OnWriteConfigurationProcessUpdate(ProgressChangedEventArgs e)
		{
			if(WriteConfigurationProcessUpdate != null)
			{
				WriteConfigurationProcessUpdate(this, e);
			}
		}

		protected void OnWriteConfigurationProcessFinish(ProgressFinishedEventArgs e)
		{
			if(WriteConfigurationProcessFinish != null)
			{
				WriteConfigurationProcessFinish(this, e);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.vabusTL1 = new Tallavel.Vabus.VabusTL();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 144);
			this.label1.TabIndex = 1;
			this.label1.Text = "SIMConn";
			// 
			// vabusTL1
			// 
			this.vabusTL1.DeviceStatus = null;
			this.vabusTL1.Location = new System.Drawing.Point(8, 16);
			this.vabusTL1.MaximumWaitTimeForRequest = ((System.Byte)(1));
			this.vabusTL1.MaxRetryValue = ((System.Byte)(2));
			this.vabusTL1.MaxWaitTimeForBroadcastRequest = ((System.Byte)(30));
			this.vabusTL1.Name = "vabusTL1";
			this.vabusTL1.ReadDataBlockValues = null;
			this.vabusTL1.ReadDataValues = null;
			this.vabusTL1.Size = new System.Drawing.Size(136, 128);
			this.vabusTL1.SystemCheckStatus = null;
			this.vabusTL1.TabIndex = 2;
			this.vabusTL1.ReadDataBlockProgressEvent += new Tallavel.Vabus.Interfaces.ProgressChangedEventHandler(this.ReadDataBlockProgressEvent);
			this.vabusTL1.ReadDataBlockResultEvent += new Tallavel.Vabus.Interfaces.StatusChangedEventHandler(this.ReadDataBlockResultEvent);
			this.vabusTL1.WriteDataBlockResultEvent += new Tallavel.Vabus.Interfaces.StatusChangedEventHandler(this.WriteDataBlockResultEvent);
			this.vabusTL1.WriteDataBlockProgressEvent += new Tallavel.Vabus.Interfaces.ProgressChangedEventHandler(this.WriteDataProgressEvent);
			this.vabusTL1.WriteDataResultEvent += new Tallavel.Vabus.Interfaces.StatusChangedEventHandler(this.WriteDataResultEvent);
			this.vabusTL1.StatusOfAddressResultEvent += new Tallavel.Vabus.Interfaces.StatusChangedEventHandler(this.StatusOfAddressResultEvent);
			this.vabusTL1.StatusOfBroadcastProgressEvent += new Tallavel.Vabus.Interfaces.ProgressChangedEventHandler(this.StatusOfAddressProgressEvent);
			this.vabusTL1.SystemCheckResultEvent += new Tallavel.Vabus.Interfaces.StatusChangedEventHandler(this.vabusTL1_SystemCheckResultEvent);
			// 
			// SIMConn
			// 
			this.Controls.Add(this.vabusTL1);
			this.Controls.Add(this.label1);
			this.Name = "SIMConn";
			this.Size = new System.Drawing.Size(160, 160);
			this.ResumeLayout(false);

		}
		#endregion
		#region Texte
		/// <summary>
		/// A new CultureInfo is built from _Language on every call, and a missing resource key
		/// gives string.Empty. The encode and decode code compares stored texts with these results,
		/// so they match only texts produced under the same language.
		/// </summary>
		public string GetText (string name)
		{
			if (_rm_texts == null) 
			{
				// Ressourcen (Texte) laden!
				_rm_texts = new System.Resources.ResourceManager (STDTEXTRESFILE, System.Reflection.Assembly.GetExecutingAssembly());
			}
			CultureInfo ci = new CultureInfo (_Language);
			string name1 = _rm_texts.GetString (name, ci);   
			if (name1 == null)
			{
				return string.Empty;
			}
			else
			{
				return name1;
			}
		}
		#endregion

		// Set Com-Port
		public void SetSerialPort (byte serialport)
		{
			_serialport = serialport;
		}

		/// <summary>
		/// Returns the current bus address and changes nothing.
		/// </summary>
		public byte SetSIMAddress ()
		{
			return _vabusadr;
		}
		
		public void SetDeviceAddress(byte _address)
		{
			_vabusadr = _address;
		}

		// lese SIM Status
		public byte[] GetCurrentSIM ()
		{
			// Clears the cancel flag and the info mode so that the status result is reported as an
			// address. The returned array holds the configured address, not a confirmed answer;
			// the answer arrives later through ReadStatusProcessFinish.
			StopTransmission = false;
			GetStatusInfo = 0;

			ushort _state = vabusTL1.Open(Convert.ToString(_serialport));
			
			// Open returning 0 counts as success. Otherwise the port is closed and a one-element
			// array holding 0 is returned.
			if (_state == 0x0000 ) 
			{
				vabusTL1.MaximumWaitTimeForRequest = 1;
				Thread helperThread;
				helperThread = new Thread(new ThreadStart(helperfkt_ReadDeviceStatus));			
				helperThread.Start();
				byte [] _return = {_vabusadr};
				return _return;
			}
			else
			{
				vabusTL1.Close();
				byte [] _return = new byte[1];
				return _return;
			}
		}

		// Adresse abfragen
		public byte GetCurrentSIMInfo ()
		{
			// Switches StatusOfAddressResultEvent to info decoding. Besides 0, Open result 0xF002
			// is also accepted here.
			GetStatusInfo +=1;

			ushort _state = vabusTL1.Open(Convert.ToString(_serialport));
			
			if (_state == 0x0000 || _state == 0xF002) 
			{
				// Selector 1 requests the first info item; the result handler then asks for item 2
				// by itself.
				_tmpbytes[0] = 0x1;
				Thread helperThread;
				helperThread = new Thread(new ThreadStart(helperfkt_ReadDeviceStatusInfo));			
				helperThread.Start();
				return _vabusadr;
			}
			else
			{
				vabusTL1.Close();
				return 0x00;
			}
		}

		// Close VaBus
		public void CloseVaBus ()
		{
			// Resets info mode so that the next status result is treated as an address query.
			GetStatusInfo = 0;
			vabusTL1.Close();
		}

		public void SendKonfiguration()
		{
			// Starts the same address query as GetCurrentSIM, but opens no port and clears no
			// flags, so the port must already be open.
			vabusTL1.MaximumWaitTimeForRequest = 1;
			Thread helperThread;
			helperThread = new Thread(new ThreadStart(helperfkt_ReadDeviceStatus));			
			helperThread.Start();
		}

		public SIMGateway GetAllSimByFileName(string FileName)
		{
			// Replaces _simgateway, so later decoding takes its descriptions from this file.
			loadGateways(FileName);			
			return _simgateway;
		}

		private void loadGateways(string FileName)
		{
			_simgateway = (SIMGateway) ObjectXMLSerializer.Load(_simgateway, FileName);
		}

 		public void StoreAllGatewaysByFileName (SIMGateway gateways, string FileName)
 		{
			// Keeps the passed object as _simgateway before saving, so later reads match
			// descriptions against it.
			_simgateway = gateways;
			storeGatewaysByFileName (FileName);
 		}

		private void storeGatewaysByFileName(string FileName)
		{
			ObjectXMLSerializer.Save(_simgateway, FileName);
		}

		
		/// <summary>
		/// Turns a decimal address string into four zero-padded hex digits, for example "300" gives
		/// 0x12C, then "12c", then "012c". Empty text or a single space gives "". Text that is not
		/// a number, or a value above 32767, makes Convert.ToInt16 throw.
		/// </summary>
		private string GetHexAdress(string Adress)
		{
			string Hexadress ="";
			if (Adress != "" && Adress != " " )
			{
				Int32 addr = Convert.ToInt16( Adress, 10 );
				Hexadress = Convert.ToString(addr, 16);
				while (Hexadress.Length < 4)
				{
					Hexadress = "0" + Hexadress;
				}
			}
			return Hexadress;
		}

		public void StopCurrentThreed()
		{	
			// Only sets the flag. A request already in flight runs on, and the handlers act on the
			// flag at their next event.
			StopTransmission = true;	
		}
		
		/// <summary>
		/// Copies exactly the first three bytes of Value into _tmpbytes from Position on and
		/// returns the next free index, so three calls from 0 return 3, 6 and 9.
		/// </summary>
		private int FillBuffer(byte [] Value, int Position)
		{
			// Nur die ersten 3 Bytes übernehmen
			for (int y=0; y < 3; y++)
			{
				_tmpbytes[Position++] = Value[y];
			}
			return Position;
		}

		// Hilfsfkt.
		private void helperfkt_ReadDeviceStatusInfo()
		{
			// Queries the status item picked by _tmpbytes[0], then ends its own thread by throwing
			// ThreadAbortException.
			vabusTL1.MaximumWaitTimeForRequest = 1;
			vabusTL1.GetStatusOfAddress(_vabusadr, _tmpbytes[0]);
			Thread.CurrentThread.Abort();
		}

		private void helperfkt_ReadDeviceStatus()
		{
			// Resets info mode so that the result is decoded as an address.
			GetStatusInfo = 0;
			vabusTL1.MaximumWaitTimeForRequest = 1;
			vabusTL1.GetStatusOfAddress(_vabusadr);
			Thread.CurrentThread.Abort();
		}
		// lese SIM Cnfig
		private void helperfkt_ReadMemory()
		{
			GetStatusInfo = 0;
			// Memory requests use a wait time of 6, while status queries use 1.
			vabusTL1.MaximumWaitTimeForRequest = 6;
			vabusTL1.ReadData(_vabusadr, BlockStartAdress);
			Thread.CurrentThread.Abort();
		}

		private void helperfkt_ReadMemoryBlockFromSIM()
		{
			if (GetStatusInfo != 0)
			{
				GetStatusInfo = 0;
			}			
			// Overwrites the shared BlockStartAdress. The 0x400 bytes (1024) read from 1,0xD0,0
			// are decoded by the nonzero-_eeprom branch of SaveConfigurationFromSIM.
			BlockStartAdress[0] = 1;// Eeprom
			BlockStartAdress[1] = 0xD0;
			BlockStartAdress[2] = 0;

			vabusTL1.MaximumWaitTimeForRequest = 6;
			vabusTL1.ReadDataBlock(_vabusadr, BlockStartAdress, 0x400);
			Thread.CurrentThread.Abort();
		}

		private void helperfkt_ReadMemoryBlock()
		{
			GetStatusInfo = 0;
			// Uses a local address array, so the shared BlockStartAdress stays as it is.
			byte [] _blockaddress = new byte[3];
			_blockaddress[0] = 1;// Eeprom
			_blockaddress[1] = 192;
			_blockaddress[2] = 0;

			vabusTL1.MaximumWaitTimeForRequest = 6;
			// 5620 bytes equal 4096 plus the 1524-byte tail that SaveConfigurationFromSIM copies
			// from offset 4096, so the full decode needs at least this length.
			vabusTL1.ReadDataBlock(_vabusadr, _blockaddress, 5620);
			
			Thread.CurrentThread.Abort();
		}

		private void helperfkt_WriteData()
		{
			// Sends _tmpbytes as one plain write. GetAndWriteData uses it for payloads shorter
			// than 16 bytes.
			GetStatusInfo = 0;
			vabusTL1.MaximumWaitTimeForRequest = 6;
			vabusTL1.WriteData(_vabusadr, BlockStartAdress, _tmpbytes);
			Thread.CurrentThread.Abort();
		}

		private void helperfkt_WriteDataBlock()
		{
			GetStatusInfo = 0;
			vabusTL1.MaximumWaitTimeForRequest = 6;
			// Block variant, used for payloads of 16 bytes or more and for firmware.
			vabusTL1.WriteDataBlock(_vabusadr, BlockStartAdress, _tmpbytes);
			Thread.CurrentThread.Abort();
		}

		// Firmware Update
		public void helperfkt_Delete()
		{
			// Runs on the caller's thread and does not abort it, unlike the other helpers.
			GetStatusInfo = 0;
			byte [] _blockaddress = {0x04,0x05,0x06,0x07};
			vabusTL1.MaximumWaitTimeForRequest = 6;
			vabusTL1.DeleteMemory(_vabusadr, _blockaddress); 
		}
		
		public SIMGateway ReadDeviceListFromSIM(byte dcipaddress)
		{
			// A nonzero _eeprom makes ReadDataBlockResultEvent decode only device types. The
			// returned gateway is empty; the data arrives through ReadConfigurationProcessFinish.
			_eeprom = 1;
			SIMGateway _readgateway = new SIMGateway();

			for (int i=0; i < 3; i++)
			{
				// Broadcast three times, with 25 one-millisecond sleeps after each, on the
				// caller's thread. The port is not opened here, so it must already be open.
				vabusTL1.StartConfigurationMode(0xFF); //alle SIM's einschalten
				for (int x=0; x < 25; x++)
				{
					System.Threading.Thread.Sleep(1);
				}
			}
			Thread helperThread;
			helperThread = new Thread(new ThreadStart(helperfkt_ReadMemoryBlockFromSIM));			
			helperThread.Start();
			return _readgateway;
		}
		
		public SIMGateway ReadConfigurationFromSIM(byte dcipaddress)
		{
			SIMGateway _readgateway = new SIMGateway();
			// Selects full decoding. The returned object stays empty, and the decoded one comes
			// through ReadConfigurationProcessFinish.
			_eeprom = 0;
			Transmission = false;
			for (int i=0; i < 3; i++)
			{
				vabusTL1.StartConfigurationMode(0xFF); //alle SIM's einschalten
				for (int x=0; x < 25; x++)
				{
					System.Threading.Thread.Sleep(1);
				}
			}
			Thread helperThread;
			helperThread = new Thread(new ThreadStart(helperfkt_ReadMemoryBlock));			
			helperThread.Start();
			return _readgateway;
		}

		public SIMGateway SaveConfigurationFromSIM(SIMGateway configuration, byte [] _test)
		{
			// Receives the 1524-byte tail of the full read, taken from offset 4096.
			byte [] _tmpArray = new Byte[1524];
			if (_eeprom == 0)
			{
				Int32 j =0;
				// The base block mirrors the 16 bytes written by WriteConfigurationToSIM. Byte 0
				// is the country, 1 the speech flag, 2 the group, 3 the video mode, 4 the
				// transparency, 5 the flag for the address in 6-7, 8-9 the second address, and 14
				// the system, which is read directly.
				configuration.BaseParameter.Country = _test[j++];
				configuration.BaseParameter.Speach2="01";
				// Any nonzero speech byte reads back as "01", zero as "00".
				if (_test[j++] == 0) configuration.BaseParameter.Speach2 ="00";
				configuration.BaseParameter.Group = _test[j++];
				configuration.BaseParameter.VideoMode = _test[j++];
				configuration.BaseParameter.System = Convert.ToString(_test[14]);
				configuration.BaseParameter.Transparent = _test[j++];
				if (_test[j++] != 0)
				{
					// C# evaluates operands left to right, so the first byte is the high byte:
					// 0x01, 0x2C gives 300. When the flag byte is 0, KaAdress keeps its previous
					// value and the two bytes are skipped.
					configuration.BaseParameter.KaAdress = Convert.ToString(_test[j++]*0x100+_test[j++],10);
				}
				else
				{
					j+=2;
				}

				configuration.BaseParameter.MoAdress = Convert.ToString(_test[j++]*0x100+_test[j++],10);

				// The read starts at 1,192,0, and the buffer offsets used here match the write
				// addresses by offset = (second byte − 192) × 256 + third byte, so offset 80 is
				// write address 1,192,80.
				j=80;
				// Lese die Tasten Türöffner
				for (int i=0; i < 3; i++)
				{
					configuration.ReciveDCIP.DoorOpen[i]=_test[j++];
				}
				// Lese die Tasten Licht
				for (int i=0; i < 3; i++)
				{
					configuration.ReciveDCIP.Light[i]=_test[j++];
				}


				// The eight groups take offsets 128 to 151, written by step 1 of GetAndWriteData
				// at 1,192,128.
				j=128;
				// Lese die Tasten HighVoltage links
				for (int i=0; i < 3; i++)
				{
					configuration.ReciveDCIP.HV_left[i]=_test[j++];
				}
				// Lese die Tasten HighVoltage rechts
				for (int i=0; i < 3; i++)
				{
					configuration.ReciveDCIP.HV_right[i]=_test[j++];
				}
				// Lese die Tasten HighVoltage up
				for (int i=0; i < 3; i++)
				{
					configuration.ReciveDCIP.HV_up[i]=_test[j++];
				}
				// Lese die Tasten HighVoltage down
				for (int i=0; i < 3; i++)
				{
					configuration.ReciveDCIP.HV_down[i]=_test[j++];
				}
				// Lese die Tasten HighVoltage white
				for (int i=0; i < 3; i++)
				{
					configuration.ReciveDCIP.HV_whit[i]=_test[j++];
				}
				// Lese die Tasten HighVoltage tele
				for (int i=0; i < 3; i++)
				{
					configuration.ReciveDCIP.HV_tele[i]=_test[j++];
				}
				// Lese die Tasten HighVoltage camera +
				for (int i=0; i < 3; i++)
				{
					configuration.ReciveDCIP.HV_foplus[i]=_test[j++];
				}
				// Lese die Tasten HighVoltage camera -
				for (int i=0; i < 3; i++)
				{
					configuration.ReciveDCIP.HV_fominus[i]=_test[j++];
				}
				// c counts the descriptions used. They are taken from _simgateway in list order,
				// not by Nr: if only the bits for Nr 2 and 5 are clear, those messages get the
				// descriptions of entries 0 and 1.
				Int32 c=0;
				// Lese FixedMultiMessage 
				j=0xD0;
				// A cleared bit means the message is present, the reverse of how step 2 of
				// GetAndWriteData clears bit Nr−1.
				if ((_test[j] & 0x01) == 0x00)
				{
					SIMMessage _simmessage = new SIMMessage();
					_simmessage.Nr = 0x01;
					if (c < _simgateway.FixedMultiMessages.Count)
					{
						_simmessage.Description = _simgateway.FixedMultiMessages[c++].Description;
					}
					configuration.FixedMultiMessages.Add(_simmessage);
				}
				// Lese FixedMultiMessage 
				if ((_test[j] & 0x02) == 0x00)
				{
					SIMMessage _simmessage = new SIMMessage();
					_simmessage.Nr = 0x02;
					if (c < _simgateway.FixedMultiMessages.Count)
					{
						_simmessage.Description = _simgateway.FixedMultiMessages[c++].Description;
					}
					configuration.FixedMultiMessages.Add(_simmessage);
				}
				// Lese FixedMultiMessage 
				if ((_test[j] & 0x04) == 0x00)
				{
					SIMMessage _simmessage = new SIMMessage();
					_simmessage.Nr = 0x03;
					if (c < _simgateway.FixedMultiMessages.Count)
					{
						_simmessage.Description = _simgateway.FixedMultiMessages[c++].Description;
					}
					configuration.FixedMultiMessages.Add(_simmessage);
				}
				// Lese FixedMultiMessage 
				if ((_test[j] & 0x08) == 0x00)
				{
					SIMMessage _simmessage = new SIMMessage();
					_simmessage.Nr = 0x04;
					if (c < _simgateway.FixedMultiMessages.Count)
					{
						_simmessage.Description = _simgateway.FixedMultiMessages[c++].Description;
					}
					configuration.FixedMultiMessages.Add(_simmessage);
				}
				// Lese FixedMultiMessage 
				if ((_test[j] & 0x10) == 0x00)
				{
					SIMMessage _simmessage = new SIMMessage();
					_simmessage.Nr = 0x05;
					if (c < _simgateway.FixedMultiMessages.Count)
					{
						_simmessage.Description = _simgateway.FixedMultiMessages[c++].Description;
					}
					configuration.FixedMultiMessages.Add(_simmessage);
				}
				// Lese FixedMultiMessage 
				if ((_test[j] & 0x20) == 0x00)
				{
					SIMMessage _simmessage = new SIMMessage();
					_simmessage.Nr = 0x06;
					if (c < _simgateway.FixedMultiMessages.Count)
					{
						_simmessage.Description = _simgateway.FixedMultiMessages[c++].Description;
					}
					configuration.FixedMultiMessages.Add(_simmessage);
				}
				// Lese FixedMultiMessage 
				if ((_test[j] & 0x40) == 0x00)
				{
					SIMMessage _simmessage = new SIMMessage();
					_simmessage.Nr = 0x07;
					if (c < _simgateway.FixedMultiMessages.Count)
					{
						_simmessage.Description = _simgateway.FixedMultiMessages[c++].Description;
					}
					configuration.FixedMultiMessages.Add(_simmessage);
				}
				// Lese FixedMultiMessage 
				if ((_test[j] & 0x80) == 0x00)
				{
					SIMMessage _simmessage = new SIMMessage();
					_simmessage.Nr = 0x08;
					if (c < _simgateway.FixedMultiMessages.Count)
					{
						_simmessage.Description = _simgateway.FixedMultiMessages[c++].Description;
					}
					configuration.FixedMultiMessages.Add(_simmessage);
				}

				// SIM-TASTEN lesen ( 512 bis 3583 )
				j=512;
				SIMTaste _simtaste;
				// Covers 1024 three-byte entries at offsets 512 to 3583. j = 512 gives button "1"
				// and j = 515 gives "2". The middle byte is ignored and the third is the
				// parameter.
				for (; j < 3583; j += 3)
				{
					if (_test[j] == 0x12) // Es wird nur der Wert 0x12 (18)als Fernschaltfunktion berückseichtigt!
					{
						_simtaste = new SIMTaste();
						_simtaste.Taste_Number = Convert.ToString((j - 512) / 3+1);
						//initialisiere alle Werte für eine neue Taste ( Werte der Taste aus SIM-Config.xl.. )
						_simtaste.Taste_Function = GetText("Fernschaltfunktion");

						_simtaste.Taste_Parameter = Convert.ToString(_test[j+2]);

						// The search does not stop early, so with duplicate numbers the last
						// matching description wins.
						for (Int32 b=0; b < _simgateway.Button.Count; b++)
						{
							if (_simtaste.Taste_Number == _simgateway.Button[b].Taste_Number)
							{
								_simtaste.Taste_Description = _simgateway.Button[b].Taste_Description;
							}

						}
						configuration.Button.Add(_simtaste);
					}
				}
				// MuliAdresses lesen ( 3584 bis 3647 )
				j=3584;
				// Bit z of byte i stands for address i × 8 + z, so byte 2 = 0x05 gives addresses
				// 16 and 18. Address 0 is skipped by the i + z test.
				for (Int32 i=0; i < 64; i++)
				{
					Int32 mask =1;
					
					byte adrbyte = _test[j++];
					if (adrbyte != 0)
					{
						for (Int32 z=0; z < 8; z++)
						{
							if (i+z != 0)
							{
								// Teste ob Bit z von adrbyte gesetzt ist
								if ((adrbyte & mask) == mask)
								{
									SIMAddresses _addresses = new SIMAddresses();
									_addresses.Addresses = Convert.ToInt16(z + (i * 8));
									_addresses.Devicetype = "DCIP Software Client";
									configuration.MultiAddresses.Add(_addresses);
								}
							}
							mask = (byte) (mask << 1);
						}
					}
				}

				// Gelesen werden 3 Eebereiche:
				// EWS pro Bauteil -> 512 Byte
				// EWS pro System  -> 256 Byte
				// HWAuslesen pro System -> 256 Byte
				// Daher werden 1524 Bytes in ein Array gelesen.
				for (int i=0; i < _tmpArray.Length; i++)
				{
					// Reads _test[4096] to _test[5619], so a shorter buffer throws
					// IndexOutOfRangeException.
					_tmpArray[i] = _test[4096+i];
				}
				// BitArray numbers bits from the lowest bit of byte 0 upward, so bit k is bit k %
				// 8 of byte k / 8.
				BitArray _ba = new BitArray(_tmpArray);

				// Lese HWX/HWO/HWB/KO Device (Ee-Bereich 0x0AC8 - 0x0B44)
				configuration.AddressDeviceType = _simgateway.AddressDeviceType;
				// Each entry uses two bytes from byte 2 on: entry z1 tests bits 3, 4 and 7 of byte
				// 2 + 2 × z1. Bit 3 alone gives selAddress_04, bits 3 and 4 give selAddress_03,
				// and bit 7 without bit 3 gives the fixed device string.
				Int32 c1 = 16;
				Int32 z1=0;
				while (z1 < configuration.AddressDeviceType.Length)
				{
					configuration.AddressDeviceType[z1] = GetText("unbekannt");
					if (_ba[c1+3] == true)
					{
						configuration.AddressDeviceType[z1] = GetText("selAddress_04");
					}
					
					if ((_ba[c1+4] == true) && (_ba[c1+3] == true))
					{
						configuration.AddressDeviceType[z1] = GetText("selAddress_03");
					}
					else
					{
						if ((_ba[c1+7] == true) & (_ba[c1+3] == false))
						{
							configuration.AddressDeviceType[z1] = "Tallavel HT";
						}
					}
					z1++;
					c1=c1+16;
				}

				// Lese DCIP (Ee-Bereich : 512)
				j=1024;
				z1=0;
				if (_tmpArray[j] == 0x55) 
				{
					while (j++ < 1523)
					{
						if (_tmpArray[j] != 0xFF && _tmpArray[j] != 0x0) 
						{
							// Masks reverse the codes written by step 6. 0x82 & 0x98 gives 0x80,
							// the fixed device string. 0x98 fails both 0x98 tests and then 0x98 &
							// 0x99 = 0x98 gives selAddress_03. 0x99 & 0x99 = 0x99 gives
							// selAddress_05.
							if  ((_tmpArray[j] & 0x98) == 0x80)
							{
								configuration.AddressDeviceType[z1] = "Tallavel HT";
							}
							else
							{
								if  ((_tmpArray[j] & 0x98) == 0x88)
								{
									configuration.AddressDeviceType[z1] = GetText("selAddress_04");
								}
								else
								{
									if  ((_tmpArray[j] & 0x99) == 0x98)
									{
										configuration.AddressDeviceType[z1] = GetText("selAddress_03");
									}
									else
									{
										if  ((_tmpArray[j] & 0x99) == 0x99)
										{
											configuration.AddressDeviceType[z1] = GetText("selAddress_05");
										}
									}
								}
							}
						}
						z1++;
					}
				}
			}
			else
			{
				// By the offset rule above, the 0x400-byte block from 1,0xD0,0 starts at offset
				// 4096 of the full read, so this branch decodes the same bytes as the first pass
				// of the full branch.
				BitArray _ba = new BitArray(_test);

				// Lese HWX/HWO/HWB/KO Device (Ee-Bereich 0x0AC8 - 0x0B44)
				configuration.AddressDeviceType = _simgateway.AddressDeviceType;
				Int32 c = 16;
				Int32 z=0;
				while (z < configuration.AddressDeviceType.Length)
				{
					configuration.AddressDeviceType[z] = GetText("unbekannt");
					if (_ba[c+3] == true)
					{
						configuration.AddressDeviceType[z] = GetText("selAddress_04");
					}
					
					if ((_ba[c+4] == true) && (_ba[c+3] == true))
					{
						configuration.AddressDeviceType[z] = GetText("selAddress_03");
					}
					else
					{
						if ((_ba[c+7] == true) & (_ba[c+3] == false))
						{
							configuration.AddressDeviceType[z] = "Tallavel HT";
						}
					}
					z++;
					c=c+16;
				}
			}

			return configuration;
		}
		
		/// <summary>
		/// First write step. The configuration is kept in _simgateway, because the later steps in
		/// GetAndWriteData read from it, and _eeprom is reset to 0 so the chain starts at step 0.
		/// </summary>
		public void WriteConfigurationToSIM(SIMGateway configuration)
		{
			Transmission = false;
			string _fillhex = "FF";
			// Init Buffer BaseParamter
			_tmpbytes = new byte [16];

			_simgateway = configuration;
			_eeprom = 0;

			_tmpbytes[0] = configuration.BaseParameter.Country;
			// With speech on, the group byte is forced to 0; otherwise the group is stored in byte
			// 2.
			if (configuration.BaseParameter.Speach2.Equals("true") || configuration.BaseParameter.Speach2.Equals("01"))
			{
				_tmpbytes[1] = 0x01;
				_tmpbytes[2] = 0x00;
			}
			else
			{
				_tmpbytes[1] = 0x00;
				_tmpbytes[2] = configuration.BaseParameter.Group;
			}
			_tmpbytes[3] = configuration.BaseParameter.VideoMode;
			// vbyte [4] = PArameter.Transparenz
			_tmpbytes[4] = configuration.BaseParameter.Transparent;
			// Byte 5 flags whether bytes 6 and 7 hold KaAdress. For "300" they become 0x01 and
			// 0x2C.
			_tmpbytes[5] = 0x00;
				_fillhex = GetHexAdress(configuration.BaseParameter.KaAdress);
				if (_fillhex != "")
				{
					_tmpbytes[5] = 0x01;
					_tmpbytes[6] = Convert.ToByte(_fillhex.Substring(0,2),16);
					_tmpbytes[7] = Convert.ToByte(_fillhex.Substring(2,2),16);
				}
			_fillhex = GetHexAdress(configuration.BaseParameter.MoAdress);
			if (_fillhex != "")
			{
				_tmpbytes[8] = Convert.ToByte(_fillhex.Substring(0,2),16);
				_tmpbytes[9] = Convert.ToByte(_fillhex.Substring(2,2),16);
			}

			// Convert.ToByte throws unless System is a number from 0 to 255. Bytes 10 to 13 stay
			// 0.
			_tmpbytes[14] = Convert.ToByte(configuration.BaseParameter.System);
			_tmpbytes[15] = 0x00;

			vabusTL1.MaximumWaitTimeForRequest = 3;
			
			// Alle SIM aktiv schalten
			for (int i=0; i < 3; i++)
			{
				// Three broadcasts with 180 ms sleeps block the caller for at least 540 ms. The
				// port is not opened here.
				vabusTL1.StartConfigurationMode (0xFF);
				Thread.Sleep(180);
			}

			BlockStartAdress[0] = 1;
			BlockStartAdress[1] = 192;
			BlockStartAdress[2] = 0;

			// Transmission is false, so the result of this plain write lets WriteDataResultEvent
			// call GetAndWriteData for step 0.
			Thread helperThread;
			helperThread = new Thread(new ThreadStart(helperfkt_WriteData));			
			helperThread.Start();
		}

		private void WriteDataResultEvent(object sender, StatusChangedEventArgs e)
		{
			// Results 0 and 0xF001 both count as success.
			if (e.Result == 0x0000 || e.Result == 0xF001)          
			{ 
				if (StopTransmission.Equals(false))
				{
					if (Transmission == false)
					{
						this.GetAndWriteData();
					}
				}
				else
				{
					// After a stop request the configuration mode is ended and the port closed,
					// and no finish event is raised.
					for (int i=0; i < 3; i++)
					{
						vabusTL1.StopConfigurationMode (0xFF);
						for (int x=0; x < 25; x++)
						{
							System.Threading.Thread.Sleep(1);
						}
					}
					vabusTL1.Close();
				}
			}
			else
			{
				// Failures are reported through ReadStatusProcessFinish with null, even during a
				// write. The code is shown in hex, so 0xF003 appears as "f003".
				OnReadStatusProcessFinish(new ProgressFinishedEventArgs(null));
				MessageBox.Show(this, GetText("Error_00") + Convert.ToString(e.Result, 16),  GetText("Error_01"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				for (int i=0; i < 3; i++)
				{
					vabusTL1.StopConfigurationMode (0xFF);
					for (int x=0; x < 25; x++)
					{
						System.Threading.Thread.Sleep(1);
					}
				}
				vabusTL1.Close();
				System.Threading.Thread.CurrentThread.Abort();
			}
		}

		private void WriteDataBlockResultEvent(object sender, StatusChangedEventArgs e)
		{
			if (e.Result == 0x0000 || e.Result == 0xF001)          
			{ 
				if (StopTransmission.Equals(false))
				{
					// Clears the block marker before the next step, so that step can pick its own
					// write kind.
					Transmission = false;
					this.GetAndWriteData();
				}
				else
				{
					for (int i=0; i < 3; i++)
					{
						vabusTL1.StopConfigurationMode (0xFF);
						for (int x=0; x < 25; x++)
						{
							System.Threading.Thread.Sleep(1);
						}
					}
					vabusTL1.Close();
				}
			}
			else
			{
				OnReadStatusProcessFinish(new ProgressFinishedEventArgs(null));
				MessageBox.Show(this, GetText("Error_00") + Convert.ToString(e.Result, 16),  GetText("Error_01"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				for (int i=0; i < 3; i++)
				{
					vabusTL1.StopConfigurationMode (0xFF);
					for (int x=0; x < 25; x++)
					{
						System.Threading.Thread.Sleep(1);
					}
				}
				vabusTL1.Close();
				System.Threading.Thread.CurrentThread.Abort();
			}
		}

		/// <summary>
		/// Each call sends one area and advances _eeprom, and the write result events call it again
		/// until the default case ends the chain. Each step clears StopTransmission, so a stop
		/// counts only if it is set while a write is in flight.
		/// </summary>
		private void GetAndWriteData ()
		{
			Int32 bufferindex = 0;
			StopTransmission = false;
			switch (_eeprom)
			{
				case 0:
					_eeprom = 1;
					// Six bytes, so step 0 goes out as a plain write to 1,192,80.
					_tmpbytes = new byte [6];
					bufferindex = FillBuffer(_simgateway.ReciveDCIP.DoorOpen,bufferindex);
					bufferindex = FillBuffer(_simgateway.ReciveDCIP.Light,bufferindex);

					BlockStartAdress[0] = 1;
					BlockStartAdress[1] = 192;
					BlockStartAdress[2] = 80;
					break;

				case 1:
					_eeprom = 2;
					// 36 bytes hold nine groups of three (27 bytes), and the rest stays 0.
					_tmpbytes = new byte [36];
					// Init Buffer HighPriorityTasten
					bufferindex = FillBuffer(_simgateway.ReciveDCIP.HV_left,bufferindex);
					bufferindex = FillBuffer(_simgateway.ReciveDCIP.HV_right,bufferindex);
					bufferindex = FillBuffer(_simgateway.ReciveDCIP.HV_up,bufferindex);
					bufferindex = FillBuffer(_simgateway.ReciveDCIP.HV_down,bufferindex);
					bufferindex = FillBuffer(_simgateway.ReciveDCIP.HV_whit,bufferindex);
					bufferindex = FillBuffer(_simgateway.ReciveDCIP.HV_tele,bufferindex);
					bufferindex = FillBuffer(_simgateway.ReciveDCIP.HV_foplus,bufferindex);
					bufferindex = FillBuffer(_simgateway.ReciveDCIP.HV_fominus,bufferindex);
					bufferindex = FillBuffer(_simgateway.ReciveDCIP.HV_stopp,bufferindex);

					BlockStartAdress[0] = 1;
					BlockStartAdress[1] = 192;
					BlockStartAdress[2] = 128;
					break;

				case 2:
					_eeprom = 3;
					_tmpbytes = new byte [16];
					// Init Buffer FixedMultiMessages
					_tmpbytes[0] = 0xFF;
					for (Int32 i=0; i < _simgateway.FixedMultiMessages.Count; i++)
					{
						if (_simgateway.FixedMultiMessages[i].Nr == 1)
						{
							_tmpbytes[0] = (byte)  (_tmpbytes[0] & 0xFE);
						}
						else if (_simgateway.FixedMultiMessages[i].Nr == 2)
						{
							_tmpbytes[0] = (byte)  (_tmpbytes[0] & 0xFD);
						}
						else if (_simgateway.FixedMultiMessages[i].Nr == 3)
						{
							_tmpbytes[0] = (byte)  (_tmpbytes[0] & 0xFB);
						}
						else if (_simgateway.FixedMultiMessages[i].Nr == 4)
						{
							_tmpbytes[0] = (byte) (_tmpbytes[0] & 0xF7);
						}
						else if (_simgateway.FixedMultiMessages[i].Nr == 5)
						{
							_tmpbytes[0] = (byte) (_tmpbytes[0] & 0xEF);
						}
						else if (_simgateway.FixedMultiMessages[i].Nr == 6)
						{
							_tmpbytes[0] = (byte) (_tmpbytes[0] & 0xDF);
						}
						else if (_simgateway.FixedMultiMessages[i].Nr == 7)
						{
							_tmpbytes[0] = (byte) (_tmpbytes[0] & 0xBF);
						}
						else if (_simgateway.FixedMultiMessages[i].Nr == 8)
						{
							_tmpbytes[0] = (byte) (_tmpbytes[0] & 0x7F);
						}
					}

					BlockStartAdress[0] = 1;
					BlockStartAdress[1] = 192;
					BlockStartAdress[2] = 208;
					break;

				case 3:
					_eeprom = 4;
					// Reuses the 16-byte buffer from step 2 and only replaces byte 0.
					_tmpbytes[0] = 40;

					BlockStartAdress[0] = 1;
					BlockStartAdress[1] = 0xc1;
					BlockStartAdress[2] = 80;
					break;

				case 4:
					_eeprom = 5;
					// 3069 bytes are 1023 entries of three, all starting at 0xFF.
					_tmpbytes = new byte [3069];
					for(Int32 m = 0; m < _tmpbytes.Length; m++)
					{
						_tmpbytes[m] = 0xFF;
					}
					for(Int32 i=0; i < _simgateway.Button.Count; i++)
					{
						if (_simgateway.Button[i].Taste_Function.Equals(GetText("Fernschaltfunktion")))
						{
							// Taste_Number 5 writes bytes 12 to 14. Numbers must be from 1 to
							// 1023, since 0 gives index −3 and larger numbers run past the buffer.
							bufferindex = (Convert.ToUInt16(_simgateway.Button[i].Taste_Number)-1) * 3;
							_tmpbytes[bufferindex++] = 0x12;
							_tmpbytes[bufferindex++] = 0x00;
							_tmpbytes[bufferindex++] = Convert.ToByte(_simgateway.Button[i].Taste_Parameter);
						}
					}
					BlockStartAdress[0] = 1;
					BlockStartAdress[1] = 194;
					BlockStartAdress[2] = 0;
					break;

				case 5:
					_eeprom = 6;
					_tmpbytes = new byte [80];
					// Init Messagebuffer mit 0
					for (Int32 i=0; i < 64; i++)
					{	
						_tmpbytes[i] = 0x00;
					}
					// Address 18 sets bit 2 of byte 2, which gives 0x04. Addresses of 640 or more
					// index past the 80-byte buffer.
					for(Int32 i=0; i < _simgateway.MultiAddresses.Count; i++)
					{
						if (_simgateway.MultiAddresses[i].Addresses != 0)
						{
							bufferindex = Convert.ToInt32(_simgateway.MultiAddresses[i].Addresses) / 8;
							Int32 divider = Convert.ToInt32(_simgateway.MultiAddresses[i].Addresses) % 8;
							Int32 bit = 1;

							bit = bit << divider;

							_tmpbytes[bufferindex] = (byte) (_tmpbytes[bufferindex] |  Convert.ToByte(bit));
						}
					}
					BlockStartAdress[0] = 1;
					BlockStartAdress[1] = 206;
					BlockStartAdress[2] = 0;
					break;

				case 6:
					_eeprom = 7;
					// hier werden EESIM Parameter gesetzt
					_tmpbytes = new byte [500];
					// Text comparisons use the current language, and entries with any other text
					// stay 0. AddressDeviceType may hold at most 500 entries.
					for(bufferindex = 0; bufferindex < _simgateway.AddressDeviceType.Length; bufferindex++)
					{
						if (_simgateway.AddressDeviceType[bufferindex] == GetText("selAddress_04"))
						{
							_tmpbytes[bufferindex] = 0x88;
						}
						else if (_simgateway.AddressDeviceType[bufferindex] == GetText("selAddress_03"))
						{
							_tmpbytes[bufferindex] = 0x98;
						}
						else if (_simgateway.AddressDeviceType[bufferindex] == GetText("selAddress_05"))
						{
							_tmpbytes[bufferindex] = 0x99;
						}
						else if (_simgateway.AddressDeviceType[bufferindex] == "Tallavel HT"  || _simgateway.AddressDeviceType[bufferindex] == "DCIP Software Client")
						{
							_tmpbytes[bufferindex] = 0x82;
						}
					}
					BlockStartAdress[0] = 1;
					BlockStartAdress[1] = 212;
					BlockStartAdress[2] = 1;
					break;

				// Reached after step 6. StopTransmission stays true, so a later read raises
				// ReadConfigurationProcessFinish only after something clears it, such as
				// GetCurrentSIM.
				default:
					_eeprom = 0;
					for (int i=0; i < 3; i++)
					{
						// stop Config Mode from all SIM's
						vabusTL1.StopConfigurationMode(0xff);
						for (int x=0; x < 25; x++)
						{
							System.Threading.Thread.Sleep(1);
						}
					}
					StopTransmission = true;
					vabusTL1.Close();
					OnWriteConfigurationProcessFinish(new ProgressFinishedEventArgs(null));
					return;
			}

			// Step 0 with 6 bytes goes out as a plain write. Payloads of 16 bytes or more,
			// including steps 2 and 3, go out as block writes and set Transmission.
			if (_tmpbytes.Length < 16)
			{
				Thread helperThread;
				helperThread = new Thread(new ThreadStart(helperfkt_WriteData));			
				helperThread.Start();
			}
			else
			{
				Transmission = true;
				Thread helperThread;
				helperThread = new Thread(new ThreadStart(helperfkt_WriteDataBlock));			
				helperThread.Start();
			}
		}

		private void ReadDataBlockResultEvent(object sender, StatusChangedEventArgs e)
		{
			// Only a result of exactly 0 counts as success here, unlike the write handlers, which
			// also accept 0xF001.
			if (e.Result.ToString() =="0")
			{
				for (int i=0; i < 3; i++)
				{
					vabusTL1.StopConfigurationMode(0xff);
					for (int x=0; x < 25; x++)
					{
						System.Threading.Thread.Sleep(1);
					}
					
				}
				vabusTL1.Close();
				if (!StopTransmission)
				{
					SIMGateway _gateway = new SIMGateway();
					// _eeprom, set by the read method, decides between the full and the
					// device-type decoding of the same result buffer.
					_gateway = this.SaveConfigurationFromSIM(_gateway, vabusTL1.ReadDataBlockValues);
					OnReadConfigurationProcessFinish(new ProgressFinishedEventArgs(_gateway));
				}
				
				
			}
			else
			{
				OnReadStatusProcessFinish(new ProgressFinishedEventArgs(null));
				MessageBox.Show(this, GetText("Error_00") + Convert.ToString(e.Result, 16),  GetText("Error_01"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				for (int i=0; i < 3; i++)
				{
					vabusTL1.StopConfigurationMode(0xff);
					for (int x=0; x < 25; x++)
					{
						System.Threading.Thread.Sleep(1);
					}
				}
				vabusTL1.Close();
				System.Threading.Thread.CurrentThread.Abort();
			}
		}

		private void ReadDataBlockProgressEvent(object sender, ProgressVChangedEventArgs e)
		{
			// Each progress report waits 10 ms on the thread that raises it. After a stop only the
			// port is closed, and no update is raised.
			System.Threading.Thread.Sleep(10);
			if (!StopTransmission)
			{
				OnReadConfigurationProcessUpdate(new ProgressChangedEventArgs(e.Percent));
			}
			else
			{
				vabusTL1.Close();
			}
		}

		private void StatusOfAddressProgressEvent(object sender, ProgressVChangedEventArgs e)
		{
			System.Threading.Thread.Sleep(1);
			// Broadcast status progress is reported through the same event as read progress.
			OnReadConfigurationProcessUpdate(new ProgressChangedEventArgs(e.Percent));
		}

		private void StatusOfAddressResultEvent(object sender, StatusChangedEventArgs e)
		{
			// When the flag is set, this result is dropped and the flag cleared, so one stop
			// request swallows one status result.
			if (!StopTransmission)
			{
				SIMGateway _gateway = new SIMGateway();
				if (GetStatusInfo != 0 && vabusTL1.DeviceStatus != null && vabusTL1.DeviceStatus.Length > 0)
				{
					// Antwort "ADR:82 INFO:53 49 4D ...": ab Stelle 12 ein Zeichen je Infobyte,
					// Zeichen bis 25 entfallen (wie bei DCIPConn).
					string status = vabusTL1.DeviceStatus[0];
					string name = "";
					// Reads one hex pair every three characters from position 12: pair "0A" gives
					// code 10 and is dropped, while pair "41" gives code 65 and is appended.
					for (int position = 12; position + 1 < status.Length; position += 3)
					{
						char ch = Convert.ToChar(Convert.ToByte(status.Substring(position, 2), 16));
						if (ch > 25)
							name = name + ch;
					}
					// _tmpbytes[0] 1 liefert den Gerätetyp, danach wird die Version (2) gelesen.
					if (_tmpbytes[0] == 0x01)
					{
						// After item 1 a second query for item 2 starts at once with the port
						// still open; item 2 then resets info mode and closes the port.
						_gateway.BaseParameter.DeviceType = name;
						OnReadStatusProcessFinishInfo_0(new ProgressFinishedEventArgs(_gateway));
						_tmpbytes[0] = 0x02;
						Thread helperThread = new Thread(new ThreadStart(helperfkt_ReadDeviceStatusInfo));
						helperThread.Start();
					}
					else
					{
						_gateway.BaseParameter.Version = name;
						GetStatusInfo = 0;
						OnReadStatusProcessFinishInfo_1(new ProgressFinishedEventArgs(_gateway));
						vabusTL1.Close();
					}
					// An info result with empty DeviceStatus falls through to the address branch
					// and reports address 0.
					return;
				}
				// frmMain prüft die Adresse des antwortenden SIM; 0, wenn keines antwortet.
				_gateway.BaseParameter.SimAdress = 0;
				if (vabusTL1.DeviceStatus != null && vabusTL1.DeviceStatus.Length > 0)
					_gateway.BaseParameter.SimAdress = Convert.ToByte(vabusTL1.DeviceStatus[0].Substring(4, 2), 16);
				OnReadStatusProcessFinish(new ProgressFinishedEventArgs(_gateway));
			}
			else
			{
				StopTransmission = false;
			}
		}

		private void WriteDataProgressEvent(object sender, ProgressVChangedEventArgs e)
		{
			System.Threading.Thread.Sleep(1);
			// Write progress is reported through the same ReadConfigurationProcessUpdate event as
			// reads.
			OnReadConfigurationProcessUpdate(new ProgressChangedEventArgs(e.Percent));
		}

		#region public

		// Firmware-Update
		public void WriteFirmware (byte [] _firmware)
		{
			// The delete runs on the caller's thread before the copy, and the block write then
			// starts on its own thread.
			helperfkt_Delete();
			_tmpbytes = new byte [_firmware.Length];
			System.Array.Copy(_firmware, 0, _tmpbytes, 0, _firmware.Length);

			BlockStartAdress[0] = 0xFF;
			BlockStartAdress[1] = 0x00;
			BlockStartAdress[2] = 0x00;

			// A successful result here reaches WriteDataBlockResultEvent, which calls
			// GetAndWriteData with whatever step _eeprom holds at that time.
			Thread helperThread;
			helperThread = new Thread(new ThreadStart(helperfkt_WriteDataBlock));			
			helperThread.Start();
		}

		#endregion

		private void vabusTL1_SystemCheckResultEvent(object sender, Tallavel.Vabus.Interfaces.StatusChangedEventArgs e)
		{
			if (vabusTL1.SystemCheckStatus != null) 
			{
				// Overwrites _tmpbytes[0] to [2], including the info selector. _tmpbytes and
				// SystemCheckStatus each need at least three bytes, and no event is raised.
				_tmpbytes[0] = vabusTL1.SystemCheckStatus[0];
				_tmpbytes[1] = vabusTL1.SystemCheckStatus[1];
				_tmpbytes[2] = vabusTL1.SystemCheckStatus[2];
			}
		}
 }
}
