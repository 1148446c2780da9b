/*
 * Names the chip move to the standby position: it only fixes the target load state to Standby and
 * supplies the resource name and description. All other behaviour comes from
 * MoveChipToPositionItem.
 */
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.RapidControl.ChipCube.Resources;

namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    public class MoveChipToStandbyPositionItem : MoveChipToPositionItem
    {
        /// <summary>
        /// This is the load state the item asks its base class to put the chip into.
        /// </summary>
        protected override StatusChipLoadStateEnum NewChipState
        {
            get { return StatusChipLoadStateEnum.Standby; }
        }

        public override string Name
        {
            get { return DriverResources.String_Item_MoveChipToStandbyPositionName; }
        }

        public override string Description
        {
            get { return DriverResources.String_Item_MoveChipToStandbyPositionDescription; }
        }
    }
}
