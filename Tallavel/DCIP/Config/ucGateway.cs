using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Editor for a SIVS unit's address, bus address and communication. Device type and version
	/// are shown as read from the unit, or as last stored when nothing was read.
	/// </summary>
	public class ucGateway : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox grpGateway;
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.TextBox txtAddress;
		private System.Windows.Forms.Label lblVabusAddress;
		private System.Windows.Forms.NumericUpDown numVabusAddress;
		private System.Windows.Forms.Label lblCommunication;
		private System.Windows.Forms.ComboBox cmbCommunication;
		private System.Windows.Forms.Label lblDeviceType;
		private System.Windows.Forms.Label lblDeviceTypeValue;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblVersionValue;
		private System.ComponentModel.Container components = null;

		private DCIPGateway _gateway;

		public ucGateway(DCIPGateway gateway, string nodeText, string deviceType, string version)
		{
			_gateway = gateway;
			InitializeComponent();
			grpGateway.Text = nodeText;
			txtAddress.Text = _gateway.Address;
			numVabusAddress.Value = _gateway.VabusAddress;
			cmbCommunication.Text = _gateway.Communication;
			lblDeviceTypeValue.Text = deviceType != "" ? deviceType : _gateway.DeviceType;
			lblVersionValue.Text = version != "" ? version : _gateway.Version;
			this.txtAddress.TextChanged += new System.EventHandler(this.txtAddress_TextChanged);
			this.numVabusAddress.ValueChanged += new System.EventHandler(this.numVabusAddress_ValueChanged);
			this.cmbCommunication.SelectedIndexChanged += new System.EventHandler(this.cmbCommunication_SelectedIndexChanged);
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
			this.grpGateway = new System.Windows.Forms.GroupBox();
			this.lblAddress = new System.Windows.Forms.Label();
			this.txtAddress = new System.Windows.Forms.TextBox();
			this.lblVabusAddress = new System.Windows.Forms.Label();
			this.numVabusAddress = new System.Windows.Forms.NumericUpDown();
			this.lblCommunication = new System.Windows.Forms.Label();
			this.cmbCommunication = new System.Windows.Forms.ComboBox();
			this.lblDeviceType = new System.Windows.Forms.Label();
			this.lblDeviceTypeValue = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblVersionValue = new System.Windows.Forms.Label();
			this.grpGateway.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numVabusAddress)).BeginInit();
			this.SuspendLayout();
			// 
			// grpGateway
			// 
			this.grpGateway.Controls.Add(this.lblAddress);
			this.grpGateway.Controls.Add(this.txtAddress);
			this.grpGateway.Controls.Add(this.lblVabusAddress);
			this.grpGateway.Controls.Add(this.numVabusAddress);
			this.grpGateway.Controls.Add(this.lblCommunication);
			this.grpGateway.Controls.Add(this.cmbCommunication);
			this.grpGateway.Controls.Add(this.lblDeviceType);
			this.grpGateway.Controls.Add(this.lblDeviceTypeValue);
			this.grpGateway.Controls.Add(this.lblVersion);
			this.grpGateway.Controls.Add(this.lblVersionValue);
			this.grpGateway.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpGateway.Location = new System.Drawing.Point(8, 8);
			this.grpGateway.Name = "grpGateway";
			this.grpGateway.Size = new System.Drawing.Size(320, 168);
			this.grpGateway.TabIndex = 0;
			this.grpGateway.TabStop = false;
			// 
			// lblAddress
			// 
			this.lblAddress.Location = new System.Drawing.Point(8, 24);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new System.Drawing.Size(96, 20);
			this.lblAddress.Text = RessourceHelper.GetText("Adresse");
			// 
			// txtAddress
			// 
			this.txtAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtAddress.Location = new System.Drawing.Point(112, 22);
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.Size = new System.Drawing.Size(192, 20);
			this.txtAddress.TabIndex = 0;
			// 
			// lblVabusAddress
			// 
			this.lblVabusAddress.Location = new System.Drawing.Point(8, 52);
			this.lblVabusAddress.Name = "lblVabusAddress";
			this.lblVabusAddress.Size = new System.Drawing.Size(96, 20);
			this.lblVabusAddress.Text = RessourceHelper.GetText("Busadresse");
			// 
			// numVabusAddress
			// 
			this.numVabusAddress.Location = new System.Drawing.Point(112, 50);
			this.numVabusAddress.Maximum = new decimal(255);
			this.numVabusAddress.Name = "numVabusAddress";
			this.numVabusAddress.Size = new System.Drawing.Size(72, 20);
			this.numVabusAddress.TabIndex = 1;
			// 
			// lblCommunication
			// 
			this.lblCommunication.Location = new System.Drawing.Point(8, 80);
			this.lblCommunication.Name = "lblCommunication";
			this.lblCommunication.Size = new System.Drawing.Size(96, 20);
			this.lblCommunication.Text = RessourceHelper.GetText("Kommunikation");
			// 
			// cmbCommunication
			// 
			this.cmbCommunication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCommunication.Items.AddRange(new object[] {"Full Duplex", "Half Duplex"});
			this.cmbCommunication.Location = new System.Drawing.Point(112, 78);
			this.cmbCommunication.Name = "cmbCommunication";
			this.cmbCommunication.Size = new System.Drawing.Size(192, 21);
			this.cmbCommunication.TabIndex = 2;
			// 
			// lblDeviceType
			// 
			this.lblDeviceType.Location = new System.Drawing.Point(8, 112);
			this.lblDeviceType.Name = "lblDeviceType";
			this.lblDeviceType.Size = new System.Drawing.Size(96, 20);
			this.lblDeviceType.Text = RessourceHelper.GetText("Gerätetype");
			// 
			// lblDeviceTypeValue
			// 
			this.lblDeviceTypeValue.Location = new System.Drawing.Point(112, 112);
			this.lblDeviceTypeValue.Name = "lblDeviceTypeValue";
			this.lblDeviceTypeValue.Size = new System.Drawing.Size(192, 20);
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(8, 136);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(96, 20);
			this.lblVersion.Text = "Version";
			// 
			// lblVersionValue
			// 
			this.lblVersionValue.Location = new System.Drawing.Point(112, 136);
			this.lblVersionValue.Name = "lblVersionValue";
			this.lblVersionValue.Size = new System.Drawing.Size(192, 20);
			// 
			// ucGateway
			// 
			this.Controls.Add(this.grpGateway);
			this.Name = "ucGateway";
			this.Size = new System.Drawing.Size(336, 184);
			this.grpGateway.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numVabusAddress)).EndInit();
			this.ResumeLayout(false);
		}

		private void txtAddress_TextChanged(object sender, System.EventArgs e)
		{
			_gateway.Address = txtAddress.Text;
		}

		private void numVabusAddress_ValueChanged(object sender, System.EventArgs e)
		{
			_gateway.VabusAddress = Convert.ToByte(numVabusAddress.Value);
		}

		private void cmbCommunication_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_gateway.Communication = cmbCommunication.Text;
		}
	}
}
