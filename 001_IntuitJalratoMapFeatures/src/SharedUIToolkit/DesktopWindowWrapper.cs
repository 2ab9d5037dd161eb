using System;
using System.Windows.Forms;

namespace Intuit.Jalrato.Map.SharedUIToolkit
{
	/// <summary>
	/// The desktop as an owner window: a dialog shown with it has no owning window.
	/// </summary>
	public sealed class DesktopWindowWrapper : IWin32Window
	{
		public IntPtr Handle
		{
			get { return IntPtr.Zero; }
		}
	}
}
