/*
 * Stores one button definition as four strings: function, number, parameter and description. The
 * function starts as the six-character text "000000" and the other three as empty strings, so none
 * is null after construction. No setter checks format or length, and assigning null is kept as
 * null.
 */
using System.Xml.Serialization;

namespace Tallavel.SIM.Config
{
    public class SIMTaste
    {
        public SIMTaste()
        {
            _function = "000000";
            _number = "";
            _parameter = "";
            _description = "";
        }

        private string _function;

        public string Taste_Function
        {
            get { return _function; }
            set { _function = value; }
        }

        private string _number;

        public string Taste_Number
        {
            get { return _number; }
            set { _number = value; }
        }

        private string _parameter;

        public string Taste_Parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }

        private string _description;

        public string Taste_Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }
}
