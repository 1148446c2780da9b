using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
	public sealed class ChipCubeDeviceCapabilities
		: LCCapabilitiesBaseType
	{

		/// <summary>
		/// Internal so that only this assembly can create capability objects for the device.
		/// </summary>
		internal ChipCubeDeviceCapabilities(IBOService service): base(service)
		{
		}

		/// <summary>
		/// <see cref="LCCapabilitiesBaseType.OnCreateDeviceCapability"/>
		/// </summary>
		/// <returns>A new instance of <see cref="DeviceCapabilityBaseType"/> that is owned by this capability object.</returns>
		/// <remarks>The capability object owns this device capability.</remarks>
		/// <seealso cref="LCCapabilitiesBaseType.OnCreateDeviceCapability"/>
		protected override DeviceCapabilityBaseType OnCreateDeviceCapability()
		{
			// The cast of Root to ChipCubeDeviceCapabilities assumes this object is the root of
			// its own tree; a different root type would throw InvalidCastException here.
			return new ChipCubeDeviceCapabilityType((ChipCubeDeviceCapabilities)this.Root);
		}
	}
}
