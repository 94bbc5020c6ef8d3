using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Editor for a DCIP's name, IP address and password. The name's tree node follows the name.
	/// </summary>
	public class ucPcClient : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox grpDCIP;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblIPAddress;
		private System.Windows.Forms.TextBox txtIPAddress;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.ComponentModel.Container components = null;

		private DCIPGateway _gateway;
		private TreeNode _node;

		public ucPcClient(DCIPGateway gateway, TreeNode node)
		{
			_gateway = gateway;
			_node = node;
			InitializeComponent();
			txtName.Text = _gateway.Name;
			txtIPAddress.Text = _gateway.IPAddress;
			txtPassword.Text = _gateway.Password;
			// The handlers are attached after the boxes are filled, so loading neither writes back
			// nor renames the node.
			this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			this.txtIPAddress.TextChanged += new System.EventHandler(this.txtIPAddress_TextChanged);
			this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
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
			this.grpDCIP = new System.Windows.Forms.GroupBox();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblIPAddress = new System.Windows.Forms.Label();
			this.txtIPAddress = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.grpDCIP.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpDCIP
			// 
			this.grpDCIP.Controls.Add(this.lblName);
			this.grpDCIP.Controls.Add(this.txtName);
			this.grpDCIP.Controls.Add(this.lblIPAddress);
			this.grpDCIP.Controls.Add(this.txtIPAddress);
			this.grpDCIP.Controls.Add(this.lblPassword);
			this.grpDCIP.Controls.Add(this.txtPassword);
			this.grpDCIP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpDCIP.Location = new System.Drawing.Point(8, 8);
			this.grpDCIP.Name = "grpDCIP";
			this.grpDCIP.Size = new System.Drawing.Size(320, 112);
			this.grpDCIP.TabIndex = 0;
			this.grpDCIP.TabStop = false;
			this.grpDCIP.Text = "DCIP";
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(8, 24);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(96, 20);
			this.lblName.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(112, 22);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(192, 20);
			this.txtName.TabIndex = 0;
			// 
			// lblIPAddress
			// 
			this.lblIPAddress.Location = new System.Drawing.Point(8, 52);
			this.lblIPAddress.Name = "lblIPAddress";
			this.lblIPAddress.Size = new System.Drawing.Size(96, 20);
			this.lblIPAddress.Text = RessourceHelper.GetText("IP-Adresse");
			// 
			// txtIPAddress
			// 
			this.txtIPAddress.Location = new System.Drawing.Point(112, 50);
			this.txtIPAddress.Name = "txtIPAddress";
			this.txtIPAddress.Size = new System.Drawing.Size(192, 20);
			this.txtIPAddress.TabIndex = 1;
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(8, 80);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(96, 20);
			this.lblPassword.Text = RessourceHelper.GetText("Passwort");
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(112, 78);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(192, 20);
			this.txtPassword.TabIndex = 2;
			// 
			// ucPcClient
			// 
			this.Controls.Add(this.grpDCIP);
			this.Name = "ucPcClient";
			this.Size = new System.Drawing.Size(336, 128);
			this.grpDCIP.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The name belongs to every gateway of the DCIP: each SIVS node below it holds one, with
		/// the same PartID and name. The node reads e.g. "DCIP 740 DCIP1"; its trailing name is
		/// replaced by the new one.
		/// </summary>
		private void txtName_TextChanged(object sender, System.EventArgs e)
		{
			// The old name is kept to find the child gateways and the node suffix that still carry
			// it.
			string oldName = _gateway.Name;
			_gateway.Name = txtName.Text;
			foreach (TreeNode child in _node.Nodes)
			{
				DCIPGateway gateway = child.Tag as DCIPGateway;
				// Children with another PartID or another name keep theirs.
				if (gateway != null && gateway.PartID == _gateway.PartID && gateway.Name == oldName)
				{
					gateway.Name = txtName.Text;
				}
			}
			if (_node.Text.EndsWith(oldName))
			{
				// For example, "DCIP 740 DCIP1" renamed to "Hall" keeps 14 - 5 = 9 characters and
				// becomes "DCIP 740 Hall". Text that does not end in the old name is left
				// unchanged.
				_node.Text = _node.Text.Substring(0, _node.Text.Length - oldName.Length) + txtName.Text;
			}
		}

		private void txtIPAddress_TextChanged(object sender, System.EventArgs e)
		{
			_gateway.IPAddress = txtIPAddress.Text;
		}

		private void txtPassword_TextChanged(object sender, System.EventArgs e)
		{
			_gateway.Password = txtPassword.Text;
		}
	}
}
