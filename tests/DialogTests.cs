using System;
using System.Threading;
using System.Windows.Forms;
using Tallavel.DCIP.Config;
using Xunit;

public class DialogTests
{
	[Fact]
	public void StatusDialogClosesOnWorkerFinishAndReportsCancel()
	{
		frmConnStatus status = new frmConnStatus();
		status.Shown += (s, e) => new Thread(() => { Thread.Sleep(200); status.Percent = 50; status.Close(); }).Start();
		Assert.False(status.frmConnStatusBreak());

		frmConnStatus cancelled = new frmConnStatus();
		cancelled.Shown += (s, e) => cancelled.CancelButton.PerformClick();
		Assert.True(cancelled.frmConnStatusBreak());
	}
}
