// Stand-in for the WMI service (see Management.cs): answers the classes and the method that the
// Reporter asks for, from /proc/cpuinfo, /proc/meminfo and the file's owner, group and mode.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Unix;

namespace System.Management
{
	internal static class LocalWmi
	{
		private const uint FILE_GENERIC_READ = 0x120089;
		private const uint FILE_GENERIC_WRITE = 0x120116;
		private const uint FILE_GENERIC_EXECUTE = 0x1200A0;
		private const uint ERROR_FILE_NOT_FOUND = 2;

		private static readonly string[] Classes = { "Win32_Processor", "Win32_LogicalMemoryConfiguration" };

		internal static List<ManagementObject> Query(string query)
		{
			List<ManagementObject> objects = new List<ManagementObject>();
			Match match = Regex.Match(query, "^SELECT \\* FROM meta_class WHERE __CLASS = \"(\\w+)\"$", RegexOptions.IgnoreCase);
			if (match.Success)
			{
				string name = Array.Find(Classes, c => c.Equals(match.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
				if (name != null)
					objects.Add(new ManagementObject("__CLASS", name));
				return objects;
			}
			match = Regex.Match(query, "^SELECT \\* FROM (\\w+)$", RegexOptions.IgnoreCase);
			string className = match.Groups[1].Value;
			if (className.Equals(Classes[0], StringComparison.OrdinalIgnoreCase))
			{
				// /proc/cpuinfo holds a block of "key : value" lines for each processor.
				foreach (string block in File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
				{
					Dictionary<string, string> cpu = ReadFields(block.Split('\n'));
					object speed = null;
					if (cpu.ContainsKey("cpu MHz"))
						speed = (uint)Math.Round(double.Parse(cpu["cpu MHz"], CultureInfo.InvariantCulture));
					objects.Add(new ManagementObject("Manufacturer", Field(cpu, "vendor_id"), "Caption", Field(cpu, "model name"), "MaxClockSpeed", speed));
				}
			}
			else if (className.Equals(Classes[1], StringComparison.OrdinalIgnoreCase))
			{
				// /proc/meminfo gives "MemTotal:  24683588 kB"; WMI gives the same sizes in KB.
				Dictionary<string, string> memory = ReadFields(File.ReadAllLines("/proc/meminfo"));
				ulong physical = ulong.Parse(memory["MemTotal"].Split(' ')[0], CultureInfo.InvariantCulture);
				ulong swap = ulong.Parse(memory["SwapTotal"].Split(' ')[0], CultureInfo.InvariantCulture);
				objects.Add(new ManagementObject("TotalPhysicalMemory", physical, "TotalPageFileSpace", swap, "TotalVirtualMemory", physical + swap));
			}
			else
			{
				// Every other class ends in NotSupportedException here, while real WMI answers
				// many more classes and reports an unknown one with a ManagementException.
				throw new NotSupportedException("Not answered here: " + query);
			}
			return objects;
		}

		internal static ManagementBaseObject InvokeMethod(string relativePath, string methodName)
		{
			Match match = Regex.Match(relativePath, "^Win32_LogicalFileSecuritySetting.Path='(.*)'$");
			if (!match.Success || methodName != "GetSecurityDescriptor")
				throw new NotSupportedException("Not answered here: " + relativePath + " " + methodName);

			UnixFileInfo file = new UnixFileInfo(match.Groups[1].Value.Replace("\\'", "'"));
			if (!file.Exists)
				return new ManagementBaseObject("ReturnValue", ERROR_FILE_NOT_FOUND);
			FileAccessPermissions mode = file.FileAccessPermissions;
			// The DACL here is always three allowed ACEs built from the Unix owner, group and
			// other mode bits, with Everyone given an empty domain, unlike Windows, which returns
			// the file's actual ACL entries.
			ManagementBaseObject[] dacl = {
				Ace(file.OwnerUser.UserName, Environment.MachineName, mode, FileAccessPermissions.UserRead, FileAccessPermissions.UserWrite, FileAccessPermissions.UserExecute),
				Ace(file.OwnerGroup.GroupName, Environment.MachineName, mode, FileAccessPermissions.GroupRead, FileAccessPermissions.GroupWrite, FileAccessPermissions.GroupExecute),
				Ace("Everyone", "", mode, FileAccessPermissions.OtherRead, FileAccessPermissions.OtherWrite, FileAccessPermissions.OtherExecute)
			};
			return new ManagementBaseObject("ReturnValue", 0u, "Descriptor", new ManagementBaseObject("Dacl", dacl));
		}

		// An allowed ACE (AceType 0) whose mask holds the generic rights of the bits that are set.
		private static ManagementBaseObject Ace(string name, string domain, FileAccessPermissions mode,
			FileAccessPermissions read, FileAccessPermissions write, FileAccessPermissions execute)
		{
			uint mask = 0;
			if ((mode & read) != 0) mask |= FILE_GENERIC_READ;
			if ((mode & write) != 0) mask |= FILE_GENERIC_WRITE;
			if ((mode & execute) != 0) mask |= FILE_GENERIC_EXECUTE;
			return new ManagementBaseObject("AceType", 0u, "AccessMask", mask,
				"Trustee", new ManagementBaseObject("Name", name, "Domain", domain));
		}

		private static Dictionary<string, string> ReadFields(string[] lines)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (string line in lines)
			{
				int colon = line.IndexOf(':');
				if (colon > 0)
					fields[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
			}
			return fields;
		}

		private static string Field(Dictionary<string, string> fields, string name)
		{
			string value;
			return fields.TryGetValue(name, out value) ? value : null;
		}
	}
}
