/*
 * A WinForms user control that edits a DCIPEntryCollection through a DataGrid. FillData turns the
 * entries into rows of a DataTable whose columns follow three check boxes and the bSIM740 mode,
 * and handlers on each column's edit box carry edits back into the entries. An address is held in
 * the address box and committed on cell change, on Leave, or on an Up/Down key from the
 * UserActivityHook; each path refuses an address already in the collection and otherwise adds or
 * renames an entry. The other columns are copied into the entry whose address matches column 0 of
 * the current row. The handlers share the row index kept in the address box's Tag, the pending
 * flag keyInput and the Ctrl lock flag keySTRGnot. DesignTableStyle must run once before FillData,
 * FillData runs again whenever the column set changes, and the Delete button also drops the
 * entry's multi-address from the first SIM gateway.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Tallavel.DCIP.Config
{
	public class ucEntries : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// ds and dt live as long as the control. FillData empties and refills the same dt, so the
        /// binding to myDT and the table style's mapping stay valid.
        /// </summary>
        private DataSet ds = new DataSet("myDs");
        private DataTable dt = new DataTable("myDT");
        /// <summary>
        /// The single table style, mapped to myDT. FillData picks its column styles again on every
        /// rebuild.
        /// </summary>
        private DataGridTableStyle dataGridStyle = new DataGridTableStyle();
        /// <summary>
        /// Column styles for address, COM, phone, TME, device type and designation. Their edit
        /// boxes carry the Leave, GotFocus, KeyDown and TextChanged handlers wired in
        /// InitializeComponent. dataGridTextBox.TextBox.Tag also holds the row that an address
        /// being typed belongs to.
        /// </summary>
        private DataGridTextBoxColumn dataGridTextBox = new DataGridTextBoxColumn();
        private DataGridTextBoxColumn dataGridCOM = new DataGridTextBoxColumn();
        private DataGridTextBoxColumn dataGridPhone = new DataGridTextBoxColumn();
        private DataGridTextBoxColumn dataGridTME = new DataGridTextBoxColumn();
        private DataGridTextBoxColumn dataGridType = new DataGridTextBoxColumn();
        private DataGridTextBoxColumn dataGridDesign = new DataGridTextBoxColumn();

        private const string TXTUNKOWN = "unbekannt";
        private const string TXTSIEDLEHT = "Tallavel HT";
        private const string TXTDOORWITHOUT = "Tür ohne Video";
        private const string TXTDOORMECHANISCH = "Tür mit Video HV mech.";
        private const string TXTDOORDIGITAL = "Tür mit Video HV digital";
        /// <summary>
        /// DeviceType given to entries created from a typed address when bSIM740 is false.
        /// </summary>
        private const string TXTSOFTPHONE = "DCIP Software Client";

        /// <summary>
        /// Held by reference, so every handler here changes the caller's collection and its entries
        /// directly.
        /// </summary>
        private DCIPEntryCollection _entrycol;
        private DCIPEntrySelect _entryselect;
        private DCIPGateway _gateway;
        private RessourceHelper _reshelp;
        /// <summary>
        /// Global key hook whose KeyDown and KeyUp go to MyKeyDown and MyKeyUp.
        /// </summary>
        private gma.System.Windows.UserActivityHook actHook;

        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.GroupBox grpEntryDetail;
        private System.ComponentModel.Container myComponents = null;
        private System.Windows.Forms.CheckBox chkCOM;
        private System.Windows.Forms.CheckBox chkPhone;
        private System.Windows.Forms.CheckBox chkTME;
        private System.Windows.Forms.GroupBox grpGeräteauswahl;
        private System.Windows.Forms.RadioButton optSIM;
        private System.Windows.Forms.RadioButton optSII;
        private System.Windows.Forms.DataGrid dataGrid1;

        /// <summary>
        /// Set once in the constructor. When true, COM and TME are hidden, a device type column is
        /// added, and the address and type cells are read-only.
        /// </summary>
        private bool bSIM740 = false;

        /// <summary>
        /// Set by a typing key in the address box and cleared when the address is committed.
        /// txtTextLeave and dataGrid1_CurrentCellChanged do nothing while it is false.
        /// </summary>
        private bool keyInput = false;
        /// <summary>
        /// Set by any Ctrl press, which also makes the grid read-only. dataGrid1_MouseDown rebuilds
        /// the table, clears this flag and makes the grid editable again.
        /// </summary>
        private bool keySTRGnot = false;

        /// <summary>
        /// A new frmMain instance, used in this control only for GetText lookups.
        /// </summary>
        private frmMain _frmMain;

        /// <summary>
        /// Raised by OnFirstEntryAdded and also by OnEntryClosed when the control is left.
        /// </summary>
        public event EventHandler FirstEntryAdded;

		public ucEntries(DCIPEntryCollection entrycol, DCIPEntrySelect entryselect, bool _bSIM740, DCIPGateway gateway)
		{
			InitializeComponent();

            this.dt.Clear();
            this.dataGridCOM.TextBox.Text = "";
            _gateway = gateway;
            this.bSIM740 = _bSIM740;
            _reshelp = new RessourceHelper();
            _frmMain = new frmMain();

            this._entrycol = entrycol;
            this._entryselect = entryselect;
            // Start from the saved selection. The branches below can still change it.
            this.chkCOM.Checked = this._entryselect.ComAem;
            this.chkPhone.Checked = this._entryselect.DCA;
            this.chkTME.Checked = this._entryselect.TME;

            actHook = new gma.System.Windows.UserActivityHook();
            actHook.KeyDown += new KeyEventHandler(this.MyKeyDown);
            actHook.KeyUp += new KeyEventHandler(this.MyKeyUp);

            // SIM740 mode stops the hook, hides COM and TME, and moves the phone box into the COM
            // slot. Setting Checked fires chkSelectDevice, but ds has no table yet, so nothing is
            // rebuilt here.
            if (bSIM740.Equals(true))
            {
                actHook.Stop();
                chkTME.Checked = false;
                chkCOM.Checked = false;
                chkTME.Visible = false;
                chkCOM.Visible = false;

                chkPhone.Location = chkCOM.Location;
            }
            else if (entrycol.Count > 0)
            {
                // Each filled field of the first entry switches its column on. An empty field
                // never switches one off, so a column saved as on stays on.
                if (entrycol[0].COM_AEM_Number != "")
                {
                    chkCOM.Checked = true;
                }
                if (entrycol[0].TME_Code != "")
                {
                    chkTME.Checked = true;
                }
                if (entrycol[0].Phonenumber != "")
                {
                    chkPhone.Checked = true;
                }
            }
            
            // InitializeComponent leaves the grid read-only; editing is switched on here.
            dataGrid1.ReadOnly = false;

            // The styles must exist before FillData, which reaches them through TableStyles[0] and
            // by mapping name.
            this.DesignTableStyle();
            this.FillData();

            // The grid is bound to myDT only after the table has its columns and rows.
            dataGrid1.DataMember = "myDT";
            dataGrid1.DataSource = ds;
		}

		protected override void Dispose(bool disposing)
		{
			// The hook is stopped before base disposal, whatever the value of disposing.
			actHook.Stop();
			if(disposing && myComponents != null)
			{
				myComponents.Dispose();
			}
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Besides the layout read from the resources, this wires the edit-box handlers of every
		/// column style, the Tab key-press handler on all five edit boxes, and dt.RowDeleting.
		/// Widths, headers and mapping names are set in DesignTableStyle.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ucEntries));
            this.btnDelete = new System.Windows.Forms.Button();
            this.grpEntryDetail = new System.Windows.Forms.GroupBox();
            this.grpGeräteauswahl = new System.Windows.Forms.GroupBox();
            this.optSII = new System.Windows.Forms.RadioButton();
            this.optSIM = new System.Windows.Forms.RadioButton();
            this.chkCOM = new System.Windows.Forms.CheckBox();
            this.chkPhone = new System.Windows.Forms.CheckBox();
            this.chkTME = new System.Windows.Forms.CheckBox();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.grpEntryDetail.SuspendLayout();
            this.grpGeräteauswahl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDelete
            // 
            this.btnDelete.AccessibleDescription = resources.GetString("btnDelete.AccessibleDescription");
            this.btnDelete.AccessibleName = resources.GetString("btnDelete.AccessibleName");
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnDelete.Anchor")));
            this.btnDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.BackgroundImage")));
            this.btnDelete.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnDelete.Dock")));
            this.btnDelete.Enabled = ((bool)(resources.GetObject("btnDelete.Enabled")));
            this.btnDelete.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnDelete.FlatStyle")));
            this.btnDelete.Font = ((System.Drawing.Font)(resources.GetObject("btnDelete.Font")));
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDelete.ImageAlign")));
            this.btnDelete.ImageIndex = ((int)(resources.GetObject("btnDelete.ImageIndex")));
            this.btnDelete.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnDelete.ImeMode")));
            this.btnDelete.Location = ((System.Drawing.Point)(resources.GetObject("btnDelete.Location")));
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnDelete.RightToLeft")));
            this.btnDelete.Size = ((System.Drawing.Size)(resources.GetObject("btnDelete.Size")));
            this.btnDelete.TabIndex = ((int)(resources.GetObject("btnDelete.TabIndex")));
            this.btnDelete.Text = resources.GetString("btnDelete.Text");
            this.btnDelete.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDelete.TextAlign")));
            this.btnDelete.Visible = ((bool)(resources.GetObject("btnDelete.Visible")));
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // grpEntryDetail
            // 
            this.grpEntryDetail.AccessibleDescription = resources.GetString("grpEntryDetail.AccessibleDescription");
            this.grpEntryDetail.AccessibleName = resources.GetString("grpEntryDetail.AccessibleName");
            this.grpEntryDetail.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpEntryDetail.Anchor")));
            this.grpEntryDetail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpEntryDetail.BackgroundImage")));
            this.grpEntryDetail.Controls.Add(this.grpGeräteauswahl);
            this.grpEntryDetail.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpEntryDetail.Dock")));
            this.grpEntryDetail.Enabled = ((bool)(resources.GetObject("grpEntryDetail.Enabled")));
            this.grpEntryDetail.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpEntryDetail.Font = ((System.Drawing.Font)(resources.GetObject("grpEntryDetail.Font")));
            this.grpEntryDetail.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpEntryDetail.ImeMode")));
            this.grpEntryDetail.Location = ((System.Drawing.Point)(resources.GetObject("grpEntryDetail.Location")));
            this.grpEntryDetail.Name = "grpEntryDetail";
            this.grpEntryDetail.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpEntryDetail.RightToLeft")));
            this.grpEntryDetail.Size = ((System.Drawing.Size)(resources.GetObject("grpEntryDetail.Size")));
            this.grpEntryDetail.TabIndex = ((int)(resources.GetObject("grpEntryDetail.TabIndex")));
            this.grpEntryDetail.TabStop = false;
            this.grpEntryDetail.Text = resources.GetString("grpEntryDetail.Text");
            this.grpEntryDetail.Visible = ((bool)(resources.GetObject("grpEntryDetail.Visible")));
            // 
            // grpGeräteauswahl
            // 
            this.grpGeräteauswahl.AccessibleDescription = resources.GetString("grpGeräteauswahl.AccessibleDescription");
            this.grpGeräteauswahl.AccessibleName = resources.GetString("grpGeräteauswahl.AccessibleName");
            this.grpGeräteauswahl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpGeräteauswahl.Anchor")));
            this.grpGeräteauswahl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpGeräteauswahl.BackgroundImage")));
            this.grpGeräteauswahl.Controls.Add(this.optSII);
            this.grpGeräteauswahl.Controls.Add(this.optSIM);
            this.grpGeräteauswahl.Controls.Add(this.chkCOM);
            this.grpGeräteauswahl.Controls.Add(this.chkPhone);
            this.grpGeräteauswahl.Controls.Add(this.chkTME);
            this.grpGeräteauswahl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpGeräteauswahl.Dock")));
            this.grpGeräteauswahl.Enabled = ((bool)(resources.GetObject("grpGeräteauswahl.Enabled")));
            this.grpGeräteauswahl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpGeräteauswahl.Font = ((System.Drawing.Font)(resources.GetObject("grpGeräteauswahl.Font")));
            this.grpGeräteauswahl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpGeräteauswahl.ImeMode")));
            this.grpGeräteauswahl.Location = ((System.Drawing.Point)(resources.GetObject("grpGeräteauswahl.Location")));
            this.grpGeräteauswahl.Name = "grpGeräteauswahl";
            this.grpGeräteauswahl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpGeräteauswahl.RightToLeft")));
            this.grpGeräteauswahl.Size = ((System.Drawing.Size)(resources.GetObject("grpGeräteauswahl.Size")));
            this.grpGeräteauswahl.TabIndex = ((int)(resources.GetObject("grpGeräteauswahl.TabIndex")));
            this.grpGeräteauswahl.TabStop = false;
            this.grpGeräteauswahl.Text = resources.GetString("grpGeräteauswahl.Text");
            this.grpGeräteauswahl.Visible = ((bool)(resources.GetObject("grpGeräteauswahl.Visible")));
            // 
            // optSII
            // 
            this.optSII.AccessibleDescription = resources.GetString("optSII.AccessibleDescription");
            this.optSII.AccessibleName = resources.GetString("optSII.AccessibleName");
            this.optSII.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("optSII.Anchor")));
            this.optSII.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("optSII.Appearance")));
            this.optSII.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optSII.BackgroundImage")));
            this.optSII.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optSII.CheckAlign")));
            this.optSII.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("optSII.Dock")));
            this.optSII.Enabled = ((bool)(resources.GetObject("optSII.Enabled")));
            this.optSII.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("optSII.FlatStyle")));
            this.optSII.Font = ((System.Drawing.Font)(resources.GetObject("optSII.Font")));
            this.optSII.Image = ((System.Drawing.Image)(resources.GetObject("optSII.Image")));
            this.optSII.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optSII.ImageAlign")));
            this.optSII.ImageIndex = ((int)(resources.GetObject("optSII.ImageIndex")));
            this.optSII.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("optSII.ImeMode")));
            this.optSII.Location = ((System.Drawing.Point)(resources.GetObject("optSII.Location")));
            this.optSII.Name = "optSII";
            this.optSII.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("optSII.RightToLeft")));
            this.optSII.Size = ((System.Drawing.Size)(resources.GetObject("optSII.Size")));
            this.optSII.TabIndex = ((int)(resources.GetObject("optSII.TabIndex")));
            this.optSII.Text = resources.GetString("optSII.Text");
            this.optSII.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optSII.TextAlign")));
            this.optSII.Visible = ((bool)(resources.GetObject("optSII.Visible")));
            // 
            // optSIM
            // 
            this.optSIM.AccessibleDescription = resources.GetString("optSIM.AccessibleDescription");
            this.optSIM.AccessibleName = resources.GetString("optSIM.AccessibleName");
            this.optSIM.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("optSIM.Anchor")));
            this.optSIM.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("optSIM.Appearance")));
            this.optSIM.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optSIM.BackgroundImage")));
            this.optSIM.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optSIM.CheckAlign")));
            this.optSIM.Checked = true;
            this.optSIM.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("optSIM.Dock")));
            this.optSIM.Enabled = ((bool)(resources.GetObject("optSIM.Enabled")));
            this.optSIM.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("optSIM.FlatStyle")));
            this.optSIM.Font = ((System.Drawing.Font)(resources.GetObject("optSIM.Font")));
            this.optSIM.Image = ((System.Drawing.Image)(resources.GetObject("optSIM.Image")));
            this.optSIM.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optSIM.ImageAlign")));
            this.optSIM.ImageIndex = ((int)(resources.GetObject("optSIM.ImageIndex")));
            this.optSIM.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("optSIM.ImeMode")));
            this.optSIM.Location = ((System.Drawing.Point)(resources.GetObject("optSIM.Location")));
            this.optSIM.Name = "optSIM";
            this.optSIM.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("optSIM.RightToLeft")));
            this.optSIM.Size = ((System.Drawing.Size)(resources.GetObject("optSIM.Size")));
            this.optSIM.TabIndex = ((int)(resources.GetObject("optSIM.TabIndex")));
            this.optSIM.TabStop = true;
            this.optSIM.Text = resources.GetString("optSIM.Text");
            this.optSIM.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optSIM.TextAlign")));
            this.optSIM.Visible = ((bool)(resources.GetObject("optSIM.Visible")));
            // 
            // chkCOM
            // 
            this.chkCOM.AccessibleDescription = resources.GetString("chkCOM.AccessibleDescription");
            this.chkCOM.AccessibleName = resources.GetString("chkCOM.AccessibleName");
            this.chkCOM.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkCOM.Anchor")));
            this.chkCOM.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkCOM.Appearance")));
            this.chkCOM.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkCOM.BackgroundImage")));
            this.chkCOM.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCOM.CheckAlign")));
            this.chkCOM.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkCOM.Dock")));
            this.chkCOM.Enabled = ((bool)(resources.GetObject("chkCOM.Enabled")));
            this.chkCOM.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkCOM.FlatStyle")));
            this.chkCOM.Font = ((System.Drawing.Font)(resources.GetObject("chkCOM.Font")));
            this.chkCOM.Image = ((System.Drawing.Image)(resources.GetObject("chkCOM.Image")));
            this.chkCOM.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCOM.ImageAlign")));
            this.chkCOM.ImageIndex = ((int)(resources.GetObject("chkCOM.ImageIndex")));
            this.chkCOM.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkCOM.ImeMode")));
            this.chkCOM.Location = ((System.Drawing.Point)(resources.GetObject("chkCOM.Location")));
            this.chkCOM.Name = "chkCOM";
            this.chkCOM.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkCOM.RightToLeft")));
            this.chkCOM.Size = ((System.Drawing.Size)(resources.GetObject("chkCOM.Size")));
            this.chkCOM.TabIndex = ((int)(resources.GetObject("chkCOM.TabIndex")));
            this.chkCOM.Text = resources.GetString("chkCOM.Text");
            this.chkCOM.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCOM.TextAlign")));
            this.chkCOM.Visible = ((bool)(resources.GetObject("chkCOM.Visible")));
            this.chkCOM.CheckedChanged += new System.EventHandler(this.chkSelectDevice);
            // 
            // chkPhone
            // 
            this.chkPhone.AccessibleDescription = resources.GetString("chkPhone.AccessibleDescription");
            this.chkPhone.AccessibleName = resources.GetString("chkPhone.AccessibleName");
            this.chkPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkPhone.Anchor")));
            this.chkPhone.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkPhone.Appearance")));
            this.chkPhone.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkPhone.BackgroundImage")));
            this.chkPhone.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkPhone.CheckAlign")));
            this.chkPhone.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkPhone.Dock")));
            this.chkPhone.Enabled = ((bool)(resources.GetObject("chkPhone.Enabled")));
            this.chkPhone.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkPhone.FlatStyle")));
            this.chkPhone.Font = ((System.Drawing.Font)(resources.GetObject("chkPhone.Font")));
            this.chkPhone.Image = ((System.Drawing.Image)(resources.GetObject("chkPhone.Image")));
            this.chkPhone.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkPhone.ImageAlign")));
            this.chkPhone.ImageIndex = ((int)(resources.GetObject("chkPhone.ImageIndex")));
            this.chkPhone.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkPhone.ImeMode")));
            this.chkPhone.Location = ((System.Drawing.Point)(resources.GetObject("chkPhone.Location")));
            this.chkPhone.Name = "chkPhone";
            this.chkPhone.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkPhone.RightToLeft")));
            this.chkPhone.Size = ((System.Drawing.Size)(resources.GetObject("chkPhone.Size")));
            this.chkPhone.TabIndex = ((int)(resources.GetObject("chkPhone.TabIndex")));
            this.chkPhone.Text = resources.GetString("chkPhone.Text");
            this.chkPhone.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkPhone.TextAlign")));
            this.chkPhone.Visible = ((bool)(resources.GetObject("chkPhone.Visible")));
            this.chkPhone.CheckedChanged += new System.EventHandler(this.chkSelectDevice);
            // 
            // chkTME
            // 
            this.chkTME.AccessibleDescription = resources.GetString("chkTME.AccessibleDescription");
            this.chkTME.AccessibleName = resources.GetString("chkTME.AccessibleName");
            this.chkTME.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkTME.Anchor")));
            this.chkTME.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkTME.Appearance")));
            this.chkTME.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkTME.BackgroundImage")));
            this.chkTME.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkTME.CheckAlign")));
            this.chkTME.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkTME.Dock")));
            this.chkTME.Enabled = ((bool)(resources.GetObject("chkTME.Enabled")));
            this.chkTME.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkTME.FlatStyle")));
            this.chkTME.Font = ((System.Drawing.Font)(resources.GetObject("chkTME.Font")));
            this.chkTME.Image = ((System.Drawing.Image)(resources.GetObject("chkTME.Image")));
            this.chkTME.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkTME.ImageAlign")));
            this.chkTME.ImageIndex = ((int)(resources.GetObject("chkTME.ImageIndex")));
            this.chkTME.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkTME.ImeMode")));
            this.chkTME.Location = ((System.Drawing.Point)(resources.GetObject("chkTME.Location")));
            this.chkTME.Name = "chkTME";
            this.chkTME.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkTME.RightToLeft")));
            this.chkTME.Size = ((System.Drawing.Size)(resources.GetObject("chkTME.Size")));
            this.chkTME.TabIndex = ((int)(resources.GetObject("chkTME.TabIndex")));
            this.chkTME.Text = resources.GetString("chkTME.Text");
            this.chkTME.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkTME.TextAlign")));
            this.chkTME.Visible = ((bool)(resources.GetObject("chkTME.Visible")));
            this.chkTME.CheckedChanged += new System.EventHandler(this.chkSelectDevice);
            // 
            // dataGrid1
            // 
            this.dataGrid1.AccessibleDescription = resources.GetString("dataGrid1.AccessibleDescription");
            this.dataGrid1.AccessibleName = resources.GetString("dataGrid1.AccessibleName");
            this.dataGrid1.AllowSorting = false;
            this.dataGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("dataGrid1.Anchor")));
            this.dataGrid1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dataGrid1.BackgroundImage")));
            this.dataGrid1.CaptionFont = ((System.Drawing.Font)(resources.GetObject("dataGrid1.CaptionFont")));
            this.dataGrid1.CaptionText = resources.GetString("dataGrid1.CaptionText");
            this.dataGrid1.DataMember = "";
            this.dataGrid1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dataGrid1.Dock")));
            this.dataGrid1.Enabled = ((bool)(resources.GetObject("dataGrid1.Enabled")));
            this.dataGrid1.Font = ((System.Drawing.Font)(resources.GetObject("dataGrid1.Font")));
            this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dataGrid1.ImeMode")));
            this.dataGrid1.Location = ((System.Drawing.Point)(resources.GetObject("dataGrid1.Location")));
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.ReadOnly = true;
            this.dataGrid1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dataGrid1.RightToLeft")));
            this.dataGrid1.Size = ((System.Drawing.Size)(resources.GetObject("dataGrid1.Size")));
            this.dataGrid1.TabIndex = ((int)(resources.GetObject("dataGrid1.TabIndex")));
            this.dataGrid1.TabStop = false;
            this.dataGrid1.Visible = ((bool)(resources.GetObject("dataGrid1.Visible")));
            this.dataGrid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGrid1_KeyDown);
            this.dataGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGrid1_MouseDown);
            this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
            // 
            // dataGridTextBox
            // 
            this.dataGridTextBox.TextBox.Leave += new System.EventHandler(this.txtTextLeave);
            // 
            // dataGridCOM
            // 
            this.dataGridCOM.TextBox.Leave += new System.EventHandler(this.txtTextLeaveCOM);
            // 
            // dataGridDesign
            // 
            this.dataGridDesign.TextBox.Leave += new System.EventHandler(this.txtTextLeaveDesign);
            // 
            // dataGridPhone
            // 
            this.dataGridPhone.TextBox.Leave += new System.EventHandler(this.txtTextLeavePhone);
            // 
            // dataGridTME
            // 
            this.dataGridTME.TextBox.Leave += new System.EventHandler(this.txtTextLeaveTME);
            this.dataGridCOM.Alignment = HorizontalAlignment.Left;
            this.dataGridCOM.TextBox.GotFocus += new System.EventHandler(this.TextBox_GotFocus);
            this.dataGridDesign.TextBox.GotFocus += new System.EventHandler(this.TextBox_GotFocus);
            this.dataGridPhone.TextBox.GotFocus += new System.EventHandler(this.TextBox_GotFocus);
            this.dataGridTME.TextBox.GotFocus += new System.EventHandler(this.TextBox_GotFocus);
            // 
            dataGridTME.TextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            dataGridPhone.TextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            dataGridTextBox.TextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridTextBox_KeyDown);
            dataGridCOM.TextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridCOM_KeyDown);
            dataGridPhone.TextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPhonenumber_KeyDown);
            dataGridTME.TextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTMECode_KeyDown);
            dataGridCOM.TextBox.TextChanged += new System.EventHandler(this.TextBoxCOM_TextChanged);
            dataGridDesign.TextBox.TextChanged += new System.EventHandler(this.TextBoxDesign_TextChanged);
            dataGridPhone.TextBox.TextChanged += new System.EventHandler(this.TextBoxPhone_TextChanged);
            dataGridTME.TextBox.TextChanged += new System.EventHandler(this.TextBoxTME_TextChanged);
            dt.RowDeleting += new DataRowChangeEventHandler(this.dt_RowDeleting);
            foreach (DataGridTextBoxColumn col in new DataGridTextBoxColumn[] { dataGridTextBox, dataGridCOM, dataGridPhone, dataGridTME, dataGridDesign })
            {
                col.TextBox.KeyPress += new KeyPressEventHandler(this.TextBox_KeyPress);
            }
            // 
            // this
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.grpEntryDetail);
            this.Controls.Add(this.btnDelete);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ucEntries";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Leave += new System.EventHandler(this.ucEntries_Leave);
            this.grpEntryDetail.ResumeLayout(false);
            this.grpGeräteauswahl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Gets or replaces the edited collection. Replacing it does not call FillData, so the grid
		/// keeps its rows until the next rebuild.
		/// </summary>
		public DCIPEntryCollection Entries
		{
			get
			{
				return this._entrycol;
			}

			set
			{
				this._entrycol = value;
			}
		}

        protected void OnFirstEntryAdded()
        {
            if(FirstEntryAdded != null)
            {
                FirstEntryAdded(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises FirstEntryAdded, the same event as OnFirstEntryAdded. It is called from
        /// ucEntries_Leave.
        /// </summary>
        protected void OnEntryClosed()
        {
            if (FirstEntryAdded != null)
            {
                FirstEntryAdded(this, new EventArgs());
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the entry of the current row and rebuilds the grid.
        /// It is also called with null arguments from the address box's Backspace and Delete keys.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (this._entrycol.Count < 1)
            {
                return;
            }
           
            DialogResult result = MessageBox.Show(_frmMain.GetText("Delete"), _frmMain.GetText("Tipp"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if(result == DialogResult.Yes)
            {

                // The entry is found by the address in column 0, not by row position, because
                // FillData adds no row for an empty or "(Null)" address. If no address matches,
                // the grid row index is used.
                int selectedIndex = dataGrid1.CurrentRowIndex;
                string Adress = dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString();
                for (int i = 0; i < _entrycol.Count; i++)
                {
                    if (_entrycol[i].Address == Adress)
                    {
                        selectedIndex = i;
                        break;
                    }
                }
                
                DCIPEntry oldEntry = this._entrycol[selectedIndex];

                //Multiadresse löschen!
                if (this._gateway.SIMGateway.Count > 0)
                {
                    // Only the first SIM gateway is searched. A matching multi-address is removed
                    // unless it equals the gateway's base MoAdress; in that case a message is
                    // shown and neither the multi-address nor the entry is removed.
                    // Convert.ToInt32 makes "000042" and 42 compare equal.
                    for (int i = 0; i < this._gateway.SIMGateway[0].MultiAddresses.Count; i++)
                    {
                        if (this._gateway.SIMGateway[0].MultiAddresses[i].Addresses == Convert.ToInt32(oldEntry.Address))
                        {
                            if (Convert.ToInt32(this._gateway.SIMGateway[0].BaseParameter.MoAdress) != Convert.ToInt32(oldEntry.Address))
                            {
                                this._gateway.SIMGateway[0].MultiAddresses.Remove(i);
                                break;
                            }
                            else
                            {
                                MessageBox.Show(this, _frmMain.GetText("Delete_00") + _frmMain.GetText("Delete_01") + "               ", _frmMain.GetText("Tipp"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                }


                // Rebuild the rows, then select the row above the deleted one: deleting row 3
                // selects row 2. Deleting row 0 keeps the current row, and the button is disabled
                // only when no entries remain.
                _entrycol.Remove(oldEntry);
                FillData();

                if (selectedIndex > 0)
                {
                    selectedIndex--;
                    dataGrid1.CurrentRowIndex = selectedIndex;
                    dataGrid1.Select(selectedIndex);
                }
                else
                {
                    if (_entrycol.Count == 0)
                    {
                        btnDelete.Enabled = false;
                    }
                }

            }

        }

        /// <summary>
        /// Warns when a key cannot be part of a hex value but never blocks it: the result is always
        /// the box text upper-cased. The three codes in the first test pass unchecked. Codes 96 to
        /// 105 (Keys.NumPad0 to NumPad9), Backspace, Enter, Keys.Left to Keys.Delete (37 to 46) and
        /// Keys.A to Keys.F (65 to 70) pass too.
        /// </summary>
        private string chkValue(int sKeyInput, string Text, int iPosition)
        {
            if (sKeyInput != 144 && sKeyInput != 16 && sKeyInput != 22)
            {
                if (sKeyInput < 96 || sKeyInput > 105)
                {
                    // Because && binds tighter than ||, the group reads ((k<37 || k>46) && k<65)
                    // || k>70. Traced: 'G' (71) enters, IsNumeric("G") is false and the message
                    // shows. 'B' (66) does not enter. Digit '5' (53) enters, but IsNumeric("5") is
                    // true, so nothing is shown.
                    if (sKeyInput != 8 && sKeyInput != 13 && ( (sKeyInput < 37 || sKeyInput > 46) && sKeyInput < 65 || sKeyInput > 70) )
                    {
                        //Meldung nur bei Zeichenabweichung!
                        if (IsNumeric(Convert.ToString(Convert.ToChar(sKeyInput))) == false)
                        {
                            MessageBox.Show(_frmMain.GetText("chkHexValue"), _frmMain.GetText("chkWrong"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            return Text.ToUpper();
        }

        /// <summary>
        /// Decimal counterpart of chkValue. The same unchecked codes, the number pad, Backspace,
        /// Enter and Left to Delete pass, and any other key whose character is not a number raises
        /// the message; 'A' (65) shows it. The text comes back unchanged, not upper-cased.
        /// </summary>
        private string chkValueNumerisch(int sKeyInput, string Text, int iPosition)
        {
            if (sKeyInput != 144 && sKeyInput != 16 && sKeyInput != 22)
            {
                if (sKeyInput < 96 || sKeyInput > 105)
                {
                    if (sKeyInput != 8 && sKeyInput != 13)
                    {
                        if (!(sKeyInput >= 37 && sKeyInput <= 46))
                        {
                            if (IsNumeric(Convert.ToString(Convert.ToChar(sKeyInput))) == false)
                            {
                                MessageBox.Show(_frmMain.GetText("chkDezValue"), _frmMain.GetText("chkWrong"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
            }
            return Text;
        }

        /// <summary>
        /// Side effect: sets _gateway.GatwayChanged, so every checked key press marks the gateway as
        /// changed. Any number style of the current culture is accepted.
        /// </summary>
        public bool IsNumeric(string val)
        {
            this._gateway.GatwayChanged = true;
            try
            {
                double d = 0;
                return double.TryParse(val, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.CurrentInfo, out d);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the three check-box states into the shared DCIPEntrySelect, raises the event and
        /// stops the key hook.
        /// </summary>
        private void ucEntries_Leave(object sender, System.EventArgs e)
        {
            this._entryselect.ComAem = this.chkCOM.Checked;
            this._entryselect.DCA = this.chkPhone.Checked;
            this._entryselect.TME = this.chkTME.Checked;
            this.OnEntryClosed();
            actHook.Stop();
            
        }

        private void chkSelectDevice(object sender, System.EventArgs e)
        {
            // Skips the constructor's Checked changes, which happen before FillData has added dt
            // to ds.
            if (this.ds.Tables.Count > 0)
            {
                this._gateway.GatwayChanged = true;
                // Mono binds a newly shown column's style only when the grid is bound anew, and its
                // DataSource setter drops the DataMember of a bound grid, so both are set at once.
                dataGrid1.SetDataBinding(null, "");
                FillData();
                dataGrid1.SetDataBinding(ds, "myDT");
            }
        }

        /// <summary>
        /// Rebuilds dt from the collection and the current column choice. The column order in dt is
        /// address, COM, TME, phone, type, designation, and each row is filled through a running
        /// index jj in that same order, so the two lists must change together.
        /// </summary>
        private void FillData()
        {
            int MaxWidthGridView = 0;
            this.ds.Tables.Clear();
            this.dt.Columns.Clear();
            this.dt.Rows.Clear();
            ds.Tables.Add(dt);

            DataColumn dc = new DataColumn("TextBox_Col", System.Type.GetType("System.String"));
            this.dt.Columns.Add(dc);
            MaxWidthGridView = MaxWidthGridView + 80;

            if(true.Equals(chkCOM.Checked))
            {
                dc = new DataColumn("TextBox_Com", System.Type.GetType("System.String"));
                this.dt.Columns.Add(dc);
                MaxWidthGridView = MaxWidthGridView + 80;
            }
            if (true.Equals(chkTME.Checked))
            {
                dc = new DataColumn("TextBox_TME", System.Type.GetType("System.String"));
                this.dt.Columns.Add(dc);
                MaxWidthGridView = MaxWidthGridView + 80;
            }
            if (true.Equals(chkPhone.Checked))
            {
                dc = new DataColumn("TextBox_Phone", System.Type.GetType("System.String"));
                this.dt.Columns.Add(dc);
                MaxWidthGridView = MaxWidthGridView + 80;
            }

            if (bSIM740)
            {
                dc = new DataColumn("TextBox_Type", System.Type.GetType("System.String"));
                this.dt.Columns.Add(dc);
                MaxWidthGridView = MaxWidthGridView + 140;
            }

            dc = new DataColumn("TextBox_Designation", System.Type.GetType("System.String"));
            this.dt.Columns.Add(dc);
            MaxWidthGridView = MaxWidthGridView + 80;

            // Mono's DataGrid draws and edits only as many styles as are bound, counted from the
            // first, so a style without a table column hides those after it. Only the styles of
            // the table's columns stay, in their order.
            this.dataGridStyle.GridColumnStyles.Clear();
            // This list's order, not dt's, sets the order on screen, so phone appears before TME
            // although dt adds TME first. MyKeyDown indexes the same list by column number.
            foreach (DataGridColumnStyle cs in new DataGridColumnStyle[] { dataGridTextBox, dataGridCOM, dataGridPhone, dataGridTME, dataGridType, dataGridDesign })
            {
                if (this.dt.Columns.Contains(cs.MappingName))
                {
                    this.dataGridStyle.GridColumnStyles.Add(cs);
                }
            }


            DataRow dr;
            if (_entrycol.Count > 0)
            {
                for (int i = 0; i < this._entrycol.Count; i++)
                {
                    // Entries with an empty or "(Null)" address get no row. Any other address is
                    // left-padded in place to six characters, so "42" becomes "000042" in the
                    // entry itself.
                    if (this._entrycol[i].Address.ToString() != "(Null)" && this._entrycol[i].Address.ToString() != "")
                    {
                        int jj = 0;
                        while (this._entrycol[i].Address.Length < 6)
                        {
                            this._entrycol[i].Address = "0" + this._entrycol[i].Address;
                        }

                        // Parsed as decimal, so an address that is not all digits throws out of
                        // FillData. A zero address removes the entry and steps i back; its text
                        // "000000" then adds no row.
                        int dezAdress = Convert.ToInt32(this._entrycol[i].Address, 10);
                        if (dezAdress == 0)
                        {
                            this._entrycol.Remove(i);
                            i--;
                        }

                        // The row shows the normalized form: "0000042" keeps its seven characters
                        // in the entry but parses to 42 and is shown as "000042".
                        string adress = Convert.ToString(dezAdress).ToUpper();

                        while (adress.Length < 6)
                        {
                            adress = "0" + adress;
                        }

                        if (adress != "000000")
                        {
                            dr = dt.NewRow();
                            dr[jj++] = adress;

                            if (true.Equals(chkCOM.Checked))
                            {
                                dr[jj++] = this._entrycol[i].COM_AEM_Number;
                            }
                            if (true.Equals(chkTME.Checked))
                            {
                                dr[jj++] = this._entrycol[i].TME_Code.ToUpper();
                            }
                            if (true.Equals(chkPhone.Checked))
                            {
                                dr[jj++] = this._entrycol[i].Phonenumber;
                            }
                            if (bSIM740)
                            {
                                dr[jj++] = this._entrycol[i].DeviceType;
                            }

                            dr[jj] = this._entrycol[i].Designation;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            else
            {
                // With no entries, one blank row is added so there is a cell to type the first
                // address into.
                int jj = 0;
                dr = dt.NewRow();
                dr[jj++] = "";
                if (true.Equals(chkCOM.Checked))
                {
                    dr[jj++] = "";
                }

                if (true.Equals(chkTME.Checked))
                {
                    dr[jj++] = "";
                }

                if (true.Equals(chkPhone.Checked))
                {
                    dr[jj++] = "";
                }
                if (bSIM740)
                {
                    dr[jj++] = "";
                }

                dr[jj] = "";
                dt.Rows.Add(dr);
            }
            // The designation column gets what the others leave. With COM, TME and phone on and
            // bSIM740 false, MaxWidthGridView is 5 × 80 = 400, so the designation width is the
            // grid width minus 460.
            dataGridDesign.Width = dataGrid1.Width - MaxWidthGridView - 60;


            // In SIM740 mode the address and type are read-only. Both names resolve because
            // FillData added the style of each of these columns.
            if (bSIM740.Equals(true))
            {
                dataGrid1.TableStyles[0].GridColumnStyles["TextBox_Col"].ReadOnly = true;
                dataGrid1.TableStyles[0].GridColumnStyles["TextBox_Type"].ReadOnly = true;
            }
            // Each rebuild returns the focus to the address edit box.
            dataGridTextBox.TextBox.Focus();
        }

        
        /// <summary>
        /// Column styles are set up once. FillData keeps those whose table column exists, and each
        /// style is tied to a column by MappingName.
        /// </summary>
        private void DesignTableStyle()
        {
            this.dataGridStyle.PreferredRowHeight = 20;
            this.dataGridStyle.MappingName = "myDT";

            // The style is added to the grid first and filled afterwards. FillData later clears
            // its column list and refills it.
            this.dataGrid1.TableStyles.Add(this.dataGridStyle);
            this.dataGridStyle.GridColumnStyles.Add(this.dataGridTextBox);
            this.dataGridStyle.GridColumnStyles.Add(this.dataGridCOM);
            this.dataGridStyle.GridColumnStyles.Add(this.dataGridPhone);
            this.dataGridStyle.GridColumnStyles.Add(this.dataGridTME);
            this.dataGridStyle.GridColumnStyles.Add(this.dataGridType);
            this.dataGridStyle.GridColumnStyles.Add(this.dataGridDesign);

            this.dataGridTextBox.HeaderText = _frmMain.GetText("IWA-Adresse");
            this.dataGridTextBox.MappingName = "TextBox_Col";
            this.dataGridTextBox.Width = 80;
            // MaxLength 6 matches the six-digit padding used for addresses everywhere else.
            this.dataGridTextBox.TextBox.MaxLength = 6;
            this.dataGridTextBox.TextBox.CharacterCasing = CharacterCasing.Upper;

            this.dataGridCOM.HeaderText = "COM 611/AEM 645/DRM 611";
            this.dataGridCOM.MappingName = "TextBox_Com";
            this.dataGridCOM.Width = 160;
            this.dataGridCOM.TextBox.MaxLength = 22;
            this.dataGridCOM.TextBox.CharacterCasing = CharacterCasing.Upper;

            this.dataGridPhone.HeaderText = _frmMain.GetText("Telefonnr.");
            this.dataGridPhone.MappingName = "TextBox_Phone";
            this.dataGridPhone.Width = 80;
            this.dataGridPhone.TextBox.MaxLength = 22;

            this.dataGridTME.HeaderText = "TME 640/645";
            this.dataGridTME.MappingName = "TextBox_TME";
            this.dataGridTME.Width = 85;
            this.dataGridTME.TextBox.MaxLength = 4;

            this.dataGridType.HeaderText = _frmMain.GetText("Gerätetype");
            this.dataGridType.MappingName = "TextBox_Type";
            this.dataGridType.Width = 130;
            
            this.dataGridDesign.HeaderText = _frmMain.GetText("Bezeichnung");
            this.dataGridDesign.MappingName = "TextBox_Designation";
            this.dataGridDesign.Width = 80;

            // An empty NullText makes empty cells show nothing instead of the grid's default text.
            this.dataGridTextBox.NullText = "";
            this.dataGridCOM.NullText = "";
            this.dataGridPhone.NullText = "";
            this.dataGridTME.NullText = "";
            this.dataGridType.NullText = "";
            this.dataGridDesign.NullText = "";
        }

        /// <summary>
        /// Runs on every move of the current cell. It first keeps the user in column 0 of a row
        /// that has no address and enables Delete only where an address exists. Then, if an address
        /// is pending, it commits it and writes it into the row recorded in the box's Tag.
        /// </summary>
        private void dataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
        {
            #region des bereits angelegte Adresse gelöscht wurde, bzw. leere Zeilen
            try
            {
                // Reading a row beyond the table throws, and the empty catch leaves the button as
                // it was.
                if (this.dataGrid1[this.dataGrid1.CurrentRowIndex, 0].ToString() == "")
                {
                    this.btnDelete.Enabled = false;
                    this.dataGrid1.CurrentCell = new DataGridCell(this.dataGrid1.CurrentRowIndex, 0);
                }
                else
                {
                    this.btnDelete.Enabled = true;
                }
            }
            catch { }
            #endregion

            bool SchleifenFlag = false;

            // Runs only when a typed address is pending and the box is not empty.
            if (!(keyInput == false || dataGridTextBox.TextBox.Text == ""))
            {
                //////////////////////////////////////////////////////////////////////
                //Bei neuer Zeile ohne Eingabe, jedoch weiterblättern in Zeile 2
                do
                {
                    // Step back until the current row can be read, for example from the grid's
                    // append row to the last real row.
                    try
                    {
                        dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString();
                        SchleifenFlag = false;
                    }
                    catch
                    {
                        this.dataGrid1.CurrentRowIndex = dataGrid1.CurrentRowIndex - 1;
                        SchleifenFlag = true;
                    }
                } while (SchleifenFlag);
                //////////////////////////////////////////////////////////////////////
                int OldRowIndex = Convert.ToInt32(dataGridTextBox.TextBox.Tag);
                keyInput = false;
                // Pad to six digits, so "42" becomes "000042". An all-zero address counts as no
                // address.
                while (dataGridTextBox.TextBox.Text.Length < 6)
                {
                    dataGridTextBox.TextBox.Text = "0" + dataGridTextBox.TextBox.Text;
                }
                if (dataGridTextBox.TextBox.Text == "000000")
                {
                    dataGridTextBox.TextBox.Text = "";
                }
                // The box still holds the old row's text. It now takes the new row's address, and
                // the typed text is written back to the row in Tag.
                string TmpBoxContent = dataGridTextBox.TextBox.Text;
                dataGridTextBox.TextBox.Tag = dataGrid1.CurrentRowIndex;
                dataGridTextBox.TextBox.Text = dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString();

                this.dataGrid1[OldRowIndex, 0] = TmpBoxContent;

                // An address already in the collection is refused: a message is shown, the cell
                // and the box are blanked, and the grid is rebuilt from the collection.
                for (int i = 0; i < _entrycol.Count; i++)
                {
                    if (_entrycol[i].Address == TmpBoxContent)
                    {
                        MessageBox.Show(_frmMain.GetText("LastAddress") + TmpBoxContent + _frmMain.GetText("DoDelete"), _frmMain.GetText("Wrong") + TmpBoxContent + _frmMain.GetText("occupied"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dataGrid1[dataGrid1.CurrentRowIndex, 0] = "";
                        dataGridTextBox.TextBox.Text = "";
                        FillData();
                        return;
                    }
                }

                for (int i = 0; i < _entrycol.Count; i++)
                {
                    if (_entrycol[i].Address == TmpBoxContent)
                    {
                        _entrycol[i].Address = TmpBoxContent;
                        return;
                    }
                }

                //Create a new DCIPEntry
                DCIPEntry entry = new DCIPEntry();
                entry.Address = TmpBoxContent;

                // Outside SIM740 mode a new entry is typed as the software client. In SIM740 mode
                // DeviceType is left as DCIPEntry sets it.
                if (!bSIM740)
                {
                    entry.DeviceType = TXTSOFTPHONE;
                }


                //Add entry to collection
                _entrycol.Add(entry);

                if (Convert.ToInt32(dataGridTextBox.TextBox.Tag) != dataGrid1.CurrentRowIndex)
                {
                    dataGrid1[Convert.ToInt32(dataGridTextBox.TextBox.Tag), 0] = dataGridTextBox.TextBox.Text;
                    dataGridTextBox.TextBox.Tag = dataGrid1.CurrentRowIndex;
                }
            }
        }


        /// <summary>
        /// Copies the COM box into the entry whose address equals column 0 of the current row. Rows
        /// with no matching entry are ignored, and errors reading the cell are swallowed. Also
        /// called on every TextChanged, so the entry follows each keystroke. On Leave (sender is
        /// the box) only a box still holding the user's edit is copied: the grid moves the focus
        /// between its boxes after it has changed the current row, and a box whose edit has ended
        /// (navigate mode) still shows the text of another row.
        /// </summary>
        private void txtTextLeaveCOM(object sender, System.EventArgs e)
        {
            if (sender != null && ((DataGridTextBox)sender).IsInEditOrNavigateMode)
            {
                return;
            }
            for (int i = 0; i < this._entrycol.Count; i++)
            {
                try
                {
                    if (this._entrycol[i].Address == dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString())
                    {
                        _entrycol[i].COM_AEM_Number = dataGridCOM.TextBox.Text;
                        break;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same as txtTextLeaveCOM for the phone number.
        /// </summary>
        private void txtTextLeavePhone(object sender, System.EventArgs e)
        {
            if (sender != null && ((DataGridTextBox)sender).IsInEditOrNavigateMode)
            {
                return;
            }
            for (int i = 0; i < this._entrycol.Count; i++)
            {
                try
                {
                    if (this._entrycol[i].Address == dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString())
                    {
                        _entrycol[i].Phonenumber = dataGridPhone.TextBox.Text;
                        return;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same as txtTextLeaveCOM, for the TME code.
        /// </summary>
        private void txtTextLeaveTME(object sender, System.EventArgs e)
        {
            if (sender != null && ((DataGridTextBox)sender).IsInEditOrNavigateMode)
            {
                return;
            }
            for (int i = 0; i < this._entrycol.Count; i++)
            {
                try
                {
                    if (this._entrycol[i].Address == dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString())
                    {
                        _entrycol[i].TME_Code = dataGridTME.TextBox.Text;
                        return;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same as txtTextLeaveCOM, for the designation.
        /// </summary>
        private void txtTextLeaveDesign(object sender, System.EventArgs e)
        {
            if (sender != null && ((DataGridTextBox)sender).IsInEditOrNavigateMode)
            {
                return;
            }
            for (int i = 0; i < this._entrycol.Count; i++)
            {
                try
                {
                    if (this._entrycol[i].Address == dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString())
                    {

                        _entrycol[i].Designation = dataGridDesign.TextBox.Text;
                        break;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Commits a typed address when the box loses focus, or from MyKeyDown with null arguments.
        /// It pads the address to six digits, turns "000000" into empty and refuses an address
        /// already present. Otherwise it renames the entry at the row in Tag, or appends a new
        /// entry when that row is past the collection's end.
        /// </summary>
        private void txtTextLeave(object sender, System.EventArgs e)
        {
            if (!(keyInput == false || dataGridTextBox.TextBox.Text == ""))
            {
                keyInput = false;

                while (dataGridTextBox.TextBox.Text.Length < 6)
                {
                    dataGridTextBox.TextBox.Text = "0" + dataGridTextBox.TextBox.Text;
                }
                if (dataGridTextBox.TextBox.Text == "000000")
                {
                    dataGridTextBox.TextBox.Text = "";
                }
                // If an entry already has "000042", typing 42 is refused and FillData restores the
                // grid from the collection.
                for (int i = 0; i < _entrycol.Count; i++)
                {
                    if (_entrycol[i].Address == dataGridTextBox.TextBox.Text)
                    {
                        string AddressText = dataGridTextBox.TextBox.Text;
                        MessageBox.Show(_frmMain.GetText("LastAddress") + AddressText + _frmMain.GetText("DoDelete"), _frmMain.GetText("Wrong") + AddressText + _frmMain.GetText("occupied"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dataGrid1[dataGrid1.CurrentRowIndex, 0] = "";
                        dataGridTextBox.TextBox.Text = "";
                        FillData();
                        return;
                    }
                }

                for(int i =0;i < _entrycol.Count;i++)
                {
                    if(_entrycol[i].Address == dataGridTextBox.TextBox.Text)
                    {
                        _entrycol[i].Address = dataGridTextBox.TextBox.Text;
                        return;
                    }
                }

                //Create a new DCIPEntry
                DCIPEntry entry = new DCIPEntry();
                entry.Address = dataGridTextBox.TextBox.Text;

                if (!bSIM740)
                {
                    entry.DeviceType = TXTSOFTPHONE;
                }

                //Add entry to collection. The row is the one typed in: on Leave the grid may
                //already stand on another row.
                if (_entrycol.Count > Convert.ToInt32(dataGridTextBox.TextBox.Tag))
                {
                    // With Tag 2 and five entries, entry 2 takes the new address. With Tag 5 and
                    // five entries, the new entry is appended.
                    _entrycol[Convert.ToInt32(dataGridTextBox.TextBox.Tag)].Address = dataGridTextBox.TextBox.Text;
                }
                else
                {
                    _entrycol.Add(entry);
                }

                // Write the text into the row it was typed in, then move Tag to the grid's current
                // row.
                dataGrid1[Convert.ToInt32(dataGridTextBox.TextBox.Tag), 0] = dataGridTextBox.TextBox.Text;
                dataGridTextBox.TextBox.Tag = dataGrid1.CurrentRowIndex;
            }
		}


        /// <summary>
        /// Control makes the grid read-only until the next mouse-down. Other keys go through
        /// chkValue, and the caret is put back because assigning Text moves it. The key handlers
        /// read KeyCode: Mono's KeyValue also holds the Shift bit, which Convert.ToChar refuses.
        /// </summary>
        private void txtTMECode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                keySTRGnot = true;
                dataGrid1.ReadOnly = true;
                return;
            }

            int iPosition;
            iPosition = dataGridTME.TextBox.SelectionStart;
            dataGridTME.TextBox.Text = chkValue((int)e.KeyCode, dataGridTME.TextBox.Text, dataGridTME.TextBox.SelectionStart);
            dataGridTME.TextBox.Select(iPosition, 0);
        }

        /// <summary>
        /// Same as txtTMECode_KeyDown, for the COM box.
        /// </summary>
        private void dataGridCOM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                keySTRGnot = true;
                dataGrid1.ReadOnly = true;
                return;
            }
            
            int iPosition;
            iPosition = dataGridCOM.TextBox.SelectionStart;
            dataGridCOM.TextBox.Text = chkValue((int)e.KeyCode, dataGridCOM.TextBox.Text, dataGridCOM.TextBox.SelectionStart);
            dataGridCOM.TextBox.Select(iPosition, 0);
        }

        /// <summary>
        /// Key handling of the address box. Backspace or Delete on a fully selected address opens
        /// the delete dialog, and Backspace on the last character drops the entry at the current
        /// row. Outside SIM740 mode, other keys are checked as decimal digits and mark the address
        /// as pending.
        /// </summary>
        private void dataGridTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue.Equals(8)) //BackSpace
            {
                // All of a non-empty text is selected, so the key acts like the Delete button.
                if (dataGridTextBox.TextBox.SelectedText.Length == dataGridTextBox.TextBox.Text.Length)
                {
                    if (dataGridTextBox.TextBox.SelectedText.Length > 0)
                    {
                        this.btnDelete_Click(null, null);
                        return;
                    }
                }
                else
                {
                    // With one character left, the entry at the current row index is removed
                    // (matched by position here, not by address) and the box is cleared.
                    if (this.dataGridTextBox.TextBox.Text.Length == 1
                        && this._entrycol.Count > 0
                        && this.dataGrid1.CurrentRowIndex < this._entrycol.Count)
                    {
                        this._entrycol.Remove(this.dataGrid1.CurrentRowIndex);
                        this.dataGridTextBox.TextBox.Text = "";
                        return;
                    }
                }
            }
            else if(e.KeyValue.Equals(46)) //Del
            {
                // Delete acts only when the box shows the address of the entry at this row and all
                // of it is selected.
                if (this.dataGrid1.CurrentRowIndex < this._entrycol.Count &&
                    this._entrycol[dataGrid1.CurrentRowIndex].Address == dataGridTextBox.TextBox.Text)
                {
                    if (dataGridTextBox.TextBox.SelectedText.Length == dataGridTextBox.TextBox.Text.Length)
                    {
                        this.btnDelete_Click(null, null);
                        return;
                    }
                }
            }
            else if (bSIM740.Equals(false) && e.Control.Equals(false))
            {
                #region des bereits angelegte Adresse gelöscht wurde, bzw. leere Zeilen
                bool SchleifenFlag = false;
                do
                {
                    try
                    {
                        dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString();
                        SchleifenFlag = false;
                    }
                    catch
                    {
                        this.dataGrid1.CurrentRowIndex = dataGrid1.CurrentRowIndex - 1;
                        SchleifenFlag = true;
                    }
                } while (SchleifenFlag);
                #endregion

                // keyInput marks a pending address so it is committed on cell change or leave. Tag
                // records the row it belongs to. A key that only moves the caret or the cell
                // (PageUp to Down) changes no address.
                if (e.KeyCode < Keys.PageUp || e.KeyCode > Keys.Down)
                {
                    keyInput = true;
                }
                int SelectLength = this.dataGridTextBox.TextBox.SelectionLength;
                string dataGridTextBoxText = this.dataGridTextBox.TextBox.Text;
                // A fully selected address is cleared before the key lands, so the key replaces
                // it.
                if (SelectLength.Equals(dataGridTextBoxText.Length))
                {
                    this.dataGridTextBox.TextBox.Text = "";
                }
                int iPosition = this.dataGridTextBox.TextBox.SelectionStart;
                this.dataGridTextBox.TextBox.Text = this.chkValueNumerisch((int)e.KeyCode, this.dataGridTextBox.TextBox.Text, iPosition);
                this.dataGridTextBox.TextBox.Select(iPosition, 0);
                // Remember the row this address belongs to for the later commit.
                this.dataGridTextBox.TextBox.Tag = this.dataGrid1.CurrentRowIndex;
            }
            else if (e.Control)
            {
                // Reached in SIM740 mode or with Ctrl held, and only Ctrl locks the grid.
                keySTRGnot = true;
                dataGrid1.ReadOnly = true;
            }
        }

        /// <summary>
        /// Ctrl locks the grid as in the other boxes, and a fully selected number is cleared before
        /// the key lands. Key code 70 moves the caret past the end instead of being checked. Codes
        /// 191, 16 and 187 pass unchecked, and every other key goes through chkValueNumerisch.
        /// </summary>
        private void txtPhonenumber_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control)
            {
                keySTRGnot = true;
                dataGrid1.ReadOnly = true;
                return;
            }
            int SelectLength = this.dataGridPhone.TextBox.SelectionLength;
            string dataGridTextBoxText = this.dataGridPhone.TextBox.Text;
            if (SelectLength.Equals(dataGridTextBoxText.Length))
            {
                this.dataGridPhone.TextBox.Text = "";
            }
            int iPosition = this.dataGridPhone.TextBox.SelectionStart;
            if ((int)e.KeyCode == 70)
            {
                this.dataGridPhone.TextBox.Text = this.dataGridPhone.TextBox.Text;
                this.dataGridPhone.TextBox.Select(this.dataGridPhone.TextBox.Text.Length + 1, 1);
            }
            else if ((int)e.KeyCode != 191 && (int)e.KeyCode != 16 && (int)e.KeyCode != 187)
            {
                this.dataGridPhone.TextBox.Text = this.chkValueNumerisch((int)e.KeyCode, this.dataGridPhone.TextBox.Text, iPosition);
                this.dataGridPhone.TextBox.Select(iPosition, 0);
            }
        }

        private void dataGrid_Text_TextChange(object sender, System.EventArgs e)
        {
            if (dataGridTextBox.TextBox.Text != "(Null)" && dataGridTextBox.TextBox.Text != "" && this._entrycol.Count <= dataGrid1.CurrentRowIndex)
            {
                DCIPEntry varEntry = new DCIPEntry();
                this._entrycol.Add(varEntry);
            }
        }

        /// <summary>
        /// When a non-address edit box gains focus on a row with no address, the focus goes back to
        /// column 0 and Delete is disabled. A row that cannot be read, such as the append row, also
        /// disables Delete.
        /// </summary>
        private void TextBox_GotFocus(object sender, System.EventArgs e)
        {
            #region des bereits angelegte Adresse gelöscht wurde, bzw. leere Zeilen
            try
            {
                if (this.dataGrid1[this.dataGrid1.CurrentRowIndex, 0].ToString() == "")
                {

                    this.dataGrid1.CurrentCell = new DataGridCell(this.dataGrid1.CurrentRowIndex, 0);
                    this.btnDelete.Enabled = false;
                }
                else
                {
                    this.btnDelete.Enabled = true;
                }
            }
            catch 
            {
                this.btnDelete.Enabled = false;
            }
            #endregion
        }


        /// <summary>
        /// A deleted DataRow removes the entry at the grid's current row index, matched by
        /// position.
        /// </summary>
        private void dt_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            _entrycol.Remove(dataGrid1.CurrentRowIndex);
        }

        private void TextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(dataGridDesign.TextBox.Text.Length > 0)
                {
                if (dataGridDesign.TextBox.Text.Substring(0, 1) == "|")
                    {
                    string tmp = dataGridDesign.TextBox.Text;
                    dataGridDesign.TextBox.Text = tmp;
                    int Count = System.Convert.ToInt32(tmp.Substring(0, 1));
                    }
                }
        }

        /// <summary>
        /// Under Mono the Tab that moved the grid on reaches the edit box it left as a key press,
        /// which marks that hidden box as edited: the grid would then write its old text into the
        /// next row it enters. Nothing is pending once Tab has moved the grid on.
        /// </summary>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\t')
            {
                ((DataGridTextBox)sender).IsInEditOrNavigateMode = true;
            }
        }

        /// <summary>
        /// Ends the Ctrl lock: the rows are rebuilt from the collection and the grid becomes
        /// editable again.
        /// </summary>
        private void dataGrid1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.keySTRGnot)
            {
                this.FillData();
                this.dataGrid1.ReadOnly = false;
                this.keySTRGnot = false;
            }
        }

        /// <summary>
        /// Ctrl on the grid itself locks it the same way as Ctrl in an edit box.
        /// </summary>
        private void dataGrid1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control)
                {
                this.keySTRGnot = true;
                this.dataGrid1.ReadOnly = true;
            }
        }

        /// <summary>
        /// On Up/Down, commits the current column's edit box: address, COM, phone, TME or
        /// designation. Type has no handler.
        /// </summary>
        public void MyKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue.Equals(38) || e.KeyValue.Equals(40))//UP or Down
            {
                #region des bereits angelegte Adresse gelöscht wurde, bzw. leere Zeilen
                try
                {
                    // An empty address sends the focus to the address box and disables Delete. A
                    // row that cannot be read changes nothing.
                    if (this.dataGrid1[this.dataGrid1.CurrentRowIndex, 0].ToString() == "")
                    {
                        dataGridTextBox.TextBox.Focus();

                        this.btnDelete.Enabled = false;
                    }
                    else
                    {
                        this.btnDelete.Enabled = true;
                    }
                }
                catch 
                {
                }
                #endregion

                // Indexing the style list that FillData built keeps the column number and its
                // style in step while columns are hidden. For example, with only phone shown,
                // column 1 is dataGridPhone.
                DataGridColumnStyle col = this.dataGridStyle.GridColumnStyles[this.dataGrid1.CurrentCell.ColumnNumber];
                if (col == this.dataGridTextBox)
                {
                    this.txtTextLeave(null, null);
                }
                else if (col == this.dataGridCOM)
                {
                    this.txtTextLeaveCOM(null, null);
                }
                else if (col == this.dataGridPhone)
                {
                    this.txtTextLeavePhone(null, null);
                }
                else if (col == this.dataGridTME)
                {
                    this.txtTextLeaveTME(null, null);
                }
                else if (col == this.dataGridDesign)
                {
                    this.txtTextLeaveDesign(null, null);
                }

            }
            // Code 162 is labelled STRG here and locks the grid like Ctrl in the edit boxes.
            if (e.KeyValue.Equals(162)) //STRG
            {
                this.keySTRGnot = true;
                this.dataGrid1.ReadOnly = true;
            }
        }

        /// <summary>
        /// After Down, a row with no address is moved to column 0 and Delete is disabled. If the
        /// row cannot be read, the table is rebuilt and the cell set to the row whose index equals
        /// the entry count: row 3 with three entries.
        /// </summary>
        public void MyKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyValue.Equals(40)) //Down
            {
                
                #region lösche die übergebliebene TextBox Daten, wenn sie leer sind
                try
                {
                    if (this.dataGrid1[this.dataGrid1.CurrentRowIndex, 0].ToString() == "")
                    {

                        this.dataGrid1.CurrentCell = new DataGridCell(this.dataGrid1.CurrentRowIndex, 0);
                        this.btnDelete.Enabled = false;
                    }
                    else
                    {
                        this.btnDelete.Enabled = true;
                    }
                }
                catch 
                {
                    this.FillData();
                    this.dataGrid1.CurrentCell = new DataGridCell(this._entrycol.Count, 0);
                }
                #endregion
            }
        }

        private void TextBoxCOM_TextChanged(object sender, System.EventArgs e)
        {
            // The null sender skips the handler's edit-mode check, so the entry follows every
            // keystroke. The three handlers below work the same way for their columns.
            txtTextLeaveCOM(null, null);
        }

        private void TextBoxDesign_TextChanged(object sender, System.EventArgs e)
        {
            txtTextLeaveDesign(null, null);
        }

        private void TextBoxPhone_TextChanged(object sender, System.EventArgs e)
        {
            txtTextLeavePhone(null, null);
        }

        private void TextBoxTME_TextChanged(object sender, System.EventArgs e)
        {
            txtTextLeaveTME(null, null);
        }

	}
}
