/*
 * Tests SCPEngine by building telegrams with its own request builders, sometimes patching single
 * bytes, and feeding them back through processTelegram. Each event handler stores its last
 * arguments, so a null afterwards shows that event was not raised. The second test checks how one
 * buffer holding several or broken telegrams is split and reported.
 */
using System.Collections.Generic;
using Tallavel.SCP;
using Xunit;

namespace DCIPConfig.Tests
{
	public class ScpTests
	{
		/// <summary>
		/// Two fixed addresses; swapping them as source and destination turns a request into an
		/// answer.
		/// </summary>
		static readonly IWA Door = new IWA("00FFD1"), Pc = new IWA("000081");

		[Fact]
		public void RequestsDecodeIntoTheirEventsWithSourceDestinationAndValues()
		{
			SCPEngine engine = new SCPEngine();
			IncomingCallDoorEventArgs call = null; IncomingOpenDoorEventArgs open = null;
			IncomingLightEventArgs light = null; SCPErrorEventArgs error = null;
			engine.IncomingCallDoor += (s, e) => call = e;
			engine.IncomingOpenDoor += (s, e) => open = e;
			engine.IncomingLight += (s, e) => light = e;
			engine.OpenDoorError += (s, e) => error = e;

			engine.processTelegram(engine.CallDoor(Door, Pc));
			Assert.Equal("00FFD1", call.Destination.ToString());
			Assert.Equal("00FFD1", call.Header.Destination.ToString());
			Assert.Equal("000081", call.Header.Source.ToString());

			// DefaultOpenDoorDuration must be 3 for the next assertion to hold.
			engine.processTelegram(engine.OpenDoor(Door, Pc, SCPEngine.DefaultOpenDoorDuration));
			Assert.Equal(3, open.Duration);
			engine.processTelegram(engine.Light(Door, Pc, 7));
			Assert.Equal(7, light.Duration);
			Assert.Equal(SCP_FUNCTION.COMMUNICATION_LIGHT, light.Header.Function);

			// An error answer to open door carries the function error code.
			byte[] answer = engine.OpenDoor(Pc, Door, 3);
			// Offsets 11 and 13 are written directly into the telegram that OpenDoor built, so
			// these tests depend on its byte layout.
			answer[11] = (byte)SCP_ACTION.ERROR_MESSAGE;
			answer[13] = 4;
			// Reset so the null check shows that the error answer raised OpenDoorError and not
			// IncomingOpenDoor.
			open = null;
			engine.processTelegram(answer);
			Assert.Null(open);
			Assert.Equal(4, (int)error.Error);
			Assert.Equal("000081", error.Header.Destination.ToString());

			// A system message reply carries number and status; a confirm of open door is no open door.
			IncomingSystemMessageEventArgs message = null; ConfirmEventArgs confirm = null;
			engine.IncomingSystemMessage += (s, e) => message = e;
			engine.IncomingConfirm += (s, e) => confirm = e;
			byte[] reply = engine.ProgMessageRequest(Pc, Door, 5);
			reply[11] = (byte)SCP_ACTION.RESPONSE;
			reply[14] = 1;
			engine.processTelegram(reply);
			Assert.Equal(5, message.Nr);
			Assert.Equal(1, message.Status);
			// open is still null from the reset above, so this confirm must reach IncomingConfirm
			// only.
			engine.processTelegram(new SCPTelegram(9, Pc, Door, SCP_FUNCTION.COMMUNICATION_OPENDOOR, SCP_ACTION.CONFIRM, new byte[] { 9, 1, 0 }).Telegram);
			Assert.Equal(9, confirm.Nr);
			Assert.Null(open);
		}

		[Fact]
		public void TwoTelegramsInOneBufferAndBrokenTelegrams()
		{
			SCPEngine engine = new SCPEngine();
			List<byte> lights = new List<byte>();
			int errors = 0;
			engine.IncomingLight += (s, e) => lights.Add(e.Duration);
			engine.Error += (s, e) => errors++;

			List<byte> both = new List<byte>(engine.Light(Door, Pc, 1));
			both.AddRange(engine.Light(Door, Pc, 2));
			// Both telegrams in one buffer must be decoded in order, giving durations 1 then 2.
			engine.processTelegram(both.ToArray());
			Assert.Equal(new byte[] { 1, 2 }, lights.ToArray());

			byte[] cut = engine.Light(Door, Pc, 1);
			// Three broken inputs: a 3-byte buffer, the first 13 bytes of a light telegram, and a
			// full telegram whose first byte is changed to 0x02.
			engine.processTelegram(new byte[] { 1, 1, 0 });
			engine.processTelegram(new List<byte>(cut).GetRange(0, 13).ToArray());
			cut[0] = 0x02;
			engine.processTelegram(cut);
			// Each broken input raises exactly one Error and no light event.
			Assert.Equal(3, errors);
			Assert.Equal(2, lights.Count);

			// A stray byte after a telegram: the telegram counts, the byte is an error.
			List<byte> stray = new List<byte>(engine.Light(Door, Pc, 3));
			stray.Add(0);
			engine.processTelegram(stray.ToArray());
			Assert.Equal(new byte[] { 1, 2, 3 }, lights.ToArray());
			Assert.Equal(4, errors);
		}
	}
}
