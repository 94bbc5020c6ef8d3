namespace Tallavel.Vabus
{
    /// <summary>  Enums addresses.
    /// </summary>
    public enum VabusAddress : byte
    {
        /// <summary>  PC address.
        /// </summary>
        PC = 0xF0,
        /// <summary>  Broadcast address.
        /// </summary>
        Broadcast = 0xFF,
    }

    /// <summary>  Enums functions.
    /// </summary>
    public enum VabusFunctions : byte
    {
        /// <summary>
        /// Request codes run from 0x01 to 0x09. The unit's replies use separate codes: 0x10, 0x11,
        /// 0x12 and 0x1D.
        /// </summary>
        Reset = 0x01,
        GetInfos = 0x02,
        ReadDataFromAddress = 0x03,
        WriteDataToAddress = 0x04,
        DeleteMemorySector = 0x05,
        DoSystemcheck = 0x06,
        StartConfiguration = 0x07,
        StopConfiguration = 0x08,
        ResetToDelivery = 0x09,
        /// <summary>
        /// StatusInfos, DataReply, SystemCheckData and WriteDeleteMemReply are reply functions that
        /// arrive from a unit, not requests sent to it.
        /// </summary>
        StatusInfos = 0x10,
        DataReply = 0x11,
        SystemCheckData = 0x12,
        WriteDeleteMemReply = 0x1D,
        ActivateTransMode = 0x2E,
        /// <summary>
        /// Unknown shares 0xFF with VabusAddress.Broadcast, but the two enums are unrelated. Do not
        /// compare across them.
        /// </summary>
        Unknown = 0xFF
    }

    /// <summary>  Enums OpenPort Return values.
    /// </summary>
    public enum VabusOpenPortReturnValues : ushort
    {
        Ok = 0,
        /// <summary>
        /// Error codes in these enums are 0xF0xx values. For example, 61441 = 0xF001 and 61455 =
        /// 0xF00F. Ok is always 0.
        /// </summary>
        InvalidPort = 61441,
        PortJustOpened = 61442,
        InvalidSettings = 61443,
        NoInterfaceFound = 61445,
        /// <summary>
        /// The same numbers as InitReturnValues, so a cast between the two enums keeps each name's
        /// meaning.
        /// </summary>
        UndefinedError = 61455
    }

    /// <summary>  Enums ReadData Return values.
    /// </summary>
    public enum VabusReadDataReturnValues : ushort
    {
        Ok = 0,
        /// <summary>
        /// The same number means different things in different enums. Here 61442 is AckError, but
        /// in VabusOpenPortReturnValues it is PortJustOpened. Always decode against the enum of the
        /// call.
        /// </summary>
        AckError = 61442,
        /// <summary>
        /// AnswerTimeOut is 61441 (0xF001), even though it is declared after AckError.
        /// </summary>
        AnswerTimeOut = 61441,
        InvalidParams = 61455
    }

    /// <summary>  Enums ReadDataBlock Return values.
    /// </summary>
    public enum VabusReadDataBlockReturnValues : ushort
    {
        Ok = 0,
        /// <summary>
        /// 61454 = 0xF00E. It appears only in the block read and block write enums.
        /// </summary>
        InvalidReadAddress = 61454,
        PartReadError = 61443,
        InvalidParams = 61455
    }

    /// <summary>  Enums WriteData Return values.
    /// </summary>
    public enum VabusWriteDataReturnValues : ushort
    {
        Ok = 0,
        AckError = 61442,
        AnswerTimeOut = 61441,
        InvalidParams = 61455
    }

    /// <summary>  Enums WriteDataBlock Return values.
    /// </summary>
    public enum VabusWriteDataBlockReturnValues : ushort
    {
        Ok = 0,
        InvalidWriteAddress = 61454,
        PartWriteError = 61443,
        InvalidParams = 61455
    }

    /// <summary>  Enums TransmitAndWait Return values.
    /// </summary>
    public enum VabusTransmitAndWaitReturnValues : ushort
    {
        Ok = 0,
        TransmitOrReceiveError = 61441
    }

    /// <summary>  Enums for Length definitions.
    /// </summary>
    public enum VabusLayerDefinitions : ushort
    {
        /// <summary>  Read data definition.
        /// </summary>
        MaximumReadDataLength = 0x10,
        /// <summary>  Write data definition.
        /// </summary>
        MaximumWriteDataLength = 0x10,
        /// <summary>  Write address definition.
        /// </summary>
        MaximumWriteAddressLength = 0x08,
        /// <summary>  Read address definition.
        /// </summary>
        MaximumReadAddressLength = 0x08
    }
}
