/*
 * Minimal title bar data, a device icon and display name, with change notification.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace Agilent.RapidControl.StatusDashboard
{
  public interface ITitleBarIconizationViewModel : INotifyPropertyChanged
  {
    object DeviceIcon { get; }
    string ModuleDisplayName { get; }
  }
}
