/*
 * Gathers process memory and CPU counters, plus processor and memory details from WMI, and nests
 * each set in CustomInfo groups added to this record. CollectData first records counters of the
 * current Process, then calls the processor helper and the memory helper in turn. Each helper
 * skips its work on Windows 98 and ME. It also uses a meta_class query to confirm the WMI class
 * exists before querying its instances, and on any exception it adds an ErrorInfo in place of its
 * group. FormatSpeed and FormatSize turn the raw numbers into display strings.
 */
using System;
using System.Globalization;
using System.Diagnostics;
using System.Management;

using Intuit.Jalrato.Map.Core.Platform;

namespace Intuit.Jalrato.Map.Features.Reporter 
{
	/// <summary>
	/// Represents reportable information about the performance of this application as particularly pertains
	/// to memory and processor utilization.
	/// </summary>
	public sealed class PerformanceInfo : AsynchReportInfo
	{
        /// <summary>
        /// Public constructor.
        /// </summary>
        public PerformanceInfo() 
        {
            InfoDisplayName = "Performance Info";
            Initialize();
        }

        /// <summary>
        /// Collects data for this report info record.
        /// </summary>
        /// <param name="initializationArgs">Any arguments required by the collecting process</param>
		protected override void CollectData(params Object[] initializationArgs)
		{		
            // The Process object is read only within this call and disposed at its end.
            using (Process proc = Process.GetCurrentProcess())
            {
                // performance information is not available on Windows 98 and WinMe
                if (!WindowsVersion.IsWindows98() && !WindowsVersion.IsWindowsME())
                {
                    // Process counters go into one child group that is attached only after every
                    // value is read; exceptions from these reads are not caught in this method.
                    CustomInfo proccessPerformanceInfo = new CustomInfo("PerformanceInfo");

                    // Responding is formatted as True or False.
                    proccessPerformanceInfo.AddCustomNameValuePair("AppUIResponding", proc.Responding.ToString(CultureInfo.InvariantCulture));
                    // The working set limits are formatted without a culture, and like the other
                    // memory counters they are raw byte counts that do not pass through
                    // FormatSize.
                    proccessPerformanceInfo.AddCustomNameValuePair("MaxWorkingSet", proc.MaxWorkingSet.ToString());
                    proccessPerformanceInfo.AddCustomNameValuePair("MinWorkingSet", proc.MinWorkingSet.ToString());
                    proccessPerformanceInfo.AddCustomNameValuePair("NonpagedSystemMemorySize", proc.NonpagedSystemMemorySize64.ToString(CultureInfo.InvariantCulture));
                    proccessPerformanceInfo.AddCustomNameValuePair("PagedMemorySize", proc.PagedMemorySize64.ToString(CultureInfo.InvariantCulture));
                    proccessPerformanceInfo.AddCustomNameValuePair("PagedSystemMemorySize", proc.PagedSystemMemorySize64.ToString(CultureInfo.InvariantCulture));
                    proccessPerformanceInfo.AddCustomNameValuePair("PeakPagedMemorySize", proc.PeakPagedMemorySize64.ToString(CultureInfo.InvariantCulture));
                    proccessPerformanceInfo.AddCustomNameValuePair("PeakVirtualMemorySize", proc.PeakVirtualMemorySize64.ToString(CultureInfo.InvariantCulture));
                    proccessPerformanceInfo.AddCustomNameValuePair("PeakWorkingSet", proc.PeakWorkingSet64.ToString(CultureInfo.InvariantCulture));
                    proccessPerformanceInfo.AddCustomNameValuePair("PrivateMemorySize", proc.PrivateMemorySize64.ToString(CultureInfo.InvariantCulture));
                    // TimeSpan values use the default constant format, for example
                    // 00:01:02.5000000.
                    proccessPerformanceInfo.AddCustomNameValuePair("TotalProcessorTime", proc.TotalProcessorTime.ToString());
                    proccessPerformanceInfo.AddCustomNameValuePair("UserProcessorTime", proc.UserProcessorTime.ToString());

                    proccessPerformanceInfo.AddCustomNameValuePair("VirtualMemorySize", proc.VirtualMemorySize64.ToString(CultureInfo.InvariantCulture));
                    proccessPerformanceInfo.AddCustomNameValuePair("WorkingSet", proc.WorkingSet64.ToString(CultureInfo.InvariantCulture));

                    proccessPerformanceInfo.AddCustomNameValuePair("PriorityClass", proc.PriorityClass.ToString());

                    AddInfo(proccessPerformanceInfo);
                }
            }

            // Processor details come before memory details; each helper catches its own
            // exceptions, so a failure in one still lets the other run.
            CollectProcessorInformation();
            CollectMemoryInformation();
        }

        /// <summary>
        /// Collects processor information for the current process.
        /// </summary>
        private void CollectProcessorInformation()
        {
            try
            {
                // processor information is not available on Windows 98 and WinMe
                if (!WindowsVersion.IsWindows98() && !WindowsVersion.IsWindowsME())
                {
                    // Querying meta_class for the class definition returns a row only when
                    // Win32_processor exists, so a zero count skips the instance query.
                    ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM meta_class " +
                        "WHERE __CLASS = \"Win32_processor\"");
                    ManagementObjectCollection moc = query.Get();

                    // verify if the Win32_processor class exists
                    if (moc != null && moc.Count >= 1)
                    {
                        // if it exists, then use the Win32_processor class
                        query = new ManagementObjectSearcher("SELECT * FROM Win32_processor");

                        // One ProcessorsInfo group holds a ProcessorInfo child for each processor
                        // instance WMI returns.
                        CustomInfo computerProcessorsInfo = new CustomInfo("ProcessorsInfo");
                        CustomInfo computerProcessorInfo;
                        long lSpeed;

                        foreach (ManagementObject m in query.Get())
                        {
                            computerProcessorInfo = new CustomInfo("ProcessorInfo");
                            computerProcessorInfo.AddCustomNameValuePair("Manufacturer", ReportInfo.GetAsString(m["Manufacturer"]));
                            computerProcessorInfo.AddCustomNameValuePair("ComputerProcessor", ReportInfo.GetAsString(m["Caption"]));
                            // long.Parse throws on empty or non-numeric text, which jumps to the
                            // catch and drops the whole group, because the AddInfo after the loop
                            // is never reached.
                            lSpeed = long.Parse(ReportInfo.GetAsString(m["MaxClockSpeed"]), System.Globalization.CultureInfo.InvariantCulture);
                            computerProcessorInfo.AddCustomNameValuePair("CPU Speed", FormatSpeed(lSpeed));

                            computerProcessorsInfo.AddInfo(computerProcessorInfo);
                        }

                        AddInfo(computerProcessorsInfo);
                    }
                }
            }
            catch (Exception e)
            {
                // The error is recorded as a child of this record in place of the processor group,
                // so collection still carries on to memory details.
                AddInfo(new ErrorInfo(e));
            }
        }

        /// <summary>
        /// Collects memory information for the current process.
        /// </summary>
        private void CollectMemoryInformation()
        {
            try
            {
                // memory information is not available on Windows 98 and WinMe
                if (!WindowsVersion.IsWindows98() && !WindowsVersion.IsWindowsME())
                {
                    // Same existence check as for processors: with no class definition there is no
                    // instance query and no memory group.
                    ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM meta_class WHERE __CLASS = \"Win32_LogicalMemoryConfiguration\"");
                    ManagementObjectCollection moc = query.Get();

                    // verify if the Win32_LogicalMemoryConfiguration class exists
                    if (moc != null && moc.Count >= 1)
                    {
                        query = new ManagementObjectSearcher("SELECT * FROM Win32_LogicalMemoryConfiguration");

                        CustomInfo computerMemoryesInfo = new CustomInfo("MemoryInfos");
                        CustomInfo computerMemoryInfo;
                        string strMemoryValue;

                        foreach (ManagementObject m in query.Get())
                        {
                            computerMemoryInfo = new CustomInfo("MemoryInfo");

                            // An empty value is reported as Unavailable instead of being parsed; a
                            // non-empty value is treated as kilobytes, since FormatSize gets
                            // booleanFormatOnly true and only formats it.
                            strMemoryValue = ReportInfo.GetAsString(m["TotalPageFileSpace"]);
                            if (strMemoryValue.Length > 0)
                                computerMemoryInfo.AddCustomNameValuePair("TotalPageFileSpace", FormatSize(long.Parse(strMemoryValue, System.Globalization.CultureInfo.InvariantCulture), true));
                            else
                                computerMemoryInfo.AddCustomNameValuePair("TotalPageFileSpace", "Unavailable");

                            strMemoryValue = ReportInfo.GetAsString(m["TotalVirtualMemory"]);
                            if (strMemoryValue.Length > 0)
                                computerMemoryInfo.AddCustomNameValuePair("TotalVirtualMemory", FormatSize(long.Parse(strMemoryValue, System.Globalization.CultureInfo.InvariantCulture), true));
                            else
                                computerMemoryInfo.AddCustomNameValuePair("TotalVirtualMemory", "Unavailable");


                            strMemoryValue = ReportInfo.GetAsString(m["TotalPhysicalMemory"]);
                            if (strMemoryValue.Length > 0)
                                computerMemoryInfo.AddCustomNameValuePair("TotalPhysicalMemory", FormatSize(long.Parse(strMemoryValue, System.Globalization.CultureInfo.InvariantCulture), true));
                            else
                                computerMemoryInfo.AddCustomNameValuePair("TotalPhysicalMemory", "Unavailable");

                            // Each instance adds one MemoryInfo child holding all three totals,
                            // whether parsed or Unavailable.
                            computerMemoryesInfo.AddInfo(computerMemoryInfo);
                        }

                        AddInfo(computerMemoryesInfo);
                    }
                }
            }
            catch (Exception e)
            {
                // A parse or WMI failure replaces the memory group with one ErrorInfo; children
                // built so far are discarded.
                AddInfo(new ErrorInfo(e));
            }
        }

        /// <summary>
        /// Takes speed integer value and formats it for report display.
        /// </summary>
        /// <param name="lSpeed">Computer process speed</param>
        /// <returns>Formatted string loaded with information about process speed</returns>
        private static String FormatSpeed(long lSpeed)
        {
            float fSpeed = 0;
            String strSpeed = "";

            // Values under 1000 stay in megahertz, so 800 gives 800M Hz; 2400 becomes 2.4 and
            // gives 2.4G Hz, and 1000 gives 1G Hz.
            if (lSpeed < 1000)
            {
                strSpeed = lSpeed.ToString(CultureInfo.InvariantCulture) + "M Hz";
            }
            else
            {
                // The float literal forces float division; with integers, 2400 / 1000 would
                // truncate to 2.
                fSpeed = lSpeed / 1000f;

                strSpeed = fSpeed.ToString(CultureInfo.InvariantCulture) + "G Hz";
            }

            return strSpeed;
        }

        /// <summary>
        /// Formats a size as a kilobyte string; booleanFormatOnly true means lSize is already in
        /// kilobytes, which is how every call in this class uses it.
        /// </summary>
        private static String FormatSize(long lSize, bool booleanFormatOnly)
        {
            String strSize = "";
            long lNewSize = 0;

            // Byte sizes from 1 to 1023 show as "1 KB", so a non-zero size never reads as zero.
            // A size already in kilobytes is only formatted.
            if (lSize < 1024 && !booleanFormatOnly)
            {
                // With booleanFormatOnly false, zero bytes is the only case that yields 0 KB.
                if (lSize == 0)
                    strSize = "0";
                else
                    strSize = "1";
            }
            else
            {
                // Integer division truncates, so 5000 bytes becomes 4 and reads 4 KB.
                if (!booleanFormatOnly)
                    lNewSize = lSize / 1024;
                else
                    lNewSize = lSize;

                // The n format adds comma group separators and two decimals, so 2097152 gives
                // 2,097,152.00; since lNewSize is a whole number the decimals are always .00,
                // which the next line strips to give 2,097,152 KB.
                strSize = lNewSize.ToString("n", CultureInfo.InvariantCulture);

                // remove decimal point
                strSize = strSize.Replace(".00", "");
            }

            // appending kilobyte abbreviation to size
            return strSize + " KB";
        }
	}
}
