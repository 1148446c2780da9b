using Agilent.DataStore;

namespace Agilent.DataStore
{
	/// <summary>
	/// Constants class.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// Represents Trace Key.
		/// </summary>
		public static string TraceKey = "DataStore";
	}
}
