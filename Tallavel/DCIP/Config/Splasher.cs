using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Startbild, das sich nach einigen Sekunden selbst schließt.
	/// </summary>
	public class Splasher
	{
		/// <summary>
		/// Anzeigedauer in ms; der Timer läuft, sobald die Nachrichtenschleife des Hauptfensters läuft.
		/// </summary>
		private const int SHOWTIME = 2000;

		private static Form _frmSplash;
		private static Timer _timer;

		/// <summary>
		/// Zeigt das Startbild ohne zu warten.
		/// </summary>
		public static void Show()
		{
			_frmSplash = new Form();
			Label lblName = new Label();
			lblName.Dock = DockStyle.Fill;
			lblName.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
			lblName.Text = RessourceHelper.GetText("DCIPCO600", getCulture());
			lblName.TextAlign = ContentAlignment.MiddleCenter;
			_frmSplash.Controls.Add(lblName);
			_frmSplash.BackColor = Color.White;
			_frmSplash.ClientSize = new Size(360, 140);
			_frmSplash.FormBorderStyle = FormBorderStyle.FixedSingle;
			_frmSplash.ControlBox = false;
			_frmSplash.ShowInTaskbar = false;
			_frmSplash.StartPosition = FormStartPosition.CenterScreen;
			_frmSplash.TopMost = true;
			_frmSplash.Show();

			_timer = new Timer();
			_timer.Interval = SHOWTIME;
			_timer.Tick += new EventHandler(Timer_Tick);
			_timer.Start();
		}

		/// <summary>
		/// Sprache wie frmMain.InitStartUp: aus appconfig.xml, beim ersten Start nach der Systemsprache.
		/// Das Startbild kommt vor frmMain, das die UI-Kultur erst setzt.
		/// </summary>
		private static CultureInfo getCulture()
		{
			try
			{
				string etc = Path.Combine(Application.UserAppDataPath, "appconfig.xml");
				return new CultureInfo(((AppConfig)ObjectXMLSerializer.Load(new AppConfig(), etc)).Language);
			}
			catch
			{
				return new CultureInfo(Convert.ToString(CultureInfo.InstalledUICulture) == "de-DE" ? "de" : "en");
			}
		}

		private static void Timer_Tick(object sender, EventArgs e)
		{
			_timer.Stop();
			_timer.Dispose();
			_frmSplash.Close();
		}
	}
}
