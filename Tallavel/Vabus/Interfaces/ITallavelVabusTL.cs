using System;

namespace Tallavel.Vabus.Interfaces
{
    #region  Delegate
    /// <summary>  Class for StatusChangedEventHandler.
    /// </summary>
    public delegate void StatusChangedEventHandler(object sender, StatusChangedEventArgs e);
    /// <summary>  Class for ProgressChangedHandler.
    /// </summary>
    public delegate void ProgressChangedEventHandler(object sender, ProgressVChangedEventArgs e);
    #endregion

    /// <summary>
    /// Macro Call Layer interface description
    /// </summary>
    public interface IVabusTL
    {
        #region  IVabusTL interface member variables.
        /// <summary>
        /// Read Rdata values from a Vario Unit address. TRANSMIT data!
        /// </summary>
        byte[] ReadDataValues { get; set; }

        /// <summary>
        /// Read Rdata Block values from a Vario Unit address. TRANSMIT data!
        /// </summary>
        byte[] ReadDataBlockValues { get; set; }

        /// <summary>
        /// Return error code for several function calls.
        /// </summary>
        UInt16 ErrorCode { get; set; }

        /// <summary>
        /// Read device status from address broadcast. RECEIVE data!
        /// </summary>
        string[] DeviceStatus { get; set; }

        /// <summary>
        /// Read system check data from address broadcast. RECEIVE data!
        /// </summary>
        byte[] SystemCheckStatus { get; set; }

        /// <summary>
        /// Maximum wait time for a request.
        /// </summary>
        byte MaximumWaitTimeForRequest { get; set; }

        /// <summary>
        /// Maximum wait time for a broadcast request.
        /// </summary>
        byte MaxWaitTimeForBroadcastRequest { get; set; }

        /// <summary>
        /// Maximum retry value.
        /// </summary>
        byte MaxRetryValue { get; set; }
        #endregion

        #region  IVabusTL method implementations.
        /// <calltype>  Init
        /// </calltype>
        /// <summary>  Initialises VABUS interface. Needs to be called before using other calls
        /// </summary>
        /// <param name="values">  String built with the port to open and the default wait time
        /// </param>
        /// <returns>  A ushort containing status code
        /// </returns>
        ushort Open(string values);

        /// <calltype>  Close
        /// </calltype>
        /// <summary>  Close opened interface port.
        /// </summary>
        /// <returns>  A boolean if the interface port could be closed
        /// </returns>
        bool Close();

        /// <summary>
        /// Reset a specific address. Must be called in order to press reset button.
        /// </summary>
        /// <param name="Address">  address to be reset
        /// </param>
        /// <returns>  A boolean if a interface response has been received
        /// </returns>
        bool ResetAddress(byte Address);

        /// <summary>
        /// Get status info from address. Broadcast will check all address.
        /// </summary>
        /// <param name="Address">  Address to obtain infos from
        /// </param>
        /// <returns>  No direct return.
        /// </returns>
        void GetStatusOfAddress(byte Address);

        /// <summary>
        /// Get status info from address. Broadcast will check all address.
        /// </summary>
        /// <param name="Address">  Address to obtain infos from
        /// </param>
        /// <param name="Infobyte">
        /// 0x00 = Input address
        /// 0x01 = Output address
        /// 0x02 = Hardware addressc
        /// 0x03 = Software address(?)
        /// </param>
        /// <returns>  No direct return. Status saved in property "DeviceStatus" as string array, see table below.
        /// </returns>
        /// <table caption="" page="" pagenumbers="immediately following table/illustration/example" granularity="page">
        /// <thead>
        /// <tr>
        /// <th align="left">Byte</th><th align="left">Item</th><th align="left">Length</th></tr></thead>
        /// <tbody><tr>
        /// <td align="left">0</td><td align="left">Info (0x00=IN,0x01=OUT,0x02=HW,0x03=SW)</td><td align="left">char[16]</td></tr>
        /// <tr>
        /// <td align="left">1</td><td align="left">Override Frame Counter</td><td align="left">byte</td></tr>
        /// <tr>
        /// <td align="left">2</td><td align="left">Override Frame Counter reset counter</td><td align="left">byte</td></tr>
        /// <tr>
        /// <td align="left">3</td><td align="left">Band Status Counter</td><td align="left">byte</td></tr>
        /// <tr>
        /// <td align="left">4</td><td align="left">Band Status Counter max.Counter</td><td align="left">byte</td></tr>
        /// <tr>
        /// <td align="left">5</td><td align="left">Band Status Counter max.Time</td><td align="left">byte</td></tr>
        /// <tr>
        /// <td align="left">6</td><td align="left">Cycle Time</td><td align="left">byte</td></tr>
        /// <tr>
        /// <td align="left">7</td><td align="left">Architecture</td><td align="left">byte</td></tr>
        /// <tr>
        /// <td align="left">8</td><td align="left">Diverse</td><td align="left">byte</td></tr>
        /// <tr>
        /// <td align="left">9</td><td align="left">Firmware Version</td><td align="left">char[2]</td></tr>
        /// <tr>
        /// <td align="left">&#160;</td><td align="left">0x00 = 0.0, 0xFF = 0.255 </td><td align="left">&#160;</td></tr>
        /// <tr>
        /// <td align="left">10</td><td align="left">Device Description</td><td align="left">char[35]</td></tr>
        /// <tr>
        /// <td align="left">11</td><td align="left">Device Status 1</td><td align="left">byte</td></tr>
        /// <tr>
        /// <td align="left">12</td><td align="left">Device Status 2</td><td align="left">byte</td></tr>
        /// <tr>
        /// <td align="left">13</td><td align="left">Device Status 3</td><td align="left">byte</td></tr>
        /// <tr>
        /// <td align="left">14</td><td align="left">Device Status 4</td><td align="left">byte</td></tr></tbody></table>
        /// </returns>
        void GetStatusOfAddress(byte Address, byte Infobyte);

        /// <summary>
        /// Read data from a Vario Unit address. Values are listed in ReadDataValues.
        /// </summary>
        /// <param name="VarioUnitAddress">  The vario unit address to read from
        /// </param>
        /// <param name="Address">  Data address
        /// </param>
        /// <returns>  No direct return. Value in ReadDataValues
        /// </returns>
        void ReadData(byte VarioUnitAddress, byte[] Address);

        /// <summary>
        /// Read data block from an address. Max. size 65535 bytes. Values are listed in ReadDataBlockValues.
        /// </summary>
        /// <param name="VarioUnitAddress">  The vario unit address to read from
        /// </param>
        /// <param name="Address">  Data address
        /// </param>
        /// <param name="DataBlockSize">  Array size
        /// </param>
        /// <returns>  No direct return. Value in ReadDataBlockValues
        /// </returns>
        void ReadDataBlock(byte VarioUnitAddress, byte[] Address, UInt32 DataBlockSize);

        /// <summary>
        /// Read data block from an address. Max. size 65535 bytes. Values are listed in ReadDataBlockValues.
        /// </summary>
        /// <param name="VarioUnitAddress">  The vario unit address to read from
        /// </param>
        /// <param name="Address">  Data address
        /// </param>
        /// <param name="DataBlockSize">  Array size
        /// </param>
        /// <param name="PartWaitTime">  Transmission wait time for each part in ms
        /// </param>
        /// <returns>  No direct return. Value in ReadDataBlockValues
        /// </returns>
        void ReadDataBlock(byte VarioUnitAddress, byte[] Address, UInt32 DataBlockSize, Int32 PartWaitTime);

        /// <summary>
        /// Write data to a Vario Unit address. This function generates the ReadDataResultEvent telegramm.
        /// </summary>
        /// <param name="VarioUnitAddress">  The vario unit address to read from
        /// </param>
        /// <param name="Address">  Data address
        /// </param>
        /// <param name="DataToWrite">  Array of bytes to write "DataItem[PayloadLength+15]"
        /// </param>
        /// <returns>  No direct return. Value in ReadDataBlockValues
        /// </returns>
        void WriteData(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite);

        /// <summary>
        /// Write data to a Vario Unit address. Must be in configuration mode! This function generates the ReadDataResultEvent telegramm.
        /// </summary>
        /// <param name="VarioUnitAddress">  The vario unit address to read from
        /// </param>
        /// <param name="Address">  Data address
        /// </param>
        /// <param name="DataToWrite">  Array of bytes to write "DataItem[PayloadLength+15]"
        /// </param>
        /// <returns>  No direct return. Value in ReadDataBlockValues
        /// </returns>
        void WriteDataBlock(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite);

        /// <summary>
        /// Write data to a Vario Unit address. Must be in configuration mode! This function generates the ReadDataResultEvent telegramm.
        /// </summary>
        /// <param name="VarioUnitAddress">  The vario unit address to read from
        /// </param>
        /// <param name="Address">  Data address
        /// </param>
        /// <param name="DataToWrite">  Array of bytes to write "DataItem[PayloadLength+15]"
        /// </param>
        /// <param name="PartWaitTime">  Transmission wait time for each part in ms
        /// </param>
        /// <returns>  No direct return. Value in ReadDataBlockValues
        /// </returns>
        void WriteDataBlock(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite, Int32 PartWaitTime);

        /// <summary>
        /// Deletes data from a Vario Unit address. Must be in configuration mode!
        /// </summary>
        /// <param name="VarioUnitAddress">  The vario unit address
        /// </param>
        /// <param name="MemorySectors">  Memory Sectors to delete; set corresponding bit to 1 in the byte array.
        /// </param>
        /// <returns>  No direct return.
        /// </returns>
        void DeleteMemory(byte VarioUnitAddress, byte[] MemorySectors);

        /// <summary>
        /// Do system check of a vario unit. Vario Unit performs a system check and replies.
        /// </summary>
        /// <param name="VarioUnitAddress">  The vario unit address
        /// </param>
        /// <param name="SystemCheckType">  The type of check to perform;<br />
        /// </param>
        /// <table>
        /// <tbody><tr>
        /// <td valign="top">0x01</td><td valign="top">RAM Address Bus Test (8-Bit bus width)</td></tr>
        /// <tr>
        /// <td valign="top">0x02</td><td valign="top">RAM Data Bus Test (8-Bit bus width)</td></tr>
        /// <tr>
        /// <td valign="top">0x03</td><td valign="top">External RAM End Address Test</td></tr>
        /// <tr>
        /// <td valign="top">0x04</td><td valign="top">External ROM Address Bus Test (8-Bit bus width)</td></tr>
        /// <tr>
        /// <td valign="top">0x05</td><td valign="top">External ROM Data Bus Test (8-Bit bus width)</td></tr>
        /// <tr>
        /// <td valign="top">0x06</td><td valign="top">Internal RAM Test (constant value)</td></tr>
        /// <tr>
        /// <td valign="top">0x07</td><td valign="top">Internal RAM Test (walking 1 or 0)</td></tr>
        /// <tr>
        /// <td valign="top">0x08</td><td valign="top">Internal RAM Test (pseudo random data)</td></tr>
        /// <tr>
        /// <td valign="top">0x10</td><td valign="top">ROM CRC Test (External ROM)</td></tr>
        /// <tr>
        /// <td valign="top">0x11</td><td valign="top">Macro CRC Check (External ROM)</td></tr>
        /// <tr>
        /// <td valign="top">0x12</td><td valign="top">Parameter CRC Check (External ROM)</td></tr>
        /// <tr>
        /// <td valign="top">0x13</td><td valign="top">ROM Check Sum Test (Internal ROM)</td></tr>
        /// </tbody>
        /// </table>
        /// <returns>  No direct return.
        /// </returns>
        void DoSystemCheck(byte VarioUnitAddress, byte SystemCheckType);

        /// <summary>
        /// Start configuration mode for an address. Returns status via event.
        /// </summary>
        /// <param name="VarioUnitAddress">  The vario unit address
        /// </param>
        bool StartConfigurationMode(byte VarioUnitAddress);

        /// <summary>
        /// Stop configuration mode.
        /// </summary>
        /// <param name="VarioUnitAddress">  The vario unit address
        /// </param>
        bool StopConfigurationMode(byte VarioUnitAddress);

        /// <summary>
        /// Activate delivery configuration in selected vario unit.
        /// </summary>
        /// <param name="VarioUnitAddress">
        /// </param>
        /// <returns>  No direct return.
        /// </returns>
        void ActivateDeliveryConfiguration(byte VarioUnitAddress);

        /// <summary>
        /// Activate transparent mode.
        /// </summary>
        /// <param name="VarioUnitAddress">  Send address.
        /// </param>
        /// <param name="StartStop">  Start = True, Stop = False.
        /// </param>
        bool ActivateTransparentMode(byte VarioUnitAddress, bool StartStop);

        /// <summary>
        /// Raised when GetStatusOfAddress finishes. Result holds the status code.
        /// </summary>
        event StatusChangedEventHandler StatusOfAddressResultEvent;

        /// <summary>
        /// Raised once per block read after all parts. Result holds a
        /// VabusReadDataBlockReturnValues code.
        /// </summary>
        event StatusChangedEventHandler ReadDataBlockResultEvent;

        /// <summary>
        /// Raised once per block write. Result holds a VabusWriteDataBlockReturnValues code.
        /// </summary>
        event StatusChangedEventHandler WriteDataBlockResultEvent;

        /// <summary>
        /// Raised after ReadData. Result holds a VabusReadDataReturnValues code.
        /// </summary>
        event StatusChangedEventHandler ReadDataResultEvent;

        /// <summary>
        /// Raised after WriteData. Result holds a VabusWriteDataReturnValues code.
        /// </summary>
        event StatusChangedEventHandler WriteDataResultEvent;

        event StatusChangedEventHandler DeleteMemoryResultEvent;

        event StatusChangedEventHandler SystemCheckResultEvent;

        event StatusChangedEventHandler ActivateDeliveryConfigurationResultEvent;

        /// <summary>
        /// Percent tracks progress during a broadcast status query over all addresses.
        /// </summary>
        event ProgressChangedEventHandler StatusOfBroadcastProgressEvent;

        /// <summary>
        /// Raised per part. Position gives the progress position within the block.
        /// </summary>
        event ProgressChangedEventHandler ReadDataBlockProgressEvent;

        /// <summary>
        /// Raised per part of a block write. It carries the same Percent and Position pair as the
        /// read progress event.
        /// </summary>
        event ProgressChangedEventHandler WriteDataBlockProgressEvent;

        event EventHandler StdEvent;
        #endregion
    }
}
