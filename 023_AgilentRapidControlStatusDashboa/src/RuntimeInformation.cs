/*
 * Bindable value objects describing one device's progress: elapsed time, time to complete with its
 * mode, run state, state text, tooltip and unit. The base class holds storage, formatting and
 * change propagation, so setting a raw property also raises changes for the display properties
 * derived from it. RuntimeInformation is built from runtime or post-time events, formats with two
 * decimals and derives StateText and ToolTip from the state and device name. ActionInformation is
 * built from action events, formats whole numbers and takes its texts from the event. CopyFrom and
 * Reset let one instance be refreshed in place.
 */
using System;
using System.ComponentModel;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Agilent.RapidControl.StatusDashboard
{
    public abstract class RuntimeInformationBase : ViewModelBase
    {
        private string m_deviceName = String.Empty;
        private double m_elapsedTime;
        private double m_completeTime;
        /// <summary>
        /// The default mode counts as valid, so a fresh instance shows numeric times and its unit.
        /// </summary>
        private Agilent.RapidControl.UI.PlugInProviderInterfaces.TimeToCompleteModeEnum m_completeTimeMode = TimeToCompleteModeEnum.TimeToCompleteValueValid;
        private Agilent.RapidControl.UI.PlugInProviderInterfaces.RuntimeStateEnum m_runtimeState = RuntimeStateEnum.RuntimeStateIdle;
        private string m_stateText = String.Empty;
        private string m_toolTip = String.Empty;
        private string m_unit = String.Empty;

        protected RuntimeInformationBase()
        {
        }

        protected abstract string ElapsedTimeFormatString { get; }
        protected abstract string CompleteTimeFormatString { get; }

        /// <summary>
        /// Leaves DeviceName untouched, and for ActionInformation also Description.
        /// </summary>
        public void Reset()
        {
            ElapsedTime = 0;
            CompleteTime = 0;
            CompleteTimeMode = TimeToCompleteModeEnum.TimeToCompleteValueValid;
            RuntimeState =  RuntimeStateEnum.RuntimeStateIdle;
            RuntimeUnit = String.Empty;
            StateText = String.Empty;
            ToolTip = String.Empty;
        }

        /// <summary>
        /// Copies only base members, so Description is not carried over. StateText and ToolTip are
        /// copied after DeviceName and RuntimeState: on a RuntimeInformation target those two
        /// changes derive new texts, and the later copies make the source's texts win.
        /// </summary>
        public void CopyFrom(RuntimeInformationBase source)
        {
            DeviceName = source.DeviceName;
            CompleteTimeMode = source.CompleteTimeMode;
            ElapsedTime = source.ElapsedTime;
            CompleteTime = source.CompleteTime;
            RuntimeState = source.RuntimeState;
            
            StateText = source.StateText;
            ToolTip = source.ToolTip;
            RuntimeUnit = source.RuntimeUnit;
        }

        public string DeviceName
        {
            get { return m_deviceName; }
            protected set { SetProperty(ref m_deviceName, value, () => DeviceName); }
        }

        public double ElapsedTime
        {
            get { return m_elapsedTime; }
            set { SetProperty(ref m_elapsedTime, value, () => ElapsedTime); }
        }

        /// <summary>
        /// Recomputed on every read; ElapsedTime changes also raise this name so bindings refresh.
        /// </summary>
        public string ElapsedTimeDisplayValue
        {
            get { return FormatValue.Format(ElapsedTimeFormatString, ElapsedTime); }
        }

        public double CompleteTime
        {
            get { return m_completeTime; }
            set { SetProperty(ref m_completeTime, value, () => CompleteTime); }
        }

        public TimeToCompleteModeEnum CompleteTimeMode
        {
            get { return m_completeTimeMode; }
            set
            {
                if (m_completeTimeMode == value)
                    return;

                m_completeTimeMode = value;
                OnPropertyChanged("CompleteTimeMode");
            }
        }

        /// <summary>
        /// When the mode is not valid, the numeric value is ignored and the resInfintiy resource
        /// string is returned.
        /// </summary>
        public string CompleteTimeDisplayValue
        {
            get
            {
                if (CompleteTimeMode == TimeToCompleteModeEnum.TimeToCompleteValueValid)
                {
                    return FormatValue.Format(CompleteTimeFormatString, CompleteTime);
                }
                else
                {
                    return Resources.Resources.resInfintiy;
                }
            }
        }

        /// <summary>
        /// Internal; a change also raises StateText through OnPropertyChanged.
        /// </summary>
        internal RuntimeStateEnum RuntimeState
        {
            get { return m_runtimeState; }
            set
            {
                if (m_runtimeState == value)
                    return;

                m_runtimeState = value;
                OnPropertyChanged("RuntimeState");
            }
        }

        public string RuntimeUnit
        {
            // The unit is returned only while the mode is valid, which is why a mode change also
            // raises RuntimeUnit.
            get { return CompleteTimeMode == TimeToCompleteModeEnum.TimeToCompleteValueValid ? m_unit : String.Empty; }
            set { SetProperty(ref m_unit, value, () => RuntimeUnit); }
        }

        public string StateText
        {
            get { return m_stateText; }
            set { SetProperty(ref m_stateText, value, () => StateText); }
        }

        public string ToolTip
        {
            // An empty stored tooltip is returned as null, so a binding gets null instead of an
            // empty string.
            get { return m_toolTip == String.Empty ? null : m_toolTip; }
            set { SetProperty(ref m_toolTip, value, () => ToolTip); }
        }
        
        /// <summary>
        /// Chains notifications for derived display properties; each raised name re-enters this
        /// method, but none of the chained names maps any further.
        /// </summary>
        protected override void OnPropertyChanged(string name)
        {
            base.OnPropertyChanged(name);

            switch (name)
            {
                case "RuntimeState":
                    OnPropertyChanged("StateText");
                    break;
                case "CompleteTime":
                    OnPropertyChanged("CompleteTimeDisplayValue");
                    break;
                case "CompleteTimeMode":
                    OnPropertyChanged("CompleteTimeDisplayValue");
                    OnPropertyChanged("RuntimeUnit");
                    break;
                case "ElapsedTime":
                    OnPropertyChanged("ElapsedTimeDisplayValue");
                    break;
            }
        }
    }

    public class RuntimeInformation : RuntimeInformationBase
    {
        /// <summary>
        /// Readonly: only the event constructor can set it, so parameterless instances always count
        /// as normal runtime.
        /// </summary>
        private readonly bool m_isPostRuntimeInformation;

        public RuntimeInformation()
        {
        }
        
        internal RuntimeInformation(RuntimeChangedEventArgs changedEventArgs)
        {
            //This will fail if this constructor is invoked with any derived type
            //beside PosttimeChangedEventArgs and representing the normal runtime.
            if (changedEventArgs is PosttimeChangedEventArgs)
            {
                // Must be set before RuntimeState is assigned below, because that setter raises
                // OnPropertyChanged and the override reads this flag to choose the state text.
                m_isPostRuntimeInformation = true;
            }
            
            DeviceName = changedEventArgs.DeviceName;
            ElapsedTime = changedEventArgs.ElapsedTime;
            CompleteTime = changedEventArgs.TimeToComplete;
            CompleteTimeMode = changedEventArgs.TimeToCompleteMode;
            RuntimeState = changedEventArgs.RuntimeState;
            // Runtime values carry the minutes unit.
            RuntimeUnit = Resources.Resources.resMinutes;
        }

        /// <summary>
        /// Standard fixed-point format string with two decimals, used for both runtime times.
        /// </summary>
        protected override string CompleteTimeFormatString
        {
            get { return "f2"; }
        }

        protected override string ElapsedTimeFormatString
        {
            get { return "f2"; }
        }


        /// <summary>
        /// A RuntimeState change sets StateText via GetStateText, and a DeviceName change rebuilds
        /// ToolTip as a runtime or post-runtime prefix followed by the device name.
        /// </summary>
        protected override void OnPropertyChanged(string name)
        {
            base.OnPropertyChanged(name);
            if (name == "RuntimeState")
            {
                StateText = GetStateText();
            }
            if (name == "DeviceName")
            {
                ToolTip = m_isPostRuntimeInformation
                    ? Resources.Resources.resPostRuntime + DeviceName
                    : Resources.Resources.resRuntime + DeviceName;
            }
        }

        /// <summary>
        /// Idle gives an empty text and Run gives a post-run or run text. Any other state throws
        /// ArgumentOutOfRangeException, which surfaces from the RuntimeState setter or from
        /// CopyFrom.
        /// </summary>
        private string GetStateText()
        {
            switch (RuntimeState)
            {
                case RuntimeStateEnum.RuntimeStateIdle:
                    return String.Empty;
                case RuntimeStateEnum.RuntimeStateRun:
                    return m_isPostRuntimeInformation
                        ? Resources.Resources.resPostrun
                        : Resources.Resources.resRun;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    public class ActionInformation : RuntimeInformationBase
    {
        /// <summary>
        /// Only action information carries a description.
        /// </summary>
        private string m_description;

        public ActionInformation()
        {
        }

        /// <summary>
        /// StateText is assigned before RuntimeState, and the base class only raises a StateText
        /// change for RuntimeState, so the event's text is kept; ToolTip repeats the description.
        /// </summary>
        public ActionInformation(ActionChangedEventArgs e) 
        {
            StateText = e.Text;
            Description = e.Description;

            DeviceName = e.DeviceName;
            ElapsedTime = e.ElapsedTime;
            CompleteTime = e.TimeToComplete;
            CompleteTimeMode = e.TimeToCompleteMode;
            RuntimeState = e.RuntimeState;

            ToolTip = e.Description;
            // Action values carry the seconds unit.
            RuntimeUnit = Resources.Resources.resSeconds;
        }

        /// <summary>
        /// Whole-number fixed-point format string for both action times.
        /// </summary>
        protected override string CompleteTimeFormatString
        {
            get { return "f0"; }
        }

        protected override string ElapsedTimeFormatString
        {
            get { return "f0"; }
        }

        public string Description
        {
            get { return m_description; }
            set { SetProperty(ref m_description, value, () => Description); }
        }
    }
}
