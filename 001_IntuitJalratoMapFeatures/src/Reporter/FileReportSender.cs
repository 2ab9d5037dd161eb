/*
 * Sends a report by writing the formatter's bytes to one file path, replacing any file already
 * there, and answers with a message naming that path.
 */
using System.IO;

using Intuit.Jalrato.Map.Core.ExceptionHandling;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// Delivers a report by writing it to a file.
	/// </summary>
	public class FileReportSender : ReportSender
	{
		private string mFileName;

		public FileReportSender( string fileName, IReportFormatter formatter ) : base( formatter )
		{
			ErrorUtilities.ValidateArgumentsNotEmptyOrNull( "fileName", fileName );
			mFileName = fileName;
		}

		protected override string SendingMessage
		{
			get { return string.Format( Resource.FileReportSender_SavingReport, mFileName ); }
		}

		protected override string Deliver( byte[] content )
		{
			// Failures such as a missing directory are not caught here; SendingTests shows the
			// send then ends in SendStatus.Error with the exception's message.
			File.WriteAllBytes( mFileName, content );
			return string.Format( Resource.FileReportSender_Response, mFileName );
		}
	}
}
