/*
 * xUnit tests of sending a report with FileReportSender in three cases: through the full
 * ProblemReportView and ReportController dialog, with a path that cannot be written, and with a
 * cancel during the send. Record keeps every SendStatusEventArgs raised by SendCallback, so the
 * order of statuses and their messages can be compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Intuit.Jalrato.Map.Features.Reporter;
using Intuit.Jalrato.Map.Features.Reporter.UI.Winforms;
using Xunit;

public class SendingTests
{
    static List<SendStatusEventArgs> Record(ReportSender sender)
    {
        List<SendStatusEventArgs> statuses = new List<SendStatusEventArgs>();
        // The handler locks the list, so callbacks arriving at the same time cannot corrupt it.
        sender.SendCallback += (o, e) => { lock (statuses) statuses.Add(e); };
        return statuses;
    }

    [Fact]
    public void SendFromTheViewWritesTheReportToTheFile()
    {
        string file = Path.GetTempFileName();
        ProblemReport report = new ProblemReport("ReporterTests");
        WinformProblemReportViewConfig config = new WinformProblemReportViewConfig();
        config.DefaultSelection = DefaultReportingBehavior.SendAnonymous;
        ProblemReportView view = new ProblemReportView(config);
        FileReportSender sender = new FileReportSender(file, new XmlReportFormatter());
        List<SendStatusEventArgs> statuses = Record(sender);
        ReportController controller = new ReportController(view, report, sender);

        // The Send button opens the progress dialog; its Done button closes both once the send
        // has finished.
        view.Shown += delegate { ((Button)view.AcceptButton).PerformClick(); };
        // A WinForms timer checks the open forms every 50 ms on the UI thread and clicks the
        // progress dialog's Done button once it is enabled, which ends the modal loop without a
        // user.
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            // The forms are first copied into an ArrayList because clicking Done closes forms and
            // would change Application.OpenForms while it is being enumerated.
            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
            {
                Button done = form.AcceptButton as Button;
                if (form.Name == "ProgressDialog" && done.Enabled)
                    done.PerformClick();
            }
        };
        timer.Start();
        DialogResult result = controller.ShowModal();
        timer.Stop();

        Assert.Equal(DialogResult.OK, result);
        // A successful send passes through Initializing, Connecting, Sending and Finished in that
        // order; the last message is FileReportSender's response.
        Assert.Equal(new[] { SendStatus.Initializing, SendStatus.Connecting, SendStatus.Sending, SendStatus.Finished },
            statuses.ConvertAll(s => s.Status).ToArray());
        Assert.Equal("The report was saved to " + file + ".", statuses[3].Message);
        // Formatting the same report again must give exactly the bytes in the file.
        Assert.Equal(new XmlReportFormatter().GetPackagedContent(report), File.ReadAllBytes(file));
        File.Delete(file);
    }

    [Fact]
    public void AFileThatCannotBeWrittenEndsInError()
    {
        // The file lies in a new random directory that does not exist, so it cannot be created.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "report.xml");
        FileReportSender sender = new FileReportSender(file, new XmlReportFormatter());
        List<SendStatusEventArgs> statuses = Record(sender);
        // Writing to the path once directly captures the exact IOException message the sender is
        // expected to report.
        string expected = Assert.ThrowsAny<IOException>(() => File.WriteAllBytes(file, new byte[0])).Message;

        bool cancelled;
        sender.Send(new ProblemReport("ReporterTests"), out cancelled);

        // A failed write is not a cancellation; the fourth status is Error, carrying that message.
        Assert.False(cancelled);
        Assert.Equal(new[] { SendStatus.Initializing, SendStatus.Connecting, SendStatus.Sending, SendStatus.Error },
            statuses.ConvertAll(s => s.Status).ToArray());
        Assert.Equal(expected, statuses[3].Message);
    }

    [Fact]
    public void CancelStopsARunningSend()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        FileReportSender sender = new FileReportSender(file, new XmlReportFormatter());
        // Cancel with no send running returns false.
        Assert.False(sender.Cancel());
        List<SendStatusEventArgs> statuses = Record(sender);
        // Cancelling from the Connecting callback stops the send before Sending, so the third
        // status is Cancelled and no file is written.
        sender.SendCallback += (o, e) => { if (e.Status == SendStatus.Connecting) Assert.True(sender.Cancel()); };

        bool cancelled;
        sender.Send(new ProblemReport("ReporterTests"), out cancelled);

        Assert.True(cancelled);
        Assert.Equal(new[] { SendStatus.Initializing, SendStatus.Connecting, SendStatus.Cancelled },
            statuses.ConvertAll(s => s.Status).ToArray());
        Assert.Equal("Sending the report was cancelled.", statuses[2].Message);
        Assert.False(File.Exists(file));
    }
}
