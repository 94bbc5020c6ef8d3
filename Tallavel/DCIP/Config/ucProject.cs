/*
 * Builds a scrolling panel of three group boxes (project, customer and installer), each holding
 * label and text-box pairs in a two-column grid. Every text box's Text is bound to a property of
 * the DCIPProject handed to the constructor. Customer and installer get the same twelve fields
 * from addContact, and their property names differ only by the "C" or "I" prefix. Edits flow into
 * the project as the user types.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Editor for the project's data and the customer's and installer's addresses. Each box is
	/// bound to its DCIPProject property and writes into it on every change.
	/// </summary>
	public class ucProject : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox grpProject;
		private System.Windows.Forms.GroupBox grpCustomer;
		private System.Windows.Forms.GroupBox grpInstaller;
		private System.ComponentModel.Container components = null;

		private DCIPProject _project;

		public ucProject(DCIPProject project)
		{
			_project = project;
			// Must come after the assignment above, because addField, called from here, binds each
			// box to _project.
			InitializeComponent();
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
			this.grpProject = new System.Windows.Forms.GroupBox();
			this.grpCustomer = new System.Windows.Forms.GroupBox();
			this.grpInstaller = new System.Windows.Forms.GroupBox();
			this.grpProject.SuspendLayout();
			this.grpCustomer.SuspendLayout();
			this.grpInstaller.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpProject
			// 
			this.grpProject.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpProject.Location = new System.Drawing.Point(8, 8);
			this.grpProject.Name = "grpProject";
			this.grpProject.Size = new System.Drawing.Size(600, 100);
			this.grpProject.TabIndex = 0;
			this.grpProject.TabStop = false;
			this.grpProject.Text = RessourceHelper.GetText("Projekt");
			this.addField(this.grpProject, 0, 0, "Projektnummer", "ProjectNumber");
			this.addField(this.grpProject, 1, 0, "Projektname", "ProjectName");
			this.addField(this.grpProject, 0, 1, "Straße", "ProjectStreet");
			this.addField(this.grpProject, 1, 1, "Beschreibung", "Descripton");
			this.addField(this.grpProject, 0, 2, "PLZ", "ProjectPoste");
			this.addField(this.grpProject, 1, 2, "Ort", "ProjectTown");
			// 
			// grpCustomer
			// 
			this.grpCustomer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpCustomer.Location = new System.Drawing.Point(8, 116);
			this.grpCustomer.Name = "grpCustomer";
			this.grpCustomer.Size = new System.Drawing.Size(600, 172);
			this.grpCustomer.TabIndex = 1;
			this.grpCustomer.TabStop = false;
			this.grpCustomer.Text = RessourceHelper.GetText("Kunde");
			this.addContact(this.grpCustomer, "C");
			// 
			// grpInstaller
			// 
			this.grpInstaller.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpInstaller.Location = new System.Drawing.Point(8, 296);
			this.grpInstaller.Name = "grpInstaller";
			this.grpInstaller.Size = new System.Drawing.Size(600, 172);
			this.grpInstaller.TabIndex = 2;
			this.grpInstaller.TabStop = false;
			this.grpInstaller.Text = RessourceHelper.GetText("Errichter");
			this.addContact(this.grpInstaller, "I");
			// 
			// ucProject
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.grpProject);
			this.Controls.Add(this.grpCustomer);
			this.Controls.Add(this.grpInstaller);
			this.Name = "ucProject";
			this.Size = new System.Drawing.Size(616, 476);
			this.grpProject.ResumeLayout(false);
			this.grpCustomer.ResumeLayout(false);
			this.grpInstaller.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The customer (C) and installer (I) blocks have the same fields.
		/// </summary>
		private void addContact(GroupBox grp, string prefix)
		{
			// Column 0 holds rows 0–5 for name and street address, and column 1 rows 0–5 for post
			// box and contact data. For example, prefix "C" names the first box txtCForm and binds
			// it to CForm.
			this.addField(grp, 0, 0, "Anrede", prefix + "Form");
			this.addField(grp, 0, 1, "Vorname", prefix + "FirstName");
			this.addField(grp, 0, 2, "Nachname", prefix + "LastName");
			this.addField(grp, 0, 3, "Straße", prefix + "Street");
			this.addField(grp, 0, 4, "PLZ", prefix + "PosteTown");
			this.addField(grp, 0, 5, "Ort", prefix + "Town");
			this.addField(grp, 1, 0, "PLZ Postfach", prefix + "PosteBox");
			this.addField(grp, 1, 1, "Postfach", prefix + "Box");
			this.addField(grp, 1, 2, "Telefon", prefix + "Phone");
			this.addField(grp, 1, 3, "Telefax", prefix + "Telefax");
			this.addField(grp, 1, 4, "Mobil", prefix + "Mobile");
			this.addField(grp, 1, 5, "E-Mail", prefix + "Email");
		}

		/// <summary>
		/// Adds a label and a text box named "txt" + property in column col (0 or 1), row row.
		/// text is the label's key in Texts.resx.
		/// </summary>
		private void addField(GroupBox grp, int col, int row, string text, string property)
		{
			Label lbl = new Label();
			TextBox txt = new TextBox();
			lbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			// Columns are 296 px apart and rows 24 px apart. Col 1, row 2 puts the label at (304,
			// 68) and the box at (400, 66), 2 px higher so the texts line up.
			lbl.Location = new System.Drawing.Point(8 + col * 296, 20 + row * 24);
			lbl.Name = "lbl" + property;
			lbl.Size = new System.Drawing.Size(96, 20);
			lbl.Text = RessourceHelper.GetText(text);
			txt.Location = new System.Drawing.Point(104 + col * 296, 18 + row * 24);
			txt.Name = "txt" + property;
			txt.Size = new System.Drawing.Size(184, 20);
			// Tab order runs down column 0, then down column 1: col 1, row 3 gives 9. Indices stay
			// distinct only while a column has at most six rows, as both callers keep.
			txt.TabIndex = col * 6 + row;
			// Formatting is off, so the text is passed to and from the property without format
			// strings. The property name must match a DCIPProject member exactly as written.
			txt.DataBindings.Add("Text", _project, property, false, DataSourceUpdateMode.OnPropertyChanged);
			grp.Controls.Add(lbl);
			grp.Controls.Add(txt);
		}
	}
}
