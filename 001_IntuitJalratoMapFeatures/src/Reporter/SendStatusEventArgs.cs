using System;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// One step of a send: its status and a message for the user.
	/// </summary>
	public class SendStatusEventArgs : EventArgs
	{
		private SendStatus mStatus;
		private string mMessage;

		public SendStatusEventArgs( SendStatus status, string message )
		{
			mStatus = status;
			mMessage = message;
		}

		public SendStatus Status
		{
			get { return mStatus; }
		}

		public string Message
		{
			get { return mMessage; }
		}
	}
}
