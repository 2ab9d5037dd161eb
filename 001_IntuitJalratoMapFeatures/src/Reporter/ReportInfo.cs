/*
 * Builds report sections as ordered lists of name-value text pairs, and each section can hold
 * child sections. A subclass constructor calls Initialize, which passes its arguments to the
 * overridden CollectData. CollectData fills the list through AddNameValuePair, and readers walk
 * the list through NameValuePairEnumerator or look up the first pair with a given name.
 * PermissionsInfo asks WMI's Win32_LogicalFileSecuritySetting for a path's security descriptor.
 * For each DACL entry it records the trustee, whether the entry is allowed or denied, and one pair
 * per set bit of the access mask.
 */
namespace Intuit.Jalrato.Map.Features.Reporter
{
    using System;
    using System.Collections;
    using System.Management;

    /// <summary>
    /// Typed view over an IEnumerator of NameValuePair objects; Current casts, so an element of any
    /// other type throws InvalidCastException when read.
    /// </summary>
    public class NameValuePairEnumerator
    {
        public NameValuePairEnumerator( IEnumerator iterator )
        {
            mNameValuePairs = iterator;
        }

        public NameValuePair Current
        {
            get { return (NameValuePair) mNameValuePairs.Current; }
        }

        public bool MoveNext()
        {
            return mNameValuePairs.MoveNext();
        }

        public void Reset()
        {
            mNameValuePairs.Reset();
        }

        private IEnumerator mNameValuePairs;
    }

    public class NameValuePair
    {
        public NameValuePair( string name, string value )
        {
            Core.ExceptionHandling.ErrorUtilities.ValidateArgumentsNotEmptyOrNull("name", name); 
            Core.ExceptionHandling.ErrorUtilities.ValidateArgumentsNotNull("value", value); 
            mName = name;
            mValue = value;
        }

        public string Name
        {
            get { return mName; }
        }

        public string Value
        {
            get { return mValue; }
        }

        private string mName;
        private string mValue;
    }

	/// <summary>
	/// A named group of name-value pairs for a report, with nested groups of its own.
	/// </summary>
	public abstract class ReportInfo
	{
		private string mInfoDisplayName;
		private string mSpecificationHeaderName;
		/// <summary>
		/// Pairs keep insertion order and may repeat a name; mReportInfos holds the child sections
		/// added through AddInfo.
		/// </summary>
		private ArrayList mNameValuePairs = new ArrayList();
		private ArrayList mReportInfos = new ArrayList();

		public string InfoDisplayName
		{
			get { return mInfoDisplayName; }
			set { mInfoDisplayName = value; }
		}

		public string SpecificationHeaderName
		{
			get { return mSpecificationHeaderName; }
			set { mSpecificationHeaderName = value; }
		}

		/// <summary>
		/// Collects the data, handing the arguments on to CollectData.
		/// </summary>
		protected virtual void Initialize( params object[] initializationArgs )
		{
			CollectData( initializationArgs );
		}

		/// <summary>
		/// Empty by default, so a subclass that does not override it reports no pairs; it runs
		/// inside the subclass constructor at the point Initialize is called, before any later
		/// statements there.
		/// </summary>
		protected virtual void CollectData( params object[] initializationArgs )
		{
		}

		protected void AddNameValuePair( string name, string value )
		{
			mNameValuePairs.Add( new NameValuePair( name, value ) );
		}

		protected void AddNameValuePair( string name, bool value )
		{
			// bool.ToString yields "True" or "False", so true is stored as the text True.
			AddNameValuePair( name, value.ToString() );
		}

		public void AddInfo( ReportInfo info )
		{
			mReportInfos.Add( info );
		}

		/// <summary>
		/// The value of the first pair with this name, or null when there is none.
		/// </summary>
		protected string SelectSingleNameValuePairValue( string name )
		{
			// Searches through the virtual GetNameValuePairs, so an override changes what is
			// searched; names compare with case-sensitive ordinal ==. When a name repeats, such as
			// one TrusteeName per access entry, only the first value is returned.
			NameValuePairEnumerator pairs = GetNameValuePairs();
			while ( pairs.MoveNext() )
			{
				if ( pairs.Current.Name == name )
				{
					return pairs.Current.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds a pair for each public readable property of the target.
		/// </summary>
		protected void WriteProperties( object target )
		{
			// Type.GetProperties lists the public properties, and each readable one adds a pair
			// named after the property, in the order they are listed.
			foreach ( System.Reflection.PropertyInfo property in target.GetType().GetProperties() )
			{
				if ( property.CanRead )
				{
					AddNameValuePair( property.Name, GetAsString( property.GetValue( target, null ) ) );
				}
			}
		}

		/// <summary>
		/// "" for null, else the value's text.
		/// </summary>
		protected static string GetAsString( object value )
		{
			return value == null ? "" : value.ToString();
		}

		public virtual NameValuePairEnumerator GetNameValuePairs()
		{
			// The enumerator runs over the live list, so adding a pair while it is in use makes
			// the next MoveNext throw InvalidOperationException.
			return new NameValuePairEnumerator( mNameValuePairs.GetEnumerator() );
		}

		public virtual ReportInfoEnumerator GetReportInfos()
		{
			return new ReportInfoEnumerator( mReportInfos.GetEnumerator() );
		}
	}

	public sealed class PermissionsInfo : ReportInfo
	{
        public PermissionsInfo( string fullName )
        {
            Core.ExceptionHandling.ErrorUtilities.ValidateArgumentsNotEmptyOrNull("fullName", fullName); 
            // CollectData runs here, before InfoDisplayName is assigned on the next line.
            Initialize( fullName );
            InfoDisplayName = "Permissions Info";
        }

		protected override void CollectData( params object[] initializationArgs )
		{			
			// Example: @"C:\dir\" is trimmed to @"C:\dir" (only one trailing backslash is
			// removed), and a'b becomes a\'b, because the path sits inside single quotes in the
			// WMI object path built below.
			string fullPath = (string) initializationArgs[0];
            if ( fullPath.EndsWith( @"\" ) )
            {
                fullPath = fullPath.Substring( 0, fullPath.Length - 1 );
            }
            fullPath = fullPath.Replace( "'", @"\'" );
		
			ManagementPath path = new ManagementPath();

			path.Server = ".";
			path.NamespacePath = @"root\cimv2";
			path.RelativePath = String.Format( System.Globalization.CultureInfo.InvariantCulture, "Win32_LogicalFileSecuritySetting.Path='{0}'", fullPath );
		
			ManagementObject managementObject = new ManagementObject( path );
		
			// Gets the security descriptor 
			ManagementBaseObject outParams = managementObject.InvokeMethod( "GetSecurityDescriptor", null, null );
		
			// A ReturnValue of 0 means the call succeeded; any other value adds no pairs for this
			// path.
			if ( ( uint ) outParams.Properties[ "ReturnValue" ].Value == 0 )
			{
				// Gets the Security descriptor object 
				ManagementBaseObject securityObject = (ManagementBaseObject) outParams.Properties [ "Descriptor" ].Value;
		
				// Get the DACLs 
				ManagementBaseObject[] daclObject = ( ManagementBaseObject[] ) securityObject.Properties[ "Dacl" ].Value;
			
				DumpACEs( daclObject );
			}
		}

		private void DumpACEs( ManagementBaseObject[] daclObject )
		{
			// An exception ends the loop, but pairs already added for earlier entries, and for the
			// current entry up to that point, remain.
			try
			{
				// 32 names, one per bit of the access mask, with index 0 for the lowest bit;
				// entries of a single space stand for unnamed bits and are still added as " ".
				String[] arrAccessMask = { "FILE_READ_DATA", "FILE_WRITE_DATA", "FILE_APPEND_DATA",
					"FILE_READ_EA", "FILE_WRITE_EA", "FILE_EXECUTE", "FILE_DELETE_CHILD", "FILE_READ_ATTRIBUTES",
					"FILE_WRITE_ATTRIBUTES", " ", " ", " ",  " ", " ", " ", " ", "DELETE ",
					"READ_CONTROL", "WRITE_DAC", "WRITE_OWNER", "SYNCHRONIZE ", " "," "," ",
					"ACCESS_SYSTEM_SECURITY","MAXIMUM_ALLOWED", " "," ","GENERIC_ALL",
					"GENERIC_EXECUTE", "GENERIC_WRITE", "GENERIC_READ"
				};
		
				foreach ( ManagementBaseObject ace in daclObject )
				{
					ManagementBaseObject trustee = ( ManagementBaseObject ) ace[ "Trustee" ];
				
					AddNameValuePair( "TrusteeName", GetAsString( trustee.Properties[ "Name" ].Value ) );
					AddNameValuePair( "TrusteeDomain", GetAsString( trustee.Properties[ "Domain" ].Value ) );
				
					// AceType "1" is recorded as Denied, and every other value is recorded as
					// Allowed.
					if ( ( ace[ "AceType" ].ToString() ) == "1" )
					{
						AddNameValuePair( "AceType", "Denied" );
					}
					else
					{
						AddNameValuePair( "AceType", "Allowed" );
					}
				
					uint accessMask = ( uint ) ace[ "AccessMask" ];
			
					// A BitArray built from one int holds 32 bits, lowest first, so index lines up
					// with arrAccessMask. Example: mask 3 has bits 0 and 1 set and adds
					// FILE_READ_DATA, then FILE_WRITE_DATA. In the default unchecked context the
					// cast keeps the bit pattern even for masks above int.MaxValue.
					int[] ints = { (int) accessMask };
					System.Collections.BitArray bitArray = new System.Collections.BitArray( ints );				
					int index = 0;
					IEnumerator enumerator = bitArray.GetEnumerator();
				
					while ( enumerator.MoveNext() )
					{
						if ( ( bool ) enumerator.Current == true )
						{
							AddNameValuePair( "AccessMask", arrAccessMask[ index ] );
						}
						++index;
					}
				}
			}
			catch
			{
				// We tried todo something kool ignore any errors
			}
		}
	}
}
