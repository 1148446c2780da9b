namespace Agilent.RapidControl.StatusDashboard
{
  /// <summary>
  /// This interface is used by the UI to distribute the space in Status Dashboard.
  /// </summary>
  /// <remarks>In the current release exact layouting is not required by the RC.Automation guidelines. Each module should
  /// concentrate on the visibility rather than on the layout.</remarks>
  public interface IModuleLayout
  {
    /// <summary>
    /// The weight of the column this module requires
    /// </summary>
    int ColumnWeight { get; }

    #region Row
    /// <summary>
    /// Grid row used to place the module; meaningful when IsLayouted is true.
    /// </summary>
    int Row { set; get;}
    #endregion Row

    #region Col
    /// <summary>
    /// Grid column used to place the module; meaningful when IsLayouted is true.
    /// </summary>
    int Col { set; get;}
    #endregion Col

    /// <summary>
    /// if true Row and col should be set to a valid non default value
    /// </summary>
    bool IsLayouted {get;}
  }
}
