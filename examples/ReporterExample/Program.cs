/*
 * Checks that each named file can be opened and builds a ProblemReport, with the first open
 * failure as its error. It then adds file details with permissions, the CurrentUser Software
 * registry key, performance data and the command line. It shows the problem report view, where
 * sending writes the report as XML to the first argument; the exit code is 0 only when the dialog
 * ends with OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Intuit.Jalrato.Map.Features.Reporter;
using Intuit.Jalrato.Map.Features.Reporter.UI.Winforms;

/// <summary>
/// Opens each FILE, reports on them in a ProblemReportView and sends the report into REPORTFILE.
/// </summary>
static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: ReporterExample REPORTFILE [FILE ...]");
            return 1;
        }
        ProblemReport report;
        try
        {
            // Each file is opened and closed at once, so a missing or unreadable file throws; the
            // first failure ends the loop and its exception goes into the report.
            for (int i = 1; i < args.Length; i++)
                File.OpenRead(args[i]).Close();
            report = new ProblemReport("ReporterExample");
        }
        catch (Exception e)
        {
            report = new ProblemReport("ReporterExample", e);
        }
        for (int i = 1; i < args.Length; i++)
            report.AddInfo(new FileDetailInfo(args[i], true));
        report.AddInfo(new RegistryContentsInfo(RootKey.CurrentUser, "Software"));
        report.AddInfo(new PerformanceInfo());
        CustomInfo commandLine = new CustomInfo("Command Line");
        commandLine.AddCustomNameValuePair("CommandLine", Environment.CommandLine);
        report.AddInfo(commandLine);

        WinformProblemReportViewConfig config = new WinformProblemReportViewConfig();
        config.Title = "ReporterExample Problem Report";
        config.Introduction = "ReporterExample has looked at the files you named. Send the report to save it in " + args[0] + ".";
        config.CanCollectUserInfo = true;
        config.DefaultSelection = DefaultReportingBehavior.SendAnonymous;
        using (ProblemReportView view = new ProblemReportView(config))
        {
            ReportController controller = new ReportController(view, report,
                new FileReportSender(args[0], new XmlReportFormatter()));
            return controller.ShowModal() == DialogResult.OK ? 0 : 1;
        }
    }
}
