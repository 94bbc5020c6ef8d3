namespace Tallavel.DCIP.Config
{
	using Tallavel.SIM.Config;

	/// <summary>
	/// Zusammenfassung für DCIPProject.
	/// </summary>
	public class DCIPProject
	{
		/// <summary>
		/// privater members
		/// </summary>
		private string _ProjectNumber;
		private string _ProjectName;
		private string _ProjectStreet;
		private string _ProjectTown;
		private string _ProjectPoste;
		private string _Descripton;
		private string _CForm;
		private string _CFirstName;
		private string _CLastName;
		private string _CStreet;
		/// <summary>
		/// CPosteTown and CTown are separate fields, as are CPosteBox and CBox; none of them is
		/// derived from another.
		/// </summary>
		private string _CPosteTown;
		private string _CTown;
		private string _CPosteBox;
		private string _CBox;
		private string _CPhone;
		private string _CTelefax;
		private string _CMobile;
		private string _CEmail;
		/// <summary>
		/// The installer block mirrors the customer block field for field, so a new contact field
		/// should be added to both.
		/// </summary>
		private string _IForm;
		private string _IFirstName;
		private string _ILastName;
		private string _IStreet;
		private string _IPosteTown;
		private string _ITown;
		private string _IPosteBox;
		private string _IBox;
		private string _IPhone;
		private string _ITelefax;
		private string _IMobile;
		private string _IEmail;

		/// <summary>
		/// Standartkonstruktor
		/// </summary>
		public DCIPProject()
		{
			// Every field starts as an empty string, so callers can concatenate or compare the
			// values without null checks.
			_ProjectNumber = "";
			_ProjectName = "";
			_ProjectStreet = "";
			_ProjectTown = "";
			_ProjectPoste = "";
			_Descripton = "";
			_CForm = "";
			_CFirstName = "";
			_CLastName = "";
			_CStreet = "";
			_CPosteTown = "";
			_CTown = "";
			_CPosteBox = "";
			_CBox = "";
			_CPhone = "";
			_CTelefax = "";
			_CMobile = "";
			_CEmail = "";
			_IForm = "";
			_IFirstName = "";
			_ILastName = "";
			_IStreet = "";
			_IPosteTown = "";
			_ITown = "";
			_IPosteBox = "";
			_IBox = "";
			_IPhone = "";
			_ITelefax = "";
			_IMobile = "";
			_IEmail = "";
		}

		/// <summary>
		/// Eigenschaft für die Projetnummer.
		/// </summary>
		public string ProjectNumber
		{
			get { return _ProjectNumber;}
			// None of these setters check format or length, and none raise a change event; edits
			// here do not notify DCIPGateway listeners.
			set { _ProjectNumber = value;}
		}

		/// <summary>
		/// Eigenschaft für den Projektnamen.
		/// </summary>
		public string ProjectName
		{
			get { return _ProjectName;}
			set { _ProjectName = value;}
		}

		/// <summary>
		/// Eigenschaft für die Projektstraße.
		/// </summary>
		public string ProjectStreet
		{
			get { return _ProjectStreet;}
			set { _ProjectStreet = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string ProjectTown
		{
			get { return _ProjectTown;}
			set { _ProjectTown = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string ProjectPoste
		{
			get { return _ProjectPoste;}
			set { _ProjectPoste = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string Descripton
		{
			get { return _Descripton;}
			// The property keeps the field's spelling Descripton; renaming it would change the
			// public member name used by callers.
			set { _Descripton = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CForm
		{
			get { return _CForm;}
			set { _CForm = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CFirstName
		{
			get { return _CFirstName;}
			set { _CFirstName = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CLastName
		{
			get { return _CLastName;}
			set { _CLastName = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CStreet
		{
			get { return _CStreet;}
			set { _CStreet = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CPosteTown
		{
			get { return _CPosteTown;}
			set { _CPosteTown = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CTown
		{
			get { return _CTown;}
			set { _CTown = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CPosteBox
		{
			get { return _CPosteBox;}
			set { _CPosteBox = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CBox
		{
			get { return _CBox;}
			set { _CBox = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CPhone
		{
			get { return _CPhone;}
			set { _CPhone = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CTelefax
		{
			get { return _CTelefax;}
			set { _CTelefax = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CMobile
		{
			get { return _CMobile;}
			set { _CMobile = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string CEmail
		{
			get { return _CEmail;}
			set { _CEmail = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string IForm
		{
			get { return _IForm;}
			set { _IForm = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string IFirstName
		{
			get { return _IFirstName;}
			set { _IFirstName = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string ILastName
		{
			get { return _ILastName;}
			set { _ILastName = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string IStreet
		{
			get { return _IStreet;}
			set { _IStreet = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string IPosteTown
		{
			get { return _IPosteTown;}
			set { _IPosteTown = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string ITown
		{
			get { return _ITown;}
			set { _ITown = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string IPosteBox
		{
			get { return _IPosteBox;}
			set { _IPosteBox = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string IBox
		{
			get { return _IBox;}
			set { _IBox = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string IPhone
		{
			get { return _IPhone;}
			set { _IPhone = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string ITelefax
		{
			get { return _ITelefax;}
			set { _ITelefax = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string IMobile
		{
			get { return _IMobile;}
			set { _IMobile = value;}
		}

		/// <summary>
		/// Eigenschaft
		/// </summary>
		public string IEmail
		{
			get { return _IEmail;}
			set { _IEmail = value;}
		}
	}
}
