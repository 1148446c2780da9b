namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// The chip type held by a configuration: the chip type definition of the mounted chip as a
    /// configuration part.
    /// </summary>
    public interface IConfigChipTypeDefinition : IChipTypeDefinition, Agilent.DriverBase.DriverBaseBO.IConfigPart
    {
    }
}
