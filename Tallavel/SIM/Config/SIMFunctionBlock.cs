/*
 * Defines the function codes and a block that pairs one code with a two-byte address.
 */
namespace Tallavel.SIM.Config
{
    public enum SIMFunctionType : byte
    {
        Unknown = 0x00,
        Fernschalten = 0x12,
        Camera_HV_Left = 0x60
    }

    public class SIMFunctionBlock
    {
        public SIMFunctionBlock()
        {
            _functiontype = SIMFunctionType.Unknown;
            _address = new byte[0x02];
        }


        private SIMFunctionType _functiontype;
        public SIMFunctionType FunctionType
        {
            get { return _functiontype; }
            set { _functiontype = value; }
        }


        private byte[] _address;
        public byte[] Address
        {
            get { return _address; }
            // Only an array of exactly two bytes replaces the address. A three-byte array is
            // ignored and the old value kept, and null throws NullReferenceException.
            set { if (value.Length == 0x02) _address = value; }
        }
    }
}
