/*
 * Carries a command name and an arbitrary data object as event arguments; both are set once in the
 * constructor and are read-only afterwards. The class is marked obsolete in favour of
 * NotifyProviderEventArgs, so the compiler warns wherever it is used.
 */
using System;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.Voyager.DashboardPluginSupport
{
    /// <summary>
    /// NotifyGUIEventArgs
    /// </summary>
    [Obsolete("This Event Arg class will be deleted in future release, please use the NotifyProviderEventArgs")]
    public class NotifyGUIEventArgs : EventArgs
    {

        /// <summary>
        /// NotifyGUIEventArgs
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="commandData"></param>
        public NotifyGUIEventArgs(string commandName, object commandData)
        {
            // No null checks: null values are stored as given.
            CommandName = commandName;
            CommandData = commandData;
        }

        /// <summary>
        /// CommandData
        /// </summary>
        public object CommandData { get; private set; }

        /// <summary>
        /// CommandName
        /// </summary>
        public string CommandName { get; private set; }

    }
}
