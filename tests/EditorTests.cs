using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tallavel.DCIP.Config;
using Tallavel.SIM.Config;
using Tallavel.SIM.Config.Conn;
using Xunit;

namespace DCIPConfig.Tests
{
	/// <summary>
	/// The editors shown for a selected tree node, driven through their controls; every change
	/// must land in the model object handed in.
	/// </summary>
	public class EditorTests
	{
		static T Find<T>(Control root, string name) where T : Control
		{
			return (T)root.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Runs the action, answering each message box it shows; returns how many were shown.
		/// </summary>
		static int Answer(DialogResult answer, Action action)
		{
			int shown = 0;
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.GetType().Name.Contains("MessageBox") && f.Visible)
					{
						shown++;
						f.DialogResult = answer;
						break;
					}
				}
			};
			t.Start();
			action();
			t.Stop();
			t.Dispose();
			return shown;
		}

		/// <summary>
		/// Calls a control's own event handler, e.g. the grid edit box's KeyDown.
		/// </summary>
		static void Handler(object target, string name, params object[] args)
		{
			target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
		}

		static Form Show(Control uc)
		{
			Form f = new Form();
			f.ClientSize = new System.Drawing.Size(uc.Width + 16, uc.Height + 16);
			f.Controls.Add(uc);
			f.Show();
			Application.DoEvents();
			return f;
		}

		/// <summary>
		/// ucEntries as frmMain creates it. Made by name: it joins the build only with frmMain,
		/// whose texts it reads.
		/// </summary>
		static UserControl NewEntries(DCIPGateway gw, bool sim740)
		{
			Type t = typeof(DCIPGateway).Assembly.GetType("Tallavel.DCIP.Config.ucEntries");
			Assert.True(t != null, "ucEntries is not in the build yet (it needs frmMain)");
			return (UserControl)Activator.CreateInstance(t, gw.Entries, gw.EntrySelect, sim740, gw);
		}

		static TextBox Column(DataGrid g, string mapping)
		{
			return ((DataGridTextBoxColumn)g.TableStyles[0].GridColumnStyles[mapping]).TextBox;
		}

		/// <summary>
		/// Types an address into the address cell of a row, then moves on to the next column,
		/// which commits it.
		/// </summary>
		static void TypeAddress(UserControl uc, DataGrid g, int row, string text)
		{
			g.CurrentCell = new DataGridCell(row, 0);
			TextBox tb = Column(g, "TextBox_Col");
			tb.Text = text;
			tb.Select(text.Length, 0);
			Handler(uc, "dataGridTextBox_KeyDown", tb, new KeyEventArgs(Keys.D0 + (text[text.Length - 1] - '0')));
			g.CurrentCell = new DataGridCell(row, 1);
			Application.DoEvents();
			// Under Mono the Tab that moved on then reaches the address box as a key press.
			typeof(TextBox).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tb, new object[] { new KeyPressEventArgs('\t') });
		}

		[Fact]
		public void Entries_AddChangeDelete_RefusesWrongAndDuplicateAddress()
		{
			DCIPGateway gw = new DCIPGateway();
			gw.EntrySelect.ComAem = true;
			gw.EntrySelect.DCA = true;
			gw.EntrySelect.TME = true;
			UserControl uc = NewEntries(gw, false);
			using (Form f = Show(uc))
			{
				DataGrid g = Find<DataGrid>(uc, "dataGrid1");
				TypeAddress(uc, g, 0, "42");
				Assert.Equal(1, gw.Entries.Count);
				Assert.Equal("000042", gw.Entries[0].Address);
				Assert.Equal("DCIP Software Client", gw.Entries[0].DeviceType);

				Column(g, "TextBox_Com").Text = "97123456-01";
				Column(g, "TextBox_TME").Text = "0971";
				Column(g, "TextBox_Phone").Text = "97123456";
				g.CurrentCell = new DataGridCell(0, 4);
				TextBox design = Column(g, "TextBox_Designation");
				design.Text = "Müller";
				Assert.Equal("97123456-01", gw.Entries[0].COM_AEM_Number);
				Assert.Equal("0971", gw.Entries[0].TME_Code);
				Assert.Equal("97123456", gw.Entries[0].Phonenumber);
				Assert.Equal("Müller", gw.Entries[0].Designation);
				// Down from the designation: the grid moves on to the new row, and the key's release
				// puts the cursor into its address cell, which stays empty.
				design.Focus();
				g.CurrentCell = new DataGridCell(1, 4);
				uc.GetType().GetMethod("MyKeyUp").Invoke(uc, new object[] { null, new KeyEventArgs(Keys.Down) });
				Assert.Equal("", g[1, 0].ToString());
				// A second entry: its designation box, left once the grid is back on the first row,
				// still holds the second row's text, which must not reach the first entry.
				TypeAddress(uc, g, 1, "43");
				g.CurrentCell = new DataGridCell(1, 4);
				design.Focus();
				g.CurrentCell = new DataGridCell(0, 0);
				Assert.Equal("Müller", gw.Entries[0].Designation);
				// Shift passes without a message (Mono's KeyValue holds the Shift bit as well).
				Assert.Equal(0, Answer(DialogResult.OK, () => Handler(uc, "dataGridCOM_KeyDown", Column(g, "TextBox_Com"), new KeyEventArgs(Keys.ShiftKey | Keys.Shift))));

				// A letter is refused with a message; a taken address with a message and no entry.
				Assert.Equal(1, Answer(DialogResult.OK, () => Handler(uc, "dataGridTextBox_KeyDown", Column(g, "TextBox_Col"), new KeyEventArgs(Keys.A))));
				Assert.Equal(1, Answer(DialogResult.OK, () => TypeAddress(uc, g, 2, "42")));
				Assert.Equal(2, gw.Entries.Count);

				g.CurrentCell = new DataGridCell(0, 0);
				Answer(DialogResult.No, () => Find<Button>(uc, "btnDelete").PerformClick());
				Assert.Equal(2, gw.Entries.Count);
				Answer(DialogResult.Yes, () => Find<Button>(uc, "btnDelete").PerformClick());
				Assert.Equal(1, gw.Entries.Count);
			}
		}

		[Fact]
		public void Entries_RowChangeKeepsOwnAddressAndAddsTypedRow_DelInNewRow()
		{
			DCIPGateway gw = GatewayWithEntries("000042");
			UserControl uc = NewEntries(gw, false);
			using (Form f = Show(uc))
			{
				DataGrid g = Find<DataGrid>(uc, "dataGrid1");
				TextBox tb = Column(g, "TextBox_Col");
				// An arrow key in an existing address, then another cell: no 'in use' message.
				g.CurrentCell = new DataGridCell(0, 0);
				tb.Select(tb.Text.Length, 0);
				Assert.Equal(0, Answer(DialogResult.OK, () =>
				{
					Handler(uc, "dataGridTextBox_KeyDown", tb, new KeyEventArgs(Keys.Right));
					g.CurrentCell = new DataGridCell(0, 1);
				}));
				Assert.Equal("000042", gw.Entries[0].Address);
				// An address typed in the new row, then a click onto the existing row, is added.
				g.CurrentCell = new DataGridCell(1, 0);
				tb.Text = "43";
				tb.Select(2, 0);
				Handler(uc, "dataGridTextBox_KeyDown", tb, new KeyEventArgs(Keys.D3));
				g.CurrentCell = new DataGridCell(0, 1);
				Assert.Equal(2, gw.Entries.Count);
				Assert.Equal("000043", gw.Entries[1].Address);
				// Del in the new row leaves the entries alone.
				g.CurrentCell = new DataGridCell(2, 0);
				Handler(uc, "dataGridTextBox_KeyDown", tb, new KeyEventArgs(Keys.Delete));
				Assert.Equal(2, gw.Entries.Count);
			}
		}

		[Fact]
		public void Entries_Sim740_ShowsDeviceType_KeepsMasterAddress()
		{
			DCIPGateway gw = GatewayWithEntries("000005", "000007");
			gw.Entries[0].DeviceType = "Tür ohne Video";
			SIMGateway sim = new SIMGateway();
			sim.BaseParameter.MoAdress = "5";
			SIMAddresses multi = new SIMAddresses();
			multi.Addresses = 5;
			sim.MultiAddresses.Add(multi);
			gw.SIMGateway.Add(sim);
			gw.EntrySelect.ComAem = true;
			UserControl uc = NewEntries(gw, true);
			using (Form f = Show(uc))
			{
				DataGrid g = Find<DataGrid>(uc, "dataGrid1");
				Assert.False(Find<CheckBox>(uc, "chkCOM").Visible);
				// Only the shown columns have a style (Mono draws none after a style without a
				// column): 0 address, 1 type, 2 designation.
				Assert.Equal(3, g.TableStyles[0].GridColumnStyles.Count);
				Assert.Equal("Tür ohne Video", g[0, 1].ToString());
				// A column switched on is bound and shown before the type.
				gw.Entries[0].Phonenumber = "0971123";
				Find<CheckBox>(uc, "chkPhone").Checked = true;
				Assert.Equal("0971123", g[0, 1].ToString());
				Assert.True(g.TableStyles[0].GridColumnStyles["TextBox_Type"].ReadOnly);

				g.CurrentCell = new DataGridCell(0, 0);
				// Confirmed, then refused: address 5 is the SIM's master address.
				Assert.Equal(2, Answer(DialogResult.Yes, () => Find<Button>(uc, "btnDelete").PerformClick()));
				Assert.Equal(2, gw.Entries.Count);
				Assert.Equal(1, sim.MultiAddresses.Count);
			}
		}

		[Fact]
		public void ProjectDcipSivs_ChangeIsInModel()
		{
			DCIPGateway gw = new DCIPGateway();
			gw.Project.CEmail = "alt@example.org";
			ucProject uc = new ucProject(gw.Project);
			using (Form f = Show(uc))
			{
				Assert.Equal("alt@example.org", Find<TextBox>(uc, "txtCEmail").Text);
				Find<TextBox>(uc, "txtProjectName").Text = "Wohnanlage Süd";
				Find<TextBox>(uc, "txtIPhone").Text = "0711 123";
				Assert.Equal("Wohnanlage Süd", gw.Project.ProjectName);
				Assert.Equal("0711 123", gw.Project.IPhone);
			}

			TreeNode node = new TreeNode("DCIP 740 DCIP1");
			ucPcClient pc = new ucPcClient(gw, node);
			using (Form f = Show(pc))
			{
				Find<TextBox>(pc, "txtName").Text = "Haus B";
				Find<TextBox>(pc, "txtIPAddress").Text = "10.0.0.7";
				Find<TextBox>(pc, "txtPassword").Text = "geheim";
				Assert.Equal("Haus B", gw.Name);
				Assert.Equal("DCIP 740 Haus B", node.Text);
				Assert.Equal("10.0.0.7", gw.IPAddress);
				Assert.Equal("geheim", gw.Password);
			}

			ucGateway sivs = new ucGateway(gw, "SIVS 610", "SIVS 610", "V2.1");
			using (Form f = Show(sivs))
			{
				Assert.Equal("V2.1", Find<Label>(sivs, "lblVersionValue").Text);
				Find<TextBox>(sivs, "txtAddress").Text = "00FFD2";
				Find<NumericUpDown>(sivs, "numVabusAddress").Value = 210;
				Find<ComboBox>(sivs, "cmbCommunication").SelectedItem = "Half Duplex";
				Assert.Equal("00FFD2", gw.Address);
				Assert.Equal(210, gw.VabusAddress);
				Assert.Equal("Half Duplex", gw.Communication);
			}
		}

		[Fact]
		public void Sim740_ChangeIsInGiveActData_SetListViewShowsReadDevices()
		{
			DCIPGateway gw = new DCIPGateway();
			SIMGateway sim = new SIMGateway();
			SIMTaste key = new SIMTaste();
			key.Taste_Number = "1";
			sim.Button.Add(key);
			SIMMessage msg = new SIMMessage();
			msg.Nr = 1;
			sim.FixedMultiMessages.Add(msg);
			ucSIMConfig uc = new ucSIMConfig(sim, "SIM 740", "1.0", gw);
			using (Form f = Show(uc))
			{
				Find<NumericUpDown>(uc, "numGroup").Value = 3;
				Find<TextBox>(uc, "txtMoAdress").Text = "5";
				Find<ListView>(uc, "lstKeys").Items[0].Selected = true;
				Find<TextBox>(uc, "txtKeyDescription").Text = "Licht";
				Find<ListView>(uc, "lstMessages").Items[0].Selected = true;
				Find<TextBox>(uc, "txtMessageOn").Text = "Tür offen";
				SIMGateway act = uc.giveActData();
				Assert.Same(sim, act);
				Assert.Equal(3, act.BaseParameter.Group);
				Assert.Equal("5", act.BaseParameter.MoAdress);
				Assert.Equal("Licht", act.Button[0].Taste_Description);
				Assert.Equal("Tür offen", act.FixedMultiMessages[0].Description);
				Assert.True(gw.GatwayChanged);

				SIMGateway read = new SIMGateway();
				read.AddressDeviceType[4] = "Tür ohne Video";
				read.AddressDeviceType[256] = "DCIP Software Client";
				uc.SetListView(read);
				ListView list = Find<ListView>(uc, "lstAddresses");
				Assert.Equal("Tür ohne Video", list.Items[4].SubItems[1].Text);
				// Addresses 255 and 256 have no row, so row 254 is address 257.
				Assert.Equal("257", list.Items[254].Text);
				Assert.Equal("DCIP Software Client", list.Items[254].SubItems[1].Text);
				Assert.Equal("Tür ohne Video", sim.AddressDeviceType[4]);
			}
		}

		[Fact]
		public void SimCompare_EntriesFollowSimAddressList()
		{
			DCIPGateway gw = GatewayWithEntries("000005", "000009");
			gw.Entries[0].Designation = "Müller";
			SIMGateway sim = new SIMGateway();
			sim.AddressDeviceType[4] = "Tür ohne Video";
			sim.AddressDeviceType[6] = "DCIP Software Client";
			sim.AddressDeviceType[8] = "unbekannt";
			gw.SIMGateway.Add(sim);
			DCIPGatewayCollection col = new DCIPGatewayCollection();
			col.Add(gw);
			new frmSimCompare(col, 0, 0);
			Assert.Equal(2, gw.Entries.Count);
			Assert.Equal("Müller", gw.Entries[0].Designation);
			Assert.Equal("Tür ohne Video", gw.Entries[0].DeviceType);
			Assert.Equal(DCIPDestination.SUS, gw.Entries[0].ConnectedBus);
			Assert.Equal(7, Convert.ToInt32(gw.Entries[1].Address));
			Assert.Equal(DCIPDestination.SCP, gw.Entries[1].ConnectedBus);
		}

		static DCIPGateway GatewayWithEntries(params string[] addresses)
		{
			DCIPGateway gw = new DCIPGateway();
			foreach (string a in addresses)
			{
				DCIPEntry e = new DCIPEntry();
				e.Address = a;
				e.DeviceType = "";
				gw.Entries.Add(e);
			}
			return gw;
		}

		[Fact]
		public void Inputs_AssignAndRemoveEntryOnEachInput()
		{
			DCIPGateway gw = GatewayWithEntries("000011", "000012");
			gw.Entries[1].Designation = "Tür";
			using (Form f = new Form())
			{
				ucInput uc = new ucInput(gw.IOs, gw);
				f.Controls.Add(uc);
				f.Show();
				for (int n = 1; n <= 4; n++)
				{
					Find<CheckBox>(uc, "chkInput" + n).Checked = true;
					ComboBox cmb = Find<ComboBox>(uc, "cmbInput" + n);
					Assert.True(cmb.Enabled);
					// The list draws its items only at the height the toolkit gives the font.
					Assert.Equal(new ComboBox { Font = cmb.Font }.ItemHeight, cmb.ItemHeight);
					cmb.SelectedIndex = 1;
				}
				Assert.Equal(4, gw.IOs.Count);
				for (int n = 1; n <= 4; n++)
				{
					Assert.Equal(n, gw.IOs[n - 1].Number);
					Assert.Equal("000012  Tür", gw.IOs[n - 1].Functions[0].Parameter);
				}
				Find<CheckBox>(uc, "chkInput2").Checked = false;
				Assert.Equal(3, gw.IOs.Count);
				Assert.DoesNotContain(gw.IOs.Cast<DCIPIO>(), io => io.Number == 2);
			}
		}
	}
}
