using System;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// This interface defines methods required of a formatter that creates content
	/// for inclusion in this application's reports
	/// </summary>
	public interface IReportFormatter
	{
        /// <summary>
        /// Packages the content for transport.  For example, the packaged content may be 'zipped'.
        /// </summary>
        /// <param name="report">Report instance to be packaged</param>
        /// <returns>Array of bytes representing the packaged content</returns>
        byte[] GetPackagedContent(Report report);
	}
}
