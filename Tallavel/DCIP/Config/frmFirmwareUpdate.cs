/*
 * Updates a gateway's firmware from an Intel HEX file over the DCIP connection. The user picks a
 * bus address with a preset button or the manual scroll bar, and the start handler decodes the
 * file into _code. It then erases the device, sends the records block by block and reads the
 * checksum; on the serial path it also writes the checksum back and reads it once more. Each step
 * starts on the connection, and the start handler waits on a fresh frmConnStatus until an event
 * handler closes it or the user cancels. The fields _code, _aktPosition, _function, _adr_low,
 * _adr_high and _frmstatus carry the state between the start handler and those handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Tallavel.DCIP.Config.Conn;
using Tallavel.DCIP.Config.Conn.Interfaces;
using Tallavel.Vabus;
using Tallavel.Vabus.Interfaces;
using Tallavel.SIM.Config;
using Tallavel.SIM.Config.Conn.Interfaces;
using System.Text;
using DevClasses;
using DevInfo;
using System.IO;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// This dialog erases a gateway's firmware, writes HEX records block by block and reads back
	/// the checksum. Progress is driven by connection events that close the current status form.
	/// </summary>
	public class frmFirmwareUpdate : Form
    {
        private string _language = "de";
        /// <summary>
        /// This is the status form the current step waits on, and every completion handler closes
        /// whichever instance it refers to at that moment. Only the read-status and delete handlers
        /// test it for null, so the others need it assigned before their events can arrive.
        /// </summary>
        private frmConnStatus _frmstatus;

        private System.Windows.Forms.GroupBox grpReadSIM;
        private System.Windows.Forms.Button btnBreake;
        private System.Windows.Forms.TextBox txtGateway;
        private System.Windows.Forms.TextBox txtAdresse;
        private System.Windows.Forms.Label lblGateway;
        private System.Windows.Forms.Label lblPC;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader colHeadAddress;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Here this instance serves only for GetText lookups of the dialog texts by key.
        /// </summary>
        private frmMain _frmMain;
        /// <summary>
        /// This 64 KB buffer is replaced by the decoded HEX bytes once a file is loaded.
        /// </summary>
        private byte[] _code = new byte[0x10000];
        /// <summary>
        /// Holds the raw characters of the selected HEX file, which the start handler decodes into
        /// _code.
        /// </summary>
        private byte[] _bHexCode = new byte[0];
        /// <summary>
        /// Refers to the same object as dcipConn1, so calls made through either name act on one
        /// connection.
        /// </summary>
        private IDCIPConn _dcipconn;
        /// <summary>
        /// Holds the port as a decimal string, converted with Convert.ToByte before every
        /// SetSerialPort call, so it must lie in 0 to 255.
        /// </summary>
        private string _selectedport;
        private RadioButton rdoDevicetype1;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private RadioButton radioButton6;
        private Label lblFirmware;
        private RadioButton radioButton7;
        private RadioButton radioButton8;
        /// <summary>
        /// The range 0 to 255 is set in the designer, so the bar can show every one-byte bus
        /// address.
        /// </summary>
        private VScrollBar vScrollBar1;
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// Holds the block to send: 0xFF, address high, address low, byte count, then the data
        /// bytes, so its length is count + 4.
        /// </summary>
        private byte[] tele = new byte[20];
        /// <summary>
        /// While this is 1, the write and telegram handlers continue with the next record. At 0
        /// they only close the status form, which is how the checksum block write and a cancelled
        /// write end.
        /// </summary>
        private byte _function;
        /// <summary>
        /// Together with _adr_high, this holds the checksum pair: low byte here, high byte there.
        /// Both at zero mean no checksum has arrived yet.
        /// </summary>
        private byte _adr_low;
        private byte _adr_high;
        /// <summary>
        /// Holds the count byte of the first record, which sizes the first block.
        /// </summary>
        private int iLength;
        /// <summary>
        /// This is the read index into _code shared by the write handlers. Between blocks it rests
        /// on the checksum byte of the last record sent.
        /// </summary>
        private long _aktPosition;
        /// <summary>
        /// chkSystem sets this when the USB controller is found. It chooses between the USB and
        /// serial paths and is passed to ReadChkSum.
        /// </summary>
        private bool _usbPriAktiv;
        private Tallavel.DCIP.Config.Conn.DCIPConn dcipConn1;
        /// <summary>
        /// Its ReceiveTelegramme event is handled by vabusAL1_ReceiveTelegramme, which dispatches
        /// on the telegram function code.
        /// </summary>
        private Tallavel.Vabus.VabusAL vabusAL1;

        /// <summary>
        /// Raised with a SIMGateway carrying the version text built from a 0x10 telegram.
        /// </summary>
        public event Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventHandler ReadStatusProcessFinishInfo_0;

        /// <summary>
        /// The event is invoked without a null test, so a subscriber must be attached before a
        /// version telegram arrives.
        /// </summary>
        protected void OnReadStatusProcessFinishInfo_0(Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
        {
            ReadStatusProcessFinishInfo_0(this, e);
        }


        /// <summary>
        /// The assignment to _dcipconn must follow InitializeComponent, since dcipConn1 is created
        /// there. The handlers wired there then receive events from this same instance.
        /// </summary>
        public frmFirmwareUpdate(string _serialport, string Lang)
        {
            InitializeComponent();
            _language = Lang;
            _dcipconn = dcipConn1;
            _selectedport = _serialport;

            // This frmMain instance is only used to fetch localized texts in the start handler.
            _frmMain = new frmMain();
            // Running the device scan here fixes _usbPriAktiv and the group title before Start can
            // be pressed.
            chkSystem();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the scroll bar, three preset buttons, the manual button, both
        /// buttons, the telegram receiver and five dcipConn1 events. radioButton5 starts checked,
        /// but setting Checked raises no Click, so txtAdresse keeps its resource text until a
        /// button is clicked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFirmwareUpdate));
            this.grpReadSIM = new System.Windows.Forms.GroupBox();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.lblFirmware = new System.Windows.Forms.Label();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.rdoDevicetype1 = new System.Windows.Forms.RadioButton();
            this.btnBreake = new System.Windows.Forms.Button();
            this.txtGateway = new System.Windows.Forms.TextBox();
            this.txtAdresse = new System.Windows.Forms.TextBox();
            this.lblGateway = new System.Windows.Forms.Label();
            this.lblPC = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.colHeadAddress = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.vabusAL1 = new Tallavel.Vabus.VabusAL();
            this.dcipConn1 = new Tallavel.DCIP.Config.Conn.DCIPConn();
            this.grpReadSIM.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpReadSIM
            // 
            this.grpReadSIM.Controls.Add(this.vScrollBar1);
            this.grpReadSIM.Controls.Add(this.radioButton8);
            this.grpReadSIM.Controls.Add(this.radioButton7);
            this.grpReadSIM.Controls.Add(this.lblFirmware);
            this.grpReadSIM.Controls.Add(this.radioButton6);
            this.grpReadSIM.Controls.Add(this.radioButton5);
            this.grpReadSIM.Controls.Add(this.radioButton4);
            this.grpReadSIM.Controls.Add(this.radioButton3);
            this.grpReadSIM.Controls.Add(this.radioButton2);
            this.grpReadSIM.Controls.Add(this.radioButton1);
            this.grpReadSIM.Controls.Add(this.rdoDevicetype1);
            this.grpReadSIM.Controls.Add(this.btnBreake);
            this.grpReadSIM.Controls.Add(this.txtGateway);
            this.grpReadSIM.Controls.Add(this.txtAdresse);
            this.grpReadSIM.Controls.Add(this.lblGateway);
            this.grpReadSIM.Controls.Add(this.lblPC);
            this.grpReadSIM.Controls.Add(this.btnStart);
            resources.ApplyResources(this.grpReadSIM, "grpReadSIM");
            this.grpReadSIM.Name = "grpReadSIM";
            this.grpReadSIM.TabStop = false;
            // 
            // vScrollBar1
            // 
            resources.ApplyResources(this.vScrollBar1, "vScrollBar1");
            this.vScrollBar1.Maximum = 255;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // radioButton8
            // 
            resources.ApplyResources(this.radioButton8, "radioButton8");
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Click += new System.EventHandler(this.radioButton8_Click);
            this.radioButton8.CheckedChanged += new System.EventHandler(this.radioButton8_CheckedChanged);
            // 
            // radioButton7
            // 
            resources.ApplyResources(this.radioButton7, "radioButton7");
            this.radioButton7.Name = "radioButton7";
            // 
            // lblFirmware
            // 
            this.lblFirmware.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lblFirmware, "lblFirmware");
            this.lblFirmware.Name = "lblFirmware";
            // 
            // radioButton6
            // 
            resources.ApplyResources(this.radioButton6, "radioButton6");
            this.radioButton6.Name = "radioButton6";
            // 
            // radioButton5
            // 
            this.radioButton5.Checked = true;
            resources.ApplyResources(this.radioButton5, "radioButton5");
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.TabStop = true;
            this.radioButton5.Click += new System.EventHandler(this.radioButton5_Click);
            // 
            // radioButton4
            // 
            resources.ApplyResources(this.radioButton4, "radioButton4");
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Click += new System.EventHandler(this.radioButton4_Click);
            // 
            // radioButton3
            // 
            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.radioButton3.Name = "radioButton3";
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Name = "radioButton1";
            // 
            // rdoDevicetype1
            // 
            resources.ApplyResources(this.rdoDevicetype1, "rdoDevicetype1");
            this.rdoDevicetype1.Name = "rdoDevicetype1";
            this.rdoDevicetype1.Click += new System.EventHandler(this.rdoDevicetype1_Click);
            // 
            // btnBreake
            // 
            resources.ApplyResources(this.btnBreake, "btnBreake");
            this.btnBreake.Name = "btnBreake";
            this.btnBreake.Click += new System.EventHandler(this.btnBreake_Click);
            // 
            // txtGateway
            // 
            resources.ApplyResources(this.txtGateway, "txtGateway");
            this.txtGateway.Name = "txtGateway";
            // 
            // txtAdresse
            // 
            this.txtAdresse.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtAdresse, "txtAdresse");
            this.txtAdresse.Name = "txtAdresse";
            this.txtAdresse.ReadOnly = true;
            this.txtAdresse.TextChanged += new System.EventHandler(this.txtAdresse_TextChanged);
            // 
            // lblGateway
            // 
            resources.ApplyResources(this.lblGateway, "lblGateway");
            this.lblGateway.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblGateway.Name = "lblGateway";
            // 
            // lblPC
            // 
            this.lblPC.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lblPC, "lblPC");
            this.lblPC.Name = "lblPC";
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click_1);
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.colHeadAddress,
            this.columnHeader5,
            this.columnHeader1});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // colHeadAddress
            // 
            resources.ApplyResources(this.colHeadAddress, "colHeadAddress");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // vabusAL1
            // 
            this.vabusAL1.Baudrate = Tallavel.Vabus.Interfaces.BaudrateEnum.Standard;
            resources.ApplyResources(this.vabusAL1, "vabusAL1");
            this.vabusAL1.Name = "vabusAL1";
            this.vabusAL1.PCAddress = ((byte)(240));
            this.vabusAL1.PCAnswerMode = false;
            this.vabusAL1.UseEventMode = false;
            this.vabusAL1.ReceiveTelegramme += new Tallavel.Vabus.Interfaces.ReceiveTelegrammeEventHandler(this.vabusAL1_ReceiveTelegramme);
            // 
            // dcipConn1
            // 
            resources.ApplyResources(this.dcipConn1, "dcipConn1");
            this.dcipConn1.Name = "dcipConn1";
            this.dcipConn1.SystemCheckResultFinish += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.dcipConn1_SystemCheckResultFinish);
            this.dcipConn1.DeleteMemoryProzessFinish += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.dcipConn1_DeleteMemoryProzessFinish);
            this.dcipConn1.WriteConfigurationProcessUpdate += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressChangedEventHandler(this.dcipConn1_WriteConfigurationProcessUpdate);
            this.dcipConn1.WriteConfigurationProcessFinish += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.dcipConn1_WriteConfigurationProcessFinish);
            this.dcipConn1.ReadStatusProcessFinish += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.dcipConn1_ReadStatusProcessFinish);
            // 
            // frmFirmwareUpdate
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dcipConn1);
            this.Controls.Add(this.vabusAL1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.grpReadSIM);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFirmwareUpdate";
            this.grpReadSIM.ResumeLayout(false);
            this.grpReadSIM.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Ends the current wait step by closing the status form.
        /// </summary>
        private void vabusTL1_StatusOfAddressResultEvent(object sender, StatusChangedEventArgs e)
        {
            _frmstatus.Close();
        }

        /// <summary>
        /// Walks the device classes by index through ClassInfo.EnumerateClasses. In the USB class
        /// it looks for the exact USB-PRI controller description and sets _usbPriAktiv. In the
        /// Ports class, once that flag is set, it looks for a port whose description has the vendor
        /// prefix and appends that description to the group box title.
        /// </summary>
        private void chkSystem()
        {
            bool deviceClassesFound = false;
            uint i = 0;
            while (true)
            {
                // Fresh builders on every pass keep a previous class name or description from
                // carrying over.
                StringBuilder className = new StringBuilder("");
                StringBuilder classDescription = new StringBuilder("");
                int ClassErr = ClassInfo.EnumerateClasses(i, className, classDescription, ref deviceClassesFound);
                // Result code 37 ends the class enumeration and leaves the method. The loop has no
                // other exit except a matching port.
                if (SDMan.DevResources.CR_NO_SUCH_VALUE == ClassErr)
                {
                    return;
                }
                i++;
                // Only a zero result reaches the device checks here, because the no-such-value
                // case has already returned. Any other non-zero code just advances the index and
                // skips that class.
                if (SDMan.DevResources.CR_NO_SUCH_VALUE == ClassErr || 0 == ClassErr)
                {
                    // EnumerateClasses sets this flag through its ref argument.
                    if (deviceClassesFound)
                    {
                        if (className.ToString().Equals("USB"))
                        {
                            StringBuilder DeviceDescription = new StringBuilder("");
                            // The device index restarts at 0 for each class. A result of -1 or -2
                            // ends the device walk, and any other non-zero result skips that
                            // device but continues.
                            uint k = 0;
                            int DevInfoErr = 0;
                            while (true)
                            {
                                DevInfoErr = DeviceInfo.EnumerateDevices(k, className.ToString(), DeviceDescription);
                                k++;
                                if ((-2 == DevInfoErr) || (-1 == DevInfoErr))
                                {
                                    break;
                                }
                                if (0 == DevInfoErr)
                                {
                                    // A match does not stop the walk, so the remaining USB devices
                                    // are still enumerated.
                                    if (DeviceDescription.ToString() == "Tallavel USB-PRI Controller")
                                    {
                                        _usbPriAktiv = true;
                                    }
                                }
                            }
                        }
                        // Ports entries are examined only after the USB class has set
                        // _usbPriAktiv. The result therefore depends on USB being enumerated
                        // before Ports.
                        if (_usbPriAktiv == true)
                        {
                            if (className.ToString().Equals("Ports"))
                            {
                                // The builder keeps the description of the last device enumerated.
                                // On a prefix match that is the matching port, and it is what gets
                                // appended to the title.
                                StringBuilder DeviceDescription = new StringBuilder("");
                                uint j = 0;
                                int DevInfoErr = 0;
                                bool portFound = false;
                                while (true)
                                {
                                    DevInfoErr = DeviceInfo.EnumerateDevices(j, className.ToString(), DeviceDescription);
                                    j++;
                                    if ((-2 == DevInfoErr) || (-1 == DevInfoErr))
                                    {
                                        break;
                                    }

                                    if (0 == DevInfoErr)
                                    {
                                        if (DeviceDescription.ToString().StartsWith("Tallavel"))
                                        {
                                            portFound = true;
                                            break;
                                        }
                                    }
                                }
                                if (portFound)
                                {
                                    grpReadSIM.Text = grpReadSIM.Text + "   " + DeviceDescription.ToString();
                                    // This leaves the class loop after the first matching port, so
                                    // only one port description is appended to the group title.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the bus connection before closing the form.
        /// </summary>
        public void btnBreake_Click_1(object sender, System.EventArgs e)
        {
            _dcipconn.CloseVaBus();
            Close();
        }

        private void btnStart_Click_1(object sender, System.EventArgs e)
        {
            // Serves as a temporary buffer for trimming _code to the decoded length.
            byte[] code2 = new byte[0];
            // An empty address box ends the handler without a message.
            if (txtAdresse.Text.Equals(String.Empty))
            {
                return;
            }
            else
            {
                // The parsed value is discarded. Non-hex text and values above FF return before
                // the file dialog opens.
                byte adr;
                if (!byte.TryParse(txtAdresse.Text, System.Globalization.NumberStyles.AllowHexSpecifier, null, out adr))
                {
                    return;
                }
            }
            // Counts the decoded bytes written into _code, so it ends as the total decoded length.
            int index = 0;

            this.openFileDialog1.Filter = "Firmware (*.hex)|*.hex";
            // The relative path is resolved against the current working directory, not the program
            // folder.
            this.openFileDialog1.InitialDirectory = System.IO.Path.GetFullPath("..\\");
            this.openFileDialog1.FileName = "";

            // Cancelling the file dialog shows an information message instead of starting
            // anything.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                String _file = openFileDialog1.FileName.ToString();
                using (System.IO.FileStream _dateinummer = System.IO.File.Open(_file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // The file is read in one call. _code is sized to the file length, which is
                    // larger than the decoded data because each byte takes two characters, plus
                    // the colons and line ends.
                    _bHexCode = new byte[_dateinummer.Length];
                    _dateinummer.Read(_bHexCode, 0, _bHexCode.Length);
                    _code = new byte[_dateinummer.Length];
                    // Each record starts at ':' (0x3A) and its hex digit pairs up to CR (0x0D), LF
                    // (0x0A) or the end of the file are appended to _code. For ":10010000" + 16
                    // data bytes + a checksum, 21 bytes are added: count 0x10, address 0x01 0x00,
                    // type 0x00, data, checksum. A record is therefore count + 5 bytes long.
                    for (long j = 0; j < _dateinummer.Length; j++)
                    {
                        if (_bHexCode[j] == 0x3A)
                        {
                            j++;
                            byte k1, k2;
                            while (j < _dateinummer.Length && _bHexCode[j] != 0x0D && _bHexCode[j] != 0x0A)
                            {
                                // Each pair of characters becomes one byte: "1F" gives 1 * 16 + 15
                                // = 31. A character that is not a hex digit makes Convert.ToByte
                                // throw a FormatException.
                                k1 = Convert.ToByte(Convert.ToChar(_bHexCode[j++]).ToString(), 16);
                                k2 = Convert.ToByte(Convert.ToChar(_bHexCode[j++]).ToString(), 16);
                                int k3 = (k1 * 16) + k2;
                                k1 = Convert.ToByte(k3);
                                _code[index++] = k1;
                            }
                        }
                    }
                    _dateinummer.Close();
                    // This trims _code to the decoded length. _code.Length is both the end test
                    // and the progress divisor in the write handlers.
                    code2 = new byte[index];
                    Array.Copy(_code, 0, code2, 0, index);
                    _code = new byte[index];
                    Array.Copy(code2, 0, _code, 0, index);
                }

                // The address is parsed again as hex. The TryParse check above guarantees it fits
                // in a byte.
                _dcipconn.SetDCIPVaBusAddress(Convert.ToByte(txtAdresse.Text, 16));
                // The port string is read as a decimal number, e.g. "3", and must fit in a byte.
                _dcipconn.SetSerialPort(Convert.ToByte(_selectedport));
                // When the first entry is zero, all bus steps are skipped, but
                // FinishFirmwareUpdate and CloseVaBus below still run.
                uint devices = Convert.ToUInt32(_dcipconn.GetCurrentDCIPs()[0]);

                if (devices != 0)
                {
                    // Setting this before any write lets the write completion handler keep sending
                    // records.
                    _function = 1;

                    // This builds the first block from the first record: 0xFF, address high and
                    // low, count, then data from _code[4]. The record type at _code[3] is skipped.
                    iLength = _code[0];
                    // The first record's count decides the block size, e.g. count 16 gives a
                    // 20-byte tele.
                    tele = new byte[iLength + 4];
                    tele[0] = 0xFF;
                    tele[1] = _code[1];
                    tele[2] = _code[2];
                    tele[3] = Convert.ToByte(iLength);
                    for (int i = 0; i < iLength; i++)
                    {
                        tele[i + 4] = _code[i + 4];
                    }

                    // This first status form shows before the erase step. Cancelling it closes the
                    // bus and returns without erasing.
                    _frmstatus = new frmConnStatus();
                    _frmstatus.lblMessage.Text = "Update Firmware";
                    _frmstatus.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    _frmstatus.SetProgressBar();
                    // The handlers below close whichever form _frmstatus refers to when their
                    // event arrives. Each wait step depends on such a close or on the user
                    // cancelling.
                    bool abbruch = _frmstatus.frmConnStatusBreak();
                    if (abbruch.Equals(true))
                    {
                        _dcipconn.CloseVaBus();
                        return;
                    }
                    // This pauses at least about 25 ms, more if each Sleep(1) lasts a full timer
                    // tick.
                    for (int i = 0; i < 25; i++)
                    {
                        Thread.Sleep(1);
                    }
                    // Each status form is made before its step starts, so the step's finish
                    // handler closes this form even when the device answers at once.
                    _frmstatus = new frmConnStatus();
                    // Erasing starts here. dcipConn1_DeleteMemoryProzessFinish closes the form
                    // created just above, which ends the following wait.
                    _dcipconn.Delete_Firmware();

                    // During the erase the form shows a text with a close box instead of a
                    // progress bar.
                    _frmstatus.DisableProgressBar();
                    _frmstatus.ControlBox = true;
                    _frmstatus.lblMessage.Text = _frmMain.GetText("TextDaten_008");
                    bool abbruch2 = _frmstatus.frmConnStatusBreak();
                    if (abbruch2.Equals(true))
                    {
                        _dcipconn.CloseVaBus();
                        return;
                    }
                    // This pauses about 250 ms or more after the erase before the first block is
                    // written.
                    for (int i = 0; i < 250; i++)
                    {
                        Thread.Sleep(1);
                    }
                    // This points at the first record's checksum (count + 4, e.g. 20 for a 16-byte
                    // record). It must be set before WriteFirmware, because the completion handler
                    // advances from here.
                    _aktPosition = iLength + 4;
                    _frmstatus = new frmConnStatus();
                    // Only the first block is sent here. Each completion event then sends the next
                    // record from dcipConn1_WriteConfigurationProcessFinish until _code is used
                    // up, and that handler then closes this form.
                    _dcipconn.WriteFirmware(tele);

                    _frmstatus.lblMessage.Text = "Update Firmware";
                    _frmstatus.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    _frmstatus.SetProgressBar();
                    bool abbruch3 = _frmstatus.frmConnStatusBreak();
                    if (abbruch3.Equals(true))
                    {
                        // Clearing _function on cancel means a late completion event only closes a
                        // form and starts no further block.
                        _function = 0;
                        _dcipconn.CloseVaBus();
                        return;
                    }
                    for (int i = 0; i < 250; i++)
                    {
                        Thread.Sleep(1);
                    }
                    // Only the serial path closes and reopens the bus with the same address and
                    // port before the checksum is read. With the USB controller the connection
                    // stays open.
                    if (_usbPriAktiv.Equals(false))
                    {
                        _dcipconn.CloseVaBus();
                        _dcipconn.SetDCIPVaBusAddress(Convert.ToByte(txtAdresse.Text, 16));
                        _dcipconn.SetSerialPort(Convert.ToByte(_selectedport));
                        // Reopening restores _function to 1 and tele to the first block, then
                        // waits on a new progress form for the next event to close it.
                        uint _devtemp = Convert.ToUInt32(_dcipconn.GetCurrentDCIPs()[0]);
                        if (_devtemp != 0)
                        {
                            _function = 1;

                            iLength = _code[0];
                            tele = new byte[iLength + 4];
                            tele[0] = 0xFF;
                            tele[1] = _code[1];
                            tele[2] = _code[2];
                            tele[3] = Convert.ToByte(iLength);
                            for (int i = 0; i < iLength; i++)
                            {
                                tele[i + 4] = _code[i + 4];
                            }
                            _frmstatus = new frmConnStatus();
                            _frmstatus.lblMessage.Text = "Update Firmware";
                            _frmstatus.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                            _frmstatus.SetProgressBar();
                            bool abbruch5 = _frmstatus.frmConnStatusBreak();
                            if (abbruch5.Equals(true))
                            {
                                _dcipconn.CloseVaBus();
                                return;
                            }
                        }
                    }
                    _frmstatus = new frmConnStatus();
                    // The checksum reply is stored in _adr_low and _adr_high by either
                    // dcipConn1_SystemCheckResultFinish or the 0x12 telegram case, each of which
                    // then closes this form.
                    _dcipconn.ReadChkSum(_usbPriAktiv);

                    _frmstatus.lblMessage.Text = _frmMain.GetText("ReadChksum");
                    _frmstatus.ControlBox = true;
                    _frmstatus.DisableProgressBar();
                    bool abbruch6 = _frmstatus.frmConnStatusBreak();
                    if (abbruch6.Equals(true))
                    {
                        _dcipconn.CloseVaBus();
                        return;
                    }
                    // The USB path ends after the first checksum read. Only the serial path writes
                    // the checksum back and reads it again.
                    if ((_usbPriAktiv.Equals(false)))
                    {
                        // A zero checksum counts as "not yet received", so the read dialog keeps
                        // reopening until a reply with a non-zero value arrives or the user
                        // cancels.
                        while (((_adr_high == 0) && (_adr_low == 0)))
                        {
                            _frmstatus = new frmConnStatus();
                            _frmstatus.lblMessage.Text = _frmMain.GetText("ReadChksum");
                            _frmstatus.ControlBox = true;
                            _frmstatus.DisableProgressBar();
                            bool abbruch9 = _frmstatus.frmConnStatusBreak();
                            if (abbruch9.Equals(true))
                            {
                                _dcipconn.CloseVaBus();
                                return;
                            }
                        }
                        // The bus is reopened with the same address and port before the checksum
                        // block is written.
                        _dcipconn.CloseVaBus();
                        _dcipconn.SetDCIPVaBusAddress(Convert.ToByte(txtAdresse.Text, 16));
                        _dcipconn.SetSerialPort(Convert.ToByte(_selectedport));
                        devices = Convert.ToUInt32(_dcipconn.GetCurrentDCIPs()[0]);

                        if (devices != 0)
                        {
                            _function = 1;

                            iLength = _code[0];
                            tele = new byte[iLength + 4];
                            tele[0] = 0xFF;
                            tele[1] = _code[1];
                            tele[2] = _code[2];
                            tele[3] = Convert.ToByte(iLength);
                            for (int i = 0; i < iLength; i++)
                            {
                                tele[i + 4] = _code[i + 4];
                            }
                            _frmstatus = new frmConnStatus();
                            _frmstatus.lblMessage.Text = "Update Firmware";
                            _frmstatus.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                            _frmstatus.SetProgressBar();
                            bool abbruch11 = _frmstatus.frmConnStatusBreak();
                            if (abbruch11.Equals(true))
                            {
                                _dcipconn.CloseVaBus();
                                return;
                            }

                        }

                        // The two checksum bytes are sent, low first, as a 2-byte block to address
                        // 0xFFFE. This uses the same header layout as the data blocks: 0xFF,
                        // address high, address low, count.
                        _function = 0;
                        tele = new byte[0x06];
                        tele[0] = 0xFF;
                        tele[1] = 0xFF;
                        tele[2] = 0xFE;
                        tele[3] = 0x02;
                        tele[4] = _adr_low;
                        tele[5] = _adr_high;
                        _frmstatus = new frmConnStatus();
                        // With _function at 0, the completion of this write only closes the form.
                        _dcipconn.WriteFirmware(tele);

                        _frmstatus.lblMessage.Text = _frmMain.GetText("ReadChksum");
                        _frmstatus.ControlBox = true;
                        _frmstatus.DisableProgressBar();
                        bool abbruch7 = _frmstatus.frmConnStatusBreak();
                        if (abbruch7.Equals(true))
                        {
                            _dcipconn.CloseVaBus();
                            return;
                        }
                        // This gives the device time to store the checksum block before the
                        // checksum is read again.
                        Thread.Sleep(200);
                        _frmstatus = new frmConnStatus();
                        // This calls the same connection object as _dcipconn, so the reply goes to
                        // the same handlers as the first read.
                        dcipConn1.ReadChkSum(_usbPriAktiv);
                        _frmstatus.lblMessage.Text = _frmMain.GetText("ReadChksum");
                        _frmstatus.ControlBox = true;
                        _frmstatus.DisableProgressBar();
                        bool abbruch8 = _frmstatus.frmConnStatusBreak();
                        if (abbruch8.Equals(true))
                        {
                            _dcipconn.CloseVaBus();
                            return;
                        }
                    }
                }
                // These two calls run only when no wait step was cancelled. Every cancel path
                // returns after CloseVaBus alone.
                _dcipconn.FinishFirmwareUpdate();
                _dcipconn.CloseVaBus();
            }
            else
            {
                // A new frmMain is created here only to fetch the message texts.
                _frmMain = new frmMain();
                MessageBox.Show(this, _frmMain.GetText("TextRecive_003"), _frmMain.GetText("TextRecive_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #region hilfsFunktionen
        public void helperfkt_DoSystemCheck()
        {
            System.Threading.Thread.CurrentThread.Abort();
        }

        private void helperfkt_ReadDeviceStatus()
        {
            System.Threading.Thread.CurrentThread.Abort();
        }

        private void helperfkt_WriteData()
        {
            byte[] _data = new byte[3];
            byte _address = Convert.ToByte(txtAdresse.Text, 16);
            _data[0] = 0xFF;
            _data[1] = 0xFF;
            _data[2] = 0xFE;
        }
        public void helperfkt_Delete()
        {
        }

        private void helperfkt_WriteMemoryBlock()
        {
            byte[] _data = new byte[16];
            byte _address = System.Convert.ToByte(txtAdresse.Text, 16);
            byte[] _teledata = new byte[3];
            _teledata[0] = 0xFF;
            _teledata[1] = 0x00;
            _teledata[2] = 0x00;
            for (int i = 0; i < 16; i++)
            {
                _data[i] = _code[i];
            }
        }
        #endregion

        /// <summary>
        /// Sets the address box to hex 21, and TextChanged then moves the scroll bar to 0x21 = 33.
        /// </summary>
        private void rdoDevicetype1_Click(object sender, EventArgs e)
        {
            txtAdresse.Text = "21";
        }

        /// <summary>
        /// Sets the address box to hex 82, and TextChanged moves the scroll bar to 130.
        /// </summary>
        private void radioButton4_Click(object sender, EventArgs e)
        {
            txtAdresse.Text = "82";
        }

        /// <summary>
        /// Sets the address box to hex D1, and TextChanged moves the scroll bar to 209.
        /// </summary>
        private void radioButton5_Click(object sender, EventArgs e)
        {
            txtAdresse.Text = "D1";
        }


        /// <summary>
        /// Manual mode turns on the scroll bar and lets the user type into the address box.
        /// </summary>
        private void radioButton8_Click(object sender, EventArgs e)
        {
            vScrollBar1.Enabled = true;
            txtAdresse.ReadOnly = false;
            // Entering manual mode syncs the scroll bar with the current address before the user
            // scrolls.
            txtAdresse_TextChanged(sender, e);
        }

        private void radioButton8_CheckedChanged(object sender, EventArgs e)
        {
            // Leaving manual mode locks the address box again and disables the scroll bar.
            if (radioButton8.Checked.Equals(false))
            {
                vScrollBar1.Enabled = false;
                txtAdresse.ReadOnly = true;
            }
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // This yields lower-case unpadded hex, e.g. 10 becomes "a".
            txtAdresse.Text = System.Convert.ToString(vScrollBar1.Value, 16);
        }

        private void txtAdresse_TextChanged(object sender, EventArgs e)
        {
            // The scroll bar Maximum is 255, and assigning a larger Value throws. Values above FF,
            // text that is not hex and an empty box therefore reset it to 0.
            byte adr;
            if (!byte.TryParse(txtAdresse.Text, System.Globalization.NumberStyles.AllowHexSpecifier, null, out adr))
            {
                vScrollBar1.Value = 0;
            }
            else
            {
                vScrollBar1.Value = adr;
            }
        }

        /// <summary>
        /// Ends a read-status wait only for the gateway whose address is in the box, so replies
        /// from other addresses leave the status form open. Converting the box text throws if it is
        /// empty or not hex.
        /// </summary>
        private void dcipConn1_ReadStatusProcessFinish(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
        {
            if (_frmstatus == null) { return; }
            // The box text is compared as a number, so "d1" (as the scroll bar writes it) and
            // "05" match the addresses 0xD1 and 0x05.
            if (System.Convert.ToByte(txtAdresse.Text, 16) == e.Gateway.VabusAddress)
            {
                _frmstatus.Close();
            }
        }

        /// <summary>
        /// Passes the block progress percentage straight to the status form.
        /// </summary>
        private void vabusTL1_WriteDataBlockProgressEvent(object sender, ProgressVChangedEventArgs e)
        {
            _frmstatus.Percent = e.Percent;
        }

        /// <summary>
        /// Ends the block write wait by closing the status form.
        /// </summary>
        private void vabusTL1_WriteDataBlockResultEvent(object sender, StatusChangedEventArgs e)
        {
            _frmstatus.Close();
        }

        /// <summary>
        /// Ends the erase wait. A null status form is ignored.
        /// </summary>
        private void vabusTL1_DeleteMemoryResultEvent(object sender, StatusChangedEventArgs e)
        {
            if (_frmstatus == null) { return; }
            _frmstatus.Close();
        }

        private void vabusTL1_SystemCheckResultEvent(object sender, StatusChangedEventArgs e)
        {
        }

        private void vabusTL1_WriteDataResultEvent(object sender, StatusChangedEventArgs e)
        {
            // The byte cast wraps at 256, so 0xF0 + 16 gives 0x00.
            _adr_low = (byte)(_adr_low + 16);
        }

        /// <summary>
        /// Dispatches a received telegram by its function code. Every case except 0x10 closes the
        /// current status form at some point, which ends the start handler's wait. The address box
        /// is parsed first, so an empty or non-hex box makes every telegram throw before any case
        /// runs.
        /// </summary>
        private void vabusAL1_ReceiveTelegramme(object sender, ReceiveTelegrammeEventArgs e)
        {
            byte _currentAdr = System.Convert.ToByte(txtAdresse.Text, 16);
            switch (e.Function)
            {
                case 0x10:                                     								//Read Version
                    // A new gateway object is made for each version telegram, so the version text
                    // is built from this telegram alone.
                    Tallavel.SIM.Config.SIMGateway gateway = new SIMGateway();
                    for (int i = 0; i < e.Info.Length; i++)
                    {
                        // Only replies from source 0x82 add to the version string. Characters with
                        // codes of 25 or below are dropped.
                        if (e.Source == 0x82)
                        {
                            Char c = System.Convert.ToChar((Convert.ToInt32(e.Info[i])));
                            if (c > 25)
                            {
                                gateway.BaseParameter.Version = gateway.BaseParameter.Version + System.Convert.ToString(c);
                            }
                        }
                    }
                    // The event is raised for every 0x10 telegram, including one from another
                    // source that added no characters.
                    OnReadStatusProcessFinishInfo_0(new Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventArgs(gateway));
                    break;

                case 0x1D:                                     // write data block

                    // With _function at 1, this walks _aktPosition over the next record in the
                    // same layout as dcipConn1_WriteConfigurationProcessFinish. It updates the
                    // percentage and address label and copies the data into temp1.
                    if (_function == 1)
                    {
                        if (_aktPosition == _code.Length) { _aktPosition = _code.Length; }
                        iLength = iLength + 5;
                        byte temp;
                        temp = _code[++_aktPosition];
                        // A count byte of 0xFF ends the write phase here.
                        if (temp == 0xFF)
                        {
                            _function = 0;
                            _frmstatus.Close();
                            break;
                        }
                        _frmstatus.Percent = (Convert.ToInt32(_aktPosition) * 100) / (_code.Length);
                        byte[] temp1 = new byte[temp + 4];
                        temp1[0] = 0xFF;
                        temp1[1] = _code[++_aktPosition];
                        temp1[2] = _code[++_aktPosition];
                        temp1[3] = Convert.ToByte(temp);
                        // Each address byte is turned into unpadded hex, joined, upper-cased and
                        // padded on the left with zeros to four characters.
                        string _adresse = Convert.ToString(temp1[1], 16) + Convert.ToString(temp1[2], 16);
                        while (_adresse.Length < 4) { _adresse = "0" + _adresse; }
                        _frmstatus.lblMessage.Text = "Firmware update  Adr.: " + _adresse.ToUpper();
                        ++_aktPosition;
                        for (int i1 = 0; i1 < temp; i1++)
                        {
                            temp1[i1 + 4] = _code[++_aktPosition];
                        }
                        ++_aktPosition;
                    }
                    else
                    {
                        // Outside the write phase, a 0x1D telegram just ends the current wait.
                        _frmstatus.Close();
                    }
                    break;

                // This is the checksum reply: Info[0] is the low byte and Info[1] the high byte.
                // Storing them ends the wait loop in the start handler.
                case 0x12:                                     //   Read Chksum
                    {
                        _adr_low = e.Info[0];
                        _adr_high = e.Info[1];
                        _frmstatus.Percent = 0;
                        _frmstatus.Close();
                    }
                    break;

                // Function 0x11 and any code not listed above only close the status form.
                case 0x11:
                default:
                    _frmstatus.Close();
                    break;
            }
        }

        /// <summary>
        /// Each completed write starts the next one from here, so blocks go out one at a time. On
        /// entry _aktPosition points at the previous record's checksum byte, and the first ++ moves
        /// it to the next count byte. Running past the end of _code ends the write phase.
        /// </summary>
        private void dcipConn1_WriteConfigurationProcessFinish(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
        {
            if (_function == 1)
            {
                if ((++_aktPosition) >= _code.Length)
                {
                    _function = 0;
                    _frmstatus.Close();
                    return;
                }
                // With the count at offset p, the address is at p+1 and p+2. The extra ++ skips
                // the record type at p+3, the data is read from p+4 on, and the last ++ leaves
                // _aktPosition on the checksum at p+4+count, ready for the next call.
                int temp;
                // Reading the count as an int lets temp + 4 size the block without byte overflow.
                // Convert.ToByte turns it back into a byte for the header.
                temp = _code[_aktPosition];
                byte[] temp1 = new byte[temp + 4];
                temp1[0] = 0xFF;
                temp1[1] = _code[++_aktPosition];
                temp1[2] = _code[++_aktPosition];
                temp1[3] = Convert.ToByte(temp);
                string _adresse = Convert.ToString(temp1[1], 16) + Convert.ToString(temp1[2], 16);
                while (_adresse.Length < 4) { _adresse = "0" + _adresse; }
                _frmstatus.lblMessage.Text = "Firmware update  Adr.: " + _adresse.ToUpper();
                // This is the share of decoded bytes already consumed. With _aktPosition 210 and
                // _code.Length 420 the bar shows 50.
                int temp2 = System.Convert.ToInt32(_aktPosition) * 100 / (_code.Length);
                _frmstatus.Percent = temp2;
                ++_aktPosition;
                for (int i = 0; i < temp; i++)
                {
                    temp1[i + 4] = _code[++_aktPosition];
                }
                ++_aktPosition;
                // Each completed write leads to one more WriteFirmware call, so records go out one
                // at a time until the index passes the end of _code.
                dcipConn1.WriteFirmware(temp1);
            }
            else
            {
                // With _function at 0, for example after the checksum block write, completion only
                // closes the form.
                _frmstatus.Close();
                _function = 0;
            }
        }

        /// <summary>
        /// Shows the event percentage and labels the block with _aktPosition in unpadded lower-case
        /// hex, e.g. 0x1A0 appears as "1a0".
        /// </summary>
        private void dcipConn1_WriteConfigurationProcessUpdate(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressChangedEventArgs e)
        {
            _frmstatus.Percent = e.Percent;
            _frmstatus.lblMessage.Text = "Firmware update  Adr.: " + System.Convert.ToString(_aktPosition, 16);
            // Each progress update advances the position by one 16-byte block.
            _aktPosition = _aktPosition + 0x10;
        }

        /// <summary>
        /// Completion of the erase ends the start handler's wait after Delete_Firmware.
        /// </summary>
        private void dcipConn1_DeleteMemoryProzessFinish(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
        {
            _frmstatus.Close();
        }

        /// <summary>
        /// GivChkSum returns the low byte first and the high byte second, the same order as the
        /// 0x12 telegram reply.
        /// </summary>
        private void dcipConn1_SystemCheckResultFinish(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
        {
            // GivChkSum must return at least two bytes. The stored pair then ends the serial
            // path's zero-checksum wait loop.
            byte[] _chksum = dcipConn1.GivChkSum();
            _adr_low = _chksum[0];
            _adr_high = _chksum[1];
            _frmstatus.Close();
        }

        /// <summary>
        /// Closes only the form. Unlike btnBreake_Click_1, it does not call CloseVaBus.
        /// </summary>
        private void btnBreake_Click(object sender, EventArgs e)
        {
            Close();
        }

        
    }
}
