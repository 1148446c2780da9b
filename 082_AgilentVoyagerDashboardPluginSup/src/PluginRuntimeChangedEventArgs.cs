/*
 * Wraps a RuntimeChangedEventArgs so it can travel through a standard EventHandler<T> event;
 * DashboardPluginBase.OnPluginRuntimeChangedEvent creates one each time it raises the event.
 */
using System;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Agilent.Voyager.DashboardPluginSupport
{
    /// <summary>
    /// PluginRuntimeChangedEventArgs Class
    /// </summary>
    public class PluginRuntimeChangedEventArgs : EventArgs
    {

        /// <summary>
        /// PluginRuntimeChangedEventArgs
        /// </summary>
        /// <param name="runtimeEventArgs"></param>
        public PluginRuntimeChangedEventArgs(RuntimeChangedEventArgs runtimeEventArgs)
        {
            // Stored unchanged with a private setter, so handlers get the very object the caller
            // passed.
            this.RuntimeEventArgs = runtimeEventArgs;
        }

        /// <summary>
        /// RuntimeEventArgs
        /// </summary>
        public RuntimeChangedEventArgs RuntimeEventArgs { get; private set; }

    }

}
