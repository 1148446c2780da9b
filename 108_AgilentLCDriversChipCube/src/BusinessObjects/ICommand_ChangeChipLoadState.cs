using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;


namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Defines a command to change the chip loading state.
    /// </summary>
    /// <conditions>Chip Cube with enabled chip load support.</conditions>
    /// <effects>The new chip load state will be applied.</effects>
	public interface ICommand_ChangeChipLoadState : ICommand
	{
        /// <value>
        /// The property holds the current chip loading state of a ChipCube supporting the
        /// chip load extension.  ChipCubes whichs hardware don't support the chip load extension will
        /// always indicate that the chip is in the Standby state.
        /// The following indications are possible:
        /// Unload: The chip is not Loaded
        /// Standby: The Chip Cube is in Standby Position
        /// Operate: The Chip Cube is inside the Chip Tower.
        /// </value>
        /// <seealso cref="IRunState_Chip_status"/>
        StatusChipLoadStateEnum NewChipState
        {
            // The setter and getter hold the requested target state, not the state reported by the
            // device.
            set;
            // Uses the business-object enum; the serializer keeps a separate
            // ChipLoadStateCommandEnum with the same three values 0 to 2.
            get;
        }
    }
}
