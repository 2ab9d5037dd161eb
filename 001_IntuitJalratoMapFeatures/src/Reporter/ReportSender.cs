using System;

using Intuit.Jalrato.Map.Core.ExceptionHandling;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// Sends a report in the steps that the progress dialog shows: it packages the report through
	/// its formatter, configures the connection, and lets the subclass deliver the packaged bytes.
	/// SendCallback is raised at each step.
	/// </summary>
	public abstract class ReportSender
	{
		private IReportFormatter mFormatter;
		private volatile bool mSending;
		private volatile bool mCancelRequested;

		public event SendProgressUpdatedEventHandler SendCallback;

		protected ReportSender( IReportFormatter formatter )
		{
			ErrorUtilities.ValidateArgumentsNotNull( "formatter", formatter );
			mFormatter = formatter;
		}

		/// <summary>
		/// Message of the Sending step.
		/// </summary>
		protected abstract string SendingMessage { get; }

		/// <summary>
		/// Delivers the packaged report; returns the response to show, or null for the default one.
		/// </summary>
		protected abstract string Deliver( byte[] content );

		/// <summary>
		/// Sends the report. It ends with Finished, with Error and the exception's message, or with
		/// Cancelled when Cancel was called meanwhile.
		/// </summary>
		public void Send( Report report, out bool cancelled )
		{
			mCancelRequested = false;
			mSending = true;
			try
			{
				RaiseSendCallback( SendStatus.Initializing, Resource.ReportSender_PackagingReport );
				byte[] content = mFormatter.GetPackagedContent( report );
				RaiseSendCallback( SendStatus.Connecting, Resource.ReportSender_ConfiguringConnection );
				RaiseSendCallback( SendStatus.Sending, SendingMessage );
				string response = Deliver( content );
				RaiseSendCallback( SendStatus.Finished, response ?? Resource.ReportSender_DefaultResponse );
			}
			catch ( OperationCanceledException )
			{
				RaiseSendCallback( SendStatus.Cancelled, Resource.ReportSender_RequestCancelled );
			}
			catch ( Exception e )
			{
				RaiseSendCallback( SendStatus.Error, e.Message );
			}
			finally
			{
				mSending = false;
			}
			cancelled = mCancelRequested;
		}

		/// <summary>
		/// Asks a running send to stop before its next step; false when no send is running.
		/// </summary>
		public bool Cancel()
		{
			if ( !mSending )
			{
				return false;
			}
			mCancelRequested = true;
			return true;
		}

		// Each step but Cancelled and Error checks for a cancel first, so a cancelled send goes no further.
		private void RaiseSendCallback( SendStatus status, string message )
		{
			if ( mCancelRequested && status != SendStatus.Cancelled && status != SendStatus.Error )
			{
				throw new OperationCanceledException();
			}
			SendProgressUpdatedEventHandler handler = SendCallback;
			if ( handler != null )
			{
				handler( this, new SendStatusEventArgs( status, message ) );
			}
		}
	}
}
