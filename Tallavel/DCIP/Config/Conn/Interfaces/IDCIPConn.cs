using System;

namespace Tallavel.DCIP.Config.Conn.Interfaces
{
    /// <summary>
    /// Contract for one serial connection to DCIP gateways on the Vario-Bus, covering firmware,
    /// checksums, bus discovery and configuration transfer.
    /// </summary>
    public interface IDCIPConn
    {
        #region Methoden

        #region neue Firmware-Methoden
        /// <summary>
        /// Deletes old firmware and presents itself in the update mode.
        /// </summary>
        void Delete_Firmware();

        /// <summary>
        /// Finish firmware update.
        /// </summary>
        void FinishFirmwareUpdate();

        /// <summary>
        /// Opens the Vario-Bus.
        /// </summary>
        byte[] OpenVaBus();

        /// <summary>
        /// Reads the checksum from DCIP.
        /// </summary>
        void ReadChkSum(bool usbPriAktiv);

        /// <summary>
        /// Sets serial port
        /// </summary>
        /// <param name="port"></param>
        void SetSerialPort(byte port);

        /// <summary>
        /// Sets vario-bus address, which is neccessary to connect to specific DCIP.
        /// </summary>
        /// <param name="port"></param>
        void SetDCIPVaBusAddress(byte port);
        #endregion

        #region alte Methoden
        /// <summary>
        /// Stopps writing commmands with ackn. or polling
        /// </summary>
        void StopCurrentThreed();

        /// <summary>
        /// set the DCIPAddresse of the first device to 1
        /// </summary>
        /// <returns></returns>
        byte SetDCIPAddress();

        /// <summary>
        /// Gives/Reads the Checksum from the DCIP
        /// </summary>
        /// <returns></returns>
        byte[] GivChkSum();

        /// <summary>
        /// Write the Checksume to the DCIP
        /// </summary>
        /// <param name="_firmware"></param>
        void WriteChkSum(byte[] _firmware);

        /// <summary>
        /// Write the firmware to the DCIP
        /// </summary>
        /// <param name="_firmware"></param>
        void WriteFirmware(byte[] _firmware);

        /// <summary>
        /// Returns a byte[] of all DCIP addresses, which exists in VarioBus
        /// </summary>
        /// <returns>Byte[] containing existing addreses of DCIPs</returns>
        byte[] GetCurrentDCIPs();

        /// <summary>
        /// Returns singie DCIP informationen of giving DCIP Address
        /// </summary>
        /// <param name="_address">The address of the DCIP</param>
        /// <param name="_version">The Software-Version </param>
        /// <returns></returns>
        byte GetCurrentDCIPsInfo(byte _address, byte _version);

        /// <summary>
        /// Sendet die Konfiguration zum DCIP-Gateway
        /// </summary>
        void SendKonfiguration();

        // Schließt den Konfiguartionsmodus des DCIP-Gateways wieder
        void CloseVaBus();

        /// <summary>
        /// Schreibt die Konfiguration auf die Geräte
        /// </summary>
        /// <param name="configuration"></param>
        void WriteConfigurationToDCIP(DCIPGateway configuration);

        /// <summary>
        /// Liesst die Konfiguration von einem Gerät über den angegeben Vario-Bus-Weg
        /// Vorsicht: Variobus-Adresse und Port müssen noch angegeben werden
        /// </summary>
        /// <param name="variobusaddress"></param>
        /// <returns></returns>
        DCIPGateway ReadConfigurationFromDCIP(byte variobusaddress);
        #endregion
        #endregion

        #region Events
        /// <summary>
        /// Event wird, um ProzenAnzeige anzuzeigen, während der Konfiguration ausgelöst.
        /// </summary>
        event ProgressChangedEventHandler ReadConfigurationProcessUpdate;

        /// <summary>
        /// Event wird am Ende des Ausleseprozesses der Configuration gerufen
        /// </summary>
        event ProgressFinishedEventHandler ReadConfigurationProcessFinish;

        /// <summary>
        /// Event wird ausgelöst während der Kommunikation um Fortschrittsanzeige zu
        /// aktualisieren
        /// </summary>
        event ProgressChangedEventHandler WriteConfigurationProcessUpdate;

        /// <summary>
        /// Event wird am Ende des Schreibens einer Konfiguration auf eine baustein ausgelöst
        /// </summary>
        event ProgressFinishedEventHandler WriteConfigurationProcessFinish;

        #endregion
    }

    /// <summary>
    /// Both delegates follow the sender plus arguments pattern. Subscribers to the four interface
    /// events must match these signatures.
    /// </summary>
    public delegate void ProgressChangedEventHandler(object sender, ProgressChangedEventArgs e);
    /// <summary>
    /// Raised once when a configuration read or write ends, carrying the gateway configuration
    /// involved.
    /// </summary>
    public delegate void ProgressFinishedEventHandler(object sender, ProgressFinishedEventArgs e);
}
