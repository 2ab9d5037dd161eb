using System.Collections;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// A named collection of report infos.
	/// </summary>
	public abstract class Report
	{
		private string mName;
		private ArrayList mReportInfos = new ArrayList();

		protected Report( string name )
		{
			mName = name;
		}

		public string Name
		{
			get { return mName; }
		}

		/// <summary>
		/// A null info is passed over, as when the user chose to send no user information.
		/// </summary>
		public void AddInfo( ReportInfo info )
		{
			if ( info != null )
			{
				mReportInfos.Add( info );
			}
		}

		public ReportInfoEnumerator GetReportInfos()
		{
			return new ReportInfoEnumerator( mReportInfos.GetEnumerator() );
		}
	}
}
