/*
 * Wraps an ActiveX bus control in a WinForms user control and exposes it through IVabusAL.
 * Settings are cached in fields and pushed into the control. Init is the only call here that opens
 * the port, and Close closes it. Telegrams are byte arrays whose first three bytes are
 * destination, function and source, followed by info bytes; the control takes them as shorts, so
 * every send widens each byte first. Telegrams reported by the control's TeleReceived event are
 * split into header and info bytes and re-raised as ReceiveTelegramme.
 */
namespace Tallavel.Vabus
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using AxVABUS32Lib;
    using Tallavel.Vabus.Interfaces;

    /// <summary>
    /// Handler signature taking the sender and a decoded telegram; the class's own event is typed
    /// by the delegate of the same name in Interfaces.
    /// </summary>
    public delegate void ReceiveTelegrammeEventHandler(object sender, ReceiveTelegrammeEventArgs e);

    public class VabusAL : UserControl, IVabusAL
    {
        private BaudrateEnum _baudrate;
        private int _pcAddress;
        private bool _pcAnswerMode;
        private bool _useEventMode;
        /// <summary>
        /// Same value the Baudrate setter substitutes for NotSet.
        /// </summary>
        public const BaudrateEnum DefaultBaudrate = BaudrateEnum.Standard;
        private Label label1;
        private AxVaBus32 axVaBus321;
        private Container components;
        private event Interfaces.ReceiveTelegrammeEventHandler ReceiveTelegrammeEvent;

        /// <summary>
        /// Forwards subscriptions to the private event field, which OnReceiveTelegramme raises.
        /// </summary>
        public event Interfaces.ReceiveTelegrammeEventHandler ReceiveTelegramme
        {
            add
            {
                this.ReceiveTelegrammeEvent += value;
            }
            remove
            {
                this.ReceiveTelegrammeEvent -= value;
            }
        }

        public VabusAL()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because the setter writes straight into axVaBus321,
            // which must already exist.
            this.Baudrate = BaudrateEnum.Standard;
            this._pcAddress = (int) VabusAddress.PC;
            // Goes through the setter so the address also reaches the control's PCAdr.
            this.PCAddress = this._pcAddress;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        /// <summary>
        /// Raises with this control as sender; does nothing when no handler is attached.
        /// </summary>
        protected void OnReceiveTelegramme(ReceiveTelegrammeEventArgs e)
        {
            if (this.ReceiveTelegrammeEvent != null)
            {
                this.ReceiveTelegrammeEvent(this, e);
            }
        }

        /// <summary>
        /// Splits the received bytes into header and info: for a length of 5, bytes 0 to 2 become
        /// destination, function and source, and infos gets the 2 bytes at indices 3 and 4. A zero
        /// length raises nothing.
        /// </summary>
        private void axVaBus321_TeleReceived(object sender, EventArgs e)
        {
            if (this.axVaBus321.ReceivedTeleLen != 0)
            {
                byte[] infos = new byte[this.axVaBus321.ReceivedTeleLen - 3];
                byte destination = Convert.ToByte(this.axVaBus321.get_ReceivedTeleBytes(0));
                byte function = Convert.ToByte(this.axVaBus321.get_ReceivedTeleBytes(1));
                byte source = Convert.ToByte(this.axVaBus321.get_ReceivedTeleBytes(2));
                int state = Convert.ToInt16(this.axVaBus321.ReceivedTeleStatus);
                DateTime receiveTime = this.axVaBus321.ReceivedTeleTimeDate;
                // Adds the sub-second part from the tick count, for example 12345 ticks adds 345
                // ms.
                receiveTime = receiveTime.AddMilliseconds(this.axVaBus321.ReceivedTeleTimerTicks % 0x3e8);
                for (short i = 3; i < this.axVaBus321.ReceivedTeleLen; i = (short) (i + 1))
                {
                    infos[i - 3] = Convert.ToByte(this.axVaBus321.get_ReceivedTeleBytes(i));
                }
                ReceiveTelegrammeEventArgs newTelegramme = new ReceiveTelegrammeEventArgs(function, destination, source, infos, state, receiveTime);
                // Reception is re-armed before handlers run, so a handler that throws leaves
                // reception on.
                this.axVaBus321.ReadyForReceive = true;
                this.OnReceiveTelegramme(newTelegramme);
            }
        }

        /// <summary>
        /// Designer layout; it also hooks TeleReceived and restores the control state from
        /// resources between BeginInit and EndInit.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VabusAL));
            this.label1 = new Label();
            this.axVaBus321 = new AxVaBus32();
            this.axVaBus321.BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x52, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "VabusAL";
            this.axVaBus321.Enabled = true;
            this.axVaBus321.Location = new Point(0x24, 70);
            this.axVaBus321.Name = "axVaBus321";
            this.axVaBus321.OcxState = (AxHost.State) resources.GetObject("axVaBus321.OcxState");
            this.axVaBus321.Size = new Size(100, 50);
            this.axVaBus321.TabIndex = 1;
            this.axVaBus321.TeleReceived += new EventHandler(this.axVaBus321_TeleReceived);
            base.Controls.Add(this.axVaBus321);
            base.Controls.Add(this.label1);
            base.Name = "VabusAL";
            base.Size = new Size(0xbb, 0xac);
            this.axVaBus321.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public bool Close()
        {
            // True only when ClosePort returns 0.
            return ((this.axVaBus321.ClosePort() == 0) ? true : false);
        }

        /// <summary>
        /// values must hold the port number as a decimal string; Convert.ToInt16 throws
        /// FormatException on other text. Every setting is pushed before OpenPort, whose result is
        /// returned unchanged as a ushort.
        /// </summary>
        public ushort Init(string values)
        {
            this.axVaBus321.CommPort = Convert.ToInt16(values);
            this.axVaBus321.Baudrate = (int) this._baudrate;
            this.axVaBus321.PCAdr = (short) this._pcAddress;
            // Answer mode is always switched on here, whatever PCAnswerMode holds. Event mode is
            // switched on through UseEventMode, so that a block write, which restores the mode it
            // found, leaves event notification on.
            this.axVaBus321.PCAnswerMode = true;
            this.axVaBus321.TeleAllBytes = false;
            this.axVaBus321.TestForInterface = true;
            this.UseEventMode = true;
            return (ushort) this.axVaBus321.OpenPort();
        }

        /// <summary>
        /// Sends a whole telegram and blocks for the reply. The received bytes, header included,
        /// are copied only when both checks below pass.
        /// </summary>
        public SendAndReceiveReturn SendAndWaitForReceive(byte[] Telebytes, int msWaitTime)
        {
            SendAndReceiveReturn result = new SendAndReceiveReturn();
            short[] tempbytes = new short[Telebytes.Length];
            for (int i = 0; i < Telebytes.Length; i++)
            {
                tempbytes[i] = Convert.ToInt16(Telebytes[i]);
            }
            this.axVaBus321.TransmitTeleArray = tempbytes;
            this.axVaBus321.TransmitAndReceive(msWaitTime);
            // Unless the function byte is DoSystemcheck, waits and retransmits in 1000 ms rounds
            // for as long as the control reports it is still ready for receive.
            while (this.axVaBus321.ReadyForReceive && (tempbytes[1] != (short) VabusFunctions.DoSystemcheck))
            {
                this.axVaBus321.WaitForReceive(0x3e8);
                this.axVaBus321.TransmitAndReceive(0x3e8);
            }
            this.axVaBus321.ReadyForReceive = true;
            // The expected send status depends on the low nibble of the destination byte. 0x1F
            // gives 0x1F | 0xF0 = 0xFF, so success needs status 0; 0x12 gives 0xF2, so success
            // needs status 6.
            if (((this.axVaBus321.TransmitTeleStatus == 6) && ((tempbytes[0] | 240) != 0xff)) || ((this.axVaBus321.TransmitTeleStatus == 0) && ((tempbytes[0] | 240) == 0xff)))
            {
                if ((ushort) this.axVaBus321.ReceivedTeleStatus == 6)
                {
                    short i;
                    // Unlike the event path, the array keeps the three header bytes.
                    byte[] tempstreambytes = new byte[this.axVaBus321.ReceivedTeleLen];
                    for (i = 0; i < this.axVaBus321.ReceivedTeleLen; i = (short) (i + 1))
                    {
                        tempstreambytes[i] = Convert.ToByte(this.axVaBus321.get_ReceivedTeleBytes(i));
                    }
                    result.ReceiveTelebytes = tempstreambytes;
                    result.ReceiveTimeAndDateInfo = this.axVaBus321.ReceivedTeleTimeDate;
                    result.ReceiveStatus = 0;
                }
                result.SendStatus = 0;
                result.SendTimeAndDateInfo = this.axVaBus321.TransmitTeleTimeDate;
            }
            else
            {
                // Both statuses get the error code, but the send time is still reported.
                result.SendStatus = (ushort) VabusTransmitAndWaitReturnValues.TransmitOrReceiveError;
                result.ReceiveStatus = (ushort) VabusTransmitAndWaitReturnValues.TransmitOrReceiveError;
                result.SendTimeAndDateInfo = this.axVaBus321.TransmitTeleTimeDate;
            }
            this.axVaBus321.ReadyForReceive = true;
            return result;
        }

        /// <summary>
        /// Sends without waiting for a reply; Telebytes must already hold the three header bytes.
        /// </summary>
        public SendTelegramReturn SendTelegram(byte[] Telebytes)
        {
            SendTelegramReturn result = new SendTelegramReturn();
            short[] tempbytes = new short[Telebytes.Length];
            for (int i = 0; i < Telebytes.Length; i++)
            {
                tempbytes[i] = Convert.ToInt16(Telebytes[i]);
            }
            this.axVaBus321.TransmitTeleArray = tempbytes;
            this.axVaBus321.TransmitTele();
            result.Status = this.axVaBus321.TransmitTeleStatus;
            DateTime tempTime = this.axVaBus321.TransmitTeleTimeDate;
            // Same sub-second tick adjustment as on receive.
            tempTime = tempTime.AddMilliseconds(this.axVaBus321.TransmitTeleTimerTicks % 0x3e8);
            result.TimeAndDateInfo = tempTime;
            return result;
        }

        /// <summary>
        /// Builds the three header bytes from the arguments and appends Infos, so an empty Infos
        /// sends a three-byte telegram.
        /// </summary>
        public SendTelegramReturn SendTelegram(byte Destination, byte Function, byte Source, byte[] Infos)
        {
            SendTelegramReturn result = new SendTelegramReturn();
            short[] tempbytes = new short[Infos.Length + 3];
            tempbytes[0] = Destination;
            tempbytes[1] = Function;
            tempbytes[2] = Source;
            for (int i = 0; i < Infos.Length; i++)
            {
                tempbytes[i + 3] = Convert.ToInt16(Infos[i]);
            }
            this.axVaBus321.TransmitTeleArray = tempbytes;
            this.axVaBus321.TransmitTele();
            result.Status = this.axVaBus321.TransmitTeleStatus;
            DateTime tempTime = this.axVaBus321.TransmitTeleTimeDate;
            tempTime = tempTime.AddMilliseconds(this.axVaBus321.TransmitTeleTimerTicks % 0x3e8);
            result.TimeAndDateInfo = tempTime;
            return result;
        }

        public BaudrateEnum Baudrate
        {
            get
            {
                return this._baudrate;
            }
            set
            {
                // NotSet is stored as Standard, so the getter never returns NotSet.
                if (value == BaudrateEnum.NotSet)
                {
                    this._baudrate = BaudrateEnum.Standard;
                }
                else
                {
                    this._baudrate = value;
                }
                this.axVaBus321.Baudrate = (int) this._baudrate;
            }
        }

        public int PCAddress
        {
            get
            {
                return this._pcAddress;
            }
            set
            {
                // Zero is ignored, and the previous address stays in the field and the control.
                if (value != 0)
                {
                    this._pcAddress = value;
                    this.axVaBus321.PCAdr = (short) this._pcAddress;
                }
            }
        }

        public bool PCAnswerMode
        {
            get
            {
                return this._pcAnswerMode;
            }
            set
            {
                // Only cached here; Init does not read it.
                this._pcAnswerMode = value;
            }
        }

        public bool UseEventMode
        {
            get
            {
                return this._useEventMode;
            }
            set
            {
                this._useEventMode = value;
                // Mirrors the flag onto the control's UseEventNotification, on which TeleReceived
                // notification depends.
                if (this._useEventMode)
                {
                    this.axVaBus321.UseEventNotification = true;
                }
                else
                {
                    this.axVaBus321.UseEventNotification = false;
                }
            }
        }
    }
}
