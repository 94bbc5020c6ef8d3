/*
 * Holds one gateway's base settings as a plain mutable object with five byte properties and six
 * string properties. The constructor gives every field a value, so nothing starts null. SIMGateway
 * creates one instance and exposes it through BaseParameter. No property validates its input, and
 * the order in which properties are assigned does not matter.
 */
using System;
using System.Xml.Serialization;

namespace Tallavel.SIM.Config
{
    public class SIMBaseParameter
    {
        /// <summary>
        /// Every field is set here so a fresh instance can be read without null checks. Speach2 and
        /// System keep numeric-looking defaults as text, so they are compared as strings: "01" is
        /// not equal to "1".
        /// </summary>
        public SIMBaseParameter()
        {
            _SimAdress = 130;
            _Country = 68;
            _Speach2 = "01";
            _Group = 0;
            _VideoMode = 3;
            _Transparent = 0;
            _KaAdress = "";
            _MoAdress = "";
            _DeviceType = "";
            _Version = "";
            _System = "0";
        }

        private byte _SimAdress;

        /// <summary>
        /// The byte-typed properties accept only 0..255, so a caller holding an int must cast or
        /// convert it before assigning.
        /// </summary>
        public byte SimAdress
        {
            get { return _SimAdress; }
            set { _SimAdress = value; }
        }

        private byte _Country;

        public byte Country
        {
            get { return _Country; }
            set { _Country = value; }
        }

        private string _Speach2;

        public string Speach2
        {
            get { return _Speach2; }
            set { _Speach2 = value; }
        }

        private byte _Group;

        public byte Group
        {
            get { return _Group; }
            // The inequality check before assigning gives the same result as a plain assignment.
            // The same pattern recurs in the setters below, and for strings it compares contents
            // rather than references.
            set { if (_Group != value)
                _Group = value;}
        }

        private byte _VideoMode;

        public byte VideoMode
        {
            get { return _VideoMode; }
            set { if(_VideoMode != value)
                _VideoMode = value;}
        }

        private byte _Transparent;

        public byte Transparent
        {
            get { return _Transparent; }
            set { _Transparent = value; }
        }

        private string _KaAdress;

        public string KaAdress
        {
            get { return _KaAdress; }
            set { if (_KaAdress != value)
                    _KaAdress = value;
            }
        }

        private string _MoAdress;

        public string MoAdress
        {
            get { return _MoAdress; }
            set { if(_MoAdress != value)
                _MoAdress = value; 
            }
        }

        private string _Version;

        public string Version
        {
            get { return _Version; }
            set { if(_Version != value)
                _Version = value;}
        }

        private string _DeviceType;

        public string DeviceType
        {
            get { return _DeviceType; }
            set { if(_DeviceType != value)
                _DeviceType = value;
            }
        }

        /// <summary>
        /// A null value passes straight through, so after System = null the getter returns null
        /// despite the "0" default.
        /// </summary>
        private string _System;

        public string System
        {
            get { return _System; }
            set {
                if (_System != value)
                    _System = value; } 
        }
        
    }
}
