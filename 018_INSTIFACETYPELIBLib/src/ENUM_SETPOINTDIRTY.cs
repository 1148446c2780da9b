/*
 * Filter passed to IChemDevices.GetSetPointDirtyDevice: all devices (0), enabled (1) or disabled
 * (2).
 */
namespace INSTIFACETYPELIBLib
{
	public enum ENUM_SETPOINTDIRTY
	{
		ALLDEVICES = 0,
		ENABLED,
		DISABLED,
	}
}
