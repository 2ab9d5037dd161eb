/*
 * Wraps a non-generic enumerator so callers read each item as a ReportInfo; moving and resetting
 * pass straight through to it.
 */
using System.Collections;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	
	public sealed class ReportInfoEnumerator
	{
		System.Collections.IEnumerator mReportInfos;

		public ReportInfoEnumerator(System.Collections.IEnumerator iterator)
		{
			mReportInfos = iterator;
		}

		public ReportInfo Current
		{
			get{ return (ReportInfo) mReportInfos.Current; }
		}

		public bool MoveNext()
		{
			return mReportInfos.MoveNext();
		}

		public void Reset()
		{
			mReportInfos.Reset();
		}

	}
}
