using System;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Startet das Hauptfenster nur, wenn das Programm nicht schon läuft.
	/// </summary>
	public class SingleApplication
	{
		/// <summary>
		/// Läuft schon eine Instanz, endet diese ohne Fenster.
		/// </summary>
		public static void Run(Form mainForm)
		{
			frmMain main = mainForm as frmMain;
			if (main != null && main.AmIAlreadyRunning())
			{
				mainForm.Dispose();
				return;
			}
			Application.Run(mainForm);
		}
	}
}
