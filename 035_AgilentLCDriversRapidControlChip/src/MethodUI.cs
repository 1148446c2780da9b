/*
 * Edits a method object in a WinForms control by binding the controls built in InitializeComponent
 * to it through a set of BindingSource objects. The constructor creates those sources with only a
 * type as their data, so every binding is declared before any real method exists. When the base
 * class reports new configuration, OnConfigChanged sets the timetable's function editors. On the
 * first call it also hands the stop time, post time, external contacts and timetable parts of the
 * method to their user controls. UpdateStringLists then points the sources at the live method and
 * its solvent elements, which makes the bound controls show and edit real values.
 * OnUpdateReadOnlyState switches editing on or off, and Dispose removes every binding before the
 * child components are released.
 */
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverLibrary;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.LCDrivers.RapidControl.UIControls;
using Agilent.Shared.CustomEnterpriseLogging;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;


namespace Agilent.LCDrivers.RapidControl.ChipCube
{
    public partial class MethodUI : LCMethodUIBase
    {
        /// <summary>
        ///     BindingSource used for the method properties
        /// </summary>
        private readonly BindingSource m_bindingSourceMethod;
        /// <summary>
        /// Solvent A and B sources feed the carry-over reduction solvent rows; UpdateStringLists
        /// fills them from the first and second entries of the solvent composition list.
        /// </summary>
        private readonly BindingSource m_bindingSourceSolventA;
        private readonly BindingSource m_bindingSourceSolventB;
        /// <summary>
        /// Chip type and carry-over sources are built on top of m_bindingSourceMethod with a member
        /// name, so they depend on whatever object that parent source currently holds.
        /// </summary>
        private readonly BindingSource m_bindingSourceChipType;
        private readonly BindingSource m_bindingSourceCarryOverReduction;
        /// <summary>
        /// Filled in DeclareBindings with the bound controls; the combo boxes are added more than
        /// once.
        /// </summary>
        private readonly List<Control> m_controls = new List<Control>();

        /// <summary>
        ///     The config business object (not a copy).
        /// </summary>
        protected new ChipCubeConfigBO ConfigBO { get { return (ChipCubeConfigBO)base.ConfigBO; } }

        /// <summary>
        ///     The method business object (not a copy).
        /// </summary>
        protected new ChipCubeMethodBO MethodBO { get { return (ChipCubeMethodBO)base.MethodBO; } }

        /// <summary>
        ///     The status business object (not a copy).
        /// </summary>
        protected new ChipCubeStatusBO StatusBO { get { return (ChipCubeStatusBO)base.StatusBO; } }

        /// <summary>
        ///     Constructor
        /// </summary>
        public MethodUI() : base("G4240A")
        {
            // Inside the process named devenv the whole body is skipped, so no controls are
            // created and every readonly binding source field stays null.
            if (Process.GetCurrentProcess().ProcessName.CompareTo("devenv") != 0)
            {
                // A missing or unreadable style library only gets logged, and construction carries
                // on with default styling.
                try
                {
                    var iSlPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\AgilentLC.isl";
                    StyleManager.Load(iSlPath);
                }
                catch (Exception startupException)
                {
                    //StartUp Failure in Executing Assembly
                    CustomLogger.AddExceptionLog(startupException);
                }

                // Must run before any line below, because they all use controls that
                // InitializeComponent creates.
                InitializeComponent();

                InitHelp(helpProviderMethodUI, "RC1200ChipCubeEnu.chm", "LC_ChipCube_Method.htm");

                InitTimeTableGroupHeaderNaming(ultraExplorerBar1.Groups["TimeTable"]);
                // Makes the timetable group the one selected when the control first appears.
                ultraExplorerBar1.SelectedGroup = ultraExplorerBar1.Groups["Timetable"];

                // The three top-level sources start with a type rather than an object, which gives
                // them a schema for the bindings before the base class supplies a method.
                m_bindingSourceMethod = CreateBindingSource(typeof(ChipCubeMethod));
                m_bindingSourceSolventA = CreateBindingSource(typeof(SolventCompositionElement));
                m_bindingSourceSolventB = CreateBindingSource(typeof(SolventCompositionElement));
                // These two calls must come after m_bindingSourceMethod is created, because they
                // chain from it.
                m_bindingSourceCarryOverReduction = CreateBindingSource(m_bindingSourceMethod, "CarryOverReduction");
                m_bindingSourceChipType = CreateBindingSource(m_bindingSourceMethod, "ChipType");

                // Runs last because every binding it adds refers to one of the sources created
                // above.
                DeclareBindings();
            }
        }

        /// <summary>
        ///     Must dispose of unneeded references here to prevent memory leaks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Bindings are cleared only on an explicit dispose. They go before components.Dispose
            // so that no binding still points into the method objects when the child controls are
            // torn down.
            if (disposing)
            {
                ClearDataBindings(this);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Clear all data bindings recursively - this ensures deterministic cleanup of all resources after
        ///     the Control is disposed.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            // Walks depth first, so all descendants lose their bindings before the control itself
            // does.
            foreach (Control childControl in control.Controls)
            {
                ClearDataBindings(childControl);
            }
            control.DataBindings.Clear();
        }


        /// <summary>
        ///     Used to declare all data bindings in a central place.
        /// </summary>
        private void DeclareBindings()
        {
            //chipname
            ultraLabelChipId.DataBindings.Add(new Binding("Text", m_bindingSourceChipType, "ChipId", true, DataSourceUpdateMode.Never));
            // Formatting is switched on in every binding here. Mode Never is used for display-only
            // targets such as label text and Enabled or Visible flags, while OnPropertyChanged
            // writes an edited value back to the method as soon as the control's value changes.
            m_controls.Add(ultraLabelChipId);

            //InnerValvePosition
            var configBindingSource = CreateBindingSource(m_bindingSourceMethod, "InnerValvePositionValueStringList");

            // The drop-down list comes from the method's string list for this valve, reached
            // through a chained source. DisplayText is what the user sees, and Value is what gets
            // written into InnerValvePosition.
            ultraComboInnerValvePosition.DataSource = configBindingSource;
            ultraComboInnerValvePosition.DisplayMember = "DisplayText";
            ultraComboInnerValvePosition.ValueMember = "Value";

            ultraComboInnerValvePosition.DataBindings.Add(new Binding("Value", m_bindingSourceMethod, "InnerValvePosition", true, DataSourceUpdateMode.OnPropertyChanged));

            m_controls.Add(ultraComboInnerValvePosition);
            // The first column is stretched to the combo's width and the second column and the
            // headers are hidden, so the drop-down shows a single column.
            ultraComboInnerValvePosition.DisplayLayout.Bands[0].Columns[0].Width = ultraComboInnerValvePosition.Width;
            ultraComboInnerValvePosition.DisplayLayout.Bands[0].Columns[1].Hidden = true;
            ultraComboInnerValvePosition.DisplayLayout.Bands[0].ColHeadersVisible = false;
            m_controls.Add(ultraComboInnerValvePosition);
            // The label and the combo both follow InnerValvePositionSpecified, so they grey out
            // together when the method does not specify that valve.
            ultraLabelInnerValvePosition.DataBindings.Add(new Binding("Enabled", m_bindingSourceMethod, "InnerValvePositionSpecified", true,
                                                   DataSourceUpdateMode.Never));
            ultraComboInnerValvePosition.DataBindings.Add(new Binding("Enabled", m_bindingSourceMethod, "InnerValvePositionSpecified", true,
                                                    DataSourceUpdateMode.Never));
            m_controls.Add(ultraLabelInnerValvePosition);

            //OuterValvePosition
            var configBindingSource2 = CreateBindingSource(m_bindingSourceMethod, "OuterValvePositionValueStringList");

            // The outer valve uses the same pattern as the inner valve, with its own list, its
            // value property and its Specified flag.
            ultraComboOuterValvePosition.DataSource = configBindingSource2;
            ultraComboOuterValvePosition.DisplayMember = "DisplayText";
            ultraComboOuterValvePosition.ValueMember = "Value";

            ultraComboOuterValvePosition.DataBindings.Add(new Binding("Value", m_bindingSourceMethod, "OuterValvePosition", true, DataSourceUpdateMode.OnPropertyChanged));

            m_controls.Add(ultraComboOuterValvePosition);
            ultraComboOuterValvePosition.DisplayLayout.Bands[0].Columns[0].Width = ultraComboOuterValvePosition.Width;
            ultraComboOuterValvePosition.DisplayLayout.Bands[0].Columns[1].Hidden = true;
            ultraComboOuterValvePosition.DisplayLayout.Bands[0].ColHeadersVisible = false;
            m_controls.Add(ultraComboOuterValvePosition);
            ultraLabelOuterValvePosition.DataBindings.Add(new Binding("Enabled", m_bindingSourceMethod, "OuterValvePositionSpecified", true,
                                                   DataSourceUpdateMode.Never));
            ultraComboOuterValvePosition.DataBindings.Add(new Binding("Enabled", m_bindingSourceMethod, "OuterValvePositionSpecified", true,
                                                    DataSourceUpdateMode.Never));

            m_controls.Add(ultraComboOuterValvePosition);


            //SampleFlushVolume
            tallalorNumericEditorSampleFlushVolume.DataBindings.Add(new Binding("Value", m_bindingSourceMethod, "SampleFlushVolume", true, DataSourceUpdateMode.OnPropertyChanged));
            // The unit text and the input mask come from the method as well, so the editor's
            // allowed format follows whatever the method reports for SampleFlushVolume.
            ultraLabelSampleFlushVolumeUnit.DataBindings.Add(new Binding("Text", m_bindingSourceMethod, "SampleFlushVolume_Unit", true, DataSourceUpdateMode.Never));
            tallalorNumericEditorSampleFlushVolume.DataBindings.Add(new Binding("MaskInput", m_bindingSourceMethod, "SampleFlushVolume_InputMask", true, DataSourceUpdateMode.Never));

            //UseGradientDelayReduction
            ultraCheckEditorUseGradientDelayReduction.DataBindings.Add(new Binding("Checked", m_bindingSourceMethod, "UseGradientDelayReduction", true, DataSourceUpdateMode.OnPropertyChanged));
            // The checked state is written straight back to UseGradientDelayReduction.
            m_controls.Add(ultraCheckEditorUseGradientDelayReduction);

            //CarryOverReduction
            ultraGroupBoxCarryOverReduction.DataBindings.Add(new Binding("Enabled", m_bindingSourceMethod, "CarryOverReductionSpecified", true,
                                                      DataSourceUpdateMode.Never));

            // From here on, carry-over controls bind to the chained carry-over source rather than
            // the method. The group box itself follows CarryOverReductionSpecified, and in
            // WinForms a child of a disabled parent is also disabled. So these controls can be
            // used only when that flag and the carry-over Enabled flag are both true.
            ultraCheckEditorEnableCarryOverReduction.DataBindings.Add(new Binding("Checked", m_bindingSourceCarryOverReduction, "Enabled", true, DataSourceUpdateMode.OnPropertyChanged));
            m_controls.Add(ultraCheckEditorEnableCarryOverReduction);

            // Every dependent control's Enabled property follows the carry-over Enabled flag, so
            // unchecking the box above greys out the wash cycles, the solvent groups and the time
            // display.
            ultraLabelNumberOfWashCycles.DataBindings.Add(new Binding("Enabled", m_bindingSourceCarryOverReduction, "Enabled", true,
                                                DataSourceUpdateMode.Never));
            m_controls.Add(ultraLabelNumberOfWashCycles);

            ultraGroupBoxSolventA.DataBindings.Add(new Binding("Enabled", m_bindingSourceCarryOverReduction, "Enabled", true,
                                                DataSourceUpdateMode.Never));

            ultraGroupBoxSolventB.DataBindings.Add(new Binding("Enabled", m_bindingSourceCarryOverReduction, "Enabled", true,
                                                DataSourceUpdateMode.Never));
            m_controls.Add(ultraGroupBoxSolventB);

            ultraLabelCarryOverReductionTimeValue.DataBindings.Add(new Binding("Enabled", m_bindingSourceCarryOverReduction, "Enabled", true,
                                                DataSourceUpdateMode.Never));
            m_controls.Add(ultraLabelCarryOverReductionTimeValue);

            ultraLabelCarryOverReductionTimeText.DataBindings.Add(new Binding("Enabled", m_bindingSourceCarryOverReduction, "Enabled", true,
                                                DataSourceUpdateMode.Never));
            m_controls.Add(ultraLabelCarryOverReductionTimeText);

            // The wash cycle count is written back on every change, and its editor gets the same
            // Enabled dependency as the other carry-over controls.
            ultraNumericEditorWashCycles.DataBindings.Add(new Binding("Value", m_bindingSourceCarryOverReduction, "NumberOfWashCycles", true,
                                                DataSourceUpdateMode.OnPropertyChanged));
            ultraNumericEditorWashCycles.DataBindings.Add(new Binding("Enabled", m_bindingSourceCarryOverReduction, "Enabled", true,
                                                    DataSourceUpdateMode.Never));
            m_controls.Add(ultraNumericEditorWashCycles);

            // The time labels are also hidden, not just greyed out, while carry-over reduction is
            // off.
            ultraLabelCarryOverReductionTimeValue.DataBindings.Add(new Binding("Visible", m_bindingSourceCarryOverReduction, "Enabled", true,
                                                    DataSourceUpdateMode.Never));
            ultraLabelCarryOverReductionTimeText.DataBindings.Add(new Binding("Visible", m_bindingSourceCarryOverReduction, "Enabled", true,
                                                    DataSourceUpdateMode.Never));


            // The label shows CarryOverReductionTimeDisplay as it is, with no unit label or
            // formatting added here.
            ultraLabelCarryOverReductionTimeValue.DataBindings.Add(new Binding("Text", m_bindingSourceCarryOverReduction, "CarryOverReductionTimeDisplay", true,
                                                DataSourceUpdateMode.Never));



            // Solvent A's percentage is display only, while solvent B's, further down, is an
            // editable numeric field.
            ultraLabelSolventAPercentage.DataBindings.Add(new Binding("Text", m_bindingSourceSolventA, "Percentage", true,
                                                    DataSourceUpdateMode.Never));
            m_controls.Add(ultraLabelSolventAPercentage);

            // Both option sets fill their choices from the same static call on
            // MethodCarryOverReduction, and each writes its choice back to SelectedSolventChannel
            // on its own solvent element.
            ultraOptionSetChannelA.DataSource = MethodCarryOverReduction.GetSelectedSolventChannelEnumStringList();
            ultraOptionSetChannelA.DisplayMember = "DisplayText";
            ultraOptionSetChannelA.ValueMember = "Value";
            ultraOptionSetChannelA.DataBindings.Add(new Binding("Value", m_bindingSourceSolventA, "SelectedSolventChannel", true, DataSourceUpdateMode.OnPropertyChanged));
            m_controls.Add(ultraOptionSetChannelA);

            // Solvent B gets its value, its Enabled state and its input mask from two different
            // sources: the percentage and mask from the solvent element, and Enabled from the
            // carry-over object.
            tallalorNumericEditorSolventBPercentage.DataBindings.Add(new Binding("Value", m_bindingSourceSolventB, "Percentage", true, DataSourceUpdateMode.OnPropertyChanged));

            tallalorNumericEditorSolventBPercentage.DataBindings.Add(new Binding("Enabled", m_bindingSourceCarryOverReduction, "Enabled", true,
                                                                DataSourceUpdateMode.Never));
            tallalorNumericEditorSolventBPercentage.DataBindings.Add(new Binding("MaskInput", m_bindingSourceSolventB, "Percentage_InputMask", true,
                                                        DataSourceUpdateMode.Never));
            m_controls.Add(tallalorNumericEditorSolventBPercentage);

            ultraOptionSetChannelB.DataSource = MethodCarryOverReduction.GetSelectedSolventChannelEnumStringList();
            ultraOptionSetChannelB.DisplayMember = "DisplayText";
            ultraOptionSetChannelB.ValueMember = "Value";
            ultraOptionSetChannelB.DataBindings.Add(new Binding("Value", m_bindingSourceSolventB, "SelectedSolventChannel", true, DataSourceUpdateMode.OnPropertyChanged));
            m_controls.Add(ultraOptionSetChannelB);

        }

        /// <summary>
        /// Each source is first set back to its type. The assignments that follow are then a real
        /// change of data source, so the bound controls read their values again even if the same
        /// objects are assigned once more.
        /// </summary>
        private void UpdateStringLists()
        {
            m_bindingSourceMethod.DataSource = typeof(ChipCubeMethod);
            m_bindingSourceSolventA.DataSource = typeof(SolventCompositionElement);
            m_bindingSourceSolventB.DataSource = typeof(SolventCompositionElement);

            // With two or more entries, A takes index 0 and B index 1. With exactly one entry,
            // only A gets data and B keeps its type-only source. With none, both stay type-only.
            if (MethodBO.Method.CarryOverReduction.SolventComposition.Count > 1)
            {
                m_bindingSourceSolventB.DataSource = MethodBO.Method.CarryOverReduction.SolventComposition[1];
                m_bindingSourceSolventA.DataSource = MethodBO.Method.CarryOverReduction.SolventComposition[0];
            }
            else if (MethodBO.Method.CarryOverReduction.SolventComposition.Count > 0)
            {
                m_bindingSourceSolventA.DataSource = MethodBO.Method.CarryOverReduction.SolventComposition[0];
            }

            // The method is assigned last, and the chained chip type and carry-over sources follow
            // it from here.
            m_bindingSourceMethod.DataSource = MethodBO.Method;
        }

        /// <summary>
        ///     Called by the base class whenever new configuration settings are available.
        /// </summary>
        /// <param name="firstSetConfigSettings">True if this is the first time that this method has been called for this object.</param>
        protected override void OnConfigChanged(bool firstSetConfigSettings)
        {
            // The base class runs first, so ConfigBO and MethodBO hold the new settings before
            // anything below reads them.
            base.OnConfigChanged(firstSetConfigSettings);

            // Editors are rebuilt on every config change because the mapping list comes from the
            // current configuration.
            UpdateFunctionMappings();                                  

            // Everything in this branch runs only on the first call, so later config changes leave
            // the caption, the group visibility and the sub-control data as they were.
            if (firstSetConfigSettings)
            {
                // The caption is built from the resource format string with the device's display
                // name and module type.
                ultraLabelDevice.Text = string.Format(Resources.DriverResources.String_DeviceCaption, ConfigBO.Config.DisplayName, ConfigBO.Config.ModuleDisplayType);
                CommonBaseControl.UpdateRightAlignedText(ultraLabelDevice);

                // The external contacts group is shown only when the configuration reports the
                // board as installed.
                if (ConfigBO.Config.IsExternalContactsBoardInstalled)
                {
                    ultraExplorerBar1.Groups["ExternalContacts"].Visible = true;
                }
                else
                {
                    ultraExplorerBar1.Groups["ExternalContacts"].Visible = false;
                }

                stopTimeUserCtrl.SetData(MethodBO.Method.StopTime);

                postTimeUserCtrl.SetData(MethodBO.Method.PostTime);

                // The same board check guards the data hand-off, so without the board the external
                // contacts control never receives method data.
                if (ConfigBO.Config.IsExternalContactsBoardInstalled)
                {
                    externalContacts1.SetData(MethodBO.Method.ExtContacts);
                }

                // UpdateStringLists, called just after, sets the type back and assigns the method
                // again.
                m_bindingSourceMethod.DataSource = MethodBO.Method;
                timeTableUserCtrl1.SetData(MethodBO.Method.Timetable);
            }

            // Called on every config change, so the solvent sources always match the current
            // carry-over composition list.
            UpdateStringLists();
        }

        private void UpdateFunctionMappings()
        {
            // Each mapping gets an editor control type picked by its function type: inner valve,
            // outer valve or external contacts. Any other function type gets a null editor.
            var functionMappings = ChipCubeMethod.GetFunctionMappings(ConfigBO.Config);

            foreach (var timetableFunctionMapping in functionMappings)
            {
                if (timetableFunctionMapping.FunctionType == typeof(ChangeInnerValvePositionType))
                {
                    timetableFunctionMapping.FunctionEditor = typeof(TTChangeInnerValvePositionControl);
                }
                else if (timetableFunctionMapping.FunctionType == typeof(ChangeOuterValvePositionType))
                {
                    timetableFunctionMapping.FunctionEditor = typeof(TTChangeOuterValvePositionControl);
                }
                else if (timetableFunctionMapping.FunctionType == typeof(ChangeExternalContacts))
                {
                    timetableFunctionMapping.FunctionEditor = typeof(TTExternalContacts);
                }
                else
                {
                    timetableFunctionMapping.FunctionEditor = null;
                }
            }
            // The finished list goes to the timetable control after all the editors are set.
            timeTableUserCtrl1.SetFunctionList(functionMappings);
        }

        /// <summary>
        ///     Returns the BOService in the driver derived classes.
        /// </summary>
        override protected IBOService BOService
        {
            get
            {
                // Gives the base class the driver's shared business object service.
                return Services.Service;
            }
        }

        /// <summary>
        /// The base class updates its own state first, and this control then toggles its
        /// containers.
        /// </summary>
        protected override void OnUpdateReadOnlyState()
        {
            base.OnUpdateReadOnlyState();

            // Because a child's Enabled depends on its parent, disabling the general group box and
            // each explorer-bar group's container locks every editor inside them. The device panel
            // is left alone.
            if (ReadOnly)
            {
                ultraGroupBoxGeneral.Enabled = false;
                foreach (UltraExplorerBarGroup group in ultraExplorerBar1.Groups)
                {
                    group.Container.Enabled = false;
                }
            }
            else
            {
                // Leaving read-only mode enables the same containers again. Inner controls still
                // follow their own bindings, for example the carry-over flags.
                ultraGroupBoxGeneral.Enabled = true;
                foreach (UltraExplorerBarGroup group in ultraExplorerBar1.Groups)
                {
                    group.Container.Enabled = true;
                }
            }
        }
    }
}
