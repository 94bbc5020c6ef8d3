/*
 * Drives the main window without a user. Each test writes the settings file, creates and shows
 * frmMain, then invokes its private handlers and fields by name through reflection. Modal windows
 * opened by those handlers are answered by an Answers instance, which runs queued steps built by
 * Reply, Create and File. The tree is read back through Texts, Node and Find. Every test saves the
 * current directory first and restores it in finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tallavel.DCIP.Config;
using Xunit;

namespace DCIPConfig.Tests
{
	/// <summary>
	/// The main window's jobs, run through frmMain's own handlers. The dialogs they open are
	/// answered by <see cref="Answers"/>.
	/// </summary>
	[CollectionDefinition("frmMain", DisableParallelization = true)]
	public class MainCollection
	{
	}

	/// <remarks>
	/// frmMain sets the process's current directory, so these tests run alone.
	/// </remarks>
	[Collection("frmMain")]
	public class MainTests
	{
		/// <summary>
		/// The lookup flags used by Get and Call. TimerEventProcessor adds Static to them because
		/// it is a static method.
		/// </summary>
		const BindingFlags ALL = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		/// <summary>
		/// The settings file that frmMain reads at start; Start overwrites it before each window,
		/// so the language and last file are known.
		/// </summary>
		static readonly string ConfigFile = Path.Combine(Application.UserAppDataPath, "appconfig.xml");

		static MainTests()
		{
			// Mono's file dialog falls back to the desktop folder when its last folder is gone; a
			// fresh machine has none.
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
		}

		/// <summary>
		/// Answers the modal windows that a handler opens, one step per window, in order. A step runs
		/// from the window's own message loop, so a step may open the next window. The bus status
		/// windows close themselves and are left alone.
		/// </summary>
		sealed class Answers : IDisposable
		{
			/// <summary>
			/// Steps still to run; each new modal window consumes one.
			/// </summary>
			readonly Queue<Action<Form>> _steps;
			/// <summary>
			/// A Windows Forms timer, so Tick runs on the UI thread. It keeps firing while a
			/// handler is blocked in ShowDialog, because that loop still dispatches messages.
			/// </summary>
			readonly Timer _timer = new Timer();
			/// <summary>
			/// The window answered last. A window is not stepped twice in a row, but it can be
			/// stepped again once another window was answered in between, as the import window is
			/// after its error box.
			/// </summary>
			Form _last;

			public Answers(params Action<Form>[] steps)
			{
				_steps = new Queue<Action<Form>>(steps);
				_timer.Interval = 50;
				_timer.Tick += delegate
				{
					Form top = null;
					// The loop runs over a copy of OpenForms, so it is not affected by forms
					// opening or closing at the same time.
					foreach (Form f in new ArrayList(Application.OpenForms))
					{
						// The last matching form in OpenForms is taken as the topmost one.
						if (f.Modal && f.Visible && !(f is frmConnStatus))
						{
							top = f;
						}
					}
					if (top != null && top != _last && _steps.Count > 0)
					{
						_last = top;
						// BeginInvoke queues the step on the form rather than running it inside
						// Tick, so a step that opens another modal window does not block the timer
						// from answering it.
						top.BeginInvoke(_steps.Dequeue(), top);
					}
				};
				_timer.Start();
			}

			/// <summary>
			/// Steps not used by the time the handler returns are dropped when the using block
			/// ends.
			/// </summary>
			public void Dispose()
			{
				_timer.Dispose();
			}
		}

		/// <summary>
		/// Setting DialogResult on a modal form ends its ShowDialog with that result.
		/// </summary>
		static Action<Form> Reply(DialogResult result)
		{
			return f => f.DialogResult = result;
		}

		/// <summary>frmCreateObject: part name, DCIP name (null: unchanged) and type.</summary>
		static Action<Form> Create(string part, string dcip, bool dcip740)
		{
			return f =>
			{
				((TextBox)f.Controls.Find("textBox1", true)[0]).Text = part;
				// With null, the DCIP name field keeps its text; renaming a part relies on this.
				if (dcip != null)
				{
					((TextBox)f.Controls.Find("textBox2", true)[0]).Text = dcip;
				}
				((RadioButton)f.Controls.Find(dcip740 ? "rdoDCIP740" : "rdoDCIP600", true)[0]).Checked = true;
				// OK closes the dialog as accepted.
				f.DialogResult = DialogResult.OK;
			};
		}

		/// <summary>The file dialog in field <paramref name="field"/> of <paramref name="owner"/> accepts <paramref name="path"/>.</summary>
		static Action<Form> File(Func<object> owner, string field, string path)
		{
			// The owner is read only when the step runs, so it can return a form that an earlier
			// step has just stored.
			return f =>
			{
				FileDialog dialog = Get<FileDialog>(owner(), field);
				// A private field of a base class is not found through the derived type, so the
				// lookup is made on FileDialog itself.
				Get<ComboBox>(dialog, "fileNameComboBox", typeof(FileDialog)).Text = path;
				Get<Button>(dialog, "openSaveButton", typeof(FileDialog)).PerformClick();
			};
		}

		static T Get<T>(object o, string name, Type type = null)
		{
			// An unknown field name makes GetField return null, and the following GetValue then
			// throws a NullReferenceException.
			return (T)(type ?? o.GetType()).GetField(name, ALL).GetValue(o);
		}

		static void Call(frmMain main, string handler)
		{
			// The handler receives a null sender and EventArgs.Empty.
			typeof(frmMain).GetMethod(handler, ALL).Invoke(main, new object[] { null, EventArgs.Empty });
		}

		static DCIPGatewayCollection Gateways(frmMain main)
		{
			return Get<DCIPGatewayCollection>(main, "_gwcol");
		}

		static TreeView Tree(frmMain main)
		{
			return Get<TreeView>(main, "treeProject");
		}

		/// <summary>All node texts, indented by level.</summary>
		static string Texts(TreeNodeCollection nodes, string indent = "")
		{
			string s = "";
			foreach (TreeNode n in nodes)
			{
				// Each level adds one space, for example "Projekt\n Anlage Haus\n  DCIP 740
				// DCIP1\n".
				s += indent + n.Text + "\n" + Texts(n.Nodes, indent + " ");
			}
			return s;
		}

		/// <summary>Selects a node with the mouse, as a user would.</summary>
		static void Click(frmMain main, string text)
		{
			// SelectedNode is set first; the MouseDown handler then gets a left click two pixels
			// inside the node's bounds, so the click lies on that node as a real one would.
			TreeNode node = Node(main, text);
			Tree(main).SelectedNode = node;
			typeof(frmMain).GetMethod("treeProject_MouseDown", ALL).Invoke(main, new object[] { null,
				new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0) });
		}

		static TreeNode Node(frmMain main, string text)
		{
			return Find(Tree(main).Nodes, text);
		}

		internal static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode n in nodes)
			{
				// Search is depth first and pre-order: a node is checked before its children, the
				// first match in tree order wins, and the result is null when nothing matches.
				TreeNode hit = n.Text == text ? n : Find(n.Nodes, text);
				if (hit != null)
				{
					return hit;
				}
			}
			return null;
		}

		/// <summary>Starts the main window with the given settings; no project file is loaded.</summary>
		static frmMain Start(string language, string lastfile = "fehlt.xml")
		{
			// Creating UserAppDataPath first lets the settings file be written on a machine where
			// the application never ran.
			Directory.CreateDirectory(Application.UserAppDataPath);
			// The default fehlt.xml names a file the tests never create.
			System.IO.File.WriteAllText(ConfigFile, "<?xml version=\"1.0\"?><AppConfig><Language>" + language
				+ "</Language><ComPort>1</ComPort><LastFilename>" + lastfile + "</LastFilename></AppConfig>");
			frmMain main = new frmMain();
			// Show makes the window visible and raises its Load event before any handler is
			// invoked.
			main.Show();
			return main;
		}

		/// <summary>File New on an empty project: part "Haus" with a DCIP 740 or 600 "DCIP1".</summary>
		static frmMain StartWithPart(string language, bool dcip740)
		{
			frmMain main = Start(language);
			// File New opens frmCreateObject, which is answered by the Create step.
			using (new Answers(Create("Haus", "DCIP1", dcip740)))
			{
				Call(main, "mnuMain_File_New_Click");
			}
			return main;
		}

		[Fact]
		public void Start_WritesConfigOnFirstStartAndReadsItOnTheNext()
		{
			string cwd = Environment.CurrentDirectory;
			try
			{
				// Without the settings file, the constructor must write a new one.
				System.IO.File.Delete(ConfigFile);
				using (frmMain first = new frmMain())
				{
					Assert.True(System.IO.File.Exists(ConfigFile));
					// The root text is compared through GetText, so the check holds whatever
					// language a first start picks.
					Assert.Equal(4, first.Menu.MenuItems.Count);
					Assert.All(new ArrayList(first.Menu.MenuItems).ToArray(), m => Assert.NotEqual("", ((MenuItem)m).Text));
					Assert.Equal(first.GetText("Projekt"), Tree(first).Nodes[0].Text);
				}
				using (frmMain de = Start("de"))
				{
					Assert.Equal("Projekt", Tree(de).Nodes[0].Text);
					Assert.Equal("&Datei", de.Menu.MenuItems[0].Text);
					Assert.Equal(10, Get<ToolBar>(de, "tobMain").Buttons.Count);
					Assert.Equal(8, Get<ImageList>(de, "imgLst").Images.Count);
				}
				using (frmMain en = Start("en"))
				{
					Assert.Equal("Project", Tree(en).Nodes[0].Text);
					Assert.Equal("&File", en.Menu.MenuItems[0].Text);
					// GetText maps the German source text to the current language.
					Assert.Equal("Entries", en.GetText("Einträge"));
				}
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void ProjectTree_NewPartsDevicesRenameDeleteClear()
		{
			string cwd = Environment.CurrentDirectory;
			using (frmMain main = StartWithPart("de", true))
			try
			{
				// A DCIP 740 gets SIM 740 and SIVS 610 children, and the SIVS holds the entries
				// node.
				Assert.Equal("Projekt\n Anlage Haus\n  DCIP 740 DCIP1\n   SIM 740\n   SIVS 610\n    Einträge\n", Texts(Tree(main).Nodes));
				Assert.Single(Gateways(main));

				// A further DCIP in the part stays in that part.
				Click(main, "Anlage Haus");
				using (new Answers(Create("Haus", "DCIP3", false)))
				{
					Call(main, "contextMenu1_Click");
				}
				Assert.Equal("Anlage Haus", Node(main, "DCIP 600 DCIP3").Parent.Text);
				// Gateways are kept in creation order, so index 1 is DCIP3.
				Assert.Equal("Haus", Gateways(main)[1].PartName);

				// A part name used twice gets "(1)"; the DCIP 600 gets SIVS 600 with entries and inputs.
				using (new Answers(Create("Haus", "DCIP2", false)))
				{
					Call(main, "mnuMain_File_New_Click");
				}
				// The tree shows "Anlage " before the part name, so the second Haus part appears
				// as Anlage Haus(1).
				Assert.NotNull(Node(main, "Anlage Haus(1)"));
				Assert.Equal("Haus(1)", Gateways(main)[2].PartName);

				// A SIVS added to the DCIP 600 is a further gateway in the same part.
				Click(main, "DCIP 600 DCIP2");
				// Adding a SIVS opens no dialog, so no Answers is set up.
				Call(main, "contextMenu2_Click");
				// Four gateways are now present: DCIP1, DCIP3, DCIP2 and the new SIVS.
				Assert.Equal(4, Gateways(main).Count);
				Assert.Equal(2, Node(main, "DCIP 600 DCIP2").Nodes.Count);
				Assert.Equal(Gateways(main)[2].PartID, Gateways(main)[3].PartID);

				// Deleting a part removes its gateways with its node.
				Click(main, "Anlage Haus(1)");
				// OK answers the delete confirmation.
				using (new Answers(Reply(DialogResult.OK)))
				{
					Call(main, "menuDelete_Click");
				}
				Assert.Null(Node(main, "Anlage Haus(1)"));
				// Two remain, because DCIP2 and its added SIVS went with the part.
				Assert.Equal(2, Gateways(main).Count);

				// Renaming the remaining part renames it for both its DCIPs.
				Click(main, "Anlage Haus");
				// The create dialog is reused for renaming; only the part name and type are set.
				using (new Answers(Create("Garten", null, true)))
				{
					Call(main, "menuEditName_Click");
				}
				Assert.NotNull(Node(main, "Anlage Garten"));
				Assert.Equal("Garten", Gateways(main)[0].PartName);
				Assert.Equal("Garten", Gateways(main)[1].PartName);

				// Clear all empties the project and offers a new part at once.
				using (new Answers(Reply(DialogResult.Cancel)))
				{
					// Cancel declines the new part that is offered after clearing, which leaves
					// the tree without parts.
					Call(main, "mnuMain_File_ClearAll_Click");
				}
				Assert.Null(Node(main, "Anlage Garten"));
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void Files_SaveAsOpenAndSaveOnClosing()
		{
			string cwd = Environment.CurrentDirectory;
			// A private temp folder holds both saved files and is deleted with its contents in
			// finally.
			string dir = Path.Combine(Path.GetTempPath(), "i7main" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			using (frmMain main = StartWithPart("de", false))
			try
			{
				DCIPEntry entry = new DCIPEntry();
				entry.Address = "000011";
				entry.Designation = "Müller";
				entry.DeviceType = "Tür ohne Video";
				Gateways(main)[0].Entries.Add(entry);
				string tree = Texts(Tree(main).Nodes);
				string file = Path.Combine(dir, "haus.xml");
				// Store shows saveFileDialog1 first and then a message box, which is answered with
				// OK.
				using (new Answers(File(() => main, "saveFileDialog1", file), Reply(DialogResult.OK)))
				{
					Call(main, "mnuMain_File_Store_Click");
				}
				Assert.True(System.IO.File.Exists(file));

				// A second part changes the tree, so the equality check after the load shows that
				// the load replaced it with the saved state.
				using (new Answers(Create("Garage", "DCIP9", false)))
				{
					Call(main, "mnuMain_File_New_Click");
				}
				using (new Answers(File(() => main, "openFileDialog1", file)))
				{
					Call(main, "mnuMain_File_Load_Click");
				}
				Assert.Equal(tree, Texts(Tree(main).Nodes));
				Assert.Single(Gateways(main));
				DCIPEntry loaded = Gateways(main)[0].Entries[0];
				Assert.Equal("Müller", loaded.Designation);
				Assert.Equal("Tür ohne Video", loaded.DeviceType);

				// A change marked on the project is offered for saving when the window closes.
				main.frmMain_DCIPGatewayChanged(null, EventArgs.Empty);
				string second = Path.Combine(dir, "zweite.xml");
				using (new Answers(File(() => main, "saveFileDialog1", second), Reply(DialogResult.OK)))
				{
					// frmMain_Closing is invoked directly with null arguments; the save dialog
					// gets a new file name, so this save can be told apart from the first one.
					typeof(frmMain).GetMethod("frmMain_Closing", ALL).Invoke(main, new object[] { null, null });
				}
				Assert.True(System.IO.File.Exists(second));
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void ProjectTree_DcipRenamedWithBothSivs_StaysOneNodeAfterSaveAndOpen()
		{
			string cwd = Environment.CurrentDirectory;
			string file = Path.Combine(Path.GetTempPath(), "i12rename" + Guid.NewGuid().ToString("N") + ".xml");
			using (frmMain main = StartWithPart("de", false))
			try
			{
				Click(main, "DCIP 600 DCIP1");
				Call(main, "contextMenu2_Click");
				// Clicking the DCIP shows its editor in panClientArea, and writing to txtName
				// renames the DCIP while both of its SIVS exist.
				Click(main, "DCIP 600 DCIP1");
				((TextBox)Get<Panel>(main, "panClientArea").Controls.Find("txtName", true)[0]).Text = "Tor600B";
				using (new Answers(File(() => main, "saveFileDialog1", file), Reply(DialogResult.OK)))
				{
					Call(main, "mnuMain_File_Store_Click");
				}
				using (new Answers(File(() => main, "openFileDialog1", file)))
				{
					Call(main, "mnuMain_File_Load_Click");
				}
				// After saving and loading, the renamed DCIP must still hold both SIVS under one
				// node, and no node with the old name may remain.
				Assert.Equal(2, Node(main, "DCIP 600 Tor600B").Nodes.Count);
				Assert.Null(Node(main, "DCIP 600 DCIP1"));
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
				System.IO.File.Delete(file);
			}
		}

		[Fact]
		public void ProjectTree_SaveAfterDeletingSivsOrLastPart_WritesWhatIsLeft()
		{
			string cwd = Environment.CurrentDirectory;
			string file = Path.Combine(Path.GetTempPath(), "i12delete" + Guid.NewGuid().ToString("N") + ".xml");
			using (frmMain main = StartWithPart("de", false))
			try
			{
				// The first save sets the project file, so the later Store_0 calls write to it
				// without a dialog.
				using (new Answers(File(() => main, "saveFileDialog1", file), Reply(DialogResult.OK)))
				{
					Call(main, "mnuMain_File_Store_Click");
				}
				// Two more SIVS give the DCIP three children, and the third one is deleted next.
				for (int i = 0; i < 2; i++)
				{
					Click(main, "DCIP 600 DCIP1");
					Call(main, "contextMenu2_Click");
				}
				Tree(main).SelectedNode = Node(main, "DCIP 600 DCIP1").Nodes[2];
				using (new Answers(Reply(DialogResult.OK)))
				{
					Call(main, "menuDelete_Click");
				}
				// The DCIP takes the selection (Mono's tree fails on the next mouse move without one).
				Assert.Equal("DCIP 600 DCIP1", Tree(main).SelectedNode.Text);
				Call(main, "mnuMain_File_Store_0_Click");
				// Reading the file back gives 1 + 2 − 1 = 2 gateways: the DCIP with its own SIVS,
				// plus one added SIVS.
				Assert.Equal(2, new Tallavel.DCIP.Config.DB.DALGateway().GetAllGatewaysByFileName(file).Count);

				Click(main, "Anlage Haus");
				using (new Answers(Reply(DialogResult.OK)))
				{
					Call(main, "menuDelete_Click");
				}
				Call(main, "mnuMain_File_Store_0_Click");
				// Once the last part is gone, the saved file must hold no gateways instead of its
				// earlier content.
				Assert.Empty(new Tallavel.DCIP.Config.DB.DALGateway().GetAllGatewaysByFileName(file));
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
				System.IO.File.Delete(file);
			}
		}

		[Fact]
		public void Editors_EachNodeShowsItsEditorAndEditsStay()
		{
			string cwd = Environment.CurrentDirectory;
			using (frmMain main = StartWithPart("de", true))
			try
			{
				// The DCIP 600 part adds the Eingänge and SIVS 600 nodes that the table below
				// needs.
				using (new Answers(Create("Hof", "DCIP2", false)))
				{
					Call(main, "mnuMain_File_New_Click");
				}
				Panel panel = Get<Panel>(main, "panClientArea");
				string[,] editors = { { "Projekt", "ucProject" }, { "DCIP 740 DCIP1", "ucPcClient" }, { "SIVS 610", "ucGateway" },
					{ "SIM 740", "ucSIMConfig" }, { "Eingänge", "ucInput" }, { "SIVS 600", "ucGateway" } };
				for (int i = 0; i < editors.GetLength(0); i++)
				{
					Click(main, editors[i, 0]);
					// The newest control in the panel is taken as the editor shown; each row pairs
					// a node text with the editor's type name.
					Assert.Equal(editors[i, 1], panel.Controls[panel.Controls.Count - 1].GetType().Name);
				}
				// The entries of the SIVS 610 are compared with the SIM's device list first.
				Gateways(main)[0].SIMGateway[0].AddressDeviceType[4] = "HWO";
				// Only SelectedNode is set here, without the mouse handler, and the entries editor
				// must still appear.
				Tree(main).SelectedNode = Node(main, "SIVS 610").Nodes[0];
				Assert.IsType<ucEntries>(panel.Controls[0]);
				Assert.Equal("000005", Gateways(main)[0].Entries[0].Address);
				Assert.Equal("HWO", Gateways(main)[0].Entries[0].DeviceType);

				// The typed project name must survive switching to another node and back.
				Click(main, "Projekt");
				((TextBox)panel.Controls.Find("txtProjectName", true)[0]).Text = "Schule";
				Click(main, "SIVS 600");
				Click(main, "Projekt");
				Assert.Equal("Schule", ((TextBox)panel.Controls.Find("txtProjectName", true)[0]).Text);
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void Settings_ComPortExportAbout()
		{
			string cwd = Environment.CurrentDirectory;
			string csv = Path.Combine(Path.GetTempPath(), "i7export" + Guid.NewGuid().ToString("N") + ".csv");
			using (frmMain main = StartWithPart("de", false))
			try
			{
				int ports = 0;
				using (new Answers(f =>
				{
					// The port list is counted before port 3 is chosen; cmbSave writes the choice
					// to the settings file.
					ComboBox cmb = (ComboBox)f.Controls.Find("cmbComPort", true)[0];
					ports = cmb.Items.Count;
					cmb.Text = "3";
					((Button)f.Controls.Find("cmbSave", true)[0]).PerformClick();
				}))
				{
					Call(main, "mnuMain_Extras_ComPort_Click");
				}
				Assert.Contains("<ComPort>3</ComPort>", System.IO.File.ReadAllText(ConfigFile));
				// The expected count is the number of distinct digit groups in the system's port
				// names; for example, ttyS0 and ttyUSB0 both give 0 and are counted once.
				Assert.Equal(new HashSet<string>(Array.ConvertAll(System.IO.Ports.SerialPort.GetPortNames(),
					p => new string(Array.FindAll(p.ToCharArray(), char.IsDigit)))).Count, ports);

				DCIPEntry entry = new DCIPEntry();
				entry.Address = "000011";
				entry.Designation = "Müller";
				Gateways(main)[0].Entries.Add(entry);
				Form export = null;
				// The first step stores the export form and presses btnExport; the save dialog
				// this opens is answered through that form's saveFileDialog1.
				using (new Answers(f => { export = f; ((Button)f.Controls.Find("btnExport", true)[0]).PerformClick(); },
					File(() => export, "saveFileDialog1", csv)))
				{
					Call(main, "mnuMain_File_Export_Click");
				}
				Assert.Contains("000011", System.IO.File.ReadAllText(csv));
				Assert.Contains("Müller", System.IO.File.ReadAllText(csv));

				// The About window only needs to be closed with OK.
				using (new Answers(Reply(DialogResult.OK)))
				{
					Call(main, "mnuMain_Help_About_Click");
				}
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
				System.IO.File.Delete(csv);
			}
		}

		[Fact]
		public void Sim_MultiDeviceImportAcceptedIntoSimConfiguration()
		{
			string cwd = Environment.CurrentDirectory;
			// TimerEventProcessor is static, so it is invoked with a null target.
			MethodInfo unlock = typeof(frmMain).GetMethod("TimerEventProcessor", ALL | BindingFlags.Static);
			using (frmMain main = StartWithPart("de", true))
			try
			{
				// The timer handler is run once before the bus is used, and again before the
				// second bus use below.
				unlock.Invoke(null, new object[] { null, EventArgs.Empty });
				Click(main, "SIM 740");
				// The SIM's device list is read and accepted into the SIM configuration.
				ListView list = null;
				// A gateway address that is no hex number is refused, and the bus is closed for the next Start.
				using (new Answers(f =>
				{
					// D1x is not hex, so Start must fail with a box that the next step answers;
					// the same import window then gets D1 and Start again.
					f.Controls.Find("txtGateway", true)[0].Text = "D1x";
					((Button)f.Controls.Find("btnStart", true)[0]).PerformClick();
				}, Reply(DialogResult.OK), f =>
				{
					// The list is kept so its rows can be checked after the window has closed.
					list = (ListView)f.Controls.Find("listView1", true)[0];
					f.Controls.Find("txtGateway", true)[0].Text = "D1";
					((Button)f.Controls.Find("btnStart", true)[0]).PerformClick();
				}, Reply(DialogResult.OK), f =>
				{
					((Button)f.Controls.Find("btnAccept", true)[0]).PerformClick();
					// Close ends the modal import window, so the handler can return.
					f.Close();
				}))
				{
					Call(main, "mnuMain_Multi_Import_Click");
				}
				// The device type read into column 2 must be non-empty and equal to column 1 and
				// to slot 0 of _simcol.
				string read = list.Items[0].SubItems[2].Text;
				Assert.NotEqual("", read.Trim());
				Assert.Equal(read, list.Items[0].SubItems[1].Text);
				Assert.Equal(read, Get<Tallavel.SIM.Config.SIMGateway>(main, "_simcol").AddressDeviceType[0]);
				Assert.Equal("ucSIMConfig", Get<Panel>(main, "panClientArea").Controls[0].GetType().Name);

				// A receive from the SIM of a DCIP 740 that follows a DCIP 600 in the project builds
				// the entries from that DCIP's SIM data.
				unlock.Invoke(null, new object[] { null, EventArgs.Empty });
				using (new Answers(Create("Hof", "DCIP6", false)))
				{
					Call(main, "mnuMain_File_New_Click");
				}
				Click(main, "Anlage Hof");
				using (new Answers(Create("Hof", "DCIP7", true)))
				{
					Call(main, "contextMenu1_Click");
				}
				Click(main, "Anlage Haus");
				using (new Answers(Reply(DialogResult.OK)))
				{
					Call(main, "menuDelete_Click");
				}
				DCIPGateway gw = Gateways(main)[1];
				DCIPEntry entry = new DCIPEntry();
				entry.Address = "000001";
				gw.Entries.Add(entry);
				Click(main, "DCIP 740 DCIP7");
				// SIM 740 is the first child of a DCIP 740, so Receive runs with it selected.
				Tree(main).SelectedNode = Node(main, "DCIP 740 DCIP7").Nodes[0];
				using (new Answers(Reply(DialogResult.OK)))
				{
					Call(main, "mnuMain_File_Receive_Click");
				}
				Assert.Equal("ucSIMConfig", Get<Panel>(main, "panClientArea").Controls[0].GetType().Name);
				// _simcol must be the very object stored on DCIP7.
				Assert.Same(Get<Tallavel.SIM.Config.SIMGateway>(main, "_simcol"), gw.SIMGateway[0]);
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}
	}
}
