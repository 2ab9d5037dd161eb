using System;

using System.Windows.Forms;
using System.Drawing;

namespace Intuit.Jalrato.Map.Features.Reporter.UI.Winforms
{
    /// <summary>
    /// Defines properties available for configuring a problem report for
    /// winform applications.
    /// </summary>
    public interface IWinformProblemReportViewConfig
    {
        /// <summary>
        /// Title that appears on the dialog presented to the user.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Short name of this application.
        /// </summary>
        string AppShortName { get; set; }

        /// <summary>
        /// Introductory text to present to the user.
        /// </summary>
        string Introduction { get; set; }

        /// <summary>
        /// Text presented to the user regarding questions about their privacy.
        /// </summary>
        string DetailLine { get; set; }

        /// <summary>
        /// Banner background color of the winform dialog.
        /// </summary>
        Color BannerBackgroundColor { get; set; }

        /// <summary>
        /// Product icon that appears on the top right hand corner of the winform dialog.
        /// </summary>
        Image ProductIcon { get; set; }

        /// <summary>
        /// Uri to the website containing more information about your privacy policy.
        /// </summary>
        Uri PrivacyPolicyUri { get; set; }

        /// <summary>
        /// Uri to customer support for this application.
        /// </summary>
        Uri CustomerSupportUri { get; set; }

        /// <summary>
        /// Winforms will generate a richer set of problem reports if user info collection is allowed.
        /// </summary>
        bool CanCollectUserInfo { get; set; }

        /// <summary>
        /// Option that let the caller determine whether the reporting UI should
        /// contain controls that enable the user to not send a problem report.
        /// </summary>
        bool ShowDoNotSend { get; set; }

        /// <summary>
        /// Optionally choose a default selection of problem reporting behavior.
        /// </summary>
        DefaultReportingBehavior DefaultSelection { get; set; }

        /// <summary>
        /// Optionally supply another control parent to the winform dialog.
        /// </summary>
        IWin32Window Owner { get; set; }
    }
}
