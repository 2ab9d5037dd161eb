using System;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// Used to provide argument flexibility to Reporting Views and Controllers. Carries
	/// the delegate that displays the send status.
	/// </summary>
	public class SendEventArgs : System.EventArgs
	{
		/// <summary>
		/// This may be null. The controller then subscribes nothing to the sender's callback, and
		/// the send runs without status updates.
		/// </summary>
		private SendProgressUpdatedEventHandler mProgressUpdatedEventHandler;

		///<summary>
		///Returns the a delegate implementing the interface to display send status.
		///</summary>
		public SendProgressUpdatedEventHandler ProgressUpdatedEventHandler
		{
			get { return mProgressUpdatedEventHandler; }
		}

		///<summary>
		///Constructs a SendEventArgs object.
		///</summary>
		///<param name="handler">Provides the delegate used to update active status. null is allowed.
		///</param>
		public SendEventArgs(SendProgressUpdatedEventHandler handler)
		{
			mProgressUpdatedEventHandler = handler;
		}
	}
}
