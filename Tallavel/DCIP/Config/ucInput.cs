/*
 * A WinForms user control that lets the user assign each of four numbered inputs to an address
 * entry from a gateway, editing a shared DCIPIOCollection in place. The constructor fills all four
 * lists from the gateway entries. It then restores each stored entry by checking its box and
 * selecting the item whose first six characters match. Each check box handler enables its list or,
 * when cleared, removes entries of that number. Each list's selection handler finds the entry with
 * that number, appends one if it is missing, and writes the chosen text into its first function's
 * Parameter.
 */
using Tallavel.DCIP;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	public class ucInput : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox grpInputs;
		/// <summary>
		/// Each input n from 1 to 4 has its own check box, label and list. The check box gates the
		/// list, and the list choice sets the entry whose Number is n.
		/// </summary>
		private System.Windows.Forms.CheckBox chkInput1;
		private System.Windows.Forms.Label lblInput1;
		private System.Windows.Forms.ComboBox cmbInput1;
		private System.Windows.Forms.ComboBox cmbInput2;
		private System.Windows.Forms.Label lblInput2;
		private System.Windows.Forms.CheckBox chkInput2;
		private System.Windows.Forms.ComboBox cmbInput3;
		private System.Windows.Forms.Label lblInput3;
		private System.Windows.Forms.CheckBox chkInput3;
		private System.Windows.Forms.ComboBox cmbInput4;
		private System.Windows.Forms.Label lblInput4;
		private System.Windows.Forms.CheckBox chkInput4;

		/// <summary>
		/// Selections and removals are written straight into this collection. The control has no
		/// separate save step.
		/// </summary>
		DCIPIOCollection _iocol;

		private System.ComponentModel.Container components = null;

		public ucInput(DCIPIOCollection iocol, DCIPGateway gateway)
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			// Stored before any Checked or Text setter below runs, since the handlers those
			// setters raise read and change _iocol.
			_iocol=iocol;

			// With no address entries, the inputs stay disabled and existing assignments are not
			// loaded into the lists.
			if(gateway.Entries.Count==0)
			{
				chkInput1.Enabled=false;
				chkInput2.Enabled=false;
				chkInput3.Enabled=false;
				chkInput4.Enabled=false;
				return;
			}

			// The lists are filled before stored entries are restored, because a stored choice can
			// only be shown by selecting one of these items.
			fillComboBox(gateway.Entries);
			
			// Each stored entry's Number picks which row is restored, and entries numbered outside
			// 1 to 4 are passed over. Setting Checked raises CheckedChanged, which enables the
			// list before its item is chosen.
			if(_iocol.Count>0)
			{
				for(int i=0;i<_iocol.Count;i++)
				{
					if(_iocol[i].Number==1)
					{
						//Eingang ist verwendet
						chkInput1.Checked=true;
						for(int j=0;j<cmbInput1.Items.Count;j++)
						{
							// The first six characters stand in for the address part of both
							// texts, since Parameter holds the full item text. Both strings need
							// at least six characters, or Substring throws.
							if(cmbInput1.Items[j].ToString().Substring(0,6)==_iocol[i].Functions[0].Parameter.ToString().Substring(0,6))
							{
								// On a DropDownList, setting Text to an item selects it, which
								// raises SelectedIndexChanged and writes the same text back into
								// Parameter.
								cmbInput1.Text=cmbInput1.Items[j].ToString();
								break;
							}
						}
					}
					else if(_iocol[i].Number==2)
					{
						//Eingang ist verwendet
						chkInput2.Checked=true;

						// Same prefix match as for input 1, applied to the second list.
						for(int j=0;j<cmbInput1.Items.Count;j++)
						{
							if(cmbInput2.Items[j].ToString().Substring(0,6)==_iocol[i].Functions[0].Parameter.ToString().Substring(0,6))
							{
								cmbInput2.Text=cmbInput2.Items[j].ToString();
								break;
							}
						}
					}
					else if(_iocol[i].Number==3)
					{
						//Eingang ist verwendet
						chkInput3.Checked=true;
						for(int j=0;j<cmbInput1.Items.Count;j++)
						{
							if(cmbInput3.Items[j].ToString().Substring(0,6)==_iocol[i].Functions[0].Parameter.ToString().Substring(0,6))
							{
								cmbInput3.Text=cmbInput3.Items[j].ToString();
								break;
							}
						}
					}
					else if(_iocol[i].Number==4)
					{
						//Eingang ist verwendet
						chkInput4.Checked=true;
						for(int j=0;j<cmbInput1.Items.Count;j++)
						{
							if(cmbInput3.Items[j].ToString().Substring(0,6)==_iocol[i].Functions[0].Parameter.ToString().Substring(0,6))
							{
								cmbInput4.Text=cmbInput4.Items[j].ToString();
								break;
							}
						}
					}
				}
			}
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			// components stays null unless the designer creates a container, so the check avoids
			// disposing nothing.
			if(disposing && (components != null))
				components.Dispose();
			
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ucInput));
			this.grpInputs = new System.Windows.Forms.GroupBox();
			this.cmbInput4 = new System.Windows.Forms.ComboBox();
			this.lblInput4 = new System.Windows.Forms.Label();
			this.chkInput4 = new System.Windows.Forms.CheckBox();
			this.cmbInput3 = new System.Windows.Forms.ComboBox();
			this.lblInput3 = new System.Windows.Forms.Label();
			this.chkInput3 = new System.Windows.Forms.CheckBox();
			this.cmbInput2 = new System.Windows.Forms.ComboBox();
			this.lblInput2 = new System.Windows.Forms.Label();
			this.chkInput2 = new System.Windows.Forms.CheckBox();
			this.cmbInput1 = new System.Windows.Forms.ComboBox();
			this.lblInput1 = new System.Windows.Forms.Label();
			this.chkInput1 = new System.Windows.Forms.CheckBox();
			this.grpInputs.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpInputs
			// 
			this.grpInputs.AccessibleDescription = resources.GetString("grpInputs.AccessibleDescription");
			this.grpInputs.AccessibleName = resources.GetString("grpInputs.AccessibleName");
			this.grpInputs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpInputs.Anchor")));
			this.grpInputs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpInputs.BackgroundImage")));
			this.grpInputs.Controls.Add(this.cmbInput4);
			this.grpInputs.Controls.Add(this.lblInput4);
			this.grpInputs.Controls.Add(this.chkInput4);
			this.grpInputs.Controls.Add(this.cmbInput3);
			this.grpInputs.Controls.Add(this.lblInput3);
			this.grpInputs.Controls.Add(this.chkInput3);
			this.grpInputs.Controls.Add(this.cmbInput2);
			this.grpInputs.Controls.Add(this.lblInput2);
			this.grpInputs.Controls.Add(this.chkInput2);
			this.grpInputs.Controls.Add(this.cmbInput1);
			this.grpInputs.Controls.Add(this.lblInput1);
			this.grpInputs.Controls.Add(this.chkInput1);
			this.grpInputs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpInputs.Dock")));
			this.grpInputs.Enabled = ((bool)(resources.GetObject("grpInputs.Enabled")));
			this.grpInputs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpInputs.Font = ((System.Drawing.Font)(resources.GetObject("grpInputs.Font")));
			this.grpInputs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpInputs.ImeMode")));
			this.grpInputs.Location = ((System.Drawing.Point)(resources.GetObject("grpInputs.Location")));
			this.grpInputs.Name = "grpInputs";
			this.grpInputs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpInputs.RightToLeft")));
			this.grpInputs.Size = ((System.Drawing.Size)(resources.GetObject("grpInputs.Size")));
			this.grpInputs.TabIndex = ((int)(resources.GetObject("grpInputs.TabIndex")));
			this.grpInputs.TabStop = false;
			this.grpInputs.Text = resources.GetString("grpInputs.Text");
			this.grpInputs.Visible = ((bool)(resources.GetObject("grpInputs.Visible")));
			// 
			// cmbInput4
			// 
			this.cmbInput4.AccessibleDescription = resources.GetString("cmbInput4.AccessibleDescription");
			this.cmbInput4.AccessibleName = resources.GetString("cmbInput4.AccessibleName");
			this.cmbInput4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbInput4.Anchor")));
			this.cmbInput4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbInput4.BackgroundImage")));
			this.cmbInput4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbInput4.Dock")));
			this.cmbInput4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbInput4.Enabled = ((bool)(resources.GetObject("cmbInput4.Enabled")));
			this.cmbInput4.Font = ((System.Drawing.Font)(resources.GetObject("cmbInput4.Font")));
			this.cmbInput4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbInput4.ImeMode")));
			this.cmbInput4.IntegralHeight = ((bool)(resources.GetObject("cmbInput4.IntegralHeight")));
			this.cmbInput4.ItemHeight = ((int)(resources.GetObject("cmbInput4.ItemHeight")));
			this.cmbInput4.Location = ((System.Drawing.Point)(resources.GetObject("cmbInput4.Location")));
			this.cmbInput4.MaxDropDownItems = ((int)(resources.GetObject("cmbInput4.MaxDropDownItems")));
			this.cmbInput4.MaxLength = ((int)(resources.GetObject("cmbInput4.MaxLength")));
			this.cmbInput4.Name = "cmbInput4";
			this.cmbInput4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbInput4.RightToLeft")));
			this.cmbInput4.Size = ((System.Drawing.Size)(resources.GetObject("cmbInput4.Size")));
			this.cmbInput4.TabIndex = ((int)(resources.GetObject("cmbInput4.TabIndex")));
			this.cmbInput4.Text = resources.GetString("cmbInput4.Text");
			this.cmbInput4.Visible = ((bool)(resources.GetObject("cmbInput4.Visible")));
			this.cmbInput4.SelectedIndexChanged += new System.EventHandler(this.cmbInput4_SelectedIndexChanged);
			// 
			// lblInput4
			// 
			this.lblInput4.AccessibleDescription = resources.GetString("lblInput4.AccessibleDescription");
			this.lblInput4.AccessibleName = resources.GetString("lblInput4.AccessibleName");
			this.lblInput4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblInput4.Anchor")));
			this.lblInput4.AutoSize = ((bool)(resources.GetObject("lblInput4.AutoSize")));
			this.lblInput4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblInput4.Dock")));
			this.lblInput4.Enabled = ((bool)(resources.GetObject("lblInput4.Enabled")));
			this.lblInput4.Font = ((System.Drawing.Font)(resources.GetObject("lblInput4.Font")));
			this.lblInput4.Image = ((System.Drawing.Image)(resources.GetObject("lblInput4.Image")));
			this.lblInput4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInput4.ImageAlign")));
			this.lblInput4.ImageIndex = ((int)(resources.GetObject("lblInput4.ImageIndex")));
			this.lblInput4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblInput4.ImeMode")));
			this.lblInput4.Location = ((System.Drawing.Point)(resources.GetObject("lblInput4.Location")));
			this.lblInput4.Name = "lblInput4";
			this.lblInput4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblInput4.RightToLeft")));
			this.lblInput4.Size = ((System.Drawing.Size)(resources.GetObject("lblInput4.Size")));
			this.lblInput4.TabIndex = ((int)(resources.GetObject("lblInput4.TabIndex")));
			this.lblInput4.Text = resources.GetString("lblInput4.Text");
			this.lblInput4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInput4.TextAlign")));
			this.lblInput4.Visible = ((bool)(resources.GetObject("lblInput4.Visible")));
			// 
			// chkInput4
			// 
			this.chkInput4.AccessibleDescription = resources.GetString("chkInput4.AccessibleDescription");
			this.chkInput4.AccessibleName = resources.GetString("chkInput4.AccessibleName");
			this.chkInput4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkInput4.Anchor")));
			this.chkInput4.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkInput4.Appearance")));
			this.chkInput4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkInput4.BackgroundImage")));
			this.chkInput4.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput4.CheckAlign")));
			this.chkInput4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkInput4.Dock")));
			this.chkInput4.Enabled = ((bool)(resources.GetObject("chkInput4.Enabled")));
			this.chkInput4.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkInput4.FlatStyle")));
			this.chkInput4.Font = ((System.Drawing.Font)(resources.GetObject("chkInput4.Font")));
			this.chkInput4.Image = ((System.Drawing.Image)(resources.GetObject("chkInput4.Image")));
			this.chkInput4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput4.ImageAlign")));
			this.chkInput4.ImageIndex = ((int)(resources.GetObject("chkInput4.ImageIndex")));
			this.chkInput4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkInput4.ImeMode")));
			this.chkInput4.Location = ((System.Drawing.Point)(resources.GetObject("chkInput4.Location")));
			this.chkInput4.Name = "chkInput4";
			this.chkInput4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkInput4.RightToLeft")));
			this.chkInput4.Size = ((System.Drawing.Size)(resources.GetObject("chkInput4.Size")));
			this.chkInput4.TabIndex = ((int)(resources.GetObject("chkInput4.TabIndex")));
			this.chkInput4.Text = resources.GetString("chkInput4.Text");
			this.chkInput4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput4.TextAlign")));
			this.chkInput4.Visible = ((bool)(resources.GetObject("chkInput4.Visible")));
			this.chkInput4.CheckedChanged += new System.EventHandler(this.chkInput4_CheckedChanged);
			// 
			// cmbInput3
			// 
			this.cmbInput3.AccessibleDescription = resources.GetString("cmbInput3.AccessibleDescription");
			this.cmbInput3.AccessibleName = resources.GetString("cmbInput3.AccessibleName");
			this.cmbInput3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbInput3.Anchor")));
			this.cmbInput3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbInput3.BackgroundImage")));
			this.cmbInput3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbInput3.Dock")));
			this.cmbInput3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbInput3.Enabled = ((bool)(resources.GetObject("cmbInput3.Enabled")));
			this.cmbInput3.Font = ((System.Drawing.Font)(resources.GetObject("cmbInput3.Font")));
			this.cmbInput3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbInput3.ImeMode")));
			this.cmbInput3.IntegralHeight = ((bool)(resources.GetObject("cmbInput3.IntegralHeight")));
			this.cmbInput3.ItemHeight = ((int)(resources.GetObject("cmbInput3.ItemHeight")));
			this.cmbInput3.Location = ((System.Drawing.Point)(resources.GetObject("cmbInput3.Location")));
			this.cmbInput3.MaxDropDownItems = ((int)(resources.GetObject("cmbInput3.MaxDropDownItems")));
			this.cmbInput3.MaxLength = ((int)(resources.GetObject("cmbInput3.MaxLength")));
			this.cmbInput3.Name = "cmbInput3";
			this.cmbInput3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbInput3.RightToLeft")));
			this.cmbInput3.Size = ((System.Drawing.Size)(resources.GetObject("cmbInput3.Size")));
			this.cmbInput3.TabIndex = ((int)(resources.GetObject("cmbInput3.TabIndex")));
			this.cmbInput3.Text = resources.GetString("cmbInput3.Text");
			this.cmbInput3.Visible = ((bool)(resources.GetObject("cmbInput3.Visible")));
			this.cmbInput3.SelectedIndexChanged += new System.EventHandler(this.cmbInput3_SelectedIndexChanged);
			// 
			// lblInput3
			// 
			this.lblInput3.AccessibleDescription = resources.GetString("lblInput3.AccessibleDescription");
			this.lblInput3.AccessibleName = resources.GetString("lblInput3.AccessibleName");
			this.lblInput3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblInput3.Anchor")));
			this.lblInput3.AutoSize = ((bool)(resources.GetObject("lblInput3.AutoSize")));
			this.lblInput3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblInput3.Dock")));
			this.lblInput3.Enabled = ((bool)(resources.GetObject("lblInput3.Enabled")));
			this.lblInput3.Font = ((System.Drawing.Font)(resources.GetObject("lblInput3.Font")));
			this.lblInput3.Image = ((System.Drawing.Image)(resources.GetObject("lblInput3.Image")));
			this.lblInput3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInput3.ImageAlign")));
			this.lblInput3.ImageIndex = ((int)(resources.GetObject("lblInput3.ImageIndex")));
			this.lblInput3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblInput3.ImeMode")));
			this.lblInput3.Location = ((System.Drawing.Point)(resources.GetObject("lblInput3.Location")));
			this.lblInput3.Name = "lblInput3";
			this.lblInput3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblInput3.RightToLeft")));
			this.lblInput3.Size = ((System.Drawing.Size)(resources.GetObject("lblInput3.Size")));
			this.lblInput3.TabIndex = ((int)(resources.GetObject("lblInput3.TabIndex")));
			this.lblInput3.Text = resources.GetString("lblInput3.Text");
			this.lblInput3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInput3.TextAlign")));
			this.lblInput3.Visible = ((bool)(resources.GetObject("lblInput3.Visible")));
			// 
			// chkInput3
			// 
			this.chkInput3.AccessibleDescription = resources.GetString("chkInput3.AccessibleDescription");
			this.chkInput3.AccessibleName = resources.GetString("chkInput3.AccessibleName");
			this.chkInput3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkInput3.Anchor")));
			this.chkInput3.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkInput3.Appearance")));
			this.chkInput3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkInput3.BackgroundImage")));
			this.chkInput3.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput3.CheckAlign")));
			this.chkInput3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkInput3.Dock")));
			this.chkInput3.Enabled = ((bool)(resources.GetObject("chkInput3.Enabled")));
			this.chkInput3.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkInput3.FlatStyle")));
			this.chkInput3.Font = ((System.Drawing.Font)(resources.GetObject("chkInput3.Font")));
			this.chkInput3.Image = ((System.Drawing.Image)(resources.GetObject("chkInput3.Image")));
			this.chkInput3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput3.ImageAlign")));
			this.chkInput3.ImageIndex = ((int)(resources.GetObject("chkInput3.ImageIndex")));
			this.chkInput3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkInput3.ImeMode")));
			this.chkInput3.Location = ((System.Drawing.Point)(resources.GetObject("chkInput3.Location")));
			this.chkInput3.Name = "chkInput3";
			this.chkInput3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkInput3.RightToLeft")));
			this.chkInput3.Size = ((System.Drawing.Size)(resources.GetObject("chkInput3.Size")));
			this.chkInput3.TabIndex = ((int)(resources.GetObject("chkInput3.TabIndex")));
			this.chkInput3.Text = resources.GetString("chkInput3.Text");
			this.chkInput3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput3.TextAlign")));
			this.chkInput3.Visible = ((bool)(resources.GetObject("chkInput3.Visible")));
			this.chkInput3.CheckedChanged += new System.EventHandler(this.chkInput3_CheckedChanged);
			// 
			// cmbInput2
			// 
			this.cmbInput2.AccessibleDescription = resources.GetString("cmbInput2.AccessibleDescription");
			this.cmbInput2.AccessibleName = resources.GetString("cmbInput2.AccessibleName");
			this.cmbInput2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbInput2.Anchor")));
			this.cmbInput2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbInput2.BackgroundImage")));
			this.cmbInput2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbInput2.Dock")));
			this.cmbInput2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbInput2.Enabled = ((bool)(resources.GetObject("cmbInput2.Enabled")));
			this.cmbInput2.Font = ((System.Drawing.Font)(resources.GetObject("cmbInput2.Font")));
			this.cmbInput2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbInput2.ImeMode")));
			this.cmbInput2.IntegralHeight = ((bool)(resources.GetObject("cmbInput2.IntegralHeight")));
			this.cmbInput2.ItemHeight = ((int)(resources.GetObject("cmbInput2.ItemHeight")));
			this.cmbInput2.Location = ((System.Drawing.Point)(resources.GetObject("cmbInput2.Location")));
			this.cmbInput2.MaxDropDownItems = ((int)(resources.GetObject("cmbInput2.MaxDropDownItems")));
			this.cmbInput2.MaxLength = ((int)(resources.GetObject("cmbInput2.MaxLength")));
			this.cmbInput2.Name = "cmbInput2";
			this.cmbInput2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbInput2.RightToLeft")));
			this.cmbInput2.Size = ((System.Drawing.Size)(resources.GetObject("cmbInput2.Size")));
			this.cmbInput2.TabIndex = ((int)(resources.GetObject("cmbInput2.TabIndex")));
			this.cmbInput2.Text = resources.GetString("cmbInput2.Text");
			this.cmbInput2.Visible = ((bool)(resources.GetObject("cmbInput2.Visible")));
			this.cmbInput2.SelectedIndexChanged += new System.EventHandler(this.cmbInput2_SelectedIndexChanged);
			// 
			// lblInput2
			// 
			this.lblInput2.AccessibleDescription = resources.GetString("lblInput2.AccessibleDescription");
			this.lblInput2.AccessibleName = resources.GetString("lblInput2.AccessibleName");
			this.lblInput2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblInput2.Anchor")));
			this.lblInput2.AutoSize = ((bool)(resources.GetObject("lblInput2.AutoSize")));
			this.lblInput2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblInput2.Dock")));
			this.lblInput2.Enabled = ((bool)(resources.GetObject("lblInput2.Enabled")));
			this.lblInput2.Font = ((System.Drawing.Font)(resources.GetObject("lblInput2.Font")));
			this.lblInput2.Image = ((System.Drawing.Image)(resources.GetObject("lblInput2.Image")));
			this.lblInput2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInput2.ImageAlign")));
			this.lblInput2.ImageIndex = ((int)(resources.GetObject("lblInput2.ImageIndex")));
			this.lblInput2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblInput2.ImeMode")));
			this.lblInput2.Location = ((System.Drawing.Point)(resources.GetObject("lblInput2.Location")));
			this.lblInput2.Name = "lblInput2";
			this.lblInput2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblInput2.RightToLeft")));
			this.lblInput2.Size = ((System.Drawing.Size)(resources.GetObject("lblInput2.Size")));
			this.lblInput2.TabIndex = ((int)(resources.GetObject("lblInput2.TabIndex")));
			this.lblInput2.Text = resources.GetString("lblInput2.Text");
			this.lblInput2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInput2.TextAlign")));
			this.lblInput2.Visible = ((bool)(resources.GetObject("lblInput2.Visible")));
			// 
			// chkInput2
			// 
			this.chkInput2.AccessibleDescription = resources.GetString("chkInput2.AccessibleDescription");
			this.chkInput2.AccessibleName = resources.GetString("chkInput2.AccessibleName");
			this.chkInput2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkInput2.Anchor")));
			this.chkInput2.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkInput2.Appearance")));
			this.chkInput2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkInput2.BackgroundImage")));
			this.chkInput2.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput2.CheckAlign")));
			this.chkInput2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkInput2.Dock")));
			this.chkInput2.Enabled = ((bool)(resources.GetObject("chkInput2.Enabled")));
			this.chkInput2.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkInput2.FlatStyle")));
			this.chkInput2.Font = ((System.Drawing.Font)(resources.GetObject("chkInput2.Font")));
			this.chkInput2.Image = ((System.Drawing.Image)(resources.GetObject("chkInput2.Image")));
			this.chkInput2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput2.ImageAlign")));
			this.chkInput2.ImageIndex = ((int)(resources.GetObject("chkInput2.ImageIndex")));
			this.chkInput2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkInput2.ImeMode")));
			this.chkInput2.Location = ((System.Drawing.Point)(resources.GetObject("chkInput2.Location")));
			this.chkInput2.Name = "chkInput2";
			this.chkInput2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkInput2.RightToLeft")));
			this.chkInput2.Size = ((System.Drawing.Size)(resources.GetObject("chkInput2.Size")));
			this.chkInput2.TabIndex = ((int)(resources.GetObject("chkInput2.TabIndex")));
			this.chkInput2.Text = resources.GetString("chkInput2.Text");
			this.chkInput2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput2.TextAlign")));
			this.chkInput2.Visible = ((bool)(resources.GetObject("chkInput2.Visible")));
			this.chkInput2.CheckedChanged += new System.EventHandler(this.chkInput2_CheckedChanged);
			// 
			// cmbInput1
			// 
			this.cmbInput1.AccessibleDescription = resources.GetString("cmbInput1.AccessibleDescription");
			this.cmbInput1.AccessibleName = resources.GetString("cmbInput1.AccessibleName");
			this.cmbInput1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbInput1.Anchor")));
			this.cmbInput1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbInput1.BackgroundImage")));
			this.cmbInput1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbInput1.Dock")));
			this.cmbInput1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbInput1.Enabled = ((bool)(resources.GetObject("cmbInput1.Enabled")));
			this.cmbInput1.Font = ((System.Drawing.Font)(resources.GetObject("cmbInput1.Font")));
			this.cmbInput1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbInput1.ImeMode")));
			this.cmbInput1.IntegralHeight = ((bool)(resources.GetObject("cmbInput1.IntegralHeight")));
			this.cmbInput1.ItemHeight = ((int)(resources.GetObject("cmbInput1.ItemHeight")));
			this.cmbInput1.Location = ((System.Drawing.Point)(resources.GetObject("cmbInput1.Location")));
			this.cmbInput1.MaxDropDownItems = ((int)(resources.GetObject("cmbInput1.MaxDropDownItems")));
			this.cmbInput1.MaxLength = ((int)(resources.GetObject("cmbInput1.MaxLength")));
			this.cmbInput1.Name = "cmbInput1";
			this.cmbInput1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbInput1.RightToLeft")));
			this.cmbInput1.Size = ((System.Drawing.Size)(resources.GetObject("cmbInput1.Size")));
			this.cmbInput1.TabIndex = ((int)(resources.GetObject("cmbInput1.TabIndex")));
			this.cmbInput1.Text = resources.GetString("cmbInput1.Text");
			this.cmbInput1.Visible = ((bool)(resources.GetObject("cmbInput1.Visible")));
			this.cmbInput1.SelectedIndexChanged += new System.EventHandler(this.cmbInput1_SelectedIndexChanged);
			// 
			// lblInput1
			// 
			this.lblInput1.AccessibleDescription = resources.GetString("lblInput1.AccessibleDescription");
			this.lblInput1.AccessibleName = resources.GetString("lblInput1.AccessibleName");
			this.lblInput1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblInput1.Anchor")));
			this.lblInput1.AutoSize = ((bool)(resources.GetObject("lblInput1.AutoSize")));
			this.lblInput1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblInput1.Dock")));
			this.lblInput1.Enabled = ((bool)(resources.GetObject("lblInput1.Enabled")));
			this.lblInput1.Font = ((System.Drawing.Font)(resources.GetObject("lblInput1.Font")));
			this.lblInput1.Image = ((System.Drawing.Image)(resources.GetObject("lblInput1.Image")));
			this.lblInput1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInput1.ImageAlign")));
			this.lblInput1.ImageIndex = ((int)(resources.GetObject("lblInput1.ImageIndex")));
			this.lblInput1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblInput1.ImeMode")));
			this.lblInput1.Location = ((System.Drawing.Point)(resources.GetObject("lblInput1.Location")));
			this.lblInput1.Name = "lblInput1";
			this.lblInput1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblInput1.RightToLeft")));
			this.lblInput1.Size = ((System.Drawing.Size)(resources.GetObject("lblInput1.Size")));
			this.lblInput1.TabIndex = ((int)(resources.GetObject("lblInput1.TabIndex")));
			this.lblInput1.Text = resources.GetString("lblInput1.Text");
			this.lblInput1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInput1.TextAlign")));
			this.lblInput1.Visible = ((bool)(resources.GetObject("lblInput1.Visible")));
			// 
			// chkInput1
			// 
			this.chkInput1.AccessibleDescription = resources.GetString("chkInput1.AccessibleDescription");
			this.chkInput1.AccessibleName = resources.GetString("chkInput1.AccessibleName");
			this.chkInput1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkInput1.Anchor")));
			this.chkInput1.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkInput1.Appearance")));
			this.chkInput1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkInput1.BackgroundImage")));
			this.chkInput1.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput1.CheckAlign")));
			this.chkInput1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkInput1.Dock")));
			this.chkInput1.Enabled = ((bool)(resources.GetObject("chkInput1.Enabled")));
			this.chkInput1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkInput1.FlatStyle")));
			this.chkInput1.Font = ((System.Drawing.Font)(resources.GetObject("chkInput1.Font")));
			this.chkInput1.Image = ((System.Drawing.Image)(resources.GetObject("chkInput1.Image")));
			this.chkInput1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput1.ImageAlign")));
			this.chkInput1.ImageIndex = ((int)(resources.GetObject("chkInput1.ImageIndex")));
			this.chkInput1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkInput1.ImeMode")));
			this.chkInput1.Location = ((System.Drawing.Point)(resources.GetObject("chkInput1.Location")));
			this.chkInput1.Name = "chkInput1";
			this.chkInput1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkInput1.RightToLeft")));
			this.chkInput1.Size = ((System.Drawing.Size)(resources.GetObject("chkInput1.Size")));
			this.chkInput1.TabIndex = ((int)(resources.GetObject("chkInput1.TabIndex")));
			this.chkInput1.Text = resources.GetString("chkInput1.Text");
			this.chkInput1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkInput1.TextAlign")));
			this.chkInput1.Visible = ((bool)(resources.GetObject("chkInput1.Visible")));
			this.chkInput1.CheckedChanged += new System.EventHandler(this.chkInput1_CheckedChanged);
			// 
			// ucInput
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.grpInputs);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ucInput";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.grpInputs.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Items are appended and never cleared, so each further call adds another copy of every
		/// offered address to all four lists.
		/// </summary>
		public void fillComboBox(DCIPEntryCollection _entry)
		{
			for(int i=0;i<_entry.Count;i++)
			{
				// Only entries whose device type is empty, unknown or a software client are
				// offered. All four lists get the same items in the same order.
				if(_entry[i].DeviceType=="unbekannt" || _entry[i].DeviceType=="Unknown" || _entry[i].DeviceType=="DCIP Software Client" || _entry[i].DeviceType=="")
				{
					if(_entry[i].Designation!="")
					{
						// The stored Parameter is this exact text, the address followed by two
						// spaces and the designation, so the six-character prefix match in the
						// constructor depends on this layout.
						cmbInput1.Items.Add(_entry[i].Address + "  " + _entry[i].Designation);
						cmbInput2.Items.Add(_entry[i].Address + "  " + _entry[i].Designation);
						cmbInput3.Items.Add(_entry[i].Address + "  " + _entry[i].Designation);
						cmbInput4.Items.Add(_entry[i].Address + "  " + _entry[i].Designation);
					}
					else
					{
						cmbInput1.Items.Add(_entry[i].Address);
						cmbInput2.Items.Add(_entry[i].Address);
						cmbInput3.Items.Add(_entry[i].Address);
						cmbInput4.Items.Add(_entry[i].Address);
					}
				}
			}
		}

		private void chkInput1_CheckedChanged(object sender, System.EventArgs e)
		{
			int i=0;

			// Checking only enables the list and leaves any existing entry as it is.
			if(chkInput1.Checked.Equals(true))
			{
				cmbInput1.Enabled=true;			
			}
			else
			{
				// Unchecking drops this input's entries. Checking it again only enables the list,
				// and an entry is created on the next selection.
				cmbInput1.Enabled=false;
				while(i<_iocol.Count)
				{	
					// i is advanced inside the test, so i-1 is the index of the entry just tested
					// and the one removed.
					if((_iocol[i++].Number==1))
					{
						_iocol.Remove(i-1);					
					}
				}
			}
		}

		/// <summary>
		/// Works like the input 1 handler, but for entries with Number 2 and the second list.
		/// </summary>
		private void chkInput2_CheckedChanged(object sender, System.EventArgs e)
		{
			int i=0;

			if(chkInput2.Checked.Equals(true))
			{
				cmbInput2.Enabled=true;			
			}
			else
			{
				cmbInput2.Enabled=false;
				while(i<_iocol.Count)
				{	
					if((_iocol[i++].Number==2))
					{
						_iocol.Remove(i-1);					
					}
				}
			}
		}

		/// <summary>
		/// Works like the input 1 handler, but for entries with Number 3 and the third list.
		/// </summary>
		private void chkInput3_CheckedChanged(object sender, System.EventArgs e)
		{
			int i=0;

			if(chkInput3.Checked.Equals(true))
			{
				cmbInput3.Enabled=true;			
			}
			else
			{
				cmbInput3.Enabled=false;
				while(i<_iocol.Count)
				{	
					if((_iocol[i++].Number==3))
					{
						_iocol.Remove(i-1);					
					}
				}
			}
		}

		/// <summary>
		/// Works like the input 1 handler, but for entries with Number 4 and the fourth list.
		/// </summary>
		private void chkInput4_CheckedChanged(object sender, System.EventArgs e)
		{
			int i=0;

			if(chkInput4.Checked.Equals(true))
			{
				cmbInput4.Enabled=true;			
			}
			else
			{
				cmbInput4.Enabled=false;
				while(i<_iocol.Count)
				{	
					if((_iocol[i++].Number==4))
					{
						_iocol.Remove(i-1);					
					}
				}
			}
		}

		/// <summary>
		/// Finds the entry numbered 1, or appends one, then stores the list text. For example, with
		/// entries numbered [3, 1], the loop tests index 0 and then index 1, stops with i=2, and
		/// the text goes to _iocol[1]. With entries [3, 2], the loop ends with i=2, an entry is
		/// appended, i becomes 3, and the text goes to index 2.
		/// </summary>
		private void cmbInput1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int i=0;
			// The count is taken before any append, so the search only covers existing entries.
			int anzahl=_iocol.Count;
			bool ok=false;
			
			//Ioobjekt in Liste suchen
			while(i<anzahl && !ok)
			{
				if(_iocol[i++].Number==1)
					ok=true;
			}

			//Falls IO nicht gefunden dann hinzufuegen
			if(!ok)	
			{
				// A new entry gets exactly one function aimed at a device. Functions[0] is the
				// only function this panel reads or writes.
				DCIPIO io=new DCIPIO();
				DCIPIOFunction ioFunc=new DCIPIOFunction();
	
				io.Number=1;
				ioFunc.Destination=DCIPDestination.SCP;
				io.Functions.Add(ioFunc);
				_iocol.Add(io);
				// The increment makes i-1 equal the old count, which is the index where the code
				// then expects the appended entry.
				i++;
			}
			
			//Funktion zuordnen
			_iocol[i-1].Functions[0].Parameter = cmbInput1.Text;
		}

		/// <summary>
		/// Same find-or-append as for input 1, keyed on Number 2 and the second list's text.
		/// </summary>
		private void cmbInput2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int i=0;
			int anzahl=_iocol.Count;
			bool ok=false;

			//Ioobjekt in Liste suchen
			while(i<anzahl && !ok)
			{				
				if(_iocol[i++].Number==2)
					ok=true;
			}

			//Falls IO nicht gefunden dann hinzufuegen
			if(!ok)
			{
				DCIPIO io=new DCIPIO();
				DCIPIOFunction ioFunc=new DCIPIOFunction();
	
				io.Number=2;
				ioFunc.Destination=DCIPDestination.SCP;
				io.Functions.Add(ioFunc);
				_iocol.Add(io);
				i++;
			}
			
			//Funktion zuordnen
			_iocol[i-1].Functions[0].Parameter = cmbInput2.Text;
		}

		/// <summary>
		/// Same find-or-append as for input 1, keyed on Number 3 and the third list's text.
		/// </summary>
		private void cmbInput3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int i=0;
			int anzahl=_iocol.Count;
			bool ok=false;

			//Ioobjekt in Liste suchen
			while(i<anzahl && !ok)
			{				
				if(_iocol[i++].Number==3)
					ok=true;
			}

			//Falls IO nicht gefunden dann hinzufuegen
			if(!ok)			
			{
				DCIPIO io=new DCIPIO();
				DCIPIOFunction ioFunc=new DCIPIOFunction();
	
				io.Number=3;
				ioFunc.Destination=DCIPDestination.SCP;
				io.Functions.Add(ioFunc);
				_iocol.Add(io);
				i++;
			}
			
			//Funktion zuordnen
			_iocol[i-1].Functions[0].Parameter = cmbInput3.Text;
		}

		/// <summary>
		/// Same find-or-append as for input 1, keyed on Number 4 and the fourth list's text.
		/// </summary>
		private void cmbInput4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int i=0;
			int anzahl=_iocol.Count;
			bool ok=false;
			
			//Ioobjekt in Liste suchen
			while(i<anzahl && !ok)
			{
				if(_iocol[i++].Number==4)
					ok=true;
			}

			//Falls IO nicht gefunden dann hinzufuegen
			if(!ok)
			{
				DCIPIO io=new DCIPIO();
				DCIPIOFunction ioFunc=new DCIPIOFunction();
	
				io.Number=4;
				ioFunc.Destination=DCIPDestination.SCP;
				io.Functions.Add(ioFunc);
				_iocol.Add(io);
				i++;
			}
			
			//Funktion zuordnen
			_iocol[i-1].Functions[0].Parameter = cmbInput4.Text;
		}
	}
}
