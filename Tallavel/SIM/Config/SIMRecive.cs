/*
 * Holds the three-byte codes for eleven receivable commands, one array per command, all seeded by
 * the constructor. Ten of them end in 0xFF 0xFF, while Light ends in 0x00 0x00. Light's first byte
 * 0x12 equals SIMFunctionType.Fernschalten, and HV_left's 0x60 equals Camera_HV_Left. SIMGateway
 * creates one instance and exposes it as ReciveDCIP.
 */
namespace Tallavel.SIM.Config
{
    public class SIMRecive
    {
        public SIMRecive()
        {
            // The HV first bytes rise by two from 0x60 (HV_left) to 0x6E (HV_fominus). HV_stopp
            // then uses 0x6F, one step after HV_fominus rather than two.
            _DoorOpen = new byte[] { 0x4D, 0xFF, 0xFF };
            _Light = new byte[] { 0x12, 0x00, 0x00 };
            _HV_left = new byte[] { 0x60, 0xFF, 0xFF };
            _HV_right = new byte[] { 0x62, 0xFF, 0xFF };
            _HV_up = new byte[] { 0x64, 0xFF, 0xFF };
            _HV_down = new byte[] { 0x66, 0xFF, 0xFF };
            _HV_whit = new byte[] { 0x68, 0xFF, 0xFF };
            _HV_tele = new byte[] { 0x6A, 0xFF, 0xFF };
            _HV_foplus = new byte[] { 0x6C, 0xFF, 0xFF };
            _HV_fominus = new byte[] { 0x6E, 0xFF, 0xFF };
            _HV_stopp = new byte[] { 0x6F, 0xFF, 0xFF };
        }
       
      
        private byte[] _DoorOpen;
        public byte[] DoorOpen
        {
            // Getters return the stored array itself, so changing an element through the returned
            // reference alters this configuration directly.
            get { return _DoorOpen; }
            set { _DoorOpen = value; }
        }


        private byte[] _Light;
        public byte[] Light
        {
            get { return _Light; }
            // The guard compares array references, not contents, so a new array with equal bytes
            // still replaces the old one. Unlike SIMFunctionBlock.Address, no setter here checks
            // length or null.
            set { if (_Light != value)
                    _Light = value; }
        }


        private byte[] _HV_left;
        public byte[] HV_left
        {
            get { return _HV_left; }
            set { if (_HV_left != value)
                    _HV_left = value;
            }
        }


        private byte[] _HV_right;
        public byte[] HV_right
        {
            get { return _HV_right; }
            set { if(_HV_right != value)
                    _HV_right = value; }
        }


        private byte[] _HV_up;
        public byte[] HV_up
        {
            get { return _HV_up; }
            set { if (_HV_up != value)
                    _HV_up = value; }
        }


        private byte[] _HV_down;
        public byte[] HV_down
        {
            get { return _HV_down; }
            set { if(_HV_down != value)
                    _HV_down = value; }
        }


        private byte[] _HV_whit;
        public byte[] HV_whit
        {
            get { return _HV_whit; }
            set { if(_HV_whit != value)
                    _HV_whit = value; }
        }


        private byte[] _HV_tele;
        public byte[] HV_tele
        {
            get { return _HV_tele; }
            set { if(_HV_tele != value)
                    _HV_tele = value; }
        }


        private byte[] _HV_foplus;
        public byte[] HV_foplus
        {
            get { return _HV_foplus; }
            set { if(_HV_foplus != value)
                    _HV_foplus = value; }
        }


        private byte[] _HV_fominus;
        public byte[] HV_fominus
        {
            get { return _HV_fominus; }
            set { if(_HV_fominus != value)
                    _HV_fominus = value; }
        }


        private byte[] _HV_stopp;
        public byte[] HV_stopp
        {
            get { return _HV_stopp; }
            set { if(_HV_stopp != value)
                    _HV_stopp = value; }
        }

    }
}
