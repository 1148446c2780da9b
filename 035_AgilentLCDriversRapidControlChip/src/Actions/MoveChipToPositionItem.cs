/*
 * Serves as a base for the items that move the chip to one load state. A subclass supplies the
 * target state, which Initialize copies once into a reusable change chip load state command that
 * Execute sends on each call. Initialize also subscribes to the status's PropertyChanged. Changes
 * to the connection state or to acquisition activity then re-evaluate the enabled state.
 */
using System;
using System.ComponentModel;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;

namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    /// <summary>
    /// Moves the chip to one load position (unload, standby, operate) through the change chip load
    /// state command; enabled as the reset item is.
    /// </summary>
    public abstract class MoveChipToPositionItem : ActionItemBase
    {
        private ChipCubeCommand_ChangeChipLoadStateType m_action;

        protected abstract StatusChipLoadStateEnum NewChipState { get; }

        /// <summary>
        /// Enabled only when the base allows it, a command service exists and the device is
        /// connected. In ManualDriver mode it is always enabled, in ManualLC mode never, and in any
        /// other mode only while no acquisition job runs.
        /// </summary>
        protected override bool IsEnabled()
        {
            if (!base.IsEnabled() || CommandService == null)
                return false;

            if (StatusBO.Status.ConnectionState != DeviceConnectionStates.Connected)
                return false;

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
            // Unsubscribing before the base replaces StatusBO keeps a repeated Initialize from
            // leaving a handler on the old status or subscribing twice.
            if (StatusBO != null)
                ((INotifyPropertyChanged)StatusBO.Status).PropertyChanged -= Status_PropertyChanged;

            base.Initialize(configBO, statusBO, serviceProvider);
            // This runs after the base has stored the new status, so IsEnabled reads the new
            // values.
            UpdateEnabledState();
            ((INotifyPropertyChanged)StatusBO.Status).PropertyChanged += Status_PropertyChanged;
            m_action = new ChipCubeCommand_ChangeChipLoadStateType((ChipCubeConfig)ConfigBO.Config);
            // The target state is read only here, so the subclass's value must stay constant after
            // Initialize.
            m_action.NewChipState = NewChipState;
        }

        private void Status_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes, including those that affect ManualControlMode, do not
            // re-evaluate the enabled state here.
            if (e.PropertyName == "ConnectionState" || e.PropertyName == "IsAcquisitionJobExecuting")
            {
                UpdateEnabledState();
            }
        }

        public override void Execute()
        {
            CommandService.DoDirectControl(m_action);
        }

        public override bool IsCheckStyleItem
        {
            get { return false; }
        }

        public override bool IsStatusUpdateRequired
        {
            get { return true; }
        }
    }
}
