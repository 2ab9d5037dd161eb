using System;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// This namespace provides classes necessary to capture information about a problem with a computer software system, and provide
	/// to the user or developer, a way to communicate that information quickly and easily.  This apparatus is designed
	/// to provide maximum flexibility to those who implement it. 
	/// 
	/// The fundamental unit of data transfer is a Report, which is represented in this library as a ProblemReport (class,
	/// optionally constructed with an Exception object). The report may contain several categories of information, 
	/// which are encapsulated in classes implementing the ReportInfo abstract class. 
	/// 
	/// To add error information to a report when an exception is reported, please implement the IReportAppender
	/// </summary>
	/// <remarks>
	/// Steps to implement the use of this library:
	///		Implement a global unhandled exception handler. When an exception occurs, create a Report and show it
	///			through a ReportController. Usually a good location to put this logic is in the "main" of the GUI. The actual view object instantiated
	///			is up to the programmer, as well as its creation method.  This is where information about the product name can be provided.
	///			An example of a global exception handler:
	///			
	///				void SOSARsH_UnHandledExceptionSink(object sender, System.Threading.ThreadExceptionEventArgs e)
	///				{
	///					try
	///					{
	///						ProblemReport report = new ProblemReport("SOSARsH", e.Exception);
	///						PopulateReport(report);
	///
	///						ProblemReportView view = new ProblemReportView();
	///						view.Title = "Unhandled Exception Occurred";
	///						view.Introduction = @"SOSARsH has encountered an unanticipated error and must be reset. Please save all work in other applications before continuing. You can help improve SOSARsH by sending a bug report from SOSARsH (with your permission).";
	///
	///						ReportController controller = new ReportController(view, report, new WinformSocketReportSender(uploadUri, new DoneDelegate(ResetApp)));
	///						controller.ShowModal();
	///					}
	///					catch (System.Exception)
	///					{
	///						//just output something to the console...
	///						//No sense in having a bullet proof bug reporting system if we don't
	///						//handle our exceptions...
	///						System.Console.Error.WriteLine("The Unexpected Exception Handler for SOSARsH(tm) has itself thrown an Unhandled Exception");
	///					}
	///					finally 
	///					{
	///						ResetApp();
	///					}
	///				}
	///
	/// </remarks>
	///	<example>
	///		ProblemReport report = new ProblemReport(applicationNameString);
	///			(. . .)
	///		PopulateReport(report);
	///
	///		ProblemReportView view = new ProblemReportView();
	///		view.Title = @"SOSARsH(tm) Report";
	///		view.Introduction = @"Thank you for taking the time to help improve SOSARsH.";
	///		view.CanCollectUserInfo = false;
	///
	///		ReportController controller = new ReportController(view, report, new WinformSocketReportSender(uploadUri));
	///
	///		controller.ShowModal();
	/// </example>
	/// <see cref="ProblemReport"/>
	/// <see cref="ProblemInstructionsPage"/>
	/// <see cref="ReportController"/>
	/// <see cref="ReportContentsForm"/>
	/// <see cref="ReportInfo"/>
	class NamespaceDoc
	{
	}
}
