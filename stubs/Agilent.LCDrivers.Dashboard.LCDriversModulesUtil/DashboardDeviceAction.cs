// Stand-in for the LC dashboard's device action of a module tile (outside code): a menu item backed by a driver's item, made by the action,
// given the module's configuration, status and services, and run when chosen.
using System;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;

namespace Agilent.LCDrivers.Dashboard.LCDriversModulesUtil
{
    public abstract class DashboardDeviceAction : MenuItemModel
    {
        private ItemBase m_item;

        protected abstract ItemBase CreateDeviceAction();

        /// <summary>The driver's item, made on first use.</summary>
        public ItemBase Item
        {
            get { return m_item ?? (m_item = CreateDeviceAction()); }
        }

        public bool IsEnabled
        {
            get { return m_item != null && m_item.Enabled; }
        }

        public void Initialize(IGenericLCConfigBO configBO, IGenericLCStatusBO statusBO, IServiceProvider serviceProvider)
        {
            Item.Initialize(configBO, statusBO, serviceProvider);
            Header = Item.Name;
        }

        /// <summary>Runs the item: an action item is executed, a UI item's control is made and returned.</summary>
        public object Execute()
        {
            var action = Item as ActionItemBase;
            if (action != null)
            {
                action.Execute();
                return null;
            }
            var ui = Item as UIItemBase;
            return ui == null ? null : ui.CreateControl();
        }
    }
}
