using System;
using System.Globalization;
using System.IO;
using System.Diagnostics;

using Intuit.Jalrato.Map.Core.ExceptionHandling;
using Intuit.Jalrato.Map.Core.Platform;

namespace Intuit.Jalrato.Map.Features.Reporter 
{
	/// <summary>
	/// Represents reportable information about a single file.
	/// </summary>
	public sealed class FileDetailInfo : ReportInfo
	{
        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="fullName">Full name of a file</param>
        public FileDetailInfo(string fullName)
        {
            ErrorUtilities.ValidateArgumentsNotEmptyOrNull("fullName", fullName);

            InfoDisplayName = "File Detail Info";
            // The arguments are passed positionally as an array, and CollectData casts element 0
            // to string and element 1 to bool, so the order and types must match.
            Initialize(new object[] {fullName, false});
        }

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="fullName">Full name of a file</param>
        public FileDetailInfo(string fullName, bool collectPermissions)
        {
            ErrorUtilities.ValidateArgumentsNotEmptyOrNull("fullName", fullName);

            InfoDisplayName = "File Detail Info";
            Initialize(new object[] { fullName, collectPermissions });
        }

        /// <summary>
        /// Collects information for inclusion in problem reviews.
        /// </summary>
        /// <param name="initializationArgs">Any arguments required by the collecting process</param>
        protected override void CollectData(params Object[] initializationArgs)
		{
		    // Casting assumes the constructors' argument layout; another layout throws before the
		    // try below.
		    string fullName = (string)initializationArgs[0];
            bool collectPermissions = (bool)initializationArgs[1];

            // Record the full name path to the file.
            SetFullName = fullName;

            // Gather all the information available about the specified file.
            FileInfo fileInfo = new FileInfo(fullName);

            try
            {
                // Any exception after this point is swallowed, so a report may hold only part of
                // the entries, for example Exists and timestamps without a version.
                AddNameValuePair("Exists", fileInfo.Exists.ToString());

                // Only gather more information if the file actually exists.
                if (fileInfo.Exists)
                {
                    // Times are UTC and use invariant formatting, so reports are comparable across
                    // time zones and locales.
                    AddNameValuePair("CreationTimeUtc", fileInfo.CreationTimeUtc.ToString(CultureInfo.InvariantCulture));
                    AddNameValuePair("LastAccessTimeUtc", fileInfo.LastAccessTimeUtc.ToString(CultureInfo.InvariantCulture));
                    AddNameValuePair("LastWriteTimeUtc", fileInfo.LastWriteTimeUtc.ToString(CultureInfo.InvariantCulture));
                    AddNameValuePair("Length", fileInfo.Length.ToString(CultureInfo.InvariantCulture));

                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(fullName);
                    this.WriteProperties(fileVersionInfo);

                    FileAttributesInfo fileAttributesInfo = new FileAttributesInfo(fileInfo.Attributes);
                    this.AddInfo(fileAttributesInfo);

                    if (collectPermissions)
                    {
                        PermissionsInfo permissionsInfo = new PermissionsInfo(fullName);
                        this.AddInfo(permissionsInfo);
                    }
                }
            }
            catch
            {
                // Skip file exceptions
            }
        }

        /// <summary>
        /// The full name of the file for which this information was collected.
        /// </summary>
        public string FullName
        {
            get { return SelectSingleNameValuePairValue("FullName"); }
        }
        private string SetFullName
        {
            set { AddNameValuePair("FullName", value); }
        }
	}
}
