namespace Agilent.RapidControl.StatusDashboard
{
  /// <summary>
  /// Interface to query the value provided by the plugin in that derived Grid.
  /// </summary>
  public interface IDashboardGrid
  {
    /// <summary>
    /// Returns the MAX value of the number of rows you want to use in your control. This is used for the binding to save the current value in the modulelayout instance.
    /// </summary>
    /// <returns>Don't return a 0, otherwise your control will be invisible.</returns>
    int GetMaxRowCount();

    /// <summary>
    /// Returns the MAX value of the number of columns you want to use in your control. This is used for the binding to save the current value in the modulelayout instance.
    /// </summary>
    /// <returns>Don't return a 0, otherwise your control will be invisible.</returns>
    int GetMaxColumnsCount();
  }
}
