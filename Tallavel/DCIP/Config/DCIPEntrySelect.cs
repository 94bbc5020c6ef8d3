namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Tallavel.DCIP.Config.DCIPEntrySelect
	/// </summary>
	public class DCIPEntrySelect
	{
		/// <summary>
		/// All three flags start false, so no entry kind is selected until a caller turns one on.
		/// </summary>
		private bool _comaemaktiv;
		private bool _dcaaktiv;
		private bool _tmeaktiv;
		
		/// <summary>
		/// Eigener Konstruktor.
		/// </summary>
		public DCIPEntrySelect()
		{
			_comaemaktiv = false;
			_dcaaktiv = false;
			_tmeaktiv = false;		
		}

		/// <summary>
		/// Eigenschaft für ComAem aktiv.
		/// </summary>
		public bool ComAem
		{
			get{return _comaemaktiv;}
			set{_comaemaktiv = value;}
		}

		/// <summary>
		/// Eigenschaft für DCA aktiv.
		/// </summary>
		public bool DCA
		{
			get{return _dcaaktiv;}
			set{_dcaaktiv = value;}
		}

		/// <summary>
		/// Eigeschaft für TME aktiv.
		/// </summary>
		public bool TME
		{
			get{return _tmeaktiv;}
			set{_tmeaktiv = value;}
		}
	}
}
