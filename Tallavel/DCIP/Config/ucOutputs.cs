using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Editor for a gateway's outputs, the IOs with direction output. Add writes number, type,
	/// function and parameter into the output of that number and type, creating it when there is
	/// none; Delete removes the selected output from the collection.
	/// </summary>
	public class ucOutputs : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox grpOutputs;
		private System.Windows.Forms.ListView lstOutputs;
		private System.Windows.Forms.ColumnHeader colNumber;
		private System.Windows.Forms.ColumnHeader colType;
		private System.Windows.Forms.ColumnHeader colFunction;
		private System.Windows.Forms.ColumnHeader colParameter;
		private System.Windows.Forms.Label lblNumber;
		private System.Windows.Forms.NumericUpDown numNumber;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.ComboBox cmbType;
		private System.Windows.Forms.Label lblFunction;
		private System.Windows.Forms.ComboBox cmbFunction;
		private System.Windows.Forms.Label lblParameter;
		private System.Windows.Forms.TextBox txtParameter;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.ComponentModel.Container components = null;

		private DCIPIOCollection _iocol;

		public ucOutputs(DCIPIOCollection iocol)
		{
			_iocol = iocol;
			InitializeComponent();
			// The combo boxes hold the enum values themselves, so SelectedItem casts back to the
			// enum and compares with IOType in btnAdd_Click.
			foreach (DCIPIOType type in Enum.GetValues(typeof(DCIPIOType)))
			{
				cmbType.Items.Add(type);
			}
			foreach (DCIPIOFunctionType type in Enum.GetValues(typeof(DCIPIOFunctionType)))
			{
				cmbFunction.Items.Add(type);
			}
			// Index 0 requires at least one member in each enum.
			cmbType.SelectedIndex = 0;
			cmbFunction.SelectedIndex = 0;
			loadOutputs();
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
			this.grpOutputs = new System.Windows.Forms.GroupBox();
			this.lstOutputs = new System.Windows.Forms.ListView();
			this.colNumber = new System.Windows.Forms.ColumnHeader();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colFunction = new System.Windows.Forms.ColumnHeader();
			this.colParameter = new System.Windows.Forms.ColumnHeader();
			this.lblNumber = new System.Windows.Forms.Label();
			this.numNumber = new System.Windows.Forms.NumericUpDown();
			this.lblType = new System.Windows.Forms.Label();
			this.cmbType = new System.Windows.Forms.ComboBox();
			this.lblFunction = new System.Windows.Forms.Label();
			this.cmbFunction = new System.Windows.Forms.ComboBox();
			this.lblParameter = new System.Windows.Forms.Label();
			this.txtParameter = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.grpOutputs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// grpOutputs
			// 
			this.grpOutputs.Controls.Add(this.lstOutputs);
			this.grpOutputs.Controls.Add(this.lblNumber);
			this.grpOutputs.Controls.Add(this.numNumber);
			this.grpOutputs.Controls.Add(this.lblType);
			this.grpOutputs.Controls.Add(this.cmbType);
			this.grpOutputs.Controls.Add(this.lblFunction);
			this.grpOutputs.Controls.Add(this.cmbFunction);
			this.grpOutputs.Controls.Add(this.lblParameter);
			this.grpOutputs.Controls.Add(this.txtParameter);
			this.grpOutputs.Controls.Add(this.btnAdd);
			this.grpOutputs.Controls.Add(this.btnDelete);
			this.grpOutputs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpOutputs.Location = new System.Drawing.Point(8, 8);
			this.grpOutputs.Name = "grpOutputs";
			this.grpOutputs.Size = new System.Drawing.Size(480, 256);
			this.grpOutputs.TabIndex = 0;
			this.grpOutputs.TabStop = false;
			this.grpOutputs.Text = RessourceHelper.GetText("Ausgänge");
			// 
			// lstOutputs
			// 
			this.lstOutputs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.colNumber,
																						this.colType,
																						this.colFunction,
																						this.colParameter});
			this.lstOutputs.FullRowSelect = true;
			this.lstOutputs.HideSelection = false;
			this.lstOutputs.Location = new System.Drawing.Point(8, 20);
			this.lstOutputs.MultiSelect = false;
			this.lstOutputs.Name = "lstOutputs";
			this.lstOutputs.Size = new System.Drawing.Size(464, 112);
			this.lstOutputs.TabIndex = 0;
			this.lstOutputs.View = System.Windows.Forms.View.Details;
			this.lstOutputs.SelectedIndexChanged += new System.EventHandler(this.lstOutputs_SelectedIndexChanged);
			this.colNumber.Text = RessourceHelper.GetText("Nr");
			this.colNumber.Width = 40;
			this.colType.Text = RessourceHelper.GetText("Typ");
			this.colType.Width = 80;
			this.colFunction.Text = RessourceHelper.GetText("Funktion");
			this.colFunction.Width = 180;
			this.colParameter.Text = "Parameter";
			this.colParameter.Width = 150;
			// 
			// lblNumber
			// 
			this.lblNumber.Location = new System.Drawing.Point(8, 144);
			this.lblNumber.Name = "lblNumber";
			this.lblNumber.Size = new System.Drawing.Size(72, 20);
			this.lblNumber.Text = RessourceHelper.GetText("Nummer");
			// 
			// numNumber
			// 
			this.numNumber.Location = new System.Drawing.Point(88, 142);
			this.numNumber.Maximum = new decimal(DCIPIO.MAX_NUMBERS);
			this.numNumber.Minimum = new decimal(1);
			this.numNumber.Name = "numNumber";
			this.numNumber.Size = new System.Drawing.Size(56, 20);
			this.numNumber.TabIndex = 1;
			this.numNumber.Value = new decimal(1);
			// 
			// lblType
			// 
			this.lblType.Location = new System.Drawing.Point(160, 144);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(64, 20);
			this.lblType.Text = RessourceHelper.GetText("Typ");
			// 
			// cmbType
			// 
			this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbType.Location = new System.Drawing.Point(232, 142);
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new System.Drawing.Size(240, 21);
			this.cmbType.TabIndex = 2;
			// 
			// lblFunction
			// 
			this.lblFunction.Location = new System.Drawing.Point(8, 172);
			this.lblFunction.Name = "lblFunction";
			this.lblFunction.Size = new System.Drawing.Size(72, 20);
			this.lblFunction.Text = RessourceHelper.GetText("Funktion");
			// 
			// cmbFunction
			// 
			this.cmbFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFunction.Location = new System.Drawing.Point(88, 170);
			this.cmbFunction.Name = "cmbFunction";
			this.cmbFunction.Size = new System.Drawing.Size(384, 21);
			this.cmbFunction.TabIndex = 3;
			// 
			// lblParameter
			// 
			this.lblParameter.Location = new System.Drawing.Point(8, 200);
			this.lblParameter.Name = "lblParameter";
			this.lblParameter.Size = new System.Drawing.Size(72, 20);
			this.lblParameter.Text = "Parameter";
			// 
			// txtParameter
			// 
			this.txtParameter.Location = new System.Drawing.Point(88, 198);
			this.txtParameter.Name = "txtParameter";
			this.txtParameter.Size = new System.Drawing.Size(384, 20);
			this.txtParameter.TabIndex = 4;
			// 
			// btnAdd
			// 
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdd.Location = new System.Drawing.Point(224, 226);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(120, 23);
			this.btnAdd.TabIndex = 5;
			this.btnAdd.Text = RessourceHelper.GetText("Hinzufügen");
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDelete.Location = new System.Drawing.Point(352, 226);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(120, 23);
			this.btnDelete.TabIndex = 6;
			this.btnDelete.Text = RessourceHelper.GetText("Löschen");
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// ucOutputs
			// 
			this.Controls.Add(this.grpOutputs);
			this.Name = "ucOutputs";
			this.Size = new System.Drawing.Size(496, 272);
			this.grpOutputs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numNumber)).EndInit();
			this.ResumeLayout(false);
		}

		private void loadOutputs()
		{
			lstOutputs.Items.Clear();
			foreach (DCIPIO io in _iocol)
			{
				if (io.Direction == DCIPIODirection.output)
				{
					ListViewItem item = new ListViewItem(io.Number.ToString());
					item.SubItems.Add(io.IOType.ToString());
					// Only the first function is shown; an output without functions shows empty
					// function and parameter cells.
					item.SubItems.Add(io.Functions.Count > 0 ? io.Functions[0].FunctionType.ToString() : "");
					item.SubItems.Add(io.Functions.Count > 0 ? io.Functions[0].Parameter : "");
					item.Tag = io;
					lstOutputs.Items.Add(item);
				}
			}
		}

		private void lstOutputs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstOutputs.SelectedItems.Count > 0)
			{
				DCIPIO io = (DCIPIO)lstOutputs.SelectedItems[0].Tag;
				// An output whose number lies outside 1 to DCIPIO.MAX_NUMBERS makes this setter
				// throw.
				numNumber.Value = io.Number;
				cmbType.SelectedItem = io.IOType;
				// Without a function, the function and parameter boxes keep what they showed
				// before.
				if (io.Functions.Count > 0)
				{
					cmbFunction.SelectedItem = io.Functions[0].FunctionType;
					txtParameter.Text = io.Functions[0].Parameter;
				}
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			DCIPIO output = null;
			foreach (DCIPIO io in _iocol)
			{
				// An output is identified by number and type together, so the same number can
				// exist once per type.
				if (io.Direction == DCIPIODirection.output && io.Number == numNumber.Value && io.IOType.Equals(cmbType.SelectedItem))
				{
					output = io;
					break;
				}
			}
			if (output == null)
			{
				output = new DCIPIO();
				output.Number = Convert.ToInt32(numNumber.Value);
				output.IOType = (DCIPIOType)cmbType.SelectedItem;
				output.Direction = DCIPIODirection.output;
				_iocol.Add(output);
			}
			// Only the first function is written; any further functions stay as they are.
			if (output.Functions.Count == 0)
			{
				output.Functions.Add(new DCIPIOFunction());
			}
			output.Functions[0].FunctionType = (DCIPIOFunctionType)cmbFunction.SelectedItem;
			output.Functions[0].Parameter = txtParameter.Text;
			loadOutputs();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (lstOutputs.SelectedItems.Count > 0)
			{
				_iocol.Remove((DCIPIO)lstOutputs.SelectedItems[0].Tag);
				loadOutputs();
			}
		}
	}
}
