using System;

using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Xml.Serialization;

using Intuit.Jalrato.Map.SharedUIToolkit;

namespace Intuit.Jalrato.Map.Features.Reporter.UI.Winforms
{
    #region Enumerations

    /// <summary>
    /// Available strategies for sending or choosing to not send problem reports.
    /// </summary>
    public enum DefaultReportingBehavior
    {
        /// <summary>
        /// Do not send reports.
        /// </summary>
        DoNotSend = 0,

        /// <summary>
        /// Send anonymous reports.
        /// </summary>
        SendAnonymous = 1,

        /// <summary>
        /// Send reports with user information.
        /// </summary>
        SendWithUserInfo = 2
    }

    #endregion

    /// <summary>
    /// Defines the overall configuration of winform problem report templates.
    /// </summary>
    public class WinformProblemReportViewConfig : IWinformProblemReportViewConfig
    {
        #region Member variables

        string mTitle;
        string mAppShortName;
        string mIntroduction;
        string mDetailLine;
        Color mBannerBackgroundColor;
        Image mIcon;
        Uri mPrivacyPolicy = null;
        bool mCanCollectUserInfo;
        bool mShowDoNotSend;
        Uri mCustomerSupportUri;
        IWin32Window mOwner;
        DefaultReportingBehavior mDefaultSelection;

        #endregion
        #region Constructors

        /// <summary>
        /// Default Constructor.  Loads application information from current environment.
        /// </summary>
        public WinformProblemReportViewConfig()
        {
            // ProductName and ExecutablePath come from the entry assembly. All defaults are set
            // through the properties so that a derived class sees the same values.
            Title = System.Windows.Forms.Application.ProductName;
            AppShortName = System.IO.Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);
            // The resource string is expected to contain a {0} placeholder for the short name,
            // such as "MyApp" taken from MyApp.exe.
            Introduction = string.Format(Resource.STR_DEFAULT_INTRODUCTION, AppShortName);
            DetailLine = string.Format(Resource.STR_DEFAULT_DETAIL_LINE);
            BannerBackgroundColor = Color.White;
            CanCollectUserInfo = false;

            // ExtractAssociatedIcon reads the icon of the running executable; the Icon is
            // converted to a Bitmap and disposed, so only the Bitmap is kept.
            using (Icon icon = Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath))
            {
                ProductIcon = icon.ToBitmap();
            }

            CustomerSupportUri = null;
            // The desktop window is the default owner, so modal dialogs always have a parent, even
            // when the caller supplies none.
            Owner = new DesktopWindowWrapper();
            // With these defaults, the dialog selects "do not send" and shows that choice.
            DefaultSelection = DefaultReportingBehavior.DoNotSend;
            PrivacyPolicyUri = null;
            ShowDoNotSend = true;
        }

        #endregion
        #region Member variable get/set methods

        /// <summary>
        /// Title of the Configuration.
        /// Used for the Title on the Problem Report Form.
        /// </summary>
        public string Title
        {
            get
            {
                return mTitle;
            }

            set
            {
                mTitle = value;
            }
        }

        /// <summary>
        /// Abbreviated name of this application.
        /// </summary>
        public string AppShortName
        {
            get
            {
                return mAppShortName;
            }

            set
            {
                mAppShortName = value;
            }
        }

        /// <summary>
        /// Introduction statement for prompting users with a description of what is about to happen (i.e.
        /// asking users if they would like to send problem reports)
        /// </summary>
        public string Introduction
        {
            get
            {
                return mIntroduction;
            }

            set
            {
                mIntroduction = value;
            }
        }

        /// <summary>
        /// Optional secondary introduction line.
        /// </summary>
        public string DetailLine
        {
            get
            {
                return mDetailLine;
            }

            set
            {
                mDetailLine = value;
            }
        }

        /// <summary>
        /// Background color of the warning banner
        /// </summary>
        public Color BannerBackgroundColor
        {
            get
            {
                return mBannerBackgroundColor;
            }

            set
            {
                mBannerBackgroundColor = value;
            }
        }

        /// <summary>
        /// Winform Icon
        /// </summary>
        public Image ProductIcon
        {
            get
            {
                return mIcon;
            }

            set
            {
                mIcon = value;
            }
        }

        /// <summary>
        /// Uri to privacy policy.
        /// </summary>
        public Uri PrivacyPolicyUri
        {
            get
            {
                return mPrivacyPolicy;
            }

            set
            {
                mPrivacyPolicy = value;
            }
        }

        /// <summary>
        /// Flag indicating whether user information can be collected.
        /// </summary>
        public bool CanCollectUserInfo
        {
            get
            {
                return mCanCollectUserInfo;
            }

            set
            {
                mCanCollectUserInfo = value;
            }
        }

        /// <summary>
        /// Indicates whether to show Do Not Send problem report choice
        /// </summary>
        public bool ShowDoNotSend
        {
            get
            {
                return mShowDoNotSend;
            }

            set
            {
                mShowDoNotSend = value;
            }
        }

        /// <summary>
        /// Uri to customer support
        /// </summary>
        public Uri CustomerSupportUri
        {
            get
            {
                return mCustomerSupportUri;
            }

            set
            {
                mCustomerSupportUri = value;
            }
        }

        /// <summary>
        /// Owner of any Modal UI Views
        /// </summary>
        public IWin32Window Owner
        {
            get
            {
                return mOwner;
            }

            set
            {
                mOwner = value;
            }
        }

        /// <summary>
        /// Default Reporting Selection
        /// </summary>
        public DefaultReportingBehavior DefaultSelection
        {
            get
            {
                return mDefaultSelection;
            }

            set
            {
                mDefaultSelection = value;
            }
        }

        #endregion
    }
}
