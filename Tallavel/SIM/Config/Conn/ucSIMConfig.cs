/*
 * Edits a SIMGateway in place. The constructor copies the base parameters into the boxes, fills
 * the key, message and address lists through UpdateListView, and only then hooks the
 * base-parameter change events, so loading writes nothing back. Each key and message row carries
 * its model entry in Tag. Selecting a row copies that entry into the edit boxes while _loading is
 * set, and typing in the boxes writes back to the tagged entry and to the row's cells. Every
 * write-back sets GatwayChanged on the DCIPGateway, and the ISIMConfig methods let a caller
 * refresh the lists, take device types from another SIMGateway and get the edited object back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Tallavel.DCIP.Config;
using Tallavel.SIM.Config;
using Tallavel.SIM.Config.Conn.Interfaces;

namespace Tallavel.SIM.Config.Conn
{
	/// <summary>
	/// SIM 740 editor: base parameters, keys, messages and the address list. Every edit goes
	/// straight into the SIMGateway handed in and marks the DCIP gateway as changed.
	/// </summary>
	public class ucSIMConfig : System.Windows.Forms.UserControl, ISIMConfig
	{
		private System.Windows.Forms.GroupBox grpBase;
		private System.Windows.Forms.Label lblSimAdress;
		private System.Windows.Forms.NumericUpDown numSimAdress;
		private System.Windows.Forms.Label lblCountry;
		private System.Windows.Forms.NumericUpDown numCountry;
		private System.Windows.Forms.Label lblSpeach2;
		private System.Windows.Forms.TextBox txtSpeach2;
		private System.Windows.Forms.Label lblGroup;
		private System.Windows.Forms.NumericUpDown numGroup;
		private System.Windows.Forms.Label lblVideoMode;
		private System.Windows.Forms.NumericUpDown numVideoMode;
		private System.Windows.Forms.Label lblTransparent;
		private System.Windows.Forms.NumericUpDown numTransparent;
		private System.Windows.Forms.Label lblKaAdress;
		private System.Windows.Forms.TextBox txtKaAdress;
		private System.Windows.Forms.Label lblMoAdress;
		private System.Windows.Forms.TextBox txtMoAdress;
		private System.Windows.Forms.Label lblSystem;
		private System.Windows.Forms.TextBox txtSystem;
		private System.Windows.Forms.Label lblDeviceType;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.GroupBox grpKeys;
		private System.Windows.Forms.ListView lstKeys;
		private System.Windows.Forms.ColumnHeader colKeyNumber;
		private System.Windows.Forms.ColumnHeader colKeyFunction;
		private System.Windows.Forms.ColumnHeader colKeyParameter;
		private System.Windows.Forms.ColumnHeader colKeyDescription;
		private System.Windows.Forms.Label lblKeyParameter;
		private System.Windows.Forms.TextBox txtKeyParameter;
		private System.Windows.Forms.Label lblKeyDescription;
		private System.Windows.Forms.TextBox txtKeyDescription;
		private System.Windows.Forms.GroupBox grpMessages;
		private System.Windows.Forms.ListView lstMessages;
		private System.Windows.Forms.ColumnHeader colMessageNumber;
		private System.Windows.Forms.ColumnHeader colMessageOn;
		private System.Windows.Forms.ColumnHeader colMessageOff;
		private System.Windows.Forms.Label lblMessageOn;
		private System.Windows.Forms.TextBox txtMessageOn;
		private System.Windows.Forms.Label lblMessageOff;
		private System.Windows.Forms.TextBox txtMessageOff;
		private System.Windows.Forms.GroupBox grpAddresses;
		private System.Windows.Forms.ListView lstAddresses;
		private System.Windows.Forms.ColumnHeader colAddress;
		private System.Windows.Forms.ColumnHeader colDeviceType;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The gateway being edited; the key and message rows carry its entries in Tag.
		/// </summary>
		private SIMGateway _simcol;
		/// <summary>
		/// Only its GatwayChanged flag is used here, set after each edit.
		/// </summary>
		private DCIPGateway _gateway;
		/// <summary>
		/// Set while the boxes are filled from the model, so filling them writes nothing back.
		/// </summary>
		private bool _loading;

		public ucSIMConfig(SIMGateway simcol, string deviceType, string version, DCIPGateway gateway)
		{
			_simcol = simcol;
			_gateway = gateway;
			InitializeComponent();
			// An empty deviceType or version falls back to the value in the base parameters. A
			// null argument is not equal to "", so nothing is shown after the colon.
			lblDeviceType.Text = RessourceHelper.GetText("Gerätetype") + ": " + (deviceType != "" ? deviceType : _simcol.BaseParameter.DeviceType);
			lblVersion.Text = "Version: " + (version != "" ? version : _simcol.BaseParameter.Version);
			_loading = true;
			// Each numeric box is limited to 0–255 in InitializeComponent, and setting Value
			// outside that range throws ArgumentOutOfRangeException.
			numSimAdress.Value = _simcol.BaseParameter.SimAdress;
			numCountry.Value = _simcol.BaseParameter.Country;
			txtSpeach2.Text = _simcol.BaseParameter.Speach2;
			numGroup.Value = _simcol.BaseParameter.Group;
			numVideoMode.Value = _simcol.BaseParameter.VideoMode;
			numTransparent.Value = _simcol.BaseParameter.Transparent;
			txtKaAdress.Text = _simcol.BaseParameter.KaAdress;
			txtMoAdress.Text = _simcol.BaseParameter.MoAdress;
			txtSystem.Text = _simcol.BaseParameter.System;
			_loading = false;
			// Also empties the key and message edit boxes, since UpdateListView starts with
			// ucDeleteAll.
			UpdateListView();
			// These handlers are attached only after the boxes are filled, because
			// baseParameter_Changed does not check _loading. Attached earlier, filling would
			// rewrite the model and set GatwayChanged.
			this.numSimAdress.ValueChanged += new System.EventHandler(this.baseParameter_Changed);
			this.numCountry.ValueChanged += new System.EventHandler(this.baseParameter_Changed);
			this.txtSpeach2.TextChanged += new System.EventHandler(this.baseParameter_Changed);
			this.numGroup.ValueChanged += new System.EventHandler(this.baseParameter_Changed);
			this.numVideoMode.ValueChanged += new System.EventHandler(this.baseParameter_Changed);
			this.numTransparent.ValueChanged += new System.EventHandler(this.baseParameter_Changed);
			this.txtKaAdress.TextChanged += new System.EventHandler(this.baseParameter_Changed);
			this.txtMoAdress.TextChanged += new System.EventHandler(this.baseParameter_Changed);
			this.txtSystem.TextChanged += new System.EventHandler(this.baseParameter_Changed);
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
			this.grpBase = new System.Windows.Forms.GroupBox();
			this.lblSimAdress = new System.Windows.Forms.Label();
			this.numSimAdress = new System.Windows.Forms.NumericUpDown();
			this.lblCountry = new System.Windows.Forms.Label();
			this.numCountry = new System.Windows.Forms.NumericUpDown();
			this.lblSpeach2 = new System.Windows.Forms.Label();
			this.txtSpeach2 = new System.Windows.Forms.TextBox();
			this.lblGroup = new System.Windows.Forms.Label();
			this.numGroup = new System.Windows.Forms.NumericUpDown();
			this.lblVideoMode = new System.Windows.Forms.Label();
			this.numVideoMode = new System.Windows.Forms.NumericUpDown();
			this.lblTransparent = new System.Windows.Forms.Label();
			this.numTransparent = new System.Windows.Forms.NumericUpDown();
			this.lblKaAdress = new System.Windows.Forms.Label();
			this.txtKaAdress = new System.Windows.Forms.TextBox();
			this.lblMoAdress = new System.Windows.Forms.Label();
			this.txtMoAdress = new System.Windows.Forms.TextBox();
			this.lblSystem = new System.Windows.Forms.Label();
			this.txtSystem = new System.Windows.Forms.TextBox();
			this.lblDeviceType = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.grpKeys = new System.Windows.Forms.GroupBox();
			this.lstKeys = new System.Windows.Forms.ListView();
			this.colKeyNumber = new System.Windows.Forms.ColumnHeader();
			this.colKeyFunction = new System.Windows.Forms.ColumnHeader();
			this.colKeyParameter = new System.Windows.Forms.ColumnHeader();
			this.colKeyDescription = new System.Windows.Forms.ColumnHeader();
			this.lblKeyParameter = new System.Windows.Forms.Label();
			this.txtKeyParameter = new System.Windows.Forms.TextBox();
			this.lblKeyDescription = new System.Windows.Forms.Label();
			this.txtKeyDescription = new System.Windows.Forms.TextBox();
			this.grpMessages = new System.Windows.Forms.GroupBox();
			this.lstMessages = new System.Windows.Forms.ListView();
			this.colMessageNumber = new System.Windows.Forms.ColumnHeader();
			this.colMessageOn = new System.Windows.Forms.ColumnHeader();
			this.colMessageOff = new System.Windows.Forms.ColumnHeader();
			this.lblMessageOn = new System.Windows.Forms.Label();
			this.txtMessageOn = new System.Windows.Forms.TextBox();
			this.lblMessageOff = new System.Windows.Forms.Label();
			this.txtMessageOff = new System.Windows.Forms.TextBox();
			this.grpAddresses = new System.Windows.Forms.GroupBox();
			this.lstAddresses = new System.Windows.Forms.ListView();
			this.colAddress = new System.Windows.Forms.ColumnHeader();
			this.colDeviceType = new System.Windows.Forms.ColumnHeader();
			this.grpBase.SuspendLayout();
			this.grpKeys.SuspendLayout();
			this.grpMessages.SuspendLayout();
			this.grpAddresses.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpBase
			// 
			this.grpBase.Controls.Add(this.lblSimAdress);
			this.grpBase.Controls.Add(this.numSimAdress);
			this.grpBase.Controls.Add(this.lblCountry);
			this.grpBase.Controls.Add(this.numCountry);
			this.grpBase.Controls.Add(this.lblSpeach2);
			this.grpBase.Controls.Add(this.txtSpeach2);
			this.grpBase.Controls.Add(this.lblGroup);
			this.grpBase.Controls.Add(this.numGroup);
			this.grpBase.Controls.Add(this.lblVideoMode);
			this.grpBase.Controls.Add(this.numVideoMode);
			this.grpBase.Controls.Add(this.lblTransparent);
			this.grpBase.Controls.Add(this.numTransparent);
			this.grpBase.Controls.Add(this.lblKaAdress);
			this.grpBase.Controls.Add(this.txtKaAdress);
			this.grpBase.Controls.Add(this.lblMoAdress);
			this.grpBase.Controls.Add(this.txtMoAdress);
			this.grpBase.Controls.Add(this.lblSystem);
			this.grpBase.Controls.Add(this.txtSystem);
			this.grpBase.Controls.Add(this.lblDeviceType);
			this.grpBase.Controls.Add(this.lblVersion);
			this.grpBase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpBase.Location = new System.Drawing.Point(8, 8);
			this.grpBase.Name = "grpBase";
			this.grpBase.Size = new System.Drawing.Size(624, 128);
			this.grpBase.TabIndex = 0;
			this.grpBase.TabStop = false;
			this.grpBase.Text = RessourceHelper.GetText("Basisparameter");
			// 
			// lblSimAdress
			// 
			this.lblSimAdress.Location = new System.Drawing.Point(8, 22);
			this.lblSimAdress.Name = "lblSimAdress";
			this.lblSimAdress.Size = new System.Drawing.Size(88, 20);
			this.lblSimAdress.Text = RessourceHelper.GetText("SIM-Adresse");
			// 
			// numSimAdress
			// 
			this.numSimAdress.Location = new System.Drawing.Point(104, 20);
			this.numSimAdress.Maximum = new decimal(255);
			this.numSimAdress.Name = "numSimAdress";
			this.numSimAdress.Size = new System.Drawing.Size(96, 20);
			this.numSimAdress.TabIndex = 0;
			// 
			// lblCountry
			// 
			this.lblCountry.Location = new System.Drawing.Point(216, 22);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(88, 20);
			this.lblCountry.Text = RessourceHelper.GetText("Land");
			// 
			// numCountry
			// 
			this.numCountry.Location = new System.Drawing.Point(312, 20);
			this.numCountry.Maximum = new decimal(255);
			this.numCountry.Name = "numCountry";
			this.numCountry.Size = new System.Drawing.Size(96, 20);
			this.numCountry.TabIndex = 1;
			// 
			// lblSpeach2
			// 
			this.lblSpeach2.Location = new System.Drawing.Point(424, 22);
			this.lblSpeach2.Name = "lblSpeach2";
			this.lblSpeach2.Size = new System.Drawing.Size(88, 20);
			this.lblSpeach2.Text = RessourceHelper.GetText("Sprache 2");
			// 
			// txtSpeach2
			// 
			this.txtSpeach2.Location = new System.Drawing.Point(520, 20);
			this.txtSpeach2.Name = "txtSpeach2";
			this.txtSpeach2.Size = new System.Drawing.Size(96, 20);
			this.txtSpeach2.TabIndex = 2;
			// 
			// lblGroup
			// 
			this.lblGroup.Location = new System.Drawing.Point(8, 48);
			this.lblGroup.Name = "lblGroup";
			this.lblGroup.Size = new System.Drawing.Size(88, 20);
			this.lblGroup.Text = RessourceHelper.GetText("Gruppe");
			// 
			// numGroup
			// 
			this.numGroup.Location = new System.Drawing.Point(104, 46);
			this.numGroup.Maximum = new decimal(255);
			this.numGroup.Name = "numGroup";
			this.numGroup.Size = new System.Drawing.Size(96, 20);
			this.numGroup.TabIndex = 3;
			// 
			// lblVideoMode
			// 
			this.lblVideoMode.Location = new System.Drawing.Point(216, 48);
			this.lblVideoMode.Name = "lblVideoMode";
			this.lblVideoMode.Size = new System.Drawing.Size(88, 20);
			this.lblVideoMode.Text = RessourceHelper.GetText("Videomodus");
			// 
			// numVideoMode
			// 
			this.numVideoMode.Location = new System.Drawing.Point(312, 46);
			this.numVideoMode.Maximum = new decimal(255);
			this.numVideoMode.Name = "numVideoMode";
			this.numVideoMode.Size = new System.Drawing.Size(96, 20);
			this.numVideoMode.TabIndex = 4;
			// 
			// lblTransparent
			// 
			this.lblTransparent.Location = new System.Drawing.Point(424, 48);
			this.lblTransparent.Name = "lblTransparent";
			this.lblTransparent.Size = new System.Drawing.Size(88, 20);
			this.lblTransparent.Text = "Transparent";
			// 
			// numTransparent
			// 
			this.numTransparent.Location = new System.Drawing.Point(520, 46);
			this.numTransparent.Maximum = new decimal(255);
			this.numTransparent.Name = "numTransparent";
			this.numTransparent.Size = new System.Drawing.Size(96, 20);
			this.numTransparent.TabIndex = 5;
			// 
			// lblKaAdress
			// 
			this.lblKaAdress.Location = new System.Drawing.Point(8, 74);
			this.lblKaAdress.Name = "lblKaAdress";
			this.lblKaAdress.Size = new System.Drawing.Size(88, 20);
			this.lblKaAdress.Text = RessourceHelper.GetText("KA-Adresse");
			// 
			// txtKaAdress
			// 
			this.txtKaAdress.Location = new System.Drawing.Point(104, 72);
			this.txtKaAdress.Name = "txtKaAdress";
			this.txtKaAdress.Size = new System.Drawing.Size(96, 20);
			this.txtKaAdress.TabIndex = 6;
			// 
			// lblMoAdress
			// 
			this.lblMoAdress.Location = new System.Drawing.Point(216, 74);
			this.lblMoAdress.Name = "lblMoAdress";
			this.lblMoAdress.Size = new System.Drawing.Size(88, 20);
			this.lblMoAdress.Text = RessourceHelper.GetText("MO-Adresse");
			// 
			// txtMoAdress
			// 
			this.txtMoAdress.Location = new System.Drawing.Point(312, 72);
			this.txtMoAdress.Name = "txtMoAdress";
			this.txtMoAdress.Size = new System.Drawing.Size(96, 20);
			this.txtMoAdress.TabIndex = 7;
			// 
			// lblSystem
			// 
			this.lblSystem.Location = new System.Drawing.Point(424, 74);
			this.lblSystem.Name = "lblSystem";
			this.lblSystem.Size = new System.Drawing.Size(88, 20);
			this.lblSystem.Text = "System";
			// 
			// txtSystem
			// 
			this.txtSystem.Location = new System.Drawing.Point(520, 72);
			this.txtSystem.Name = "txtSystem";
			this.txtSystem.Size = new System.Drawing.Size(96, 20);
			this.txtSystem.TabIndex = 8;
			// 
			// lblDeviceType
			// 
			this.lblDeviceType.Location = new System.Drawing.Point(8, 100);
			this.lblDeviceType.Name = "lblDeviceType";
			this.lblDeviceType.Size = new System.Drawing.Size(304, 20);
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(320, 100);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(296, 20);
			// 
			// grpKeys
			// 
			this.grpKeys.Controls.Add(this.lstKeys);
			this.grpKeys.Controls.Add(this.lblKeyParameter);
			this.grpKeys.Controls.Add(this.txtKeyParameter);
			this.grpKeys.Controls.Add(this.lblKeyDescription);
			this.grpKeys.Controls.Add(this.txtKeyDescription);
			this.grpKeys.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpKeys.Location = new System.Drawing.Point(8, 144);
			this.grpKeys.Name = "grpKeys";
			this.grpKeys.Size = new System.Drawing.Size(308, 200);
			this.grpKeys.TabIndex = 1;
			this.grpKeys.TabStop = false;
			this.grpKeys.Text = RessourceHelper.GetText("Tasten");
			// 
			// lstKeys
			// 
			this.lstKeys.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.colKeyNumber,
																					 this.colKeyFunction,
																					 this.colKeyParameter,
																					 this.colKeyDescription});
			this.lstKeys.FullRowSelect = true;
			this.lstKeys.HideSelection = false;
			this.lstKeys.Location = new System.Drawing.Point(8, 20);
			this.lstKeys.MultiSelect = false;
			this.lstKeys.Name = "lstKeys";
			this.lstKeys.Size = new System.Drawing.Size(292, 116);
			this.lstKeys.TabIndex = 0;
			this.lstKeys.View = System.Windows.Forms.View.Details;
			this.lstKeys.SelectedIndexChanged += new System.EventHandler(this.lstKeys_SelectedIndexChanged);
			this.colKeyNumber.Text = RessourceHelper.GetText("Nr");
			this.colKeyNumber.Width = 32;
			this.colKeyFunction.Text = RessourceHelper.GetText("Funktion");
			this.colKeyFunction.Width = 100;
			this.colKeyParameter.Text = "Parameter";
			this.colKeyParameter.Width = 64;
			this.colKeyDescription.Text = RessourceHelper.GetText("Bezeichnung");
			this.colKeyDescription.Width = 92;
			// 
			// lblKeyParameter
			// 
			this.lblKeyParameter.Location = new System.Drawing.Point(8, 146);
			this.lblKeyParameter.Name = "lblKeyParameter";
			this.lblKeyParameter.Size = new System.Drawing.Size(88, 20);
			this.lblKeyParameter.Text = "Parameter";
			// 
			// txtKeyParameter
			// 
			this.txtKeyParameter.Location = new System.Drawing.Point(104, 144);
			this.txtKeyParameter.Name = "txtKeyParameter";
			this.txtKeyParameter.Size = new System.Drawing.Size(196, 20);
			this.txtKeyParameter.TabIndex = 1;
			this.txtKeyParameter.TextChanged += new System.EventHandler(this.txtKey_TextChanged);
			// 
			// lblKeyDescription
			// 
			this.lblKeyDescription.Location = new System.Drawing.Point(8, 172);
			this.lblKeyDescription.Name = "lblKeyDescription";
			this.lblKeyDescription.Size = new System.Drawing.Size(88, 20);
			this.lblKeyDescription.Text = RessourceHelper.GetText("Bezeichnung");
			// 
			// txtKeyDescription
			// 
			this.txtKeyDescription.Location = new System.Drawing.Point(104, 170);
			this.txtKeyDescription.Name = "txtKeyDescription";
			this.txtKeyDescription.Size = new System.Drawing.Size(196, 20);
			this.txtKeyDescription.TabIndex = 2;
			this.txtKeyDescription.TextChanged += new System.EventHandler(this.txtKey_TextChanged);
			// 
			// grpMessages
			// 
			this.grpMessages.Controls.Add(this.lstMessages);
			this.grpMessages.Controls.Add(this.lblMessageOn);
			this.grpMessages.Controls.Add(this.txtMessageOn);
			this.grpMessages.Controls.Add(this.lblMessageOff);
			this.grpMessages.Controls.Add(this.txtMessageOff);
			this.grpMessages.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpMessages.Location = new System.Drawing.Point(324, 144);
			this.grpMessages.Name = "grpMessages";
			this.grpMessages.Size = new System.Drawing.Size(308, 200);
			this.grpMessages.TabIndex = 2;
			this.grpMessages.TabStop = false;
			this.grpMessages.Text = RessourceHelper.GetText("Meldungen");
			// 
			// lstMessages
			// 
			this.lstMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.colMessageNumber,
																						 this.colMessageOn,
																						 this.colMessageOff});
			this.lstMessages.FullRowSelect = true;
			this.lstMessages.HideSelection = false;
			this.lstMessages.Location = new System.Drawing.Point(8, 20);
			this.lstMessages.MultiSelect = false;
			this.lstMessages.Name = "lstMessages";
			this.lstMessages.Size = new System.Drawing.Size(292, 116);
			this.lstMessages.TabIndex = 0;
			this.lstMessages.View = System.Windows.Forms.View.Details;
			this.lstMessages.SelectedIndexChanged += new System.EventHandler(this.lstMessages_SelectedIndexChanged);
			this.colMessageNumber.Text = RessourceHelper.GetText("Nr");
			this.colMessageNumber.Width = 32;
			this.colMessageOn.Text = RessourceHelper.GetText("Text Ein");
			this.colMessageOn.Width = 128;
			this.colMessageOff.Text = RessourceHelper.GetText("Text Aus");
			this.colMessageOff.Width = 128;
			// 
			// lblMessageOn
			// 
			this.lblMessageOn.Location = new System.Drawing.Point(8, 146);
			this.lblMessageOn.Name = "lblMessageOn";
			this.lblMessageOn.Size = new System.Drawing.Size(88, 20);
			this.lblMessageOn.Text = RessourceHelper.GetText("Text Ein");
			// 
			// txtMessageOn
			// 
			this.txtMessageOn.Location = new System.Drawing.Point(104, 144);
			this.txtMessageOn.Name = "txtMessageOn";
			this.txtMessageOn.Size = new System.Drawing.Size(196, 20);
			this.txtMessageOn.TabIndex = 1;
			this.txtMessageOn.TextChanged += new System.EventHandler(this.txtMessage_TextChanged);
			// 
			// lblMessageOff
			// 
			this.lblMessageOff.Location = new System.Drawing.Point(8, 172);
			this.lblMessageOff.Name = "lblMessageOff";
			this.lblMessageOff.Size = new System.Drawing.Size(88, 20);
			this.lblMessageOff.Text = RessourceHelper.GetText("Text Aus");
			// 
			// txtMessageOff
			// 
			this.txtMessageOff.Location = new System.Drawing.Point(104, 170);
			this.txtMessageOff.Name = "txtMessageOff";
			this.txtMessageOff.Size = new System.Drawing.Size(196, 20);
			this.txtMessageOff.TabIndex = 2;
			this.txtMessageOff.TextChanged += new System.EventHandler(this.txtMessage_TextChanged);
			// 
			// grpAddresses
			// 
			this.grpAddresses.Controls.Add(this.lstAddresses);
			this.grpAddresses.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpAddresses.Location = new System.Drawing.Point(8, 352);
			this.grpAddresses.Name = "grpAddresses";
			this.grpAddresses.Size = new System.Drawing.Size(624, 160);
			this.grpAddresses.TabIndex = 3;
			this.grpAddresses.TabStop = false;
			this.grpAddresses.Text = RessourceHelper.GetText("Adressliste");
			// 
			// lstAddresses
			// 
			this.lstAddresses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.colAddress,
																						  this.colDeviceType});
			this.lstAddresses.FullRowSelect = true;
			this.lstAddresses.Location = new System.Drawing.Point(8, 20);
			this.lstAddresses.Name = "lstAddresses";
			this.lstAddresses.Size = new System.Drawing.Size(608, 132);
			this.lstAddresses.TabIndex = 0;
			this.lstAddresses.View = System.Windows.Forms.View.Details;
			this.colAddress.Text = RessourceHelper.GetText("Adresse");
			this.colAddress.Width = 80;
			this.colDeviceType.Text = RessourceHelper.GetText("Gerätetype");
			this.colDeviceType.Width = 500;
			// 
			// ucSIMConfig
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.grpBase);
			this.Controls.Add(this.grpKeys);
			this.Controls.Add(this.grpMessages);
			this.Controls.Add(this.grpAddresses);
			this.Name = "ucSIMConfig";
			this.Size = new System.Drawing.Size(640, 520);
			this.grpBase.ResumeLayout(false);
			this.grpKeys.ResumeLayout(false);
			this.grpMessages.ResumeLayout(false);
			this.grpAddresses.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void baseParameter_Changed(object sender, System.EventArgs e)
		{
			// A change in any one box rewrites all nine base parameters from the form.
			// Convert.ToByte fits because each numeric box stays within 0–255.
			_simcol.BaseParameter.SimAdress = Convert.ToByte(numSimAdress.Value);
			_simcol.BaseParameter.Country = Convert.ToByte(numCountry.Value);
			_simcol.BaseParameter.Speach2 = txtSpeach2.Text;
			_simcol.BaseParameter.Group = Convert.ToByte(numGroup.Value);
			_simcol.BaseParameter.VideoMode = Convert.ToByte(numVideoMode.Value);
			_simcol.BaseParameter.Transparent = Convert.ToByte(numTransparent.Value);
			_simcol.BaseParameter.KaAdress = txtKaAdress.Text;
			_simcol.BaseParameter.MoAdress = txtMoAdress.Text;
			_simcol.BaseParameter.System = txtSystem.Text;
			_gateway.GatwayChanged = true;
		}

		#region ISIMConfig

		/// <summary>
		/// Takes the device types of a device list read from the SIM into this SIM's address list
		/// and shows them.
		/// </summary>
		public void SetListView(SIMGateway _simcol)
		{
			// The parameter shadows the field: _simcol is the source and this._simcol the edited
			// gateway. Copying stops at the shorter array, so 300 source entries into a 512-entry
			// array change indices 0–299 and keep the rest.
			for (int i = 0; i < _simcol.AddressDeviceType.Length && i < this._simcol.AddressDeviceType.Length; i++)
			{
				this._simcol.AddressDeviceType[i] = _simcol.AddressDeviceType[i];
			}
			_gateway.GatwayChanged = true;
			// Re-showing the lists also clears the key and message selection and their edit boxes.
			UpdateListView();
		}

		/// <summary>
		/// Shows the two texts of the selected message in its boxes; false when no message is
		/// selected.
		/// </summary>
		public bool SetTextBox(string _textOn, string _textOff)
		{
			// The boxes are left unchanged when nothing is selected.
			if (lstMessages.SelectedIndices.Count == 0)
			{
				return false;
			}
			txtMessageOn.Text = _textOn;
			txtMessageOff.Text = _textOff;
			return true;
		}

		/// <summary>
		/// Writes the message boxes into the selected message and its row.
		/// </summary>
		public void setMessageText()
		{
			// Skipped while boxes are being filled, so showing a message's texts does not write
			// them back or mark the gateway changed.
			if (_loading || lstMessages.SelectedIndices.Count == 0)
			{
				return;
			}
			// MultiSelect is off, so the first selected item is the only one.
			ListViewItem item = lstMessages.SelectedItems[0];
			SIMMessage msg = (SIMMessage)item.Tag;
			msg.Description = txtMessageOn.Text;
			msg.DescriptionOff = txtMessageOff.Text;
			// Sub-items 1 and 2 are the on and off text columns added in UpdateListView.
			item.SubItems[1].Text = msg.Description;
			item.SubItems[2].Text = msg.DescriptionOff;
			_gateway.GatwayChanged = true;
		}

		/// <summary>
		/// Empties the lists and edit boxes of this control; the SIMGateway keeps its data.
		/// </summary>
		public void ucDeleteAll()
		{
			// Clearing the edit boxes raises their TextChanged handlers, and _loading keeps those
			// from writing back.
			_loading = true;
			lstKeys.Items.Clear();
			lstMessages.Items.Clear();
			lstAddresses.Items.Clear();
			txtKeyParameter.Text = "";
			txtKeyDescription.Text = "";
			txtMessageOn.Text = "";
			txtMessageOff.Text = "";
			_loading = false;
		}

		/// <summary>
		/// Fills keys, messages and addresses from the SIMGateway and returns it. The address list
		/// shows addresses 1 to 500 without 255 and 256; address i shows AddressDeviceType[i - 1].
		/// </summary>
		public SIMGateway UpdateListView()
		{
			// Clearing first makes repeated calls replace the rows instead of appending them.
			ucDeleteAll();
			foreach (SIMTaste taste in _simcol.Button)
			{
				ListViewItem item = new ListViewItem(taste.Taste_Number);
				item.SubItems.Add(taste.Taste_Function);
				item.SubItems.Add(taste.Taste_Parameter);
				item.SubItems.Add(taste.Taste_Description);
				// The edit handlers cast this Tag back to the entry they change.
				item.Tag = taste;
				lstKeys.Items.Add(item);
			}
			foreach (SIMMessage msg in _simcol.FixedMultiMessages)
			{
				ListViewItem item = new ListViewItem(msg.Nr.ToString());
				item.SubItems.Add(msg.Description);
				item.SubItems.Add(msg.DescriptionOff);
				item.Tag = msg;
				lstMessages.Items.Add(item);
			}
			// Holds off repainting while up to 498 address rows are added.
			lstAddresses.BeginUpdate();
			// Row numbers start at 1 while the array starts at 0. A 500-entry array yields 498
			// rows, and row 257 shows index 256; a shorter array yields fewer rows.
			for (int i = 1; i <= 500 && i <= _simcol.AddressDeviceType.Length; i++)
			{
				if (i < 255 || i > 256)
				{
					ListViewItem item = new ListViewItem(i.ToString());
					item.SubItems.Add(_simcol.AddressDeviceType[i - 1]);
					lstAddresses.Items.Add(item);
				}
			}
			lstAddresses.EndUpdate();
			// Returns the same object this control edits.
			return _simcol;
		}

		public SIMGateway giveActData()
		{
			// The gateway handed to the constructor, with all edits made through this control.
			return _simcol;
		}

		#endregion

		private void lstKeys_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstKeys.SelectedItems.Count > 0)
			{
				// The boxes are filled while _loading is set, so txtKey_TextChanged does not write
				// the shown values back.
				SIMTaste taste = (SIMTaste)lstKeys.SelectedItems[0].Tag;
				_loading = true;
				txtKeyParameter.Text = taste.Taste_Parameter;
				txtKeyDescription.Text = taste.Taste_Description;
				_loading = false;
			}
		}

		private void txtKey_TextChanged(object sender, System.EventArgs e)
		{
			// Both key boxes share this handler, so each change writes both the parameter and the
			// description into the selected key.
			if (_loading || lstKeys.SelectedItems.Count == 0)
			{
				return;
			}
			ListViewItem item = lstKeys.SelectedItems[0];
			SIMTaste taste = (SIMTaste)item.Tag;
			taste.Taste_Parameter = txtKeyParameter.Text;
			taste.Taste_Description = txtKeyDescription.Text;
			// Sub-items 2 and 3 are the parameter and description columns. Number and function are
			// shown but never edited here.
			item.SubItems[2].Text = taste.Taste_Parameter;
			item.SubItems[3].Text = taste.Taste_Description;
			_gateway.GatwayChanged = true;
		}

		private void lstMessages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstMessages.SelectedItems.Count > 0)
			{
				SIMMessage msg = (SIMMessage)lstMessages.SelectedItems[0].Tag;
				_loading = true;
				// A row is selected here, so SetTextBox fills the boxes and returns true.
				SetTextBox(msg.Description, msg.DescriptionOff);
				_loading = false;
			}
		}

		private void txtMessage_TextChanged(object sender, System.EventArgs e)
		{
			// Both message boxes share this handler; setMessageText does the guarding and the
			// write-back.
			setMessageText();
		}
	}
}
