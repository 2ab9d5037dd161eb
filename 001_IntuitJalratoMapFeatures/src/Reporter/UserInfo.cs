using System;

using System.Security.Principal;
using System.Threading;

using Intuit.Jalrato.Map.Core.ExceptionHandling;

namespace Intuit.Jalrato.Map.Features.Reporter 
{
	/// <summary>
	/// Represents reportable information about the current windows user.
	/// </summary>
	public sealed class UserInfo : AsynchReportInfo
	{
        /// <summary>
        /// Public constructor.
        /// </summary>
        public UserInfo() 
        {
            InfoDisplayName = "User Info";
            Initialize();
        }

        /// <summary>
        /// Name associated with current user's NT user account.
        /// </summary>
        public string CurrentPrincipalName
        {
            get { return SelectSingleNameValuePairValue("CurrentPrincipalName"); }
        }
        private string SetCurrentPrincipalName
        {
            set { AddNameValuePair("CurrentPrincipalName", value); }
        }

        /// <summary>
        /// Indicates whether when run, this application is running under administrative privilege
        /// </summary>
        public string Administrator
        {
            get { return SelectSingleNameValuePairValue("Administrator"); }
        }

        /// <summary>
        /// Indicates whether when run, this application is running with standard user privilege
        /// </summary>
        public string User
        {
            get { return SelectSingleNameValuePairValue("User"); }
        }

        /// <summary>
        /// Indicates whether when run, this application is running as a guest
        /// </summary>
        public string Guest
        {
            get { return SelectSingleNameValuePairValue("Guest"); }
        }

        /// <summary>
        /// Indicates whether when run, this application is running as a power user
        /// </summary>
        public string PowerUser
        {
            get { return SelectSingleNameValuePairValue("PowerUser"); }
        }

        /// <summary>
        /// Collects this information for further use
        /// </summary>
        /// <param name="initializationArgs">Any arguments required by the collecting process</param>
		protected override void CollectData(params Object[] initializationArgs)
		{
            AppDomain thisDomain = Thread.GetDomain();
            // Without this policy, Thread.CurrentPrincipal would not be a WindowsPrincipal, and
            // the cast below would fail. The policy applies to the whole AppDomain, not only to
            // this collector.
            thisDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);

            WindowsPrincipal currentPrincipal = (WindowsPrincipal)Thread.CurrentPrincipal;

            // Only the name is stored here; the role flags below are added under the names of the
            // enum members.
            SetCurrentPrincipalName = currentPrincipal.Identity.Name.ToString();

            // Every WindowsBuiltInRole member becomes an entry; the Administrator, User, Guest and
            // PowerUser properties read those entries back by member name.
            Array builtInRoles = Enum.GetValues(typeof(WindowsBuiltInRole));

            foreach (Object builtInRole in builtInRoles)
            {
                try
                {
                    // IsInRole can throw for roles that the machine does not define, such as on a
                    // non-domain system; in that case "?" is recorded so each role still has an
                    // entry.
                    AddNameValuePair(builtInRole.ToString(), currentPrincipal.IsInRole((WindowsBuiltInRole)builtInRole).ToString());
                }
                catch
                {
                    AddNameValuePair(builtInRole.ToString(), "?");
                }

            }
        }
	}
}
