/*
 * View model contract for a hosted plugin: title bar and status bar models, resources and a
 * settable visibility, with change notification.
 */
using System.ComponentModel;
using System.Windows;

namespace Agilent.RapidControl.StatusDashboard
{
  public interface IPlugInIconizationViewModel : INotifyPropertyChanged
  {
    ITitleBarIconizationViewModel TitleBarViewModel { get; }
    StatusBarViewModel StatusBarViewModel { get; }
    ResourceDictionary ResourceDictionary { get; }
    Visibility PlugInVisibility { set; get; }
  }
}
