using System;
using System.Windows.Forms;

namespace Intuit.Jalrato.Map.SharedUIToolkit
{
	/// <summary>
	/// Shows the wait cursor until disposed, then the cursor that was shown before.
	/// </summary>
	public sealed class WaitCursor : IDisposable
	{
		private Cursor mPrevious;

		public WaitCursor()
		{
			mPrevious = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			Cursor.Current = mPrevious;
		}
	}
}
