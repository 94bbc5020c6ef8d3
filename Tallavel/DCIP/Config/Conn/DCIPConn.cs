/*
 * Drives a gateway device over a serial bus through the embedded vabusTL1 transport control: it
 * opens and closes the port, queries device status and info, reads and writes the device's
 * configuration memory, deletes memory, writes firmware and runs a system check. Most operations
 * start the bus work on a new thread and return at once, and results come back through vabusTL1's
 * events, whose handlers here raise this control's own events. A configuration is packed into a
 * byte image of 64-byte entry records, stored at block address 03 00 00, plus a 0x800-byte area at
 * 03 E1 F0 that holds the record count, display texts and IO records. Reading and writing each
 * move these as two block transfers, and the Aktiv flag tells the result handlers which of the two
 * has just finished. The fields _tmpbytes, _dcipaddress, GetStatusInfo, Aktiv and wbResValue carry
 * state between the caller, the worker threads and the handlers, so overlapping operations share
 * and overwrite them.
 */
namespace Tallavel.DCIP.Config.Conn
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Tallavel.Vabus;
	using Tallavel.Vabus.Interfaces;
	using Tallavel.DCIP.Config.Conn.Interfaces;
	using System.Resources;
	using System.Globalization;
	using System.Reflection;
	using System.Threading;
	using ProgressChangedEventHandler = Tallavel.DCIP.Config.Conn.Interfaces.ProgressChangedEventHandler;
	using ProgressChangedEventArgs = Tallavel.DCIP.Config.Conn.Interfaces.ProgressChangedEventArgs;


	/// <summary>
	/// Zusammenfassung für DCIPConn.
	/// </summary>
	public class DCIPConn : System.Windows.Forms.UserControl, IDCIPConn
	{
		/// <summary>
		/// Base name of the text resources that GetText loads from the executing assembly; each
		/// lookup uses the culture named by Language.
		/// </summary>
		private const string STDTEXTRESFILE = "Tallavel.DCIP.Config.Conn.res.texts.Texts";
		/// <summary>
		/// Joined with Application.UserAppDataPath in the constructor; the AppConfig stored in that
		/// file supplies Language.
		/// </summary>
		private const string APPCONFIGFILENAME = "appconfig.xml"; 	

        /// <summary>
        /// Created on the first GetText call and kept for all later ones.
        /// </summary>
        private ResourceManager _rm_texts = null;
        /// <summary>
        /// Culture name handed to CultureInfo in GetText; it comes from the stored AppConfig, or is
        /// "de" when loading that file fails.
        /// </summary>
        private string Language;
        /// <summary>
        /// COM port number, 1 by default; each Open call passes it as decimal text, so 3 becomes
        /// "3".
        /// </summary>
        private byte _serialport = 1;
        /// <summary>
        /// Bus address used by the read, write, delete, status and check requests; it stays 0xD1
        /// until SetDCIPVaBusAddress, ReadConfigurationFromDCIP, WriteConfigurationToDCIP or
        /// GetCurrentDCIPsInfo replaces it.
        /// </summary>
        private byte _dcipaddress = 0xD1;
        private AppConfig _appconfig;
        private ObjectXMLSerializer _ObjectXMLSerializer;
        /// <summary>
        /// Set in the constructor to the same object as vabusTL1; the error path of
        /// WriteConfigurationToDCIP closes the bus through it.
        /// </summary>
        private IVabusTL _vabusTL;
        /// <summary>
        /// Three-byte target address for helperfkt_WriteCodeBlock; WriteFirmware and WriteChkSum
        /// overwrite it with the first three bytes of their input.
        /// </summary>
        private byte[] BlockStartAdress = new Byte[3] { 0x01, 0xC0, 0x00 };
        /// <summary>
        /// Shared work buffer with several roles: WriteConfigurationToDCIP builds its 0xF890-byte
        /// (63632) configuration image here, ReadDataBlockResultEvent copies the first read block
        /// into it, and WriteFirmware and WriteChkSum replace it with the code bytes. Byte 0 also
        /// selects the kind of status query for helperfkt_ReadDeviceStatusInfo and
        /// StatusOfAddressResultEvent.
        /// </summary>
        private byte[] _tmpbytes = new Byte[0xF890];
        /// <summary>
        /// Block handed to WriteDataBlock: first the 0x800-byte area from E1F0, and then, after
        /// WriteDataBlockResultEvent rebuilds it, the 64-byte entry records.
        /// </summary>
        private byte[] _tmpbytes_1 = new Byte[0]; 
        private Tallavel.Vabus.VabusTL vabusTL1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// GetCurrentDCIPsInfo sets this to 1 and most other calls set it to 0; only a nonzero
        /// value makes StatusOfAddressResultEvent parse device type and version instead of just
        /// reporting an address.
        /// </summary>
        private byte GetStatusInfo;
        /// <summary>
        /// Phase flag for the two-block transfers: false means the next block result belongs to the
        /// 0x800-byte area, true means it belongs to the entry records.
        /// </summary>
        private bool Aktiv;
        /// <summary>
        /// When true, the block progress and result handlers close the bus instead of moving to the
        /// next phase.
        /// </summary>
        private bool StopTransmission;
        /// <summary>
        /// Set by WriteFirmware and WriteChkSum and cleared only by WriteConfigurationToDCIP; while
        /// it is set, block write results raise WriteConfigurationProcessFinish directly and write
        /// progress is not passed on.
        /// </summary>
        private bool FirmwareUpdate;
        /// <summary>
        /// Chooses between vabusTL1.DoSystemCheck and the three-exchange path in
        /// helperfkt_DoSystemCheck; ReadChkSum sets it.
        /// </summary>
        private bool _usbInterfaceAktiv;
        /// <summary>
        /// Last result code from a block write or a system check; helperfkt_WriteCodeBlock polls
        /// it.
        /// </summary>
        private int wbResValue;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the child controls, then loads the saved application settings to pick the
		/// language for GetText.
		/// </summary>
		public DCIPConn()
		{
			// Erforderlich für die Windows.Forms-Klassenskompositions-Unterstützung
			InitializeComponent();

            _vabusTL = this.vabusTL1;

            // Feststellen des aktuell eingestellten Landes
            _appconfig = new AppConfig();
            // Read from the per-user application data folder of the running application.
            string appconffile = Application.UserAppDataPath + @"\" + DCIPConn.APPCONFIGFILENAME;
            _ObjectXMLSerializer = new ObjectXMLSerializer();
            try
            {
                // Any failure here, such as a missing file, unreadable XML or a failed cast, goes
                // to the bare catch below.
                _appconfig = (AppConfig)ObjectXMLSerializer.Load(_appconfig, appconffile);
                Language = _appconfig.Language;
            }
            catch
            {
                Language = "de";// Standard wenn beim letzemn mal nicht gespeichert wurde
            }
            // ende 
		}


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generierter Code
		
		#region Events

        /// <summary>
        /// The status events carry a DCIPGateway: ReadStatusProcessFinish with VabusAddress set,
        /// InfoDCIP_0 with DeviceType and objVabusAddress, and InfoDCIP_1 with Version and
        /// objVabusAddress, including a last InfoDCIP_1 with objVabusAddress 0 when the info
        /// queries end.
        /// </summary>
        public event ProgressFinishedEventHandler ReadStatusProcessFinish;
        public event ProgressFinishedEventHandler ReadStatusProcessFinishInfoDCIP_0;
        public event ProgressFinishedEventHandler ReadStatusProcessFinishInfoDCIP_1;
        public event ProgressChangedEventHandler ReadConfigurationProcessUpdate;
        public event ProgressFinishedEventHandler ReadConfigurationProcessFinish;
        public event ProgressChangedEventHandler WriteConfigurationProcessUpdate;
        public event ProgressFinishedEventHandler WriteConfigurationProcessFinish;
        /// <summary>
        /// Besides the delete result, the write error paths raise this event with a null sender and
        /// null args, so handlers receive nulls there.
        /// </summary>
        public event ProgressFinishedEventHandler DeleteMemoryProzessFinish;
        public event ProgressFinishedEventHandler SystemCheckResultFinish;

        /// <summary>
        /// Each On method raises its event only when a handler is attached; otherwise the
        /// notification is dropped. Handlers run on whatever thread calls the On method, which is
        /// not always the UI thread.
        /// </summary>
        protected void OnReadStatusProcessFinish(ProgressFinishedEventArgs e)
        {
            if (this.ReadStatusProcessFinish != null)
                ReadStatusProcessFinish(this, e);
        }
        protected void OnReadStatusProcessFinishInfoDCIP_0(ProgressFinishedEventArgs e)
        {
            if (this.ReadStatusProcessFinishInfoDCIP_0 != null)
                ReadStatusProcessFinishInfoDCIP_0(this, e);
        }
        protected void OnReadStatusProcessFinishInfoDCIP_1(ProgressFinishedEventArgs e)
        {
            if (this.ReadStatusProcessFinishInfoDCIP_1 != null)
                ReadStatusProcessFinishInfoDCIP_1(this, e);
        }

        protected void OnReadConfigurationProcessUpdate(ProgressChangedEventArgs e)
        {
            if (this.ReadConfigurationProcessUpdate != null)
                ReadConfigurationProcessUpdate(this, e);
        }
        protected void OnReadConfigurationProcessFinish(ProgressFinishedEventArgs e)
        {
            if (this.ReadConfigurationProcessFinish != null)
                ReadConfigurationProcessFinish(this, e);
        }

        protected void OnWriteConfigurationProcessUpdate(ProgressChangedEventArgs e)
        {
            if (this.WriteConfigurationProcessUpdate != null)
                WriteConfigurationProcessUpdate(this, e);
        }
        protected void OnWriteConfigurationProcessFinish(ProgressFinishedEventArgs e)
        {
            if (this.WriteConfigurationProcessFinish != null)
                WriteConfigurationProcessFinish(this, e);
        }

        protected void OnDeleteMemoryProcessFinish(ProgressFinishedEventArgs e)
        {
            if (this.DeleteMemoryProzessFinish != null)
                DeleteMemoryProzessFinish(this, e);
        }

        /// <summary>
        /// Also called directly from helperfkt_DoSystemCheck, which runs on a worker thread started
        /// by ReadChkSum or StopCurrentThreed.
        /// </summary>
        protected void OnSystemCheckResultFinish(ProgressFinishedEventArgs e)
        {
            if (this.SystemCheckResultFinish != null)
                SystemCheckResultFinish(this, e);
        }
		#endregion

		#region Function implementation
		/// <summary>
		/// Designer setup: vabusTL1 gets its wait and retry limits, and nine of its events are
		/// wired to the handlers below; broadcast progress is routed to
		/// StatusOfAddressProgressEvent.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DCIPConn));
            this.label1 = new System.Windows.Forms.Label();
            this.vabusTL1 = new Tallavel.Vabus.VabusTL();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 144);
            this.label1.TabIndex = 1;
            this.label1.Text = "DCIPConn";
            // 
            // vabusTL1
            // 
            this.vabusTL1.DeviceStatus = null;
            this.vabusTL1.Location = new System.Drawing.Point(0, 24);
            this.vabusTL1.MaximumWaitTimeForRequest = ((byte)(1));
            this.vabusTL1.MaxRetryValue = ((byte)(2));
            this.vabusTL1.MaxWaitTimeForBroadcastRequest = ((byte)(30));
            this.vabusTL1.Name = "vabusTL1";
            this.vabusTL1.ReadDataBlockValues = null;
            this.vabusTL1.ReadDataValues = null;
            this.vabusTL1.Size = new System.Drawing.Size(136, 128);
            this.vabusTL1.SystemCheckStatus = null;
            this.vabusTL1.TabIndex = 2;
            this.vabusTL1.ReadDataBlockProgressEvent += new Tallavel.Vabus.Interfaces.ProgressChangedEventHandler(this.ReadDataBlockProgressEvent);
            this.vabusTL1.ReadDataBlockResultEvent += new Tallavel.Vabus.Interfaces.StatusChangedEventHandler(this.ReadDataBlockResultEvent);
            this.vabusTL1.WriteDataBlockResultEvent += new Tallavel.Vabus.Interfaces.StatusChangedEventHandler(this.WriteDataBlockResultEvent);
            this.vabusTL1.WriteDataBlockProgressEvent += new Tallavel.Vabus.Interfaces.ProgressChangedEventHandler(this.WriteDataBlockProgressEvent);
            this.vabusTL1.WriteDataResultEvent += new Tallavel.Vabus.Interfaces.StatusChangedEventHandler(this.vabusTL1_WriteDataResultEvent);
            this.vabusTL1.DeleteMemoryResultEvent += new Tallavel.Vabus.Interfaces.StatusChangedEventHandler(this.DeleteMemoryResultEvent);
            this.vabusTL1.StatusOfAddressResultEvent += new Tallavel.Vabus.Interfaces.StatusChangedEventHandler(this.StatusOfAddressResultEvent);
            this.vabusTL1.StatusOfBroadcastProgressEvent += new Tallavel.Vabus.Interfaces.ProgressChangedEventHandler(this.StatusOfAddressProgressEvent);
            this.vabusTL1.SystemCheckResultEvent += new Tallavel.Vabus.Interfaces.StatusChangedEventHandler(this.vabusTL1_SystemCheckResultEvent);
            // 
            // DCIPConn
            // 
            this.Controls.Add(this.vabusTL1);
            this.Controls.Add(this.label1);
            this.Name = "DCIPConn";
            this.Size = new System.Drawing.Size(312, 152);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        ///  Übergibt ein string welcher sich in Res-Datei befindet
        ///  und übergibt es zurück.
		/// </summary>
        /// <param name="name">Schluessel von Text</param>
		/// <returns>Gefundener Text im Res-Datei</returns>  
        public string GetText(string name)
        {
            // Falls ResourceManager für die Ressource Dateien nicht besteht 
            // ResourceManager( Basename der Ressource Dateien, Assembly);
            if (_rm_texts == null)
                _rm_texts = new ResourceManager(DCIPConn.STDTEXTRESFILE, Assembly.GetExecutingAssembly());

            // Angabe der Sprache
            CultureInfo ci = new CultureInfo(Language);

            // Übergabe des im Resourcensatz gesuchten String
            string result = _rm_texts.GetString(name, ci);

            // Wenn Result string leer sein soll, dann wird leeres String weitergegeben
            if (result == null)
                return string.Empty;
            else
                // ansonsten Wird string Result weitergegeben
                return result;
        }

        /// <summary>
        ///  Übergibt die Vabusadresse
		/// </summary>
        /// <param name="vabusaddress">Vabusadresse als byte Parameter</param>
        public void SetDCIPVaBusAddress(byte vabusaddress)
        {
            // Only stores the address; the next call that reads _dcipaddress uses it.
            this._dcipaddress = vabusaddress;
        }

        /// <summary>
        ///  Übergibt den Com-Port
		/// </summary>
        /// <param name="serialport">Com-Port[1..x] als byte Parameter</param>
        public void SetSerialPort(byte serialport)
        {
            // The only place in this class that writes StopTransmission.
            this.StopTransmission = false;
            // The port takes effect at the next Open call; a bus that is already open is not
            // reopened here.
            this._serialport = serialport;
        }

        /// <summary>
        /// Puts the device into configuration mode with three StartConfigurationMode(255) calls,
        /// each followed by 25 Thread.Sleep(1) calls, waits once more, and then starts
        /// helperfkt_Delete on a new thread. The returned 0 says nothing about the delete; its end
        /// arrives through DeleteMemoryProzessFinish.
        /// </summary>
        public byte SetDCIPAddress()
        {
            for (int i = 0; i < 3; i++)
            {
                vabusTL1.StartConfigurationMode(255);
                for (int j = 0; j < 25; j++)
                {
                    Thread.Sleep(1);
                }
            }
            for (int j = 0; j < 25; j++)
            {
                Thread.Sleep(1);
            }
            Thread WorkThread = new Thread(new ThreadStart(helperfkt_Delete));
            WorkThread.Start();
            return 0;
        }

        /// <summary>
        /// Starts helperfkt_DoSystemCheck on a new thread with the current _usbInterfaceAktiv
        /// value; this is the same work as ReadChkSum, but the flag is not changed.
        /// </summary>
        public void StopCurrentThreed()
        {
            Thread WorkThread = new Thread(new ThreadStart(helperfkt_DoSystemCheck));
            WorkThread.Start();
        }

        /// <summary>
        /// The flag is stored before the thread starts because helperfkt_DoSystemCheck reads it
        /// when it runs.
        /// </summary>
        public void ReadChkSum(bool usbPriAktiv)
        {
            this._usbInterfaceAktiv = usbPriAktiv;
            Thread WorkThread = new Thread(new ThreadStart(helperfkt_DoSystemCheck));
            WorkThread.Start();
        }

        /// <summary>
        /// Reads vabusTL1.SystemCheckStatus at the moment of the call and does not wait for a
        /// running check; a null status gives two zero bytes.
        /// </summary>
        public byte[] GivChkSum()
        {
            if (vabusTL1.SystemCheckStatus != null)
            {
                byte[] ChkSum = new byte[2];
                ChkSum[0] = vabusTL1.SystemCheckStatus[0];
                ChkSum[1] = vabusTL1.SystemCheckStatus[1];
                return ChkSum;
            }
            else
            {
                byte[] ChkSum = new byte[2];
                return ChkSum;
            }
        }

        /// <summary>
        /// Opens the port and, only if Open returns 0, queries the status of _dcipaddress on a new
        /// thread; unlike OpenVaBus, a result of 0xF002 counts as failure here. The returned byte
        /// is the stored address, not the answer. The answer comes through ReadStatusProcessFinish,
        /// and with GetStatusInfo at 0 the reply handler extracts only an address.
        /// </summary>
        public byte[] GetCurrentDCIPs()
        {
            this.GetStatusInfo = 0;
            UInt16 TL_Value = vabusTL1.Open(Convert.ToString(this._serialport));
            if (TL_Value == 0)
            {
                Thread WorkThread = new Thread(new ThreadStart(helperfkt_ReadDeviceStatus));
                WorkThread.Start();
                byte[] registeredAddress = new byte[1];
                registeredAddress[0] = this._dcipaddress;
                return registeredAddress;
            }
            else
            {
                byte[] registeredAddress = new byte[1];
                return registeredAddress;
            }
        }

        /// <summary>
        /// Starts the type and version query chain. With version 1, the reply handler raises
        /// InfoDCIP_0 for matching devices, queries again with kind 2, raises InfoDCIP_1 for the
        /// matches and ends with an InfoDCIP_1 whose objVabusAddress is 0, then closes the bus. If
        /// nothing matches, only that final event comes. Returns 0xD1 when Open gave 0 or 0xF002,
        /// otherwise 0.
        /// </summary>
        public byte GetCurrentDCIPsInfo(byte address, byte version)
        {
            if (this.GetStatusInfo == 0)
            {
                this.GetStatusInfo = 1;
            }
            UInt16 TL_Value = vabusTL1.Open(Convert.ToString(this._serialport));
            if (TL_Value == 0 || TL_Value == 0xF002)
            {
                // Byte 0 of the shared buffer carries the query kind.
                // helperfkt_ReadDeviceStatusInfo turns a value above 2 into 1, while 0 passes
                // unchanged and makes a matching reply take the plain ReadStatusProcessFinish
                // path.
                this._tmpbytes[0] = version;
                this._dcipaddress = address;
                Thread WorkThread = new Thread(new ThreadStart(helperfkt_ReadDeviceStatusInfo));
                WorkThread.Start();
                return 0xD1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Only starts the same status query as GetCurrentDCIPs, without opening the port first;
        /// the answer comes through ReadStatusProcessFinish.
        /// </summary>
        public void SendKonfiguration()
        {
            Thread WorkThread = new Thread(new ThreadStart(helperfkt_ReadDeviceStatus));
            WorkThread.Start();
        }

        /// <summary>
        /// Opens the port without starting any query. A result of 0 or 0xF002 from Open gives
        /// {_dcipaddress}, anything else gives {0}. Resetting GetStatusInfo makes a later status
        /// reply take the plain address path.
        /// </summary>
        public byte[] OpenVaBus()            
        {
            this.GetStatusInfo = 0;
            UInt16 TL_Value = vabusTL1.Open(Convert.ToString(this._serialport));
            if (TL_Value == 0 || TL_Value == 0xF002)
            {
                byte[] addrregistert = new byte[1];
                addrregistert[0] = this._dcipaddress;
                return addrregistert;
            }
            else
            {
                byte[] noport = new byte[1];
                return noport;
            }
        }

        /// <summary>
        /// Resetting GetStatusInfo here ends any info query mode before the port closes.
        /// </summary>
        public void CloseVaBus()
        {
            this.GetStatusInfo = 0;
            vabusTL1.Close();
        }

        /// <summary>
        /// Builds the configuration image, then writes it in two block transfers on a worker
        /// thread: first the 0x800-byte area from E1F0, then the entry records, driven by
        /// WriteDataBlockResultEvent. Progress and the end arrive through
        /// WriteConfigurationProcessUpdate and WriteConfigurationProcessFinish.
        /// </summary>
        public void WriteConfigurationToDCIP(DCIPGateway configuration)
        {
            int Position = 0;
            string s1 = "";
            this.Aktiv = false;
            this.FirmwareUpdate = false;
            // Bytes that are never written stay 0xFF, which the reader treats as the end of a
            // field.
            this._tmpbytes = new byte[63632];
            for (int i = 0; i < 63632; i++)
            {
                this._tmpbytes[i] = 0xff;
            }
            // Fixed entries 65410 and 65411 are encoded with the rest; SaveConfigurationFromDCIP
            // leaves these two addresses out when reading back.
            DCIPEntry bentry1 = new DCIPEntry();
            bentry1.Address = "65410";
            bentry1.DeviceType = "SUS";
            configuration.Entries.Add(bentry1);
            DCIPEntry bentry2 = new DCIPEntry();
            bentry2.Address = "65411";
            bentry2.DeviceType = "SUS";
            configuration.Entries.Add(bentry2);
            try
            {
                for (int i = 0; i < configuration.Entries.Count; i++)
                {
                    string addr = configuration.Entries[i].Address;
                    // Address is decimal text written as 3 bytes. Example: "65410" → 0xFF82 →
                    // "00ff82" → 00 FF 82. Text that is not a number throws, and the catch takes
                    // the two fixed entries off again, closes the bus and reports the failure as
                    // a failed block write does, through DeleteMemoryProzessFinish.
                    int tmp = Convert.ToInt32(configuration.Entries[i].Address, 10);
                    addr = Convert.ToString(tmp, 16);
                    while (addr.Length < 6)
                    {
                        addr = "0" + addr;
                    }
                    // Each entry becomes a 64-byte record: the address at 0, the number text at 3,
                    // the phone digits in 11 bytes at 25, TME_Code in 2 bytes at 36, the bus byte
                    // at 38 and 25 free bytes at 39. These are the offsets
                    // SaveConfigurationFromDCIP reads.
                    Position = this.FillDataArray(addr, Position, 3); //Last 3 byte Bytes

                    // One byte per character. A number text longer than 22 characters pushes the
                    // following fields of this record and of all later records.
                    s1 = Convert.ToString(configuration.Entries[i].COM_AEM_Number);
                    int k = 0;
                    for (; k < s1.Length; k++)
                    {
                        char ch = Convert.ToChar(s1.Substring(k, 1));
                        this._tmpbytes[Position++] = Convert.ToByte(ch);
                    }
                    for (; k <= 21; k++)
                    {
                        Position++;
                    }
                    s1 = configuration.Entries[i].Phonenumber;
                    string s2 = "";

                    // Phone characters become nibble digits. Example: "+4930" becomes "A4930", is
                    // padded below to "A4930F" and is written as A4 93 0F; the reader turns a into
                    // *, so it comes back as "*4930". Any other non-hex character makes
                    // Convert.ToByte throw and takes the catch path.
                    for (int j = 0; j < s1.Length; j++)
                    {
                        if (s1.Substring(j, 1) == "F")
                        {
                            s2 = s2 + "C";
                        }
                        else if (s1.Substring(j, 1) == "*")
                        {
                            s2 = s2 + "A";
                        }
                        else if (s1.Substring(j, 1) == "#")
                        {
                            s2 = s2 + "B";
                        }
                        else if (s1.Substring(j, 1) == "+")
                        {
                            s2 = s2 + "A";
                        }
                        else
                        {
                            s2 = s2 + s1.Substring(j, 1);
                        }
                    }

                    if (s2.Length % 2 == 1)
                    {
                        s2 = s2 + "F";
                    }
                    // An encoded number longer than 22 digits writes past the 11 bytes and shifts
                    // the later fields.
                    Position = this.FillDataArray(Convert.ToString(s2), Position, 11); //Last 11 byte Bytes

                    // TME_Code text is taken as hex digits: "0102" becomes 01 02, and an odd
                    // length gets a leading 0.
                    Position = this.FillDataArray(Convert.ToString(configuration.Entries[i].TME_Code), Position, 2);

                    // The bus is matched by its text: SUS gives 0x20, the localized "unbekannt"
                    // text gives 0x00, DCIP_SELF gives 0x40, and SCP or any other value gives
                    // 0x10.
                    s1 = Convert.ToString(configuration.Entries[i].ConnectedBus);
                    if (s1 == "SUS")
                    {
                        s1 = "20";
                    }
                    else if (s1 == GetText("unbekannt"))
                    {
                        s1 = "00";
                    }
                    else if (s1 == "DCIP_SELF")
                    {
                        s1 = "40";
                    }
                    else if (s1 == "SCP")
                    {
                        s1 = "10";
                    }
                    else
                    {
                        s1 = "10";
                    }

                    Position = this.FillDataArray(s1, Position, 1);
                    configuration.Entries[i].FreeConfiguration = "";
                    // FreeConfiguration is emptied just above, so its 25 bytes stay 0xFF in the
                    // image and the caller's entry is left empty.
                    Position = this.FillDataArray(Convert.ToString(configuration.Entries[i].FreeConfiguration), Position, 25);
                    if (i > 904)
                    {
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                exc.ToString();
                configuration.Entries.Remove(configuration.Entries.Count - 1);
                configuration.Entries.Remove(configuration.Entries.Count - 1);
                this._vabusTL.Close();
                if (this.DeleteMemoryProzessFinish != null)
                    this.DeleteMemoryProzessFinish(null, null);
                return;
            }

            s1 = Convert.ToString(configuration.Entries.Count);
            s1 = Convert.ToString(configuration.Entries.Count, 16);
            while (s1.Length < 4)
            {
                s1 = "0" + s1;
            }
            
            // The header is 14 bytes of 0xFF and then the record count, including the two fixed
            // entries, as four hex digits. Example: 5 user entries give 7, so "0007" puts 00 07 at
            // E1FE..E1FF, which are bytes 14 and 15 of the area.
            Position = 0xE1F0;
            for (int i = 0; i < 14; i++)
            {
                this._tmpbytes[Position++] = Convert.ToByte("FF", 16);
            }
            this._tmpbytes[Position++] = Convert.ToByte(s1.Substring(0, 2), 16);
            this._tmpbytes[Position++] = Convert.ToByte(s1.Substring(2, 2), 16);

            // Display texts start at E200, 0x10 into the area; each takes four lines of 20 bytes
            // (0x50), and SaveConfigurationFromDCIP reads back three texts.
            Position = 0xE200;
            for (int j = 0; j < configuration.Displaytexts.Count; j++)
            {
                Position = this.FillDisplayArray(Convert.ToString(configuration.Displaytexts[j].Lines[0]), Position, 19); //Last 20 byte Bytes
                Position = this.FillDisplayArray(Convert.ToString(configuration.Displaytexts[j].Lines[1]), Position, 19); //Last 20 byte Bytes
                Position = this.FillDisplayArray(Convert.ToString(configuration.Displaytexts[j].Lines[2]), Position, 19); //Last 20 byte Bytes
                Position = this.FillDisplayArray(Convert.ToString(configuration.Displaytexts[j].Lines[3]), Position, 19); //Last 20 byte Bytes
            }
            // Each IO with at least one function fills a slot in one of four groups of five
            // 0x50-byte slots: digital in at E300, digital out at E490, switch in at E620 and
            // switch out at E7B0. FillIoArray picks the slot from IO.Number; IOs without functions
            // leave their slot 0xFF.
            for (int j = 0; j < configuration.IOs.Count; j++)
            {
                if (configuration.IOs[j].IOType == DCIPIOType.digital)
                {
                    if (configuration.IOs[j].Direction == DCIPIODirection.input)
                    {
                        if (configuration.IOs[j].Functions.Count != 0)
                        {
                            Position = 0xE300; //Nr.01 digital in
                            Position = this.FillIoArray(configuration, j, Position);
                        }
                    }
                    else if (configuration.IOs[j].Direction == DCIPIODirection.output)
                    {
                        if (configuration.IOs[j].Functions.Count != 0)
                        {
                            Position = 0xE490; //Nr.01 digital out
                            Position = this.FillIoArray(configuration, j, Position);
                        }
                    }
                }
                else if (configuration.IOs[j].IOType == DCIPIOType.@switch)
                {
                    if (configuration.IOs[j].Direction == DCIPIODirection.input)
                    {
                        if (configuration.IOs[j].Functions.Count != 0)
                        {
                            Position = 0xE620; //Nr.01 switch in
                            Position = this.FillIoArray(configuration, j, Position);
                        }
                    }
                    else if (configuration.IOs[j].Direction == DCIPIODirection.output)
                    {
                        if (configuration.IOs[j].Functions.Count != 0)
                        {
                            Position = 0xE7B0; //Nr.01 switch out
                            Position = this.FillIoArray(configuration, j, Position);
                        }
                    }
                }
            }
            // This is set only after the IO records were built, so the address byte FillIoArray
            // wrote comes from the earlier value of _dcipaddress; the block writes use this new
            // value.
            this._dcipaddress = configuration.VabusAddress;
            DCIPGateway ret = new DCIPGateway();
            int k1 = 0;
            Position = 0xE1F0;
            // Copies exactly E1F0..E9EF (0x800 bytes) for the first block write. The entry records
            // stay in _tmpbytes until WriteDataBlockResultEvent copies them out after this block
            // succeeds.
            this._tmpbytes_1 = new byte[0x800];
            Position = 0xE1F0;
            for (; Position < 0xE9F0; Position++)
            {
                this._tmpbytes_1[k1++] = this._tmpbytes[Position]; //Zuweisung in _tmpbytes_1, da dynamisch und in Class beim Löschen und Schreiben zurgriffen wird.
            }
            configuration.Entries.Remove(configuration.Entries.Count - 1);
            configuration.Entries.Remove(configuration.Entries.Count - 1);
            // Aktiv was set to false at the start of this method, so the first block result is
            // taken as the area write.
            Thread WorkThread = new Thread(new ThreadStart(helperfkt_WriteDataBlock));
            WorkThread.Start();
        }

        /// <summary>
        /// Writes s1 as hex byte pairs at Position and returns the position after a field of
        /// AnzByte bytes; an odd length gets a leading 0, so "e" becomes 0E. Unused bytes of the
        /// field are skipped and keep their content, while a text longer than the field is written
        /// in full and the returned position moves past it. FillIoArray passes 0 to write just the
        /// text.
        /// </summary>
        private int FillDataArray(string s1, int Position, int AnzByte)
        {
            if (s1.Length % 2 == 1)
            {
                s1 = "0" + s1;
            }
            for (int i = 0; i < s1.Length; i += 2)
            {
                string tmp = s1.Substring(i, 2);
                this._tmpbytes[Position++] = Convert.ToByte(tmp, 16);
                AnzByte--;
            }
            while (AnzByte-- > 0)
            {
                Position++;
            }
            return Position;
        }
        /// <summary>
        /// Writes each character as one byte, then 0xFF up to index AnzByte, so a field is
        /// AnzByte+1 bytes long: "Hello" with 19 gives 5 bytes plus 15 bytes of 0xFF. Longer text
        /// is written in full with no padding, and Convert.ToByte throws for a character above 255.
        /// </summary>
        private int FillDisplayArray(string s1, int Position, int AnzByte)
        {
            int i = 0;
            for (; i < s1.Length; i++)
            {
                string tmp = s1.Substring(i, 1);
                this._tmpbytes[Position++] = Convert.ToByte(Convert.ToChar(tmp));
            }
            for (; i <= AnzByte; i++)
            {
                this._tmpbytes[Position++] = Convert.ToByte("FF", 16);
            }

            return Position;
        }
        /// <summary>
        /// Writes one record per function, one after the other, into the slot of IO Number 1..5,
        /// each slot 0x50 bytes. A record starts with 0x40 and its function's type: 00 for
        /// call_door_unit, 01 for release.
        /// </summary>
        private int FillIoArray(DCIPGateway configuration, int i, int iPosition)
        {
            string s1 = "";
            // Number 1..5 picks the slot; for example, switch out Number 3 gives E7B0 + 2 × 0x50 =
            // E850.
            iPosition = iPosition + ((configuration.IOs[i].Number - 1) * 0x50);//-1 weil nummer 1 bis 5
            for (int j = 0; j < configuration.IOs[i].Functions.Count; j++)
            {
                string tmp = configuration.IOs[i].Functions[j].Parameter;
                // A function with an empty Parameter writes nothing.
                if (tmp != "")
                {
                    int tmp_byte = 0;
                    // For release_callandotherunits only the leading 40 and the type byte are
                    // written; the number parsed below is not stored.
                    iPosition = this.FillDataArray("40", iPosition, 0);
                    if (configuration.IOs[i].Functions[j].FunctionType == DCIPIOFunctionType.call_door_unit)
                    {
                        s1 = "00";
                    }
                    else if (configuration.IOs[i].Functions[j].FunctionType == DCIPIOFunctionType.release_callandotherunits)
                    {
                        s1 = "01";
                    }
                    iPosition = this.FillDataArray(s1, iPosition, 0);
                    s1 = "";

                    // The first six characters of Parameter are read as decimal and turned into
                    // six hex digits: "000123" gives 123, then "00007b", then 00 00 7B. A
                    // Parameter shorter than six characters makes Substring throw, and since this
                    // runs outside the try block of WriteConfigurationToDCIP, the exception
                    // reaches its caller.
                    long tmp1 = Convert.ToInt64(tmp.Substring(0, 6), 10);
                    s1 = Convert.ToString(tmp1, 16);
                    while (s1.Length < 6)
                    {
                        s1 = "0" + s1;
                    }
                    if (configuration.IOs[i].Functions[j].FunctionType == DCIPIOFunctionType.call_door_unit)
                    {
                        int len = s1.Length;
                        tmp_byte = 14;//Default für DCIP
                        // A call record is 13 bytes: 40, 00, 0E, three address bytes, 00, FF, the
                        // bus address, then 00 08 10 20.
                        iPosition = this.FillDataArray(Convert.ToString(tmp_byte, 16), iPosition, 0); //Aufladung der ersten Rufadresse
                        for (int k = 6 - len; len <= k; len += 2)
                            iPosition = this.FillDataArray("00", iPosition, 0);

                        tmp_byte = 0;
                        for (; tmp_byte < s1.Length; tmp_byte += 2)
                        {
                            this._tmpbytes[iPosition++] = Convert.ToByte(s1.Substring(tmp_byte, 2), 16);
                        }
                        iPosition = this.FillDataArray("00", iPosition, 0); //Default für DCIP
                        iPosition = this.FillDataArray("FF", iPosition, 0); //Default für DCIP
                        // Written as hex text, so 0xD1 gives "d1" and then the byte D1; small
                        // addresses get a leading 0.
                        iPosition = this.FillDataArray(Convert.ToString(this._dcipaddress, 16), iPosition, 0); //Dcip Switch wird mit registrier. Addresse beschrieben!
                        iPosition = this.FillDataArray("00", iPosition, 0);//Default für DCIP
                        iPosition = this.FillDataArray("08", iPosition, 0);//Default für DCIP
                        iPosition = this.FillDataArray("10", iPosition, 0);//Default für DCIP
                        s1 = "20";
                        iPosition = this.FillDataArray(s1, iPosition, 0);
                    }
                }
            }
            // A single 0xFF closes the slot's records, then 78 bytes are skipped. Six call records
            // (78 bytes) plus this byte take 79 of the 80 bytes, so a seventh runs into the next
            // slot.
            iPosition = this.FillDataArray("FF", iPosition, 79);
            return iPosition;
        }
        /// <summary>
        /// Puts the device into configuration mode and starts the two-block read on a worker
        /// thread. The returned gateway is always empty; the read one comes through
        /// ReadConfigurationProcessFinish and progress through ReadConfigurationProcessUpdate.
        /// </summary>
        public DCIPGateway ReadConfigurationFromDCIP(byte dcipaddress)
        {
            this.Aktiv = false;
            this._dcipaddress = dcipaddress;
            DCIPGateway tmp = new DCIPGateway();
            for (int i = 0; i < 3; i++)
            {
                vabusTL1.StartConfigurationMode(0xff);
                for (int j = 0; j < 25; j++)
                {
                    Thread.Sleep(1);
                }
            }
            Thread WorkThread = new Thread(new ThreadStart(helperfkt_ReadMemory));
            WorkThread.Start();
            return tmp;
        }

        #region Thread helper functions
        #region ReadDeviceStatusInfo
        /// <summary>
        /// Sends a status query with _tmpbytes[0] as its second argument, after values above 2 are
        /// turned into 1.
        /// </summary>
        private void helperfkt_ReadDeviceStatusInfo()
        {
            vabusTL1.MaximumWaitTimeForRequest = 2;
            if (this._tmpbytes[0] > 2) { this._tmpbytes[0] = 1; }
            vabusTL1.GetStatusOfAddress(this._dcipaddress, this._tmpbytes[0]);

            Thread.CurrentThread.Abort();
        }
        #endregion

        #region ReadDeviceStatus
        /// <summary>
        /// Clears GetStatusInfo before querying, so StatusOfAddressResultEvent only reports an
        /// address.
        /// </summary>
        private void helperfkt_ReadDeviceStatus()
        {
            this.GetStatusInfo = 0;
            vabusTL1.MaximumWaitTimeForRequest = 2;
            vabusTL1.GetStatusOfAddress(this._dcipaddress);

            Thread.CurrentThread.Abort();
        }
        #endregion
        #region ReadMemory
        /// <summary>
        /// First read phase: 1872 bytes from 03 E1 F0. This covers the header, the display texts
        /// and the four IO groups, which end at 0x110 + 4 × 0x190 = 0x750 = 1872.
        /// </summary>
        private void helperfkt_ReadMemory()
        {
            this.GetStatusInfo = 0;
            vabusTL1.MaximumWaitTimeForRequest = 6;
            byte[] read_block_start = new byte[3];
            read_block_start[0] = 0x03;
            read_block_start[1] = 0xE1;
            read_block_start[2] = 0xF0;
            vabusTL1.ReadDataBlock(this._dcipaddress, read_block_start, 1872);

            Thread.CurrentThread.Abort();
        }
        #endregion
        #region ReadMemoryBlock
        /// <summary>
        /// Second read phase, started from ReadDataBlockResultEvent once the first block is in. Its
        /// length is the record count from bytes 14 and 15 of that block times 64, computed as hi ×
        /// 0x4000 + lo × 0x40, so 00 07 gives 448 bytes.
        /// </summary>
        private void helperfkt_ReadMemoryBlock()
        {
            this.GetStatusInfo = 0;
            vabusTL1.MaximumWaitTimeForRequest = 6;
            byte[] read_block_start = new byte[3];
            read_block_start[0] = 0x03;
            read_block_start[1] = 0x00;
            read_block_start[2] = 0x00;
            // An all-0xFF count gives 255 × 0x4000 + 255 × 0x40 = 4194240, which is above 58000,
            // so only 16 bytes are read. 906 records, the most the writer encodes, give 57984 and
            // still pass.
            UInt32 lengh = Convert.ToUInt32(vabusTL1.ReadDataBlockValues[14]) * 0x4000;
            lengh = lengh + (Convert.ToUInt32(vabusTL1.ReadDataBlockValues[15]) * 0x40);
            //Sperrung Anfang
            if (lengh > 58000)
            {
                //Der Request-Antwortblock-Anforderung der MCU-Firmware 'WK4'v10x.S19' enthält einen Fehler welcher eine Übertragung mit der Länge 0 FFFF Erzeugt.
                //Der Tester soll so eingestellt werden das er die 'WK4'v10x.S19' Datei überhaupt nicht prüft.(daher eine Prüfung hier festverankert)
                lengh = 16;
            }
            //Sperrung Ende
            vabusTL1.ReadDataBlock(this._dcipaddress, read_block_start, lengh);

            Thread.CurrentThread.Abort();
        }
        #endregion
        #region Delete
        /// <summary>
        /// Deletes memory with one fixed command set and a wait of 12; DeleteMemoryResultEvent
        /// reports the end. SetDCIPAddress starts it.
        /// </summary>
        public void helperfkt_Delete()
        {
            this.GetStatusInfo = 0;

            byte[] _command_code = new Byte[4] { 0x04, 0x05, 0x06, 0x07 };
            vabusTL1.MaximumWaitTimeForRequest = 12;
            vabusTL1.DeleteMemory(this._dcipaddress, _command_code);
        }
        /// <summary>
        /// Same as helperfkt_Delete, but with another command set and a wait of 6; Delete_Firmware
        /// starts it.
        /// </summary>
        public void helperfkt_Delete_Firmware()
        {
            byte[] _command_code = new Byte[4] { 0x00, 0x01, 0x02, 0x03 };
            vabusTL1.MaximumWaitTimeForRequest = 6;
            vabusTL1.DeleteMemory(this._dcipaddress, _command_code);
        }
        #endregion
        #region DoSystemCheck
        /// <summary>
        /// Without USB the result arrives through vabusTL1_SystemCheckResultEvent. With USB there
        /// are up to three exchanges. A first reply longer than 50 bytes falls back to
        /// DoSystemCheck. A failed exchange ends the check with SystemCheckResultFinish.
        /// </summary>
        public void helperfkt_DoSystemCheck()
        {
            if (this._usbInterfaceAktiv.Equals(false))
            {
                //this._usbInterfaceAktiv == false
                vabusTL1.DoSystemCheck(this._dcipaddress, 0xFF);
            }
            else
            {
                //this._usbInterfaceAktiv == true
                byte[] _command_code = new Byte[1] { 0xFF };
                SendAndReceiveReturn tmpRet = new SendAndReceiveReturn();
                // First exchange: a one-byte FF payload sent with 0x06 and 0xF0 and a wait of
                // 20000; bytes 3 and 4 of its reply feed the second request.
                tmpRet = vabusTL1.TransmitDataAndWaitForReceive(this._dcipaddress, 0x06, 0xF0, _command_code, 20000);
                if ((tmpRet.SendStatus == 0) && (tmpRet.ReceiveStatus == 0))
                {
                    if (tmpRet.ReceiveTelebytes.Length > 50)
                    {
                        vabusTL1.DoSystemCheck(this._dcipaddress, 0xFF);
                    }
                    else
                    {
                        // Second request: FF FF FE 02 followed by bytes 3 and 4 of the first
                        // reply. It counts as passed only if its reply has 02 at byte 3.
                        _command_code = new Byte[6] { 0xFF, 0xFF, 0xFE, 0x02, tmpRet.ReceiveTelebytes[3], tmpRet.ReceiveTelebytes[4] };
                        tmpRet = vabusTL1.TransmitDataAndWaitForReceive(this._dcipaddress, 0x04, 0xF0, _command_code, 20000);
                        if ((tmpRet.SendStatus == 0) && (tmpRet.ReceiveStatus == 0) && (tmpRet.ReceiveTelebytes[3] == 0x02))
                        {
                            _command_code = new Byte[1] { 0xFF };
                            tmpRet = vabusTL1.TransmitDataAndWaitForReceive(this._dcipaddress, 0x06, 0xF0, _command_code, 20000);
                            if ((tmpRet.SendStatus == 0) && (tmpRet.ReceiveStatus == 0))
                            {
                                // The third reply passes when bytes 3 and 4 are both 0; otherwise
                                // a message box is shown first. Both endings raise
                                // SystemCheckResultFinish with null data.
                                if ((tmpRet.ReceiveTelebytes[3] == 0) && (tmpRet.ReceiveTelebytes[4] == 0))
                                {
                                    this.OnSystemCheckResultFinish(new ProgressFinishedEventArgs(null));
                                }
                                else
                                {
                                    MessageBox.Show(this, "   Error   ", "Vabus32", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    _command_code = new Byte[1] { 0xFF };
                                    this.OnSystemCheckResultFinish(new ProgressFinishedEventArgs(null));
                                }
                            }
                            else
                            {
                                _command_code = new Byte[1] { 0xFF };
                                this.OnSystemCheckResultFinish(new ProgressFinishedEventArgs(null));
                            }
                        }
                        else
                        {
                            this.OnSystemCheckResultFinish(new ProgressFinishedEventArgs(null));
                        }
                    }
                }
                else
                {
                    _command_code = new Byte[1] { 0xFF };
                    this.OnSystemCheckResultFinish(new ProgressFinishedEventArgs(null));
                }
            }
        }
        #endregion

        #region WriteDataBlock

        /// <summary>
        /// First write phase: the 0x800-byte area in _tmpbytes_1 goes to 03 E1 F0, and its result
        /// reaches WriteDataBlockResultEvent while Aktiv is false.
        /// </summary>
        public void helperfkt_WriteDataBlock()
        {
            this.GetStatusInfo = 0;
            vabusTL1.MaximumWaitTimeForRequest = 6;
            byte[] write_block_start = new byte[3];
            write_block_start[0] = 0x03;
            write_block_start[1] = 0xE1;
            write_block_start[2] = 0xF0;
            vabusTL1.WriteDataBlock(this._dcipaddress, write_block_start, _tmpbytes_1);
            Thread.CurrentThread.Abort();
        }
        /// <summary>
        /// Second write phase, started by WriteDataBlockResultEvent: the entry records in
        /// _tmpbytes_1 go to 03 00 00, the two unset address bytes being 0.
        /// </summary>
        private void helperfkt_WriteDataBlock_1()
        {
            this.GetStatusInfo = 0;
            vabusTL1.MaximumWaitTimeForRequest = 6;
            byte[] write_block_start = new byte[3];
            write_block_start[0] = 0x03;
            vabusTL1.WriteDataBlock(this._dcipaddress, write_block_start, _tmpbytes_1);
        }

        /// <summary>
        /// Writes the code block prepared by WriteFirmware or WriteChkSum, then reads wbResValue at
        /// most twice, 100 ms apart. A 0 breaks out of the loop; a value other than 0 and -1 is
        /// reset to 0 and the method returns; -1 is left as it is and the method returns after the
        /// second read. The field starts at 0 and is reset to 0, so a result that has not yet
        /// arrived reads as 0.
        /// </summary>
        public void helperfkt_WriteCodeBlock()
        {
            this.GetStatusInfo = 0;
            vabusTL1.WriteDataBlock(this._dcipaddress, this.BlockStartAdress, _tmpbytes, 2500);
            for (int i = 0; i <= 1; i++)
            {
                Thread.Sleep(100);
                if (this.wbResValue == 0)
                {
                    this.wbResValue = 0;
                    break;
                }
                else if (this.wbResValue != -1)
                {
                    this.wbResValue = 0;
                    return;
                }
            }
            if (this.wbResValue == -1)
            {
                return;
            }
            Thread.CurrentThread.Abort();
        }

        #endregion

        #endregion

        #region ReadMemory
        /// <summary>
        /// Builds the gateway from the two read blocks: entry records come from
        /// vabusTL1.ReadDataBlockValues (the second block), while the count, display texts and IOs
        /// come from the copy of the first block in _tmpbytes.
        /// </summary>
        public DCIPGateway SaveConfigurationFromDCIP(DCIPGateway configuration, byte[] tmpbytes)
        {
            string s1 = "";
            string s2 = "";
            string s3 = "";
            int i;
            int Position = 0;
            long adr = 0;
            int disp_AnzOfLines = 0;
            // A count of 0 is read as three records.
            if ((disp_AnzOfLines = ((this._tmpbytes[14] * 256) + this._tmpbytes[15])) == 0)
            {
                disp_AnzOfLines = 3;
            }
            for (int k = 0x0; k < disp_AnzOfLines; k++)
            {
                // Records are 0x40 apart; a record that starts beyond the received data is
                // skipped.
                Position = k * 0x40;//k*0x40 = Teilnehmmer

                if (vabusTL1.ReadDataBlockValues.Length > Position)
                {
                    //3 Byte Adresse als Dezimalstring, mit '0' auf 6 Stellen aufgefüllt
                    if (vabusTL1.ReadDataBlockValues.Length > 0)
                    {
                        adr = (vabusTL1.ReadDataBlockValues[Position++] * 0x10000);
                        adr = adr + (vabusTL1.ReadDataBlockValues[Position++] * 0x100);
                        adr = adr + (vabusTL1.ReadDataBlockValues[Position++]);
                        s2 = Convert.ToString(adr);
                    }
                    while (s2.Length < 6)
                    {
                        s2 = "0" + s2;
                    }
                    // An address read as 00 FF 82 becomes 65410 and then "065410". Address 0xFFD1
                    // and the two fixed addresses 65410 and 65411 that WriteConfigurationToDCIP
                    // adds are not turned into entries.
                    if (adr != 0xFFD1) //Tabula Rasa
                    {
                        if ((adr != 65410) && (adr != 65411))
                        {
                            DCIPEntry entry = new DCIPEntry();
                            entry.Address = s2;

                            s2 = "";
                            i = 0;
                            if (vabusTL1.ReadDataBlockValues.Length > 0)
                            {
                                while ((i++ < 15) && (this.vabusTL1.ReadDataBlockValues[Position] != 0xff))
                                {
                                    // The digits '0'..'9' (48..57) are turned into their digit,
                                    // every other byte into its character. Example: 0x35 → "5",
                                    // 0x2D → "-". Reading stops at 0xFF or after 15 characters.
                                    if (this.vabusTL1.ReadDataBlockValues[Position] >= 48 && this.vabusTL1.ReadDataBlockValues[Position] < 58)
                                    {
                                        s2 = s2 + Convert.ToString(this.vabusTL1.ReadDataBlockValues[Position++] - 48, 16);
                                    }
                                    else
                                    {
                                        s2 = s2 + Convert.ToString(Convert.ToChar(this.vabusTL1.ReadDataBlockValues[Position++]));
                                    }
                                }
                                entry.COM_AEM_Number = s2;

                                // The remaining fields are read at the fixed offsets 25, 36, 38
                                // and 39 of the writer's layout, whatever length the number text
                                // had.
                                Position = (k * 0x40) + 25;
                                s2 = "";
                                i = 0;
                                if (vabusTL1.ReadDataBlockValues.Length > Position)
                                {
                                    // Reads up to 16 bytes or until the first 0xFF, each as two
                                    // lowercase hex digits, with c turned into F, b into # and a
                                    // into *. A final "f" pad is dropped, so 12 3F gives "123f"
                                    // and then "123".
                                    while ((i++ < 16) && (this.vabusTL1.ReadDataBlockValues[Position] != 0xff))
                                    {
                                        s3 = Convert.ToString(this.vabusTL1.ReadDataBlockValues[Position++], 16);
                                        while (s3.Length < 2)
                                        {
                                            s3 = "0" + s3;
                                        }
                                        for (int j = 0; j < s3.Length; j++)
                                        {
                                            if (s3.Substring(j, 1) == "c")
                                            {
                                                s2 = s2 + "F";
                                            }
                                            else if (s3.Substring(j, 1) == "b")
                                            {
                                                s2 = s2 + "#";
                                            }
                                            else if (s3.Substring(j, 1) == "a")
                                            {
                                                s2 = s2 + "*";
                                            }
                                            else
                                            {
                                                s2 = s2 + s3.Substring(j, 1);
                                            }
                                        }
                                    }

                                    if (s2.Length > 0)
                                    {
                                        if (s2.Substring(s2.Length - 1, 1).Equals("f"))
                                        {
                                            s2 = s2.Substring(0, s2.Length - 1);
                                        }
                                    }
                                    entry.Phonenumber = s2;

                                    Position = (k * 0x40) + 36;
                                    s2 = "";
                                    i = 0;
                                    // Up to two bytes, each as two hex digits, so 01 02 gives
                                    // "0102".
                                    while ((i++ < 2) && (this.vabusTL1.ReadDataBlockValues[Position] != 0xff))
                                    {
                                        s3 = Convert.ToString(this.vabusTL1.ReadDataBlockValues[Position++], 16);
                                        while (s3.Length < 2)
                                        {
                                            s3 = "0" + s3;
                                        }
                                        s2 = s2 + s3;
                                    }
                                    entry.TME_Code = s2;

                                    Position = (k * 0x40) + 38;
                                    // A bus byte that is not a defined DCIPDestination value
                                    // becomes SCP.
                                    if (System.Enum.IsDefined(typeof(DCIPDestination), this.vabusTL1.ReadDataBlockValues[Position]))
                                    {
                                        entry.ConnectedBus = (DCIPDestination)this.vabusTL1.ReadDataBlockValues[Position];
                                    }
                                    else
                                    {
                                        entry.ConnectedBus = DCIPDestination.SCP;
                                    }
                                    Position = (k * 0x40) + 39;
                                    s2 = "";
                                    i = 0;
                                    // Up to 24 bytes, each as hex without a leading zero, so 05 1A
                                    // gives "51a".
                                    while ((i++ < 24) && (this.vabusTL1.ReadDataBlockValues[Position] != 0xff))
                                    {
                                        s2 = s2 + Convert.ToString(this.vabusTL1.ReadDataBlockValues[Position++], 16);
                                    }
                                    entry.FreeConfiguration = s2;

                                    configuration.Entries.Add(entry);
                                }
                            }
                        }
                    }
                }
            }
            // Exactly three display texts are read, and each one's type is its index 0..2.
            for (int k = 0; k < 3; k++)
            {
                DCIPDisplaytext text = new DCIPDisplaytext();
                for (i = 0; i < 4; i++)
                {
                    Position = 0x10 + (k * 0x50) + (i * 0x14); //16 ist Startadresse
                    s2 = FillDisplaytext(Position);
                    text.Lines[i] = s2;
                }
                text.DisplaytextType = (DCIPDisplaytextType)k;
                configuration.Displaytexts.Add(text);
            }


            // Four groups of five slots at the writer's offsets relative to E1F0; the two flags
            // set output direction and switch type.
            for (i = 0; i < 5; i++)// Rufeingänge = digital Input
            {
                Position = 0x110 + (i * 0x50); //0x110 ist Anfang Byte 272
                FillIOs(configuration, this._tmpbytes, i, Position, false, false);
            }
            for (i = 0; i < 5; i++)//Basis Ausgänge = digital Ausgang
            {
                Position = 0x2A0 + (i * 0x50);
                FillIOs(configuration, this._tmpbytes, i, Position, true, false);
            }
            for (i = 0; i < 5; i++) //Schaltereingänge = switch Input
            {
                Position = 0x430 + (i * 0x50);
                FillIOs(configuration, this._tmpbytes, i, Position, false, true);
            }
            for (i = 0; i < 5; i++)//Zusatzausgänge = switch Ausgang
            {
                Position = 0x5C0 + (i * 0x50);
                FillIOs(configuration, this._tmpbytes, i, Position, true, true);
            }
            return configuration;
        }
        private string FillDisplaytext(int Position)
        {
            string s1 = "";
            int i = 0;
            // Reads up to 20 characters, stopping at a 0 or 0xFF byte.
            while ((i++ < 20) && (this._tmpbytes[Position] != 0) && (this._tmpbytes[Position] != 0xff))
            {
                s1 = s1 + Convert.ToString(Convert.ToChar(this._tmpbytes[Position++]));
            }
            return s1;
        }
        /// <summary>
        /// Parses the records of one slot until a 0xFF byte; each record becomes its own DCIPIO
        /// with one function and Number i + 1, so an IO with several functions comes back as
        /// several DCIPIO objects. The flag Direction selects output and the flag Output selects
        /// the switch type. A slot that starts with 0xFF adds nothing.
        /// </summary>
        public void FillIOs(DCIPGateway configuration, byte[] tmpbytes, int i, int iPosition, bool Direction, bool Output)
        {
            if (this._tmpbytes[iPosition] != 0xff)
            {
                do
                {
                    if (iPosition + 3 < this._tmpbytes.Length)
                    {
                        DCIPIO tmpIO = new DCIPIO();
                        DCIPIOFunction tmpFunc = new DCIPIOFunction();
                        tmpIO.Number = i + 1;
                        // First byte: 0 or 1 gives DCIP_SELF and 2 gives SCP; any other value
                        // leaves Destination as constructed.
                        string tmp = Convert.ToString(tmpbytes[iPosition++]);
                        if (tmp == "0")
                        {
                            tmpFunc.Destination = DCIPDestination.DCIP_SELF;
                        }
                        else if (tmp == "1")
                        {
                            tmpFunc.Destination = DCIPDestination.DCIP_SELF;
                        }
                        else if (tmp == "2")
                        {
                            tmpFunc.Destination = DCIPDestination.SCP;
                        }

                        // Second byte: 0 gives call_door_unit and 1 gives
                        // release_callandotherunits; other values leave FunctionType unchanged.
                        tmp = Convert.ToString(tmpbytes[iPosition++]);
                        if (tmp == "0")
                        {
                            tmpFunc.FunctionType = DCIPIOFunctionType.call_door_unit;
                        }
                        else if (tmp == "1")
                        {
                            tmpFunc.FunctionType = DCIPIOFunctionType.release_callandotherunits;
                        }
                        if (iPosition >= tmpbytes.Length)
                        {
                            return;
                        }
                        // The third byte j is a length. A call record reads three address bytes as
                        // six-digit decimal text (00 00 7B gives "000123") and then skips j − 4
                        // more bytes, so j = 0x0E moves 13 bytes past it; for other types j bytes
                        // are skipped.
                        int j = tmpbytes[iPosition++]; //sonderzeichen möglich(0xff)
                        tmp = "";
                        int k = 0;
                        if (tmpFunc.FunctionType.Equals(DCIPIOFunctionType.call_door_unit))
                        {
                            if ((iPosition + 4) < tmpbytes.Length)
                            {
                                string tmp2 = "";
                                long tmp1 = tmpbytes[iPosition++] * 0x10000;
                                tmp1 = tmp1 + (tmpbytes[iPosition++] * 0x100);
                                tmp1 = tmp1 + (tmpbytes[iPosition++]);
                                tmp2 = Convert.ToString(tmp1);
                                while (tmp2.Length < 6)
                                {
                                    tmp2 = "0" + tmp2;
                                }
                                tmpFunc.Parameter = tmp2;
                            }
                            k = k + 4;
                        }
                        while (k++ < j)
                        {
                            iPosition++;
                        }
                        tmpIO.Direction = DCIPIODirection.input;
                        if (Direction == true)
                        {
                            tmpIO.Direction = DCIPIODirection.output;
                        }
                        tmpIO.IOType = DCIPIOType.digital;
                        if (Output == true)
                        {
                            tmpIO.IOType = DCIPIOType.@switch;
                        }
                        tmpIO.Functions.Add(tmpFunc);
                        configuration.IOs.Add(tmpIO);
                        if (iPosition >= tmpbytes.Length)
                        {
                            iPosition = 0;
                            return;
                        }
                    }
                } while ((tmpbytes[iPosition] != 0xff));
            }
        }
        #endregion
        #region events read write delete systemcheck

        /// <summary>
        /// Handles both read phases. With Aktiv false, the 0x800-area block is copied and the
        /// record read starts; with Aktiv true, the records are parsed, configuration mode is left,
        /// ReadConfigurationProcessFinish is raised and the bus is closed. When StopTransmission is
        /// set, configuration mode is left and the bus is closed without any event.
        /// </summary>
        private void ReadDataBlockResultEvent(object sender, StatusChangedEventArgs e)
        {
            if(!this.StopTransmission)
            {
                if (false == this.Aktiv)
                {
                    int helper = 0;
                    for (int i = 0; i < vabusTL1.ReadDataBlockValues.Length; i++)
                    {
                        // The copy is needed because SaveConfigurationFromDCIP later reads the
                        // count, texts and IOs from _tmpbytes, while ReadDataBlockValues by then
                        // holds the records.
                        this._tmpbytes[helper++] = vabusTL1.ReadDataBlockValues[i];
                    }
                    this.Aktiv = true;

                    Thread WorkThread = new Thread(new ThreadStart(helperfkt_ReadMemoryBlock));
                    WorkThread.Start();
                }
                else
                {
                    DCIPGateway tmp = new DCIPGateway();
                    tmp = SaveConfigurationFromDCIP(tmp, vabusTL1.ReadDataBlockValues);
                    // frmMain finds the read gateway in its collection by this address.
                    tmp.VabusAddress = this._dcipaddress;
                    this.Aktiv = false;

                    for (int i = 0; i < 3; i++)
                    {
                        vabusTL1.StopConfigurationMode(0xff);
                        for (int j = 0; j < 25; j++)
                        {
                            Thread.Sleep(1);
                        }
                    }
                    OnReadConfigurationProcessFinish(new ProgressFinishedEventArgs(tmp));
                    vabusTL1.Close();
                }
            }else{
                this.Aktiv = false;

                for (int i = 0; i < 3; i++)
                {
                    vabusTL1.StopConfigurationMode(0xff);
                    for (int j = 0; j < 25; j++)
                    {
                        Thread.Sleep(1);
                    }
                }
                vabusTL1.Close();
                vabusTL1.Close();
            }
        }

        /// <summary>
        /// Forwards the read percentage; after a stop it resets the phase flag and closes the bus
        /// instead.
        /// </summary>
        private void ReadDataBlockProgressEvent(object sender, ProgressVChangedEventArgs e)
        {
            if (false == this.StopTransmission)
            {
                this.OnReadConfigurationProcessUpdate(new ProgressChangedEventArgs(e.Percent));
            }
            else
            {
                this.Aktiv = false;
                vabusTL1.Close();
            }
        }

        /// <summary>
        /// During a firmware update no write progress is forwarded.
        /// </summary>
        private void WriteDataBlockProgressEvent(object sender, ProgressVChangedEventArgs e)
        {
            if(this.FirmwareUpdate.Equals(false))
            {//Default
            if (false == this.StopTransmission)
            {
                this.OnWriteConfigurationProcessUpdate(new ProgressChangedEventArgs(e.Percent));
            }
            else
            {
                this.Aktiv = false;
                vabusTL1.Close();
            }
            }
        }

        private void WriteDataBlockResultEvent(object sender, StatusChangedEventArgs e)
        {
            // Stored first so helperfkt_WriteCodeBlock sees every result code.
            this.wbResValue = e.Result;
            // Only 0 and 0xF003 lead anywhere; other codes just update wbResValue. During a
            // firmware update both raise WriteConfigurationProcessFinish with an empty gateway. In
            // a configuration write, 0 advances the phases, while 0xF003 shows an error with the
            // code in hex ("f003"), raises DeleteMemoryProzessFinish with nulls, leaves
            // configuration mode and closes the bus.
            if (e.Result.ToString() == "0" || e.Result == 0xF003)
            {
                if (this.FirmwareUpdate.Equals(false))
                {//Default
                    if (e.Result.ToString() == "0")
                    {
                        if (false == this.StopTransmission)
                        {
                            if (false == this.Aktiv)
                            {
                                // The count comes from bytes 14 and 15 of the area just written;
                                // for example, 00 07 gives 7 × 64 = 448 record bytes copied from
                                // the start of _tmpbytes.
                                int AnzofLogs = _tmpbytes_1[14] * 256;
                                AnzofLogs = AnzofLogs + _tmpbytes_1[15];
                                this._tmpbytes_1 = new Byte[AnzofLogs * 64];
                                int tmp;
                                for (tmp = 0; tmp < AnzofLogs * 64; tmp++) //mit 0xff auffüllen
                                {
                                    this._tmpbytes_1[tmp] = 0xff;
                                }
                                // A count of 0xFFFF leaves a buffer of 0xFFFF × 64 bytes, all
                                // 0xFF, with nothing copied into it.
                                if (AnzofLogs == 0xffff)
                                {
                                    AnzofLogs = 0;
                                }
                                for (tmp = 0; tmp < AnzofLogs * 64; tmp++)
                                {
                                    this._tmpbytes_1[tmp] = this._tmpbytes[tmp];
                                }
                                this.Aktiv = true;

                                // Aktiv is set before the thread starts, so the next result is
                                // taken as the record write.
                                Thread WorkThread = new Thread(new ThreadStart(helperfkt_WriteDataBlock_1));
                                WorkThread.Start();
                            }
                            else
                            {

                                for (int i = 0; i < 3; i++)
                                {
                                    vabusTL1.StopConfigurationMode(0xff);
                                    for (int j = 0; j < 25; j++)
                                    {
                                        Thread.Sleep(1);
                                    }
                                }
                                this.Aktiv = false;
                                OnWriteConfigurationProcessFinish(new ProgressFinishedEventArgs(null));
                                vabusTL1.Close();
                            }
                        }
                        else
                        {
                            this.Aktiv = false;
                            vabusTL1.Close();
                        }
                    }
                    else//writeFail
                    {
                        MessageBox.Show(this, GetText("Error_00") + Convert.ToString(e.Result, 16), GetText("Error_01"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        if (this.DeleteMemoryProzessFinish != null)
                            this.DeleteMemoryProzessFinish(null, null);
                        for (int i = 0; i < 3; i++)
                        {
                            vabusTL1.StopConfigurationMode(0xff);
                            for (int j = 0; j < 25; j++)
                            {
                                Thread.Sleep(1);
                            }
                        }
                        vabusTL1.Close();
                    }
                }
                else
                {
                    DCIPGateway tmp = new DCIPGateway();
                    this.OnWriteConfigurationProcessFinish(new ProgressFinishedEventArgs(tmp));
                }
            }
        }

        /// <summary>
        /// Raised for every delete result; the result code is not passed on.
        /// </summary>
        private void DeleteMemoryResultEvent(object sender, StatusChangedEventArgs e)
        {
            this.OnDeleteMemoryProcessFinish(new ProgressFinishedEventArgs(null));
        }

        /// <summary>
        /// Broadcast status progress is reported through the same event as configuration read
        /// progress.
        /// </summary>
        private void StatusOfAddressProgressEvent(object sender, ProgressVChangedEventArgs e)
        {
            this.OnReadConfigurationProcessUpdate(new ProgressChangedEventArgs(e.Percent));
        }

        /// <summary>
        /// Interprets status replies: each element of DeviceStatus is read as text with the bus
        /// address in characters 4 and 5. Without status data, or with GetStatusInfo at 0, only the
        /// first element's address is reported through ReadStatusProcessFinish, and it is 0 when
        /// DeviceStatus is null.
        /// </summary>
        private void StatusOfAddressResultEvent(object sender, StatusChangedEventArgs e)
        {
            bool DCIPFound = false;

            string s1 = "";

            if ((this.vabusTL1.DeviceStatus != null) && (vabusTL1.DeviceStatus.Length > 0) && (this.GetStatusInfo != 0))
            {
                string status = "";
                string name = "";
                int position = 0;
                int tmp = 0;
                byte busAddress = 0;
                DCIPGateway tmppage = new DCIPGateway();
                status = vabusTL1.DeviceStatus[0].ToString();

                for (tmp = 0; tmp < vabusTL1.DeviceStatus.Length; tmp++)
                {
                    status = vabusTL1.DeviceStatus[tmp].ToString();

                    s1 = "0x" + status.Substring(4, 2).ToLower();
                    busAddress = Convert.ToByte(s1, 16);
                    // A device matches at 0x82, or when all bits of 0xD0 are set: 0xD1 & 0xD0 =
                    // 0xD0 matches, while 0x91 & 0xD0 = 0x90 does not.
                    if (busAddress == 0x82 || (busAddress & 0xd0) == 0xd0)
                    {
                        DCIPFound = true;

                        if (position == vabusTL1.DeviceStatus.Length)
                        {
                            this.OnReadStatusProcessFinish(new ProgressFinishedEventArgs(tmppage));
                            return;
                        }

                        // The name is built from index 12 on: each step turns two hex digits into
                        // a character and skips the third character, so "41 42 " yields "AB";
                        // codes of 25 or less are dropped.
                        position = 12;
                        name = "";
                        do
                        {
                            s1 = Convert.ToString(Convert.ToChar(Convert.ToInt32(status[position++].ToString() + status[position++].ToString(), 16)));
                            if (s1[0] > 25)//25 Kleiner als unviersell ausgewählt wird, Größer als global
                                name = name + Convert.ToString(s1);
                            position = position + 1;//neu da jede 2. stelle mit 0x0001 befüllt wird a7 0001 ff 0001 ff
                        } while (position < status.Length);
                        // An empty buffer, as WriteFirmware leaves for a four-byte input, is
                        // replaced so byte 0 can be read; the new buffer has 0 there.
                        if (this._tmpbytes.Length == 0)
                        {
                            this._tmpbytes = new Byte[10];
                        }
                        // Kind 1 reports the matching device's type and kind 2 its version, and
                        // the loop then goes on to the next element; any other kind reports the
                        // first element's address and stops.
                        if (this._tmpbytes[0] == 0x01)
                        {
                            tmppage.DeviceType = name;
                            tmppage.objVabusAddress = busAddress;
                            this.OnReadStatusProcessFinishInfoDCIP_0(new ProgressFinishedEventArgs(tmppage));
                        }
                        else if (this._tmpbytes[0] == 0x02)
                        {
                            tmppage.Version = name;
                            tmppage.objVabusAddress = busAddress;
                            this.OnReadStatusProcessFinishInfoDCIP_1(new ProgressFinishedEventArgs(tmppage));
                        }
                        else
                        {
                            tmppage.VabusAddress = Convert.ToByte(this.vabusTL1.DeviceStatus[0].ToString().Substring(4, 2), 16);
                            if (this.vabusTL1.DeviceStatus != null)
                            {
                                tmppage.VabusAddress = Convert.ToByte(this.vabusTL1.DeviceStatus[0].ToString().Substring(4, 2), 16);
                            }
                            this.OnReadStatusProcessFinish(new ProgressFinishedEventArgs(tmppage));
                            return;
                        }
                    }
                    if (this.GetStatusInfo == 0x03)
                    {
                        if (busAddress == this._dcipaddress)
                        {
                            break;
                        }
                        else
                        {
                            busAddress = 0;
                        }
                    }
                }
                if (this.GetStatusInfo == 0x03)
                {
                    if ((vabusTL1.DeviceStatus != null) && (vabusTL1.DeviceStatus.Length > 0))
                    {
                        tmppage.VabusAddress = busAddress;
                    }
                    this._dcipaddress = busAddress;
                    this.OnReadStatusProcessFinish(new ProgressFinishedEventArgs(tmppage));
                    return;
                }
                else if (this._tmpbytes[0] == 0x02 || DCIPFound == false)
                {
                    // After the version round, or when no device matched, the chain ends: byte 0
                    // goes back to 0, an InfoDCIP_1 event with objVabusAddress 0 marks the end,
                    // and the bus is closed.
                    this._tmpbytes[0] = 0x00;
                    tmppage.objVabusAddress = 0;
                    this.OnReadStatusProcessFinishInfoDCIP_1(new ProgressFinishedEventArgs(tmppage));
                    vabusTL1.Close();
                    return;
                }
                else
                {
                    // After a type round with a match, the same query runs again with kind 2 to
                    // get the versions.
                    this._tmpbytes[0] = 0x02;
                    Thread WorkThread = new Thread(new ThreadStart(helperfkt_ReadDeviceStatusInfo));
                    WorkThread.Start();
                }
            }
            else
            {
                DCIPGateway tmp = new DCIPGateway();
                if ((vabusTL1.DeviceStatus != null) && (vabusTL1.DeviceStatus.Length > 0))
                {
                    tmp.VabusAddress = Convert.ToByte(this.vabusTL1.DeviceStatus[0].ToString().Substring(4, 2), 16);
                }
                if (this.vabusTL1.DeviceStatus == null)
                {
                    tmp.VabusAddress = 0x00;
                }
                this.OnReadStatusProcessFinish(new ProgressFinishedEventArgs(tmp));
            }
        }
        #endregion

        #region Delete WriteFirmware

            #region Delete
            /// <summary>
            /// Enters configuration mode the same way as ReadConfigurationFromDCIP, then deletes
            /// with the firmware command set on a worker thread; completion comes through
            /// DeleteMemoryProzessFinish.
            /// </summary>
            public void Delete_Firmware()
            {
                for (int i = 0; i < 3; i++)
                {
                    vabusTL1.StartConfigurationMode(0xff);
                    for (int j = 0; j < 25; j++)
                    {
                        Thread.Sleep(1);
                    }
                }
                Thread WorkThread = new Thread(new ThreadStart(helperfkt_Delete_Firmware));
                WorkThread.Start();
            }
            #endregion

            #region WriteFirmware
            /// <summary>
            /// The first three bytes of _firmware are the target address and byte 3 is not used;
            /// the rest replaces _tmpbytes and is written by helperfkt_WriteCodeBlock. An input
            /// shorter than four bytes makes the array size negative and throws. Because
            /// FirmwareUpdate is set, completion arrives as WriteConfigurationProcessFinish.
            /// </summary>
            public void WriteFirmware(byte[] _firmware)
            {
                this.FirmwareUpdate = true;
                vabusTL1.MaximumWaitTimeForRequest = 6;
                this.BlockStartAdress[0] = _firmware[0];
                this.BlockStartAdress[1] = _firmware[1];
                this.BlockStartAdress[2] = _firmware[2];
                _tmpbytes = new Byte[_firmware.Length - 4];
                System.Array.Copy(_firmware, 4, this._tmpbytes, 0, _firmware.Length - 4);

                Thread WorkThread_1 = new Thread(new ThreadStart(helperfkt_WriteCodeBlock));
                // Runs at highest priority; WriteChkSum, which is otherwise the same, uses normal
                // priority.
                WorkThread_1.Priority = System.Threading.ThreadPriority.Highest;
                WorkThread_1.Start();
            }
            public void WriteChkSum(byte[] _firmware)
            {
                this.FirmwareUpdate = true;
                vabusTL1.MaximumWaitTimeForRequest = 6;
                this.BlockStartAdress[0] = _firmware[0];
                this.BlockStartAdress[1] = _firmware[1];
                this.BlockStartAdress[2] = _firmware[2];
                _tmpbytes = new Byte[_firmware.Length - 4];
                System.Array.Copy(_firmware, 4, this._tmpbytes, 0, _firmware.Length - 4);

                Thread WorkThread_1 = new Thread(new ThreadStart(helperfkt_WriteCodeBlock));
                WorkThread_1.Start();
            }

            /// <summary>
            /// Runs on the caller's thread: three StopConfigurationMode calls, each followed by 25
            /// sleeps of 80 ms, which is at least 2 seconds per call and 6 seconds in all, and then
            /// ResetAddress(0xFF). FirmwareUpdate stays set.
            /// </summary>
            public void FinishFirmwareUpdate()
            {
                for (int i = 0; i < 3; i++)
                {
                    vabusTL1.StopConfigurationMode(0xff);
                    for (int j = 0; j < 25; j++)
                    {
                        Thread.Sleep(80);
                    }
                }
                vabusTL1.ResetAddress(0xFF);	
            }
            #endregion

            #region eventhandler WriteDataResultEvent StatusOfAddressResultEvent SystemCheckResultEvent
            /// <summary>
            /// A plain data write result also raises WriteConfigurationProcessFinish with an empty
            /// gateway, the same event as a finished block write.
            /// </summary>
            private void vabusTL1_WriteDataResultEvent(object sender, Tallavel.Vabus.Interfaces.StatusChangedEventArgs e)
            {
                DCIPGateway tmp = new DCIPGateway();
                this.OnWriteConfigurationProcessFinish(new ProgressFinishedEventArgs(tmp));
            }

            /// <summary>
            /// Stores the code for helperfkt_WriteCodeBlock, then finishes the check only on 0,
            /// 61441 (0xF001) or 61442 (0xF002); other codes raise nothing.
            /// </summary>
            private void vabusTL1_SystemCheckResultEvent(object sender, Tallavel.Vabus.Interfaces.StatusChangedEventArgs e)
            {
                wbResValue = e.Result;
                if (0 == e.Result || 61441 == e.Result || 61442 == e.Result)
                {
                    OnSystemCheckResultFinish(new ProgressFinishedEventArgs(null));
                }
            }

            private void vabusTL1_StatusOfAddressResultEvent(object sender, StatusChangedEventArgs e)
            {
            }
            #endregion

        #endregion

        #endregion
    }
}
