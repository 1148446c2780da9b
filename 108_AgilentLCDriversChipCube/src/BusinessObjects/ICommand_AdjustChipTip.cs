using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;


namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Defines a stepwise movement of the ChipCube in positive (forward) or negative (backward) direction to adjust the chip inside the tip. 
    /// </summary>
    /// <remarks>Please note that the movement will proof the slope sense limits but will not check
    /// for optical limits, so it is up to the application to avoid crashes and check for proper movement.</remarks>
    /// <conditions>No conditions</conditions>
    /// <effects>The ChipCube will be moved.</effects>
    public interface ICommand_AdjustChipTip : ICommand
    {
        /// <summary>
        /// Each axis carries its own Specified flag, so a command can move X alone, Y alone or
        /// both.
        /// </summary>
        IAdjustChipDirection X { get; }

        /// <summary>
        /// False means no X movement is requested and X is to be ignored.
        /// </summary>
        bool XSpecified { get; }
        
        IAdjustChipDirection Y { get; }

        bool YSpecified { get; }
    }
}
