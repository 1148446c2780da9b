using System.Diagnostics.CodeAnalysis;
namespace Agilent.RapidControl.StatusDashboard
{
	/// <summary>
	/// Maintenance Function State enumeration
	/// </summary>
	public enum EMFStateEnum
	{
		/// <summary>
		/// OK state for example the device is not in need of maintenance.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Ok", Justification = "Name needed for visualization")]
		Ok,
		/// <summary>
		/// Warning state for example the device should be cleaned in the foreseeable future.
		/// </summary>
		Warning,
		/// <summary>
		/// Default situation.
		/// </summary>
		Unspecified,
	}
}
