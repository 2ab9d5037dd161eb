using System;

namespace Intuit.Jalrato.Map.Core.ExceptionHandling
{
	/// <summary>
	/// Checks of the arguments that callers hand in.
	/// </summary>
	public sealed class ErrorUtilities
	{
		private ErrorUtilities()
		{
		}

		/// <summary>
		/// Throws ArgumentNullException, naming the argument, when value is null.
		/// </summary>
		public static void ValidateArgumentsNotNull(string name, object value)
		{
			if (value == null)
				throw new ArgumentNullException(name);
		}

		/// <summary>
		/// Throws ArgumentNullException when value is null and ArgumentException when it is "".
		/// </summary>
		public static void ValidateArgumentsNotEmptyOrNull(string name, string value)
		{
			ValidateArgumentsNotNull(name, value);
			if (value.Length == 0)
				throw new ArgumentException(name + " is empty", name);
		}
	}
}
