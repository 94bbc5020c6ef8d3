/*
 * A fixed-size modal dialog that shows the localized program name and the assembly version. OK
 * serves as both accept and cancel button, so Enter and Escape both close it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Zeigt Programmname und Version.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		public frmAbout()
		{
			InitializeComponent();
			// Set after InitializeComponent has created the label. The version is read from the
			// assembly that contains this class.
			lblVersion.Text = "Version " + typeof(frmAbout).Assembly.GetName().Version.ToString();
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
			this.lblName = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.lblName.Location = new System.Drawing.Point(12, 16);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(276, 24);
			this.lblName.TabIndex = 0;
			this.lblName.Text = RessourceHelper.GetText("DCIPCO600");
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(12, 48);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(276, 20);
			this.lblVersion.TabIndex = 1;
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(105, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// frmAbout
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(300, 116);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = RessourceHelper.GetText("Info");
			this.ResumeLayout(false);
		}
		#endregion
	}
}
