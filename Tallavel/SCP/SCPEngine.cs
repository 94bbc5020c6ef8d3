using System;
using System.IO;
using System.Diagnostics;

namespace Tallavel.SCP
{
	/// <summary>
	/// Builds outgoing telegrams and parses incoming ones, raising the matching events from the
	/// base class.
	/// </summary>
	public class SCPEngine : BaseSCP
	{
		public SCPEngine()
		{	
		}

		/// <summary>
		///  SOH (Start Of Head) - Start eines SCP-Telegramms
		/// </summary>
		public const byte	SOH = 0x01;
		/// <summary>
		///  Version 
		/// </summary>
		public const byte	VERSION = 0x01;
		/// <summary>
		///  maximale Anzahl der Wiederholungen von Anfragen
		/// </summary>
		public const byte	MAX_REPLIES = 0x02;
		/// <summary>
		///  On 
		/// </summary>
		public const byte	STATUS_ON = 0xFF;
		/// <summary>
		///  Off 
		/// </summary>
		public const byte	STATUS_OFF = 0x00;


#region Telegramm
		/// <summary>
		///  Fortlaufende Telegrammnummer
		/// </summary>
		private static byte		tele_nr = 0;
#endregion


#region Default-Werte
		/// <summary>
		///  Default-Öffnungsdauer 3s
		/// </summary>
		public const byte DefaultOpenDoorDuration = 0x03;
		/// <summary>
		///  Default-Lampendauer
		/// </summary>
		public const byte DefaultLightDuration = 0x03;
		/// <summary>
		///  Default Kameraregelungsdauer (Meldung muss in SCP-ID1 20ms nach Beginn der Kameraregelung erfolgen)
		/// </summary>
		public const byte DefaultCamCtrlDuration = 0x01;
#endregion

#region internal helper functions
		/// <summary>
		/// Joins the two function bytes big-endian, e.g. 0x02 and 0x06 give 0x0206, open door.
		/// </summary>
		internal static ushort getFunctionType(byte func1, byte func2)
		{
			return (ushort)((func1 << 8) + func2);
		}

		private static bool isConfirm(byte action)
		{
			// CONFIRM is a flag bit, so any action with bit 0x80 set counts, whatever its other
			// bits.
			return ((action & (byte)SCP_ACTION.CONFIRM)>0);
		}

		private static bool isBroadcast(IWA address)
		{
			// FFFFFF is the broadcast address.
			return address.Equals(new IWA("FFFFFF"));
		}

		private static bool isError(byte action)
		{
			// Exact match: an error action combined with the confirm or reply bits does not count.
			return (action == (byte)SCP_ACTION.ERROR_MESSAGE);
		}

		/// <summary>
		/// setzt das Retry-Bit, wenn im SCPTelegramm vorhanden
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private static byte[] makeRetry(byte[] data)
		{
			// Byte 11 is the action; telegrams of 12 bytes or fewer are returned unchanged.
			if (data.Length > 12)
			{
				data[11] = (byte)(data[11] | (byte)SCP_ACTION.REPLY);
			}
			return data;
		}

		/// <summary>
		/// prüft, ob das SCP-Telegramm die benötigte Anzahl an Informationsbytes enthält
		/// </summary>
		private bool hasInformation(byte[] data, int count)
		{
			// The 13-byte header precedes the information bytes, so two information bytes need at
			// least 15 bytes.
			if (data.Length >= 13 + count)
			{
				return true;
			}
			OnError(new ErrorEventArgs(new Exception("Wrong length at the SCP-Telegram")));
			Trace.WriteLine(this, "Wrong SCP-Telegram - Length wrong");
			return false;
		}
#endregion

#region SCP-Telegrammauswertung
        /// <summary>
        /// Checks header, version and declared length, then dispatches; a buffer holding a second
        /// telegram is split and the rest handled recursively.
        /// </summary>
        public void processTelegram(byte[] data)
		{
			if (data.Length < 13)
			{
				OnError(new ErrorEventArgs(new Exception("Wrong length at the SCP-Telegram")));
				Trace.WriteLine(this, "Wrong SCP-Telegram - Length wrong");
				return;
			}
			if (data[0] == SOH)
			{
				if (data[1] == VERSION)
				{

					// SCPFunction
					if (data.Length < (13 + data[12]))
					{
						OnError(new ErrorEventArgs(new Exception("Wrong length at the SCP-Telegram")));
						Trace.WriteLine(this, "Wrong SCP-Telegram - Length wrong");
						return;
					} 
					else if (data.Length < 13)
					{
						return;
					} 
					else if (data.Length == (13 + data[12]))
					{
						this.OnSCPTelegramReceived(new SCPTelegramEventArgs(data));
						this.parseSCP(data);
					}
					else if (data.Length > 13 + data[12])
					{
						Trace.WriteLine(this,"Two Telegrams available");
						// Einzelnes Telegramm herausschneiden
						byte[] tmp = new byte[13 + data[12]];
						// The remainder holds everything after the first telegram and goes through
						// the full checks again.
						byte[] tmp2 = new byte[data.Length - tmp.Length];
						int i = 0;
						for (i=0;i<(13 + data[12]);i++)
						{
							tmp[i]= data[i];
						}
						for (;i<data.Length;i++)
						{
							tmp2[i - tmp.Length] = data[i];
						}
						this.OnSCPTelegramReceived(new SCPTelegramEventArgs(tmp));
						this.parseSCP(tmp);
						this.processTelegram(tmp2);
					}
				} 
				else 
				{
					OnError(new ErrorEventArgs(new Exception("Wrong version of the SCP-Telegram")));
					Trace.WriteLine(this, "Wrong SCP-Version");
				}
			} 
			else 
			{
				OnError(new ErrorEventArgs(new Exception("Wrong SCP-Telegram")));
				Trace.WriteLine(this, "Wrong SCP-Telegramm");
			}
		}

		private string parseSCP(byte[] data)
		{
			// Auswertung des SCP-Telegramms
			string rv="";

			Trace.WriteLine(this, "SCP Function : "+String.Format("0x{0,4:X4}",getFunctionType(data[9],data[10])));
			IWA dest = new IWA(data[3],data[4],data[5]);
			IWA source = new IWA(data[6],data[7],data[8]);

			// Fehlertelegramme ohne Fehlercode auffüllen
			if (isError(data[11]) && data.Length < 14)
			{
				byte[] padded = new byte[14];
				for (int i=0;i<data.Length;i++)
				{
					padded[i] = data[i];
				}
				padded[13] = (byte)SCP_FUNCTION_ERROR.UNKNOWN;
				data = padded;
			}

			// Bestätigung
			if (isConfirm(data[11]))
			{
				// A confirm carries exactly three information bytes: telegram number, success flag
				// and error code.
				if (data.Length == 16)
				{
					rv = "SCPConfirm: nr 0x{0}; success 0x{1}; error {2};";
					rv = String.Format(rv,String.Format("{0,2:X2}",data[13]),String.Format("{0,2:X2}",data[14]),((SCP_ERROR)data[15]).ToString());
					Trace.WriteLine(this, rv);
					this.OnIncomingConfirm(data[13],data[14],(SCP_ERROR)data[15]);
				}
				else
				{
					rv = "Wrong length of confirm-telegram (" + data.Length + ")";
					Trace.WriteLine(this, rv);
				}
				return rv;
			}

			switch(getFunctionType(data[9],data[10]))
			{
				// DCIP Input
				case (ushort)SCP_FUNCTION.DCIP_INPUT:
					if (isError(data[11]))
					{
						this.OnSIVSInputError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						if (!hasInformation(data, 2)) break;
						rv = "DCIP_Input Nr {0}; Status {1}";
						rv = String.Format(rv,data[13],data[14]);
						Trace.WriteLine(this, rv);
						this.OnSIVSInputChanged(new SCPHeader(data),data[13],data[14]);
					}
					break;

				// DCIP Output
				case (ushort)SCP_FUNCTION.DCIP_OUTPUT:
					if (isError(data[11]))
					{
						this.OnSIVSOutputError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						if (!hasInformation(data, 2)) break;
						rv = "DCIP_Output Nr {0}; Status {1}";
						rv = String.Format(rv,data[13],data[14]);
						Trace.WriteLine(this, rv);
						this.OnSIVSOutputChanged(new SCPHeader(data),data[13],data[14]);
					}
					break;

				// DoorCall
				case (ushort)SCP_FUNCTION.COMMUNICATION_DOORCALL:
					if (isError(data[11]))
					{
						this.OnDoorCallError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						if (!hasInformation(data, 2)) break;
						rv = "Doorcall";
						Trace.WriteLine(this, rv);
                        this.OnIncomingDoorCall(new SCPHeader(data), (DOORCALLTYPE)data[13], data[14]);
					}
					break;

				// LiftUp
				case (ushort)SCP_FUNCTION.COMMUNICATION_LIFTUP:
					if (isError(data[11]))
					{
						this.OnLiftUpError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						rv = "Lift up";
						Trace.WriteLine(this, rv);
						this.OnIncomingLiftUp(new SCPHeader(data));
					}
					break;

				// HangUp
				case (ushort)SCP_FUNCTION.COMMUNICATION_HANGUP:
					if (isError(data[11]))
					{
						this.OnHangUpError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						rv = "Hang up";
						Trace.WriteLine(this, rv);
						this.OnIncomingHangUp(new SCPHeader(data));
					}
					break;

				// Call Door
				case (ushort)SCP_FUNCTION.COMMUNICATION_CALLDOOR:
					if (isError(data[11]))
					{
						this.OnCallDoorError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						rv = "Call door";
						Trace.WriteLine(this, rv);
						this.OnIncomingCallDoor(new SCPHeader(data),dest);
					}
					break;

				// Call internal
				case (ushort)SCP_FUNCTION.COMMUNICATION_CALL_INTERNAL:
					if (isError(data[11]))
					{
						this.OnCallInternalError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						rv = "Call internal";
						Trace.WriteLine(this, rv);
						this.OnIncomingCallInternal(new SCPHeader(data),dest);
					}
					break;

				// SCP_FUNCTION.COMMUNICATION_CONNECTIONVIDEOONLY
				case (ushort)SCP_FUNCTION.COMMUNICATION_CONNECTIONVIDEOONLY:
					if (isError(data[11]))
					{
						this.OnConnectVideoOnlyError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						if (!hasInformation(data, 1)) break;
						rv = "Call Video only";
						Trace.WriteLine(this, rv);
						this.OnIncomingConnectVideoOnly(new SCPHeader(data),data[13]);
					}
					break;


				// Open door
				case (ushort)SCP_FUNCTION.COMMUNICATION_OPENDOOR:
					if (isError(data[11]))
					{
						this.OnOpenDoorError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						if (!hasInformation(data, 1)) break;
						rv = "Open door";
						Trace.WriteLine(this, rv);
						this.OnIncomingOpenDoor(new SCPHeader(data),data[13]);
					}
					break;

				// Light
				case (ushort)SCP_FUNCTION.COMMUNICATION_LIGHT:
					if (isError(data[11]))
					{
						this.OnLightError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						if (!hasInformation(data, 1)) break;
						rv = "Light";
						Trace.WriteLine(this, rv);
						this.OnIncomingLight(new SCPHeader(data),data[13]);
					}
					break;

				// Camera control
				case (ushort)SCP_FUNCTION.COMMUNICATION_CTRLCAM:
					if (isError(data[11]))
					{
						this.OnControlCameraError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						if (!hasInformation(data, 2)) break;
						rv = "Camera control";
						Trace.WriteLine(this, rv);
						this.OnIncomingControlCamera(new SCPHeader(data),(CAMCTRLTYPE)data[13],data[14]);
					}
					break;

				// System message
				case (ushort)SCP_FUNCTION.SYSTEM_MESSAGE:
					if (isError(data[11]))
					{
						this.OnSystemMessageError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						rv = "System message";
						Trace.WriteLine(this, rv);
						// Only a message with exactly two information bytes raises the event;
						// others are only traced.
						if (data.Length == 15)
						{
							this.OnIncomingSystemMessage(new SCPHeader(data),data[13],data[14]);
						}
					}
					break;

				// System control function
				case (ushort)SCP_FUNCTION.SYSTEM_CONTROL:
					if (isError(data[11]))
					{
						this.OnSystemFunctionError(new SCPHeader(data),(SCP_FUNCTION_ERROR)(data[13]));
					}
					else 
					{
						rv = "System control function";
						Trace.WriteLine(this, rv);
					}
					break;

				default:
					rv = "Unknown SCP-Function";
					Trace.WriteLine(this, rv);
					this.OnError(new ErrorEventArgs(new Exception("Unknown SCP-Function: "+getFunctionType(data[9],data[10]))));
					break;
			}

			return rv;
		}

		/// <summary>
		///  SCP-Methode zur Statusabfrage eines digitalen Status-Eingang
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <param name="nr">Nummer des Status-Eingangs</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] SIVSInputGetStatus(IWA destination, IWA source, byte nr)
		{
			byte[] data = new byte[] {nr};
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.DCIP_INPUT,
				SCP_ACTION.READ_REQUEST,
				data);
			// The shared static counter wraps from 255 to 0 and is not guarded against concurrent
			// callers.
			tele_nr++;
			return(tele.Telegram);
		}

		/// <summary>
		///  SCP-Methode zur Statusabfrage eines digitalen Status-Ausgang
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <param name="nr">Nummer des Status-Ausgangs</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] SIVSOutputGetStatus(IWA destination, IWA source, byte nr)
		{
			byte[] data = new byte[] {nr};
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.DCIP_OUTPUT,
				SCP_ACTION.READ_REQUEST,
				data);
			tele_nr++;
			return(tele.Telegram);
		}


		/// <summary>
		///  SCP-Methode zum Setzen eines digitalen Status-Ausgang
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <param name="nr">Nummer des digitalen Status-Eingangs</param>
		/// <param name="status">Status (0=off,255=on)</param>
		/// <param name="duration">Dauer des Schaltvorgangs</param>
		/// <param name="delay"></param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] SIVSOutputSetStatus(IWA destination, IWA source, byte nr, byte status, byte duration, byte delay)
		{
			byte[] data = new byte[] {nr,status,duration,delay};
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.DCIP_OUTPUT,
				SCP_ACTION.WRITE_REQUEST,
				data);
			tele_nr++;
			return(tele.Telegram);
		}


		/// <summary>
		///  SCP-Methode zum Hochlaufen in den Rufzustand (Kommunikation)
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] LiftUp(IWA destination, IWA source)
		{
			/* Information Liftup
			 * SCP_ACTION.READ_REQUEST: Rufzustand abfragen
			 * SCP_ACTION.WRITE_REQUEST: in Rufzustand hochlaufen erzwingen
			 */
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.COMMUNICATION_LIFTUP,
				SCP_ACTION.WRITE_REQUEST,
				new byte[0]);
			tele_nr++;
			return(tele.Telegram);
		}

		/// <summary>
		///  SCP-Methode zum Beenden im Rufzustand (Kommunikation)
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] HangUp(IWA destination, IWA source)
		{
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.COMMUNICATION_HANGUP,
				SCP_ACTION.WRITE_REQUEST,
				new byte[0]);
			tele_nr++;
			return(tele.Telegram);
		}


		/// <summary>
		///  SCP-Methode zum Klingeln an der Tür mit Anmelde-IWA
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] CallDoor(IWA destination, IWA source)
		{
			// The destination address is also sent as the three information bytes.
			byte[] data = destination.Value;
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.COMMUNICATION_CALLDOOR,
				SCP_ACTION.WRITE_REQUEST,
				data);
			tele_nr++;
			return(tele.Telegram);
		}


		/// <summary>
		///  SCP-Methode zum Klingeln an der Innenstation mit Anmelde-IWA
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] CallInternal(IWA destination, IWA source)
		{
			byte[] data = destination.Value;
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.COMMUNICATION_CALL_INTERNAL,
				SCP_ACTION.WRITE_REQUEST,
				data);
			tele_nr++;
			return(tele.Telegram);
		}

		/// <summary>
		///  SCP-Methode zur AKtivierung/Deaktivierung der Funktion des Video-only Panels
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <param name="status">Geräte soll aktiviert (1) bzw. deaktiviert (0) werden</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] ConnectVideoOnly(IWA destination, IWA source, byte status)
		{
			byte[] data = new byte[] {status};
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.COMMUNICATION_CONNECTIONVIDEOONLY,
				SCP_ACTION.WRITE_REQUEST,
				data);
			tele_nr++;
			return(tele.Telegram);
		}

		/// <summary>
		///  SCP-Methode zum Öffnen des Türöffners
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <param name="duration">Dauer des Öffnungsvorgangs</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] OpenDoor(IWA destination, IWA source, byte duration)
		{
			byte[] data = new byte[] {duration};
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.COMMUNICATION_OPENDOOR,
				SCP_ACTION.WRITE_REQUEST,
				data);
			tele_nr++;
			return(tele.Telegram);
		}

		/// <summary>
		///  SCP-Methode zum Einschalten der Lampe
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <param name="duration">Dauer des Einschaltvorgangs</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] Light(IWA destination, IWA source, byte duration)
		{
			byte[] data = new byte[] {duration};
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.COMMUNICATION_LIGHT,
				SCP_ACTION.WRITE_REQUEST,
				data);
			tele_nr++;
			return(tele.Telegram);
		}

		/// <summary>
		///  SCP-Methode zur Kamerasteuerung
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <param name="camctrl">Bewegung, die gemacht werden soll</param>
		/// <param name="duration">Dauer der Steuerung</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] CtrlCamera(IWA destination, IWA source, CAMCTRLTYPE camctrl, byte duration)
		{
			byte[] data = new byte[] {(byte)camctrl, duration};
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.COMMUNICATION_CTRLCAM,
				SCP_ACTION.WRITE_REQUEST,
				data);
			tele_nr++;
			return(tele.Telegram);
		}

		/// <summary>
		///  SCP-Methode zur Funktionsansteuerung
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <param name="nr">auszuführende Funktion</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] ProgFunction(IWA destination, IWA source, ushort nr)
		{
			// Sent high byte first, e.g. 0x0102 becomes 01 02.
			ushort lowbyte = Convert.ToUInt16(nr & 0x00FF);
			ushort hibyte = Convert.ToUInt16((nr & 0xFF00) >> 8);
			byte[] data = new byte[2] {Convert.ToByte(hibyte),Convert.ToByte(lowbyte)};
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.SYSTEM_CONTROL,
				SCP_ACTION.WRITE_REQUEST,
				data);
			tele_nr++;
			return(tele.Telegram);
		}

		/// <summary>
		///  SCP-Methode zur Nachrichtenanforderung
		/// </summary>
		/// <param name="destination">Zieladresse</param>
		/// <param name="source">Quelladresse</param>
		/// <param name="nr">Nummer der anzufordernden Statusinformation</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] ProgMessageRequest(IWA destination, IWA source, byte nr)
		{
			byte[] data = new byte[2] {nr, 0};
			SCPTelegram tele = new SCPTelegram(tele_nr,
				destination,
				source,
				SCP_FUNCTION.SYSTEM_MESSAGE,
				SCP_ACTION.READ_REQUEST,
				data);
			tele_nr++;
			return(tele.Telegram);
		}

		/// <summary>
		/// Generiert ein beliebiges SCP-Telegramm
		/// </summary>
		/// <param name="data">Dateninformation des Telegramms</param>
		/// <returns>Array mit SCP-Telegramm</returns>
		public byte[] GenerateTelegramSimple(byte[] data)
		{
			byte[] output = new byte[data.Length + 3];
			output[0] = SOH;
			output[1] = VERSION;
			output[2] = tele_nr++;
			for (int i = 0; i < data.Length; i++)
			{
				output[i+3] = data[i];
			}

			return output;
		}
#endregion
	}
}
