using System;
using System.Resources;
using Microsoft.Win32;

using Intuit.Jalrato.Map.Core.ExceptionHandling;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// Collects registry key information and sub-keys.
	/// </summary>
	public class RegistryContentsInfo : ReportInfo
	{
		///<summary>
		///Constructs a RegistryContentsInfo object and populates it with the registry contents and sub-keys.
		///</summary>
		///<param name="root">Registry root (HKLM, HKCU, HKUSERS)</param>
		///<param name="relativePath">Registry key path relative to the root</param>
		///<remarks>
		///	<para>
		/// Programming error if: relativePath == null, or if root==HKLM and relativePath is "".
		///	</para>
		///	<para>Recursively collects information from all sub-keys, copying, not
		/// referencing, all key values.
		///	</para>
		///</remarks>
		public RegistryContentsInfo(RootKey root, string relativePath) : base()
		{
			ErrorUtilities.ValidateArgumentsNotNull("relativePath", relativePath);

			InfoDisplayName = "Registry Contents Info";
			// An empty path under HKEY_LOCAL_MACHINE would walk that entire hive, so it is
			// rejected.
			if (root == RootKey.LocalMachine && relativePath.Equals(""))
				throw new ArgumentOutOfRangeException("relativePath");
			SetRoot = root.ToString();
			SetRelativePath = relativePath;
			
			Initialize(new object[]{root, relativePath});
		}

		///<summary>
		///Private constructor for a RegistryKey object.
		///</summary>
		///<remarks>
		///	<para>Recursively collects info from all sub-keys.</para>
		///</remarks>
		private RegistryContentsInfo(RegistryKey key)
		{
			ErrorUtilities.ValidateArgumentsNotNull("key", key);

			InfoDisplayName = "Registry Contents Info";
			Initialize(new object[]{key});
		}
		
		///<summary>
		///Collects all information about this key and all it's keys...
		///</summary>
		///<remarks>
		///Copies values rather than referencing them.
		///</remarks>
		protected override void CollectData(params object[] initializationArgs)
		{
			// A RegistryKey comes from the private sub-key constructor. Otherwise the arguments
			// are a RootKey and a relative path from the public constructor.
			if (initializationArgs[0] is RegistryKey)
				Collect((RegistryKey)initializationArgs[0]);
			else
				Collect((RootKey)initializationArgs[0], (string)initializationArgs[1]);
		}

		
		///<summary>
		///Recursively collects all information from this key and all it's sub-keys.
		///</summary>
		///<param name="root">Registry root key</param>
		///<param name="relativePath">path relative to root</param>
		///<remarks>
		///<para>
		///Root RootKey, "", would result in HKEY_LOCAL_MACHINE\\
		///Root RootKey, "Microsoft", would result in HKEY_LOCAL_MACHINE\Microsoft
		///</para>
		///</remarks>
		private void Collect(RootKey root, string relativePath)
		{
			// Look for the key relative to the appropriate root.
			RegistryKey start;
			switch (root)
			{
				case RootKey.CurrentUser: 
					start = Registry.CurrentUser;
					break;
				case RootKey.LocalMachine: 
					start = Registry.LocalMachine;
					break;
				case RootKey.Users: 
					start = Registry.Users;
					break;
				case RootKey.CurrentConfig: 
					start = Registry.CurrentConfig;
					break;
				// A root outside these four adds nothing, not even an "Exists" entry.
				default: 
					return;
			}
			
			// OpenSubKey returns null for a missing key, which Collect records as Exists=false.
			// The key is closed even if collection throws.
			RegistryKey key = start.OpenSubKey(relativePath);
			try
			{
				Collect(key);
			}
			finally
			{
				if(key != null)
					key.Close();
			}
		}

		///<summary>
		///Recursively collects all information from this key and all it's sub-keys.
		///</summary>
		///<param name="key">Registry Key</param>
		private void Collect(RegistryKey key)
		{
			if (key == null)  //non existing root
			{
				this.AddNameValuePair("Exists", false);
				return;
			}
			
			this.AddNameValuePair("Name", key.Name);
			CustomInfo values = new CustomInfo("Values");
			foreach (string valueName in key.GetValueNames())
			{
				string name = valueName;
				// An empty name is the key's default value. It is only displayed as "(Default)",
				// and GetValue still uses the original empty name.
				if (valueName == null || valueName.Length == 0)
					name = "(Default)";
				CustomInfo value = new CustomInfo("Value");
				value.AddCustomNameValuePair("Name", name);
				object v = key.GetValue(valueName);
				if (v != null)
				{
					// Values are stored via ToString, so string[] and byte[] values show their
					// type name, e.g. "System.String[]", rather than their contents.
					value.AddCustomNameValuePair("Value", v.ToString());
					value.AddCustomNameValuePair("Type", v.GetType().Name);
				}
				else
				{
					value.AddCustomNameValuePair("Value", "[null]");
					value.AddCustomNameValuePair("Type", "[null]");
				}
				
				values.AddInfo(value);
			};
			this.AddInfo(values);

			// Recursively Collect Data from all sub-keys.
			CustomInfo subKeys = new CustomInfo("SubKeys");
			foreach (string subKeyName in key.GetSubKeyNames())
			{
				// Each sub-key becomes a nested RegistryContentsInfo and is closed as soon as that
				// is built. Only the keys along the current path stay open.
				RegistryKey subKey = key.OpenSubKey(subKeyName);
				try
				{
					RegistryContentsInfo subKeyInfo = new RegistryContentsInfo(subKey);
					subKeys.AddInfo(subKeyInfo);
				}
				finally
				{
					if(subKey != null)
						subKey.Close();
				}
			}

			AddInfo(subKeys);
		}

		///<summary>
		///Gets the relative path to the top registry key from the registry RootKey. 
		///</summary>
		public string RelativePath
		{
			get
			{
				return SelectSingleNameValuePairValue("RelativePath");
			}
		}

		///<summary>
		///Gets the registry RootKey.
		///</summary>
		public string Root
		{
			get { return SelectSingleNameValuePairValue("Root"); }
		}

		///<summary>
		///Sets the relative path to the top registry key from the registry RootKey.
		///</summary>
		private string SetRelativePath
		{
			set { AddNameValuePair("RelativePath", value); }
		}

		///<summary>
		///Sets the registry RootKey.
		///</summary>
		private string SetRoot
		{
			set { AddNameValuePair("Root", value); }
		}
	}
}
