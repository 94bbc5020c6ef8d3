using System;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Compares a SIVS 610's address entries with the address list of a SIM 740. The work is done
	/// in the constructor; frmMain only constructs it and then reads the gateway's entries.
	/// </summary>
	public class frmSimCompare : System.Windows.Forms.Form
	{
		private const string TXTUNKOWN = "unbekannt";
		private const string TXTSIEDLEHT = "Tallavel HT";
		private const string TXTDOORWITHOUT = "Tür ohne Video";
		private const string TXTDOORMECHANISCH = "Tür mit Video HV mech.";
		private const string TXTDOORDIGITAL = "Tür mit Video HV digital";
		private const string TXTSOFTPHONE = "DCIP Software Client";

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Address j of the SIM list of gateway simIndex has its device type at index j - 1. Each
		/// address with a known device keeps its entry in gateway selected (designation and
		/// numbers stay) or gets a new one, and takes the SIM's device type; a software client is
		/// on the SCP bus, doors and HT on the SUS bus. Entries the SIM does not know are dropped.
		/// Without a SIM 740 the entries stay as they are.
		/// </summary>
		public frmSimCompare(DCIPGatewayCollection gwcol, byte selected, byte simIndex)
		{
			InitializeComponent();

			if (gwcol[simIndex] == null || gwcol[simIndex].SIMGateway.Count == 0)
			{
				return;
			}

			string[] types = gwcol[simIndex].SIMGateway[0].AddressDeviceType;
			DCIPEntryCollection entries = gwcol[selected].Entries;
			DCIPEntryCollection result = new DCIPEntryCollection();
			for (int j = 1; j <= types.Length; j++)
			{
				string type = types[j - 1];
				if (type == null || type == "" || type == TXTUNKOWN || type == "Unknown")
				{
					continue;
				}

				DCIPEntry entry = null;
				for (int k = 0; k < entries.Count; k++)
				{
					if (entries[k].Address != "" && Convert.ToInt32(entries[k].Address) == j)
					{
						entry = entries[k];
						break;
					}
				}
				if (entry == null)
				{
					entry = new DCIPEntry();
					entry.Address = Convert.ToString(j);
				}

				entry.DeviceType = type;
				if (type == TXTSOFTPHONE)
				{
					entry.ConnectedBus = DCIPDestination.SCP;
				}
				else if (type == TXTDOORDIGITAL || type == TXTDOORMECHANISCH || type == TXTDOORWITHOUT || type == TXTSIEDLEHT)
				{
					entry.ConnectedBus = DCIPDestination.SUS;
				}
				result.Add(entry);
			}
			gwcol[selected].Entries = result;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			// 
			// frmSimCompare
			// 
			this.ClientSize = new System.Drawing.Size(292, 100);
			this.Name = "frmSimCompare";
			this.Text = "SIM 740";
		}
	}
}
