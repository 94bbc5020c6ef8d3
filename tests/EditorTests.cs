using System;
using System.Linq;
using System.Windows.Forms;
using Tallavel.DCIP.Config;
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
