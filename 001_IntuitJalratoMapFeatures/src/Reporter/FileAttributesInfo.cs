using System;
using System.IO;

using Intuit.Jalrato.Map.Core.ExceptionHandling;

namespace Intuit.Jalrato.Map.Features.Reporter 
{
	/// <summary>
	/// Report information about the properties of a file instance.
	/// </summary>
	public sealed class FileAttributesInfo : ReportInfo
	{
        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="attributes">File attributes to be represented</param>
        public FileAttributesInfo(System.IO.FileAttributes attributes) 
        {
            // FileAttributes is a value type, so this null check never fails.
            ErrorUtilities.ValidateArgumentsNotNull("attributes", attributes);

            InfoDisplayName = "File Attributes Info";
            Initialize(new object[] {attributes});
        } 

        /// <summary>
        /// Collects the appropriate file attributes for inclusion in reports.
        /// </summary>
        /// <param name="initializationArgs">Any arguments required by the collecting process</param>
		protected override void CollectData(params Object[] initializationArgs)
		{
            FileAttributes attributes = (FileAttributes)initializationArgs[0];
            
            // The parallel indexing assumes GetNames and GetValues return members in the same
            // order; both sort by value, so they match.
            string[] names = Enum.GetNames(typeof(FileAttributes));
            Array fileAttribValues = Enum.GetValues(typeof(FileAttributes));

            for (int index = 0; index < fileAttribValues.Length; index++)
            {
                FileAttributes fileAttribValue = (FileAttributes)fileAttribValues.GetValue(index);

                // A flag is true only when all of its bits are set. A zero-valued member would
                // always report true, but FileAttributes has no zero member.
                this.AddNameValuePair(names[index], ((attributes & fileAttribValue) == fileAttribValue).ToString());
            }	
		}
	}
}
