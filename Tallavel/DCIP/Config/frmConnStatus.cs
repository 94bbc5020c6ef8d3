using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tallavel.DCIP.Config
{
	/// <summary>
	/// Status- und Fortschrittsanzeige eines Buszugriffs. Der Auftrag schließt das Fenster mit
	/// Close(), sobald sein Ende-Ereignis eintrifft; Abbrechen schließt es durch den Benutzer.
	/// </summary>
	public class frmConnStatus : System.Windows.Forms.Form
	{
		/// <summary>
		/// Zeit in ms, nach der sich das Fenster nach SetTimeOut selbst schließt.
		/// </summary>
		private const int TIMEOUT = 5000;

		public System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Button btnBreak;
		private System.Windows.Forms.Timer timerTimeOut;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// true, wenn der Benutzer abgebrochen hat.
		/// </summary>
		private bool _break;

		/// <summary>
		/// true, wenn das Ende-Ereignis Close() rief, bevor das Fenster gezeigt wurde.
		/// </summary>
		private bool _closedEarly;

		public frmConnStatus()
		{
			InitializeComponent();
			_break = false;
		}

		/// <summary>
		/// Bereinigen aller verwendeter Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Close() vor dem Anzeigen gibt das Fenster frei (Mono): nur merken, OnLoad schließt es.
			if( disposing && !IsHandleCreated && !_closedEarly )
			{
				_closedEarly = true;
				return;
			}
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
			this.components = new System.ComponentModel.Container();
			this.lblMessage = new MessageLabel();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.btnBreak = new System.Windows.Forms.Button();
			this.timerTimeOut = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(12, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(336, 40);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 60);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(336, 20);
			this.progressBar.TabIndex = 1;
			// 
			// btnBreak
			// 
			this.btnBreak.Location = new System.Drawing.Point(135, 92);
			this.btnBreak.Name = "btnBreak";
			this.btnBreak.Size = new System.Drawing.Size(90, 24);
			this.btnBreak.TabIndex = 2;
			this.btnBreak.Text = RessourceHelper.GetText("frmCom_02");
			this.btnBreak.Click += new System.EventHandler(this.btnBreak_Click);
			// 
			// timerTimeOut
			// 
			this.timerTimeOut.Interval = TIMEOUT;
			this.timerTimeOut.Tick += new System.EventHandler(this.timerTimeOut_Tick);
			// 
			// frmConnStatus
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnBreak;
			// Text vor ClientSize: ohne ControlBox und Titel hätte das Fenster keine Titelleiste.
			this.Text = "Status";
			this.ControlBox = false;
			this.ClientSize = new System.Drawing.Size(360, 128);
			this.Controls.Add(this.btnBreak);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConnStatus";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Fortschritt in Prozent (0 bis 100).
		/// </summary>
		public int Percent
		{
			get { return progressBar.Value;}
			set { OnOwnThread(this, delegate { progressBar.Value = value; }); }
		}

		/// <summary>
		/// Die Ereignisse der Aufträge kommen auf deren Arbeits-Threads. Steht das Fenster schon,
		/// wird ein Fortschritt oder Meldetext auf dem Thread des Fensters gesetzt.
		/// </summary>
		private static void OnOwnThread(Control control, MethodInvoker set)
		{
			if (control.InvokeRequired && control.IsHandleCreated)
				control.BeginInvoke(set);
			else
				set();
		}

		/// <summary>
		/// Meldetext, den die Ereignisse der Aufträge auch während des Auftrags setzen.
		/// </summary>
		private class MessageLabel : Label
		{
			public override string Text
			{
				get { return base.Text; }
				set { OnOwnThread(this, delegate { base.Text = value; }); }
			}
		}

		/// <summary>
		/// Zeigt den Fortschrittsbalken ab 0 %.
		/// </summary>
		public void SetProgressBar()
		{
			progressBar.Value = 0;
			progressBar.Visible = true;
		}

		/// <summary>
		/// Für Aufträge ohne Fortschrittsmeldung: Balken ausblenden.
		/// </summary>
		public void DisableProgressBar()
		{
			progressBar.Visible = false;
		}

		/// <summary>
		/// Schließt das Fenster nach TIMEOUT ms, falls kein Ende-Ereignis kommt.
		/// </summary>
		public void SetTimeOut()
		{
			timerTimeOut.Start();
		}

		/// <summary>
		/// Zeigt das Fenster modal, bis der Auftrag es schließt oder der Benutzer abbricht.
		/// </summary>
		/// <returns>true, wenn der Benutzer abgebrochen hat.</returns>
		public bool frmConnStatusBreak()
		{
			_break = false;
			this.ShowDialog();
			return _break;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (_closedEarly)
			{
				BeginInvoke(new MethodInvoker(Close));
			}
		}

		private void btnBreak_Click(object sender, System.EventArgs e)
		{
			_break = true;
			this.Close();
		}

		private void timerTimeOut_Tick(object sender, System.EventArgs e)
		{
			timerTimeOut.Stop();
			this.Close();
		}
	}
}
