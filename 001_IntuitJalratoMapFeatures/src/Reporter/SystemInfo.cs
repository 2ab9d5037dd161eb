/*
 * Records a snapshot of the running environment as report pairs. The constructor names the section
 * and calls Initialize, whose CollectData adds the OS version, CLR version, machine name, current
 * directory and invariant-format local time. OperatingSystem and ClrVersion read back the pairs
 * that the private write-only setters added.
 */
using System;
using System.Globalization;
using Intuit.Jalrato.Map.Core.ExceptionHandling;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	public sealed class SystemInfo : ReportInfo
	{
		public SystemInfo()
		{
			InfoDisplayName = "System Info";
			Initialize();
		}

		protected override void CollectData( params object[] initializationArgs )
		{
			SetOperatingSystem			= Environment.OSVersion.ToString();
			SetClrVersion				= Environment.Version.ToString();
			AddNameValuePair( "MachineName", Environment.MachineName );
            AddNameValuePair( "CurrentDirectory", Environment.CurrentDirectory );
            // Taken once, when the object is constructed; later reads of the pair return that same
            // time.
            AddNameValuePair( "SystemTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) );
		}

        public string OperatingSystem
        {
            get { return SelectSingleNameValuePairValue( "OperatingSystem" ); }
        }
        
		private string SetOperatingSystem
		{
			set
			{
				AddNameValuePair( "OperatingSystem",			value );
			}
		}

        public string ClrVersion
        {
            get { return SelectSingleNameValuePairValue( "ClrVersion" ); }
        }
        
		private string SetClrVersion
		{
			set
			{
				AddNameValuePair( "ClrVersion",				value );
			}
		}
    }
}
