/*
 * Shows, for each bus address, the device type from a given gateway configuration, reads the
 * device list from a gateway over a serial port, and lets the user adopt the read types. The
 * constructor fills column 1 from the SIMGateway it is given. Start runs modal frmConnStatus
 * dialogs that stay open until the simConn1 event handlers close them. Those handlers write the
 * shared fields _selectdcip and _simcol, which Start reads after each ShowDialog returns. Start
 * then fills column 2 from the new data. Accept passes that data to the ucSIMConfig built in the
 * constructor and copies column 2 into column 1.
 */
namespace Tallavel.DCIP.Config
{
    using Tallavel.SIM.Config;
    using Tallavel.SIM.Config.Conn;
    using Tallavel.SIM.Config.Conn.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using ProgressChangedEventHandler = Tallavel.SIM.Config.Conn.Interfaces.ProgressChangedEventHandler;
    using ProgressChangedEventArgs = Tallavel.SIM.Config.Conn.Interfaces.ProgressChangedEventArgs;

    public class frmMultiDeviceList : Form
    {
        /// <summary>
        /// Address from the most recent status read, written by simConn1_ReadStatusProcessFinish
        /// and compared with 130 in btnStart_Click_1.
        /// </summary>
        private byte _selectdcip;
        private string _selectedport;
        /// <summary>
        /// Gateway data shown in the list: the constructor argument at first, then the object
        /// delivered by simConn1_ReadConfigurationProcessFinish, which Accept passes on to
        /// _simconfig.
        /// </summary>
        private SIMGateway _simcol;
        private ISIMConfig _simconfig;
        private TextBox txtAdresse;
        private Button btnStart;
        private ListView listView1;
        private ImageList imageList1;
        private Button btnAccept;
        private TextBox txtGateway;
        private SIMConn simConn1;
        /// <summary>
        /// The designer-created simConn1 seen through ISIMConn; Start drives the bus through this
        /// reference while the progress events arrive on simConn1.
        /// </summary>
        private ISIMConn _simconn;
        private frmMain _frmMain;
        /// <summary>
        /// Null until the first Start, and every simConn1 handler checks it, so it also marks
        /// whether a read has been started.
        /// </summary>
        private frmConnStatus _frmstatus;
        private string _language = "de";
        private ColumnHeader colHeadAddress;
        private ColumnHeader columnHeader5;
        private Button btnBreake;
        private Label lblPC;
        private Label lblGateway;
        private ColumnHeader columnHeader1;
        private GroupBox grpReadSIM;
        private IContainer components;

        /// <summary>
        /// InitializeComponent must run first because _simconn and setListView use controls it
        /// creates. The serial port text is converted to a byte on each Start, so it must hold a
        /// number from 0 to 255.
        /// </summary>
        public frmMultiDeviceList(SIMGateway _simDevice, string _serialport, DCIPGateway gateway, string Lang)
        {
            this.InitializeComponent();
            this._simconn = this.simConn1;
            this._simcol = _simDevice;
            this._language = Lang;
            this._selectedport = _serialport;
            this.setListView(this._simcol);
            this._simconfig = new ucSIMConfig(this._simcol, "", "", gateway);
            // This instance supplies every message text through GetText and the timer started
            // after a successful read.
            this._frmMain = new frmMain();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every control property except a few fixed list and label settings is loaded from the
        /// form's resources by control name, and the three simConn1 progress events and the button
        /// clicks are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMultiDeviceList));
            this.grpReadSIM = new GroupBox();
            this.btnAccept = new Button();
            this.btnBreake = new Button();
            this.txtGateway = new TextBox();
            this.txtAdresse = new TextBox();
            this.lblGateway = new Label();
            this.lblPC = new Label();
            this.btnStart = new Button();
            this.listView1 = new ListView();
            this.colHeadAddress = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.simConn1 = new SIMConn();
            this.grpReadSIM.SuspendLayout();
            base.SuspendLayout();
            this.grpReadSIM.AccessibleDescription = resources.GetString("grpReadSIM.AccessibleDescription");
            this.grpReadSIM.AccessibleName = resources.GetString("grpReadSIM.AccessibleName");
            this.grpReadSIM.Anchor = (AnchorStyles) resources.GetObject("grpReadSIM.Anchor");
            this.grpReadSIM.BackgroundImage = (Image) resources.GetObject("grpReadSIM.BackgroundImage");
            this.grpReadSIM.Controls.Add(this.btnAccept);
            this.grpReadSIM.Controls.Add(this.btnBreake);
            this.grpReadSIM.Controls.Add(this.txtGateway);
            this.grpReadSIM.Controls.Add(this.txtAdresse);
            this.grpReadSIM.Controls.Add(this.lblGateway);
            this.grpReadSIM.Controls.Add(this.lblPC);
            this.grpReadSIM.Controls.Add(this.btnStart);
            this.grpReadSIM.Dock = (DockStyle) resources.GetObject("grpReadSIM.Dock");
            this.grpReadSIM.Enabled = (bool) resources.GetObject("grpReadSIM.Enabled");
            this.grpReadSIM.Font = (Font) resources.GetObject("grpReadSIM.Font");
            this.grpReadSIM.ImeMode = (ImeMode) resources.GetObject("grpReadSIM.ImeMode");
            this.grpReadSIM.Location = (Point) resources.GetObject("grpReadSIM.Location");
            this.grpReadSIM.Name = "grpReadSIM";
            this.grpReadSIM.RightToLeft = (RightToLeft) resources.GetObject("grpReadSIM.RightToLeft");
            this.grpReadSIM.Size = (Size) resources.GetObject("grpReadSIM.Size");
            this.grpReadSIM.TabIndex = (int) resources.GetObject("grpReadSIM.TabIndex");
            this.grpReadSIM.TabStop = false;
            this.grpReadSIM.Text = resources.GetString("grpReadSIM.Text");
            this.grpReadSIM.Visible = (bool) resources.GetObject("grpReadSIM.Visible");
            this.btnAccept.AccessibleDescription = resources.GetString("btnAccept.AccessibleDescription");
            this.btnAccept.AccessibleName = resources.GetString("btnAccept.AccessibleName");
            this.btnAccept.Anchor = (AnchorStyles) resources.GetObject("btnAccept.Anchor");
            this.btnAccept.BackgroundImage = (Image) resources.GetObject("btnAccept.BackgroundImage");
            this.btnAccept.Dock = (DockStyle) resources.GetObject("btnAccept.Dock");
            this.btnAccept.Enabled = (bool) resources.GetObject("btnAccept.Enabled");
            this.btnAccept.FlatStyle = (FlatStyle) resources.GetObject("btnAccept.FlatStyle");
            this.btnAccept.Font = (Font) resources.GetObject("btnAccept.Font");
            this.btnAccept.Image = (Image) resources.GetObject("btnAccept.Image");
            this.btnAccept.ImageAlign = (ContentAlignment) resources.GetObject("btnAccept.ImageAlign");
            this.btnAccept.ImageIndex = (int) resources.GetObject("btnAccept.ImageIndex");
            this.btnAccept.ImeMode = (ImeMode) resources.GetObject("btnAccept.ImeMode");
            this.btnAccept.Location = (Point) resources.GetObject("btnAccept.Location");
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.RightToLeft = (RightToLeft) resources.GetObject("btnAccept.RightToLeft");
            this.btnAccept.Size = (Size) resources.GetObject("btnAccept.Size");
            this.btnAccept.TabIndex = (int) resources.GetObject("btnAccept.TabIndex");
            this.btnAccept.Text = resources.GetString("btnAccept.Text");
            this.btnAccept.TextAlign = (ContentAlignment) resources.GetObject("btnAccept.TextAlign");
            this.btnAccept.Visible = (bool) resources.GetObject("btnAccept.Visible");
            this.btnAccept.Click += new EventHandler(this.btnAccept_Click);
            this.btnBreake.AccessibleDescription = resources.GetString("btnBreake.AccessibleDescription");
            this.btnBreake.AccessibleName = resources.GetString("btnBreake.AccessibleName");
            this.btnBreake.Anchor = (AnchorStyles) resources.GetObject("btnBreake.Anchor");
            this.btnBreake.BackgroundImage = (Image) resources.GetObject("btnBreake.BackgroundImage");
            this.btnBreake.Dock = (DockStyle) resources.GetObject("btnBreake.Dock");
            this.btnBreake.Enabled = (bool) resources.GetObject("btnBreake.Enabled");
            this.btnBreake.FlatStyle = (FlatStyle) resources.GetObject("btnBreake.FlatStyle");
            this.btnBreake.Font = (Font) resources.GetObject("btnBreake.Font");
            this.btnBreake.Image = (Image) resources.GetObject("btnBreake.Image");
            this.btnBreake.ImageAlign = (ContentAlignment) resources.GetObject("btnBreake.ImageAlign");
            this.btnBreake.ImageIndex = (int) resources.GetObject("btnBreake.ImageIndex");
            this.btnBreake.ImeMode = (ImeMode) resources.GetObject("btnBreake.ImeMode");
            this.btnBreake.Location = (Point) resources.GetObject("btnBreake.Location");
            this.btnBreake.Name = "btnBreake";
            this.btnBreake.RightToLeft = (RightToLeft) resources.GetObject("btnBreake.RightToLeft");
            this.btnBreake.Size = (Size) resources.GetObject("btnBreake.Size");
            this.btnBreake.TabIndex = (int) resources.GetObject("btnBreake.TabIndex");
            this.btnBreake.Text = resources.GetString("btnBreake.Text");
            this.btnBreake.TextAlign = (ContentAlignment) resources.GetObject("btnBreake.TextAlign");
            this.btnBreake.Visible = (bool) resources.GetObject("btnBreake.Visible");
            this.btnBreake.Click += new EventHandler(this.btnBreake_Click_1);
            this.txtGateway.AccessibleDescription = resources.GetString("txtGateway.AccessibleDescription");
            this.txtGateway.AccessibleName = resources.GetString("txtGateway.AccessibleName");
            this.txtGateway.Anchor = (AnchorStyles) resources.GetObject("txtGateway.Anchor");
            this.txtGateway.AutoSize = (bool) resources.GetObject("txtGateway.AutoSize");
            this.txtGateway.BackgroundImage = (Image) resources.GetObject("txtGateway.BackgroundImage");
            this.txtGateway.Dock = (DockStyle) resources.GetObject("txtGateway.Dock");
            this.txtGateway.Enabled = (bool) resources.GetObject("txtGateway.Enabled");
            this.txtGateway.Font = (Font) resources.GetObject("txtGateway.Font");
            this.txtGateway.ImeMode = (ImeMode) resources.GetObject("txtGateway.ImeMode");
            this.txtGateway.Location = (Point) resources.GetObject("txtGateway.Location");
            this.txtGateway.MaxLength = (int) resources.GetObject("txtGateway.MaxLength");
            this.txtGateway.Multiline = (bool) resources.GetObject("txtGateway.Multiline");
            this.txtGateway.Name = "txtGateway";
            this.txtGateway.PasswordChar = (char) resources.GetObject("txtGateway.PasswordChar");
            this.txtGateway.RightToLeft = (RightToLeft) resources.GetObject("txtGateway.RightToLeft");
            this.txtGateway.ScrollBars = (ScrollBars) resources.GetObject("txtGateway.ScrollBars");
            this.txtGateway.Size = (Size) resources.GetObject("txtGateway.Size");
            this.txtGateway.TabIndex = (int) resources.GetObject("txtGateway.TabIndex");
            this.txtGateway.Text = resources.GetString("txtGateway.Text");
            this.txtGateway.TextAlign = (HorizontalAlignment) resources.GetObject("txtGateway.TextAlign");
            this.txtGateway.Visible = (bool) resources.GetObject("txtGateway.Visible");
            this.txtGateway.WordWrap = (bool) resources.GetObject("txtGateway.WordWrap");
            this.txtAdresse.AccessibleDescription = resources.GetString("txtAdresse.AccessibleDescription");
            this.txtAdresse.AccessibleName = resources.GetString("txtAdresse.AccessibleName");
            this.txtAdresse.Anchor = (AnchorStyles) resources.GetObject("txtAdresse.Anchor");
            this.txtAdresse.AutoSize = (bool) resources.GetObject("txtAdresse.AutoSize");
            this.txtAdresse.BackgroundImage = (Image) resources.GetObject("txtAdresse.BackgroundImage");
            this.txtAdresse.Dock = (DockStyle) resources.GetObject("txtAdresse.Dock");
            this.txtAdresse.Enabled = (bool) resources.GetObject("txtAdresse.Enabled");
            this.txtAdresse.Font = (Font) resources.GetObject("txtAdresse.Font");
            this.txtAdresse.ImeMode = (ImeMode) resources.GetObject("txtAdresse.ImeMode");
            this.txtAdresse.Location = (Point) resources.GetObject("txtAdresse.Location");
            this.txtAdresse.MaxLength = (int) resources.GetObject("txtAdresse.MaxLength");
            this.txtAdresse.Multiline = (bool) resources.GetObject("txtAdresse.Multiline");
            this.txtAdresse.Name = "txtAdresse";
            this.txtAdresse.PasswordChar = (char) resources.GetObject("txtAdresse.PasswordChar");
            this.txtAdresse.RightToLeft = (RightToLeft) resources.GetObject("txtAdresse.RightToLeft");
            this.txtAdresse.ScrollBars = (ScrollBars) resources.GetObject("txtAdresse.ScrollBars");
            this.txtAdresse.Size = (Size) resources.GetObject("txtAdresse.Size");
            this.txtAdresse.TabIndex = (int) resources.GetObject("txtAdresse.TabIndex");
            this.txtAdresse.Text = resources.GetString("txtAdresse.Text");
            this.txtAdresse.TextAlign = (HorizontalAlignment) resources.GetObject("txtAdresse.TextAlign");
            this.txtAdresse.Visible = (bool) resources.GetObject("txtAdresse.Visible");
            this.txtAdresse.WordWrap = (bool) resources.GetObject("txtAdresse.WordWrap");
            this.lblGateway.AccessibleDescription = resources.GetString("lblGateway.AccessibleDescription");
            this.lblGateway.AccessibleName = resources.GetString("lblGateway.AccessibleName");
            this.lblGateway.Anchor = (AnchorStyles) resources.GetObject("lblGateway.Anchor");
            this.lblGateway.AutoSize = (bool) resources.GetObject("lblGateway.AutoSize");
            this.lblGateway.Dock = (DockStyle) resources.GetObject("lblGateway.Dock");
            this.lblGateway.Enabled = (bool) resources.GetObject("lblGateway.Enabled");
            this.lblGateway.FlatStyle = FlatStyle.System;
            this.lblGateway.Font = (Font) resources.GetObject("lblGateway.Font");
            this.lblGateway.Image = (Image) resources.GetObject("lblGateway.Image");
            this.lblGateway.ImageAlign = (ContentAlignment) resources.GetObject("lblGateway.ImageAlign");
            this.lblGateway.ImageIndex = (int) resources.GetObject("lblGateway.ImageIndex");
            this.lblGateway.ImeMode = (ImeMode) resources.GetObject("lblGateway.ImeMode");
            this.lblGateway.Location = (Point) resources.GetObject("lblGateway.Location");
            this.lblGateway.Name = "lblGateway";
            this.lblGateway.RightToLeft = (RightToLeft) resources.GetObject("lblGateway.RightToLeft");
            this.lblGateway.Size = (Size) resources.GetObject("lblGateway.Size");
            this.lblGateway.TabIndex = (int) resources.GetObject("lblGateway.TabIndex");
            this.lblGateway.Text = resources.GetString("lblGateway.Text");
            this.lblGateway.TextAlign = (ContentAlignment) resources.GetObject("lblGateway.TextAlign");
            this.lblGateway.Visible = (bool) resources.GetObject("lblGateway.Visible");
            this.lblPC.AccessibleDescription = resources.GetString("lblPC.AccessibleDescription");
            this.lblPC.AccessibleName = resources.GetString("lblPC.AccessibleName");
            this.lblPC.Anchor = (AnchorStyles) resources.GetObject("lblPC.Anchor");
            this.lblPC.AutoSize = (bool) resources.GetObject("lblPC.AutoSize");
            this.lblPC.Dock = (DockStyle) resources.GetObject("lblPC.Dock");
            this.lblPC.Enabled = (bool) resources.GetObject("lblPC.Enabled");
            this.lblPC.FlatStyle = FlatStyle.System;
            this.lblPC.Font = (Font) resources.GetObject("lblPC.Font");
            this.lblPC.Image = (Image) resources.GetObject("lblPC.Image");
            this.lblPC.ImageAlign = (ContentAlignment) resources.GetObject("lblPC.ImageAlign");
            this.lblPC.ImageIndex = (int) resources.GetObject("lblPC.ImageIndex");
            this.lblPC.ImeMode = (ImeMode) resources.GetObject("lblPC.ImeMode");
            this.lblPC.Location = (Point) resources.GetObject("lblPC.Location");
            this.lblPC.Name = "lblPC";
            this.lblPC.RightToLeft = (RightToLeft) resources.GetObject("lblPC.RightToLeft");
            this.lblPC.Size = (Size) resources.GetObject("lblPC.Size");
            this.lblPC.TabIndex = (int) resources.GetObject("lblPC.TabIndex");
            this.lblPC.Text = resources.GetString("lblPC.Text");
            this.lblPC.TextAlign = (ContentAlignment) resources.GetObject("lblPC.TextAlign");
            this.lblPC.Visible = (bool) resources.GetObject("lblPC.Visible");
            this.btnStart.AccessibleDescription = resources.GetString("btnStart.AccessibleDescription");
            this.btnStart.AccessibleName = resources.GetString("btnStart.AccessibleName");
            this.btnStart.Anchor = (AnchorStyles) resources.GetObject("btnStart.Anchor");
            this.btnStart.BackgroundImage = (Image) resources.GetObject("btnStart.BackgroundImage");
            this.btnStart.Dock = (DockStyle) resources.GetObject("btnStart.Dock");
            this.btnStart.Enabled = (bool) resources.GetObject("btnStart.Enabled");
            this.btnStart.FlatStyle = (FlatStyle) resources.GetObject("btnStart.FlatStyle");
            this.btnStart.Font = (Font) resources.GetObject("btnStart.Font");
            this.btnStart.Image = (Image) resources.GetObject("btnStart.Image");
            this.btnStart.ImageAlign = (ContentAlignment) resources.GetObject("btnStart.ImageAlign");
            this.btnStart.ImageIndex = (int) resources.GetObject("btnStart.ImageIndex");
            this.btnStart.ImeMode = (ImeMode) resources.GetObject("btnStart.ImeMode");
            this.btnStart.Location = (Point) resources.GetObject("btnStart.Location");
            this.btnStart.Name = "btnStart";
            this.btnStart.RightToLeft = (RightToLeft) resources.GetObject("btnStart.RightToLeft");
            this.btnStart.Size = (Size) resources.GetObject("btnStart.Size");
            this.btnStart.TabIndex = (int) resources.GetObject("btnStart.TabIndex");
            this.btnStart.Text = resources.GetString("btnStart.Text");
            this.btnStart.TextAlign = (ContentAlignment) resources.GetObject("btnStart.TextAlign");
            this.btnStart.Visible = (bool) resources.GetObject("btnStart.Visible");
            this.btnStart.Click += new EventHandler(this.btnStart_Click_1);
            this.listView1.AccessibleDescription = resources.GetString("listView1.AccessibleDescription");
            this.listView1.AccessibleName = resources.GetString("listView1.AccessibleName");
            this.listView1.Alignment = (ListViewAlignment) resources.GetObject("listView1.Alignment");
            this.listView1.Anchor = (AnchorStyles) resources.GetObject("listView1.Anchor");
            this.listView1.BackgroundImage = (Image) resources.GetObject("listView1.BackgroundImage");
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.colHeadAddress, this.columnHeader5, this.columnHeader1 });
            this.listView1.Dock = (DockStyle) resources.GetObject("listView1.Dock");
            this.listView1.Enabled = (bool) resources.GetObject("listView1.Enabled");
            this.listView1.Font = (Font) resources.GetObject("listView1.Font");
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView1.ImeMode = (ImeMode) resources.GetObject("listView1.ImeMode");
            this.listView1.LabelWrap = (bool) resources.GetObject("listView1.LabelWrap");
            this.listView1.Location = (Point) resources.GetObject("listView1.Location");
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.RightToLeft = (RightToLeft) resources.GetObject("listView1.RightToLeft");
            this.listView1.Size = (Size) resources.GetObject("listView1.Size");
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = (int) resources.GetObject("listView1.TabIndex");
            this.listView1.Text = resources.GetString("listView1.Text");
            this.listView1.View = View.Details;
            this.listView1.Visible = (bool) resources.GetObject("listView1.Visible");
            this.colHeadAddress.Text = resources.GetString("colHeadAddress.Text");
            this.colHeadAddress.TextAlign = (HorizontalAlignment) resources.GetObject("colHeadAddress.TextAlign");
            this.colHeadAddress.Width = (int) resources.GetObject("colHeadAddress.Width");
            this.columnHeader5.Text = resources.GetString("columnHeader5.Text");
            this.columnHeader5.TextAlign = (HorizontalAlignment) resources.GetObject("columnHeader5.TextAlign");
            this.columnHeader5.Width = (int) resources.GetObject("columnHeader5.Width");
            this.columnHeader1.Text = resources.GetString("columnHeader1.Text");
            this.columnHeader1.TextAlign = (HorizontalAlignment) resources.GetObject("columnHeader1.TextAlign");
            this.columnHeader1.Width = (int) resources.GetObject("columnHeader1.Width");
            this.imageList1.ImageSize = (Size) resources.GetObject("imageList1.ImageSize");
            this.imageList1.TransparentColor = Color.Transparent;
            this.simConn1.AccessibleDescription = resources.GetString("simConn1.AccessibleDescription");
            this.simConn1.AccessibleName = resources.GetString("simConn1.AccessibleName");
            this.simConn1.Anchor = (AnchorStyles) resources.GetObject("simConn1.Anchor");
            this.simConn1.AutoScroll = (bool) resources.GetObject("simConn1.AutoScroll");
            this.simConn1.AutoScrollMargin = (Size) resources.GetObject("simConn1.AutoScrollMargin");
            this.simConn1.AutoScrollMinSize = (Size) resources.GetObject("simConn1.AutoScrollMinSize");
            this.simConn1.BackgroundImage = (Image) resources.GetObject("simConn1.BackgroundImage");
            this.simConn1.Dock = (DockStyle) resources.GetObject("simConn1.Dock");
            this.simConn1.Enabled = (bool) resources.GetObject("simConn1.Enabled");
            this.simConn1.Font = (Font) resources.GetObject("simConn1.Font");
            this.simConn1.ImeMode = (ImeMode) resources.GetObject("simConn1.ImeMode");
            this.simConn1.Location = (Point) resources.GetObject("simConn1.Location");
            this.simConn1.Name = "simConn1";
            this.simConn1.RightToLeft = (RightToLeft) resources.GetObject("simConn1.RightToLeft");
            this.simConn1.Size = (Size) resources.GetObject("simConn1.Size");
            this.simConn1.TabIndex = (int) resources.GetObject("simConn1.TabIndex");
            this.simConn1.Visible = (bool) resources.GetObject("simConn1.Visible");
            this.simConn1.ReadStatusProcessFinish += new ProgressFinishedEventHandler(this.simConn1_ReadStatusProcessFinish);
            this.simConn1.ReadConfigurationProcessUpdate += new ProgressChangedEventHandler(this.simConn1_ReadConfigurationProcessUpdate);
            this.simConn1.ReadConfigurationProcessFinish += new ProgressFinishedEventHandler(this.simConn1_ReadConfigurationProcessFinish);
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = (Size) resources.GetObject("$this.AutoScaleBaseSize");
            this.AutoScroll = (bool) resources.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (Size) resources.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (Size) resources.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (Image) resources.GetObject("$this.BackgroundImage");
            this.ClientSize = (Size) resources.GetObject("$this.ClientSize");
            base.Controls.Add(this.simConn1);
            base.Controls.Add(this.listView1);
            base.Controls.Add(this.grpReadSIM);
            base.Enabled = (bool) resources.GetObject("$this.Enabled");
            base.Font = (Font) resources.GetObject("$this.Font");
            this.Icon = (Icon) resources.GetObject("$this.Icon");
            base.ImeMode = (ImeMode) resources.GetObject("$this.ImeMode");
            base.Location = (Point) resources.GetObject("$this.Location");
            this.MaximizeBox = false;
            this.MaximumSize = (Size) resources.GetObject("$this.MaximumSize");
            this.MinimizeBox = false;
            this.MinimumSize = (Size) resources.GetObject("$this.MinimumSize");
            base.Name = "frmMultiDeviceList";
            base.RightToLeft = (RightToLeft) resources.GetObject("$this.RightToLeft");
            base.StartPosition = (FormStartPosition) resources.GetObject("$this.StartPosition");
            this.Text = resources.GetString("$this.Text");
            this.Load += new EventHandler(this.frmMultiDeviceList_Load);
            this.grpReadSIM.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void setListView(SIMGateway _simgateway)
        {
            // This fills 498 rows for addresses 1 to 500, leaving out 255 and 256. Row i shows
            // AddressDeviceType[i - 1].
            for (int i = 1; i <= 500; i++)
            {
                if ((i < 255) || (i > 256))
                {
                    ListViewItem item = new ListViewItem(i.ToString());
                    item.SubItems.Add(_simgateway.AddressDeviceType[i - 1]);
                    // The third column stays blank until a successful Start fills it with the read
                    // device types.
                    item.SubItems.Add(" ");
                    item.Tag = item;
                    this.listView1.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Forwards progress of the device-list read to the open dialog's progress bar.
        /// </summary>
        private void simConn1_ReadConfigurationProcessUpdate(object sender, ProgressChangedEventArgs e)
        {
            if (this._frmstatus != null)
            {
                this._frmstatus.Percent = e.Percent;
            }
        }

        /// <summary>
        /// The handlers act only while a status dialog exists, so events raised before the first
        /// Start are ignored.
        /// </summary>
        private void simConn1_ReadConfigurationProcessFinish(object sender, ProgressFinishedEventArgs e)
        {
            if (this._frmstatus != null)
            {
                this._simcol = e.SIMGateway;
                // Closing the dialog returns control to the ShowDialog call in btnStart_Click_1,
                // which then reads the replaced _simcol.
                MessageBox.Show(this, this._frmMain.GetText("TextDaten_001"), this._frmMain.GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this._frmstatus.Close();
            }
        }

        private void simConn1_ReadStatusProcessFinish(object sender, ProgressFinishedEventArgs e)
        {
            if (this._frmstatus != null)
            {
                this._selectdcip = e.SIMGateway.BaseParameter.SimAdress;
                // Unlike the configuration handler, this one stores only the address and shows no
                // message.
                this._frmstatus.Percent = 0;
                this._frmstatus.Close();
            }
        }

        private void btnBreake_Click_1(object sender, EventArgs e)
        {
            // Closes the form without passing anything to _simconfig.
            base.Close();
        }

        private void btnStart_Click_1(object sender, EventArgs e)
        {
            int num = 0;
            // The status read must report this address before the device list is read.
            byte simAddress = 130;
            // This is cleared so that an address left over from an earlier run cannot pass the
            // check below.
            this._selectdcip = 0;
            // Convert.ToByte throws on port text that is not a number from 0 to 255, before
            // anything is sent on the bus.
            this._simconn.SetSerialPort(Convert.ToByte(this._selectedport));
            // A zero first byte from GetCurrentSIM ends the run before any dialog is shown, and
            // the bus is closed.
            if (Convert.ToUInt32(this._simconn.GetCurrentSIM()[0]) == 0)
            {
                MessageBox.Show(this, this._frmMain.GetText("TextRecive_003"), this._frmMain.GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this._simconn.CloseVaBus();
                return;
            }
            // This makes at most two status reads. Each ShowDialog blocks until
            // simConn1_ReadStatusProcessFinish closes the dialog. If the reported address is
            // already 130, num = 2 makes the loop end, because continue in a do-while jumps to the
            // condition. Otherwise the configuration is sent after the first miss and the read is
            // repeated once.
            do
            {
                this._frmstatus = new frmConnStatus();
                this._frmstatus.lblMessage.Text = this._frmMain.GetText("TextRecive_002");
                this._frmstatus.DisableProgressBar();
                this._frmstatus.ShowDialog(this);
                if (this._selectdcip == simAddress)
                {
                    num = 2;
                    continue;
                }
                if (num == 0)
                {
                    this._simconn.SendKonfiguration();
                }
                num++;
            }
            while (num < 2);
            if (this._selectdcip != simAddress)
            {
                MessageBox.Show(this, this._frmMain.GetText("TextRecive_006"), this._frmMain.GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this._frmstatus.Close();
                this._simconn.CloseVaBus();
            }
            else
            {
                // The gateway text is parsed as hexadecimal, so "1A" selects 26. Other text ends
                // the run with a message, and the bus is closed.
                byte device;
                try
                {
                    device = Convert.ToByte(this.txtGateway.Text, 0x10);
                }
                catch
                {
                    MessageBox.Show(this, this._frmMain.GetText("chkHexValue"), this._frmMain.GetText("chkWrong"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this._simconn.CloseVaBus();
                    return;
                }
                // The gateway byte selects which device list is read; progress arrives through
                // simConn1_ReadConfigurationProcessUpdate while the dialog below is open.
                this._simconn.ReadDeviceListFromSIM(device);
                this._frmstatus.lblMessage.Text = this._frmMain.GetText("Import");
                this._frmstatus.SetProgressBar();
                // This blocks until simConn1_ReadConfigurationProcessFinish has replaced _simcol
                // and closed the dialog. The loop below then reads the new data.
                this._frmstatus.ShowDialog(this);
                // Accept becomes available only after the device list has been read and shown.
                this.btnAccept.Enabled = true;
                this._frmMain.Start_Timer();
                num = 0;
                for (int i = 0; i < this.listView1.Items.Count; i++)
                {
                    // Rows skip addresses 255 and 256, so the index jumps with them. After row 254
                    // reads index 253, num is 254 and is set to 256, which means row 257 reads
                    // index 256. This matches the i - 1 indexing in setListView.
                    this.listView1.Items[i].SubItems[2].Text = this._simcol.AddressDeviceType[num++];
                    if (num == 0xfe)
                    {
                        num = 0x100;
                    }
                }
            }
        }

        /// <summary>
        /// This copies the read device types (column 2) over the configured ones (column 1) and
        /// stays disabled until the next successful read.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            // _simconfig receives the read gateway data before the columns are copied.
            this._simconfig.SetListView(this._simcol);
            this.btnAccept.Enabled = false;
            for (int i = 0; i < this.listView1.Items.Count; i++)
            {
                this.listView1.Items[i].SubItems[1].Text = this.listView1.Items[i].SubItems[2].Text;
            }
        }

        /// <summary>
        /// Wired to Load but does nothing; the list is already filled in the constructor.
        /// </summary>
        private void frmMultiDeviceList_Load(object sender, EventArgs e)
        {
        }
    }
}
