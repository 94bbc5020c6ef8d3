/*
 * Exception for text that cannot be parsed as an IWA. Each message starts with the fixed text,
 * followed by " - " and any extra message given.
 */
using System;

namespace Tallavel.SCP
{
	[Serializable]
	internal class IWAException : ApplicationException
	{
		private const string faildconvertMessage = "Given string is no correct IWA.";
		public IWAException() : base (faildconvertMessage) {}
		public IWAException(string auxMessage) : base(String.Format("{0} - {1}",faildconvertMessage,auxMessage)) {}
		public IWAException(string auxMessage, Exception inner) : base(String.Format("{0} - {1}",faildconvertMessage,auxMessage),inner) {}
	}
}
