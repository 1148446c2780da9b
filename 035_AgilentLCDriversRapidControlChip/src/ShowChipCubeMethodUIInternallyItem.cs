/*
 * Overrides the inherited factory so this internal method-UI item supplies a MethodUI.
 */
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls;

namespace Agilent.LCDrivers.RapidControl.ChipCube
{
	public class ShowChipCubeMethodUIInternallyItem : ShowMethodUIInternallyItem
	{
		protected override RCDriverBase.MethodUIBase CreateMethodUI()
		{
			// Each call builds a fresh instance; nothing is cached here.
			return new MethodUI();
		}
	}
}
