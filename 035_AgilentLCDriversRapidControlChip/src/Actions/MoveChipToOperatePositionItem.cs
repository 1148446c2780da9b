/*
 * Fixes the target load state to Operate for the move item; the base class builds and sends the
 * command, and the name and description come from resources.
 */
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.RapidControl.ChipCube.Resources;

namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    public class MoveChipToOperatePositionItem : MoveChipToPositionItem
    {
        protected override StatusChipLoadStateEnum NewChipState
        {
            get { return StatusChipLoadStateEnum.Operate; }
        }

        public override string Name
        {
            get { return DriverResources.String_Item_MoveChipToOperatePositionName; }
        }

        public override string Description
        {
            get { return DriverResources.String_Item_MoveChipToOperatePositionDescription; }
        }
    }
}
