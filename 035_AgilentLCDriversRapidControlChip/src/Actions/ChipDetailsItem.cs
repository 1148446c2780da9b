/*
 * Menu item that opens the chip details panel. When initialized, it works out its enabled state
 * once, then works it out again whenever the status object reports a change to ConnectionState or
 * IsAcquisitionJobExecuting. GetControl gives the base class a new ChipDetailsUI each time a
 * control is requested.
 */
using System;
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.RapidControl.ChipCube.Resources;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    public class ChipDetailsItem : UIItemBase
    {
        public override void Initialize(IGenericLCConfigBO configBO, IGenericLCStatusBO statusBO, IServiceProvider serviceProvider)
        {
            base.Initialize(configBO, statusBO, serviceProvider);
            // The enabled state is set immediately because the handler below only reacts to later
            // changes. It must follow base.Initialize, which supplies StatusBO.
            UpdateEnabledState();
            ((INotifyPropertyChanged)StatusBO.Status).PropertyChanged += Status_PropertyChanged;            
        }

        private void Status_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are compared as literal strings, so a renamed status property would
            // silently stop the enabled state from refreshing.
            if (e.PropertyName == "ConnectionState" || e.PropertyName == "IsAcquisitionJobExecuting")
            {
                UpdateEnabledState();
            }
        }

        public override bool CanClose()
        {
            return true;
        }

        public override string Caption
        {
            get
            {
                return DriverResources.String_Item_ChipDetailsCaption;
            }
        }

        /// <summary>
        /// A new control is built on every call; no instance is cached here.
        /// </summary>
        protected override ActionUIBase GetControl()
        {
            return new ChipDetailsUI();
        }

        public override EUIMode Mode
        {
            get
            {
                return EUIMode.OpenCloseItem;
            }
        }

        public override string Description
        {
            get
            {
                return DriverResources.String_Item_ChipDetailsDescription;
            }
        }

        public override bool IsCheckStyleItem
        {
            get
            {
                return false;
            }
        }

        public override bool IsStatusUpdateRequired
        {
            get
            {
                return false;
            }
        }

        public override string Name
        {
            get
            {
                return DriverResources.String_Item_ChipDetailsName;
            }
        }
    }
}
