// Stand-in for Windows Management Instrumentation (System.Management): WMI is a Windows service
// that these machines lack, and Mono's System.Management is not implemented. It holds only the
// members that the Reporter calls, and LocalWmi.cs answers them from this machine. The part 001
// project compiles it in place of the real reference where the OS is not Windows.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
	internal class ManagementBaseObject
	{
		private Dictionary<string, object> mValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		// Names and values in turn: "Name", value, "Name", value, ...
		internal ManagementBaseObject(params object[] namesAndValues)
		{
			for (int i = 0; i < namesAndValues.Length; i += 2)
				mValues[(string)namesAndValues[i]] = namesAndValues[i + 1];
		}

		public object this[string propertyName]
		{
			get { return mValues[propertyName]; }
		}

		public PropertyDataCollection Properties
		{
			get { return new PropertyDataCollection(this); }
		}
	}

	internal class PropertyDataCollection
	{
		private ManagementBaseObject mObject;

		internal PropertyDataCollection(ManagementBaseObject managementObject)
		{
			mObject = managementObject;
		}

		public PropertyData this[string propertyName]
		{
			get { return new PropertyData(mObject[propertyName]); }
		}
	}

	internal class PropertyData
	{
		private object mValue;

		internal PropertyData(object value)
		{
			mValue = value;
		}

		public object Value
		{
			get { return mValue; }
		}
	}

	internal class ManagementObject : ManagementBaseObject
	{
		private ManagementPath mPath;

		internal ManagementObject(params object[] namesAndValues) : base(namesAndValues)
		{
		}

		public ManagementObject(ManagementPath path)
		{
			mPath = path;
		}

		public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
		{
			return LocalWmi.InvokeMethod(mPath.RelativePath, methodName);
		}
	}

	internal class ManagementPath
	{
		public string Server { get; set; }
		public string NamespacePath { get; set; }
		public string RelativePath { get; set; }
	}

	internal class InvokeMethodOptions
	{
	}

	internal class ManagementObjectSearcher
	{
		private string mQuery;

		public ManagementObjectSearcher(string queryString)
		{
			mQuery = queryString;
		}

		public ManagementObjectCollection Get()
		{
			return new ManagementObjectCollection(LocalWmi.Query(mQuery));
		}
	}

	internal class ManagementObjectCollection : IEnumerable
	{
		private List<ManagementObject> mObjects;

		internal ManagementObjectCollection(List<ManagementObject> objects)
		{
			mObjects = objects;
		}

		public int Count
		{
			get { return mObjects.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return mObjects.GetEnumerator();
		}
	}
}
