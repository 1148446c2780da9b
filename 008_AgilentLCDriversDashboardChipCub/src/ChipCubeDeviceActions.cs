/*
 * Collects the chip cube's device actions for the dashboard. Each sink creates one instance of
 * every command action when it is constructed and exposes them as read-only properties.
 * GetDeviceActions adds the custom actions after the base class's own list.
 * CreateShowMethodUIDeviceAction supplies the method-UI action. The static RoutedUICommand fields
 * are the objects that each action's Command property returns, so the actions and any command
 * bindings all refer to one instance per command.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Agilent.LCDrivers.Dashboard.LCDriversModulesUtil;

namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  public class ChipCubeDeviceActions : PlugInCommandSink
  {
    /// <summary>
    /// Each field is created with the sink and never replaced, so repeated calls to
    /// GetDeviceActions add the same action objects rather than new ones.
    /// </summary>
    private readonly MoveChipToUnloadPositionDeviceAction m_moveChipToUnloadPositionDeviceAction =
      new MoveChipToUnloadPositionDeviceAction();
    private readonly MoveChipToStandbyPositionDeviceAction m_moveChipToStandbyPositionDeviceAction =
      new MoveChipToStandbyPositionDeviceAction();
    private readonly MoveChipToOperatePositionDeviceAction m_moveChipToOperatePositionDeviceAction =
      new MoveChipToOperatePositionDeviceAction();
    private readonly ShowTipAdjustmentUIDeviceAction m_showTipAdjustmentUIDeviceAction =
      new ShowTipAdjustmentUIDeviceAction();
    private readonly ShowChipDetailsUIDeviceAction m_showChipDetailsUIDeviceAction =
      new ShowChipDetailsUIDeviceAction();
    private readonly ShowEditChipCommentUIDeviceAction m_showEditChipCommentUIDeviceAction =
      new ShowEditChipCommentUIDeviceAction();
    private readonly ResetChipCubeDeviceAction m_resetChipCubeDeviceAction =
      new ResetChipCubeDeviceAction();

    #region Device Action
    /// <summary>
    /// These properties return the readonly fields, which lets code outside the class reach the
    /// exact instances that are placed in the action list.
    /// </summary>
    public MoveChipToUnloadPositionDeviceAction MoveChipToUnloadPositionDeviceAction
    {
      get { return m_moveChipToUnloadPositionDeviceAction; }
    }

    public MoveChipToStandbyPositionDeviceAction MoveChipToStandbyPositionDeviceAction
    {
      get { return m_moveChipToStandbyPositionDeviceAction; }
    }

    public MoveChipToOperatePositionDeviceAction MoveChipToOperatePositionDeviceAction
    {
      get { return m_moveChipToOperatePositionDeviceAction; }
    }

    public ShowTipAdjustmentUIDeviceAction ShowTipAdjustmentUIDeviceAction
    {
      get { return m_showTipAdjustmentUIDeviceAction; }
    }

    public ShowChipDetailsUIDeviceAction ShowChipDetailsUIDeviceAction
    {
      get { return m_showChipDetailsUIDeviceAction; }
    }

    public ShowEditChipCommentUIDeviceAction ShowEditChipCommentUIDeviceAction
    {
      get { return m_showEditChipCommentUIDeviceAction; }
    }

    public ResetChipCubeDeviceAction ResetChipCubeDeviceAction
    {
      get { return m_resetChipCubeDeviceAction; }
    }

    #endregion
    #region overrides

    /// <summary>
    /// Builds the full action list for this device, starting from the base class's entries.
    /// </summary>
    protected override List<MenuItemModel> GetDeviceActions()
    {
      // The base entries come first, and the custom actions are appended after them in the order
      // written below.
      var actions = base.GetDeviceActions();
      //<<<START Plugin's Custom Commands: You may ADD/Remove new Commands here (Do not remove original commands)>>>
      actions.Add(MoveChipToUnloadPositionDeviceAction);
      // The order runs unload, standby, operate, then reset and the chip comment, details and tip
      // adjustment views.
      actions.Add(MoveChipToStandbyPositionDeviceAction);
      actions.Add(MoveChipToOperatePositionDeviceAction);
      actions.Add(ResetChipCubeDeviceAction);
      actions.Add(ShowEditChipCommentUIDeviceAction);
      actions.Add(ShowChipDetailsUIDeviceAction);
      actions.Add(ShowTipAdjustmentUIDeviceAction);
      //<<<END Plugin's Custom Commands: You may ADD/Remove new Commands here (Do not remove original commands)>>>
      return actions;
    }

    /// <summary>
    /// Overrides the base factory so that the show-method entry creates the chip cube method item.
    /// </summary>
    protected override ShowMethodDeviceAction CreateShowMethodUIDeviceAction()
    {
      return new ShowChipCubeMethodUi();
    }

    #endregion

    #region ICommands

    //<<<START Plugin's Custom Commands: You may ADD/Remove new Commands here (Do not remove static definitions here)>>>
    public static RoutedUICommand MoveChipToUnloadPositionCommand = new RoutedUICommand();
    /// <summary>
    /// Each command is one static object shared by every sink. A routed command is matched by
    /// object identity, so replacing one of these fields would disconnect any binding made to the
    /// old instance.
    /// </summary>
    public static RoutedUICommand MoveChipToStandbyPositionCommand = new RoutedUICommand();
    public static RoutedUICommand MoveChipToOperatePositionCommand = new RoutedUICommand();
    public static RoutedUICommand ShowTipAdjustmentUICommand = new RoutedUICommand();
    public static RoutedUICommand ShowChipDetailsUICommand = new RoutedUICommand();
    public static RoutedUICommand ShowEditChipCommentUICommand = new RoutedUICommand();
    public static RoutedUICommand ResetChipCubeCommand = new RoutedUICommand();
    //<<<END Plugin's Custom Commands: You may ADD/Remove new Commands here (Do not remove static definitions here)>>>

    #endregion ICommands
    }
}
