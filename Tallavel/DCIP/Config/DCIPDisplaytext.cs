namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Tallavel.DCIP.Config.DCIPDisplaytext.
	/// </summary>
	public class DCIPDisplaytext
	{
		private DCIPDisplaytextType _type;
		private string[] _lines;
		
		/// <summary>
		/// Eigener Konstruktor
		/// </summary>
		public DCIPDisplaytext()
		{
			_type = DCIPDisplaytextType.EventCallDoor;
			// Display texts always start with four empty lines, so Lines can be indexed 0 to 3
			// without a length check.
			_lines = new string[4] {"","","",""};
		}
		
		/// <summary>
		/// Eigenschaft für den Displaytexttype.
		/// </summary>
		public DCIPDisplaytextType DisplaytextType
		{
			get { return _type;}
			set { _type = value;}
		}
		
		/// <summary>
		/// Eigenschaft für die Zeilen
		/// </summary>
		public string[] Lines
		{
			get { return _lines;}
			set
			{				
				// Shorter arrays are padded with empty strings up to four lines; e.g. {"A","B"}
				// becomes {"A","B","",""}.
				if(value.Length==0)
				{
					_lines = new string[4] {"", "", "", ""};
				}
				if(value.Length==1)
				{
					_lines = new string[4] {value[0], "", "", ""};
				}
				if(value.Length==2)
				{
					_lines = new string[4] {value[0], value[1], "", ""};
				}
				if(value.Length==3)
				{
					_lines = new string[4] {value[0], value[1], value[2], ""};
				}
				if(value.Length>=4)
				{
					// An array of four or more lines is stored as the same reference, so later
					// changes to the caller's array show up here.
					_lines = value;
				}
			}
		}
	}
}
