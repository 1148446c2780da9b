using System;

namespace Agilent.Voyager.DashboardPluginSupport
{
    /// <summary>
    /// A dashboard plug-in that hands device commands to its provider: direct control, and requests
    /// that wait for the device's response.
    /// </summary>
    public interface INotifyProvider
    {
        event EventHandler<NotifyProviderEventArgs> NotifyProvider_UnifiedDirectControl;

        event EventHandler<NotifyProviderEventArgs> NotifyProvider_UnifiedRequestResponse;
    }
}
