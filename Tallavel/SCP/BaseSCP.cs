/*
 * Provides every SCP implementation with one shared set of events and the protected helpers that
 * subclasses call to raise them. The events cover incoming door, call, light, camera and system
 * functions, SIVS input and output changes, confirmations, raw telegrams and per-function errors.
 * Most events have a chain of three overloads: the first builds the args object from individual
 * values, the second supplies this as sender, and the third checks for subscribers and invokes the
 * delegate. Handlers run synchronously on the raising thread in subscription order, so a handler's
 * exception surfaces in the subclass where it raised the event. The class keeps no other state.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace Tallavel.SCP
{
	/// <summary>
	/// Abstract, so only a subclass can be instantiated. That subclass is the only code able to
	/// call the protected raise helpers below; outside code can only subscribe to and unsubscribe
	/// from these events.
	/// </summary>
	public abstract class BaseSCP : ISCP
	{
		/// <summary>
		/// Field-like events: the backing delegate is null until the first handler subscribes and
		/// becomes null again when the last one unsubscribes, which is why every raise helper tests
		/// for null before invoking.
		/// </summary>
		public event SIVSInputChangedEventHandler SIVSInputChanged;
		public event SIVSOutputChangedEventHandler SIVSOutputChanged;
		public event IncomingDoorCallEventHandler IncomingDoorCall;
		public event IncomingLiftUpEventHandler IncomingLiftUp;
		public event IncomingHangUpEventHandler IncomingHangUp;
		public event IncomingCallDoorEventHandler IncomingCallDoor;
		public event IncomingCallInternalEventHandler IncomingCallInternal;
		public event IncomingConnectVideoOnlyEventHandler IncomingConnectVideoOnly;
		public event IncomingOpenDoorEventHandler IncomingOpenDoor;
		public event IncomingLightEventHandler IncomingLight;
		public event IncomingControlCameraEventHandler IncomingControlCamera;
		public event IncomingSystemMessageEventHandler IncomingSystemMessage;
		public event IncomingConfirmEventHandler IncomingConfirm;
		/// <summary>
		/// Carries the raw telegram bytes rather than values split out of them, unlike the function
		/// events above.
		/// </summary>
		public event SCPTelegramEventHandler SCPTelegramReceived;
		/// <summary>
		/// Uses ErrorEventHandler rather than SCPErrorEventHandler, so it carries no SCP header and
		/// has no raise overload that takes raw values.
		/// </summary>
		public event ErrorEventHandler Error;
		/// <summary>
		/// There is one error event per function, each pairing with the matching event above. All
		/// of them share SCPErrorEventHandler, so a single handler method can subscribe to several.
		/// </summary>
		public event SCPErrorEventHandler SIVSInputError;
		public event SCPErrorEventHandler SIVSOutputError;
		public event SCPErrorEventHandler DoorCallError;
		public event SCPErrorEventHandler LiftUpError;
		public event SCPErrorEventHandler HangUpError;
		public event SCPErrorEventHandler CallDoorError;
		public event SCPErrorEventHandler CallInternalError;
		public event SCPErrorEventHandler ConnectVideoOnlyError;
		public event SCPErrorEventHandler OpenDoorError;
		public event SCPErrorEventHandler LightError;
		public event SCPErrorEventHandler ControlCameraError;
		public event SCPErrorEventHandler SystemMessageError;
		public event SCPErrorEventHandler SystemFunctionError;

		/// <summary>
		/// Entry point for subclasses: it wraps the input number and status into new args. The args
		/// object is allocated even when nobody is subscribed.
		/// </summary>
		protected void OnSIVSInputChanged(SCPHeader header, byte nr, byte status)
		{
			OnSIVSInputChanged(new SIVSInputChangedEventArgs(header, nr, status));
		}
		/// <summary>
		/// Fills in this as sender, so handlers see the SCP instance unless a caller uses the
		/// sender overload directly.
		/// </summary>
		protected void OnSIVSInputChanged(SIVSInputChangedEventArgs args)
		{
			OnSIVSInputChanged(this, args);
		}
		/// <summary>
		/// With no subscribers the call does nothing. Otherwise every handler runs before this
		/// returns, and a throwing handler stops the remaining ones and propagates to the caller.
		/// </summary>
		protected void OnSIVSInputChanged(object sender, SIVSInputChangedEventArgs args)
		{
			if (SIVSInputChanged != null)
			{
				SIVSInputChanged(sender, args);
			}
		}

		/// <summary>
		/// Follows the same three steps as the input event, for outputs: values are wrapped into
		/// args, this is supplied as sender, and the event is invoked after a null check.
		/// </summary>
		protected void OnSIVSOutputChanged(SCPHeader header, byte nr, byte status)
		{
			OnSIVSOutputChanged(new SIVSOutputChangedEventArgs(header, nr, status));
		}
		protected void OnSIVSOutputChanged(SIVSOutputChangedEventArgs args)
		{
			OnSIVSOutputChanged(this, args);
		}
		protected void OnSIVSOutputChanged(object sender, SIVSOutputChangedEventArgs args)
		{
			if (SIVSOutputChanged != null)
			{
				SIVSOutputChanged(sender, args);
			}
		}

		/// <summary>
		/// nr is stored unchanged as a byte, so any value from 0 to 255 reaches handlers with no
		/// range check here.
		/// </summary>
		protected void OnIncomingDoorCall(SCPHeader header, DOORCALLTYPE type, byte nr)
		{
			OnIncomingDoorCall(new IncomingDoorCallEventArgs(header, type, nr));
		}
		protected void OnIncomingDoorCall(IncomingDoorCallEventArgs args)
		{
			OnIncomingDoorCall(this, args);
		}
		protected void OnIncomingDoorCall(object sender, IncomingDoorCallEventArgs args)
		{
			if (IncomingDoorCall != null)
			{
				IncomingDoorCall(sender, args);
			}
		}

		/// <summary>
		/// Lift-up and hang-up carry only the header, so their args hold no payload beyond it.
		/// </summary>
		protected void OnIncomingLiftUp(SCPHeader header)
		{
			OnIncomingLiftUp(new IncomingLiftUpEventArgs(header));
		}
		protected void OnIncomingLiftUp(IncomingLiftUpEventArgs args)
		{
			OnIncomingLiftUp(this, args);
		}
		protected void OnIncomingLiftUp(object sender, IncomingLiftUpEventArgs args)
		{
			if (IncomingLiftUp != null)
			{
				IncomingLiftUp(sender, args);
			}
		}

		protected void OnIncomingHangUp(SCPHeader header)
		{
			OnIncomingHangUp(new IncomingHangUpEventArgs(header));
		}
		protected void OnIncomingHangUp(IncomingHangUpEventArgs args)
		{
			OnIncomingHangUp(this, args);
		}
		protected void OnIncomingHangUp(object sender, IncomingHangUpEventArgs args)
		{
			if (IncomingHangUp != null)
			{
				IncomingHangUp(sender, args);
			}
		}

		/// <summary>
		/// Door calls and internal calls both carry an IWA destination, but through separate events
		/// and args types, so a subscriber to one never receives the other.
		/// </summary>
		protected void OnIncomingCallDoor(SCPHeader header, IWA destination)
		{
			OnIncomingCallDoor(new IncomingCallDoorEventArgs(header, destination));
		}
		protected void OnIncomingCallDoor(IncomingCallDoorEventArgs args)
		{
			OnIncomingCallDoor(this, args);
		}
		protected void OnIncomingCallDoor(object sender, IncomingCallDoorEventArgs args)
		{
			if (IncomingCallDoor != null)
			{
				IncomingCallDoor(sender, args);
			}
		}

		protected void OnIncomingCallInternal(SCPHeader header, IWA destination)
		{
			OnIncomingCallInternal(new IncomingCallInternalEventArgs(header, destination));
		}
		protected void OnIncomingCallInternal(IncomingCallInternalEventArgs args)
		{
			OnIncomingCallInternal(this, args);
		}
		protected void OnIncomingCallInternal(object sender, IncomingCallInternalEventArgs args)
		{
			if (IncomingCallInternal != null)
			{
				IncomingCallInternal(sender, args);
			}
		}

		/// <summary>
		/// status is forwarded as a raw byte and is not interpreted here.
		/// </summary>
		protected void OnIncomingConnectVideoOnly(SCPHeader header, byte status)
		{
			OnIncomingConnectVideoOnly(new IncomingConnectVideoOnlyEventArgs(header, status));
		}
		protected void OnIncomingConnectVideoOnly(IncomingConnectVideoOnlyEventArgs args)
		{
			OnIncomingConnectVideoOnly(this, args);
		}
		protected void OnIncomingConnectVideoOnly(object sender, IncomingConnectVideoOnlyEventArgs args)
		{
			if (IncomingConnectVideoOnly != null)
			{
				IncomingConnectVideoOnly(sender, args);
			}
		}

		/// <summary>
		/// duration is passed through unchanged; a value of 0 reaches handlers as is, since no
		/// range or zero check is made.
		/// </summary>
		protected void OnIncomingOpenDoor(SCPHeader header, byte duration)
		{
			OnIncomingOpenDoor(new IncomingOpenDoorEventArgs(header, duration));
		}
		protected void OnIncomingOpenDoor(IncomingOpenDoorEventArgs args)
		{
			OnIncomingOpenDoor(this, args);
		}
		protected void OnIncomingOpenDoor(object sender, IncomingOpenDoorEventArgs args)
		{
			if (IncomingOpenDoor != null)
			{
				IncomingOpenDoor(sender, args);
			}
		}

		/// <summary>
		/// Same pass-through of a duration byte as the open-door helper, raised on IncomingLight
		/// instead.
		/// </summary>
		protected void OnIncomingLight(SCPHeader header, byte duration)
		{
			OnIncomingLight(new IncomingLightEventArgs(header, duration));
		}
		protected void OnIncomingLight(IncomingLightEventArgs args)
		{
			OnIncomingLight(this, args);
		}
		protected void OnIncomingLight(object sender, IncomingLightEventArgs args)
		{
			if (IncomingLight != null)
			{
				IncomingLight(sender, args);
			}
		}

		/// <summary>
		/// Always passes an explicit duration, so the default duration in the two-argument args
		/// constructor never applies on this path.
		/// </summary>
		protected void OnIncomingControlCamera(SCPHeader header, CAMCTRLTYPE type, byte duration)
		{
			OnIncomingControlCamera(new IncomingControlCameraEventArgs(header, type, duration));
		}
		protected void OnIncomingControlCamera(IncomingControlCameraEventArgs args)
		{
			OnIncomingControlCamera(this, args);
		}
		protected void OnIncomingControlCamera(object sender, IncomingControlCameraEventArgs args)
		{
			if (IncomingControlCamera != null)
			{
				IncomingControlCamera(sender, args);
			}
		}

		/// <summary>
		/// Passes nr before status, matching the args constructor's parameter order.
		/// </summary>
		protected void OnIncomingSystemMessage(SCPHeader header, byte nr, byte status)
		{
			OnIncomingSystemMessage(new IncomingSystemMessageEventArgs(header, nr, status));
		}
		protected void OnIncomingSystemMessage(IncomingSystemMessageEventArgs args)
		{
			OnIncomingSystemMessage(this, args);
		}
		protected void OnIncomingSystemMessage(object sender, IncomingSystemMessageEventArgs args)
		{
			if (IncomingSystemMessage != null)
			{
				IncomingSystemMessage(sender, args);
			}
		}

		/// <summary>
		/// Unlike the other helpers it takes no header. A confirmation is described by nr, a raw
		/// success byte and an SCP_ERROR code.
		/// </summary>
		protected void OnIncomingConfirm(byte nr, byte success, SCP_ERROR error)
		{
			OnIncomingConfirm(new ConfirmEventArgs(nr, success, error));
		}
		protected void OnIncomingConfirm(ConfirmEventArgs args)
		{
			OnIncomingConfirm(this, args);
		}
		protected void OnIncomingConfirm(object sender, ConfirmEventArgs args)
		{
			if (IncomingConfirm != null)
			{
				IncomingConfirm(sender, args);
			}
		}
		
		/// <summary>
		/// Wraps the byte array as given; a null or empty array is not checked here and goes
		/// straight to the args constructor.
		/// </summary>
		protected void OnSCPTelegramReceived(byte[] data)
		{
			OnSCPTelegramReceived(new SCPTelegramEventArgs(data));
		}
		protected void OnSCPTelegramReceived(SCPTelegramEventArgs args)
		{
			OnSCPTelegramReceived(this, args);
		}
		protected void OnSCPTelegramReceived(object sender, SCPTelegramEventArgs args)
		{
			if (SCPTelegramReceived != null)
			{
				SCPTelegramReceived(sender, args);
			}
		}

		/// <summary>
		/// Has only two overloads, so callers must build the ErrorEventArgs themselves.
		/// </summary>
		protected void OnError(ErrorEventArgs args)
		{
			OnError(this, args);
		}
		protected void OnError(object sender, ErrorEventArgs args)
		{
			if (Error != null)
			{
				Error(sender, args);
			}
		}
		

		/// <summary>
		/// Every error helper wraps the header and an SCP_FUNCTION_ERROR in the same
		/// SCPErrorEventArgs type. Handlers can tell which function failed from the event that was
		/// raised, not from the args type.
		/// </summary>
		protected void OnSIVSInputError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnSIVSInputError(new SCPErrorEventArgs(header, error));
		}
		protected void OnSIVSInputError(SCPErrorEventArgs args)
		{
			OnSIVSInputError(this, args);
		}
		protected void OnSIVSInputError(object sender, SCPErrorEventArgs args)
		{
			if (SIVSInputError != null)
			{
				SIVSInputError(sender, args);
			}
		}

		protected void OnSIVSOutputError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnSIVSOutputError(new SCPErrorEventArgs(header, error));
		}
		protected void OnSIVSOutputError(SCPErrorEventArgs args)
		{
			OnSIVSOutputError(this, args);
		}
		protected void OnSIVSOutputError(object sender, SCPErrorEventArgs args)
		{
			if (SIVSOutputError != null)
			{
				SIVSOutputError(sender, args);
			}
		}

		protected void OnDoorCallError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnDoorCallError(new SCPErrorEventArgs(header, error));
		}
		protected void OnDoorCallError(SCPErrorEventArgs args)
		{
			OnDoorCallError(this, args);
		}
		protected void OnDoorCallError(object sender, SCPErrorEventArgs args)
		{
			if (DoorCallError != null)
			{
				DoorCallError(sender, args);
			}
		}

		protected void OnLiftUpError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnLiftUpError(new SCPErrorEventArgs(header, error));
		}
		protected void OnLiftUpError(SCPErrorEventArgs args)
		{
			OnLiftUpError(this, args);
		}
		protected void OnLiftUpError(object sender, SCPErrorEventArgs args)
		{
			if (LiftUpError != null)
			{
				LiftUpError(sender, args);
			}
		}
	
		/// <summary>
		/// Hang-up failures go here, separate from LiftUpError, even though both functions carry
		/// only a header.
		/// </summary>
		protected void OnHangUpError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnHangUpError(new SCPErrorEventArgs(header, error));
		}
		protected void OnHangUpError(SCPErrorEventArgs args)
		{
			OnHangUpError(this, args);
		}
		protected void OnHangUpError(object sender, SCPErrorEventArgs args)
		{
			if (HangUpError != null)
			{
				HangUpError(sender, args);
			}
		}

		protected void OnCallDoorError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnCallDoorError(new SCPErrorEventArgs(header, error));
		}
		protected void OnCallDoorError(SCPErrorEventArgs args)
		{
			OnCallDoorError(this, args);
		}
		protected void OnCallDoorError(object sender, SCPErrorEventArgs args)
		{
			if (CallDoorError != null)
			{
				CallDoorError(sender, args);
			}
		}

		protected void OnCallInternalError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnCallInternalError(new SCPErrorEventArgs(header, error));
		}
		protected void OnCallInternalError(SCPErrorEventArgs args)
		{
			OnCallInternalError(this, args);
		}
		protected void OnCallInternalError(object sender, SCPErrorEventArgs args)
		{
			if (CallInternalError != null)
			{
				CallInternalError(sender, args);
			}
		}

		protected void OnConnectVideoOnlyError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnConnectVideoOnlyError(new SCPErrorEventArgs(header, error));
		}
		protected void OnConnectVideoOnlyError(SCPErrorEventArgs args)
		{
			OnConnectVideoOnlyError(this, args);
		}
		protected void OnConnectVideoOnlyError(object sender, SCPErrorEventArgs args)
		{
			if (ConnectVideoOnlyError != null)
			{
				ConnectVideoOnlyError(sender, args);
			}
		}
	
		/// <summary>
		/// The args hold only the header and error code; the requested duration from the open-door
		/// request is not part of them.
		/// </summary>
		protected void OnOpenDoorError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnOpenDoorError(new SCPErrorEventArgs(header, error));
		}
		protected void OnOpenDoorError(SCPErrorEventArgs args)
		{
			OnOpenDoorError(this, args);
		}
		protected void OnOpenDoorError(object sender, SCPErrorEventArgs args)
		{
			if (OpenDoorError != null)
			{
				OpenDoorError(sender, args);
			}
		}

		protected void OnLightError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnLightError(new SCPErrorEventArgs(header, error));
		}
		protected void OnLightError(SCPErrorEventArgs args)
		{
			OnLightError(this, args);
		}
		protected void OnLightError(object sender, SCPErrorEventArgs args)
		{
			if (LightError != null)
			{
				LightError(sender, args);
			}
		}

		protected void OnControlCameraError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnControlCameraError(new SCPErrorEventArgs(header, error));
		}
		protected void OnControlCameraError(SCPErrorEventArgs args)
		{
			OnControlCameraError(this, args);
		}
		protected void OnControlCameraError(object sender, SCPErrorEventArgs args)
		{
			if (ControlCameraError != null)
			{
				ControlCameraError(sender, args);
			}
		}

		protected void OnSystemMessageError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnSystemMessageError(new SCPErrorEventArgs(header, error));
		}
		protected void OnSystemMessageError(SCPErrorEventArgs args)
		{
			OnSystemMessageError(this, args);
		}
		protected void OnSystemMessageError(object sender, SCPErrorEventArgs args)
		{
			if (SystemMessageError != null)
			{
				SystemMessageError(sender, args);
			}
		}

		/// <summary>
		/// This class has no matching success event for system functions; only the error side is
		/// exposed.
		/// </summary>
		protected void OnSystemFunctionError(SCPHeader header, SCP_FUNCTION_ERROR error)
		{
			OnSystemFunctionError(new SCPErrorEventArgs(header, error));
		}
		protected void OnSystemFunctionError(SCPErrorEventArgs args)
		{
			OnSystemFunctionError(this, args);
		}
		protected void OnSystemFunctionError(object sender, SCPErrorEventArgs args)
		{
			if (SystemFunctionError != null)
			{
				SystemFunctionError(sender, args);
			}
		}
	}
}
