namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Device settings of the chip module.
    /// </summary>
    public interface IChipCubeDeviceSettings : Agilent.LCDrivers.LCBaseBO.ILCDeviceSettings
    {
    }
}
