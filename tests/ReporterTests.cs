/*
 * xUnit tests of the reporting types: ProblemReport's standard infos and its handling of
 * exceptions, CustomInfo pairs, the file, permissions, registry, performance and user infos, and
 * the XML formatter. Infos and Pairs turn the enumerators into lists, writing each pair as
 * Name=Value so assertions can compare them. Test parallelization is switched off for the whole
 * assembly, so the tests in every class run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Intuit.Jalrato.Map.Features.Reporter;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ReporterTests
{
    /// <summary>
    /// Walks the enumerator to its end, so each call takes a fresh enumerator from GetReportInfos.
    /// </summary>
    internal static List<ReportInfo> Infos(ReportInfoEnumerator infos)
    {
        List<ReportInfo> list = new List<ReportInfo>();
        while (infos.MoveNext())
            list.Add(infos.Current);
        return list;
    }

    /// <summary>
    /// An empty value shows as "Name=", as the CustomInfo test expects.
    /// </summary>
    internal static List<string> Pairs(ReportInfo info)
    {
        List<string> list = new List<string>();
        NameValuePairEnumerator pairs = info.GetNameValuePairs();
        while (pairs.MoveNext())
            list.Add(pairs.Current.Name + "=" + pairs.Current.Value);
        return list;
    }

    /// <summary>
    /// An exception that implements IReportAppender; the test below shows it adds its own info
    /// after the standard ones, even as an inner exception.
    /// </summary>
    class AppendingException : Exception, IReportAppender
    {
        public void AppendToReport(Report report)
        {
            CustomInfo info = new CustomInfo("Appended");
            info.AddCustomNameValuePair("Order", "42");
            report.AddInfo(info);
        }
    }

    [Fact]
    public void ProblemReportCollectsErrorApplicationAndSystemInfo()
    {
        Exception thrown;
        // Throwing and catching gives the exception a stack trace and a source, as a real failure
        // has.
        try { throw new InvalidOperationException("outer", new AppendingException()); }
        catch (Exception e) { thrown = e; }

        ProblemReport report = new ProblemReport("ReporterTests", thrown);

        List<ReportInfo> infos = Infos(report.GetReportInfos());
        // Expected order: the error info first, then the application and system infos, then infos
        // added by appenders.
        Assert.Equal(new[] { "Error Info", "Application Info", "System Info", "Appended" },
            infos.ConvertAll(i => i.InfoDisplayName).ToArray());
        Assert.Contains("Type=System.InvalidOperationException", Pairs(report.ErrorInfo));
        Assert.Contains("Message=outer", Pairs(report.ErrorInfo));
        // The inner exception shows up as the single nested info of the error info, not as an info
        // at the top level.
        ReportInfo inner = Assert.Single(Infos(report.ErrorInfo.GetReportInfos()));
        Assert.Contains("Type=" + typeof(AppendingException).FullName, Pairs(inner));
        Assert.Contains("ApplicationName=ReporterTests", Pairs(report.ApplicationInfo));
        Assert.Equal(Environment.OSVersion.ToString(), report.SystemInfo.OperatingSystem);
        Assert.Contains("Order=42", Pairs(infos[3]));
        // Without an exception ErrorInfo is null, and an empty application name is refused.
        Assert.Null(new ProblemReport("ReporterTests").ErrorInfo);
        Assert.Throws<ArgumentException>(() => new ProblemReport(""));
    }

    [Fact]
    public void CustomInfoKeepsPairsInOrderAndRefusesAnEmptyName()
    {
        CustomInfo info = new CustomInfo("Settings");
        info.AddCustomNameValuePair("Mode", "fast");
        // A repeated name is kept as a second pair rather than replacing the first; an empty value
        // is allowed, but a null value throws.
        info.AddCustomNameValuePair("Mode", "");
        Assert.Equal(new[] { "Mode=fast", "Mode=" }, Pairs(info).ToArray());
        Assert.Throws<ArgumentException>(() => info.AddCustomNameValuePair("", "x"));
        Assert.Throws<ArgumentNullException>(() => info.AddCustomNameValuePair("Mode", null));
    }

    [Fact]
    public void FileDetailInfoDescribesAFile()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "hello");
        try
        {
            FileDetailInfo info = new FileDetailInfo(file);
            Assert.Equal(file, info.FullName);
            Assert.Contains("Exists=True", Pairs(info));
            // Five is the byte count of "hello" as WriteAllText writes it, in UTF-8 without a
            // byte-order mark.
            Assert.Contains("Length=5", Pairs(info));
            ReportInfo attributes = Assert.Single(Infos(info.GetReportInfos()));
            Assert.Equal("File Attributes Info", attributes.InfoDisplayName);
            Assert.Contains("Directory=False", Pairs(attributes));
        }
        finally
        {
            File.Delete(file);
        }

        FileDetailInfo missing = new FileDetailInfo(file);
        // Once the file is deleted, the info holds only FullName and Exists=False, with no nested
        // attributes info.
        Assert.Equal(new[] { "FullName=" + file, "Exists=False" }, Pairs(missing).ToArray());
        Assert.Empty(Infos(missing.GetReportInfos()));
    }

    [Fact]
    public void FileDetailInfoWithPermissionsNamesTheOwnerAndTheRightsOfTheMode()
    {
        string file = Path.GetTempFileName();
        // The test runs chmod, so it needs a Unix system; mode 640 gives the owner read and write,
        // the group read only and others nothing.
        System.Diagnostics.Process.Start("chmod", "640 " + file).WaitForExit();
        try
        {
            List<ReportInfo> infos = Infos(new FileDetailInfo(file, true).GetReportInfos());
            List<string> pairs = Pairs(Assert.Single(infos.FindAll(i => i.InfoDisplayName == "Permissions Info")));
            string read = "AccessMask=FILE_READ_DATA|AccessMask=FILE_READ_EA|AccessMask=FILE_READ_ATTRIBUTES|AccessMask=READ_CONTROL|AccessMask=SYNCHRONIZE ";
            string readWrite = "AccessMask=FILE_READ_DATA|AccessMask=FILE_WRITE_DATA|AccessMask=FILE_APPEND_DATA|AccessMask=FILE_READ_EA|"
                + "AccessMask=FILE_WRITE_EA|AccessMask=FILE_READ_ATTRIBUTES|AccessMask=FILE_WRITE_ATTRIBUTES|AccessMask=READ_CONTROL|AccessMask=SYNCHRONIZE ";
            // Each ACE gives trustee name, domain and type, then its rights as AccessMask pairs,
            // the last ending in a space. Three owner pairs plus nine rights put the group's name
            // at pairs[12], which depends on the system and so is taken as found. Everyone has no
            // rights, so no AccessMask follows it.
            Assert.Equal(string.Join("|", "TrusteeName=" + Environment.UserName, "TrusteeDomain=" + Environment.MachineName, "AceType=Allowed", readWrite,
                    pairs[12], "TrusteeDomain=" + Environment.MachineName, "AceType=Allowed", read,
                    "TrusteeName=Everyone", "TrusteeDomain=", "AceType=Allowed"),
                string.Join("|", pairs));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void RegistryContentsInfoReadsAKeyAndItsSubKeys()
    {
        // A GUID in the key name keeps this key apart from existing keys and other runs; the
        // finally block removes the whole tree.
        string path = @"Software\ReporterTests" + Guid.NewGuid().ToString("N");
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
        {
            key.SetValue("Color", "blue");
            key.CreateSubKey("Child").Close();
        }
        try
        {
            RegistryContentsInfo info = new RegistryContentsInfo(RootKey.CurrentUser, path);
            Assert.Equal("CurrentUser", info.Root);
            Assert.Equal(path, info.RelativePath);
            List<ReportInfo> groups = Infos(info.GetReportInfos());
            // groups[0] holds the key's values and groups[1] its subkeys, each as nested infos.
            ReportInfo value = Assert.Single(Infos(groups[0].GetReportInfos()));
            Assert.Equal(new[] { "Name=Color", "Value=blue", "Type=String" }, Pairs(value).ToArray());
            ReportInfo child = Assert.Single(Infos(groups[1].GetReportInfos()));
            // The subkey is given by a path ending in its name; case is ignored because registry
            // names are compared without case.
            Assert.EndsWith(@"\child", Pairs(child)[0], StringComparison.OrdinalIgnoreCase);
        }
        finally
        {
            Registry.CurrentUser.DeleteSubKeyTree(path);
        }

        // The deleted path gives Exists=False rather than throwing, while an empty path under
        // LocalMachine throws ArgumentOutOfRangeException.
        Assert.Contains("Exists=False", Pairs(new RegistryContentsInfo(RootKey.CurrentUser, path)));
        Assert.Throws<ArgumentOutOfRangeException>(() => new RegistryContentsInfo(RootKey.LocalMachine, ""));
    }

    [Fact]
    public void PerformanceInfoKeepsAnErrorOfItsBackgroundThread()
    {
        ReportInfo first = Infos(new PerformanceInfo().GetReportInfos())[0];
        // Type.GetType("Mono.Runtime") is non-null only under Mono, and that decides which outcome
        // is checked.
        if (Type.GetType("Mono.Runtime") == null)
        {
            Assert.Equal("PerformanceInfo", first.InfoDisplayName);
            return;
        }
        // Under Mono Process.MaxWorkingSet throws, and the collecting thread keeps that as an ErrorInfo.
        Assert.Equal("Error Info", first.InfoDisplayName);
        Assert.Contains("Type=System.ComponentModel.Win32Exception", Pairs(first));
    }

    [Fact]
    public void UserInfoNamesTheAccount()
    {
        // Contains allows a prefix, such as a domain, before the user name.
        Assert.Contains(Environment.UserName, new UserInfo().CurrentPrincipalName);
    }

    [Fact]
    public void XmlReportFormatterWritesInfosPairsAndNestedInfos()
    {
        ProblemReport report = new ProblemReport("ReporterTests");
        CustomInfo outer = new CustomInfo("Outer");
        // The '<' checks that the formatter escapes the text and that it reads back unchanged.
        outer.AddCustomNameValuePair("Size", "3 < 4");
        CustomInfo nested = new CustomInfo("Nested");
        nested.AddCustomNameValuePair("Depth", "2");
        outer.AddInfo(nested);
        report.AddInfo(outer);
        // A null info adds nothing, so the root has three children: Application Info, System Info
        // and Outer.
        report.AddInfo(null);

        XmlDocument xml = new XmlDocument();
        xml.LoadXml(Encoding.UTF8.GetString(new XmlReportFormatter().GetPackagedContent(report)));

        // The report's Name attribute is "ProblemReport", not the application name passed in.
        Assert.Equal("ProblemReport", xml.DocumentElement.GetAttribute("Name"));
        Assert.Equal(3, xml.DocumentElement.ChildNodes.Count);
        Assert.Equal("ReporterTests", xml.SelectSingleNode("/Report/Info[@Name='Application Info']/Item[@Name='ApplicationName']").InnerText);
        Assert.Equal("3 < 4", xml.SelectSingleNode("/Report/Info[@Name='Outer']/Item[@Name='Size']").InnerText);
        Assert.Equal("2", xml.SelectSingleNode("/Report/Info[@Name='Outer']/Info[@Name='Nested']/Item[@Name='Depth']").InnerText);
    }
}
