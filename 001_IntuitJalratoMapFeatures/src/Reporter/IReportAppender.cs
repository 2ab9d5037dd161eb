namespace Intuit.Jalrato.Map.Features.Reporter
{
    /// <summary>
    /// Defines methods required of classes that append information to a problem report.
    /// </summary>
    public interface IReportAppender
    {
        /// <summary>
        /// Appends information relevant to a report instance.
        /// </summary>
        /// <param name="report">Problem report instance to be appended.</param>
        void AppendToReport(Report report); 
    }
}
