/*
 * Turns an exception into report pairs for its type, message, source and stack trace. It nests one
 * ErrorInfo for the inner exception, so a chain of causes becomes a chain of nested infos that
 * ends where InnerException is null.
 */
using System;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// Represents reportable information about an exception, with its inner exception nested.
	/// </summary>
	public sealed class ErrorInfo : ReportInfo
	{
		public ErrorInfo( Exception exception )
		{
			InfoDisplayName = "Error Info";
			Initialize( exception );
		}

		protected override void CollectData( params object[] initializationArgs )
		{
			Exception exception = (Exception) initializationArgs[0];
			AddNameValuePair( "Type", exception.GetType().FullName );
			AddNameValuePair( "Message", exception.Message );
			// StackTrace is null for an exception that was never thrown, so these two values go
			// through GetAsString rather than straight into a pair.
			AddNameValuePair( "Source", GetAsString( exception.Source ) );
			AddNameValuePair( "StackTrace", GetAsString( exception.StackTrace ) );
			if ( exception.InnerException != null )
			{
				AddInfo( new ErrorInfo( exception.InnerException ) );
			}
		}
	}
}
