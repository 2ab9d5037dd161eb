using System;
using Intuit.Jalrato.Map.Core.ExceptionHandling;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// Default implementation of the Report class.
	/// </summary>
	/// <remarks>
	/// Defines a collection of different information. It provides an easy to use mechanism to retrieve
	/// the correct systemInfo by name, for instance...
	/// </remarks>
	public class ProblemReport : Report
	{
		private ApplicationInfo mApplicationInfo;
		private SystemInfo mSystemInfo;
		private ErrorInfo mErrorInfo;

		/// <summary>
		/// Constructor for error reporting documents - programming error if applicationName
		/// is null or empty string.
		/// </summary>
		/// <param name="applicationName">
		/// The name of the application for which we are reporting a problem
		/// </param>
		/// <param name="exception">
		/// The exception which, if non-null, causes the error report to be generated.
		/// </param>
		public ProblemReport(string applicationName, System.Exception exception)
			: base("ProblemReport")
		{
			ErrorUtilities.ValidateArgumentsNotEmptyOrNull("applicationName", applicationName);
			Initialize(applicationName, exception);
		}

		/// <summary>
		/// With no exception, ErrorInfo stays null and only application and system info are added.
		/// </summary>
		public ProblemReport(string applicationName)
			: base("ProblemReport")
		{
			ErrorUtilities.ValidateArgumentsNotEmptyOrNull("applicationName", applicationName);
			Initialize(applicationName, null);
		}

		/// <summary>
		/// Error, application and system info are added first, so appenders run last and can add to
		/// a report that is already filled.
		/// </summary>
		private void Initialize(string applicationName, System.Exception e)
		{
			ErrorUtilities.ValidateArgumentsNotEmptyOrNull("applicationName", applicationName);

			//ErrorInfo can be null, since you do not always need to report an error...
			if (e != null)
			{
				mErrorInfo = new ErrorInfo(e);
				AddInfo(mErrorInfo);
			}

			//applicationName must be a valid name...
			mApplicationInfo = new ApplicationInfo(applicationName);
			AddInfo(mApplicationInfo);
			
			mSystemInfo = new SystemInfo();
			AddInfo(mSystemInfo);

			//Exceptions of type IReportAppender get
			//their own chance to add reporting information to be very specific.
			//Walks the entire Exception stack, in case any IReportAppender exceptions are wrapped...
			if (e != null)
			{
				// The walk goes from the outermost exception inward. Every IReportAppender in the
				// chain appends, so a wrapped one still contributes.
				for (Exception next = e; next != null; next = next.InnerException)
				{
					if (next is IReportAppender)
					{
						((IReportAppender)next).AppendToReport(this);
					}
				}
			}
		}
	
		/// <summary>
		///	Returns info structure related to this RegApp
		/// </summary>
		public ApplicationInfo ApplicationInfo
		{
			get 
			{
				return mApplicationInfo;
			}
		}

		/// <summary>
		///	Returns info structure related to the System and User.
		/// </summary>
		public SystemInfo SystemInfo
		{
			get 
			{
				return mSystemInfo;
			}
		}

		/// <summary>
		///	Returns info structure related to the Exception thrown, if provided
		/// </summary>
		public ErrorInfo ErrorInfo
		{
			get 
			{
				return mErrorInfo;
			}
		}
	}
}
