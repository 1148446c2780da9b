/*
 * A menu action that opens TipAdjustmentUI as an action-mode control and keeps its enabled state
 * in step with the instrument status. Initialize must run first. It initializes the base with the
 * status object, computes the initial enabled state, and then subscribes to status changes so that
 * later updates re-evaluate it.
 */
using System;
using System.ComponentModel;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.RapidControl.ChipCube.Resources;
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;

namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    /// <summary>
    /// Opens the tip adjustment dialog (moves the chip tip up and down); enabled while no
    /// acquisition job runs.
    /// </summary>
    public class TipAdjustmentItem : UIItemBase
    {
        public override void Initialize(IGenericLCConfigBO configBO, IGenericLCStatusBO statusBO, IServiceProvider serviceProvider)
        {
            base.Initialize(configBO, statusBO, serviceProvider);
            // The state is computed once here so the item is correct before any status change
            // arrives.
            UpdateEnabledState();
            ((INotifyPropertyChanged)StatusBO.Status).PropertyChanged += Status_PropertyChanged;
        }

        private void Status_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two properties affect IsEnabled, so other status changes are ignored and
            // cause no re-evaluation.
            if (e.PropertyName == "ConnectionState" || e.PropertyName == "IsAcquisitionJobExecuting")
            {
                UpdateEnabledState();
            }
        }

        /// <summary>
        /// This adds the job check on top of the base rule, and both must allow the item.
        /// </summary>
        protected override bool IsEnabled()
        {
            return base.IsEnabled() && !StatusBO.Status.IsAcquisitionJobExecuting;
        }

        public override bool CanClose()
        {
            return true;
        }

        public override string Caption
        {
            get { return DriverResources.String_Item_TipAdjustmentCaption; }
        }

        protected override ActionUIBase GetControl()
        {
            return new TipAdjustmentUI();
        }

        public override EUIMode Mode
        {
            get { return EUIMode.Action; }
        }

        public override string Description
        {
            get { return DriverResources.String_Item_TipAdjustmentDescription; }
        }

        public override bool IsCheckStyleItem
        {
            get { return false; }
        }

        public override bool IsStatusUpdateRequired
        {
            get { return false; }
        }

        public override string Name
        {
            get { return DriverResources.String_Item_TipAdjustmentName; }
        }
    }
}
