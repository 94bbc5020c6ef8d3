/*
 * Declares the protocol's value sets, the handler delegates and the ISCP event contract.
 * SCPTelegram and SCPEngine write these byte values into fixed telegram positions and read them
 * back, so changing a number changes the bytes on the wire. Callers receive incoming telegrams
 * only through the events that ISCP lists.
 */
using System.IO;


namespace Tallavel.SCP
{
	/// <summary>
	/// Read from information byte 13 of an incoming door call.
	/// </summary>
	public enum DOORCALLTYPE : byte
	{
		WITHVIDEO		= 0x00,
		WITHOUTVIDEO	= 0x01
	}

	/// <summary>
	/// CtrlCamera sends this as the first information byte, and it is read back from byte 13 of an
	/// incoming camera-control telegram.
	/// </summary>
	public enum CAMCTRLTYPE : byte
	{
		STOP		= 0x00,
		ON			= 0x01,
		OFF			= 0x02,
		UP			= 0x03,
		DOWN		= 0x04,
		LEFT		= 0x05,
		RIGHT		= 0x06,
		ZOOM_IN		= 0x07,
		ZOOM_OUT	= 0x08,
		FOCUS_UP	= 0x09,
		FOCUS_DOWN	= 0x0A
	}

	/// <summary>
	/// The high byte goes into telegram byte 9 and the low byte into byte 10. SCPEngine rebuilds
	/// the value as (byte9 &lt;&lt; 8) + byte10, so 0x02 followed by 0x06 matches
	/// COMMUNICATION_OPENDOOR.
	/// </summary>
	public enum SCP_FUNCTION : ushort
	{
		DCIP_INPUT							= 0x0100,
		DCIP_OUTPUT							= 0x0101,
		COMMUNICATION_DOORCALL				= 0x0200,
		COMMUNICATION_LIFTUP				= 0x0201,
		COMMUNICATION_HANGUP				= 0x0202,
		COMMUNICATION_CALLDOOR				= 0x0203,
		COMMUNICATION_CALL_INTERNAL			= 0x0204,
		COMMUNICATION_CONNECTIONVIDEOONLY	= 0x0205,
		COMMUNICATION_OPENDOOR				= 0x0206,
		COMMUNICATION_LIGHT					= 0x0207,
		COMMUNICATION_CTRLCAM				= 0x0208,
		SYSTEM_MESSAGE						= 0x0400,
		SYSTEM_CONTROL						= 0x0401
	}

	/// <summary>
	/// Stored whole in telegram byte 11. CONFIRM is tested as a single bit (action &amp; 0x80), and
	/// REPLY is ORed in for retries. ERROR_MESSAGE is recognised only when the byte equals 0x03
	/// exactly.
	/// </summary>
	public enum SCP_ACTION : byte
	{  
		READ_REQUEST	= 0x00,
		WRITE_REQUEST	= 0x10,
		RESPONSE		= 0x01,
		MESSAGE			= 0x02,
		ERROR_MESSAGE	= 0x03,
		REPLY			= 0x40,
		CONFIRM			= 0x80
	}

	/// <summary>
	/// Carried in byte 15 of a 16-byte confirm telegram, after the confirmed telegram number and
	/// the success byte.
	/// </summary>
	public enum SCP_ERROR : byte
	{
		NOERROR					= 0x00,
		BUFFEROVERLOAD			= 0x01,
		WRONG_TELEGRAM_LENGHT	= 0x02,
		WRONG_TELEGRAM_VERSION	= 0x03,
		CANNOT_WRITE			= 0x04,
		CANNOT_READ				= 0x05,
		UNKNOWN					= 0xFF
	}

	public delegate void IncomingCallDoorEventHandler(object sender, IncomingCallDoorEventArgs e);
	public delegate void IncomingCallInternalEventHandler(object sender, IncomingCallInternalEventArgs e);
	public delegate void IncomingConfirmEventHandler(object sender, ConfirmEventArgs e);
	public delegate void IncomingConnectVideoOnlyEventHandler(object sender, IncomingConnectVideoOnlyEventArgs e);
	public delegate void IncomingControlCameraEventHandler(object sender, IncomingControlCameraEventArgs e);
	public delegate void IncomingDoorCallEventHandler(object sender, IncomingDoorCallEventArgs e);
	public delegate void IncomingHangUpEventHandler(object sender, IncomingHangUpEventArgs e);
	public delegate void IncomingLiftUpEventHandler(object sender, IncomingLiftUpEventArgs e);
	public delegate void IncomingLightEventHandler(object sender, IncomingLightEventArgs e);
	public delegate void IncomingOpenDoorEventHandler(object sender, IncomingOpenDoorEventArgs e);
	public delegate void IncomingSystemMessageEventHandler(object sender, IncomingSystemMessageEventArgs e);
	public delegate void SCPErrorEventHandler(object sender, SCPErrorEventArgs e);
	public delegate void SCPTelegramEventHandler(object sender, SCPTelegramEventArgs e);

	/// <summary>
	/// Error fires for malformed telegrams and unknown functions. Each function-specific error
	/// event fires when that function's telegram arrives with action ERROR_MESSAGE.
	/// </summary>
	public interface ISCP
	{
		event SIVSInputChangedEventHandler SIVSInputChanged;
		event SIVSOutputChangedEventHandler SIVSOutputChanged;
		event IncomingDoorCallEventHandler IncomingDoorCall;
		event IncomingLiftUpEventHandler IncomingLiftUp;
		event IncomingHangUpEventHandler IncomingHangUp;
		event IncomingCallDoorEventHandler IncomingCallDoor;
		event IncomingCallInternalEventHandler IncomingCallInternal;
		event IncomingConnectVideoOnlyEventHandler IncomingConnectVideoOnly;
		event IncomingOpenDoorEventHandler IncomingOpenDoor;
		event IncomingLightEventHandler IncomingLight;
		event IncomingControlCameraEventHandler IncomingControlCamera;
		event IncomingSystemMessageEventHandler IncomingSystemMessage;
		event IncomingConfirmEventHandler IncomingConfirm;

		event SCPTelegramEventHandler SCPTelegramReceived;
		event System.IO.ErrorEventHandler Error;

		event SCPErrorEventHandler SIVSInputError;
		event SCPErrorEventHandler SIVSOutputError;
		event SCPErrorEventHandler DoorCallError;
		event SCPErrorEventHandler LiftUpError;
		event SCPErrorEventHandler HangUpError;
		event SCPErrorEventHandler CallDoorError;
		event SCPErrorEventHandler CallInternalError;
		event SCPErrorEventHandler ConnectVideoOnlyError;
		event SCPErrorEventHandler OpenDoorError;
		event SCPErrorEventHandler LightError;
		event SCPErrorEventHandler ControlCameraError;
		event SCPErrorEventHandler SystemMessageError;
		event SCPErrorEventHandler SystemFunctionError;
	}
}
