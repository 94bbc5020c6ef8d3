/*
 * Starts the program: enables visual styles, shows a splash screen, then runs the main form
 * through SingleApplication.
 */
namespace Tallavel.DCIP.Config
{

//--------------------------------------------------

public class StartApp {
	[System.STAThread]
  private static void Main() {
    System.Windows.Forms.Application.EnableVisualStyles();
    Splasher.Show();
    System.Windows.Forms.Application.DoEvents();

    SingleApplication.Run(new Tallavel.DCIP.Config.frmMain());
  }
}

}
