// Stand-in for the LC dashboard's command sink of a module tile (outside code): the tile's device actions (the method editor first, then the
// driver's), each initialized with the module's configuration, status and services.
using System;
using System.Collections.Generic;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.Dashboard.LCDriversModulesUtil
{
    public class PlugInCommandSink
    {
        protected virtual List<MenuItemModel> GetDeviceActions()
        {
            var actions = new List<MenuItemModel>();
            var showMethod = CreateShowMethodUIDeviceAction();
            if (showMethod != null)
                actions.Add(showMethod);
            return actions;
        }

        protected virtual ShowMethodDeviceAction CreateShowMethodUIDeviceAction()
        {
            return null;
        }

        /// <summary>The tile's menu: its device actions, each initialized for the module.</summary>
        public List<MenuItemModel> CreateMenu(IGenericLCConfigBO configBO, IGenericLCStatusBO statusBO, IServiceProvider serviceProvider)
        {
            var actions = GetDeviceActions();
            foreach (var action in actions)
            {
                var deviceAction = action as DashboardDeviceAction;
                if (deviceAction != null)
                    deviceAction.Initialize(configBO, statusBO, serviceProvider);
            }
            return actions;
        }
    }
}
