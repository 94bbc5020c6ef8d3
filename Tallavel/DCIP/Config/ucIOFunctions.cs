/*
 * Edits an ordered list of IO functions. A ListView shows the DCIPIOFunctionCollection held in
 * _iofunctions, one row per function, with its destination, function type and parameter. Setting
 * Functions rebuilds the rows from the collection. The Add, Delete, Up and Down buttons change the
 * rows and the collection together and then raise FunctionsChanged. The code relies on row i and
 * collection item i being the same function, so the two must only ever change in step.
 */
namespace Tallavel.DCIP.Config
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class ucIOFunctions : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ColumnHeader colHeadDestination;
		private System.Windows.Forms.ColumnHeader colHeadFunctionType;
		private System.Windows.Forms.ColumnHeader colHeadParameter;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.TextBox txtParameters;
		private System.Windows.Forms.Label lblParameters;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.ListView lstViewIOFunctions;
		private System.Windows.Forms.GroupBox grpIOFunctions;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ComboBox cboParameter;
		private System.Windows.Forms.Label lblDaddress;

		/// <summary>
		/// Raised after an add, after a delete, and after a move that actually happens, but not
		/// when Functions is assigned.
		/// </summary>
		public event EventHandler FunctionsChanged;

		/// <summary>
		/// Null until Functions is assigned or the first Add creates it.
		/// </summary>
		private DCIPIOFunctionCollection _iofunctions;

		public ucIOFunctions()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must follow InitializeComponent, because it fills cboParameter, which is only
			// created there.
			initForm();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ucIOFunctions));
			this.lstViewIOFunctions = new System.Windows.Forms.ListView();
			this.colHeadDestination = new System.Windows.Forms.ColumnHeader();
			this.colHeadFunctionType = new System.Windows.Forms.ColumnHeader();
			this.colHeadParameter = new System.Windows.Forms.ColumnHeader();
			this.grpIOFunctions = new System.Windows.Forms.GroupBox();
			this.lblDaddress = new System.Windows.Forms.Label();
			this.cboParameter = new System.Windows.Forms.ComboBox();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lblParameters = new System.Windows.Forms.Label();
			this.txtParameters = new System.Windows.Forms.TextBox();
			this.btnDown = new System.Windows.Forms.Button();
			this.btnUp = new System.Windows.Forms.Button();
			this.grpIOFunctions.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstViewIOFunctions
			// 
			this.lstViewIOFunctions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.colHeadDestination,
																								 this.colHeadFunctionType,
																								 this.colHeadParameter});
			this.lstViewIOFunctions.FullRowSelect = true;
			this.lstViewIOFunctions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lstViewIOFunctions.Location = new System.Drawing.Point(8, 24);
			this.lstViewIOFunctions.Name = "lstViewIOFunctions";
			this.lstViewIOFunctions.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstViewIOFunctions.Size = new System.Drawing.Size(432, 80);
			this.lstViewIOFunctions.TabIndex = 0;
			this.lstViewIOFunctions.View = System.Windows.Forms.View.Details;
			// 
			// colHeadDestination
			// 
			this.colHeadDestination.Text = "Dest";
			this.colHeadDestination.Width = 50;
			// 
			// colHeadFunctionType
			// 
			this.colHeadFunctionType.Text = "FuncType";
			this.colHeadFunctionType.Width = 126;
			// 
			// colHeadParameter
			// 
			this.colHeadParameter.Text = "Parameter";
			this.colHeadParameter.Width = 250;
			// 
			// grpIOFunctions
			// 
			this.grpIOFunctions.Controls.Add(this.lblDaddress);
			this.grpIOFunctions.Controls.Add(this.cboParameter);
			this.grpIOFunctions.Controls.Add(this.btnDelete);
			this.grpIOFunctions.Controls.Add(this.btnAdd);
			this.grpIOFunctions.Controls.Add(this.lblParameters);
			this.grpIOFunctions.Controls.Add(this.txtParameters);
			this.grpIOFunctions.Controls.Add(this.btnDown);
			this.grpIOFunctions.Controls.Add(this.btnUp);
			this.grpIOFunctions.Controls.Add(this.lstViewIOFunctions);
			this.grpIOFunctions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpIOFunctions.Location = new System.Drawing.Point(0, 0);
			this.grpIOFunctions.Name = "grpIOFunctions";
			this.grpIOFunctions.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.grpIOFunctions.Size = new System.Drawing.Size(504, 176);
			this.grpIOFunctions.TabIndex = 1;
			this.grpIOFunctions.TabStop = false;
			// 
			// lblDaddress
			// 
			this.lblDaddress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDaddress.Location = new System.Drawing.Point(224, 112);
			this.lblDaddress.Name = "lblDaddress";
			this.lblDaddress.Size = new System.Drawing.Size(72, 16);
			this.lblDaddress.TabIndex = 10;
			this.lblDaddress.Text = "Ziel Adresse.";
			// 
			// cboParameter
			// 
			this.cboParameter.Enabled = false;
			this.cboParameter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboParameter.Location = new System.Drawing.Point(64, 112);
			this.cboParameter.Name = "cboParameter";
			this.cboParameter.Size = new System.Drawing.Size(136, 21);
			this.cboParameter.TabIndex = 9;
			this.cboParameter.Text = "Türruf";
			// 
			// btnDelete
			// 
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDelete.Location = new System.Drawing.Point(304, 144);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(136, 23);
			this.btnDelete.TabIndex = 8;
			this.btnDelete.Text = "Löschen";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdd.Location = new System.Drawing.Point(64, 144);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(136, 23);
			this.btnAdd.TabIndex = 7;
			this.btnAdd.Text = "Hinzufügen";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lblParameters
			// 
			this.lblParameters.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblParameters.Location = new System.Drawing.Point(8, 112);
			this.lblParameters.Name = "lblParameters";
			this.lblParameters.Size = new System.Drawing.Size(48, 23);
			this.lblParameters.TabIndex = 6;
			this.lblParameters.Text = "Function";
			// 
			// txtParameters
			// 
			this.txtParameters.Location = new System.Drawing.Point(304, 112);
			this.txtParameters.Name = "txtParameters";
			this.txtParameters.Size = new System.Drawing.Size(136, 20);
			this.txtParameters.TabIndex = 3;
			this.txtParameters.Text = "";
			// 
			// btnDown
			// 
			this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
			this.btnDown.Location = new System.Drawing.Point(464, 72);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(16, 32);
			this.btnDown.TabIndex = 2;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
			this.btnUp.Location = new System.Drawing.Point(464, 24);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(16, 32);
			this.btnUp.TabIndex = 1;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// ucIOFunctions
			// 
			this.Controls.Add(this.grpIOFunctions);
			this.Name = "ucIOFunctions";
			this.Size = new System.Drawing.Size(504, 176);
			this.grpIOFunctions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Raises FunctionsChanged with this control as the sender.
		/// </summary>
		protected void OnFunctionsChanged ( EventArgs e )
		{
			// With no subscribers the change is a no-op.
			if ( FunctionsChanged != null )
				FunctionsChanged ( this, e );
		}


		private void initForm ()
		{
			// Die verschiedenen IO Funktionen
			cboParameter.Items.Add ( DCIPIOFunctionType.call_door_unit );
			// Reserved is not offered here, so Add never creates it, although
			// getFunctionFromListViewItem can read it back from a row.
			cboParameter.Items.Add ( DCIPIOFunctionType.Call_to_DA );
			cboParameter.Items.Add ( DCIPIOFunctionType.Call_to_Switchbord );
			// This text matches no item's display name, so SelectedItem stays null and Add does
			// nothing until the user picks an entry.
			cboParameter.Text = "Türruf";
		}

		private void loadAllFunctions ()
		{
			// Clearing first keeps a reload from duplicating rows; with no collection the list is
			// left empty.
			lstViewIOFunctions.Items.Clear();
			if ( _iofunctions == null )
			{
				return;
			}

			foreach ( DCIPIOFunction func in _iofunctions )
			{
				loadFunction(func);
			}
		}

		/// <summary>
		/// The row layout (destination text, function type, parameter) must match what
		/// getFunctionFromListViewItem parses back.
		/// </summary>
		private void loadFunction ( DCIPIOFunction iofunc )
		{
			// The enum values are shown by their ToString names, which are the same strings
			// getFunctionFromListViewItem compares against.
			ListViewItem lvi = new ListViewItem ( iofunc.Destination.ToString() );

			lvi.SubItems.Add ( iofunc.FunctionType.ToString() );
            lvi.SubItems.Add(iofunc.Parameter);

			lstViewIOFunctions.Items.Add ( lvi );
		}

		/// <summary>
		/// Builds a new function from a row's text rather than returning the collection's own
		/// object, which is why btnDelete_Click has to find its match by comparing values.
		/// </summary>
		private DCIPIOFunction getFunctionFromListViewItem ( ListViewItem lvi )
		{
			DCIPIOFunction iofunc = new DCIPIOFunction();

			// SubItems includes the item's own text as entry 0, so a full row has exactly three;
			// any other count returns a function with its constructor defaults.
			if ( lvi.SubItems.Count == 3 )
			{
				// Text that matches none of the branches leaves that field as the new
				// DCIPIOFunction set it.
				if ( lvi.Text.Equals ( DCIPDestination.SCP.ToString()))
				{
					iofunc.Destination = DCIPDestination.SCP;
				}
				else if ( lvi.Text.Equals ( DCIPDestination.SCP_SUS.ToString()))
				{
					iofunc.Destination = DCIPDestination.SCP_SUS;
				}
				else if ( lvi.Text.Equals ( DCIPDestination.DCIP_SELF.ToString()))
				{
					iofunc.Destination = DCIPDestination.DCIP_SELF;
				}
				else if ( lvi.Text.Equals ( DCIPDestination.SUS.ToString()))
				{
					iofunc.Destination = DCIPDestination.SUS;
				}

				if ( lvi.SubItems[1].Text.Equals ( DCIPIOFunctionType.call_door_unit.ToString() ) )
				{
					iofunc.FunctionType = DCIPIOFunctionType.call_door_unit;
				}
				else if ( lvi.SubItems[1].Text.Equals ( DCIPIOFunctionType.Reserved.ToString() ) )
				{
					iofunc.FunctionType = DCIPIOFunctionType.Reserved;
				}
				else if ( lvi.SubItems[1].Text.Equals ( DCIPIOFunctionType.Call_to_DA.ToString() ) )
				{
					iofunc.FunctionType = DCIPIOFunctionType.Call_to_DA;
				}
				else if ( lvi.SubItems[1].Text.Equals ( DCIPIOFunctionType.Call_to_Switchbord.ToString() ) )
				{
					iofunc.FunctionType = DCIPIOFunctionType.Call_to_Switchbord;
				}

				// The parameter is copied back as the raw cell text.
				iofunc.Parameter = lvi.SubItems[2].Text;
			}
			return iofunc;
		}
		#region "Properties"
		/// <summary>
		/// Shown as the caption of the group box.
		/// </summary>
		[Browsable(true)]
		public string Label
		{
			get { return grpIOFunctions.Text; }
			set { grpIOFunctions.Text = value; }
		}

		/// <summary>
		/// The getter can return null until the setter or the first Add has run.
		/// </summary>
		[Browsable(true)]
		public DCIPIOFunctionCollection Functions
		{
            get
            {
                return _iofunctions;
            }
			set 
			{
				// A null value keeps the current collection, or creates an empty one if there is
				// none yet.
				if ( value != null )
				{
					_iofunctions = value; 
				}
				else if ( _iofunctions == null )
				{
					_iofunctions = new DCIPIOFunctionCollection();
				}
			// The rows are rebuilt even when null was passed and the existing collection was kept.
			loadAllFunctions();
			}
		}
		#endregion "Properties"
		#region "Events"
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Needs an entry that the user actually picked in the combo box; the typed text alone
			// does not count.
			if ( (cboParameter.SelectedItem != null ) && ( cboParameter.Text != null ) )
			{
				//Parameter festlegen:
				DCIPIOFunction iofunc = new DCIPIOFunction();
				// The cast holds because initForm fills the combo box only with DCIPIOFunctionType
				// values.
				iofunc.FunctionType = (DCIPIOFunctionType) cboParameter.SelectedItem;
				// Taken exactly as typed, so an empty string is accepted.
				iofunc.Parameter = txtParameters.Text;

				//lokale Liste aktualisieren:
				loadFunction(iofunc);

				//Collection:
				if ( _iofunctions == null )
				{
					_iofunctions = new DCIPIOFunctionCollection();
				}
				// The row and the item are both appended at the end, so the row index still equals
				// the collection index.
				_iofunctions.Add(iofunc);
				OnFunctionsChanged(new System.EventArgs());

				// Cleared only after a successful add, ready for the next entry.
				txtParameters.Text = "";
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if ( lstViewIOFunctions.SelectedItems.Count > 0 )
			{
				// The row is parsed before it is removed, while it still exists.
				DCIPIOFunction delIOFunc = getFunctionFromListViewItem(lstViewIOFunctions.SelectedItems[0]);
				lstViewIOFunctions.Items[lstViewIOFunctions.SelectedIndices[0]].Remove();

				// Matching is by value, so with duplicate rows only the first equal entry in the
				// collection is removed. The break leaves the loop right after Remove, so
				// enumeration never continues over the changed collection.
				foreach ( DCIPIOFunction iofunc in _iofunctions )
				{
					// The three fields are compared one by one because delIOFunc is a new object
					// and never the stored one.
					if ( delIOFunc.Destination.Equals(iofunc.Destination) &&
						 delIOFunc.FunctionType.Equals(iofunc.FunctionType) &&
						 delIOFunc.Parameter.Equals(iofunc.Parameter) )
					{
						_iofunctions.Remove ( iofunc );
						break;
					}
				}
				// Raised even if no matching entry was found in the collection.
				OnFunctionsChanged(new System.EventArgs());
			}
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			if ( lstViewIOFunctions.SelectedItems.Count > 0 )
			{
				ListViewItem lvi = lstViewIOFunctions.SelectedItems[0];
				// The index is saved first because a removed item no longer has a position in the
				// list.
				int index = lvi.Index;
				// Moving the top row up would give index -1, so that case is skipped and only the
				// focus is restored.
				if ( lvi.Index > 0 )
				{
					// The collection keeps the order of the rows.
					lstViewIOFunctions.Items.Remove ( lvi );
					lstViewIOFunctions.Items.Insert ( index - 1, lvi );
					// Example: the selected row at index 2 takes collection item 2, removes it and
					// reinserts it at 1, which mirrors the row move above.
					DCIPIOFunction iofunc = _iofunctions[index];
					_iofunctions.Remove ( index );
					_iofunctions.Insert ( index - 1, iofunc );
					OnFunctionsChanged(new System.EventArgs());
				}
				// Focus goes back to the list so the moved row stays visibly selected for repeated
				// clicks.
				lstViewIOFunctions.Focus();
			}
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			if ( lstViewIOFunctions.SelectedItems.Count > 0 )
			{
				ListViewItem lvi = lstViewIOFunctions.SelectedItems[0];
				int index = lvi.Index;

				// Example: with 4 rows the last index is 3, and 3 < 3 fails, so the bottom row
				// stays where it is.
				if ( lvi.Index < lstViewIOFunctions.Items.Count - 1 )
				{
					lstViewIOFunctions.Items.Remove ( lvi );
					lstViewIOFunctions.Items.Insert ( index + 1, lvi );
					// The item is read before removing it at the same index, then inserted one
					// slot later so it matches the row's new position.
					DCIPIOFunction iofunc = _iofunctions[index];
					_iofunctions.Remove ( index );
					_iofunctions.Insert ( index + 1, iofunc );
					OnFunctionsChanged(new System.EventArgs());
				}
				// As in btnUp_Click, focus returns to the list even when nothing moved.
				lstViewIOFunctions.Focus();
			}
		}

		#endregion "Events"
	}
}
