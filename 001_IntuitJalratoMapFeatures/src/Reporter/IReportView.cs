using System.Windows.Forms;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// Interface definition for all view implementations.
	/// </summary>
	public interface IReportView
    {
        /// <summary>
        /// Refer to ProblemReportViewBase for description.
        /// </summary>
        event ReportController.SendEventHandler SendClicked;

        /// <summary>
        /// Refer to ProblemReportViewBase for description.
        /// </summary>
        event ReportController.CancelEventHandler CancelClicked;

        /// <summary>
        /// Refer to ProblemReportViewBase for description.
        /// </summary>
        /// <param name="report">Report instance</param>
        /// <returns>Dialog result</returns>
	    DialogResult ShowModal(Report report);
    }
}
