/*
 * xUnit tests of the WinForms views: each opens a form modally and closes it, or clicks a button,
 * from its Shown event, so no user is needed. They check that ProblemReportView takes its title
 * and settings from the config and has a default privacy link, that a removed CancelClicked
 * handler is not called, and that ReportContentsForm shows the report's XML.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Intuit.Jalrato.Map.Features.Reporter;
using Intuit.Jalrato.Map.Features.Reporter.UI.Winforms;
using Xunit;

public class ViewTests
{
    [Fact]
    public void ProblemReportViewShowsTheConfiguration()
    {
        WinformProblemReportViewConfig config = new WinformProblemReportViewConfig();
        config.Title = "Problem in Tests";
        config.Introduction = "Something went wrong.";
        config.AppShortName = "Tests";
        config.CanCollectUserInfo = true;
        config.DefaultSelection = DefaultReportingBehavior.SendWithUserInfo;
        ProblemReportView view = new ProblemReportView(config);
        string shown = null;
        // The title is read while the form is shown; closing it from Shown makes ShowModal return
        // Cancel.
        view.Shown += delegate { shown = view.Text; view.Close(); };

        Assert.Equal(DialogResult.Cancel, view.ShowModal(new ProblemReport("ReporterTests")));
        Assert.Equal("Problem in Tests", shown);
        Assert.Equal("Something went wrong.", view.Introduction);
        Assert.Equal("Tests", view.AppShortName);
        Assert.Equal(DefaultReportingBehavior.SendWithUserInfo, view.DefaultSelection);
        // The config sets no privacy link, so this is the view's default.
        Assert.Equal(new Uri("http://www.vendor.example/privacy/"), view.PrivacyPolicyUri);
    }

    [Fact]
    public void ARemovedCancelHandlerIsNoLongerCalled()
    {
        ProblemReportView view = new ProblemReportView();
        int calls = 0;
        ReportController.CancelEventHandler counter = delegate { calls++; };
        ReportController.CancelEventHandler removed = delegate { calls += 10; };
        view.CancelClicked += counter;
        view.CancelClicked += removed;
        // Adding removed and then taking it off leaves only counter, so one click gives 1, not 11.
        view.CancelClicked -= removed;
        view.Shown += delegate { ((Button)view.CancelButton).PerformClick(); };

        Assert.Equal(DialogResult.Cancel, view.ShowModal(new ProblemReport("ReporterTests")));
        Assert.Equal(1, calls);
    }

    [Fact]
    public void ReportContentsFormShowsTheReportAsXml()
    {
        ReportContentsForm form = new ReportContentsForm("Contents");
        string contents = null;
        form.Shown += delegate
        {
            // The text box is private, so it is found among the controls by its type.
            foreach (Control control in form.Controls)
                if (control is TextBox)
                    contents = control.Text;
            form.Close();
        };
        ProblemReport report = new ProblemReport("ReporterTests");

        form.ShowDialog(report);

        Assert.Equal("Contents", form.Text);
        // The expected element shows the formatter's form of an item: the name in an attribute and
        // the value as text.
        Assert.Contains("<Item Name=\"ApplicationName\">ReporterTests</Item>", contents);
    }
}
