/*
 * Dashboard device actions for the chip cube. Each command action returns one of the static routed
 * commands declared in ChipCubeDeviceActions and creates the matching RapidControl item when it
 * runs. ShowChipCubeMethodUi supplies only the item that opens the method UI.
 * ChipCubeDeviceActions holds one instance of each class, adds them to its action list, and
 * returns ShowChipCubeMethodUi for the method entry.
 */
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;
using Agilent.LCDrivers.RapidControl.ChipCube;
using Agilent.LCDrivers.Dashboard.LCDriversModulesUtil;

namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  /// <summary>
  /// Returned by ChipCubeDeviceActions.CreateShowMethodUIDeviceAction and not added to the custom
  /// command list.
  /// </summary>
  public class ShowChipCubeMethodUi : ShowMethodDeviceAction
  {
    protected override ItemBase CreateDeviceAction()
    {
      return new ShowChipCubeMethodUIInternallyItem();
    }
  }

  //<<<START Plugin's Custom Commands: You may ADD/Remove new Commands here (Do not remove others Commands here)>>>

  public class MoveChipToUnloadPositionDeviceAction : DashboardDeviceAction
  {
    /// <summary>
    /// Returns the shared static command, so every use of this action resolves to the same
    /// RoutedUICommand instance that bindings match against.
    /// </summary>
    public override System.Windows.Input.ICommand Command
    {
      get { return ChipCubeDeviceActions.MoveChipToUnloadPositionCommand; }
    }

    /// <summary>
    /// A new RapidControl item is created on each call; no item is cached here.
    /// </summary>
    protected override ItemBase CreateDeviceAction()
    {
      return new Agilent.LCDrivers.RapidControl.ChipCube.Actions.MoveChipToUnloadPositionItem();
    }
  }

  public class MoveChipToStandbyPositionDeviceAction : DashboardDeviceAction
  {
    public override System.Windows.Input.ICommand Command
    {
      get { return ChipCubeDeviceActions.MoveChipToStandbyPositionCommand; }
    }

    protected override ItemBase CreateDeviceAction()
    {
      return new Agilent.LCDrivers.RapidControl.ChipCube.Actions.MoveChipToStandbyPositionItem();
    }
  }

  public class MoveChipToOperatePositionDeviceAction : DashboardDeviceAction
  {
    public override System.Windows.Input.ICommand Command
    {
      get { return ChipCubeDeviceActions.MoveChipToOperatePositionCommand; }
    }

    protected override ItemBase CreateDeviceAction()
    {
      return new Agilent.LCDrivers.RapidControl.ChipCube.Actions.MoveChipToOperatePositionItem();
    }
  }

  /// <summary>
  /// The command is named ShowTipAdjustmentUI, but the item created here is TipAdjustmentItem.
  /// </summary>
  public class ShowTipAdjustmentUIDeviceAction : DashboardDeviceAction
  {
    public override System.Windows.Input.ICommand Command
    {
      get { return ChipCubeDeviceActions.ShowTipAdjustmentUICommand; }
    }

    protected override ItemBase CreateDeviceAction()
    {
      return new Agilent.LCDrivers.RapidControl.ChipCube.Actions.TipAdjustmentItem();
    }
  }

  public class ShowChipDetailsUIDeviceAction : DashboardDeviceAction
  {
    public override System.Windows.Input.ICommand Command
    {
      get { return ChipCubeDeviceActions.ShowChipDetailsUICommand; }
    }

    protected override ItemBase CreateDeviceAction()
    {
      return new Agilent.LCDrivers.RapidControl.ChipCube.Actions.ChipDetailsItem();
    }
  }

  public class ShowEditChipCommentUIDeviceAction : DashboardDeviceAction
  {
    public override System.Windows.Input.ICommand Command
    {
      get { return ChipCubeDeviceActions.ShowEditChipCommentUICommand; }
    }

    protected override ItemBase CreateDeviceAction()
    {
      return new Agilent.LCDrivers.RapidControl.ChipCube.Actions.EditChipCommentItem();
    }
  }

  /// <summary>
  /// Pairs ResetChipCubeCommand with the RapidControl ResetChipCubeItem, following the same pattern
  /// as the move actions above.
  /// </summary>
  public class ResetChipCubeDeviceAction : DashboardDeviceAction
  {
    public override System.Windows.Input.ICommand Command
    {
      get { return ChipCubeDeviceActions.ResetChipCubeCommand; }
    }

    protected override ItemBase CreateDeviceAction()
    {
      return new Agilent.LCDrivers.RapidControl.ChipCube.Actions.ResetChipCubeItem();
    }
  }
  //<<<END Plugin's Custom Commands: You may ADD/Remove new Commands here (Do not remove others Commands here)>>>
}
