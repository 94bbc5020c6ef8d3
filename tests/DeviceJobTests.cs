/*
 * Runs the device jobs of the main window and the firmware dialog end to end, each through
 * reflection on its private handler. While a job runs, Run polls the open forms on a 50 ms timer,
 * answers each new modal window and collects the message box texts, which the tests compare with
 * the expected texts. Start writes an application config, creates the main window, answers the New
 * dialog with a part and a device name and ends the bus lock. Between jobs the tests call Unlock,
 * since a job started within the lock time is refused with a message. The window tests put the
 * working directory back in finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tallavel.DCIP.Config;
using Xunit;

// Forms are made on the test threads and Application.OpenForms is process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DCIPConfig.Tests
{
	/// <summary>
	/// The bus tests share the devices' memory; the device jobs also show modal windows, which
	/// another collection's window answerer would see (Application.OpenForms is process-wide).
	/// So this collection runs alone.
	/// </summary>
	[CollectionDefinition("VABUS", DisableParallelization = true)]
	public class VabusCollection
	{
	}

	/// <summary>
	/// Issue 8: the device jobs of the main window and its dialogs, on the bus stand-in
	/// (DCIP at 0xD1, SIM 740 at 130).
	/// </summary>
	[Collection("VABUS")]
	public class DeviceJobTests
	{
		/// <summary>
		/// Lets GetField and GetMethod reach private and static members of the forms and of the
		/// framework's message box.
		/// </summary>
		const BindingFlags ALL = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;

		/// <summary>
		/// Runs <paramref name="job"/> while a timer answers each new modal window: message boxes
		/// with Yes/OK, other windows with <paramref name="other"/> (null: left to close themselves).
		/// Returns the texts of the message boxes; a window still open 30 s after the start is closed
		/// and reported as "hangs: ...".
		/// </summary>
		static List<string> Run(Action job, Action<Form> other = null)
		{
			List<string> boxes = new List<string>();
			Form last = null;
			// end is the deadline for the current window. It moves 30 s on each time a hanging
			// window is closed, so each later window gets its own 30 s.
			DateTime end = DateTime.Now.AddSeconds(30);
			// A Windows Forms timer ticks on the thread's message loop, so it keeps firing while a
			// modal window's loop runs inside job.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form top = null;
				// A copy of OpenForms is walked because opening and closing windows changes the
				// collection. The last visible modal form found counts as the top one.
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					if (f.Modal && f.Visible)
					{
						top = f;
					}
				}
				if (top != null && DateTime.Now > end)
				{
					// For the connection status window the label's text is added, so the report
					// shows where the job stopped.
					Label label = top is frmConnStatus ? ((frmConnStatus)top).lblMessage : null;
					boxes.Add("hangs: " + top.GetType().Name + " " + (label != null ? label.Text : ""));
					end = DateTime.Now.AddSeconds(30);
					top.Close();
				}
				else if (top != null && top != last)
				{
					// last remembers the window already answered, so a window still open at the
					// next tick is not answered twice.
					last = top;
					// The message box is recognised by its type name, and its text is read from
					// the private field msgbox_text.
					if (top.GetType().Name == "MessageBoxForm")
					{
						boxes.Add(((string)top.GetType().GetField("msgbox_text", ALL).GetValue(top)));
						// The answer is posted with BeginInvoke and is set from the window's
						// message loop after the tick returns. A box with an accept button gets
						// Yes, any other OK.
						top.BeginInvoke((Action)delegate { top.DialogResult = top.AcceptButton != null ? DialogResult.Yes : DialogResult.OK; });
					}
					else if (other != null)
					{
						// Other windows get the caller's action, also posted through the window's
						// message loop.
						top.BeginInvoke(other, top);
					}
				}
			};
			timer.Start();
			try
			{
				job();
			}
			finally
			{
				// Disposing stops the timer even when the job throws, so it cannot answer windows
				// of the next test.
				timer.Dispose();
			}
			// The list also holds any "hangs:" reports, so a hang shows up as a wrong text in the
			// test's comparison.
			return boxes;
		}

		/// <summary>
		/// Reads a field by name, private ones included; the cast fails if the field has another
		/// type.
		/// </summary>
		static T Get<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, ALL).GetValue(o);
		}

		static void Call(frmMain main, string handler)
		{
			// Invokes an event handler with a null sender and empty arguments.
			typeof(frmMain).GetMethod(handler, ALL).Invoke(main, new object[] { null, EventArgs.Empty });
		}

		/// <summary>The main window with part "Haus" and a DCIP 740 "DCIP1" at 0xD1.</summary>
		static frmMain Start()
		{
			// The config gives language de, port 1 and a last file name, which the window reads
			// when it is created.
			Directory.CreateDirectory(Application.UserAppDataPath);
			File.WriteAllText(Path.Combine(Application.UserAppDataPath, "appconfig.xml"),
				"<?xml version=\"1.0\"?><AppConfig><Language>de</Language><ComPort>1</ComPort><LastFilename>fehlt.xml</LastFilename></AppConfig>");
			frmMain main = new frmMain();
			main.Show();
			// File/New opens a dialog; its two text boxes get the part and device names, and
			// setting OK closes it.
			Run(() => Call(main, "mnuMain_File_New_Click"), f =>
			{
				((TextBox)f.Controls.Find("textBox1", true)[0]).Text = "Haus";
				((TextBox)f.Controls.Find("textBox2", true)[0]).Text = "DCIP1";
				f.DialogResult = DialogResult.OK;
			});
			// Called so that the test's first job is not refused as falling within the bus lock
			// time.
			Unlock();
			return main;
		}

		/// <summary>The bus lock time is over: the lock timer ticks.</summary>
		static void Unlock()
		{
			// TimerEventProcessor is static, so it is invoked with a null target.
			typeof(frmMain).GetMethod("TimerEventProcessor", ALL).Invoke(null, new object[] { null, EventArgs.Empty });
		}

		static void Select(frmMain main, string text)
		{
			// The node that MainTests.Find returns for the text becomes the tree's selection,
			// which the following job acts on.
			Get<TreeView>(main, "treeProject").SelectedNode = MainTests.Find(Get<TreeView>(main, "treeProject").Nodes, text);
		}

		static Control Editor(frmMain main)
		{
			// The editor for the selected node is the first control of the client panel.
			return Get<Panel>(main, "panClientArea").Controls[0];
		}

		[Fact]
		public void TransmitReceive_DcipNode_LockRefusesSecondJob_EntriesComeBackWithDesignations()
		{
			// Saved here and restored in finally, so the next test starts in the same directory
			// whatever the job did.
			string cwd = Environment.CurrentDirectory;
			using (frmMain main = Start())
			try
			{
				DCIPGateway gw = Get<DCIPGatewayCollection>(main, "_gwcol")[0];
				DCIPEntry entry = new DCIPEntry();
				entry.Address = "000011";
				entry.Designation = "Müller";
				gw.Entries.Add(entry);
				Select(main, "SIVS 610");
				// A transmit shows two message boxes in this order, and Run returns their texts.
				Assert.Equal(new[] { main.GetText("TextDaten_004"), main.GetText("TextDaten_001") },
					Run(() => Call(main, "mnuMain_File_Transmit_Click")));
				Assert.Single(gw.Entries);
				// Within the bus lock time the next job is refused.
				Assert.Equal(new[] { main.GetText("VarioBusReady") }, Run(() => Call(main, "mnuMain_File_Receive_Click")));

				Unlock();
				DCIPEntry extra = new DCIPEntry();
				extra.Address = "000012";
				gw.Entries.Add(extra);
				// The receive replaces the entries with those read from the device. The extra
				// entry is gone, and the first keeps its designation.
				Assert.Equal(new[] { main.GetText("TextDaten_001") }, Run(() => Call(main, "mnuMain_File_Receive_Click")));
				Assert.Single(Get<DCIPGatewayCollection>(main, "_gwcol"));
				Assert.Single(gw.Entries);
				Assert.Equal("000011", gw.Entries[0].Address);
				Assert.Equal("Müller", gw.Entries[0].Designation);
				// After the receive, the entries editor is shown.
				Assert.IsType<ucEntries>(Editor(main));
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void TransmitReceive_NoDeviceAtAddress_EndInDoesNotAnswer()
		{
			string cwd = Environment.CurrentDirectory;
			using (frmMain main = Start())
			try
			{
				// The SIVS's bus address is changed to one where no device is.
				Select(main, "SIVS 610");
				// The address is changed on the model directly, without going through the editor.
				Get<DCIPGatewayCollection>(main, "_gwcol")[0].VabusAddress = 210;
				Assert.Equal(new[] { main.GetText("TextDaten_004"), main.GetText("TextRecive_006") },
					Run(() => Call(main, "mnuMain_File_Transmit_Click")));
				Unlock();
				Assert.Equal(new[] { main.GetText("TextRecive_006") }, Run(() => Call(main, "mnuMain_File_Receive_Click")));
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void TransmitReceive_SimNode_Toolbar()
		{
			string cwd = Environment.CurrentDirectory;
			using (frmMain main = Start())
			try
			{
				Tallavel.SIM.Config.SIMGateway sim = Get<DCIPGatewayCollection>(main, "_gwcol")[0].SIMGateway[0];
				sim.BaseParameter.VideoMode = 2;
				Select(main, "SIM 740");
				// The toolbar handler chooses its job from the button named in the event
				// arguments.
				MethodInfo click = typeof(frmMain).GetMethod("tobMain_ButtonClick", ALL);
				Assert.Equal(new[] { main.GetText("TextDaten_004"), main.GetText("TextDaten_001") }, Run(() => click.Invoke(main,
					new object[] { null, new ToolBarButtonClickEventArgs(Get<ToolBarButton>(main, "tbb_Transmit")) })));

				Unlock();
				// VideoMode is changed after the transmit of 2, so the receive must bring back 2
				// from the device.
				sim.BaseParameter.VideoMode = 3;
				Assert.Equal(new[] { main.GetText("TextDaten_001") }, Run(() => click.Invoke(main,
					new object[] { null, new ToolBarButtonClickEventArgs(Get<ToolBarButton>(main, "tbb_Receive")) })));
				Assert.Equal(2, Get<DCIPGatewayCollection>(main, "_gwcol")[0].SIMGateway[0].BaseParameter.VideoMode);
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void ReadTypeAndVersion_ContextMenu_ShownInEditor()
		{
			string cwd = Environment.CurrentDirectory;
			using (frmMain main = Start())
			try
			{
				Select(main, "SIVS 610");
				// The type and version read from the context menu shows no message box, and its
				// results appear in the gateway editor.
				Assert.Empty(Run(() => Call(main, "menuItem11_Click")));
				Control editor = Editor(main);
				Assert.IsType<ucGateway>(editor);
				Assert.StartsWith("DCIP", editor.Controls.Find("lblDeviceTypeValue", true)[0].Text);
				Assert.NotEqual("", editor.Controls.Find("lblVersionValue", true)[0].Text);
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void FirmwareUpdate_EmptyOrNonHexAddressDoesNothing_HexFileWrittenAndChecksumRead()
		{
			string cwd = Environment.CurrentDirectory;
			string hex = Path.Combine(Path.GetTempPath(), "i8fw" + Guid.NewGuid().ToString("N") + ".hex");
			// Three records in Intel HEX format with CRLF line ends; only the run of the update is
			// checked, not the written content.
			File.WriteAllText(hex, ":100000000102030405060708090A0B0C0D0E0F1068\r\n:0400100011121314A2\r\n:00000001FF\r\n");
			using (frmFirmwareUpdate fw = new frmFirmwareUpdate("1", "de"))
			try
			{
				fw.Show();
				MethodInfo start = typeof(frmFirmwareUpdate).GetMethod("btnStart_Click_1", ALL);
				int windows = 0;
				// An empty and a non-hex address are each tried after radioButton8_Click, and
				// neither may open any window besides message boxes.
				foreach (string text in new[] { "", "G" })
				{
					Get<TextBox>(fw, "txtAdresse").Text = text;
					typeof(frmFirmwareUpdate).GetMethod("radioButton8_Click", ALL).Invoke(fw, new object[] { null, EventArgs.Empty });
					Run(() => start.Invoke(fw, new object[] { null, EventArgs.Empty }), f => windows++);
				}
				Assert.Equal(0, windows);

				// The file dialog is filled through its private combo box and open-button fields,
				// which picks the hex file. The status window is left to close itself.
				Action<Form> open = f =>
				{
					windows++;
					if (!(f is frmConnStatus))
					{
						FileDialog dialog = Get<FileDialog>(fw, "openFileDialog1");
						((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", ALL).GetValue(dialog)).Text = hex;
						((Button)typeof(FileDialog).GetField("openSaveButton", ALL).GetValue(dialog)).PerformClick();
					}
				};
				Get<TextBox>(fw, "txtAdresse").Text = "D1";
				Assert.Empty(Run(() => start.Invoke(fw, new object[] { null, EventArgs.Empty }), open));
				// More than five windows other than message boxes must have opened during the
				// update.
				Assert.True(windows > 5);
				// At least one of the two address bytes kept by the dialog is nonzero once the
				// update has run.
				Assert.NotEqual(0, Get<byte>(fw, "_adr_low") + Get<byte>(fw, "_adr_high"));

				// LF line ends, none after the last line; the address as the scroll bar writes it
				File.WriteAllText(hex, ":100000000102030405060708090A0B0C0D0E0F1068\n:0400100011121314A2\n:00000001FF");
				// The lower-case address must work as the upper-case one did.
				Get<TextBox>(fw, "txtAdresse").Text = "d1";
				windows = 0;
				Assert.Empty(Run(() => start.Invoke(fw, new object[] { null, EventArgs.Empty }), open));
				Assert.True(windows > 5);
			}
			finally
			{
				File.Delete(hex);
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void FirmwareUpdate_HexLineBuiltFromParsedFieldsGivesTheSameLine()
		{
			// HexFileLine is reached by name and built through Activator, once from a text line
			// and once from the parsed fields.
			Type type = typeof(frmFirmwareUpdate).Assembly.GetType("Tallavel.DCIP.Config.HexFileLine");
			string line = ":100100000102030405060708090A0B0C0D0E0F1067";
			object parsed = Activator.CreateInstance(type, line);
			object built = Activator.CreateInstance(type, ':', Get<byte>(parsed, "_Length"), Get<byte[]>(parsed, "_Address"),
				Get<byte>(parsed, "_RecordType"), Get<byte[]>(parsed, "_DataField"));
			// The line built from the parsed length, address, record type and data must equal the
			// source text, checksum included.
			Assert.Equal(line, type.GetProperty("HexFileLineUsed").GetValue(built));
			// a parsed record's checksum leaves its own checksum byte out
			foreach (string record in new[] { line, ":00000001FF" })
				Assert.Equal(Convert.ToByte(record.Substring(record.Length - 2), 16),
					type.GetMethod("CalculateCheckSum").Invoke(Activator.CreateInstance(type, record), null));
		}
	}
}
