using System;

using Intuit.Jalrato.Map.Core.ExceptionHandling;
using Intuit.Jalrato.Map.SharedUIToolkit;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// This class provides a link between the mechanisms that collect information, and the mechanisms
	/// that display information.  It needs to be constructed with
	/// the specific project-oriented reporter views.
	/// </summary>
	public class ReportController
	{
		private Report mReport;
		private IReportView mReportView;
		private SendProgressUpdatedEventHandler mProgressUpdatedEventHandler;
		private System.Threading.Thread mActiveThread;

		private ReportSender mSender;

		protected ReportController()
		{
		}

		public ReportController(IReportView view, ProblemReport report, ReportSender sender)
		{
			ErrorUtilities.ValidateArgumentsNotNull("view", view);
			ErrorUtilities.ValidateArgumentsNotNull("report", report);
			ErrorUtilities.ValidateArgumentsNotNull("sender", sender);
			
			ReportView = view;
			Report = report;
			ReportSender = sender;
		}

		public Report Report
		{
			get
			{
				return mReport;
			}
			set 
			{
				ErrorUtilities.ValidateArgumentsNotNull("value", value);
				mReport = value;
			}
		}

		public IReportView ReportView
		{
			get 
			{
				return mReportView;
			}
			set 
			{
				ErrorUtilities.ValidateArgumentsNotNull("value", value);
				// The old view is unhooked before the new one is attached. A new delegate instance
				// removes correctly because delegates compare equal by target and method.
				if (mReportView != null) 
				{
					mReportView.SendClicked -= new SendEventHandler(AsynchSend);
					mReportView.CancelClicked -= new CancelEventHandler(Cancel);
				}
				
				mReportView = value;


				//Careful with event handlers - if you do not take them off, you will be sending and cancelling
				//the same data twice or more times....
				mReportView.SendClicked += new SendEventHandler(AsynchSend);
				mReportView.CancelClicked += new CancelEventHandler(Cancel);
			}
		}

		/// <summary>
		/// Delegate the ReportView fires when the user chooses to send.
		/// </summary>
		public delegate void SendEventHandler(object sender, SendEventArgs e);

		/// <summary>
		/// Delegate allows the ReportView to fire at the ReportSender.
		/// </summary>
		public delegate void CancelEventHandler(object sender, System.EventArgs e);
	
		#region Methods

		//Collects the information about the report and displays the proper dialogs...
		//This call is synchronous...
		public System.Windows.Forms.DialogResult ShowModal()
		{
			return mReportView.ShowModal(this.Report);
		}

		//call back provided to the view for when the user clicks Send.
		protected void AsynchSend(object sender, SendEventArgs e)
		{
			// The progress handler is subscribed before the thread starts, so the very first
			// status updates reach the view.
			mProgressUpdatedEventHandler = e.ProgressUpdatedEventHandler;
			if (mProgressUpdatedEventHandler != null) 
			{
				mSender.SendCallback += mProgressUpdatedEventHandler;
			}

			// The send runs on its own thread so the dialog keeps responding and a Cancel can
			// arrive meanwhile.
			System.Threading.ThreadStart send = new System.Threading.ThreadStart(this.Send);
			mActiveThread = new System.Threading.Thread(send);
			mActiveThread.Start();
		}

		protected void Send()
		{
			try 
			{
				bool cancelled = false;
				mSender.Send(mReport, out cancelled);
			}
			catch (System.Exception e) 
			{
				// The exception is written out rather than rethrown, because an unhandled
				// exception on this thread would end the process.
				System.Console.Error.WriteLine(e.Message);
			}
			finally 
			{
				// The handler is removed even after a failure, so a later send does not report
				// status twice.
				mSender.SendCallback -= mProgressUpdatedEventHandler;
			}
		}

		protected void Cancel(object sender, System.EventArgs e)
		{
			//Set the Cursor to a busy state if the UI Toolkit is being used
			using(new WaitCursor())
			{
				// The sender's own Cancel is tried first. The thread is only stopped directly when
				// that returns false and the thread is still running.
				if (!mSender.Cancel() && mActiveThread != null && mActiveThread.IsAlive) 
				{
					mActiveThread.Abort();
				}
			}
		}

		#endregion		//Methods

		public ReportSender ReportSender
		{
			get
			{
				return mSender;
			}
			set 
			{
				ErrorUtilities.ValidateArgumentsNotNull("value", value);
				mSender = value;
			}
		}
	}
}
