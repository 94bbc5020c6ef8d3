using System;
using System.Text;

namespace Tallavel.DCIP.Config
{
    /// <summary>
    /// Holds one record line of a hex file, either parsed from its text or built from its fields,
    /// plus the working text used for the checksum.
    /// </summary>
    class HexFileLine
    {
        #region Felder

        private char  _StartChar;
        private byte  _Length;
        private byte[]_Address;
        private byte  _RecordType;
        private byte[]_DataField;
        private byte  _Checksum;
        private StringBuilder _HexFileLineWorking;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Expects the full line text including the start character. Fixed offsets: length at 1,
        /// address at 3, record type at 7, data at 9, checksum in the last two characters. A line
        /// shorter than 11 characters, or shorter than the length field claims, throws from
        /// ToString.
        /// </summary>
        public HexFileLine(string HexFileLineUsed)
        {
            //kopieren der Zeile in die "Arbeitszeile"
            _HexFileLineWorking = new StringBuilder(HexFileLineUsed);
            //schreiben: Doppelpunkt an den Anfang             
            _StartChar = _HexFileLineWorking[0];
            //berechne: Länge daten in Bytes
            _Length = this.HexAscToByte(_HexFileLineWorking.ToString(1, 2))[0];
            //berechne: Adresse
            _Address = this.HexAscToByte(_HexFileLineWorking.ToString(3, 4));
            //schreiben: RecordType
            _RecordType = (this.HexAscToByte(_HexFileLineWorking.ToString(7, 2)))[0];
            //berechne: Daten
            _DataField = this.HexAscToByte(_HexFileLineWorking.ToString(9, _Length * 2));
            //schreiben: CheckSum
            _Checksum = (this.HexAscToByte(_HexFileLineWorking.ToString(_HexFileLineWorking.Length - 2, 2)))[0];
        }

        /// <summary>
        /// Address must have at least two bytes and DataField must not be null, otherwise indexing
        /// or copying throws. The arrays are copied so later changes by the caller do not reach
        /// this object.
        /// </summary>
        public HexFileLine(char StartChar, byte Length, byte[] Address, byte RecordType, byte[] DataField)
        {
            //wertzuweisung der einzelnen eigenschaften
            _StartChar = StartChar;
            _Length = Length;
            //kopieren der Adresse
            _Address = new byte[Address.Length];
            Array.Copy(Address, _Address, Address.Length);
            _RecordType = RecordType;
            //kopieren der Daten
            _DataField = new byte[DataField.Length];
            Array.Copy(DataField, _DataField, DataField.Length);
            //eine neue "Arbeitszeile" wird erzeugt
            _HexFileLineWorking = new StringBuilder();
            _HexFileLineWorking.Append(StartChar);//STARTZEICHEN wird hinzugefügt
            // Fields are appended as two-digit hex, as the parsing constructor reads them.
            _HexFileLineWorking.Append(Length.ToString("X2"));//LÄNGE wird hinzugefügt
            _HexFileLineWorking.Append(Address[0].ToString("X2"));//MSB der ADRESSE wird hinzugefügt
            _HexFileLineWorking.Append(Address[1].ToString("X2"));//LSB der ADRESSE wird hinzugefügt
            _HexFileLineWorking.Append(RecordType.ToString("X2"));//RECORDTYPE wird hinzugefügt
            for (int i = 0; i < DataField.Length; i++)//DATEN   werden hinzugefügt
            {
                _HexFileLineWorking.Append(DataField[i].ToString("X2"));
            }
            // The checksum is computed over the record's bytes built so far, then appended.
            _Checksum = CalculateCheckSum();
            _HexFileLineWorking.Append(_Checksum.ToString("X2"));
        }

        /// <summary>
        /// Leaves every field unset; the working text is null until HexFileLineUsed is assigned, so
        /// CalculateCheckSum or the HexFileLineUsed getter throws before that.
        /// </summary>
        public HexFileLine()
        {
        }

        #endregion

        #region Properties

        public char StartChar
        {
            set { _StartChar = value; }
            get { return _StartChar; }
        }
        public byte Length
        {
            set { _Length = value; }
            get { return _Length; }
        }
        public byte[] Address
        {
            set { _Address = value; }
            get { return _Address; }
        }
        public byte RecordType
        {
            set { _RecordType = value; }
            get { return _RecordType; }
        }
        public byte[] DataField
        {
            set { _DataField = value; }
            get { return _DataField; }
        }
        public byte Checksum
        {
            set { _Checksum = value; }
            get { return _Checksum; }
        }
        public string HexFileLineUsed
        {
            set { _HexFileLineWorking = new StringBuilder(value); }
            get { return _HexFileLineWorking.ToString(); }
        }

        #endregion

        #region Methoden

        //method to calculate the checksum of the record's bytes written as hex digit pairs
        //after the start character: length, address, record type and data, not a checksum after them
        public byte CalculateCheckSum()
        {
            //variable for storage one byte in decimal format
            int LineValueDecimal = 0;
            byte[] LineBytes = this.HexAscToByte(_HexFileLineWorking.ToString(1, _HexFileLineWorking.Length - 1));
            //for loop for adding each byte to LineValueDecimal, up to the length field's data count
            for (int i = 0; i < LineBytes.Length && i < 4 + LineBytes[0]; i++)
            {
                LineValueDecimal += LineBytes[i];
            }
            //logic complement of LineValueDecimal plus one, limited to one byte
            LineValueDecimal = (~LineValueDecimal + 1) & 0xFF;
            //convert LineValueDecimal in byte variable and return it
            return Convert.ToByte(LineValueDecimal);
        }

        /// <summary>
        /// Converts pairs of hex characters, case-insensitive, into bytes; an odd last character is
        /// ignored. A character that is not a hex digit leaves its digit search at 16, so no value
        /// is added for it.
        /// </summary>
        private byte[] HexAscToByte(string HexAscValue)
        {
            char[] HexChar = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
            byte[] Result = new byte[(HexAscValue.Length / 2)];
            byte BytePart;

            for (int i = 0; i < (HexAscValue.Length / 2); i++)
            {
                BytePart = 0;

                foreach (char c in HexChar)
                {
                    if (string.Compare(HexAscValue.Substring(i * 2, 1), Convert.ToString(c), true) == 0)
                    {
                        // High nibble first; the lowest digit then adds to it, e.g. "A3" gives
                        // 10*16+3 = 163.
                        Result[i] = Convert.ToByte(BytePart * 16);
                        break;
                    }
                    else
                        BytePart++;
                }

                BytePart = 0;

                foreach (char c in HexChar)
                {
                    if (string.Compare(HexAscValue.Substring((i * 2) + 1, 1), Convert.ToString(c), true) == 0)
                    {
                        Result[i] = Convert.ToByte(Result[i] + BytePart);
                        break;
                    }
                    else
                        BytePart++;
                }
            }

            return Result;
        }

        #endregion
    }
}
