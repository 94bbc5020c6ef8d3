/*
 * Watches one sent telegram. A one-second timer starts at construction and raises TelegramTimeout
 * until sendOK stops it. Retries is only stored here, so the caller decides when to resend and
 * counts the attempts.
 */
using System;
using System.Timers;

namespace Tallavel.SCP
{
	public class TeleCtrl
	{
		public const double SCP_TIMEOUT = 1000;

		// Event TelegramTimeout
		public delegate void TelegramTimeoutEventHandler(object sender, EventArgs e);
		public event TelegramTimeoutEventHandler TelegramTimeout;
		protected void OnTelegramTimeout()
		{
			if (this.TelegramTimeout != null) this.TelegramTimeout(this,new EventArgs()); 
		}


		private System.Timers.Timer		_replytimer;
		private byte[]	_scptelegram;
		private byte	_retries;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public TeleCtrl(byte[] scptelegram)
		{
			_retries = 0;
			_scptelegram = scptelegram;
			// System.Timers.Timer repeats by default, so until sendOK is called the timeout event
			// fires every second, on a thread-pool thread.
			_replytimer = new System.Timers.Timer(SCP_TIMEOUT);
			_replytimer.Elapsed+=new ElapsedEventHandler(this._replytimer_Elapsed);
			_replytimer.Enabled = true;
		}

		public byte[] SCPTelegram
		{
			get
			{
				return _scptelegram;
			}
			set
			{
				_scptelegram = value;
			}
		}
		public byte Retries
		{
			get
			{
				return _retries;
			}
			set
			{
				_retries = value;
			}
		}

		public void sendOK()
		{
			_replytimer.Enabled = false; 
		}

		private void _replytimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			this.OnTelegramTimeout();
		}
	}
}
