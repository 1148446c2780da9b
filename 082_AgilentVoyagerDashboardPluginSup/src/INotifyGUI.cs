using System;

namespace Agilent.Voyager.DashboardPluginSupport
{
    /// <summary>
    /// A dashboard plug-in that tells its view what to show or refresh (the command name and its data).
    /// </summary>
    public interface INotifyGUI
    {
        event EventHandler<NotifyGUIEventArgs> NotifyGUI;
    }
}
