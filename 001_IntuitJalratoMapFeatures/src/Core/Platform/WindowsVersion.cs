using System;

namespace Intuit.Jalrato.Map.Core.Platform
{
	/// <summary>
	/// Tells which version of Windows this program runs on.
	/// </summary>
	public sealed class WindowsVersion
	{
		private WindowsVersion()
		{
		}

		public static bool IsWindows98()
		{
			return IsWin32Windows(10);
		}

		public static bool IsWindowsME()
		{
			return IsWin32Windows(90);
		}

		// Windows 98 and Me are both Win32Windows 4.x; the minor version tells them apart.
		private static bool IsWin32Windows(int minor)
		{
			OperatingSystem os = Environment.OSVersion;
			return os.Platform == PlatformID.Win32Windows && os.Version.Major == 4 && os.Version.Minor == minor;
		}
	}
}
