using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using Tallavel.Vabus.Interfaces;

namespace Tallavel.Vabus
{
	/// <summary>
	/// Blocking front end for vabusAL1. Every wait uses Thread.Sleep on the calling thread. Single
	/// requests poll flags that vabusAL1_ReceiveTelegramme clears, while block transfers wait
	/// inside SendAndWaitForReceive. The codes raised here are 0xF001 for no reply in time, 0xF002
	/// for a failed send, 0xF003 for retries used up, 0xF005 for a wrong reply count, 0xF00E for an
	/// address over 8 bytes, and 0xF00F for a null argument or an unknown open result.
	/// </summary>
	public class VabusTL : System.Windows.Forms.UserControl, Tallavel.Vabus.Interfaces.IVabusTL
	{
		//General
		private byte[] _readData;
		private byte[] _readDataBlock;
		private ushort _errorCode;
		private string[] _deviceStatus;
		private byte[] _systemCheckStatus;
		private bool BroadcastTelegramSent;
		private bool telegramReceived = false;
		private bool waitForWriteDataReply = false;
		private bool waitForDeleteMemReply = false;
		private bool waitForSystemCheckReply = false;
		private bool waitForReadDataReply = false;

		//ReadWriteData Block
		private ushort writeBlockPartEvent;
		private ushort readBlockPartEvent;
		
		//MaximumWaitTimeForRequest
		private byte _maxWaitTime = 1;
		private byte _maxWaitTimeBrdCast = 30;

		//WriteData
		private ushort countOfMemBlocksToDelete;
		//result collection
		private StringCollection myCol = new StringCollection();

		//Designer...
		private System.Windows.Forms.Label label1;
		private VabusAL vabusAL1;

		//MaxRetryValue
		private byte _maxRetryValue = 2;
		//Datablock write options
		private ushort countOfMemBytesToWrite;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public VabusTL()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
			// These keep the last single read and write result codes in readBlockPartEvent and
			// writeBlockPartEvent.
			WriteDataResultEvent += new StatusChangedEventHandler(this.WriteDataResultForBlockEvent);
			ReadDataResultEvent += new StatusChangedEventHandler(this.ReadDataResultForBlockEvent);
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der
		/// Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
        private void InitializeComponent()
        {
			label1 = new System.Windows.Forms.Label();
			vabusAL1 = new VabusAL();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(12, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(85, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Vabus TL";
			//
			// vabusAL1
			//
			this.vabusAL1.Baudrate = Tallavel.Vabus.Interfaces.BaudrateEnum.Standard;
			this.vabusAL1.Location = new System.Drawing.Point(31, 54);
			this.vabusAL1.Name = "vabusAL1";
			this.vabusAL1.PCAddress = 240;
			this.vabusAL1.PCAnswerMode = false;
			this.vabusAL1.Size = new System.Drawing.Size(187, 172);
			this.vabusAL1.TabIndex = 1;
			this.vabusAL1.ReceiveTelegramme += new Tallavel.Vabus.Interfaces.ReceiveTelegrammeEventHandler(this.vabusAL1_ReceiveTelegramme);
			this.Controls.Add(this.vabusAL1);
			this.Controls.Add(this.label1);
			this.Name = "VabusTL";
			this.Size = new System.Drawing.Size(258, 244);
			this.ResumeLayout(false);
			this.PerformLayout();
        }
		#endregion

		#region General
		/// <summary>
		/// Values of the read requests
		/// </summary>
		public byte[] ReadDataBlockValues
		{
			get{return _readDataBlock;}
			set{_readDataBlock = value;}
		}
		/// <summary>
		/// Single word read access
		/// </summary>
		public byte[] ReadDataValues
		{
			get{return _readData;}
			set{_readData = value;}
		}
		/// <summary>
		/// Error code
		/// </summary>
		public ushort ErrorCode
		{
			get{return _errorCode;}
			set{_errorCode = value;}
		}
		/// <summary>
		/// Returns the status of a broadcast telegram as a string
		/// </summary>
		public string[] DeviceStatus
		{
			get{return _deviceStatus;}
			set{_deviceStatus = value;}
		}
		/// <summary>
		/// Specifies the maximum response time for a request
		/// </summary>
		public byte  MaximumWaitTimeForRequest
		{
			get{return _maxWaitTime;}
			set{_maxWaitTime = value;}
		}
		/// <summary>
		/// Specifies the maximum response time for a broadcast request
		/// </summary>
		public byte MaxWaitTimeForBroadcastRequest
		{
			get{return _maxWaitTimeBrdCast;}
			set{_maxWaitTimeBrdCast = value;}
		}
		/// <summary>
		/// Result of SystemCheck
		/// </summary>
		public byte[] SystemCheckStatus
		{
			get{return _systemCheckStatus;}
			set{_systemCheckStatus = value;}
		}
		/// <summary>
		/// Max retries if an error occurs
		/// </summary>
		public byte MaxRetryValue
		{
			get{return _maxRetryValue;}
			set{_maxRetryValue = value;}
		}
		#endregion
		
		#region  Equipment Functions
		/// <summary>
		///		Sets the communications parameters
		///		for the serial port or for the vabus modem
		/// </summary>
		/// <param name="Values">
		/// Contains the used port values. Format: "Commuication Port /Baudrate/ Address".
		/// as "COM1 /2400,n,7,1/ 0x3" or "10.5.10.222 /11520,n,8,1/ 0x3" for IP.
		/// Use a space between the parameters values</param>
        /// <returns> Returnvalues of the comport open function</returns> 
		public ushort Open(string values)
		{
			//Open the port of the Application Layer
			ushort openReturn;
			
			openReturn = vabusAL1.Init(values);
			// Unboxing each enum value to ushort only works while the enum's underlying type is
			// ushort. Results not defined in VabusOpenPortReturnValues come back as 0xF00F.
			foreach (ushort a in Enum.GetValues(typeof(VabusOpenPortReturnValues)))
			{
				if(a == openReturn)
				{
					return a;
				}
			}
			return (ushort) VabusOpenPortReturnValues.UndefinedError;
		}
		/// <summary>
		/// Close the comport and releases the resources of the port
		/// </summary>
		public bool Close()
		{
			//Close the Application Layer port
			return vabusAL1.Close();
		}
		/// <summary>
		/// Reset one or every devices address to 0x01
		/// </summary>
		/// <param name="Address">Destination address for broadcast 0xFF</param>
		public bool ResetAddress(byte Address)
		{
			// Every telegram starts with the destination address, the function code and 0xF0,
			// which is 240, the PCAddress given to vabusAL1.
			byte[] telebytes ={0,0x01,0xF0};
			telebytes[0] = Address;
			SendTelegramReturn Result = new SendTelegramReturn();
			Result = vabusAL1.SendTelegram(telebytes);
			// Send status 0 and 6 both count as success in every method of this class.
			if (Result.Status == 0 || Result.Status == 6)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Requests the status of one or every device. Result as event
		/// </summary>
		/// <param name="Address">Destination address for broadcast 0xFF</param>
		public void GetStatusOfAddress(byte Address)
		{
			byte[] send;
			if(Address == 0xFF)
			{
				BroadcastTelegramSent = true;
				send = new byte[3]{0xFF,0x02,0xF0};
			}
			else
			{
				BroadcastTelegramSent = false;
				send = new byte[3] {Address,0x02,0xF0};
			}

			SendTelegramReturn Result = new SendTelegramReturn();
			Result = vabusAL1.SendTelegram(send);
			if (Result.Status == 0 || Result.Status == 6)
			{
				if(BroadcastTelegramSent)
				{
					ProgressVChangedEventArgs e = new ProgressVChangedEventArgs(0,0);
					// The broadcast wait runs MaxWaitTimeForBroadcastRequest + 1 steps of at least
					// 101 × 5 ms. With the default 30 that is 31 steps, about 15.7 s. Progress is
					// reported on even steps, and a setting of zero makes the percent division
					// throw.
					for(int i = 0; i <= _maxWaitTimeBrdCast ; i++)
					{
						for(int j = 0;j <=100 ;j ++)
						{
							System.Threading.Thread.Sleep(5);
						}
						if((i%2) == 0)
						{
							e.Position = i;
							e.Percent = Convert.ToByte(((i * 100)/ _maxWaitTimeBrdCast));
							OnStatusOfBroadcastProgressEvent(e);
						}
					}
				}
				else
				{
					// A single device always gets the full MaximumWaitTimeForRequest wait, 100 ×
					// 10 ms per unit, even if it answers earlier.
					for(int i= 0; i < _maxWaitTime * 100 ; i++)
					{
						System.Threading.Thread.Sleep(10);
					}
					ProgressVChangedEventArgs e = new ProgressVChangedEventArgs(100,1);
					OnStatusOfBroadcastProgressEvent(e);
				}
				// Replies collected during the wait are moved into DeviceStatus and the collection
				// is cleared, so a reply that comes later lands in the next request's result. No
				// replies gives an empty array. Null is set only when sending fails.
				this._deviceStatus = new string[myCol.Count];
				this.myCol.CopyTo(this._deviceStatus,0);
				myCol.Clear();
				StatusChangedEventArgs ar = new StatusChangedEventArgs(0);
				OnStatusOfAddressResultEvent(ar);
			}
			else
			{
				StatusChangedEventArgs ar = new StatusChangedEventArgs(Result.Status);
				this._deviceStatus = null;
				OnStatusOfAddressResultEvent(ar);
			}
		}
		/// <summary>
		/// Requests the status of one or every device (Infobyte 0x00 = Direct, 0x01 = Indirect). Result als event
		/// </summary>
		/// <param name="Address">Destination address for broadcast 0xFF</param>
		/// <param name="Infobyte">Information Byte: 0x00 = Direct, 0x01 = Indirect</param>
        public void GetStatusOfAddress(byte Address, byte Infobyte)
        {
            byte[] send;
            if (Address == 0xFF)
            {
                BroadcastTelegramSent = true;
                send = new byte[4] { 0xFF, 0x02, 0xF0, 0x00 };
                send[3] = Infobyte;

            }
            else
            {
                BroadcastTelegramSent = false;
                send = new byte[4] { Address, 0x02, 0xF0, 0x00 };
                send[3] = Infobyte;
            }

            SendTelegramReturn Result = new SendTelegramReturn();
            Result = vabusAL1.SendTelegram(send);
            if (Result.Status == 0 || Result.Status == 6)
            {
                if (BroadcastTelegramSent)
                {
                    ProgressVChangedEventArgs e = new ProgressVChangedEventArgs(0, 0);
                    // This overload always waits nine steps, about 4.5 s, whatever
                    // MaxWaitTimeForBroadcastRequest is set to.
                    for (int i = 0; i <= 8; i++)
                    {
                        for (int j = 0; j <= 100; j++)
                        {
                            System.Threading.Thread.Sleep(5);
                        }
                        if ((i % 2) == 0)
                        {
                            e.Position = i;
                            e.Percent = Convert.ToByte(((i * 100) / 8));
                            OnStatusOfBroadcastProgressEvent(e);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < _maxWaitTime * 100; i++)
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                    ProgressVChangedEventArgs e = new ProgressVChangedEventArgs(100, 1);
                    OnStatusOfBroadcastProgressEvent(e);
                }
                this._deviceStatus = new string[myCol.Count];
                this.myCol.CopyTo(this._deviceStatus, 0);
                myCol.Clear();
                StatusChangedEventArgs ar = new StatusChangedEventArgs(0);
                OnStatusOfAddressResultEvent(ar);
            }
            else
            {
                StatusChangedEventArgs ar = new StatusChangedEventArgs(Result.Status);
                this._deviceStatus = null;
                OnStatusOfAddressResultEvent(ar);
            }
        }
		/// <summary>
		/// Request a word from the device. Result as event
		/// (A maximum of 3 bytes can be requested)
		/// </summary>
		/// <param name="VarioUnitAddress">Devices Address</param>
		/// <param name="Address">The memory address to be read (range 0x00-0xFFFFFFFFFFFFFFFF)</param>
		public void ReadData(byte VarioUnitAddress, byte[] Address)
		{
			if(Address != null)
			{
				// The memory address is sent with at least three bytes, and shorter addresses are
				// padded with leading zeros, so {0x12} goes out as 00 00 12.
				byte[] telebytes = new byte[3 + Math.Max(Address.Length, 3)];
				telebytes[0] = VarioUnitAddress;
				telebytes[1] = 0x03;
				telebytes[2] = 0xF0;
				for(int i = 0; i < Address.Length;i++)
				{
					telebytes[telebytes.Length - Address.Length + i] = Address[i];
				}
				if (Address.Length < 3)
					for (int i = 0; i < (3 - Address.Length); i++)
						telebytes[3 + i] = 0x00;

				SendTelegramReturn Result = new SendTelegramReturn();
				waitForReadDataReply = true;
				Result = vabusAL1.SendTelegram(telebytes);
				if(Result.Status != 0 && Result.Status != 6)
				{
					waitForReadDataReply = false;
					StatusChangedEventArgs ar = new StatusChangedEventArgs((int) VabusReadDataReturnValues.AckError);
					OnReadDataResultEvent(ar);
					return;
				}
				else
				{
					// The wait polls every 10 ms for nominally MaximumWaitTimeForRequest seconds,
					// 1 s by default, and ends early once the receive handler clears the flag.
					// Success is reported from the handler, so this method itself fires only
					// 0xF001, 0xF002 or 0xF00F.
					int i = (_maxWaitTime * 100);
					this.telegramReceived = false;
					while(waitForReadDataReply && i>0)
					{
						i--;
						System.Threading.Thread.Sleep(10);
					}
					if(waitForReadDataReply)
					{
						waitForReadDataReply = false;
						StatusChangedEventArgs ar = new StatusChangedEventArgs((int) VabusReadDataReturnValues.AnswerTimeOut);
						OnReadDataResultEvent(ar);
						return;
					}
				}	

			}
			else
			{
				StatusChangedEventArgs ar = new StatusChangedEventArgs((int) VabusReadDataReturnValues.InvalidParams);
				OnReadDataResultEvent(ar);
				return;
			}
		}
		/// <summary>
		/// Requests data block from the device. Result as event
		/// No limit for size of data block
		/// </summary>
		/// <param name="VarioUnitAddress">Devices Address</param>
		/// <param name="Address">The memory address to be read (range 0x00-0xFFFFFFFFFFFFFFFF)</param>
		/// <param name="DataBlockSize">Size of memory sequence to be reas (0x00-0xFFFFFFFF)</param>
		public void ReadDataBlock(byte VarioUnitAddress, byte[] Address, UInt32 DataBlockSize)
		{
			ReadDataBlock(VarioUnitAddress,Address,DataBlockSize,2500);
		}

		/// <summary>
		/// Requests data block from the device. Result as event. If connection was initialized
		/// with IP address then partWaitTime is the maximum time for receiveing a telegram.
		/// If connection is initialized with comport, the global vabus waittime is set to 300ms.
		/// No limit for size of data block
		/// </summary>
		/// <param name="VarioUnitAddress">Devices Address</param>
		/// <param name="Address">The memory address to be read (range 0x00-0xFFFFFFFFFFFFFFFF)</param>
		/// <param name="DataBlockSize">Size of memory sequence to be reas (0x00-0xFFFFFFFF)</param>
		/// <param name="PartWaitTime">The maximum time for receiving a telegram in ms if an IP connection is used</param>
		public void ReadDataBlock(byte VarioUnitAddress, byte[] Address, UInt32 DataBlockSize, int PartWaitTime)
		{
			ulong memoryAddress = 0;
			//Build address
			if (Address != null)
			{
				// The result buffer is replaced before the address length is checked, so a
				// rejected call still discards the previous block.
				_readDataBlock = new byte[DataBlockSize];
				// The address is folded big-endian into a ulong, so {0x01,0x02} becomes 0x0102.
				// More than 8 bytes cannot be held and is rejected with 0xF00E.
				if(Address.Length > 8)
				{
					StatusChangedEventArgs stChEvArg;
					stChEvArg = new StatusChangedEventArgs((int) VabusReadDataBlockReturnValues.InvalidReadAddress);
					OnReadDataBlockResultEvent(stChEvArg);
					return;
				}

				for(int switchvar = 0; switchvar < Address.Length; switchvar++)
				{
					memoryAddress <<= 8;
					memoryAddress += Address[switchvar];
				}
				//Initialize some variables
				ProgressVChangedEventArgs myProgressArgs = new ProgressVChangedEventArgs(0,0);
				
				SendAndReceiveReturn result = new SendAndReceiveReturn();
				
				byte[] destEEprom = new byte[8];
				byte[] sendBytes = new byte[3 + Address.Length];
				byte errorCounter = 0;
				
                UInt32 globalIndex = 0;
				// The number of full 16-byte chunks and the remainder are worked out up front, and
				// the last chunk copies only lengthBulkRest bytes. For a DataBlockSize of 40 this
				// gives i = 2 and lengthBulkRest = 8, so the chunks copy 16, 16 and 8 bytes.
				UInt16 lengthBulkRest = Convert.ToUInt16(DataBlockSize % 16);
                UInt32 i = (DataBlockSize - lengthBulkRest) / 16;
				// The wait time is raised to 3 for the transfer and restored afterwards. Event
				// mode is switched off, so each reply is taken from the return value of
				// SendAndWaitForReceive.
				byte savedWaitTime = this._maxWaitTime;
				this._maxWaitTime = 3;

				this.vabusAL1.UseEventMode = false;
                for (ulong index = memoryAddress; index < memoryAddress + DataBlockSize; index = index + 16)
                {
					//convert memoryAddress to bytes
					UInt64 memAdr = index;
					for (int k = 7; k >= 0; k--)
					{
						destEEprom[k] = (byte)(memAdr & 0xFF);
						memAdr >>= 8;
					}
					//remove leading zero bytes
					byte[] destination = new byte[8];
					System.Array.Copy(destEEprom,destination,8);
					// Leading zero bytes are stripped, but at least three address bytes are kept
					// because j stops before index 5. Index 0x0120 goes out as 00 01 20, and index
					// 0x12345678 stays 12 34 56 78.
					for (int j = 0; j < (destEEprom.Length - 3); j++)
					{
						if (destEEprom[j] == 0)
						{
							destination = new byte[(destEEprom.Length - j - 1)];
							System.Array.Copy(destEEprom,(j + 1),destination,0,(destEEprom.Length - j - 1));
						}
						else
						{
							j = destEEprom.Length;
						}
					}
					sendBytes = new byte[3 + destination.Length];
					sendBytes[0] = VarioUnitAddress;
					sendBytes[1] = 0x03;
					sendBytes[2] = 0xF0;
					System.Array.Copy(destination,0,sendBytes,3, destination.Length);

					result = this.vabusAL1.SendAndWaitForReceive(sendBytes,PartWaitTime);
					// A chunk whose receive status is 0xF001 is sent again, as in WriteDataBlock,
					// up to MaxRetryValue times; then the read gives up with 0xF003.
					if(result.ReceiveStatus != (ushort) VabusTransmitAndWaitReturnValues.TransmitOrReceiveError)
					{
						//Fire the progress event after each successfull block transfer
						myProgressArgs.Position = (ushort)index - (ushort)memoryAddress;
						// Position is the chunk's offset from the start address, cut to 16 bits.
						// Percent is 100 minus the remaining share of DataBlockSize + 16, rounded
						// by Convert.ToByte. For 32 bytes read from address 0, the two chunks
						// report 33 and 67.
						myProgressArgs.Percent = Convert.ToByte(100-(((double)memoryAddress + (double)DataBlockSize - (double)index)/((double)DataBlockSize+16)*100));
						OnReadDataBlockProgressEvent(myProgressArgs);
						if(globalIndex < i)
						{
							// The payload starts after the three header bytes of the reply
							// telegram.
							Array.Copy(result.ReceiveTelebytes,3,this._readDataBlock,globalIndex * 16,16);
						}
						else
						{
							Array.Copy(result.ReceiveTelebytes,3,this._readDataBlock,globalIndex*16,lengthBulkRest);
						}
						globalIndex ++;
						errorCounter = 0;
					}
					else if(errorCounter < this._maxRetryValue)
					{
						errorCounter ++;
						index = index - 16;
					}
					else
					{
						this._maxWaitTime = savedWaitTime;
						this.vabusAL1.UseEventMode = true;
						StatusChangedEventArgs stChEvArg3 = new StatusChangedEventArgs((int) VabusReadDataBlockReturnValues.PartReadError);
						OnReadDataBlockResultEvent(stChEvArg3);
						return;
					}

				}
				this._maxWaitTime = savedWaitTime;
				// Event mode is switched on here, whatever it was before the call.
				this.vabusAL1.UseEventMode = true;
				StatusChangedEventArgs stChEvArg2 = new StatusChangedEventArgs(0);
				OnReadDataBlockResultEvent(stChEvArg2);
				return;
			}		
			else
			{
				StatusChangedEventArgs stChEvArg;
				stChEvArg = new StatusChangedEventArgs((int) VabusReadDataBlockReturnValues.InvalidParams);
				OnReadDataBlockResultEvent(stChEvArg);
				return;
			}
		}
		/// <summary>
		/// Sends a 8 bit data word to the device. Result as event
		/// </summary>
		/// <param name="VarioUnitAddress">Devices Address</param>
		/// <param name="Address">The memory address to be written (range 0x00-0xFFFFFFFFFFFFFFFF)</param>
		/// <param name="DataToWrite">Data block to be written</param>
		public void WriteData(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite)
		{
			if(Address != null && DataToWrite != null)
			{
				byte[] telebytes = new byte[3 + Address.Length + 1 + DataToWrite.Length];
				
				telebytes[0] = VarioUnitAddress;
				telebytes[1] = 0x04;
				telebytes[2] = 0xF0;
				for(int i = 0; i < Address.Length;i++)
				{
					telebytes[3+i] = Address[i];
				}
				// Convert.ToByte throws OverflowException for more than 255 data bytes, and this
				// happens before the empty check below.
				telebytes[3+Address.Length] = Convert.ToByte(DataToWrite.Length);
				for(int i = 0; i < DataToWrite.Length;i++)
				{
					telebytes[3+Address.Length+1+i] = DataToWrite[i];
				}
				// Empty data reports success without sending.
				if(DataToWrite.Length != 0)
				{
					// The 0x1D case compares the device's byte count with this value and reports
					// 0xF005 on a mismatch.
					countOfMemBytesToWrite = Convert.ToUInt16(DataToWrite.Length);
					SendTelegramReturn Result = new SendTelegramReturn();
					waitForWriteDataReply = true;
					Result = vabusAL1.SendTelegram(telebytes);
					if(Result.Status != 0 && Result.Status != 6)
					{
						waitForWriteDataReply = false;
						StatusChangedEventArgs ar = new StatusChangedEventArgs((int) VabusWriteDataReturnValues.AckError);
						OnWriteDataResultEvent(ar);
						return;
					}
					else
					{
						int i = (_maxWaitTime * 100);
						this.telegramReceived = false;
						while(waitForWriteDataReply && i>0)
						{
							i--;
							System.Threading.Thread.Sleep(10);
						}
						if(waitForWriteDataReply)
						{
							waitForWriteDataReply = false;
							StatusChangedEventArgs ar = new StatusChangedEventArgs((int) VabusWriteDataReturnValues.AnswerTimeOut);
							OnWriteDataResultEvent(ar);
							return;
						}
					}

				}
				else
				{
					StatusChangedEventArgs ar2 = new StatusChangedEventArgs(0x0000);
					OnWriteDataResultEvent(ar2);
					return;
				}
			}
			else
			{
				StatusChangedEventArgs ar = new StatusChangedEventArgs((int) VabusWriteDataReturnValues.InvalidParams);
				OnWriteDataResultEvent(ar);
				return;
			}
		}
		/// <summary>
		/// Sends a data block with arbitrary lenght to the device. Result as event
		/// </summary>
		/// <param name="VarioUnitAddress">Devices Address</param>
		/// <param name="Address">The memory address to be written (range 0x00-0xFFFFFFFFFFFFFFFF)</param>
		/// <param name="DataToWrite">Data block to be written (max length 0xFFFFFFFF)</param>
		public void WriteDataBlock(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite)
		{
			WriteDataBlock(VarioUnitAddress,Address,DataToWrite,2500,0x00);
		}
		/// <summary>
		/// Sends a data block with arbitrary lenght to the device. Result as event
		/// </summary>
		/// <param name="VarioUnitAddress">Devices Address</param>
		/// <param name="Address">The memory address to be written (range 0x00-0xFFFFFFFFFFFFFFFF)</param>
		/// <param name="DataToWrite">Data block to be written</param>
		/// <param name="PartWaitTime">The maximum time to wait for an response traffic</param>
		public void WriteDataBlock(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite, int PartWaitTime)
		{
			WriteDataBlock(VarioUnitAddress,Address,DataToWrite,PartWaitTime,0x00);
		}
		/// <summary>
		/// Sends a data block with arbitrary lenght to the device. Result as event
		/// </summary>
		/// <param name="VarioUnitAddress">Devices Address</param>
		/// <param name="Address">The memory address to be written (range 0x00-0xFFFFFFFFFFFFFFFF)</param>
		/// <param name="DataToWrite">Data block to be written</param>
		/// <param name="PartWaitTime">The maximum time to wait for an response traffic</param>
        /// <param name="Options">Operand for switching on or off blind mode with Option bit 0
        /// Blind mode means, that if the vabus device sends a error with a false character counter in receive buffer, 
        /// the error is ignored and the next block will be written</param>
        public void WriteDataBlock(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite, int PartWaitTime, byte Options)
		{
			if(Address != null && DataToWrite != null)
			{
				// Empty DataToWrite skips the loop and reports success without sending.
				ulong wholeLenOfDataBytes = Convert.ToUInt64(DataToWrite.Length);
				ulong memoryAddress = 0;
				byte[] destEEprom = new byte[8];
				byte[] dataWordArray = new byte[16];
				byte errorCounter = 0;
				bool temporaryUseEventMode = vabusAL1.UseEventMode;
				bool ignoreErrors;
				if ((Options & 0x01) == 0x01)
					ignoreErrors = true;
				else
					ignoreErrors = false;
				
					
				if(Address.Length > 8)
				{
					StatusChangedEventArgs stChEvArg = new StatusChangedEventArgs((int) VabusWriteDataBlockReturnValues.InvalidWriteAddress);
					OnWriteDataBlockResultEvent(stChEvArg);
					return;
				}
				destEEprom = new byte[Address.Length];
				//				Divide/Convert Byte Array Address to an 64 bit long integer

				for(int switchvar = 0; switchvar < Address.Length; switchvar++)
				{
					memoryAddress <<= 8;
					memoryAddress += Address[switchvar];
				}

				vabusAL1.UseEventMode = false;

				for(ulong index = memoryAddress;index < memoryAddress + wholeLenOfDataBytes;index = index + 16)
				{
					for(int switchvar = 0; switchvar < Address.Length;switchvar++)
					{
						// Each chunk address is written with exactly as many bytes as the caller's
						// Address, most significant byte first. Higher bits of index that do not
						// fit are dropped. With Address {0x10,0x00} and index 0x1010 this gives 10
						// 10.
						destEEprom[switchvar] = (byte)(index >> (((Address.Length-1)-switchvar)*8));
					}
					// The last chunk holds only the remaining bytes, so 40 bytes are sent as 16,
					// 16 and 8.
					if(index+16 > (memoryAddress + wholeLenOfDataBytes))
					{
						dataWordArray = new byte[memoryAddress + wholeLenOfDataBytes - index];
					}
					else
					{
						dataWordArray = new byte[16];
					}
					for(int dataInd = 0; dataInd < dataWordArray.Length; dataInd++)
					{
						dataWordArray[dataInd] = DataToWrite[(index-memoryAddress)+(ulong)dataInd];
					}
					//				Building the telegram --> range of data bytes: 1-16
					byte [] telebytes = new byte[3 + destEEprom.Length + 1 + dataWordArray.Length];
					telebytes[0] = VarioUnitAddress;
					telebytes[1] = 0x04;
					telebytes[2] = 0xF0;
					Array.Copy(destEEprom,0,telebytes,3,destEEprom.Length);
					telebytes[3+destEEprom.Length] = (byte) dataWordArray.Length;
					Array.Copy(dataWordArray,0,telebytes,3+destEEprom.Length+1,dataWordArray.Length);
					//				Sending the telegram with WaitTimeControll for every part of the datablock
					SendAndReceiveReturn sendAndReceiveRetVal = vabusAL1.SendAndWaitForReceive(telebytes,PartWaitTime);
					if(sendAndReceiveRetVal.SendStatus == 0 && sendAndReceiveRetVal.ReceiveStatus == 0)
					{
						// Byte 3 of the reply is compared with the number of data bytes sent.
						// Option bit 0 accepts a mismatch here. It does not cover a failed send or
						// receive, which goes to the retry branch below.
						if(sendAndReceiveRetVal.ReceiveTelebytes[3] == dataWordArray.Length || ignoreErrors)
						{
							ProgressVChangedEventArgs e = new ProgressVChangedEventArgs(0,0);
							e.Position = (ushort)index - (ushort)memoryAddress;
							e.Percent = Convert.ToByte(100-(((double)memoryAddress + (double)DataToWrite.Length - (double)index)/(DataToWrite.Length+16)*100));
							OnWriteDataBlockProgressEvent(e);
							errorCounter = 0;
						}
						else
						{
							// errorCounter counts retries of the current chunk and is reset after
							// each accepted chunk. With the default MaxRetryValue of 2, a chunk
							// gets three attempts before 0xF003 is reported.
							if(errorCounter >= this._maxRetryValue)
							{
								vabusAL1.UseEventMode = temporaryUseEventMode;
								StatusChangedEventArgs stChEvArg = new StatusChangedEventArgs((int) VabusWriteDataBlockReturnValues.PartWriteError);
								OnWriteDataBlockResultEvent(stChEvArg);
								return;
							}
							else
							{
								errorCounter ++;
								// Stepping back 16 here cancels the loop's += 16, so the same
								// chunk is sent again. At index 0 the subtraction wraps around in
								// unchecked ulong arithmetic, and the increment brings it back to
								// 0.
								index = index - 16;
								//no clock/packet was recognized by the device
							}
						}
					}
					else
					{
						if(errorCounter >= this._maxRetryValue)
						{
							vabusAL1.UseEventMode = temporaryUseEventMode;
							StatusChangedEventArgs stChEvArg = new StatusChangedEventArgs((int) VabusWriteDataBlockReturnValues.PartWriteError);
							OnWriteDataBlockResultEvent(stChEvArg);
							return;
						}
						else
						{
							errorCounter ++;
							index = index - 16;
							// Vabus reported an error during sending telegram
						}
					}
				}
				// Event mode goes back to the value it had before the call.
				if (vabusAL1.UseEventMode != temporaryUseEventMode)
					vabusAL1.UseEventMode = temporaryUseEventMode;
				StatusChangedEventArgs stChEvArg2 = new StatusChangedEventArgs(0x0000);
				OnWriteDataBlockResultEvent(stChEvArg2);
				return;
			}
			else
			{
				StatusChangedEventArgs stChEvArg = new StatusChangedEventArgs((int) VabusWriteDataBlockReturnValues.InvalidParams);
				OnWriteDataBlockResultEvent(stChEvArg);
				return;
			}		}
		#endregion
		#region Vario Unit Functions
		/// <summary>
		/// Deletes a maximum of 4 memory units from flash/static-ram
		/// </summary>
		/// <param name="VarioUnitAddress">the address of the active device</param>
		/// <param name="MemorySectors">Cointains the loation data of the memory blocks</param>
		public void DeleteMemory(byte VarioUnitAddress, byte[] MemorySectors)
		{
			byte[] telebytes = {0x00,0x05,0xF0,0x00,0x00,0x00,0x00};
			telebytes[0] = VarioUnitAddress;
			countOfMemBlocksToDelete = 0;
			if(MemorySectors != null)
			{
				// Exactly four sector bytes are always sent. Missing entries are filled with 0xFF,
				// and entries past the fourth are ignored. countOfMemBlocksToDelete counts the
				// real entries so the reply can be checked.
				for(int i = 0; i < 4; i++)
				{
					if(MemorySectors.Length <= i)
					{
						telebytes[i + 3] = 0xFF;
					}
					else
					{
						telebytes[i + 3] = MemorySectors[i];
						countOfMemBlocksToDelete++;
					}
				}
			}
			else
			{
				// A null sector list reports success without sending anything.
				StatusChangedEventArgs ar = new StatusChangedEventArgs(0x0000);
				OnDeleteMemoryResultEvent(ar);
				return;
			}
			SendTelegramReturn Result = new SendTelegramReturn();
			waitForDeleteMemReply = true;
			this.telegramReceived = false;
			Result = vabusAL1.SendTelegram(telebytes);
			if(Result.Status != 0 && Result.Status != 6)
			{
				waitForDeleteMemReply = false;
				StatusChangedEventArgs ar = new StatusChangedEventArgs(0xF002);
				OnDeleteMemoryResultEvent(ar);
				return;
			}
			else
			{
				int i = (_maxWaitTime * 100);
				// This loop ends on telegramReceived, which the 0x11 and 0x12 cases also set.
				// Whether a timeout is reported depends only on waitForDeleteMemReply.
				while(!telegramReceived && i>0)
				{
					i--;
					System.Threading.Thread.Sleep(10);
				}
				if(waitForDeleteMemReply)
				{
					waitForDeleteMemReply = false;
					StatusChangedEventArgs ar = new StatusChangedEventArgs(0xF001);
					OnDeleteMemoryResultEvent(ar);
				}
			}	

		}
		/// <summary>
		/// Performs a memory test on the Fash, SRAM and EEprom.
		/// </summary>
		/// <param name="VarioUnitAddress">the address of the active device</param>
		/// <param name="SystemCheckType">01: quick testing, 02: thorough testing (default)
		///										03: thorough tesing, loop mode,04: quick testing, loop mode</param>
		public void DoSystemCheck(byte VarioUnitAddress, byte SystemCheckType)
		{
			byte[] telebytes = {0x00,0x06,0xF0,0x00};
			telebytes[0] = VarioUnitAddress;
			telebytes[3] = SystemCheckType;
			SendTelegramReturn Result = new SendTelegramReturn();
			// The flag is raised before sending because the 0x12 case clears it without checking
			// it. A reply handled while SendTelegram is still running therefore ends the wait
			// instead of being followed by a timeout.
			waitForSystemCheckReply = true;
			Result = vabusAL1.SendTelegram(telebytes);
			if(Result.Status != 0 && Result.Status != 6)
			{
				waitForSystemCheckReply = false;
				StatusChangedEventArgs ar = new StatusChangedEventArgs(0xF002);
				OnSystemCheckResultEvent(ar);
				return;
			}
			else
			{
				int i = (_maxWaitTime * 100);
				this.telegramReceived = false;
				while(waitForSystemCheckReply && i>0)
				{
					i--;
					System.Threading.Thread.Sleep(10);
				}
				if(waitForSystemCheckReply)
				{
					waitForSystemCheckReply = false;
					StatusChangedEventArgs ar = new StatusChangedEventArgs(0xF001);
					OnSystemCheckResultEvent(ar);
				}
			}	

		}
		/// <summary>
		/// Initialises the communication to web-interface
		/// </summary>
		/// <param name="VarioUnitAddress">the address of the active device</param>
		public bool StartConfigurationMode(byte VarioUnitAddress)
		{
			byte[] telebytes = {0x00,0x07,0xF0};
			telebytes[0] = VarioUnitAddress;
			SendTelegramReturn Result = new SendTelegramReturn();

			Result = vabusAL1.SendTelegram(telebytes);
			if(Result.Status == 0 || Result.Status == 6)
			{
				return true;
			}
			else
			{
				return false;
			}
	}
		/// <summary>
		/// Finishs the communication to the web-interface
		/// </summary>
		/// <param name="VarioUnitAddress">the address of the active device</param>
		public bool StopConfigurationMode(byte VarioUnitAddress)
		{
			byte[] telebytes = {0x00,0x08,0xF0};
			telebytes[0] = VarioUnitAddress;
			SendTelegramReturn Result = new SendTelegramReturn();

			Result = vabusAL1.SendTelegram(telebytes);
			if(Result.Status != 0 && Result.Status != 6)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		/// <summary>
		/// Aktiviert die Konfiguration auf dem Device
		/// </summary>
		/// <param name="VarioUnitAddress">the address of the active device</param>
		public void ActivateDeliveryConfiguration(byte VarioUnitAddress)
		{
			// No telegram is sent. The call blocks for 5 s and then reports 0.
			StatusChangedEventArgs ar = new StatusChangedEventArgs(0);
			try{
				System.Threading.Thread.Sleep(5000);
			}
			catch(Exception exe)
			{
				MessageBox.Show(this,"Exception ThreadSleep "+ exe.Message);
			}
			OnActivateDeliveryConfigurationResultEvent(ar);
		}

		/// <summary>
		/// Activates or deactivates the transparent mode for USB DebugString / Commandline
		/// </summary>
		/// <param name="VarioUnitAddress">the address of the active device</param>
		/// <param name="StartStop">true: Debug mode is activated / false: Debug mode is deactivated</param>
		public bool ActivateTransparentMode(byte VarioUnitAddress, bool StartStop)
		{
			byte[] telebytes = {0x00,0x2E,0xF0,0x00};
			telebytes[0] = VarioUnitAddress;
			if(StartStop)
				telebytes[3] = 0x01;
			else
				telebytes[3] = 0x00;
			SendTelegramReturn Result = new SendTelegramReturn();

			Result = vabusAL1.SendTelegram(telebytes);
			if(Result.Status != 0 && Result.Status != 6)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		#endregion

		#region Events
		//Own Events

		/// <summary>
		/// Event handling for status of address result
		/// </summary>
		public event Tallavel.Vabus.Interfaces.StatusChangedEventHandler StatusOfAddressResultEvent;
		/// <summary>
		/// Event handling for read datablock changed
		/// </summary>
		public event Tallavel.Vabus.Interfaces.StatusChangedEventHandler ReadDataBlockResultEvent;
		/// <summary>
		/// Event handling for write datablock result
		/// </summary>
		public event Tallavel.Vabus.Interfaces.StatusChangedEventHandler WriteDataBlockResultEvent;
		/// <summary>
		/// Event handling for read data result
		/// </summary>
		public event Tallavel.Vabus.Interfaces.StatusChangedEventHandler ReadDataResultEvent;
		/// <summary>
		/// Event handling for write data result
		/// </summary>
		public event Tallavel.Vabus.Interfaces.StatusChangedEventHandler WriteDataResultEvent;
		/// <summary>
		/// Event handling for delete memory result
		/// </summary>
		public event Tallavel.Vabus.Interfaces.StatusChangedEventHandler DeleteMemoryResultEvent;
		/// <summary>
		/// Event handling for systeM check result
		/// </summary>
		public event Tallavel.Vabus.Interfaces.StatusChangedEventHandler SystemCheckResultEvent;
		/// <summary>
		/// Event handling for activate configuration result
		/// </summary>
		public event Tallavel.Vabus.Interfaces.StatusChangedEventHandler ActivateDeliveryConfigurationResultEvent;
		/// <summary>
		/// Event handling for status of broadcast progress
		/// </summary>
		public event Tallavel.Vabus.Interfaces.ProgressChangedEventHandler StatusOfBroadcastProgressEvent;
		/// <summary>
		/// Event handling for read datablock changed
		/// </summary>
		public event Tallavel.Vabus.Interfaces.ProgressChangedEventHandler ReadDataBlockProgressEvent;
		/// <summary>
		/// Event handling for write datablock result
		/// </summary>
		public event Tallavel.Vabus.Interfaces.ProgressChangedEventHandler WriteDataBlockProgressEvent;
		/// <summary>
		/// Event handling for standerd event
		/// </summary>
		public event System.EventHandler StdEvent;

		//Trigger Events
		protected void OnStatusOfAddressResultEvent( StatusChangedEventArgs e )
		{
			if( StatusOfAddressResultEvent != null )
			StatusOfAddressResultEvent( this, e);
		}
		protected void OnReadDataBlockResultEvent(StatusChangedEventArgs e)
		{
			if(ReadDataBlockResultEvent != null)
				ReadDataBlockResultEvent(this,e);
		}
		protected void OnWriteDataBlockResultEvent(StatusChangedEventArgs e)
		{
			if( WriteDataBlockResultEvent != null)
				WriteDataBlockResultEvent( this,e);
		}
		protected void OnReadDataResultEvent(StatusChangedEventArgs e)
		{
			if( ReadDataResultEvent != null)
				ReadDataResultEvent( this,e);
		}
		protected void OnWriteDataResultEvent(StatusChangedEventArgs e)
		{
			if(WriteDataResultEvent != null)
				WriteDataResultEvent(this,e);
	}
		protected void OnDeleteMemoryResultEvent(StatusChangedEventArgs e)
		{
			if(DeleteMemoryResultEvent != null)
				DeleteMemoryResultEvent(this,e);
		}
		protected void OnSystemCheckResultEvent(StatusChangedEventArgs e)
		{
			if(SystemCheckResultEvent != null)
				SystemCheckResultEvent(this,e);
		}
		protected void OnActivateDeliveryConfigurationResultEvent(StatusChangedEventArgs e)
		{
			if(ActivateDeliveryConfigurationResultEvent != null)
				ActivateDeliveryConfigurationResultEvent(this,e);
		}
		protected void OnStatusOfBroadcastProgressEvent(ProgressVChangedEventArgs e)
		{
			if(StatusOfBroadcastProgressEvent != null)
				StatusOfBroadcastProgressEvent(this,e);
		}
		protected void OnReadDataBlockProgressEvent(ProgressVChangedEventArgs e)
		{
			if( ReadDataBlockProgressEvent != null)
				ReadDataBlockProgressEvent( this,e);
		}
		protected void OnWriteDataBlockProgressEvent(ProgressVChangedEventArgs e)
		{
			if( WriteDataBlockProgressEvent != null)
				WriteDataBlockProgressEvent( this,e);
		}
		protected void OnStdEvent(EventArgs e)
		{
			if(StdEvent != null)
				StdEvent(this,e);
		}

		//Internal Events
		private void WriteDataResultForBlockEvent(object sender, StatusChangedEventArgs e)
		{
			this.writeBlockPartEvent = ((UInt16) e.Result);
		}
		private void ReadDataResultForBlockEvent(object sender, StatusChangedEventArgs e)
		{
			this.readBlockPartEvent = (ushort) e.Result;
		}
		#endregion
		#region Handle the packets
		/// <summary>
		/// Replies are dispatched by function code, and codes without a case are ignored.
		/// </summary>
		private void vabusAL1_ReceiveTelegramme(object sender, ReceiveTelegrammeEventArgs e)
		{
			switch(e.Function)
			{
					#region Vabus Broadcast Request ACK
				// Each broadcast reply is kept as a line such as "ADR:05 INFO:01 02 " until
				// GetStatusOfAddress moves the collection into DeviceStatus.
				case 0x10:
					//lookup addresses
					System.Text.StringBuilder broadcastReceive = new System.Text.StringBuilder();
					broadcastReceive.Append(String.Format("ADR:{0:X2} INFO:",e.Source));
					for(int i = 0; i <= e.Info.Length-1; i++)
					{
						broadcastReceive.Append(String.Format("{0:X2} ",e.Info[i]));
					}
					myCol.Add(broadcastReceive.ToString());
					break;
					#endregion
				#region Vabus Delete Memory and Write Data ACK's
				case 0x1D:
					// If both the delete and the write flags are set, the reply is taken as the
					// delete acknowledgement.
					if(this.waitForDeleteMemReply)
					{
						// Cleared before telegramReceived, so the waiting DeleteMemory does not
						// report a timeout besides this result.
						waitForDeleteMemReply = false;
						this.telegramReceived = true;
						if(e.Info[0] == this.countOfMemBlocksToDelete)
						{
							StatusChangedEventArgs ar = new StatusChangedEventArgs(0x0000);
							OnDeleteMemoryResultEvent(ar);
						}
						else
						{
							// On a count mismatch, the status holds the device's count in the high
							// byte and the requested count in the low byte. A device that erased 2
							// of 3 sectors gives 0x0203.
							int statusCode = (e.Info[0]<<8) + this.countOfMemBlocksToDelete;
							StatusChangedEventArgs ar = new StatusChangedEventArgs(statusCode);
							OnDeleteMemoryResultEvent(ar);
						}
					}
					else if(waitForWriteDataReply)
					{
						this.telegramReceived = true;
						waitForWriteDataReply = false;
						if(e.Info[0] == this.countOfMemBytesToWrite)
						{
							StatusChangedEventArgs ar = new StatusChangedEventArgs(0x0000);
							OnWriteDataResultEvent(ar);
						}
						else
						{
							StatusChangedEventArgs ar = new StatusChangedEventArgs(0xF005);
							OnWriteDataResultEvent(ar);
						}

					}
					break;
				#endregion
				#region Vabus Read Data ACK
				case 0x11:
					this.telegramReceived = true;
					this.waitForReadDataReply = false;
					// A read reply is accepted only with exactly 16 info bytes. This case does not
					// check waitForReadDataReply, so a reply arriving after a timeout still raises
					// a result event.
					if(e.Info.Length == 16)
					{
						this._readData = new byte[e.Info.Length];
						this._readData = (byte[]) e.Info.Clone();
						StatusChangedEventArgs ar = new StatusChangedEventArgs(0x0000);
						OnReadDataResultEvent(ar);
					}
					else
					{
						StatusChangedEventArgs ar = new StatusChangedEventArgs(0xF005);
						OnReadDataResultEvent(ar);
					}
					break;
				#endregion
				#region Vabus SystemCheck ACK's
				case 0x12:
					this.telegramReceived = true;
					this.waitForSystemCheckReply = false;
					this._systemCheckStatus = new byte[e.Info.Length];
					for(int i = 0; i < e.Info.Length; i++)
					{
						this._systemCheckStatus[i] = e.Info[i];
					}
					StatusChangedEventArgs checkResult = new StatusChangedEventArgs(0x0000);
					OnSystemCheckResultEvent(checkResult);
					break;
					#endregion
			}
		}		
		#endregion
		#region VRP
		//**********************************************************************************************
		// VRP
		public SendAndReceiveReturn TransmitDataAndWaitForReceive(byte Address, byte Funktion, byte MyAddress, byte[] Information, int DurationTicks)
		{
			// Information must not be null. MyAddress is sent as the third byte in place of the
			// fixed 0xF0 used elsewhere. The reply is returned as is, and no result event fires.
			byte[] telegramm = new byte[3 + Information.Length];
			SendAndReceiveReturn myReceivedData = new SendAndReceiveReturn();
			telegramm[0] = Address;
			telegramm[1] =	Funktion;
			telegramm[2] = MyAddress;
			Array.Copy(Information,0,telegramm,3,Information.Length);
			myReceivedData = this.vabusAL1.SendAndWaitForReceive(telegramm,DurationTicks); 
			return myReceivedData;
		}
		#endregion

	}
}
