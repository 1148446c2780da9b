using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Defines a command to set the chip comment.
    /// </summary>
    /// <conditions>Chip Cube with enabled chip load support in Operate Position.</conditions>
    /// <effects>The new chip information will be applied and the chip informaion will be read again.</effects>
    public interface ICommand_EditChipComment : ICommand
	{
        /// <value>Change the comment string.</value>
        string Comment
        {
            // The setter takes any length; check IsCommentValid before sending the command.
            set;
            get;
        }

        /// <value>
        /// Property returns true if the comment string is valid, false if the comment is too long.
        /// </value>
        bool IsCommentValid
        {
            // False when the comment is too long for the device.
            get;
        }
	}
}
