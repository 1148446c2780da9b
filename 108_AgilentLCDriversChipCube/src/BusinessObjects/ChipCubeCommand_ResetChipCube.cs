/*
 * Represents a reset command for the chip cube that carries no data of its own; it only supplies
 * its serializer object type.
 */
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public sealed class ChipCubeCommand_ResetChipCube : DriverBase.DriverBaseBO.CommandBaseType
    {
        public ChipCubeCommand_ResetChipCube(ChipCubeConfig config)
            : base(config)
        {
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.ChipCubeCommand_ResetChipCube();
        }        
    }
}
