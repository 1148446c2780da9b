/*
 * Exposes an action item whose UI control edits the comment of the loaded chip, and keeps that
 * item's enabled state in step with module status. Initialize must run before anything else,
 * because it attaches the status listener, and that listener decides when IsEnabled is asked
 * again. IsEnabled applies three checks in order: the base check, a chip being present, and no
 * acquisition job running. The remaining members give fixed values or resource strings, and
 * GetControl supplies the user control.
 */
using System;
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.RapidControl.ChipCube.Resources;

namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    public class EditChipCommentItem : UIItemBase
    {
        #region public overridden methods and properties

        public override void Initialize(Agilent.LCDrivers.LCBaseBO.IGenericLCConfigBO configBO,
            Agilent.LCDrivers.LCBaseBO.IGenericLCStatusBO statusBO, IServiceProvider serviceProvider)
        {
            //register for property changes
            base.Initialize(configBO, statusBO, serviceProvider);
            // The base call has to come first, since StatusBO is read straight after it to attach
            // the handler.
            StatusBO.Status.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Status_PropertyChanged);
        }

        private void Status_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A change to any other status property leaves the enabled state as it is, and the
            // check is not run again.
            if (e.PropertyName == "IsRunning" ||
                e.PropertyName == "IsAcquisitionJobExecuting" ||
                e.PropertyName == "ChipLoadState")
            {
                UpdateEnabledState();
            }
        }

        /// <summary>
        /// Enabled only when the base allows it, a chip is in the module and no acquisition
        /// job is running.
        /// </summary>
        protected override bool IsEnabled()
        {
            // A veto from the base wins over everything else, so the chip checks are never
            // reached.
            if (!base.IsEnabled())
            {
                return false;
            }

            // Without a chip there is nothing to attach a comment to.
            if (((ChipCubeStatusBO)StatusBO).Status.ChipLoadState == Agilent.LCDrivers.ChipCube.BusinessObjects.StatusChipLoadStateEnum.No_chip)
                return false;

            // Once a chip is known to be present, the result depends only on this flag. For
            // example, a loaded chip with no job running gives true.
            return !StatusBO.Status.IsAcquisitionJobExecuting;
        }

        /// <summary>
        /// Closing is never blocked, whatever state the control is in.
        /// </summary>
        public override bool CanClose()
        {
            return true;
        }

        public override string Caption
        {
            get
            {
                return DriverResources.String_Item_EditChipCommentCaption;
            }
        }

        protected override ActionUIBase GetControl()
        {
            // A new control is made on every call, so one control instance is never reused.
            EditChipCommentUI ctrl = new EditChipCommentUI(); // Create our UserControl
            return ctrl;
        }

        public override EUIMode Mode
        {
            get
            {
                return EUIMode.Action;
            }
        }

        public override String Description
        {
            get
            {
                return DriverResources.String_Item_EditChipCommentDescription;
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
                return DriverResources.String_Item_EditChipCommentName;
            }
        }

        #endregion
    }
}
