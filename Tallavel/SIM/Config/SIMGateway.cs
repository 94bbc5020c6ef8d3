/*
 * Gathers a gateway's whole configuration into one object graph. SIMGateway owns base parameters,
 * the received-code table, an unblock mask, two message collections, a device-type list, and
 * address and button collections. The constructor creates each part except VariableFunctions.
 * SIMAddresses pairs a device-type string with a count that defaults to 1. SIMSequenze holds a raw
 * array of function blocks.
 */
using System.Xml.Serialization;

namespace Tallavel.SIM.Config
{
    /// <summary>
    /// Each MsgN value is 0xFF with a single bit cleared, from Msg1 clearing bit 0 (0xFE) up to
    /// Msg8 clearing bit 7 (0x7F). BlockAll keeps all eight bits set.
    /// </summary>
    public enum SIMUnblockMsg : byte
    {
        BlockAll = 0xFF,
        Msg1 = 0xFE,
        Msg2 = 0xFD,
        Msg3 = 0xFB,
        Msg4 = 0xF7,
        Msg5 = 0xEF,
        Msg6 = 0xDF,
        Msg7 = 0xBF,
        Msg8 = 0x7F
    }

    public class SIMGateway
    {
        public SIMGateway()
        {
            _baseparameter = new SIMBaseParameter();
            _recive = new SIMRecive();
            _unblockingmessage = SIMUnblockMsg.BlockAll;
            _fixedmultimessages = new SIMMessageCollection();
            // The array is preallocated with 500 slots, each null until written. Indexes run
            // 0..499, and any index beyond that throws IndexOutOfRangeException.
            _addressdevive = new string[500];
            _sequenzes = new SIMSequenze[0];
            _simtaste = new SIMTasteCollection();
            _simaddresses = new SIMAddressesCollection();
        }

        private SIMBaseParameter _baseparameter;
        public SIMBaseParameter BaseParameter
        {
            get { return _baseparameter; }
            set { _baseparameter = value; }
        }

        private SIMRecive _recive;
        public SIMRecive ReciveDCIP
        {
            get { return _recive; }
            set { _recive = value; }
        }

        private SIMUnblockMsg _unblockingmessage;
        public SIMUnblockMsg Unblockingmessage
        {
            get { return _unblockingmessage; }
            set { _unblockingmessage = value; }
        }

        private SIMMessageCollection _fixedmultimessages;
        public SIMMessageCollection FixedMultiMessages
        {
            get { return _fixedmultimessages; }
            set { _fixedmultimessages = value; }
        }

        /// <summary>
        /// This field is not created in the constructor, so reading VariableFunctions before
        /// assigning it yields null.
        /// </summary>
        private SIMMessageCollection _variablefunctions;
        public SIMMessageCollection VariableFunctions
        {
            get { return _variablefunctions; }
            set { _variablefunctions = value; }
        }

        private string[] _addressdevive;
        public string[] AddressDeviceType
        {
            get { return _addressdevive; }
            set { _addressdevive = value; }
        }

        private SIMSequenze[] _sequenzes;

        private SIMAddressesCollection _simaddresses;
        public SIMAddressesCollection MultiAddresses
        {
            get { return _simaddresses; }
            set { _simaddresses = value; }
        }

        private SIMTasteCollection _simtaste;
        public SIMTasteCollection Button
        {
            get { return _simtaste; }
            set { _simtaste = value; }
        }

    }

    public class SIMAddresses
    {
        public SIMAddresses()
        {
            _devicetype = "";
            _addresses = 1;
        }


        private string _devicetype;
        public string Devicetype
        {
            get { return _devicetype; }
            set { _devicetype = value; }
        }

        private int _addresses;
        public int Addresses
        {
            get { return _addresses; }
            set { _addresses = value; }
        }
    }

    public class SIMSequenze
    {
        /// <summary>
        /// This public field has no initializer and stays null until a caller assigns an array.
        /// </summary>
        public SIMFunctionBlock[] _functions;

    }
}
