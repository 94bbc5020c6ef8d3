/*
 * Describes one configurable message: a function block, on and off description texts, whether it
 * is a function or a message, a number and a status byte. The constructor fills every field,
 * including a fresh SIMFunctionBlock of type Unknown.
 */
using System;

namespace Tallavel.SIM.Config
{
    public enum SIMMessageType
    {
        Function = 0,
        Message = 1
    }

    public class SIMMessage
    {
        public SIMMessage()
        {
            _function = new SIMFunctionBlock();

            _description = "";
            _descriptionOff = "";
            _type = SIMMessageType.Function;
            _nr = 0;
            _status = 0x00;
        }


        private SIMFunctionBlock _function;
        public SIMFunctionBlock Function
        {
            get { return _function; }
            set { _function = value; }
        }

        private string _description;


        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _descriptionOff;

        public string DescriptionOff
        {
            get { return _descriptionOff; }
            set { _descriptionOff = value; }
        }

        private SIMMessageType _type;

        public SIMMessageType MessageType
        {
            get { return _type; }
            set { _type = value; }
        }

        private short _nr;

        public short Nr
        {
            get { return _nr; }
            set { _nr = value; }
        }

        private byte _status;

        /// <summary>
        /// The value is stored as a byte but exposed as a short. Convert.ToByte throws
        /// OverflowException outside 0..255, so Status = 200 is kept while Status = 300 or -1
        /// throws.
        /// </summary>
        public short Status
        {
            get { return _status; }
            set { _status = Convert.ToByte(value); }
        }
    }
}
