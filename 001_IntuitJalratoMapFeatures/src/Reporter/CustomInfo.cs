using Intuit.Jalrato.Map.Core.ExceptionHandling;

namespace Intuit.Jalrato.Map.Features.Reporter 
{
	/// <summary>
	/// Represents reportable information collected by the user for inclusion in reports. Use this class for
	/// the collection of custom information.
	/// </summary>
	public sealed class CustomInfo : ReportInfo
	{
        /// <summary>
        /// Public constructor.  Uses default custom information display name.
        /// </summary>
        public CustomInfo()
        {
            InfoDisplayName = "Custom Info";
            Initialize();
        }

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="customDisplayName">Name of grouping of custom information</param>
        public CustomInfo(string customDisplayName)
        {
            // Unlike the default constructor, this one does not call Initialize, and it also sets
            // the specification header to the same name.
            ErrorUtilities.ValidateArgumentsNotEmptyOrNull("customDisplayName", customDisplayName);

            InfoDisplayName = customDisplayName;
            SpecificationHeaderName = customDisplayName;
        }

        /// <summary>
        /// Add information that does not already appear in the problem report.
        /// </summary>
        /// <param name="name">Name of custom information - Will be the row header in the report</param>
        /// <param name="value">Value of custom information</param>
        public void AddCustomNameValuePair(string name, string value)
        {
            // Only the name is checked; a null or empty value is passed through as given.
            ErrorUtilities.ValidateArgumentsNotEmptyOrNull("name", name);

            // no other input needed for base
            AddNameValuePair(name, value);
        }
	}
}
