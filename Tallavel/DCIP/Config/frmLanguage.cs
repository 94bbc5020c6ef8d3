/*
 * A modal dialog for choosing German or English. The constructor preselects the current language,
 * and Test shows the dialog and writes a changed choice into appconfig.xml in the user's
 * application data folder. The new language takes effect only when that file is read again at the
 * next start.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Auswahl der Sprache (Deutsch/Englisch). Die Wahl wird in appconfig.xml gespeichert und gilt
	/// ab dem nächsten Programmstart.
	/// </summary>
	public class frmLanguage : System.Windows.Forms.Form
	{
		private const string APPCONFIGFILENAME = "appconfig.xml";

		private System.Windows.Forms.GroupBox grpLanguage;
		private System.Windows.Forms.RadioButton rdoGerman;
		private System.Windows.Forms.RadioButton rdoEnglish;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Sprache beim Öffnen, "de" oder "en".
		/// </summary>
		private string _language;

		public frmLanguage(string language)
		{
			InitializeComponent();
			_language = language;
			// Any value other than "en" selects German, so an unknown code opens the dialog with
			// German checked.
			rdoEnglish.Checked = language.Equals("en");
			rdoGerman.Checked = !rdoEnglish.Checked;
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
			this.grpLanguage = new System.Windows.Forms.GroupBox();
			this.rdoGerman = new System.Windows.Forms.RadioButton();
			this.rdoEnglish = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpLanguage.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpLanguage
			// 
			this.grpLanguage.Controls.Add(this.rdoGerman);
			this.grpLanguage.Controls.Add(this.rdoEnglish);
			this.grpLanguage.Location = new System.Drawing.Point(12, 8);
			this.grpLanguage.Name = "grpLanguage";
			this.grpLanguage.Size = new System.Drawing.Size(228, 76);
			this.grpLanguage.TabIndex = 0;
			this.grpLanguage.TabStop = false;
			this.grpLanguage.Text = "Sprache / Language";
			// 
			// rdoGerman
			// 
			this.rdoGerman.Location = new System.Drawing.Point(16, 20);
			this.rdoGerman.Name = "rdoGerman";
			this.rdoGerman.Size = new System.Drawing.Size(200, 22);
			this.rdoGerman.TabIndex = 0;
			this.rdoGerman.Text = "Deutsch";
			// 
			// rdoEnglish
			// 
			this.rdoEnglish.Location = new System.Drawing.Point(16, 44);
			this.rdoEnglish.Name = "rdoEnglish";
			this.rdoEnglish.Size = new System.Drawing.Size(200, 22);
			this.rdoEnglish.TabIndex = 1;
			this.rdoEnglish.Text = "English";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(54, 94);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(150, 94);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = RessourceHelper.GetText("frmCom_02");
			// 
			// frmLanguage
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(252, 130);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grpLanguage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLanguage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sprache / Language";
			this.grpLanguage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Zeigt die Auswahl modal und speichert eine geänderte Sprache in appconfig.xml.
		/// </summary>
		/// <returns>true, wenn die Sprache geändert wurde.</returns>
		public bool Test()
		{
			if (this.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			string language = rdoEnglish.Checked ? "en" : "de";
			// Returns false when the choice is unchanged, so the file is written only when the
			// language really changes.
			if (language.Equals(_language))
			{
				return false;
			}
			string etc = Path.Combine(Application.UserAppDataPath, APPCONFIGFILENAME);
			// Loads and saves the whole AppConfig, so ComPort and LastFilename stay as they were
			// stored and only Language is replaced.
			AppConfig appconfig = (AppConfig)ObjectXMLSerializer.Load(new AppConfig(), etc);
			appconfig.Language = language;
			ObjectXMLSerializer.Save(appconfig, etc);
			return true;
		}
	}
}
