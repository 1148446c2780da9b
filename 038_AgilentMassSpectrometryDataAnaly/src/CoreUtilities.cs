namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Paths of the workstation that the data-analysis code reads.
	/// </summary>
	public static class CoreUtilities
	{
		/// <summary>
		/// The customer home folder as the system services give it (registry value CustomerHome),
		/// without a trailing separator; null when it is not set.
		/// </summary>
		public static string GetCustomerHomePath()
		{
			string home = new AGTPICSYSSERVICESLib.UtilityClass().GetPicardCustomerHome();
			return home == null ? null : home.TrimEnd('\\', '/');
		}
	}
}
