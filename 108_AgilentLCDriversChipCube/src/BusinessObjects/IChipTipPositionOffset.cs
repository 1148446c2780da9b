namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Offset of the chip tip position in X and Y, as the module reports it.
    /// </summary>
    public interface IChipTipPositionOffset : Agilent.DriverBase.DriverBaseBO.IStatusPart
    {
        int X { get; set; }

        int Y { get; set; }
    }
}
