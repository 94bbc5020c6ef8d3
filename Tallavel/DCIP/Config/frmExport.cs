/*
 * Lets the user save the entries of one gateway as a semicolon-separated text file. The
 * constructor fills the summary label and proposes a file name made from the part name and the
 * gateway name. The export button writes a header line and one line per entry, then closes the
 * window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Schreibt die Einträge eines Gateways in eine Datei (CSV, Trennzeichen ';'), die der
	/// Benutzer wählt.
	/// </summary>
	public class frmExport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblGateway;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.ComponentModel.Container components = null;

		private DCIPGateway _gateway;
		private DCIPEntryCollection _entrycol;

		public frmExport(DCIPGateway gateway, DCIPEntryCollection entrycol)
		{
			InitializeComponent();
			_gateway = gateway;
			_entrycol = entrycol;
			lblGateway.Text = _gateway.PartName + " - " + _gateway.Name + " (" + _gateway.Address + "): "
				+ _entrycol.Count.ToString() + " " + RessourceHelper.GetText("Einträge");
			saveFileDialog1.FileName = _gateway.PartName + "_" + _gateway.Name + ".csv";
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
		private void InitializeComponent()
		{
			this.lblGateway = new System.Windows.Forms.Label();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// lblGateway
			// 
			this.lblGateway.Location = new System.Drawing.Point(12, 12);
			this.lblGateway.Name = "lblGateway";
			this.lblGateway.Size = new System.Drawing.Size(316, 36);
			this.lblGateway.TabIndex = 0;
			// 
			// btnExport
			// 
			this.btnExport.Location = new System.Drawing.Point(142, 56);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(90, 24);
			this.btnExport.TabIndex = 1;
			this.btnExport.Text = RessourceHelper.GetText("Exportieren...");
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(238, 56);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(90, 24);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = RessourceHelper.GetText("Schließen");
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "csv";
			this.saveFileDialog1.Filter = "CSV (*.csv)|*.csv|" + RessourceHelper.GetText("Alle Dateien") + " (*.*)|*.*";
			// 
			// frmExport
			// 
			this.AcceptButton = this.btnExport;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(340, 92);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.lblGateway);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmExport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnExport_Click(object sender, System.EventArgs e)
		{
			if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			// Passing false overwrites an existing file instead of appending to it. The using
			// block disposes the writer even if writing fails, and an exception from opening or
			// writing is not caught here.
			using (StreamWriter writer = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8))
			{
				writer.WriteLine("Address;COM_AEM_Number;Phonenumber;TME_Code;ConnectedBus;FreeConfiguration;Designation;DeviceType");
				foreach (DCIPEntry entry in _entrycol)
				{
					// The field order must match the header line above. Values are written as they
					// are, without quoting.
					writer.WriteLine(entry.Address + ";" + entry.COM_AEM_Number + ";" + entry.Phonenumber + ";"
						+ entry.TME_Code + ";" + entry.ConnectedBus.ToString() + ";" + entry.FreeConfiguration + ";"
						+ entry.Designation + ";" + entry.DeviceType);
				}
			}
			this.Close();
		}
	}
}
