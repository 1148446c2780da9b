/*
 * Exposes as WPF dependency properties whether an analytical pump and a trapping pump are linked,
 * along with a tooltip naming them. Configure derives each flag from whether the selected pump's
 * module identifier is non-empty, then builds the tooltip from those results. Because this is a
 * DependencyObject, its properties can only be set on the thread that created the instance.
 */
using System;
using System.Windows;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.Dashboard.ChipCube.Properties;

namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  internal class LinkedPumpsViewModel : DependencyObject
  {
    public bool AnalyticalPumpLinked
    {
      get { return (bool)GetValue(AnalyticalPumpLinkedProperty); }
      set { SetValue(AnalyticalPumpLinkedProperty, value); }
    }
    /// <summary>
    /// Both flags default to false and the tooltip defaults to empty until Configure runs.
    /// </summary>
    public static readonly DependencyProperty AnalyticalPumpLinkedProperty =
        DependencyProperty.Register("AnalyticalPumpLinked", typeof(bool), typeof(LinkedPumpsViewModel),
            new UIPropertyMetadata(false));

    public bool TrappingPumpLinked
    {
      get { return (bool)GetValue(TrappingPumpLinkedProperty); }
      set { SetValue(TrappingPumpLinkedProperty, value); }
    }
    public static readonly DependencyProperty TrappingPumpLinkedProperty =
        DependencyProperty.Register("TrappingPumpLinked", typeof(bool), typeof(LinkedPumpsViewModel),
            new UIPropertyMetadata(false));

    public string ToolTip
    {
      get { return (string)GetValue(ToolTipProperty); }
      set { SetValue(ToolTipProperty, value); }
    }
    public static readonly DependencyProperty ToolTipProperty =
        DependencyProperty.Register("ToolTip", typeof(string), typeof(LinkedPumpsViewModel),
            new UIPropertyMetadata(string.Empty));

    internal virtual void Configure(IChipCubeConfiguration config)
    {
      // A null or empty module identifier counts as not linked.
      AnalyticalPumpLinked = !string.IsNullOrEmpty(config.SelectedAnalyticalPump.ModuleIdentifier);
      TrappingPumpLinked = !string.IsNullOrEmpty(config.SelectedTrappingPump.ModuleIdentifier);

      string analyticalLinkedPumpName = Resources.NotLinked;
      if (AnalyticalPumpLinked)
      {
        analyticalLinkedPumpName = config.SelectedAnalyticalPump.ModuleIdentifier;
      }

      string trappingLinkedPumpName = Resources.NotLinked;
      if (TrappingPumpLinked)
      {
        trappingLinkedPumpName = config.SelectedTrappingPump.ModuleIdentifier;
      }

      // The template receives the analytical name as {0}, the trapping name as {1} and a line
      // break as {2}. For example, an analytical identifier "P1" with an empty trapping identifier
      // gives "P1" and the not-linked text.
      ToolTip = string.Format(Resources.LinkedPumpsToolTipTemplate,
          analyticalLinkedPumpName,
          trappingLinkedPumpName,
          Environment.NewLine);
    }
  }
}
