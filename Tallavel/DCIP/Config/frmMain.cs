/*
 * Runs the main window of a configuration tool for DCIP 600/740 gateways, their SIVS units and the
 * SIM at bus address 130. Gateways are kept in _gwcol, loaded from and stored to XML files through
 * IDALGateway, and loadTreeview turns them into a project tree of part, DCIP, SIVS or SIM 740, and
 * Entries/Inputs nodes. Most handlers recognise a node by its text, find its gateway through the
 * node tag or name, and leave that gateway's index in _selectdcip for the code that follows.
 * Transmit and Receive first check the device address with a status read, whose finish event
 * closes a modal status window. They then write or read through DCIPConn or SIMConn and start a
 * static 20-second timer that blocks further bus work. Language, COM port and last file name are
 * kept in appconfig.xml in the user data folder, and closing stores changed gateways and clears
 * the last file name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using Tallavel.DCIP;
using Tallavel.DCIP.Config;
using Tallavel.DCIP.Config.DB;
using Tallavel.DCIP.Config.DB.Interfaces;
using Tallavel.SIM.Config;
using Tallavel.SIM.Config.Conn.Interfaces;
using Tallavel.SIM.Config.Conn;
using Tallavel.DCIP.Config.Conn.Interfaces;
using Tallavel.DCIP.Config.Conn;


using FENVANOR.Tree.Helpers;
using Tallavel.Vabus;
using System.Diagnostics;					//Debug

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Hauptfenster des Konfigurationsprogramms.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		#region Constants

		private const int STATUSWAIT = 5000;

		/// <summary>
		/// Node text of the SIM configuration node under a DCIP 740. AfterSelect, MouseDown,
		/// Transmit, Receive and the help code find that node by comparing its text with this
		/// constant, so changing it changes what they find.
		/// </summary>
		private const string TXTSIM740 = "SIM 740";
		private const string TXTDISPLAYTEXTS = "Displaytexts";

		/// <summary>
		/// SaveConfig writes this file under Application.UserAppDataPath. The reloads in
		/// InitStartUp and mnuMain_Language_Click pass only this bare name and reach the same file
		/// because InitStartUp makes that folder the current directory.
		/// </summary>
		private const string	APPCONFIGFILENAME	= "appconfig.xml";
		/// <summary>
		/// The SIM answers at bus address 130.
		/// </summary>
		private const byte	SIMAddress	= 130;
		#endregion
		#region attribute
		// Resourcen
		/// <summary>
		/// This timer and the lock flag are static, so every frmMain instance in the process shares
		/// one bus lock.
		/// </summary>
		private static System.Windows.Forms.Timer myTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// Set by Start_Timer and cleared by TimerEventProcessor when the 20000 ms interval ends.
		/// Transmit, Receive, multi import, device-info reading and readStatus do no bus work while
		/// it is true.
		/// </summary>
		private static bool doNotVario = false;

		#region DesignerAttribute 
		private System.Windows.Forms.HelpProvider helpProvider;
		private Vabus.VabusAL vabusAL1;
		private DCIPEntrySelect entryselect;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ToolBar tobMain;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TreeView treeProject;
		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.MenuItem mnuMain_File;
		private System.Windows.Forms.MenuItem mnuMain_Help;
		private System.Windows.Forms.Panel panClientArea;
		private System.Windows.Forms.MenuItem mnuMain_File_Load;
		private System.Windows.Forms.MenuItem mnuMain_File_Store;
		private System.Windows.Forms.MenuItem mnuMain_File_Sep1;
		private System.Windows.Forms.MenuItem mnuMain_File_Sep2;
		private System.Windows.Forms.ImageList imgLst;
		private System.Windows.Forms.ToolBarButton tbb_Sep1;
		private System.Windows.Forms.ToolBarButton tbb_Store;
		private System.Windows.Forms.ToolBarButton tbb_Load;
		private System.Windows.Forms.ToolBarButton tbb_New;
		private System.Windows.Forms.MenuItem mnuMain_Help_About;
		private System.Windows.Forms.ToolBarButton tbb_Sep2;
		private System.Windows.Forms.ToolBarButton tbb_Transmit;
		private System.Windows.Forms.ToolBarButton tbb_Receive;				
		private System.Windows.Forms.MenuItem mnuMain_File_Transmit;
		private System.Windows.Forms.MenuItem mnuMain_File_Receive;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mnuMain_File_Exit;
		private System.Windows.Forms.ToolBarButton tbb_Clear;
		private System.Windows.Forms.MenuItem mnuMain_File_ClearAll;
		private System.Windows.Forms.ToolBarButton tbb_Sep3;
		#endregion

		#region ins andere Project	
		/// <summary>
		/// Klasse für die Verbindung zur Datenbank.
		/// </summary>
		private IDALGateway _dalgw;

		/// <summary>
		/// Alle aus der Datenbank geladenen "Gateways".
		/// </summary>
		private DCIPGatewayCollection _gwcol = null;

		#endregion

		#region Menu Elements

		private MenuItem menuItem1;
		private MenuItem mnuMain_Extras_COM;
		private MenuItem menuItem6;
		private MenuItem mnuMain_HexDez;

		#endregion
		
		#region andere Attribute
		/// <summary>
		/// Language, COM port and last file name, loaded from and saved to appconfig.xml. GetText
		/// reads the language from it, so it must be loaded before any text lookup.
		/// </summary>
		AppConfig			_appconfig;
		/// <summary>
		/// SIM configuration being worked on. It is filled from ucSIMConfig.giveActData when a SIM
		/// 740 node is selected, replaced by a SIM read, and sent by Transmit.
		/// </summary>
		private SIMGateway		_simcol;
		/// <summary>
		/// Set when a SIM 740 node with SIM data is selected, after a SIM read, or after a multi
		/// import. Transmit takes the data to send from it, so a SIM transfer relies on that node
		/// having been selected first.
		/// </summary>
		private Tallavel.SIM.Config.Conn.Interfaces.ISIMConfig _simconfig;
		private Tallavel.DCIP.Config.Conn.Interfaces.IDCIPConn _dcipconn;
		private Tallavel.SIM.Config.Conn.Interfaces.ISIMConn _simconn;
		/// <summary>
		/// The status window currently shown. The connection event handlers close whichever window
		/// this field holds at the time, and that is what ends the ShowDialog calls in Transmit and
		/// Receive.
		/// </summary>
		private frmConnStatus _frmstatus;
		private frmCreateObject _frmObject;

		//Attribute Utilityklasse
		private Utility _utility;

		//Attribute TreeView
		private  TreeNode nodePart;
		private  TreeNode nodeGateway;
		private  TreeNode nodeActDCIP; 

		//Attribute ausgewählter Datensatz
		private byte _selectdcip;
		/// <summary>
		/// Bus address last reported by a status read, set in dcipConn1_ReadStatusProcessFinish and
		/// simConn1_ReadStatusProcessFinish. _selectdcip above is an index into _gwcol, not an
		/// address. Transmit and Receive compare this value with the expected address after the
		/// status window closes.
		/// </summary>
		private byte _selectGatway;
		private MenuItem menuItem4;
		private MenuItem mnuMain_Multi_Import;
		private DCIPConn dcipConn1;
		private MenuItem menuItem5;
		private MenuItem mnuMain_File_Export;
		private ContextMenu TreeMenu;
		private MenuItem menuSepA;
		private MenuItem menuDelete;
		private ToolTip ToolTip;
		private MenuItem menuItem8;
		private MenuItem menuNewDevice;
		private MenuItem mnuMain_File_Store_0;

		//Statusmeldung lesen
		private bool bSIM740;
		private MenuItem menuItem10;
		private MenuItem menuActivate;
		/// <summary>
		/// readStatus touches the bus only while this is true. Selecting a SIVS node sets it;
		/// ClearAll, Close, contextMenu0_Click and the DCIP receive merge reset it.
		/// </summary>
		private bool iniaktiv;
		private MenuItem menuItem11;
		private MenuItem ExportFile;
		/// <summary>
		/// Gateway name of the DCIP node last selected. When a DCIP node is deleted,
		/// menuDelete_Click removes every gateway with this name.
		/// </summary>
		private string _name;
		private MenuItem menuItem13;
		private MenuItem menuEditName;
		private MenuItem mnuMain_File_Rename;
		private MenuItem menuItem9;
		private MenuItem mnuMain_File_New;
		private MenuItem menuItem7;
		private MenuItem mnuMain_File_NewProject;
		private ToolBarButton tbb_NewProject;
		private SaveFileDialog saveFileDialog1;
		private MenuItem mnuMain_File_Close;
		private MenuItem mnuMain_Help_Contens;
		/// <summary>
		/// Part number taken from the tag of a selected project node. menuDelete_Click overwrites
		/// it from the part node before removing all gateways of that part.
		/// </summary>
		private long _partid;
		private SIMConn simConn1;
		private MenuItem menuItem2;
		private MenuItem mnuMain_Language;
		private MenuItem menuItem12;
		private MenuItem mnuFirmware;
		private OpenFileDialog openFileDialog1;
		private VabusAL vabusAL2;

		// lokales Attribut f"ur Textressourcen:
		private string TXTENTRIES = "Einträge";
		/// <summary>
		/// These labels start as German defaults, and InitStartUp replaces them with texts in the
		/// chosen language. AfterSelect, MouseDown and the help code compare node texts with them,
		/// and giveEntryCtrl compares device types with the device labels below.
		/// </summary>
		private string TXTIOS = "Eingänge";
		private string TXTOUTPUTS = "Outputs";
		private string TXTUNKOWN = "unbekannt";
		//Bezeichnungen durchg"ag. f"ur die verschiedenen Ger"ate.
		private string TXTSIEDLEHT = "Tallavel HT";
		private string TXTDOORWITHOUT = "Tür ohne Video";
		private string TXTDOORMECHANISCH = "Tür mit Video HV mech.";
		private string TXTDOORDIGITAL = "Tür mit Video HV digital";
		private string TXTSOFTPHONE = "DCIP Software Client";

		//Device Bezeichnung DCIP-600/740 Firmware-Version
		private string _DeviceTypeDCIP = "";
		/// <summary>
		/// Device type and firmware version of the DCIP, cached from the status-read events; empty
		/// means not yet read. readStatus skips the bus when both are set, and the store handlers
		/// copy them into the selected gateway before saving.
		/// </summary>
		private string _VersionDCIP = "";

		//Device Bezeichnung und Firmware-Version SIM-1
		private string _DeviceTypeSIM = "";
		/// <summary>
		/// The same cache for the SIM at address 130, filled by both the DCIP and the SIM info
		/// events.
		/// </summary>
		private string _VersionSIM = "";

		/// <summary>
		/// Verwaltung des Singleton-Mutex.
		/// </summary>
		private Mutex singleInstance = null;
		#endregion

		#endregion
		#region Konstruktor 		
		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="frmMain"/>-Klasse.
		/// </summary>
		public frmMain()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitStartUp();
			// InitStartUp runs first because it sets the thread's UI culture and loads the
			// configuration that GetText needs. ComponentResourceManager.ApplyResources uses that
			// culture for the menu and control texts built here.
			InitializeComponent();
			// Runs after InitializeComponent because loading gateways sets the window title and
			// adds the root node to treeProject.
			InitConnections();
			// Hooks the first three context menu items, which exist only after
			// InitializeComponent.
			InitTreeView();
			// VabusConnectionKurzschreibweisen f"ur den Eigenbrauch
			_dcipconn = dcipConn1;
			_simconn = simConn1;
			
			//Taktgeben/Anzeige Interval kann im Frontend mitgegeben werden
			myTimer.Interval = 20000;
			// A further instance, as the dialogs make for their texts, keeps a running bus lock.
			doNotVario = myTimer.Enabled;
			myTimer.Tick += new EventHandler(TimerEventProcessor);
			
			// Loading is not a user change, so the flags are cleared; otherwise frmMain_Closing
			// would ask to store right after start.
			for ( int i = 0; i < _gwcol.Count; i++)
			{
				_gwcol[i].GatwayChanged = false;
			}
			//CheckForIllegalCrossThreadCalls deaktiviert um Prozesew im Thread laufen lassen zu können.
			CheckForIllegalCrossThreadCalls = false;

		}

		#endregion
		#region Methoden
		/// <summary>
		/// Returns <c>true</c> if this application is already runing.
		/// </summary>
		public bool AmIAlreadyRunning()
		{
			// A named mutex is visible to every process that opens the same name. WaitOne with a 1
			// ms timeout returns true when this process gets ownership, so the method returns
			// false for the first instance and true while another instance holds it. The mutex
			// stays in singleInstance so ownership lasts as long as this form.
			singleInstance = new Mutex(false, "frmMain()");
			return !singleInstance.WaitOne(1, true);
		}

		/// <summary>
		/// Bereinigen aller verwendeter Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.mnuMain = new System.Windows.Forms.MainMenu(this.components);
			this.mnuMain_File = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_NewProject = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_New = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_ClearAll = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_Close = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_Rename = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_Sep1 = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_Load = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_Store_0 = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_Store = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_Sep2 = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_Export = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_Transmit = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_Receive = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuMain_File_Exit = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuMain_HexDez = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuMain_Extras_COM = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuMain_Multi_Import = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuMain_Language = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.mnuFirmware = new System.Windows.Forms.MenuItem();
			this.mnuMain_Help = new System.Windows.Forms.MenuItem();
			this.mnuMain_Help_Contens = new System.Windows.Forms.MenuItem();
			this.mnuMain_Help_About = new System.Windows.Forms.MenuItem();
			this.tobMain = new System.Windows.Forms.ToolBar();
			this.tbb_NewProject = new System.Windows.Forms.ToolBarButton();
			this.tbb_New = new System.Windows.Forms.ToolBarButton();
			this.tbb_Sep1 = new System.Windows.Forms.ToolBarButton();
			this.tbb_Load = new System.Windows.Forms.ToolBarButton();
			this.tbb_Store = new System.Windows.Forms.ToolBarButton();
			this.tbb_Sep2 = new System.Windows.Forms.ToolBarButton();
			this.tbb_Clear = new System.Windows.Forms.ToolBarButton();
			this.tbb_Sep3 = new System.Windows.Forms.ToolBarButton();
			this.tbb_Transmit = new System.Windows.Forms.ToolBarButton();
			this.tbb_Receive = new System.Windows.Forms.ToolBarButton();
			this.imgLst = new System.Windows.Forms.ImageList(this.components);
			this.treeProject = new System.Windows.Forms.TreeView();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panClientArea = new System.Windows.Forms.Panel();
			this.vabusAL2 = new Tallavel.Vabus.VabusAL();
			this.simConn1 = new Tallavel.SIM.Config.Conn.SIMConn();
			this.dcipConn1 = new Tallavel.DCIP.Config.Conn.DCIPConn();
			this.TreeMenu = new System.Windows.Forms.ContextMenu();
			this.menuNewDevice = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuEditName = new System.Windows.Forms.MenuItem();
			this.menuSepA = new System.Windows.Forms.MenuItem();
			this.ExportFile = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuDelete = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuActivate = new System.Windows.Forms.MenuItem();
			this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.vabusAL1 = new Tallavel.Vabus.VabusAL();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.panClientArea.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuMain_File,
																					this.menuItem6,
																					this.menuItem1,
																					this.mnuMain_Help});
			// 
			// mnuMain_File
			// 
			this.mnuMain_File.Index = 0;
			this.mnuMain_File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnuMain_File_NewProject,
																						 this.mnuMain_File_New,
																						 this.menuItem7,
																						 this.mnuMain_File_ClearAll,
																						 this.mnuMain_File_Close,
																						 this.mnuMain_File_Rename,
																						 this.mnuMain_File_Sep1,
																						 this.mnuMain_File_Load,
																						 this.mnuMain_File_Store_0,
																						 this.mnuMain_File_Store,
																						 this.mnuMain_File_Sep2,
																						 this.mnuMain_File_Export,
																						 this.menuItem5,
																						 this.mnuMain_File_Transmit,
																						 this.mnuMain_File_Receive,
																						 this.menuItem3,
																						 this.mnuMain_File_Exit});
			resources.ApplyResources(this.mnuMain_File, "mnuMain_File");
			// 
			// mnuMain_File_NewProject
			// 
			this.mnuMain_File_NewProject.Index = 0;
			resources.ApplyResources(this.mnuMain_File_NewProject, "mnuMain_File_NewProject");
			this.mnuMain_File_NewProject.Click += new System.EventHandler(this.mnuMain_File_NewProject_Click);
			// 
			// mnuMain_File_New
			// 
			this.mnuMain_File_New.Index = 1;
			resources.ApplyResources(this.mnuMain_File_New, "mnuMain_File_New");
			this.mnuMain_File_New.Click += new System.EventHandler(this.mnuMain_File_New_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 2;
			resources.ApplyResources(this.menuItem7, "menuItem7");
			// 
			// mnuMain_File_ClearAll
			// 
			this.mnuMain_File_ClearAll.Index = 3;
			resources.ApplyResources(this.mnuMain_File_ClearAll, "mnuMain_File_ClearAll");
			this.mnuMain_File_ClearAll.Click += new System.EventHandler(this.mnuMain_File_ClearAll_Click);
			// 
			// mnuMain_File_Close
			// 
			this.mnuMain_File_Close.Index = 4;
			resources.ApplyResources(this.mnuMain_File_Close, "mnuMain_File_Close");
			this.mnuMain_File_Close.Click += new System.EventHandler(this.mnuMain_File_Close_Click);
			// 
			// mnuMain_File_Rename
			// 
			this.mnuMain_File_Rename.Index = 5;
			resources.ApplyResources(this.mnuMain_File_Rename, "mnuMain_File_Rename");
			this.mnuMain_File_Rename.Click += new System.EventHandler(this.mnuMain_File_Rename_Click);
			// 
			// mnuMain_File_Sep1
			// 
			this.mnuMain_File_Sep1.Index = 6;
			resources.ApplyResources(this.mnuMain_File_Sep1, "mnuMain_File_Sep1");
			// 
			// mnuMain_File_Load
			// 
			this.mnuMain_File_Load.Index = 7;
			resources.ApplyResources(this.mnuMain_File_Load, "mnuMain_File_Load");
			this.mnuMain_File_Load.Click += new System.EventHandler(this.mnuMain_File_Load_Click);
			// 
			// mnuMain_File_Store_0
			// 
			this.mnuMain_File_Store_0.Index = 8;
			resources.ApplyResources(this.mnuMain_File_Store_0, "mnuMain_File_Store_0");
			this.mnuMain_File_Store_0.Click += new System.EventHandler(this.mnuMain_File_Store_0_Click);
			// 
			// mnuMain_File_Store
			// 
			this.mnuMain_File_Store.Index = 9;
			resources.ApplyResources(this.mnuMain_File_Store, "mnuMain_File_Store");
			this.mnuMain_File_Store.Click += new System.EventHandler(this.mnuMain_File_Store_Click);
			// 
			// mnuMain_File_Sep2
			// 
			this.mnuMain_File_Sep2.Index = 10;
			resources.ApplyResources(this.mnuMain_File_Sep2, "mnuMain_File_Sep2");
			// 
			// mnuMain_File_Export
			// 
			this.mnuMain_File_Export.Index = 11;
			resources.ApplyResources(this.mnuMain_File_Export, "mnuMain_File_Export");
			this.mnuMain_File_Export.Click += new System.EventHandler(this.mnuMain_File_Export_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 12;
			resources.ApplyResources(this.menuItem5, "menuItem5");
			// 
			// mnuMain_File_Transmit
			// 
			this.mnuMain_File_Transmit.Index = 13;
			resources.ApplyResources(this.mnuMain_File_Transmit, "mnuMain_File_Transmit");
			this.mnuMain_File_Transmit.Click += new System.EventHandler(this.mnuMain_File_Transmit_Click);
			// 
			// mnuMain_File_Receive
			// 
			this.mnuMain_File_Receive.Index = 14;
			resources.ApplyResources(this.mnuMain_File_Receive, "mnuMain_File_Receive");
			this.mnuMain_File_Receive.Click += new System.EventHandler(this.mnuMain_File_Receive_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 15;
			resources.ApplyResources(this.menuItem3, "menuItem3");
			// 
			// mnuMain_File_Exit
			// 
			this.mnuMain_File_Exit.Index = 16;
			resources.ApplyResources(this.mnuMain_File_Exit, "mnuMain_File_Exit");
			this.mnuMain_File_Exit.Click += new System.EventHandler(this.mnuMain_File_Exit_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuMain_HexDez});
			resources.ApplyResources(this.menuItem6, "menuItem6");
			// 
			// mnuMain_HexDez
			// 
			resources.ApplyResources(this.mnuMain_HexDez, "mnuMain_HexDez");
			this.mnuMain_HexDez.Index = 0;
			this.mnuMain_HexDez.Click += new System.EventHandler(this.mnuMain_Hex_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuMain_Extras_COM,
																					  this.menuItem4,
																					  this.mnuMain_Multi_Import,
																					  this.menuItem2,
																					  this.mnuMain_Language,
																					  this.menuItem12,
																					  this.mnuFirmware});
			resources.ApplyResources(this.menuItem1, "menuItem1");
			// 
			// mnuMain_Extras_COM
			// 
			this.mnuMain_Extras_COM.Index = 0;
			resources.ApplyResources(this.mnuMain_Extras_COM, "mnuMain_Extras_COM");
			this.mnuMain_Extras_COM.Click += new System.EventHandler(this.mnuMain_Extras_ComPort_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			resources.ApplyResources(this.menuItem4, "menuItem4");
			// 
			// mnuMain_Multi_Import
			// 
			this.mnuMain_Multi_Import.Index = 2;
			resources.ApplyResources(this.mnuMain_Multi_Import, "mnuMain_Multi_Import");
			this.mnuMain_Multi_Import.Click += new System.EventHandler(this.mnuMain_Multi_Import_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			resources.ApplyResources(this.menuItem2, "menuItem2");
			// 
			// mnuMain_Language
			// 
			this.mnuMain_Language.Index = 4;
			resources.ApplyResources(this.mnuMain_Language, "mnuMain_Language");
			this.mnuMain_Language.Click += new System.EventHandler(this.mnuMain_Language_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 5;
			resources.ApplyResources(this.menuItem12, "menuItem12");
			// 
			// mnuFirmware
			// 
			this.mnuFirmware.Index = 6;
			resources.ApplyResources(this.mnuFirmware, "mnuFirmware");
			this.mnuFirmware.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// mnuMain_Help
			// 
			this.mnuMain_Help.Index = 3;
			this.mnuMain_Help.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnuMain_Help_Contens,
																						 this.mnuMain_Help_About});
			resources.ApplyResources(this.mnuMain_Help, "mnuMain_Help");
			// 
			// mnuMain_Help_Contens
			// 
			this.mnuMain_Help_Contens.Index = 0;
			resources.ApplyResources(this.mnuMain_Help_Contens, "mnuMain_Help_Contens");
			this.mnuMain_Help_Contens.Click += new System.EventHandler(this.mnuMain_Help_Contens_Click);
			// 
			// mnuMain_Help_About
			// 
			this.mnuMain_Help_About.Index = 1;
			resources.ApplyResources(this.mnuMain_Help_About, "mnuMain_Help_About");
			this.mnuMain_Help_About.Click += new System.EventHandler(this.mnuMain_Help_About_Click);
			// 
			// tobMain
			// 
			resources.ApplyResources(this.tobMain, "tobMain");
			this.tobMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.tbb_NewProject,
																					   this.tbb_New,
																					   this.tbb_Sep1,
																					   this.tbb_Load,
																					   this.tbb_Store,
																					   this.tbb_Sep2,
																					   this.tbb_Clear,
																					   this.tbb_Sep3,
																					   this.tbb_Transmit,
																					   this.tbb_Receive});
			this.tobMain.ImageList = this.imgLst;
			this.tobMain.Name = "tobMain";
			this.helpProvider.SetShowHelp(this.tobMain, ((bool)(resources.GetObject("tobMain.ShowHelp"))));
			this.tobMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tobMain_ButtonClick);
			// 
			// tbb_NewProject
			// 
			resources.ApplyResources(this.tbb_NewProject, "tbb_NewProject");
			this.tbb_NewProject.Name = "tbb_NewProject";
			// 
			// tbb_New
			// 
			resources.ApplyResources(this.tbb_New, "tbb_New");
			this.tbb_New.Name = "tbb_New";
			// 
			// tbb_Sep1
			// 
			this.tbb_Sep1.Name = "tbb_Sep1";
			this.tbb_Sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbb_Load
			// 
			resources.ApplyResources(this.tbb_Load, "tbb_Load");
			this.tbb_Load.Name = "tbb_Load";
			// 
			// tbb_Store
			// 
			resources.ApplyResources(this.tbb_Store, "tbb_Store");
			this.tbb_Store.Name = "tbb_Store";
			// 
			// tbb_Sep2
			// 
			this.tbb_Sep2.Name = "tbb_Sep2";
			this.tbb_Sep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbb_Clear
			// 
			resources.ApplyResources(this.tbb_Clear, "tbb_Clear");
			this.tbb_Clear.Name = "tbb_Clear";
			// 
			// tbb_Sep3
			// 
			this.tbb_Sep3.Name = "tbb_Sep3";
			this.tbb_Sep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbb_Transmit
			// 
			resources.ApplyResources(this.tbb_Transmit, "tbb_Transmit");
			this.tbb_Transmit.Name = "tbb_Transmit";
			// 
			// tbb_Receive
			// 
			resources.ApplyResources(this.tbb_Receive, "tbb_Receive");
			this.tbb_Receive.Name = "tbb_Receive";
			// 
			// imgLst
			// 
			this.imgLst.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLst.ImageStream")));
			this.imgLst.TransparentColor = System.Drawing.Color.Transparent;
			this.imgLst.Images.SetKeyName(0, "");
			this.imgLst.Images.SetKeyName(1, "");
			this.imgLst.Images.SetKeyName(2, "");
			this.imgLst.Images.SetKeyName(3, "");
			this.imgLst.Images.SetKeyName(4, "");
			this.imgLst.Images.SetKeyName(5, "");
			this.imgLst.Images.SetKeyName(6, "");
			this.imgLst.Images.SetKeyName(7, "");
			// 
			// treeProject
			// 
			resources.ApplyResources(this.treeProject, "treeProject");
			this.treeProject.FullRowSelect = true;
			this.helpProvider.SetHelpKeyword(this.treeProject, resources.GetString("treeProject.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.treeProject, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("treeProject.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.treeProject, resources.GetString("treeProject.HelpString"));
			this.treeProject.ItemHeight = 16;
			this.treeProject.Name = "treeProject";
			this.helpProvider.SetShowHelp(this.treeProject, ((bool)(resources.GetObject("treeProject.ShowHelp"))));
			this.treeProject.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeProject_AfterSelect);
			this.treeProject.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.treeProject_HelpRequested);
			this.treeProject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeProject_MouseDown);
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.helpProvider.SetShowHelp(this.splitter1, ((bool)(resources.GetObject("splitter1.ShowHelp"))));
			this.splitter1.TabStop = false;
			// 
			// panClientArea
			// 
			resources.ApplyResources(this.panClientArea, "panClientArea");
			this.panClientArea.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panClientArea.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.vabusAL2,
																						this.simConn1,
																						this.dcipConn1});
			this.panClientArea.Name = "panClientArea";
			this.helpProvider.SetShowHelp(this.panClientArea, ((bool)(resources.GetObject("panClientArea.ShowHelp"))));
			// 
			// vabusAL2
			// 
			this.vabusAL2.Baudrate = Tallavel.Vabus.Interfaces.BaudrateEnum.Standard;
			resources.ApplyResources(this.vabusAL2, "vabusAL2");
			this.vabusAL2.Name = "vabusAL2";
			this.vabusAL2.PCAddress = ((Byte)(240));
			this.vabusAL2.PCAnswerMode = false;
			this.vabusAL2.UseEventMode = false;
			// 
			// simConn1
			// 
			resources.ApplyResources(this.simConn1, "simConn1");
			this.simConn1.Name = "simConn1";
			this.helpProvider.SetShowHelp(this.simConn1, ((bool)(resources.GetObject("simConn1.ShowHelp"))));
			this.simConn1.ReadStatusProcessFinishInfo_0 += new Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.simConn1_ReadStatusProcessFinishInfo_0);
			this.simConn1.ReadStatusProcessFinishInfo_1 += new Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.simConn1_ReadStatusProcessFinishInfo_1);
			this.simConn1.ReadConfigurationProcessUpdate += new Tallavel.SIM.Config.Conn.Interfaces.ProgressChangedEventHandler(this.simConn1_ReadConfigurationProcessUpdate);
			this.simConn1.ReadConfigurationProcessFinish += new Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.simConn1_ReadConfigurationProcessFinish);
			this.simConn1.WriteConfigurationProcessFinish += new Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.simConn1_WriteConfigurationProcessFinish);
			this.simConn1.ReadStatusProcessFinish += new Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.simConn1_ReadStatusProcessFinish);
			// 
			// dcipConn1
			// 
			resources.ApplyResources(this.dcipConn1, "dcipConn1");
			this.dcipConn1.Name = "dcipConn1";
			this.helpProvider.SetShowHelp(this.dcipConn1, ((bool)(resources.GetObject("dcipConn1.ShowHelp"))));
			this.dcipConn1.ReadStatusProcessFinishInfoDCIP_0 += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.dcipConn1_ReadStatusProcessFinishInfoDCIP_0);
			this.dcipConn1.ReadStatusProcessFinishInfoDCIP_1 += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.dcipConn1_ReadStatusProcessFinishInfoDCIP_1);
			this.dcipConn1.ReadConfigurationProcessUpdate += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressChangedEventHandler(this.dcipConn1_ReadConfigurationProcessUpdate);
			this.dcipConn1.ReadConfigurationProcessFinish += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.dcipConn1_ReadConfigurationProcessFinish);
			this.dcipConn1.DeleteMemoryProzessFinish += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.dcipConn1_DeleteMemoryProcessFinish);
			this.dcipConn1.WriteConfigurationProcessUpdate += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressChangedEventHandler(this.dcipConn1_WriteConfigurationProcessUpdate);
			this.dcipConn1.WriteConfigurationProcessFinish += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.dcipConn1_WriteConfigurationProcessFinish);
			this.dcipConn1.ReadStatusProcessFinish += new Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventHandler(this.dcipConn1_ReadStatusProcessFinish);
			// 
			// TreeMenu
			// 
			this.TreeMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuNewDevice,
																					 this.menuItem8,
																					 this.menuItem9,
																					 this.menuItem13,
																					 this.menuEditName,
																					 this.menuSepA,
																					 this.ExportFile,
																					 this.menuItem11,
																					 this.menuDelete,
																					 this.menuItem10,
																					 this.menuActivate});
			// 
			// menuNewDevice
			// 
			this.menuNewDevice.Index = 0;
			resources.ApplyResources(this.menuNewDevice, "menuNewDevice");
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 1;
			resources.ApplyResources(this.menuItem8, "menuItem8");
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 2;
			resources.ApplyResources(this.menuItem9, "menuItem9");
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 3;
			resources.ApplyResources(this.menuItem13, "menuItem13");
			// 
			// menuEditName
			// 
			this.menuEditName.Index = 4;
			resources.ApplyResources(this.menuEditName, "menuEditName");
			this.menuEditName.Click += new System.EventHandler(this.menuEditName_Click);
			// 
			// menuSepA
			// 
			this.menuSepA.Index = 5;
			resources.ApplyResources(this.menuSepA, "menuSepA");
			// 
			// ExportFile
			// 
			this.ExportFile.Index = 6;
			resources.ApplyResources(this.ExportFile, "ExportFile");
			this.ExportFile.Click += new System.EventHandler(this.ExportFile_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 7;
			resources.ApplyResources(this.menuItem11, "menuItem11");
			// 
			// menuDelete
			// 
			this.menuDelete.Index = 8;
			resources.ApplyResources(this.menuDelete, "menuDelete");
			this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 9;
			resources.ApplyResources(this.menuItem10, "menuItem10");
			// 
			// menuActivate
			// 
			this.menuActivate.Index = 10;
			resources.ApplyResources(this.menuActivate, "menuActivate");
			this.menuActivate.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// vabusAL1
			// 
			this.vabusAL1.Baudrate = Tallavel.Vabus.Interfaces.BaudrateEnum.Standard;
			resources.ApplyResources(this.vabusAL1, "vabusAL1");
			this.vabusAL1.Name = "vabusAL1";
			this.vabusAL1.PCAddress = ((Byte)(240));
			this.vabusAL1.PCAnswerMode = false;
			this.helpProvider.SetShowHelp(this.vabusAL1, ((bool)(resources.GetObject("vabusAL1.ShowHelp"))));
			this.vabusAL1.UseEventMode = false;
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.CheckFileExists = true;
			this.saveFileDialog1.CreatePrompt = true;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// frmMain
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panClientArea,
																		  this.splitter1,
																		  this.treeProject,
																		  this.tobMain});
			this.KeyPreview = true;
			this.Menu = this.mnuMain;
			this.Name = "frmMain";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.Leave += new System.EventHandler(this.uctmpentries_FirstEntryAdded);
			this.panClientArea.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#endregion
		#region Textressourcen

		/// <summary>
		/// Auslesen von Textressourcen.
		/// </summary>
		public string GetText(string name)
		{
			// Builds a CultureInfo from the configured language on each call and passes the key to
			// RessourceHelper. While _appconfig is still null the call throws, which is why
			// InitStartUp loads the configuration before its first lookup.
			return RessourceHelper.GetText(name, new CultureInfo(_appconfig.Language));
		}
	#endregion

		#region Init
		
		/// <summary>
		/// Initialisieren der StartUp Parameter
		/// </summary>
		private void InitStartUp()
		{
			// Makes the user data folder the current directory. The relative APPCONFIGFILENAME in
			// later reloads and the relative folders of the file dialogs then resolve against it.
			Environment.CurrentDirectory = Application.UserAppDataPath;
			
			_appconfig = new AppConfig();
			string etc = Application.UserAppDataPath + @"\" + APPCONFIGFILENAME;
			
			//Test ob Appconfig.xml vorhanden, wenn ja einlesen.
			try
			{
				// A missing or unreadable file makes Load throw. The catch then writes defaults
				// and loads them back.
				_appconfig = (AppConfig)ObjectXMLSerializer.Load(_appconfig, etc);				
			}
			catch
			{
				// Only an installed UI culture of exactly de-DE gives German. Every other culture
				// gives English, including other German cultures such as de-AT.
				if (Convert.ToString(CultureInfo.InstalledUICulture) == "de-DE")
				{
					_appconfig.Language = "de";
				}
				else
				{
					_appconfig.Language = "en";
				}
				_appconfig.ComPort = 1;
				_appconfig.LastFilename = "datastorage.xml";
				SaveConfig();			
				_appconfig = (AppConfig)ObjectXMLSerializer.Load(_appconfig, APPCONFIGFILENAME);
			}

			// A stored language that CultureInfo rejects throws here. The catch resets the file to
			// German, COM port 1 and datastorage.xml, then applies that culture.
			try
			{
				//Konstruirung der Sprachparameter.
				CultureInfo ci = new CultureInfo(_appconfig.Language);
				System.Threading.Thread.CurrentThread.CurrentUICulture = ci;		
			}
			catch
			{
				_appconfig.ComPort = 1;
				_appconfig.LastFilename = "datastorage.xml";				
				_appconfig.Language = "de";
				SaveConfig();							
				_appconfig = (AppConfig)ObjectXMLSerializer.Load(_appconfig, APPCONFIGFILENAME);
				CultureInfo ci = new CultureInfo(_appconfig.Language);
				System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
			}

			// Festlegung der lokalen Attribute für die Textressourcen.
			TXTENTRIES = GetText("Einträge");
			// Each lookup uses the language set above. The keys are German labels or TextAllgemein
			// codes from the resources.
			TXTIOS = GetText("Eingänge");
			TXTOUTPUTS = GetText("Ausgänge");
			TXTUNKOWN = GetText("unbekannt");
			//Bezeichnungen  durchg"ag. f"ur die verschiedenen Ger"ate.
			TXTDOORWITHOUT = GetText("TextAllgemein_001");
			TXTDOORMECHANISCH = GetText("TextAllgemein_002");
			TXTDOORDIGITAL = GetText("Tür mit Video HV digital");
			// These two stay fixed and are not translated, so device types stored with them
			// compare equal in every language.
			TXTSIEDLEHT = "Tallavel HT";
			TXTSOFTPHONE = "DCIP Software Client";
		}

		/// <summary>
		/// Initilaisieren der Connection zum VaBus und zur Datenbank
		/// </summary>
		private void InitConnections()
		{
			/*Initialisieren der Datenbankanbindung. DALGateway ist	
			abstrakte Klasse  eine konkrete Implementierung (DALGateway)
			schafft Abhängigkeit */
			_gwcol = new DCIPGatewayCollection();
			// The gateway list is created before loadGateways, which appends to it rather than
			// replacing it.
			_dalgw = new DALGateway();
			_simcol = new SIMGateway();
			
			//lade Daten aus der Datenbank.
			loadGateways();
		}

		/// <summary>
		/// Initialisieren des TreeView Menus
		/// </summary>
		private void InitTreeView()
		{
			// connect event handlers
			TreeMenu.MenuItems[0].Click += new EventHandler(this.contextMenu0_Click);
			// Items 0, 1 and 2 follow the order in InitializeComponent. Their handlers add a new
			// part with a gateway, a new DCIP in the selected part, and a new SIVS under the
			// selected DCIP.
			TreeMenu.MenuItems[1].Click += new EventHandler(this.contextMenu1_Click);
			TreeMenu.MenuItems[2].Click += new EventHandler(this.contextMenu2_Click);
		}

		/// <summary>
		/// Speichert das Appconfigfile in immer in der selben Datei ab.
		/// </summary>
		private void SaveConfig()
		{
			// Writes to the absolute path, while the reloads use the bare file name. Both reach
			// the same file as long as the current directory set in InitStartUp is unchanged.
			string etc = Application.UserAppDataPath + @"\" + APPCONFIGFILENAME;
			Tallavel.DCIP.ObjectXMLSerializer.Save(_appconfig, etc);
		}

		/// <summary>
		/// Laden der Geräte aus der zuletzt verwendeten Datei und Übergeben an die aktuelle Gateway Collection.
		/// </summary>
		private void loadGateways()
		{
			// An empty last file name loads through GetAllGateways, otherwise the gateways stored
			// under that file are loaded. frmMain_Closing saves an empty name, so a start after a
			// close through it takes the first path.
			DCIPGatewayCollection gwcol = new DCIPGatewayCollection();
			string filename = _appconfig.LastFilename;
			this.Text = GetText("DCIPCO600") + " - " + Path.GetFileName(_appconfig.LastFilename);
			if (filename.Equals(""))
			{
				gwcol = _dalgw.GetAllGateways();			
			}
			else
			{
				gwcol = _dalgw.GetAllGatewaysByFileName(filename);
			}
			
			foreach (DCIPGateway gateway in gwcol)
			{
				_gwcol.Add(gateway);
			}

			// Adds a plain TreeNode, not a MyTreeNode. loadTreeview clears the tree and builds its
			// own root when it runs.
			this.treeProject.Nodes.Add(new TreeNode(GetText("Projekt"), new TreeNode[] {}));
		}

		/// <summary>
		/// Lade alle GW mit Gateway.Name=Filename in die aktuelle Gateway Collection.
		/// </summary>
		/// <param name="FileName">Dateiname(-pfad) aus dem Laden werden soll.</param>
		private void loadGatewaysByFilename(string FileName)
		{
			// Appends the file's gateways to the current list without clearing it.
			DCIPGatewayCollection gwcol = _dalgw.GetAllGatewaysByFileName(FileName);

			foreach (DCIPGateway gateway in gwcol)
			{
				_gwcol.Add(gateway);
			}
		}

		/// <summary>
		/// Einlesen der Gateways Collection in den Treeview
		/// </summary>
		private void loadTreeview()
		{

			// Builds the tree from _gwcol, grouped by PartID. The first gateway of a part adds the
			// part node and its DCIP node. Later gateways of the same part and Name get another
			// SIVS node under that DCIP, and those with another Name get their own DCIP node in
			// the same part. Each handled gateway has PartID set to 0 in the copy cpcol, which is
			// how later passes skip it.
			string checkname = "";
			// Only the fields the grouping needs are copied, so zeroing PartID in cpcol leaves the
			// gateways in _gwcol untouched.
			DCIPGatewayCollection cpcol = new DCIPGatewayCollection();
			for (int i = 0; i < _gwcol.Count; i++)
			{
				DCIPGateway Gateway1 = new DCIPGateway();
				Gateway1.SIMGateway = _gwcol[i].SIMGateway;
				Gateway1.PartID = _gwcol[i].PartID;
				Gateway1.Name = _gwcol[i].Name;
				Gateway1.PartName = _gwcol[i].PartName;
				cpcol.Add(Gateway1);
			}

			
			TreeNode nodePartActual = null;
			treeProject.Nodes.Clear();

			// An empty list leads to the else branch, which starts a new gateway through
			// mnuMain_File_New_Click.
			if (_gwcol.Count != 0)
			{
				_selectdcip = 0;
				for (int i = 0; i < cpcol.Count; i++)
				{    
					// PartID 0 means either a gateway handled earlier in this build or one without
					// a part; such a gateway gets no node here.
					if (cpcol[i].PartID != 0)
					{
						DCIPGateway Gateway = cpcol[i];
						if (this.treeProject.Nodes.Count == 0)
						{
							addRootProjekt();
						}
						this.treeProject.SelectedNode = this.treeProject.TopNode;
						if (Gateway.SIMGateway.Count > 0)
						{
							// _selectdcip is set before each add because addNodeDCIP740,
							// addNodeDCIP600 and AddChildNode tag the new nodes with
							// _gwcol[_selectdcip].
							_selectdcip = Convert.ToByte(i);
							addNodeDCIP740(Gateway.PartName,Gateway.Name, false);
							bSIM740 = true;
						}
						else
						{
							_selectdcip = Convert.ToByte(i);
							addNodeDCIP600(Gateway.PartName,Gateway.Name, false);
							bSIM740 = false;
						}
						// nodeGateway is the DCIP node the add just created. Further SIVS nodes of
						// the same gateway name hang below it.
						nodePartActual = nodeGateway;
						int first=i;
						//Nachfolgende Einträge in PartID=aktuell ermitteln. und GW Struktur darauf aufbauen.
						for (int j = first+1; j < cpcol.Count; j++)
						{
							// Example: indexes 0, 1 and 2 have PartID 5 and Names D1, D1 and D2,
							// and only index 0 has a SIM. Index 0 builds the part and DCIP 740 D1.
							// This loop adds a second SIVS 610 below it for index 1 and zeroes its
							// copy. Index 2 is left for the next loop, which gives it a DCIP 600
							// D2 node in the same part.
							if (cpcol[j].PartID != 0 && _gwcol[j].PartID == _gwcol[first].PartID && _gwcol[j].Name == _gwcol[first].Name)
							{
								_selectdcip = Convert.ToByte(j);		
								this.treeProject.SelectedNode = nodePartActual;
								if (bSIM740)
								{
									AddChildNode("SIVS 610");							
									this.treeProject.SelectedNode.Tag = _gwcol[_selectdcip];
									AddChildNode(GetText("Einträge"));
									this.treeProject.SelectedNode.Tag = _gwcol[_selectdcip];	
									this.treeProject.SelectedNode = this.treeProject.SelectedNode.PrevVisibleNode;
								}
								else
								{
									AddChildNode("SIVS 600");							
									this.treeProject.SelectedNode.Tag = _gwcol[_selectdcip];
									AddChildNode(GetText("Einträge"));
									this.treeProject.SelectedNode.Tag = _gwcol[_selectdcip];	
									this.treeProject.SelectedNode = this.treeProject.SelectedNode.PrevVisibleNode;
									AddChildNode(GetText("Eingänge"));
								}
								// The copy is zeroed so the outer loop does not start a new part
								// for this gateway.
								cpcol[j].PartID=0;
							}
						}
						// Second pass over later gateways of the same part and part name that the
						// first pass left, which are those with a different Name.
						for (int j = first + 1; j < cpcol.Count; j++)
						{
							_selectdcip = Convert.ToByte(j);
							if (cpcol[j].PartID != 0 && _gwcol[j].PartID == _gwcol[first].PartID && _gwcol[j].PartName == _gwcol[first].PartName)
							{
								string test = this.treeProject.SelectedNode.Text;
								// nodePart is the part node saved by the last addNodeDCIP call
								// with NewDevice false, so the new DCIP lands in the same part.
								this.treeProject.SelectedNode = nodePart;
								if (_gwcol[j].SIMGateway.Count > 0)
								{
									addNodeDCIP740(_gwcol[j].PartName,_gwcol[j].Name, true);
									bSIM740 = true;
									cpcol[j].PartID=0;
								}
								else
								{
									addNodeDCIP600(_gwcol[j].PartName,_gwcol[j].Name, true);
									nodeActDCIP = nodeGateway;
									cpcol[j].PartID=0;
									checkname = cpcol[j].Name;
									// For a DCIP 600, later gateways with the same Name become
									// extra SIVS 600 nodes below the DCIP node just added.
									for (int k = j + 1; k < cpcol.Count; k++)
									{	
										if (checkname == cpcol[k].Name)
										{
											this.treeProject.SelectedNode = nodeActDCIP;
											AddChildNode("SIVS 600");							
											this.treeProject.SelectedNode.Tag = _gwcol[k];
											AddChildNode(GetText("Einträge"));
											this.treeProject.SelectedNode.Tag = _gwcol[k];	
											this.treeProject.SelectedNode = this.treeProject.SelectedNode.PrevVisibleNode;
											AddChildNode(GetText("Eingänge"));
									
											cpcol[k].PartID = 0;
										}
									}	
								}
								this.treeProject.SelectedNode = nodeGateway;
							}
						}
					}
					
				}
				
				// bSIM740 is reset because the build switched it per gateway. Multi import stays
				// off until a SIM 740 node is selected.
				bSIM740 = false;
				mnuMain_Multi_Import.Enabled = false;
			}
			else 
			{ 
				// With no gateways, the tree starts over with one new gateway, and
				// mnuMain_File_New_Click opens the dialog for its part.
				mnuMain_File_New_Click(null, null);
			}
		}

		/// <summary>
		/// Überprüfen ob Gateway Collection aktuell ist und diese im Treeview darstellen.
		/// </summary>
		private void refreshTreeview()
		{
			// The tree is rebuilt only when the number of top-level nodes differs from the gateway
			// count, and only outside SIM mode. The panel is emptied first because its control
			// belongs to a node that is about to be removed.
			if (this.treeProject.Nodes.Count != _gwcol.Count)
			{
				if (this.treeProject.Nodes.Count > 0)
				{
					if (this.panClientArea.Controls.Count>0)
					{
						this.panClientArea.Controls.Clear();
					}
					this.treeProject.Nodes.Clear();
				}
				if (! bSIM740)
				{
					loadTreeview();
				}
			}
			// With more than one top-level node, each of the first Count nodes keeps its first
			// eight characters and gets the gateway's name and address appended in brackets, for
			// example [DCIP1(0xFFD1)].
			if (this.treeProject.Nodes.Count > 1)
			{
				for(int i=0; i < _gwcol.Count; i++)
				{
					this.treeProject.Nodes[i].Text = this.treeProject.Nodes[i].Text.Substring(0,8) + " [" + setGWNodeText(_gwcol[i]) + "]";
				}
			}
		}

		/// <summary>
		/// Setze Gateway.Node.Text  mit der Rückgabe vom Name und Address
		/// </summary>
		/// <param name="gw">Gateway Objekt aus dem Gatweay Collection.</param>
		/// <returns></returns>
		private string setGWNodeText(DCIPGateway gw)
		{
			// Example: Name DCIP1 and Address 0xFFD1 give DCIP1(0xFFD1).
			return gw.Name + "(" + gw.Address + ")";
		}

		/// <summary>
		/// Ermitteln des Gateway.Name aus dem Parent Node.
		/// </summary>
		/// <param name="treenode">Übergabe des aktuellen Tree Node.</param>
		/// <returns>String: mit Gateway.Name.</returns>
		private string getGatewayNameFromParentNode(TreeNode treenode)
		{
			// Used by the Outputs and Displaytexts views, which look up their gateway by the text
			// of the node above them.
			return getGatewayNameFromNode(treenode.Parent);
		}

		/// <summary>
		/// Ermitteln des Gateway.Name aus Node.Text
		/// Text in der Form: Name + <zusatz>.
		/// </summary>
		/// <param name="treenode">Übergabe des aktuellen Tree Node.</param>
		/// <returns>String: mit Namen aus dem Node.Text.</returns>
		private string getGatewayNameFromNode(TreeNode treenode)
		{
			string gwNodeText = treenode.Text;
			return gwNodeText.Substring(0, gwNodeText.Length);
		}

		/// <summary>
		/// Ermitteln des Gateways der übergeben wird.
		/// </summary>
		/// <param name="gwname">Übergabe Gateway.Name</param>
		/// <returns>ermitteltes DCIP Gateway</returns>
		private DCIPGateway getDCIPGatewayByName(string gwname)
		{
			// Several gateways can share a Name, such as a DCIP with more than one SIVS. This
			// lookup and the ones below return the first match in list order, or null when none
			// matches.
			foreach (DCIPGateway gw in _gwcol)
			{
				if (gw.Name.Equals(gwname))
				{
					return gw;
				}
			}
			return null;
		}

		/// <summary>
		/// Rückgabe aller Entries in Abhängigkeit vom Gatewaynamen.
		/// </summary>
		/// <param name="gwname">Übergabe Gateway.Name</param>
		/// <returns>ermittelte Entries</returns>
		private DCIPEntryCollection getDCIPEntriesByGatewayName(string gwname)
		{
			foreach (DCIPGateway gw in _gwcol)
			{
				if (gw.Name.Equals(gwname))
				{
					return gw.Entries;
				}
			}
			return null;
		}


		private DCIPIOCollection getDCIPIOsByGatewayName(string gwname)
		{
			foreach (DCIPGateway gw in _gwcol)
			{
				if (gw.Name.Equals(gwname))
				{
					return gw.IOs;
				}
			}
			return null;
		}
		private DCIPDisplaytextCollection getDCIPDisplayTextsByGatewayName(string gwname)
		{
			foreach (DCIPGateway gw in _gwcol)
			{
				if (gw.Name.Equals(gwname))
				{
					return gw.Displaytexts;
				}
			}
			return null;
		}

		#endregion
		#region Menu Aktion
		/// <summary>
		/// Anlegen einer neuen Gateway Anlage
		/// </summary>
		private void mnuMain_File_New_Click(object sender, System.EventArgs e)
		{
			// A new gateway starts with update address 0xFFD1, name DCIP1 and bus address 1 + 208
			// = 209. addDevice then asks for the part and DCIP names.
			_gwcol.Add(new DCIPGateway());
			int i = _gwcol.Count;
			_gwcol[i - 1].Address = "0xFFD1";
			_gwcol[i - 1].Name = "DCIP1";
			_gwcol[i-1].VabusAddress = 1;				
			_gwcol[i-1].VabusAddress += 208;
			
			_selectdcip = Convert.ToByte(i-1);
			// The root is selected so that the part node addDevice creates goes directly below it.
			this.treeProject.SelectedNode = this.treeProject.TopNode;

			//wenn der Projektbaum leer ist dann kommt die RootNode in den Tree. 

			if (this.treeProject.Nodes.Count == 0)
			{
				// addRootNode creates the root and then calls addDevice itself, so each branch
				// opens the device dialog once.
				this.addRootNode();
			}
			else 
			{
				//Sonst wird ein DCIP Gateway zu Verfügung gestellt.
				addDevice(GetText("Neue Anlage"),false);
			}
		}

		private void mnuMain_File_Rename_Click(object sender, System.EventArgs e)
		{
			menuEditName_Click(null, null);
		}

		private void mnuMain_File_NewProject_Click(object sender, System.EventArgs e)
		{		
			// frmMain_Closing stores changed gateways and clears the last file name. ClearAll then
			// empties the list, and its tree rebuild finds no gateways and creates one through
			// mnuMain_File_New_Click. That dialog sets the part name, which becomes the new file
			// name here.
			frmMain_Closing(null, null);
			mnuMain_File_ClearAll_Click(null, null);
			saveFileDialog1.FileName = _gwcol[0].PartName;
			_appconfig.LastFilename = saveFileDialog1.FileName;
			this.Text = GetText("DCIPCO600") + " - " + System.IO.Path.GetFileName(_appconfig.LastFilename);
		}

		/// <summary>
		/// Löscht alle Gateways aus der DB und alle Nodes aus den Tree.
		/// </summary>
		private void mnuMain_File_ClearAll_Click(object sender, System.EventArgs e)
		{
			// Resets everything tied to the current project: cached device info, gateways, SIM
			// data and mode flags. The new and new-project toolbar buttons are enabled again, and
			// rebuilding the empty tree starts a new gateway through loadTreeview.
			disable();
			_DeviceTypeDCIP = "";
			_VersionDCIP = "";
			_DeviceTypeSIM = "";
			_VersionSIM = "";
			this._gwcol.Clear();
			_simcol = new SIMGateway();
			tobMain.Buttons[0].Enabled = true;
			tobMain.Buttons[1].Enabled = true;
			bSIM740 = false;
			iniaktiv = false;
			this.treeProject.SelectedNode = null;
			if (treeProject.Nodes.Count > 0)
			{
				refreshTreeview();
			}
			else
			{
				this.loadTreeview();
			}
		}

		private void mnuMain_File_Load_Click(object sender, System.EventArgs e)
		{
			// The dialog opens in the folder above the current directory, which InitStartUp set to
			// the user data folder.
			openFileDialog1.Filter= "xml files (*.xml)|*.xml|Alle Dateien (*.*)|*.*";
			openFileDialog1.InitialDirectory = Path.GetFullPath("..\\");
			openFileDialog1.FileName = "";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				if (this._gwcol.Equals(null))
				{
					_gwcol = new DCIPGatewayCollection();
				}

				//lade Daten aus der Datei
				DCIPGatewayCollection gwcol = _dalgw.GetAllGatewaysByFileName(openFileDialog1.FileName);
			
				try
				{
					//Berichtigung der Ger"atenamen
					_gwcol.Clear();
					// The file's gateways replace the current list. Stored device-type,
					// multi-device and button texts go through GetText, so keys saved in the file
					// show in the current language. Null device-type slots are left as they are.
					foreach (DCIPGateway gateway in gwcol)
					{
						_gwcol.Add(gateway);
						if (gateway.SIMGateway.Count > 0)
						{
							for (int k = 0; k < gateway.SIMGateway[0].AddressDeviceType.Length; k++)
							{
								if (gateway.SIMGateway[0].AddressDeviceType[k] != null)
								{
									gateway.SIMGateway[0].AddressDeviceType[k] = this.GetText(gateway.SIMGateway[0].AddressDeviceType[k].ToString());
								}
							}
							//Mutlitmelder haben variable Bezeichnungen: ev. muss für jede Sprache ein Anlage files erstellt werden (sprechende Erkennung des Multis)
							for (int k = 0; k < gateway.SIMGateway[0].MultiAddresses.Count; k++)
							{
								gateway.SIMGateway[0].MultiAddresses[k].Devicetype = this.GetText(gateway.SIMGateway[0].MultiAddresses[k].Devicetype);
							}
							for (int k = 0; k < gateway.SIMGateway[0].Button.Count; k++)
							{
								gateway.SIMGateway[0].Button[k].Taste_Function = this.GetText(gateway.SIMGateway[0].Button[k].Taste_Function);
							}
						}
						for (int k = 0; k < gateway.Entries.Count; k++)
						{
							gateway.Entries[k].DeviceType = this.GetText(gateway.Entries[k].DeviceType);
						}
					}
				}
				catch
				{
					// A failure while copying or translating empties gwcol, so the finally block
					// neither opens a gateway view nor remembers the file. Gateways copied before
					// the failure stay in _gwcol.
					gwcol = new DCIPGatewayCollection();
				}
				finally
				{
					// Panel and tree are hidden while the tree is rebuilt from the new list. They
					// are shown again at the end, also after a failure.
					this.panClientArea.Controls.Clear();
					this.panClientArea.Visible=false;
					this.treeProject.Visible=false;
					this.treeProject.CollapseAll();
					this.loadTreeview();
					this.treeProject.Refresh();
					// Only a file with at least one gateway becomes the last file name and is
					// saved to the configuration. Its first gateway is then shown in the panel.
					if (gwcol.Count > 0)
					{
						panClientArea.Controls.Add(new ucGateway(gwcol[0],null,"",""));
						_appconfig.LastFilename = openFileDialog1.FileName;	
						SaveConfig();
						this.Text = GetText("DCIPCO600") + " - " + System.IO.Path.GetFileName(_appconfig.LastFilename);
					}
					this.panClientArea.Visible=true;
					this.treeProject.Visible=true;
				}
			}
		}
		
		/// <summary>
		/// 	Aktuelle Gateways in die Datei schreiben.
		/// </summary>
		private void mnuMain_File_Store_Click(object sender, System.EventArgs e)
		{
			saveFileDialog1.InitialDirectory = Path.GetFullPath("..\\");
			saveFileDialog1.CheckFileExists = false;
			saveFileDialog1.Filter = "xml files (*.xml)|*.xml";
			saveFileDialog1.FileName = _appconfig.LastFilename;
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Device type and version read from the devices go into the selected gateway and
				// its first SIM before saving, so the file holds the last values read. Empty
				// caches leave the stored values alone.
				if (_DeviceTypeDCIP != "" && _gwcol.Count > 0)
				{
					_gwcol[_selectdcip].DeviceType = _DeviceTypeDCIP;
				}
				if (_VersionDCIP != "" && _gwcol.Count > 0)
				{
					_gwcol[_selectdcip].Version = _VersionDCIP;
				}
				if (_DeviceTypeSIM != "" && _gwcol.Count > 0 && _gwcol[_selectdcip].SIMGateway.Count > 0)
				{
					_gwcol[_selectdcip].SIMGateway[0].BaseParameter.DeviceType = _DeviceTypeSIM;
				}
				if (_VersionSIM != "" && _gwcol.Count > 0 && _gwcol[_selectdcip].SIMGateway.Count > 0)
				{
					_gwcol[_selectdcip].SIMGateway[0].BaseParameter.Version = _VersionSIM;
				}

				// A name without .xml in any letter case gets the extension appended. For example,
				// project becomes project.xml, while Project.XML is kept as it is.
				if(Path.GetExtension(saveFileDialog1.FileName.ToLower()) != ".xml")
				{
					saveFileDialog1.FileName = saveFileDialog1.FileName + ".xml";
				}
				// The whole list is stored under the chosen file, which then becomes the last file
				// name in appconfig.xml.
				_dalgw.StoreAllGatewaysByFileName(this._gwcol, saveFileDialog1.FileName);
				_appconfig.LastFilename = saveFileDialog1.FileName;	
				SaveConfig();
			}
		}

		private void mnuMain_File_Exit_Click(object sender, System.EventArgs e)
		{
			// Close raises the Closing event first, so frmMain_Closing can store changes before
			// the application ends.
			this.Close();		
			Application.Exit();
		}
		
		/// <summary>
		/// Hilfe/About anzeigen
		/// </summary>
		private void mnuMain_Help_About_Click(object sender, System.EventArgs e)
		{
			frmAbout frmAbout = new frmAbout();
			frmAbout.ShowDialog();
		}
		#endregion

		#region VarioBus
		#region VarioBus Transmit
		/// <summary>
		/// Methode, welche Daten in die offene Gateway Anlage schreibt.
		/// DCIP-600/740 und SIM740 beschreiben.
		/// </summary>
		private void mnuMain_File_Transmit_Click(object sender, System.EventArgs e)
		{
			// El-Cheapo Lösung 
			if (doNotVario == false)
			{
				
				// ist die Änderung des Devices gewollt?
				byte tmpSelectDCIP = _selectdcip;
				// Nothing is sent until the user confirms. The selected index saved above is
				// written back after the transfer and on the early returns of the DCIP path.
				if (MessageBox.Show(this, GetText("TextDaten_004"), GetText("TextDaten_002"), MessageBoxButtons.YesNo, MessageBoxIcon.Information)== DialogResult.Yes)
				{
					int i = 0;
					if (treeProject.SelectedNode != null)
					{
						i = tmpSelectDCIP;
						//soll ein SIM740 Projekt beschrieben werden.
						if (this.treeProject.SelectedNode.Text == TXTSIM740)
						{
							// A SIM 740 node is written at the fixed SIM address 130 over the
							// configured COM port.
							byte bDeviceSIM = SIMAddress;
							_simconn.SetDeviceAddress(bDeviceSIM);
                            _simconn.SetSerialPort(Convert.ToByte(_appconfig.ComPort));
							//weitere Prüfung der Geräteadresse 130			
							if (_simconn.GetCurrentSIM()[0].Equals(bDeviceSIM))
							{
								// ShowDialog returns when simConn1_ReadStatusProcessFinish closes
								// this window. That handler stores the address the SIM reported in
								// _selectGatway, which is compared with 130 below.
								_frmstatus = new frmConnStatus();
								_frmstatus.lblMessage.Text = GetText("TextDatenSIM_001");
								_frmstatus.ShowDialog(this);
							}
							else
							{
								// If the first answering SIM is not at 130, the bus is closed and
								// nothing is sent.
								MessageBox.Show(this, GetText("Error_00"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);			
								_simconn.CloseVaBus();
								return;
							}
							//wird nochmal geprüft
                            if (_selectGatway != bDeviceSIM)
							{
								 MessageBox.Show(this, GetText("TextDaten_006"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);			
								_simconn.CloseVaBus();
								return;
							} 
							
							_simconn.SetSerialPort(Convert.ToByte(_appconfig.ComPort));
							// The data sent is what the SIM configuration control holds at this
							// moment, taken from the _simconfig set when the node was selected.
							_simcol = _simconfig.giveActData();
							_simconn.WriteConfigurationToSIM(_simcol);
							_frmstatus = new frmConnStatus();
							_frmstatus.ControlBox =  true;
							_frmstatus.lblMessage.Text = GetText("TextDatenSIM_002");
							_frmstatus.ShowDialog(this);
							// After the write window closes, StopCurrentThreed is called on the
							// SIM connection and the 20-second bus lock starts.
							_simconn.StopCurrentThreed();

							myTimer.Interval = 20000;
							Start_Timer();
							MessageBox.Show(this, GetText("TextDaten_001"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							if (treeProject.SelectedNode == null)
							{
								MessageBox.Show(this, GetText("TextRecive_005"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);			
								return;
							}
							//Destination ConnectedBus, wenn SivS 600, alle Einträge
							//auf Wert "SCP"
							try
							{
								// Every entry of a gateway shown under SIVS 600 is sent with
								// ConnectedBus SCP. A selected node without a parent, the root,
								// throws inside the try, and the catch stops the lock timer and
								// ends the transfer.
								if (this.treeProject.SelectedNode.Parent.Text.Equals("SIVS 600"))
								{
									for (int l = 0; l < _gwcol[i].Entries.Count; l++)
									{
										_gwcol[i].Entries[l].ConnectedBus = (DCIPDestination)Enum.Parse(typeof(DCIPDestination), "SCP");
									}
								}
							}
							catch 
							{
								myTimer.Stop();
								doNotVario = false;
								return;
							}
							byte aktvabusaddress;

							// The DCIP is addressed by its stored bus address, such as 209, and
							// must be the first device found at that address.
							aktvabusaddress =_gwcol[i].VabusAddress;
							_dcipconn.SetDCIPVaBusAddress(aktvabusaddress);
							//Bestätigt das Gerät auf bestimmte Adresse(DCIP-600/-740/SIM1) antwortet.
							if (_dcipconn.GetCurrentDCIPs()[0] == aktvabusaddress)
							{
								// As in the SIM path, dcipConn1_ReadStatusProcessFinish closes
								// this window and stores the reported address in _selectGatway for
								// the second check below.
								_frmstatus = new frmConnStatus();
								_frmstatus.lblMessage.Text = GetText("TextRecive_004");
								_frmstatus.DisableProgressBar();
								_frmstatus.ShowDialog(this);
							}
							else
							{
								MessageBox.Show(this, GetText("Error_00"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);			
								_dcipconn.CloseVaBus();
								_selectdcip = tmpSelectDCIP;
								return;
							}
							//Wird nochmal geprüft.
							if (_selectGatway != aktvabusaddress)
							{
								MessageBox.Show(this, GetText("TextRecive_006"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);			
								_dcipconn.CloseVaBus();
								_selectdcip = tmpSelectDCIP;
								return;
							}
							_dcipconn.SetDCIPVaBusAddress(aktvabusaddress);

							/* DCIP.Config.Conn.DCIPConn vorbereitung zum Datenbeschreiben.
							 * Zunächst wird Eintrag in das DataGridview geschrieben.
							 * Für einen DCIP-600/-740 ist immer ein Updatebit (0x40 ergo 64) und 
							 * Adresse 0xFFD1(RingID) notwendig.
							 * Tallavel.DCIP.Config.Conn.DCIPConn
							 * Methode: writeConfigurationFromDCIP()
							 */
							DCIPEntry entryUpdBit = new DCIPEntry();
							//Hexadezimal 0xFFD1 vergeben.
							if (_gwcol[i].Address.Equals(""))
							{
								_gwcol[i].Address = "0xFFD1";
							}
							// The update entry carries the gateway's hex address in decimal:
							// 0xFFD1 gives 65489, stored as the string 65489. An empty address is
							// set to 0xFFD1 first.
							int hexvalue = Convert.ToInt32(_gwcol[i].Address, 16);
							String aktvalue = Convert.ToString(hexvalue);
							entryUpdBit.Address = aktvalue;
							entryUpdBit.COM_AEM_Number = "";
							entryUpdBit.ConnectedBus = DCIPDestination.DCIP_SELF;
							entryUpdBit.FreeConfiguration = "";
							entryUpdBit.Phonenumber = "";
							entryUpdBit.TME_Code = "";
							entryUpdBit.DeviceType = "";
							// The update entry is appended only for this transfer. After the write
							// and its status window, or a cancel before the write, it is taken off
							// the end of the list, so the saved project does not hold it.
							_gwcol[i].Entries.Add(entryUpdBit);

							//setze Adresse ermittelt mit Sprung 1.
							_dcipconn.SetDCIPAddress();
							// The write starts only when frmConnStatusBreak() returns false.
							// Otherwise only the update entry is taken off again.
							_frmstatus = new frmConnStatus();
							_frmstatus.DisableProgressBar();
							_frmstatus.ControlBox = true;
							_frmstatus.lblMessage.Text = GetText("TextDaten_008");
							if (_frmstatus.frmConnStatusBreak().Equals(false))
							{
								// The next status window stays open until
								// dcipConn1_WriteConfigurationProcessFinish closes it, with
								// progress set by dcipConn1_WriteConfigurationProcessUpdate. The
								// bus lock starts after that.
								_dcipconn.WriteConfigurationToDCIP( _gwcol[i]);
								_frmstatus = new frmConnStatus();
								_frmstatus.ControlBox = true;
								_frmstatus.lblMessage.Text = GetText("TextDaten_003");
								_frmstatus.ShowDialog(this);
								myTimer.Interval = 20000;
								Start_Timer();
								MessageBox.Show(this, GetText("TextDaten_001"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							//Entfernen des 0xFFD1 in der Collection
							_gwcol[i].Entries.Remove(_gwcol[i].Entries.Count-1);
						}
					}					
				// The saved index is written back whether or not a DCIP write took place.
				_selectdcip = tmpSelectDCIP;
				}
			}
			else
			{
				MessageBox.Show(this, GetText("VarioBusReady"), GetText("Tipp"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		#endregion
		#region VarioBus Recive
		/// <summary>
		/// Methode, welche aus dem DCIP-600/740 bzw aus dem SIM 740 die Daten
		/// in die offene Gateway Datei ließt - Wird nachträglich auch in DCIP-Gateway gespeichert.
		/// </summary>
		private void mnuMain_File_Receive_Click(object sender, System.EventArgs e)
		{
			// El-Cheapo Lösung 
			if (doNotVario == false)
			{
				// The index and PartID are saved before the read because the read appends a new
				// gateway to _gwcol. The merge below must put the result back into the selected
				// gateway with its original part.
				byte tmpSelectDCIP = _selectdcip;
				int tmpPartID = _gwcol[tmpSelectDCIP].PartID;
				if (this.treeProject.SelectedNode != null)
				{
					int j = 0;
					if (this.treeProject.SelectedNode.Text != TXTSIM740)
					{
						byte aktvabusaddress;
						_dcipconn.SetSerialPort(_appconfig.ComPort);
						//setze VabusAddress, da vom Sim740 überschrieben!
						_dcipconn.SetDCIPVaBusAddress(_gwcol[_selectdcip].VabusAddress);

						//Zugriff auf Gateway Collection nicht möglich, keine Anlage geöffnet.
						if (_gwcol.Count == 0)
						{
							MessageBox.Show(this, GetText("TextRecive_001"), GetText("TextRecive_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);			
							return;
						}
						// As in Transmit, the device must be the first to answer at the gateway's
						// address, and the address reported by the status read must match it.
						aktvabusaddress =_gwcol[tmpSelectDCIP].VabusAddress;
						//Bestätigt, das ein Gerät auf bestimmte Adresse(DCIP-600/-740/SIM1) antwortet.
						if (_dcipconn.GetCurrentDCIPs()[0] == aktvabusaddress)
						{
							_frmstatus = new frmConnStatus();
							_frmstatus.lblMessage.Text = GetText("TextRecive_004");
							_frmstatus.DisableProgressBar();
							_frmstatus.ShowDialog(this);
						}
						else
						{
							MessageBox.Show(this, GetText("Error_00"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);			
							_dcipconn.CloseVaBus();
							_selectdcip = tmpSelectDCIP;
							return;
						}
						//Wird noch einmal geprüft.
						if (_selectGatway != aktvabusaddress)
						{
							MessageBox.Show(this, GetText("TextRecive_006"), GetText("TextRecive_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);			
							_dcipconn.CloseVaBus();
							_selectdcip = tmpSelectDCIP;
							return;
						}

						/*lesen von Daten von einem DCIP-600/740
						  DeviceAdresse für die Übertragung merken um am ende
						  zu prüfen, ob Übertragung am DCIP-600/740 ankam
						   Tallavel.DCIP.Config.Conn.DCIPConn - readDevice*/
						_dcipconn.ReadConfigurationFromDCIP(aktvabusaddress);
						// dcipConn1_ReadConfigurationProcessFinish appends the gateway read from
						// the device to _gwcol and closes this window.
						// dcipConn1_ReadConfigurationProcessUpdate sets the progress meanwhile.
						_frmstatus = new frmConnStatus();
						_frmstatus.lblMessage.Text = GetText("TextRecive_007");
						// The read result is merged only when frmConnStatusBreak() returns false.
						// The bus lock starts before the merge.
						if (_frmstatus.frmConnStatusBreak().Equals(false))
						{
							_selectdcip = tmpSelectDCIP;
							myTimer.Interval = 20000;
							Start_Timer();
							MessageBox.Show(this, GetText("TextDaten_001"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);
							
							//Auffinden der DCIP Adressvariable - falsch gelesenen Datensatz löschen
							j = _gwcol.Count-1;
							// Searches from the end for the last gateway with this bus address,
							// which is the one the read appended when it carries this address.
							// Example: with 3 gateways and selected index 1 at address 209, the
							// read adds index 3 with 209, so j stops at 3.
							while (aktvabusaddress != _gwcol[j].VabusAddress)
							{
								j--;
							}

							//prüfe ob Gerät betroffen ist. geändert.
							if (j > 0)
							{
								// The old entries are kept only to carry their designations over
								// by address. The selected gateway's entries, IOs and display
								// texts are cleared and refilled from the read.
								DCIPEntryCollection DCIPConnEntries = new DCIPEntryCollection();
								foreach (DCIPEntry item in _gwcol[_selectdcip].Entries)
								{
									DCIPConnEntries.Add(item);
								}
								//entfernen aller Daten aus der Gateway - bleiben Part-ID und Name erhalten!
								_gwcol[_selectdcip].Entries.Clear();
								_gwcol[_selectdcip].IOs.Clear();
								_gwcol[_selectdcip].Displaytexts.Clear();

								//Adresse des Update-Eintrags (RingID) sechsstellig ermitteln.
								int hexvalue = Convert.ToInt32(_gwcol[j].Address, 16);
								// The update address is compared as a six-digit decimal string:
								// 0xFFD1 gives 65489 and then 065489. A read entry with that
								// address is the update entry and is not taken over.
								string updateAddress = Convert.ToString(hexvalue);
								while (updateAddress.Length < 6)
								{
									updateAddress = "0" + updateAddress;
								}
								for(int i=0; i < _gwcol[j].Entries.Count; i++)
								{				
									// Each other read entry is copied field by field into a new
									// entry. Entries on SCP get the fixed software-client device
									// type, and a designation found among the old entries under
									// the same address is kept.
									DCIPEntry newItem = new DCIPEntry();					
									if (updateAddress != _gwcol[j].Entries[i].Address)
									{
										//Items hinzufügen, welche ausgelesen wurden (Einträge sind dann auch im SIM7... ja/nein)
										newItem.Address = _gwcol[j].Entries[i].Address; 
										newItem.COM_AEM_Number = _gwcol[j].Entries[i].COM_AEM_Number;
										newItem.ConnectedBus = _gwcol[j].Entries[i].ConnectedBus;	 
										newItem.FreeConfiguration = _gwcol[j].Entries[i].FreeConfiguration;
										newItem.Phonenumber = _gwcol[j].Entries[i].Phonenumber; 
										newItem.TME_Code = _gwcol[j].Entries[i].TME_Code;
										newItem.DeviceType = _gwcol[j].Entries[i].DeviceType;
										if (newItem.ConnectedBus == DCIPDestination.SCP)
										{
											newItem.DeviceType = "DCIP Software Client";
										}
										
										//Überprüfe Einträge ob Bezeichner neu vergeben.
										foreach (DCIPEntry item in DCIPConnEntries)
										{
											if (item.Address.Equals(newItem.Address))
											{
												newItem.Designation = item.Designation;
												break;
											}
										}
										_gwcol[_selectdcip].Entries.Add(newItem);
									}								
								}

								//IOs hinzufügen, welche ausgelesen wurden.
								for(int i=0; i < _gwcol[j].IOs.Count; i++)
								{				
									DCIPIO newItem = new DCIPIO();
									for (int k=0;k < _gwcol[j].IOs[i].Functions.Count; k++)
									{
											newItem.Direction = _gwcol[j].IOs[i].Direction;
											newItem.Functions = _gwcol[j].IOs[i].Functions;
											newItem.IOType = _gwcol[j].IOs[i].IOType;
											newItem.Number = _gwcol[j].IOs[i].Number;					
										_gwcol[_selectdcip].IOs.Add(newItem);
									}
								}

								//Displaytexte hinzufügen, welche ausgelesen wurden.
								for(int i=0; i < _gwcol[j].Displaytexts.Count; i++)
								{				
									// Each read display text is copied line by line, four lines
									// per text.
									DCIPDisplaytext newItem = new DCIPDisplaytext();
									for (int k=0;k < 4; k++)
									{
										newItem.Lines[k] = _gwcol[j].Displaytexts[i].Lines[k];
									}
									_gwcol[_selectdcip].Displaytexts.Add(newItem);
								}
								
								// The appended gateway is removed once its data has moved into the
								// selected one, but only when it lies after it in the list. In the
								// example above, index 3 is removed and index 1 holds the read
								// data.
								if (j > _selectdcip)
								{
									_gwcol.RemoveAt(j);
								}
								
								this.iniaktiv = false;
								// PartID is written back from the value saved before the read, and
								// iniaktiv is reset before the selected gateway's entries view is
								// rebuilt.
								_gwcol[_selectdcip].PartID = tmpPartID;
								this.panClientArea.Controls.Clear();
								this.loadEntryCtrl(_gwcol[_selectdcip].Entries);
							}	
						}
					}
					else
					{
						// The SIM path uses the fixed address 130 and the same two-step address
						// check as Transmit.
						byte aktvabusaddress = SIMAddress;
						j = 0;
						_simconn.SetDeviceAddress(aktvabusaddress);
						_simconn.SetSerialPort(Convert.ToByte(_appconfig.ComPort));
						//weitere Prüfung der Geräteadresse 130
						if (_simconn.GetCurrentSIM()[0].Equals(aktvabusaddress))
						{
							_frmstatus = new frmConnStatus();
							_frmstatus.lblMessage.Text = GetText("TextDatenSIM_001");
							_frmstatus.ShowDialog(this);
						}
						else  //Fehlermeldung nicht erreichbar
						{
							MessageBox.Show(this, GetText("Error_00"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);			
							_simconn.CloseVaBus();
							return;
						}
                        if (_selectGatway != aktvabusaddress)
						{
							MessageBox.Show(this, GetText("TextDaten_006"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);			
							_frmstatus.Close();
							_simconn.CloseVaBus();
							return;
						}
						// The SIM data from before the read is kept so that descriptions entered
						// by the user can be copied onto the read data.
						SIMGatewayCollection OldSimCol = new SIMGatewayCollection();
						foreach(SIMGateway item in _gwcol[tmpSelectDCIP].SIMGateway)
						{
							OldSimCol.Add(item);
						}
						//BaudRate 9600 wird gelesen und in den Comboboxen aktualisiert
						_simconn.SetSerialPort(Convert.ToByte(_appconfig.ComPort));
						// _simcol is assigned both from this return value and by
						// simConn1_ReadConfigurationProcessFinish, which stores e.SIMGateway and
						// closes the status window.
						_simcol=_simconn.ReadConfigurationFromSIM(_selectdcip);

						_frmstatus = new frmConnStatus();
						_frmstatus.lblMessage.Text = GetText("TextDatenSIM_001");
						_frmstatus.ShowDialog(this);
						myTimer.Interval = 20000;
						Start_Timer();
						MessageBox.Show(this, GetText("TextDaten_001"), GetText("TextDaten_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						//Alte Adress-, Multi- und Tastenbelegungen wieder übernehmen
						if (OldSimCol.Count > 0)
						{
							// Device type and version stay those stored in the project, and the
							// old SIM entry of the gateway is replaced by the read one.
							_simcol.BaseParameter.DeviceType =_gwcol[tmpSelectDCIP].SIMGateway[0].BaseParameter.DeviceType;	
							_simcol.BaseParameter.Version = _gwcol[tmpSelectDCIP].SIMGateway[0].BaseParameter.Version;
							_gwcol[tmpSelectDCIP].SIMGateway.Remove(0);
							_gwcol[tmpSelectDCIP].SIMGateway.Add(_simcol);
							_simcol.BaseParameter.System = _gwcol[tmpSelectDCIP].SIMGateway[0].BaseParameter.System;
							_simconfig = new ucSIMConfig(_simcol, _DeviceTypeSIM, _VersionSIM, _gwcol[0]);
							// A fixed multi message keeps its old descriptions when the same Nr
							// exists in both sets. A button keeps its old description from the
							// first button with the same Taste_Number.
							for (int i = 0; i < _simcol.FixedMultiMessages.Count; i++)
							{
								j = 0;
								for (; j < OldSimCol[0].FixedMultiMessages.Count; j++)
								{
									if (_simcol.FixedMultiMessages[i].Nr == OldSimCol[0].FixedMultiMessages[j].Nr)
									{
										_simcol.FixedMultiMessages[i].Description = OldSimCol[0].FixedMultiMessages[j].Description;
										_simcol.FixedMultiMessages[i].DescriptionOff = OldSimCol[0].FixedMultiMessages[j].DescriptionOff;
									}
								}

							}
							for (int i = 0; i < _simcol.Button.Count; i++)
							{
								j = 0;
								for (; j < OldSimCol[0].Button.Count; j++)
								{
									if (_simcol.Button[i].Taste_Number.Equals(OldSimCol[0].Button[j].Taste_Number))
									{
										_simcol.Button[i].Taste_Description = OldSimCol[0].Button[j].Taste_Description;
										break;
									} 
								}
							}
						}
						this.panClientArea.Controls.Clear();
						//Aktualisierung der Variablen Bezeichnungen nach dem Einlesen 
						this.panClientArea.Controls.Add(new ucSIMConfig(_simcol, _DeviceTypeSIM, _VersionSIM, _gwcol[tmpSelectDCIP]));
						this.bSIM740 = true;
						/*Zuweisen der aktuellen Daten*/
						_selectdcip = tmpSelectDCIP;	
						// The entries are rebuilt from the SIM's address table by giveEntryCtrl,
						// which runs in SIM mode because bSIM740 was just set. Old designations
						// are copied onto new entries with the same numeric address, so 3 and 003
						// match.
						DCIPEntryCollection OldGwCol = new DCIPEntryCollection();
						foreach(DCIPEntry item in _gwcol[_selectdcip].Entries)
						{
							OldGwCol.Add(item);
						}
						if (_gwcol[tmpSelectDCIP].Entries.Count > 0)
						{
							_gwcol[tmpSelectDCIP].Entries = giveEntryCtrl(_gwcol[tmpSelectDCIP].Entries);	
						}
						for (int i = 0; i < OldGwCol.Count; i++)
						{
							for (int k = 0; k < _gwcol[_selectdcip].Entries.Count; k++)
							{
								if (Convert.ToInt64(OldGwCol[i].Address) == Convert.ToInt64(_gwcol[tmpSelectDCIP].Entries[k].Address))
								{
									_gwcol[tmpSelectDCIP].Entries[k].Designation = OldGwCol[i].Designation;	
								}
							}
						}
					} 
				_selectdcip = tmpSelectDCIP;
				}
			}
			else
			{
				MessageBox.Show(this, GetText("VarioBusReady"), GetText("Tipp"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		#endregion
		#endregion 

		#region Toolbar
		/// <summary>
		/// Methode der Toolbar (Verknüpfungen)
		/// </summary>
		private void tobMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Toolbar buttons map onto menu handlers. Store runs the quick save to the last file,
			// and Clear runs the tree delete.
			if (e.Button.Equals(tbb_New))
			{
				this.mnuMain_File_New_Click(sender,e);
			}
			else if (e.Button.Equals(tbb_NewProject))
			{
				this.mnuMain_File_NewProject_Click(sender,e);	
			}
			else if (e.Button.Equals(tbb_Clear))
			{
				this.menuDelete_Click(sender,e);
			}
			else if (e.Button.Equals(tbb_Load))
			{
				this.mnuMain_File_Load_Click(sender,e);
			}
			else if (e.Button.Equals(tbb_Store))
			{
				this.mnuMain_File_Store_0_Click(sender,e);

			}
			else if (e.Button.Equals(tbb_Transmit))
			{
				this.mnuMain_File_Transmit_Click(sender,e);
			}
			else if (e.Button.Equals(tbb_Receive))
			{
				this.mnuMain_File_Receive_Click(sender,e);
			}
		}
		#endregion

		#region TreeView Events
		private void treeProject_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			foreach (Control C in panClientArea.Controls)
			{
				C.Select();
			}
			// The selected node is highlighted and the transfer items are disabled. Each branch
			// below turns on what its view needs.
			activateTreeProject();

			panClientArea.Controls.Clear();
			tbb_Clear.Enabled = true;
			disable();
			// The view is chosen by node text. Entries, SIM 740 and SIVS nodes find their
			// gateway's index by the ID of the node tag; when no ID matches, _selectdcip ends
			// equal to Count.
			if (e.Node.Text.Equals(this.TXTENTRIES))
			{
				enable();
				tbb_Clear.Enabled = false;
				mnuMain_File_Export.Enabled = true;
				DCIPGateway g = e.Node.Tag as DCIPGateway;
				_selectdcip = 0;
				while (_selectdcip < _gwcol.Count)
				{
					if (_gwcol[_selectdcip].ID == g.ID)
					{
						break;
					}
					else
					{
						_selectdcip++;
					}
				}
				this.loadEntryCtrl(g.Entries);
				// Only the first gateway's change event is hooked, and each selection of an
				// Entries node adds one more subscription. The handler only sets a flag, so extra
				// calls give the same result.
				_gwcol[0].DCIPGatewayChanged += new System.EventHandler(frmMain_DCIPGatewayChanged);
			}
			else if (e.Node.Text.Equals("NEW"))
			{
				// A node labelled NEW rebuilds the tree and clears all change flags.
				this.loadTreeview();
				setTreeProjectHelp();
				gatewayChange_Clear();
				deselectTreeProject();
			}
			else if (e.Node.Text.Equals(TXTIOS))
			{
				enable();
				tbb_Clear.Enabled = false;
				mnuMain_File_Export.Enabled = true;
				this.panClientArea.Controls.Add(new ucInput(e.Node.Tag as DCIPIOCollection, treeProject.SelectedNode.Parent.Tag as DCIPGateway));
			}
			else if (e.Node.Text.Equals(TXTOUTPUTS))
			{
				this.panClientArea.Controls.Add(new ucOutputs(this.getDCIPIOsByGatewayName(getGatewayNameFromParentNode(e.Node))));
			}
			else if (e.Node.Text.Equals(TXTDISPLAYTEXTS))
			{
				this.panClientArea.Controls.Add(new ucDisplayTexts(this.getDCIPDisplayTextsByGatewayName(getGatewayNameFromParentNode(e.Node))));
			}
			else if (e.Node.Text.Equals(TXTSIM740))
			{
				// readStatus(130) reads the SIM's type and version when they are not cached and
				// iniaktiv is set. The SIM configuration is then built twice: once kept in
				// _simconfig and _simcol for transfers and once shown in the panel.
				enable();
				this.tbb_Clear.Enabled = false;
				this.readStatus(SIMAddress);
				DCIPGateway g = e.Node.Tag as DCIPGateway;
				this._selectdcip = 0;
				while (_selectdcip < _gwcol.Count)
				{
					if (this._gwcol[_selectdcip].ID == g.ID)
					{
						break;
					}
					else
					{
						_selectdcip++;
					}
				}
				if (this._gwcol[_selectdcip].SIMGateway.Count > 0)
				{
					this._simconfig = new Tallavel.SIM.Config.Conn.ucSIMConfig(g.SIMGateway[0], _DeviceTypeSIM, _VersionSIM, this._gwcol[0]);
					this._simcol = _simconfig.giveActData();
					mnuMain_Multi_Import.Enabled = true;
				}
				if (this._gwcol[_selectdcip].SIMGateway.Count > 0)
				{
					this.panClientArea.Controls.Add(new Tallavel.SIM.Config.Conn.ucSIMConfig(this._gwcol[_selectdcip].SIMGateway[0], _DeviceTypeSIM, _VersionSIM, this._gwcol[0]));
				}
			}
			else if (e.Node.Text.Substring(0,4).Equals("DCIP"))
			{
				if (this._gwcol.Count != 0)
				{
					// A DCIP node shows the client view and remembers the gateway name for
					// menuDelete_Click.
					this.panClientArea.Controls.Add(new ucPcClient(e.Node.Tag as DCIPGateway, treeProject.SelectedNode));
					DCIPGateway g = e.Node.Tag as DCIPGateway;
					_name = g.Name;
				}
			}
			else if (e.Node.Text.Substring(0,4).Equals("SIVS"))
			{
				this.enable();
				this.mnuMain_File_Export.Enabled = true;
				DCIPGateway g = e.Node.Tag as DCIPGateway;
				if (g != null)
				{
					_selectdcip = 0;
					while (_selectdcip < _gwcol.Count)
					{
						if (this._gwcol[_selectdcip].ID == g.ID)
						{
							break;
						}
						else
						{
							_selectdcip++;
						}
					}
					// The device is asked for type and version at the gateway's bus address, and
					// the gateway view is then built with the cached values. iniaktiv is set only
					// afterwards, so the first SIVS selection after a reset does not query the
					// bus.
					this.readStatus(this._gwcol[_selectdcip].VabusAddress);
					this.panClientArea.Controls.Add(new ucGateway(g, treeProject.SelectedNode.Text, _DeviceTypeDCIP, _VersionDCIP));
				}
				this.iniaktiv = true;
			}
			else if (e.Node.Text.Equals(GetText("Projekt")))
			{
				// The project view shows the first gateway's project data. When the node's tag is
				// a gateway, it supplies _partid.
				if (this._gwcol.Count > 0)
				{	
					panClientArea.Controls.Add(new ucProject(this._gwcol[0].Project));
				}
				DCIPGateway g = e.Node.Tag as DCIPGateway;
				if (g != null)
				{
					_partid = g.PartID;
				}
			} 
		}

		private void loadEntryCtrl(DCIPEntryCollection entries)
		{
			//prüfe ob SIM446 oder SIM7xx
			if (_gwcol.Count > 0)
			{
				// Entries under SIVS 610 belong to a DCIP 740 with a SIM. SIM mode is set,
				// frmSynchro runs, and the selected gateway's current list is shown instead of the
				// entries passed in.
				if (this.treeProject.SelectedNode.Parent.Text == "SIVS 610")
				{
					bSIM740 = true;
					//einlesen der Geräte im Bus
					this.frmSynchro();
					entries = _gwcol[_selectdcip].Entries;
				}
				else
				{	
					bSIM740 = false;
				}
			}

			//neues User Control erzeugen.
			entryselect = _gwcol[_selectdcip].EntrySelect;

			// The control gets the gateway's EntrySelect and the SIM mode flag together with the
			// entries.
			ucEntries ucEntries = new ucEntries(entries, entryselect, bSIM740,_gwcol[_selectdcip]);
			ucEntries.FirstEntryAdded += new System.EventHandler(this.uctmpentries_FirstEntryAdded);
			panClientArea.Controls.Add(ucEntries);
		}

		public DCIPEntryCollection giveEntryCtrl(DCIPEntryCollection entries)
		{
			// In SIM mode the result is built from the address table of the gateway found by
			// give_aktSIM. It holds one entry per address whose slot is set and differs from the
			// localized unknown text, and it replaces the selected gateway's entries. Outside SIM
			// mode the selected gateway's entries are returned.
			DCIPEntryCollection erg = new DCIPEntryCollection();
			// The passed collection is emptied first, so the matching loop below finds no entry
			// and each result entry is made new from the table. Callers that need old designations
			// copy them beforehand, as the SIM receive does.
			entries.Clear();
			if (bSIM740)
			{
				bool result;
				byte TempSelectDCIP = give_aktSIM();
					
          		//prüfe ob Linie gefunden wurde.
              	if (_gwcol[TempSelectDCIP].SIMGateway.Count > 0)
				{
					// Addresses run from 1 to the table length, and address j reads slot j-1.
					// Example: a table holding the software-client label, null and the
					// door-without-video label gives entry 1 with bus SCP and entry 3 with bus
					// SUS.
					for(int j=1; j < _gwcol[TempSelectDCIP].SIMGateway[0].AddressDeviceType.Length+1; j++)
					{	
						result=false;
						for (int k = 0; k < entries.Count; k++)
						{
							if (entries[k].Address != "" && j == Convert.ToInt32(entries[k].Address))
							{
								if (_gwcol[TempSelectDCIP].SIMGateway[0].AddressDeviceType[j-1].ToString() != this.GetText("unbekannt"))
								{
									entries[k].DeviceType = _gwcol[TempSelectDCIP].SIMGateway[0].AddressDeviceType[j-1].ToString();	
									if (entries[k].DeviceType.Equals(this.TXTSOFTPHONE))
									{
										entries[k].ConnectedBus = (DCIPDestination)Enum.Parse(typeof(DCIPDestination), "SCP");
									}
									else if (entries[k].DeviceType.Equals(this.TXTDOORDIGITAL) || entries[k].DeviceType.Equals(this.TXTDOORMECHANISCH) || entries[k].DeviceType.Equals(this.TXTDOORWITHOUT) || entries[k].DeviceType.Equals(this.TXTSIEDLEHT))
									{
										entries[k].ConnectedBus = (DCIPDestination)Enum.Parse(typeof(DCIPDestination), "SUS");
									}
									erg.Add(entries[k]);
									entries.Remove(k);
									result = true;
									break;
								}
								else
								{
									entries.Remove(k);
								}
							}
						}
						// An address without a matching entry gets a new one when its slot is
						// neither null nor the unknown text.
						if (! result && _gwcol[TempSelectDCIP].SIMGateway.Count > 0 && 
							_gwcol[TempSelectDCIP].SIMGateway[0].AddressDeviceType[j - 1] != null &&
							_gwcol[TempSelectDCIP].SIMGateway[0].AddressDeviceType[j-1].ToString() != this.GetText("unbekannt"))
						{
							DCIPEntry entry = new DCIPEntry();
							entry.Address = System.Convert.ToString(j);
							entry.DeviceType = _gwcol[TempSelectDCIP].SIMGateway[0].AddressDeviceType[j-1].ToString();
							if (entry.DeviceType.Equals(this.TXTSOFTPHONE))
							{
								entry.ConnectedBus = (DCIPDestination)Enum.Parse(typeof(DCIPDestination), "SCP");
							}
							else if (entry.DeviceType.Equals(this.TXTDOORDIGITAL) || entry.DeviceType.Equals(this.TXTDOORMECHANISCH) || entry.DeviceType.Equals(this.TXTDOORWITHOUT) || entry.DeviceType.Equals(this.TXTSIEDLEHT))
							{
								entry.ConnectedBus = (DCIPDestination)Enum.Parse(typeof(DCIPDestination), "SUS");
							}
							erg.Add(entry);
						}
					}
				}
				this._gwcol[_selectdcip].Entries = erg;
			}
			else
			{
				erg = _gwcol[_selectdcip].Entries;
			}
		return erg;
		}
		
		private byte give_aktSIM()
		{
			// Returns the first index whose gateway has the selected gateway's Name and has SIM
			// data, which can be the selected index itself. When none qualifies, the loop ends and
			// Count is returned.
			byte TempSelectDCIP = 0;
			for(TempSelectDCIP = 0; TempSelectDCIP < _gwcol.Count; TempSelectDCIP++)
			{
				if ((this._gwcol[TempSelectDCIP].Name == this._gwcol[_selectdcip].Name) && (this._gwcol[TempSelectDCIP].SIMGateway.Count > 0))
				{
					break;
				}
			}
			return TempSelectDCIP;
		}

		/// <summary>
		/// Empty handler, hooked to the form's Leave event and to each entries control's
		/// FirstEntryAdded event.
		/// </summary>
		private void uctmpentries_FirstEntryAdded(object sender, EventArgs e)
		{
		}
		
		private void uctmpentries_EntryLeave(object sender, EventArgs e)
		{
			// Writes the first gateway's entry device types back into its SIM address table, so
			// entry address 3 goes to slot 2. An empty list first gets one new gateway.
			if (this._gwcol.Count == 0)
			{
				_gwcol.Add(new DCIPGateway());
			}
			//prüfe ob SIM446 oder SIM7xx
			if (this._gwcol[0].SIMGateway.Count > 0)
			{
				//Adresszuordnung wird nur 1mal vger"andert.										
				for (int i = 0; i < this._gwcol[0].Entries.Count; i++)
				{
					_gwcol[0].SIMGateway[0].AddressDeviceType[System.Convert.ToInt64(_gwcol[0].Entries[i].Address)-1] = _gwcol[0].Entries[i].DeviceType;
				
				}
			}
		}
		#endregion
		#region Event Dispatch
		/*********/
		public void dcipConn1_ReadConfigurationProcessUpdate(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressChangedEventArgs e)
		{
			// Progress handlers only update an open status window and do nothing when none is set.
			if (_frmstatus != null)
			{
				_frmstatus.Percent = e.Percent;
			}
		}
		/*********/
		private void dcipConn1_ReadStatusProcessFinish(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
		{
			if (_frmstatus != null)
			{
				try
				{
					// Transmit and Receive compare this reported address after the window closes.
					// If reading it fails, the previous value stays.
					_selectGatway = e.Gateway.VabusAddress;
				}
				catch
				{
				}
				_frmstatus.Close();
			}
		}
		/*********/
		private void dcipConn1_ReadStatusProcessFinishInfoDCIP_0(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
		{
			// The InfoDCIP events deliver type and version for the address queried by readStatus.
			// An address with the bits of 208 set, for example 209 (209 & 208 = 208), fills the
			// DCIP cache. 130 (130 & 208 = 128) fills the SIM cache, and any other address closes
			// the status window.
			if ((e.Gateway.objVabusAddress & 208) == 208 )
			{
				_DeviceTypeDCIP = e.Gateway.DeviceType;
			}
			else if (e.Gateway.objVabusAddress == SIMAddress )
			{
				_DeviceTypeSIM = e.Gateway.DeviceType;
			}
			else
			{
				_frmstatus.Close();
			}
		}

		private void dcipConn1_ReadStatusProcessFinishInfoDCIP_1(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
		{
			if ((e.Gateway.objVabusAddress & 208) == 208 )
			{
				_VersionDCIP = e.Gateway.Version;
			}

			else if (e.Gateway.objVabusAddress == SIMAddress )
			{
				_VersionSIM = e.Gateway.Version;
			}

			else
			{
				_frmstatus.Close();
			}
		}

		/*********/
		private void dcipConn1_ReadConfigurationProcessFinish(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
		{
			// The read gateway is appended. Receive then looks for it at the end of the list and
			// merges it into the selected gateway.
			this._gwcol.Add(e.Gateway);

			_frmstatus.Close();
		}

		/*********/
		private void dcipConn1_WriteConfigurationProcessUpdate(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressChangedEventArgs e)
		{
			if (_frmstatus != null)
			{
				_frmstatus.Percent = e.Percent;
			}
		}

		/*********/
		private void dcipConn1_WriteConfigurationProcessFinish(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
		{
			// Closing the window ends the ShowDialog call in Transmit.
			_frmstatus.Close();
		}

		/*********/
		private void dcipConn1_DeleteMemoryProcessFinish(object sender, Tallavel.DCIP.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
		{
			_frmstatus.Close();
		}

		/*********/
		private void simConn1_ReadConfigurationProcessUpdate(object sender, Tallavel.SIM.Config.Conn.Interfaces.ProgressChangedEventArgs e)
		{
			if (_frmstatus != null)
			{
				_frmstatus.Percent = e.Percent;
			}
		}

		/*********/
		private void simConn1_ReadConfigurationProcessFinish(object sender, Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
		{
			if (_frmstatus != null)
			{
				// The read SIM data replaces _simcol before the status window is closed.
				_simcol=e.SIMGateway;
				if (_frmstatus.Enabled.Equals(true))
				{
					_frmstatus.Close();
				}						
			}
		}

		/*********/
		private void simConn1_ReadStatusProcessFinish(object sender, Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
		{
			if (_frmstatus != null)
			{
				if (e.SIMGateway != null)
				{
					// The SIM's own address is stored for the address check in Transmit and
					// Receive.
					_selectGatway = e.SIMGateway.BaseParameter.SimAdress;
				}
				_frmstatus.Close();
			}
			else  //Abbrechen des Surveyors
			{
				// With no status window open, the thread raising the event is aborted.
				System.Threading.Thread.CurrentThread.Abort();
			}
			
		}

		/*********/		
		private void simConn1_ReadStatusProcessFinishInfo_0(object sender, Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
		{
			// Fill the SIM type and version caches used by readStatus, the store handlers and the
			// SIM view.
			_DeviceTypeSIM = e.SIMGateway.BaseParameter.DeviceType;
		}
		private void simConn1_ReadStatusProcessFinishInfo_1(object sender, Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
		{
			_VersionSIM = e.SIMGateway.BaseParameter.Version;
		}

		/*********/
		private void simConn1_WriteConfigurationProcessFinish(object sender, Tallavel.SIM.Config.Conn.Interfaces.ProgressFinishedEventArgs e)
		{
			if (_frmstatus != null)
			{
				_frmstatus.Close();
			}	
		}
		#endregion

		#region Menu Options

		/// <summary>
		/// Com-Port Auswählen Form für den Lokalen verwaltet-Modus.
		/// </summary>
		public class frmCom : System.Windows.Forms.Form
		{
			private AppConfig				_appconfig;
			private System.Windows.Forms.Label lblComPort;
			private System.Windows.Forms.ComboBox cmbComPort;
			private System.ComponentModel.Container components = null;
			private System.Windows.Forms.Button cmbSave;
			private System.Windows.Forms.Button cmbExit;

			/// <summary>
			/// frmCom creates its own frmMain and uses it only to call GetText for its labels. That
			/// instance runs the whole frmMain constructor, including loading appconfig.xml and the
			/// gateways.
			/// </summary>
			private frmMain _frmMain;

			public frmCom(AppConfig appconfig)
			{
				// The frmMain is created before InitializeComponent because the designer code
				// reads the label and button texts from it.
				_frmMain = new frmMain();
				InitializeComponent();
				_appconfig = appconfig;
				initForm();
			}
			protected override void Dispose( bool disposing )
			{
				if( disposing )
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}
			#region Designer code
			private void InitializeComponent()
			{
				this.lblComPort = new System.Windows.Forms.Label();
				this.cmbComPort = new System.Windows.Forms.ComboBox();
				this.cmbSave = new System.Windows.Forms.Button();
				this.cmbExit = new System.Windows.Forms.Button();
				this.SuspendLayout();
				// 
				// lblComPort
				// 
				this.lblComPort.Location = new System.Drawing.Point(16, 24);
				this.lblComPort.Name = "lblComPort";
				this.lblComPort.Size = new System.Drawing.Size(184, 21);
				this.lblComPort.TabIndex = 0;
				this.lblComPort.Text = _frmMain.GetText("frmCom_00");  //Aktuell Verwendeten COM-Port auswählen:
				this.lblComPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// cmbComPort
				// 
				this.cmbComPort.Location = new System.Drawing.Point(232, 24);
				this.cmbComPort.Name = "cmbComPort";
				this.cmbComPort.RightToLeft = System.Windows.Forms.RightToLeft.No;
				this.cmbComPort.Size = new System.Drawing.Size(56, 21);
				this.cmbComPort.TabIndex = 1;
				this.cmbComPort.Text = "1";
				// 
				// cmbSave
				// 
				this.cmbSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.cmbSave.Location = new System.Drawing.Point(32, 88);
				this.cmbSave.Name = "cmbSave";
				this.cmbSave.Size = new System.Drawing.Size(104, 24);
				this.cmbSave.TabIndex = 2;
				this.cmbSave.Text = _frmMain.GetText("frmCom_01"); //OK";
				this.cmbSave.Click += new System.EventHandler(this.cmbOk_Click);
				// 
				// cmbExit
				// 
				this.cmbExit.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.cmbExit.Location = new System.Drawing.Point(192, 88);
				this.cmbExit.Name = "cmbExit";
				this.cmbExit.Size = new System.Drawing.Size(104, 24);
				this.cmbExit.TabIndex = 3;
				this.cmbExit.Text = _frmMain.GetText("frmCom_02"); //Abbrechen";
				this.cmbExit.Click += new System.EventHandler(this.cmbExit_Click);
				// 
				// frmCom
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(330, 127);
				this.Controls.Add(this.cmbExit);
				this.Controls.Add(this.cmbSave);
				this.Controls.Add(this.cmbComPort);
				this.Controls.Add(this.lblComPort);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "frmCom";
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				this.Text = "RS 232 COM- Port";
				this.Load += new System.EventHandler(this.frmCom_Load);
				this.ResumeLayout(false);

			}
			#endregion

			private void initForm()
			{
				// Each port name is reduced to its digits, so COM3 gives 3. A number already in
				// the list is skipped, and the others are added as integers.
				string[] allPorts = System.IO.Ports.SerialPort.GetPortNames();
				char[] test;
				string value;

				foreach(string port in allPorts)
				{
					test = port.ToCharArray();
					value = string.Empty;
					foreach (char c in test)
					{
						if (Microsoft.VisualBasic.Information.IsNumeric(c))
						{
							value += c.ToString();
						}
					}
					for (int i = 0; i < cmbComPort.Items.Count; i++)
					{
						if (cmbComPort.Items[i].ToString() == value)
						{
							value = null;
							break;
						}
					}
					if (value != null)   
					{
						cmbComPort.Items.Add(Convert.ToInt32(value));
					}
				}
			}

			private void frmCom_Load(object sender, System.EventArgs e)
			{
				// The combo box shows the configured port when the dialog opens.
				cmbComPort.Text = _appconfig.ComPort.ToString();
			}

			private void cmbOk_Click(object sender, System.EventArgs e)
			{
				// The typed or chosen text is parsed as a byte and written into the AppConfig
				// object shared with frmMain. Cancelling leaves it unchanged.
				_appconfig.ComPort = byte.Parse(this.cmbComPort.Text);
				this.Close();
			}

			private void cmbExit_Click(object sender, System.EventArgs e)
			{
				this.Close();
			}
		}

		private void mnuMain_Extras_ComPort_Click(object sender, System.EventArgs e)
		{
			// frmCom changes the AppConfig object passed to it, so SaveConfig stores the new port;
			// after a cancel it stores the unchanged values.
			frmCom _frmCom = new frmCom(_appconfig);
			_frmCom.ShowDialog(this);
			SaveConfig();
		}

		public void setTreeViewGateway (string Name, TreeNode actNode)
		{
			loadTreeview();
			this.treeProject.SelectedNode = actNode;
			this.treeProject.SelectedNode.Text = Name;
		}

		private void mnuMain_Hex_Click(object sender, System.EventArgs e)
		{
			//when mnuMain_Hex gets Click, toggle checked status
			mnuMain_HexDez.Checked = !mnuMain_HexDez.Checked;
		}

		private void mnuMain_Multi_Import_Click(object sender, System.EventArgs e)
		{
			if (doNotVario == false)
			{
				// Runs only while the bus is free. The dialog works on _simcol, after which a new
				// ucSIMConfig updates the list view and the panel shows the result.
				frmMultiDeviceList multilist = new frmMultiDeviceList(this._simcol, Convert.ToString(_appconfig.ComPort), _gwcol[0], _appconfig.Language);
				multilist.ShowDialog(this);
				_simconfig = new Tallavel.SIM.Config.Conn.ucSIMConfig(_simcol, _DeviceTypeSIM, _VersionSIM, _gwcol[0]);
				_simcol = _simconfig.UpdateListView();
				this.panClientArea.Controls.Clear();
				this.panClientArea.Controls.Add(new Tallavel.SIM.Config.Conn.ucSIMConfig(_simcol, _DeviceTypeSIM, _VersionSIM, _gwcol[0]));
			}
			else
			{
				MessageBox.Show(this, GetText("VarioBusReady"), GetText("TextRecive_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

		}
		#endregion

		#region andere Methoden
		private void mnuMain_File_Export_Click(object sender, System.EventArgs e)
		{
			frmExport frmExport = new frmExport(this._gwcol[this._selectdcip],this._gwcol[this._selectdcip].Entries);	
			frmExport.ShowDialog(this);
		}

		private void enable()
		{
			// enable turns on only the transfer items. disable also turns off export, multi import
			// and rename, which the views turn back on as they need them.
			tbb_Transmit.Enabled = true;
			tbb_Receive.Enabled = true;
			mnuMain_File_Receive.Enabled = true;
			mnuMain_File_Transmit.Enabled = true;
		}

		private void disable()
		{
			tbb_Transmit.Enabled = false;
			tbb_Receive.Enabled = false;
			mnuMain_File_Receive.Enabled = false;
			mnuMain_File_Transmit.Enabled = false;
			mnuMain_Multi_Import.Enabled = false;
			mnuMain_File_Export.Enabled = false;
			mnuMain_File_Rename.Enabled = false;
		}

		private void treeProject_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// select the node that was right-clicked
			treeProject.SelectedNode = treeProject.GetNodeAt(e.X, e.Y);

			// decide whether to display the context menu.
			if (e.Button == MouseButtons.Right)
			{
				// Update the context menu. Enable or disable menu
				// items selectively.
				if (this.treeProject.SelectedNode != null)
				{
					// The three add items are enabled again, and delete and activate are disabled.
					// The branches below then show one of items 0 to 2 for the node type and
					// enable delete where it applies.
					this.UpdateTreeMenu();
					this.treeProject.SelectedNode = treeProject.GetNodeAt(e.X, e.Y);
					if (this.treeProject.SelectedNode.Text.Equals(GetText("Projekt")))
					{
						this.TreeMenu.MenuItems[0].Visible=true;
						this.TreeMenu.MenuItems[1].Visible=false;
						this.TreeMenu.MenuItems[2].Visible=false;
						this.menuDelete.Enabled = true;
					}
					else if (this.treeProject.SelectedNode.Text.Substring(0,4).Equals(GetText("Anlage").Substring(0,4)))
					{
						// A part node is labelled with the localized Anlage text, a space and the
						// part name. Its gateway is found by rebuilding that label for each
						// gateway, and _selectdcip ends at Count when none matches.
						string _literal = GetText("Anlage") + " ";
						_selectdcip = 0;
						while (_selectdcip < _gwcol.Count)
						{
							if (_literal + _gwcol[_selectdcip].PartName == this.treeProject.SelectedNode.Text)
							{
								break;
							}
							else
							{
								_selectdcip++;
							}
						}
						this.ExportFile.Enabled = false;
						this.TreeMenu.MenuItems[0].Visible=false;
						this.TreeMenu.MenuItems[1].Visible=true;
						this.TreeMenu.MenuItems[2].Visible=false;
						this.menuDelete.Enabled = true;
						this.menuEditName.Enabled = true;

					}
					else if (this.treeProject.SelectedNode.Text.Substring(0,4).Equals("DCIP"))
					{
						// A DCIP node text is DCIP 600 or DCIP 740, a space and the name, so its
						// first 9 characters are the prefix. The gateway must match both that name
						// and the part label of the parent node. Example: DCIP 600 Haus1 under the
						// label for part Nord matches Name Haus1 with PartName Nord.
						string _literal = this.treeProject.SelectedNode.Text.Substring(0,9); 
						_selectdcip = 0;
						while (_selectdcip < _gwcol.Count)
						{
							if ((_literal + _gwcol[_selectdcip].Name == this.treeProject.SelectedNode.Text) && ( GetText("Anlage") + " " + _gwcol[_selectdcip].PartName == this.treeProject.SelectedNode.Parent.Text))
							{
								break;
							}
							else
							{
								_selectdcip++;
							}
						}
						this.TreeMenu.MenuItems[0].Visible=false;
						this.TreeMenu.MenuItems[1].Visible=false;
						this.TreeMenu.MenuItems[2].Visible=true;
						this.menuDelete.Enabled = true;
						this.ExportFile.Enabled = false;
						if (this.treeProject.SelectedNode.Text.Substring(0, 8) == "DCIP 740")
						{
							// A DCIP 740 node gets none of the three add items.
							for (int i = 0; i < 3; i++)
							{
								this.TreeMenu.MenuItems[i].Enabled = false;
							}
						}
					}
					else if (this.treeProject.SelectedNode.Text.Equals(TXTENTRIES) || this.treeProject.SelectedNode.Text.Equals(TXTIOS))
					{
						// Entries and Inputs nodes allow export only.
						this.ExportFile.Enabled = true;
						this.mnuMain_File_Export.Enabled = true;
						this.TreeMenu.MenuItems[0].Enabled = false;
						this.TreeMenu.MenuItems[1].Enabled = false;
						this.TreeMenu.MenuItems[2].Enabled = false;
					}
					else
					{
						for (int i = 0; i < 3; i++)
						{
							this.TreeMenu.MenuItems[i].Enabled = false;
							this.TreeMenu.MenuItems[i].Visible = true;
							this.ExportFile.Enabled = false;
						}
					}
					// SIVS nodes can be deleted, exported and activated. SIM 740 nodes can be
					// activated but not exported or cleared.
					if (this.treeProject.SelectedNode.Text.Substring(0,4).Equals("SIVS"))
					{
						this.menuDelete.Enabled = true;
						this.menuActivate.Enabled = true;
						ExportFile.Enabled = true;
					}
					if (this.treeProject.SelectedNode.Text.Equals(TXTSIM740))
					{
						this.menuActivate.Enabled = true;
						this.tbb_Clear.Enabled = false;
						this.ExportFile.Enabled = false;
					}
					this.TreeMenu.Show(this, new Point(e.X, e.Y));
				}						
			}
			// activate menu in Treeview
			else
			{
				if (this.treeProject.SelectedNode != null)
				{
					// A left click on a part node enables rename and sets _selectdcip to the first
					// gateway of that part.
					if (this.treeProject.SelectedNode.Text.Substring(0,4).Equals(GetText("Anlage").Substring(0,4)))
					{
						mnuMain_File_Rename.Enabled = true;
						string _literal = GetText("Anlage") + " ";
						_selectdcip = 0;
						while (_selectdcip < _gwcol.Count)
						{
							if (_literal + _gwcol[_selectdcip].PartName == this.treeProject.SelectedNode.Text)
							{
								break;
							}
							else
							{
								_selectdcip++;
							}
						}
					}
				}
			}
			this.setTreeProjectHelp();
		}


		/// <summary>
		/// Gerät hinzufügen.
		/// </summary>
		/// <param name="sDevice">DCIP 600 / DCIP 740  - Art des DCIPS</param>
		private void addDevice(string sDevice, bool NewDevice)
		{
			// Shows frmCreateObject and applies its results to _gwcol[_selectdcip]. With NewDevice
			// the part already exists, so the part-name box is disabled while the dialog runs and
			// the part name is kept; otherwise a part name used by another gateway is numbered.
			// Result 1 adds a SIM and DCIP 740 nodes, result 2 adds DCIP 600 nodes, and any other
			// result adds no nodes.
			_frmObject = new frmCreateObject();
			if (NewDevice.Equals(true))
			{
				_frmObject.textBox1.Enabled = false;
			}
			_frmObject.Text = sDevice;
			string mySelectedNodeText = this.treeProject.SelectedNode.Text;
			// Without a part name, the dialog is prefilled with the selected node text after its
			// seventh character, or with Neu for a text of six characters or fewer.
			if (_gwcol[_selectdcip].PartName == "")
			{
				if (mySelectedNodeText.Length > 6 )
				{
					_frmObject.textBox1.Text = mySelectedNodeText.Substring(7,mySelectedNodeText.Length-7);
				}
				else
				{
					_frmObject.textBox1.Text = "Neu";
				}
			}
			else
			{
				_frmObject.textBox1.Text = _gwcol[_selectdcip].PartName;
			}

			byte gatewayType = _frmObject.give_Gateway();
			_frmObject.textBox1.Enabled = true;
			if (this.treeProject.SelectedNode != null)
			{
				// The change flag is set on the first gateway, which frmMain_Closing reads to
				// decide whether to store.
				_gwcol[0].GatwayChanged = true;
				string name = "";
				mySelectedNodeText = _frmObject.give_ObjName();
				// The part name entered also becomes the last file name.
				_appconfig.LastFilename = mySelectedNodeText;
				name = _frmObject.give_ObjName();
				int length = mySelectedNodeText.Length;
				int j = 0;
				// When a new part gets the name of an existing part, "(1)" is appended, and the number
				// rises until the name is unused. For example, "Haus" gives "Haus(1)", or "Haus(2)" if
				// "Haus(1)" also exists. A new DCIP keeps the name of the part it is added to.
				for (int i = 0; !NewDevice && i < _gwcol.Count; i++)
				{
					if (_gwcol[i].PartName != "" && _gwcol[i].PartName.Length == length && _gwcol[i].PartName.Substring(0,length) == mySelectedNodeText.Substring(0,length))
					{
						j++;
						mySelectedNodeText = name + "(" + j.ToString() + ")";
						j = 0;
						i = _gwcol.Count;
						for (int k = 0; k < _gwcol.Count; k++)
						{					
							if (_gwcol[k].PartName == mySelectedNodeText)
							{
								j++;
								mySelectedNodeText = name + "(" + j.ToString() + ")";
								k = 0;
							}
						}
					}
				}
				_gwcol[_selectdcip].Name = _frmObject.give_DCIPName();
				_gwcol[_selectdcip].PartName = mySelectedNodeText;

				//Anlegen einer SIM-Datei.
				if (gatewayType == 1)
				{
					// Result 1 adds an empty SIM gateway. Later code tells a DCIP 740 from a DCIP
					// 600 by whether that list has an element.
					_gwcol[_selectdcip].SIMGateway.Add(new SIMGateway());
					addNodeDCIP740(mySelectedNodeText,_frmObject.give_DCIPName(), NewDevice);
					
				}
				else if(gatewayType == 2)
				{
					addNodeDCIP600(mySelectedNodeText,_frmObject.give_DCIPName(), NewDevice);
				}				
			}
		}
		/// <summary>
		/// Setze Nodes für DCIP-740
		/// </summary>
		/// <param name="sObjekt">Anlagenname</param>
		/// <param name="sDCIP">Teilnehmername</param>
		/// <param name="NewDevice">Hinzufügen oder Create</param>
		private void addNodeDCIP740(string sObjekt, string sDCIP, bool NewDevice)
		{
			//Anlagenbezeichnung wird nicht neu erstellt
			if (NewDevice.Equals(false))
			{
				// With NewDevice false, a part node is added under the selection and kept in
				// nodePart. The DCIP node is kept in nodeGateway. Below it come the SIM 740 node
				// and a SIVS 610 node with an Entries child, tagged with _gwcol[_selectdcip].
				this.AddChildNode(GetText("Anlage") + " " + sObjekt);
				this.nodePart = this.treeProject.SelectedNode;
				this.treeProject.SelectedNode.Tag = _gwcol[_selectdcip];
			}
			this.AddChildNode("DCIP 740 " + sDCIP);
			this.nodeGateway = this.treeProject.SelectedNode;	
			AddChildNode(TXTSIM740);

			// SIM 740 is the DCIP node's first child, so PrevVisibleNode moves the selection back
			// to the DCIP node and SIVS 610 becomes a sibling of SIM 740.
			this.treeProject.SelectedNode = this.treeProject.SelectedNode.PrevVisibleNode;
			AddChildNode("SIVS 610");
			// AddChildNode tags only Entries, Inputs, DCIP and SIM 740 nodes, so the SIVS tag is
			// set here.
			this.treeProject.SelectedNode.Tag = _gwcol[_selectdcip];
			AddChildNode(GetText("Einträge"));
			// The selection goes back to the top node so the next add starts from the root.
			this.treeProject.SelectedNode = this.treeProject.TopNode;
		}

		/// <summary>
		/// Setze Nodes für DCIP-600
		/// </summary>
		/// <param name="sObjekt">Anlagenname</param>
		/// <param name="sDCIP">Teilnehmername</param>
		/// <param name="NewDevice">Hinzufügen oder Create</param>
		private void addNodeDCIP600(string sObjekt, string sDCIP, bool NewDevice)
		{
			//Anlagenbezeichnung wird nicht neu erstellt
			if (NewDevice.Equals(false))
			{
				// Same shape for a DCIP 600: the DCIP node, SIVS 600 below it, and Entries and
				// Inputs below the SIVS node.
				this.AddChildNode(GetText("Anlage") + " " + sObjekt);
				this.nodePart = this.treeProject.SelectedNode;
				this.treeProject.SelectedNode.Tag = _gwcol[_selectdcip];
			}
			this.AddChildNode("DCIP 600 " + sDCIP);
			this.nodeGateway = this.treeProject.SelectedNode;	
			AddChildNode("SIVS 600");
			this.treeProject.SelectedNode.Tag = _gwcol[_selectdcip];
			AddChildNode(GetText("Einträge"));
			// Entries is the SIVS node's first child, so PrevVisibleNode returns to the SIVS node
			// and Inputs is added under it too.
			this.treeProject.SelectedNode = this.treeProject.SelectedNode.PrevVisibleNode;
			AddChildNode(GetText("Eingänge"));
			this.treeProject.SelectedNode = this.treeProject.TopNode;
		}

		private void addRootProjekt()
		{
			//rootnode
			MyTreeNode rootNode = new MyTreeNode();
			// Root node with Root and ID -1. AddChildNode copies Root from the top node into each
			// new node.
			rootNode.Text = GetText("Projekt");
			rootNode.Description = "Root Node";
			rootNode.Root = -1;
			rootNode.ID = -1;
			rootNode.ForeColor =  System.Drawing.Color.Black;
			treeProject.Nodes.Add(rootNode);
			treeProject.SelectedNode = treeProject.TopNode;
		}

		/// <summary>
		/// Diese Methode wird nur benötigt, wenn der Node.Rootnode nicht vorhanden ist.
		/// </summary>
		private void addRootNode()
		{
			//rootnode
			MyTreeNode rootNode = new MyTreeNode();
			rootNode.Text = GetText("Projekt");
			rootNode.Description = "Root Node";
			rootNode.Root = -1;
			rootNode.ID = -1;
			rootNode.ForeColor =  System.Drawing.Color.Black;
			treeProject.Nodes.Add(rootNode);
			treeProject.SelectedNode = treeProject.TopNode;
			// Unlike addRootProjekt, which loadTreeview uses for rebuilds, addRootNode also opens
			// the dialog for the first part.
			addDevice(GetText("Neue Anlage"),false);
		}

		private void contextMenu0_Click(object sender, System.EventArgs e)
		{
			// New gateway with the same defaults as mnuMain_File_New_Click, added with a new part
			// under the selected node.
			_gwcol.Add(new DCIPGateway());
			int i = _gwcol.Count;
			_gwcol[i - 1].Address = "0xFFD1";
			_gwcol[i - 1].Name = "DCIP1";
			_gwcol[i-1].VabusAddress = 1;				
			_gwcol[i-1].VabusAddress += 208;
			_selectdcip = Convert.ToByte(i-1);
			this.addDevice(GetText("Neue Anlage"),false);
			this.iniaktiv = false;
		}
 

		private void contextMenu1_Click(object sender, System.EventArgs e)
		{
			/*Einlesen der aktuellen PartID und des Anlagennamens*/
			int myPartID = 0;
			// The current gateway's part is copied to the new gateway. addDevice runs with
			// NewDevice true, so no part node is created and the part name is kept.
			string myPartName = "";
			if (_gwcol.Count > 0)
			{
				myPartID = _gwcol[_selectdcip].PartID;
				myPartName = _gwcol[_selectdcip].PartName;
			}

			_gwcol.Add(new DCIPGateway());
			int i = _gwcol.Count;
			_gwcol[i - 1].Address = "0xFFD1";
			_gwcol[i - 1].Name = "DCIP1";
			_gwcol[i-1].VabusAddress = 1;				
			_gwcol[i-1].VabusAddress += 208;
			_selectdcip = Convert.ToByte(i-1);
            _gwcol[_selectdcip].PartID = myPartID;
			_gwcol[_selectdcip].PartName = myPartName;
			this.addDevice(GetText("Neues DCIP"),true);
		}

		private void contextMenu2_Click(object sender, System.EventArgs e)
		{
			/*Einlesen der aktuellen PartID und des Anlagennamens*/
			int myPartID = _gwcol[_selectdcip].PartID;
			string myPartName = _gwcol[_selectdcip].PartName;
			// Adds a SIVS to the selected DCIP. The number from Utility.SelectGateway is raised by
			// one and used for both addresses: a returned 1 becomes 2, giving Address 0xFFD2 and
			// bus address 2 + 208 = 210.
			_utility = new Utility();
			byte number = _utility.SelectGateway(_gwcol, _selectdcip);
			int snr = _gwcol.Count;
			//dcip soll noch nicht eingetragen werden
			if (_gwcol[_selectdcip].Address.Equals(""))
			{
				// A gateway whose address was emptied when its SIVS 610 was deleted is reused in
				// place with number 1, so it gets 0xFFD1 and 209 again. Otherwise a new gateway is
				// appended.
				number = 0;
				snr = _selectdcip;
			}
			else
			{
				_gwcol.Add(new DCIPGateway());
			}
			number+=1;
			_gwcol[snr].VabusAddress = number;
			_gwcol[snr].Address = "0xFFD"+ number;
			_gwcol[snr].Name = _gwcol[_selectdcip].Name;
			_gwcol[snr].VabusAddress += 208;
			_gwcol[snr].PartID = myPartID;
			_gwcol[snr].PartName = myPartName;					
			_selectdcip = Convert.ToByte(snr);
			// The SIVS type follows the selected DCIP node's text. DCIP 6 gives SIVS 600 with
			// Entries and Inputs; any other text gives SIVS 610 with Entries.
			if (this.treeProject.SelectedNode.Text.Substring(0,6).Equals("DCIP 6"))
			{
				AddChildNode("SIVS 600");
				this.treeProject.SelectedNode.Tag =  _gwcol[_selectdcip];
				AddChildNode(GetText("Einträge"));
				this.treeProject.SelectedNode = this.treeProject.SelectedNode.PrevVisibleNode;
				AddChildNode(GetText("Eingänge"));
			}
			else
			{
				AddChildNode("SIVS 610");
				this.treeProject.SelectedNode.Tag =  _gwcol[_selectdcip];
				AddChildNode(GetText("Einträge"));
			}
			this._gwcol[_selectdcip].PartID = myPartID;
			this._gwcol[_selectdcip].PartName = myPartName;

		}

		/// <summary>
		/// fügt Unternode zur Baumstruktur hinzu
		/// </summary>
		/// <param name="_sGateway">Text des ChildNodes</param>
		private void AddChildNode(string _sGateway)
		{
			// Adds a MyTreeNode under the selected node, expands that node and selects the new
			// one, which lets callers chain adds down the tree. Entries, DCIP and SIM 740 nodes
			// are tagged with the selected gateway, and Inputs with its IO list.
			MyTreeNode treeNode = new MyTreeNode();
			treeNode.ForeColor = System.Drawing.Color.Black;

			treeNode.Text = _sGateway;
			if (_sGateway.Equals(GetText("Einträge")))
			{
				treeNode.Tag = _gwcol[_selectdcip];
			}
			else if (_sGateway.Equals(GetText("Eingänge")))
			{
				treeNode.Tag = _gwcol[_selectdcip].IOs;
			}
			else if (_sGateway.Substring(0,4).Equals("DCIP"))
			{
				treeNode.Tag = _gwcol[_selectdcip];
			}
			else if (_sGateway.Equals(TXTSIM740))
			{
				treeNode.Tag = _gwcol[_selectdcip];
			}
			try
			{
				// The top node is a MyTreeNode when built by addRootProjekt or addRootNode. The
				// plain TreeNode from loadGateways fails the cast, and the new node gets 0xFFFFFF
				// instead.
				treeNode.Root = ((MyTreeNode)this.treeProject.TopNode).Root;
			}
			catch 
			{
				//setze Root auf weiß
				treeNode.Root = 0xFFFFFF;
			}
			this.treeProject.SelectedNode.Nodes.Add(treeNode);
			this.treeProject.SelectedNode.Expand();
			this.treeProject.SelectedNode = treeNode;
		}

		private void UpdateTreeMenu()
		{
			for (int i = 0; i < 3; i++)
			{
				TreeMenu.MenuItems[i].Enabled = true; 
			}
			this.menuEditName.Enabled = false;
			// check whether the selected node exists and disable/enable
			// menu items. In this sample, some items are always enabled.
			if (this.treeProject.SelectedNode == null)
			{
				// With no node selected, delete, new device and the separator are hidden.
				this.menuDelete.Visible = false;
				this.menuNewDevice.Visible = false;
				this.menuSepA.Visible = false;
				return;
			}
			this.menuNewDevice.Visible = true;
			this.menuSepA.Visible = true;	
			this.menuActivate.Enabled = false;
			this.menuDelete.Enabled = false;
		}


		private void menuDelete_Click(object sender, System.EventArgs e)
		{
			if (this.treeProject.SelectedNode != null)
			{
				//Delete the node?
				string message = GetText("Delete");
				DialogResult result = MessageBox.Show(this, message, "Tree", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				if (result == DialogResult.OK)
				{
					// The parent takes the selection of the removed node: under Mono the tree still
					// tracks the mouse-down that opened the context menu and fails on the next mouse
					// move when no node is selected.
					TreeNode parent = this.treeProject.SelectedNode.Parent;
					// The project node clears everything, and the last file name is emptied after
					// ClearAll.
					if (this.treeProject.SelectedNode.Text.Equals(GetText("Projekt")))
					{
						this._gwcol.Clear();
						this.mnuMain_File_ClearAll_Click(null, null);
						_appconfig.LastFilename = "";
					}
					else if (this.treeProject.SelectedNode.Text.Equals("SIVS 610"))
					{
						// Deleting SIVS 610 removes a gateway without SIM data. A gateway with SIM
						// data stays but loses its entries, IOs and address, and
						// contextMenu2_Click later reuses it because its address is empty.
						if (_gwcol[_selectdcip].SIMGateway.Count.Equals(0))
						{
							_gwcol.RemoveAt(_selectdcip);
						}
						else
						{
							_gwcol[_selectdcip].Entries.Clear();
							_gwcol[_selectdcip].IOs.Clear();
							_gwcol[_selectdcip].Address = "";
						}
						this.treeProject.SelectedNode.Remove();
					}
					else if (this.treeProject.SelectedNode.Text.Substring(0,4).Equals("DCIP"))
					{
						// Removes every gateway with the name saved when the DCIP node was
						// selected. The index advances only past kept gateways, so names A, B, A
						// with _name A remove index 0, skip B, and then remove the A now at index
						// 1.
						int i = _gwcol.Count;
						_selectdcip = 0;
						for (int j = 0; j < i; j++)
						{
							//prüfung des Gatewaynames
							if (_gwcol[_selectdcip].Name == this._name)
							{
								_gwcol.RemoveAt(_selectdcip);
							}
							else
							{
								_selectdcip++;
							}
						}
						this.treeProject.SelectedNode.Remove();
					}
					else if (this.treeProject.SelectedNode.Text.Substring(0,4).Equals(GetText("Anlage").Substring(0,4)))
					{
						// A part node removes, in the same way, every gateway whose PartID matches
						// the part node's tag.
						this._partid = ((DCIPGateway)this.treeProject.SelectedNode.Tag).PartID;
						int i = _gwcol.Count;
						_selectdcip = 0;
						for (int j = 0; j < i; j++)
						{
							//prüfung der Projektnummer
							if (_gwcol[_selectdcip].PartID == this._partid)
							{
								_gwcol.RemoveAt(_selectdcip);
							}
							else
							{
								_selectdcip++;
							}
						}
						this.treeProject.SelectedNode.Remove();
					}
					else
					{
						// Any other node removes the gateway at _selectdcip.
						if (_gwcol.Count > 0)
						{
							_gwcol.RemoveAt(_selectdcip);
							this.treeProject.SelectedNode.Remove();
						}
						else
						{
							this.treeProject.SelectedNode.Remove();
						}
					}
					// The selection stays on a gateway that is left: the loops above end at Count.
					if (_selectdcip >= _gwcol.Count)
					{
						_selectdcip = 0;
					}
					if (parent != null && parent.TreeView != null)
					{
						this.treeProject.SelectedNode = parent;
					}
				}
			}
		}

		/// <summary>
		/// SIM aktivieren und abfragen
		/// </summary>
		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			_simconn.SetSerialPort(Convert.ToByte(_appconfig.ComPort));
			_simconn.GetCurrentSIMInfo();
		}


		private void mnuMain_File_Store_0_Click(object sender, System.EventArgs e)
		{
			// Quick save. Without a last file name it falls back to the Store dialog; otherwise
			// cached device info goes into the selected gateway and the list is written to the
			// last file without asking.
			if (_appconfig.LastFilename.Equals(""))
			{
				this.mnuMain_File_Store_Click(null, null);
			}
			else
			{      
				saveFileDialog1.FileName = _appconfig.LastFilename;
				if (_DeviceTypeDCIP != "" && _gwcol.Count > 0)
				{
					_gwcol[_selectdcip].DeviceType = _DeviceTypeDCIP;
				}
				if (_VersionDCIP != "" && _gwcol.Count > 0)
				{
					_gwcol[_selectdcip].Version = _VersionDCIP;
				}
				if (_gwcol.Count > 0 && _gwcol[_selectdcip].SIMGateway.Count > 0)
				{
					if (_DeviceTypeSIM != "")
					{
						_gwcol[_selectdcip].SIMGateway[0].BaseParameter.DeviceType = _DeviceTypeSIM;
					}
					if (_VersionSIM != "")
					{
						_gwcol[_selectdcip].SIMGateway[0].BaseParameter.Version = _VersionSIM;
					}
				}

				_dalgw.StoreAllGatewaysByFileName(this._gwcol, saveFileDialog1.FileName);
			}
		}
		/// <summary>
		/// Gerätetyp und Version auslesen
		/// </summary>
		private void menuItem11_Click(object sender, System.EventArgs e)
		{
			if (doNotVario == false)
			{
				// The cache for the node's device is cleared first because readStatus returns
				// early when type and version are both set. The view is then rebuilt with whatever
				// the read left in the cache.
				if (this.treeProject.SelectedNode.Text.Equals(TXTSIM740))
				{
					this._DeviceTypeSIM = "";
					this._VersionSIM = "";
					this.readStatus(SIMAddress);
					this.panClientArea.Controls.Clear();
					this.panClientArea.Controls.Add(new ucSIMConfig(_simcol, _DeviceTypeSIM, _VersionSIM, _gwcol[_selectdcip]));
				}
				else if (this.treeProject.SelectedNode.Text.Substring(0,4).Equals("SIVS"))
				{
					this._DeviceTypeDCIP = "";
					this._VersionDCIP = "";
					this.readStatus(this._gwcol[_selectdcip].VabusAddress);
					this.panClientArea.Controls.Clear();
					this.panClientArea.Controls.Add(new ucGateway(this._gwcol[_selectdcip], this.treeProject.SelectedNode.Text, _DeviceTypeDCIP, _VersionDCIP));
				}
			}
			else
			{
				MessageBox.Show(this, GetText("VarioBusReady"), GetText("TextRecive_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		#endregion

		#region Language

		private void mnuMain_Language_Click(object sender, System.EventArgs e)
		{
			// With a true result the program ends, so the next start builds all texts in the newly
			// saved language.
			frmLanguage frmLanguage = new frmLanguage(_appconfig.Language);
			if (frmLanguage.Test().Equals(true))
			{
				// frmLanguage hat die Sprache in appconfig.xml gespeichert; neu einlesen, da
				// frmMain_Closing beim Beenden _appconfig speichert.
				_appconfig = (AppConfig)ObjectXMLSerializer.Load(_appconfig, APPCONFIGFILENAME);
				//Programm beenden
				Application.Exit();
			}
		}

		#endregion

		#region Tree Help (context tree)

		private void ExportFile_Click(object sender, System.EventArgs e)
		{
			this.mnuMain_File_Export_Click(null, null);
		}
		#endregion

		#region componenten und Funktionen für SIM-System

		public void frmSynchro()
		{
			// Constructs frmSimCompare with the list, the selected index and the index of the
			// gateway holding the SIM.
			byte TempSelectDCIP = give_aktSIM();
			new frmSimCompare(this._gwcol, this._selectdcip, TempSelectDCIP);
		}


		private void menuEditName_Click(object sender, System.EventArgs e)
		{
			// Renames a part when the dialog returns 1 with a changed name. The number appended is
			// the count of gateways already carrying the new name: two gateways of one part named
			// Haus turn a new name Haus into Haus(2). Every gateway with the selected PartID gets
			// the name, and the node label is rebuilt.
			_frmObject = new frmCreateObject();
			_frmObject.textBox1.Text = this._gwcol[_selectdcip].PartName;
			_frmObject.setMaske();
			byte gatewayType = _frmObject.give_Gateway();
            if (gatewayType == 1 && this._gwcol[_selectdcip].PartName != _frmObject.give_ObjName())
			{
				string myName = _frmObject.give_ObjName();
				int j = 0;
				for (int i = 0; i < _gwcol.Count; i++)
				{
					if (_gwcol[i].PartName != "" && _gwcol[i].PartName == myName)
					{
						j++;
					}
				}
				if(j > 0)
				{
					myName = myName + "(" + j.ToString() + ")";
				}
				int partid = _gwcol[_selectdcip].PartID;
				for (int i = 0; i < _gwcol.Count; i++)
				{
					if (_gwcol[i].PartID == partid)
					{
						_gwcol[i].PartName = myName;
					}
				}
				treeProject.SelectedNode.Text = GetText("Anlage") + " " + myName;
			}		
		}

		private void gatewayChange_Clear()
		{
			for(int i = 0; i < _gwcol.Count; i++)
			{
				_gwcol[i].GatwayChanged = false;
			}
		}

		#endregion
		#region LoggingDaten (neue/überschreiben)

		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stores only when a gateway has its change flag set, through the Store handler and
			// its file dialog. The flags are cleared first.
			this.panClientArea.Controls.Clear();
			bool changed = false;
			for(int i = 0; i < this._gwcol.Count; i++)
			{
				if (_gwcol[i].GatwayChanged.Equals(true))
				{
					_gwcol[i].GatwayChanged = false;
					changed = true;
				}
			}
			if (changed.Equals(true))
			{
				this.mnuMain_File_Store_Click(null, null);
			}
			// The last file name is cleared and saved on every close, including the calls from the
			// new-project and close menu items.
			this._appconfig.LastFilename = "";
			SaveConfig();
		}

        public void frmMain_DCIPGatewayChanged(object sender, EventArgs e)
		{
			// A change reported by the first gateway marks it as changed for frmMain_Closing.
			this._gwcol[0].GatwayChanged = true;
		}
		#endregion

		#region Hilfefunktionen

		public void setTreeProjectHelp()
		{
			// Sets the HelpProvider keyword, navigator and string for the selected node type. Part
			// nodes get nothing, and node texts of eight or more characters are matched by their
			// first eight characters.
			if (this.treeProject.SelectedNode != null)
			{
				if (this.treeProject.SelectedNode.Text.Equals(GetText("Projekt")))
				{
					this.helpProvider.SetHelpNavigator(this.treeProject, HelpNavigator.Topic);
					this.helpProvider.SetHelpKeyword(this.treeProject,"Projektdaten_und_Kundendaten.htm");
					this.helpProvider.SetHelpString(this.treeProject, "Projektdaten_und_Kundendaten");
					this.helpProvider.SetShowHelp(this.treeProject, true);
				}
				else if (this.treeProject.SelectedNode.Text.Substring(0,4).Equals(GetText("Anlage").Substring(0,4)))
				{
				}

				else if (this.treeProject.SelectedNode.Text.Equals(TXTENTRIES))
				{
					if (this.bSIM740)
					{
						this.helpProvider.SetHelpKeyword(this.treeProject,@"Einträge.htm");
					}
					else
					{
						this.helpProvider.SetHelpKeyword(this.treeProject,@"Einträge_SIVS_600.htm");
					}
					this.helpProvider.SetHelpNavigator(this.treeProject, HelpNavigator.Topic);
					this.helpProvider.SetHelpString(this.treeProject, "Einträge");
					this.helpProvider.SetShowHelp(this.treeProject, true);
				}
				else if (this.treeProject.SelectedNode.Text.Equals(TXTIOS))
				{
					this.helpProvider.SetHelpKeyword(this.treeProject,@"Eingänge_SIVS_600.htm");
					this.helpProvider.SetHelpNavigator(this.treeProject, HelpNavigator.Topic);
					this.helpProvider.SetHelpString(this.treeProject, "Eingänge SIVS 600");
					this.helpProvider.SetShowHelp(this.treeProject, true);
				}
				else if (this.treeProject.SelectedNode.Text.Equals(TXTSIM740))
				{
					this.helpProvider.SetHelpKeyword(this.treeProject,@"Basisparameter.htm");
					this.helpProvider.SetHelpNavigator(this.treeProject, HelpNavigator.Topic);
					this.helpProvider.SetHelpString(this.treeProject, "Basisparameter");
					this.helpProvider.SetShowHelp(this.treeProject, true);
				}
				else if (this.treeProject.SelectedNode.Text.Length > 7)
				{
					if (this.treeProject.SelectedNode.Text.Substring(0, 8).Equals("DCIP 600"))
					{
						this.helpProvider.SetHelpKeyword(this.treeProject,@"DoorCom_IP.htm");
						this.helpProvider.SetHelpNavigator(this.treeProject, HelpNavigator.Topic);
						this.helpProvider.SetHelpString(this.treeProject, "DCIP 600");
						this.helpProvider.SetShowHelp(this.treeProject, true);
					}
					else if (this.treeProject.SelectedNode.Text.Substring(0,8).Equals("DCIP 740"))
					{
						this.helpProvider.SetHelpKeyword(this.treeProject,@"DCIP_740.htm");
						this.helpProvider.SetHelpNavigator(this.treeProject, HelpNavigator.Topic);
						this.helpProvider.SetHelpString(this.treeProject, "DCIP 740");
						this.helpProvider.SetShowHelp(this.treeProject, true);
					}
					else if (this.treeProject.SelectedNode.Text.Substring(0,8).Equals("SIVS 600"))
					{
						this.helpProvider.SetHelpKeyword(this.treeProject,@"SIVS_600-....htm");
						this.helpProvider.SetHelpNavigator(this.treeProject, HelpNavigator.Topic);
						this.helpProvider.SetHelpString(this.treeProject, "SIVS 600-...");
						this.helpProvider.SetShowHelp(this.treeProject, true);
					}
					else if (this.treeProject.SelectedNode.Text.Substring(0,8).Equals("SIVS 610"))
					{
						this.helpProvider.SetHelpKeyword(this.treeProject,@"SIVS_610-....htm");
						this.helpProvider.SetHelpNavigator(this.treeProject, HelpNavigator.Topic);
						this.helpProvider.SetHelpString(this.treeProject, "SIVS 610-...");
						this.helpProvider.SetShowHelp(this.treeProject, true);
					}
				}		
			}
		}

		#endregion

		#region Timer

		private static void TimerEventProcessor(Object myObject,
			EventArgs myEventArgs) 
		{
			// Static handler: the first tick ends the lock, and stopping the timer keeps it from
			// ticking again until Start_Timer.
			myTimer.Stop();
			doNotVario = false;
		}

		public void Start_Timer()
		{
			// Starts the lock; each caller sets the interval to 20000 ms just before.
			myTimer.Start();
			doNotVario = true;
		}
		#endregion


		private void mnuMain_File_Close_Click(object sender, System.EventArgs e)
		{
			// Closing stores changes and clears the last file name. Unlike ClearAll, the tree is
			// then emptied without being rebuilt, so no new gateway is started.
			frmMain_Closing(null, null);

			this._gwcol.Clear();
			this.disable();
			this._gwcol.Clear();
			this._simcol = new SIMGateway();
			this.tobMain.Buttons[0].Enabled = true;
			this.tobMain.Buttons[1].Enabled = true;
			this.bSIM740 = false;
			this.iniaktiv = false;
			this.treeProject.SelectedNode = null;
			treeProject.Nodes.Clear();
		}

		private void mnuMain_Help_Contens_Click(object sender, System.EventArgs e)
		{
			// The help file comes from the language folder below the program folder, as for the
			// tree's own help.
			Help.ShowHelp(this, Application.StartupPath + "\\help\\" + _appconfig.Language + "\\DoorCom_IP_Configuration.chm", HelpNavigator.TableOfContents);
		}

		/// <summary>
		/// Aktiven Netknoten farblich kennzeichnen
		/// </summary>
		private void activateTreeProject ()
		{
			// All nodes are reset to white, then the selected node is marked blue.
			deselectTreeProject();
			this.treeProject.SelectedNode.BackColor = Color.CornflowerBlue;
		}

		/// <summary>
		/// Inaktiven Netknoten farblich kennzeichnen
		/// </summary>
		private void deselectTreeProject ()
		{
			// Walks up to five levels below each root and resets their backgrounds. Exceptions
			// from a level are caught so the walk carries on.
			for (int i = 0; i < this.treeProject.Nodes.Count; i++)
			{
				this.treeProject.Nodes[i].BackColor = Color.White;
				for (int j = 0; j < this.treeProject.Nodes[i].Nodes.Count; j++)
				{
					try 
					{
						this.treeProject.Nodes[i].Nodes[j].BackColor = Color.White;
						for (int k = 0; k < this.treeProject.Nodes[i].Nodes[j].Nodes.Count; k++)
						{
							try
							{
								this.treeProject.Nodes[i].Nodes[j].Nodes[k].BackColor = Color.White;
							}
							catch
							{
							}
							for (int l = 0; l < this.treeProject.Nodes[i].Nodes[j].Nodes[k].Nodes.Count; l++)
							{
								try
								{
									this.treeProject.Nodes[i].Nodes[j].Nodes[k].Nodes[l].BackColor = Color.White;
								}
								catch
								{
								}
								for (int m = 0; m <= this.treeProject.Nodes[i].Nodes[j].Nodes[k].Nodes[l].Nodes.Count; m++)
								{
									try
									{
										this.treeProject.Nodes[i].Nodes[j].Nodes[k].Nodes[l].Nodes[m].BackColor = Color.White;
									}
									catch
									{
									}
								}
							}
								
						}
					}
					catch
					{
					}					
				}
			}
		}

		/// <summary>
		/// Statusdaten auslesen
		/// </summary>
		private void readStatus(byte _bAddress)
		{
			// Asks the device at the given address for type and version only while the bus is free
			// and iniaktiv is set. It skips the bus when the cache for that address class is
			// already full. The answers arrive through the InfoDCIP events, which fill the caches.
			if (doNotVario == false && this.iniaktiv == true)
			{
				if ((_bAddress & 208) == 208 && _DeviceTypeDCIP != "" && _VersionDCIP != "")
				{
					//Daten bereits vorhanden
					return;
				}
				else if (_bAddress == SIMAddress && _DeviceTypeSIM != "" && _VersionSIM != "")
				{
					//Daten bereits vorhanden
					return;
				}

				_dcipconn.SetSerialPort(_appconfig.ComPort);
				// A non-zero result from GetCurrentDCIPsInfo opens a status window with a timeout
				// while the answers come in.
				if (Convert.ToUInt32(_dcipconn.GetCurrentDCIPsInfo(_bAddress, 1)) != 0)
				{	
					_frmstatus = new frmConnStatus();
					_frmstatus.lblMessage.Text = GetText("Gerätetype") + " + Version " + GetText("lesen");
					_frmstatus.SetTimeOut();
					_frmstatus.frmConnStatusBreak();
				}
			}
		}

		private void treeProject_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// F1 opens the topic for the selected node type in the chm file in the current
			// language's help subfolder below the program folder. Part nodes open nothing.
			string helpfile = Application.StartupPath + "\\help\\" + _appconfig.Language + "\\DoorCom_IP_Configuration.chm";
			HelpNavigator navigator = HelpNavigator.Topic;
			if (this.treeProject.SelectedNode != null)
			{
				if (this.treeProject.SelectedNode.Text.Equals(GetText("Projekt")))
				{
					Help.ShowHelp(this, helpfile, navigator, "Projektdaten_und_Kundendaten.htm");
				}
				else if (this.treeProject.SelectedNode.Text.Substring(0,4).Equals(GetText("Anlage").Substring(0,4)))
				{
				}

				else if (this.treeProject.SelectedNode.Text.Equals(TXTENTRIES))
				{
					if (this.bSIM740)
					{
						Help.ShowHelp(this, helpfile, navigator, @"Einträge.htm");
					}
					else
					{
						Help.ShowHelp(this, helpfile, navigator, @"Einträge_SIVS_600.htm");
					}
				}
				else if (this.treeProject.SelectedNode.Text.Equals(TXTIOS))
				{
					Help.ShowHelp(this, helpfile, navigator, @"Eingänge_SIVS_600.htm");
				}
				else if (this.treeProject.SelectedNode.Text.Equals(TXTSIM740))
				{
					Help.ShowHelp(this, helpfile, navigator, @"Basisparameter.htm");
				}
				else if (this.treeProject.SelectedNode.Text.Length > 7)
				{
					if (this.treeProject.SelectedNode.Text.Substring(0, 8).Equals("DCIP 600"))
					{
						Help.ShowHelp(this, helpfile, navigator, @"DoorCom_IP.htm");
					}
					else if (this.treeProject.SelectedNode.Text.Substring(0,8).Equals("DCIP 740"))
					{
						Help.ShowHelp(this, helpfile, navigator, @"DCIP_740.htm");
					}
					else if (this.treeProject.SelectedNode.Text.Substring(0,8).Equals("SIVS 600"))
					{
						Help.ShowHelp(this, helpfile, navigator, @"SIVS_600-....htm");
					}
					else if (this.treeProject.SelectedNode.Text.Substring(0,8).Equals("SIVS 610"))
					{
						Help.ShowHelp(this, helpfile, navigator, @"SIVS_610-....htm");
					}
				}		
			}			
		}

		private void menuItem14_Click(object sender, System.EventArgs e)
		{
			// The firmware update dialog gets the configured COM port and language.
			frmFirmwareUpdate frmFirmwareUpdate = new frmFirmwareUpdate(_appconfig.ComPort.ToString(), _appconfig.Language);	
			frmFirmwareUpdate.ShowDialog(this);
		}
	}
}
