/*
 * Records three name/value pairs about the running program: the name the caller passes in, plus
 * the executable path and product version that WinForms' Application reports.
 */
using System.Windows.Forms;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// Represents reportable information about the running application.
	/// </summary>
	public sealed class ApplicationInfo : ReportInfo
	{
		public ApplicationInfo( string applicationName )
		{
			InfoDisplayName = "Application Info";
			Initialize( applicationName );
		}

		protected override void CollectData( params object[] initializationArgs )
		{
			// The cast needs Initialize to have been given the name as its first argument; any
			// other type there throws InvalidCastException.
			AddNameValuePair( "ApplicationName", (string) initializationArgs[0] );
			AddNameValuePair( "ExecutablePath", Application.ExecutablePath );
			AddNameValuePair( "ProductVersion", Application.ProductVersion );
		}
	}
}
