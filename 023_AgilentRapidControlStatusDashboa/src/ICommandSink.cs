/*
 * Lets an object answer and run commands itself, reporting through the handled out parameter
 * whether it dealt with the command.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace Agilent.RapidControl.StatusDashboard
{
  public interface ICommandSink
  {
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    bool CanExecuteCommand(ICommand command, object parameter, out bool handled);
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    void ExecuteCommand(ICommand command, object parameter, out bool handled);
  }
}
