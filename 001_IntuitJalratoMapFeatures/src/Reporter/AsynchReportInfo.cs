using System;
using System.Threading;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// A ReportInfo that collects its data on a background thread. Initialize returns at once,
	/// and every reader waits until collecting has ended.
	/// </summary>
	public abstract class AsynchReportInfo : ReportInfo
	{
		private Thread mCollector;

		protected override void Initialize( params object[] initializationArgs )
		{
			mCollector = new Thread( delegate() { Collect( initializationArgs ); } );
			mCollector.IsBackground = true;
			mCollector.Start();
		}

		// An exception on the collecting thread would end the program, so it is kept as an
		// ErrorInfo instead.
		private void Collect( object[] initializationArgs )
		{
			try
			{
				CollectData( initializationArgs );
			}
			catch ( Exception e )
			{
				AddInfo( new ErrorInfo( e ) );
			}
		}

		public override NameValuePairEnumerator GetNameValuePairs()
		{
			mCollector.Join();
			return base.GetNameValuePairs();
		}

		public override ReportInfoEnumerator GetReportInfos()
		{
			mCollector.Join();
			return base.GetReportInfos();
		}
	}
}
