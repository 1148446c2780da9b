/*
 * A control for moving a chip tip along Y in single steps. Up and Down each send a relative adjust
 * command of +1 or -1 and keep a count of the net steps, while two labels show the status offset
 * and its unit through read-only bindings. Initialize must run before any button is clicked, since
 * it binds the status and builds the one command that all three movement handlers reuse. Cancel
 * sends a single relative move that undoes the counted steps before closing, while OK closes and
 * keeps the new position.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using System.Reflection;
using System.IO;

#endregion

namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    internal partial class TipAdjustmentUI : ActionUIBase
    {
        private readonly BindingSource m_chipCubeStatusBindingSource;
        private ChipCubeCommand_AdjustChipTipType m_adjustTipCommand = null;
        /// <summary>
        /// Net steps sent since Initialize; for example Up, Up, Down leaves 1.
        /// </summary>
        private int m_accumulatedOffset = 0;
        
        public TipAdjustmentUI()
        {
            try
            {
                // A failed style load is ignored, so the control still builds with its default
                // styling.
                StyleManager.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\AgilentLC.isl");
            }
            catch { }

            InitializeComponent();

            // Initialize the binding sources
            m_chipCubeStatusBindingSource = CreateBindingSource(typeof (ChipCubeStatus));

            // Create the needed binding objects
            BindingSource chipTipPositionBindingSource = CreateBindingSource(m_chipCubeStatusBindingSource, "TipPositionOffset");

            // Setup the binding
            ultraLabelUnit.DataBindings.Add("Text", chipTipPositionBindingSource, "Y_Unit", true,
            DataSourceUpdateMode.Never);
            // These bindings never write back, and the labels show values only once Initialize
            // sets the status as the data source.
            ultraLabelOffsetValue.DataBindings.Add("Text", chipTipPositionBindingSource, "Y", true,
            DataSourceUpdateMode.Never);
        }

        #region ActionUIBase implementation

        public override void Initialize(IGenericLCConfigBO configBO, IGenericLCStatusBO statusBO,
            IServiceProvider serviceProvider)
        {
            base.Initialize(configBO, statusBO, serviceProvider);

            m_chipCubeStatusBindingSource.DataSource = statusBO.Status;

            m_accumulatedOffset = 0;

            // Create the command  
            ChipCubeConfig chipConfig = (ChipCubeConfig)(object)configBO.Config;
            m_adjustTipCommand = new ChipCubeCommand_AdjustChipTipType(chipConfig);

            // Set the right representation
            m_adjustTipCommand.XSpecified = false;
            // Only the Y axis is sent, as a relative move, so each Value is a step from the
            // current tip position.
            m_adjustTipCommand.YSpecified = true;

            // Move relative to the present tip position
            m_adjustTipCommand.Y.MovingMode = MovingModeEnum.Relative;
        }

        private void ultraButtonOK_Click(object sender, EventArgs e)
        {
            DoClose();
        }

        private void ultraButtonCancel_Click(object sender, EventArgs e)
        {
            // Be nice - revert the movement
            if (m_accumulatedOffset != 0)
            {
                // With an offset of 1 this sends -1, one relative move back to where the tip was
                // at Initialize; clearing the count keeps a second Cancel from moving it again.
                m_adjustTipCommand.Y.Value = m_accumulatedOffset*-1;
                CommandService.DoDirectControl(m_adjustTipCommand);
                m_accumulatedOffset = 0;
            }

            DoClose();
        }

        private void ultraButtonUp_Click(object sender, EventArgs e)
        {
            m_adjustTipCommand.Y.Value = 1;
            m_accumulatedOffset++;

            // Execute the command
            CommandService.DoDirectControl(m_adjustTipCommand);
        }

        private void ultraButtonDown_Click(object sender, EventArgs e)
        {
            m_adjustTipCommand.Y.Value = -1;
            m_accumulatedOffset--;

            // Execute the command
            CommandService.DoDirectControl(m_adjustTipCommand);
        }

        #endregion
    }
}
