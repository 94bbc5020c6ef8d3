/*
 * A modal dialog that asks for a plant name, a DCIP name and one of two device types. The caller
 * first reads the result code from give_Gateway, then reads the names from give_ObjName and
 * give_DCIPName. Calling setMaske before give_Gateway turns the dialog into a rename dialog that
 * has only the plant name field.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Fragt Anlagenname, DCIP-Name und DCIP-Typ für ein neues Gerät ab. Nach setMaske() dient
	/// das Fenster nur zum Umbenennen der Anlage.
	/// </summary>
	public class frmCreateObject : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label lblObject;
		private System.Windows.Forms.Label lblDCIP;
		private System.Windows.Forms.GroupBox grpType;
		private System.Windows.Forms.RadioButton rdoDCIP740;
		private System.Windows.Forms.RadioButton rdoDCIP600;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public frmCreateObject()
		{
			InitializeComponent();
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
			this.lblObject = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.lblDCIP = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.grpType = new System.Windows.Forms.GroupBox();
			this.rdoDCIP740 = new System.Windows.Forms.RadioButton();
			this.rdoDCIP600 = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpType.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblObject
			// 
			this.lblObject.Location = new System.Drawing.Point(12, 15);
			this.lblObject.Name = "lblObject";
			this.lblObject.Size = new System.Drawing.Size(100, 20);
			this.lblObject.TabIndex = 0;
			this.lblObject.Text = RessourceHelper.GetText("Anlage") + ":";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(116, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(180, 20);
			this.textBox1.TabIndex = 1;
			// 
			// lblDCIP
			// 
			this.lblDCIP.Location = new System.Drawing.Point(12, 43);
			this.lblDCIP.Name = "lblDCIP";
			this.lblDCIP.Size = new System.Drawing.Size(100, 20);
			this.lblDCIP.TabIndex = 2;
			this.lblDCIP.Text = RessourceHelper.GetText("DCIP-Name") + ":";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(116, 40);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(180, 20);
			this.textBox2.TabIndex = 3;
			this.textBox2.Text = "DCIP1";
			// 
			// grpType
			// 
			this.grpType.Controls.Add(this.rdoDCIP740);
			this.grpType.Controls.Add(this.rdoDCIP600);
			this.grpType.Location = new System.Drawing.Point(12, 70);
			this.grpType.Name = "grpType";
			this.grpType.Size = new System.Drawing.Size(284, 48);
			this.grpType.TabIndex = 4;
			this.grpType.TabStop = false;
			this.grpType.Text = RessourceHelper.GetText("Gerät");
			// 
			// rdoDCIP740
			// 
			this.rdoDCIP740.Checked = true;
			this.rdoDCIP740.Location = new System.Drawing.Point(12, 18);
			this.rdoDCIP740.Name = "rdoDCIP740";
			this.rdoDCIP740.Size = new System.Drawing.Size(110, 22);
			this.rdoDCIP740.TabIndex = 0;
			this.rdoDCIP740.TabStop = true;
			this.rdoDCIP740.Text = "DCIP 740";
			// 
			// rdoDCIP600
			// 
			this.rdoDCIP600.Location = new System.Drawing.Point(140, 18);
			this.rdoDCIP600.Name = "rdoDCIP600";
			this.rdoDCIP600.Size = new System.Drawing.Size(110, 22);
			this.rdoDCIP600.TabIndex = 1;
			this.rdoDCIP600.Text = "DCIP 600";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(110, 130);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 24);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(206, 130);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 24);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = RessourceHelper.GetText("frmCom_02");
			// 
			// frmCreateObject
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(308, 166);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grpType);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.lblDCIP);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.lblObject);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCreateObject";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = RessourceHelper.GetText("Neue Anlage");
			this.grpType.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Zeigt das Fenster modal.
		/// </summary>
		/// <returns>1 = DCIP 740, 2 = DCIP 600 (nach setMaske: 1 = OK), 0 = abgebrochen.</returns>
		public byte give_Gateway()
		{
			// Cancel, Escape or closing the window all produce a result other than OK, so the
			// method returns 0. The text fields can still be read afterwards.
			if (this.ShowDialog() != DialogResult.OK)
			{
				return 0;
			}
			if (rdoDCIP740.Checked)
			{
				return 1;
			}
			return 2;
		}

		/// <summary>
		/// Anlagenname.
		/// </summary>
		public string give_ObjName()
		{
			return textBox1.Text;
		}

		/// <summary>
		/// Name des DCIP.
		/// </summary>
		public string give_DCIPName()
		{
			return textBox2.Text;
		}

		/// <summary>
		/// Maske zum Umbenennen der Anlage: nur der Anlagenname bleibt.
		/// </summary>
		public void setMaske()
		{
			this.Text = RessourceHelper.GetText("Anlage umbenennen");
			lblDCIP.Visible = false;
			textBox2.Visible = false;
			grpType.Visible = false;
			// In rename mode the hidden radio buttons cannot be changed, so checking the first
			// type here makes OK return 1.
			rdoDCIP740.Checked = true;
			btnOK.Top = lblDCIP.Top;
			btnCancel.Top = lblDCIP.Top;
			// Shrinks the window so it ends 12 pixels below the moved buttons. With the designer
			// layout the buttons move to 43, and the height becomes 43 + 24 + 12 = 79.
			this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, btnOK.Bottom + 12);
		}
	}
}
