using System.Diagnostics.CodeAnalysis;

namespace Agilent.RapidControl.StatusDashboard
{
	/// <summary>
	/// Overall state of a device
	/// </summary>
	public enum DeviceOverallStateEnum
	{
		/// <summary>
		/// Offline
		/// </summary>
		Offline = 1,
		/// <summary>
		/// Standby
		/// </summary>
		Standby,
		/// <summary>
		/// Error
		/// </summary>
		Error,
		/// <summary>
		/// NotReady
		/// </summary>
		NotReady,
		/// <summary>
		/// Currently injecting
		/// </summary>
		Injecting,
		/// <summary>
		/// Currently acquiring
		/// </summary>
		Running,
		/// <summary>
		/// No longer acquiring but still in the acquisition time
		/// </summary>
		Postrun,
		/// <summary>
		/// started the sampler methode but did not start the pump methode
		/// </summary>
		Prerun,
		/// <summary>
		/// Idle
		/// </summary>
		Idle,
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown,
	}
}
