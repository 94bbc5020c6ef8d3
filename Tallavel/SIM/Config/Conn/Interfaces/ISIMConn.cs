/*
 * Defines a contract for reading and writing SIMGateway configurations through a serial port and a
 * bus address, and for loading and storing them by file name. Reads and writes each pair an update
 * event, which carries a progress byte, with a finish event, which carries the resulting
 * SIMGateway.
 */
using System;

namespace Tallavel.SIM.Config.Conn.Interfaces
{
    public class ProgressChangedEventArgs : EventArgs
    {
        private byte _percent;
        public ProgressChangedEventArgs(byte percent)
        {
            Percent = percent;
        }

        /// <summary>
        /// Stored as a byte, so any value from 0 to 255 is accepted; nothing here limits it to 100.
        /// </summary>
        public byte Percent
        {
            get { return _percent; }
            set { _percent = value; }
        }
    }

    public class ProgressFinishedEventArgs
    {
        private SIMGateway _gw;
        /// <summary>
        /// The constructor assigns through the property, so a null gateway is stored as given.
        /// </summary>
        public ProgressFinishedEventArgs(SIMGateway gateway)
        {
            SIMGateway = gateway;
        }

        public SIMGateway SIMGateway
        {
            get { return _gw; }
            set { _gw = value; }
        }
    }

    public class ProgressFinishedEventArgsInfo
    {
        private string _s1;
        public ProgressFinishedEventArgsInfo(string s1)
        {
            this.s1 = s1;
        }
        public string s1
        {
            get { return _s1; }
            set { _s1 = value; }
        }
    }


    public delegate void ProgressChangedEventHandler(object sender, ProgressChangedEventArgs e);
    public delegate void ProgressFinishedEventHandler(object sender, ProgressFinishedEventArgs e);

    public interface ISIMConn
    {       
        void SetSerialPort(byte port);
        void StopCurrentThreed();
        byte SetSIMAddress();
        byte[] GetCurrentSIM();
        byte GetCurrentSIMInfo();
        void SendKonfiguration();
        void CloseVaBus();
        void SetDeviceAddress(byte Address);

        /// <summary>
        /// Both reads take the bus address as a byte and return a SIMGateway, the same type that
        /// the write and file methods accept.
        /// </summary>
        SIMGateway ReadConfigurationFromSIM(byte variobusaddress);
        SIMGateway ReadDeviceListFromSIM(byte variobusaddress);
        SIMGateway GetAllSimByFileName(string FileName);
        void StoreAllGatewaysByFileName(SIMGateway gateways, string FileName);
        void WriteConfigurationToSIM(SIMGateway configuration);

        event ProgressChangedEventHandler ReadConfigurationProcessUpdate;
        event ProgressFinishedEventHandler ReadConfigurationProcessFinish;
        event ProgressChangedEventHandler WriteConfigurationProcessUpdate;
        event ProgressFinishedEventHandler WriteConfigurationProcessFinish;

    }
}
