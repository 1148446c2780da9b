/*
 * Menu action that sends a chip-cube reset command through the command service. Initialize
 * subscribes to the status object's change notifications and builds the command from the current
 * configuration. IsEnabled decides availability from connection state, manual control mode and
 * acquisition activity. Execute dispatches the prepared command.
 */
using System;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.RapidControl.ChipCube.Resources;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using System.ComponentModel;

namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    public class ResetChipCubeItem : ActionItemBase
    {
        /// <summary>
        /// Built once per Initialize from the configuration; Execute reuses this same instance.
        /// </summary>
        private ChipCubeCommand_ResetChipCube m_action;

        /// <summary>
        /// Called to query whether this item can be Enabled.
        /// </summary>
        /// <returns>Whether this ActionItem is enabled</returns>
        protected override bool IsEnabled()
        {
            // Each check can veto on its own: a disabled base, a missing command service or a
            // device that is not connected all disable the item before the mode is consulted.
            if (!base.IsEnabled())
                return false;

            if (CommandService == null)
                return false;

            if (StatusBO.Status.ConnectionState != DeviceConnectionStates.Connected)
                return false;

            // ManualDriver always allows the reset and ManualLC never does. Every other mode
            // allows it only while no acquisition job is executing.
            switch (ManualControlMode)
            {
                case ManualControlModeEnum.ManualDriver:
                    return true;
                case ManualControlModeEnum.ManualLC:
                    return false;
                default:
                    return !StatusBO.Status.IsAcquisitionJobExecuting;
            }          
        }

        public override void Initialize(IGenericLCConfigBO configBO, IGenericLCStatusBO statusBO, IServiceProvider serviceProvider)
        {
            // StatusBO here is the one from any earlier Initialize. Unhooking it first stops a
            // re-initialized item from getting duplicate notifications or notifications from an
            // old status object.
            if (StatusBO != null)
                ((INotifyPropertyChanged)StatusBO.Status).PropertyChanged -= Status_PropertyChanged;
            
            base.Initialize(configBO, statusBO, serviceProvider);
            UpdateEnabledState();
            ((INotifyPropertyChanged)StatusBO.Status).PropertyChanged += Status_PropertyChanged;
            // The configuration must be a ChipCubeConfig; any other type makes this cast throw
            // before the command is built.
            m_action = new ChipCubeCommand_ResetChipCube((ChipCubeConfig)ConfigBO.Config);
        }

        private void Status_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ConnectionState" || e.PropertyName == "IsAcquisitionJobExecuting")
            {
                UpdateEnabledState();
            }
        }

        public override EItemCheckState CheckState
        {
            get
            {
                return EItemCheckState.Checked; //returning checked so no tick is shown
            }
        }

        public override void Execute()
        {
            CommandService.DoDirectControl(m_action);
        }

        public override string Description
        {
            get
            {
                return DriverResources.String_Item_ResetChipCubeDescription;
            }
        }

        public override bool IsCheckStyleItem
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
                return DriverResources.String_Item_ResetChipCubeName;
            }
        }

        public override bool IsStatusUpdateRequired
        {
            get { return true; }
        }        
    }
    
}
