using System;

namespace Tallavel.Vabus.Interfaces
{
    /// <summary>  Delegate for the ReceiveTelegram event.
    /// </summary>
    public delegate void ReceiveTelegrammeEventHandler(object sender, ReceiveTelegrammeEventArgs e);

    /// <summary>  Return and event values of status for the receive telegram process.
    /// </summary>
    public enum ReceiveTelegramStatusEventValues : ushort
    {
        /// <summary>
        /// Broadcast uses 0 because no answer is expected from a broadcast.
        /// </summary>
        TelegramAnswerBroadcast = 0,
        /// <summary>
        /// 6 and 21 (0x15) are the ASCII ACK and NAK byte values.
        /// </summary>
        TelegramAnswerPositivReceived = 6,
        TelegramAnswerNegativReceived = 21,
        /// <summary>
        /// 61441..61444 are 0xF001..0xF004.
        /// </summary>
        TelegramNothingReceived = 61441,
        TelegramAnswerUnknownReceived = 61442,
        TelegramAnswerTimedOut = 61443,
        TelegramLengthOverflow = 61444,
        /// <summary>
        /// 65280 = 0xFF00, separate from the 0xF0xx range used by the other errors.
        /// </summary>
        TelegramChecksumError = 65280
    }

    /// <summary>  Return values of status for the send telegram process.
    /// </summary>
    /// <remarks>  For internal use only.  No user documentation available.
    /// </remarks>
    public enum SendTelegramStatusValues : ushort
    {
        /// <summary>
        /// The values line up with ReceiveTelegramStatusEventValues: 0 for broadcast, 6 for
        /// positive and 21 for negative. A send status can therefore be read against the same
        /// ACK/NAK meaning.
        /// </summary>
        BroadcastTelegramSent = 0,
        TargetTelegramSentPositiv = 6,
        TargetTelegramSentNegativ = 21,
        /// <summary>
        /// 61441 means no answer, while the receive enum uses 61441 for nothing received. The
        /// numbers match, but the names come from different enums.
        /// </summary>
        NoAnswerReceived = 61441,
        NoAcknowledgmentReceived = 61442,
        NoConnectionEstablished = 61443,
        /// <summary>
        /// TransmitterBusy 61444 overlaps TelegramLengthOverflow in the receive enum. Decode only
        /// with this enum.
        /// </summary>
        TransmitterBusy = 61444,
        TransmittingError = 61445,
        UndefinedError = 61455
    }

    /// <summary>  Return values of status for open port method.
    /// </summary>
    /// <remarks>  For internal use only.  No user documentation available.
    /// </remarks>
    public enum InitReturnValues : ushort
    {
        /// <summary>
        /// The same numbers as VabusOpenPortReturnValues. There is no code 61444 in either enum.
        /// </summary>
        Ok = 0,
        InvalidPort = 61441,
        PortJustOpened = 61442,
        InvalidSettings = 61443,
        NoInterfaceFound = 61445,
        UndefinedError = 61455
    }

    /// <summary>  Enums baudrate values for Open_VABUS
    /// </summary>
    public enum BaudrateEnum : int
    {
        /// <summary>  No baudrate chosen; VabusAL then uses Standard.
        /// </summary>
        NotSet = 0,
        /// <summary>  VABUS standard - Baud = 9600 (for downwards compatibility).
        /// </summary>
        Standard = 9600,
        /// <summary>  VABUS fast - Baud = 19200.
        /// </summary>
        Fast = 19200,
    }

    /// <summary>  Layer 2 interface for user programs.
    /// </summary>
    public interface IVabusAL
    {
        #region  IVabusAL interface member variables.
        /// <summary>  Gets or sets the PC address.
        /// </summary>
        /// <value>  Must be 0xF0 for most cases. User specific.
        /// </value>
        /// <remarks>  For internal use only.  No user documentation available.</remarks>
        int PCAddress { get; set; }

        /// <summary>  Gets or sets the complete timing mode to a PC.
        /// </summary>
        /// <value>  Must be false for most cases. User specific.
        /// </value>
        /// <remarks>  For internal use only.  No user documentation available.</remarks>
        bool PCAnswerMode { get; set; }

        /// <summary>  Gets or sets the baudrate.
        /// </summary>
        /// <value>The baudrate of the interface</value>
        /// <remarks>  For internal use only.  No user documentation available.</remarks>
        BaudrateEnum Baudrate { get; set; }

        /// <summary>  Gets or sets the state of the ReceiveTelegram Event.
        /// </summary>
        /// <value>  Set to true to use the 'ReceiveTelegramme' event, else it is false.
        /// </value>
        /// <remarks>  For internal use only.  No user documentation available.</remarks>
        bool UseEventMode { get; set; }

        /// <calltype>  Init
        /// </calltype>
        /// <summary>  Initialises VABUS interface. Call this before using other calls.
        /// </summary>
        /// <param name="values">  String built with the port to open and the baud.
        /// </param>
        /// <returns>  A short containing status code
        /// </returns>
        /// <remarks>  For internal use only.  No user documentation available.
        /// </remarks>
        UInt16 Init(string values);

        /// <calltype>  Close
        /// </calltype>
        /// <summary>  Close opened interface port.
        /// </summary>
        /// <returns>  A boolean if the interface port could be closed
        /// </returns>
        /// <remarks>  For internal use only.  No user documentation available.
        /// </remarks>
        Boolean Close();

        /// <calltype>  Send Telegramm
        /// </calltype>
        /// <summary>  Sends an telegram to the VABUS interface.
        /// </summary>
        /// <param name="info">  Destination byte, Function byte, Source byte, Info bytes
        /// </param>
        /// <returns>  SendTelegramReturn object
        /// </returns>
        /// <remarks>  For internal use only.  No user documentation available.
        /// </remarks>
        SendTelegramReturn SendTelegram(byte[] info);

        /// <calltype>  Send Telegramm
        /// </calltype>
        /// <summary>  Sends an telegram to the VABUS interface.
        /// </summary>
        /// <param name="Destination">  e.g. 0xF0
        /// </param>
        /// <param name="Function">  e.g. GetInfos
        /// </param>
        /// <param name="Source">  e.g. 0xF0
        /// </param>
        /// <param name="Infos">  e.g. 0x00
        /// </param>
        /// <returns>  SendTelegramReturn object
        /// </returns>
        /// <remarks>  For internal use only.  No user documentation available.
        /// </remarks>
        SendTelegramReturn SendTelegram(byte Destination, byte Function, byte Source, byte[] Infos);

        /// <calltype>  Send Telegram and wait for response
        /// </calltype>
        /// <summary>  Sends an telegram and wait for the response telegram. <c>Check status for valid telegram!</c>
        /// </summary>
        /// <param name="Telebytes">  Complete telegram to be send.
        /// </param>
        /// <param name="msWaitTime">  Maximum wait time for the response in milliseconds.
        /// </param>
        /// <returns>  SendAndReceiveReturn object
        /// </returns>
        /// <remarks>  For internal use only.  No user documentation available.
        /// </remarks>
        SendAndReceiveReturn SendAndWaitForReceive(byte[] Telebytes, Int32 msWaitTime);

        /// <summary>  Triggered when a telegram has been received.
        /// </summary>
        /// <remarks>  For internal use only.  No user documentation available.
        /// </remarks>
        event ReceiveTelegrammeEventHandler ReceiveTelegramme;
        #endregion
    }
}
