/*
 * Reduces a device's connection, error, run and ready flags to one prioritized
 * DeviceOverallStateEnum, and its info lists to one description, then exposes these with a
 * localized text and a brush as dependency properties. The constructors compute the values once.
 * Update merges a further set of flags into the existing values, keeping the more severe state and
 * appending the description, so one instance can aggregate several modules. StatusText and
 * StatusColor are never set directly: they follow StateEnum through OnPropertyChanged and
 * OnStateEnumChanged. CompareTo sorts instances by enum value, then description, then text.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.StatusDashboard.Resources;
using Agilent.RapidControl.StatusDashboard.Dashboard;


namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// Class holding the state of a device depending on the IDeviceStatuses of the device.
    /// Used by the overall device and the module state indicators.
    /// </summary>
    public class DeviceOverallState : DependencyObject, IComparable<DeviceOverallState>
    {
        #region constructors

        #region overall state

        /// <summary>
        /// Starts as Unknown, which shows the Offline text with the dark grey brush.
        /// </summary>
        public DeviceOverallState()
        {
            this.StateEnum = DeviceOverallStateEnum.Unknown;

            // Needed because assigning Unknown over the registered Unknown default is no change
            // and raises no OnPropertyChanged, so StatusText would stay empty and StatusColor
            // null.
            this.OnStateEnumChanged();
        }
        public DeviceOverallState(DeviceOverallStateEnum status)
        {
            // For any status other than Unknown, this assignment already refreshes text and brush
            // through OnPropertyChanged, and the explicit call below repeats it with the same
            // result.
            this.StateEnum = status;

            this.OnStateEnumChanged();
        }
        /// <summary>
        /// Calls OnStateEnumChanged directly, so StatusText and StatusColor are also set when the
        /// merged state equals the default Unknown.
        /// </summary>
        public DeviceOverallState(IRCBasicStates deviceStates, IRCBasicStateInfos deviceStateInfo)
        {
            // deviceStates must not be null; its ConnectionState is read first.
            this.StateEnum = MergeSingleStates(deviceStates);
            this.OnStateEnumChanged();
            // Set after the state. StatusDescription starts as string.Empty, so this replaces it
            // rather than merging.
            this.StatusDescription = MergeSingleDescriptions(deviceStateInfo);
        }

        #endregion

        #endregion

        #region public methods

        /// <summary>
        /// Folds a new reading into the current one instead of replacing it. Example: current Idle
        /// plus a reading that merges to Error gives Error. Current Offline plus Running stays
        /// Offline, because Offline outranks every other state, so Update can never leave Offline.
        /// Descriptions are joined line by line, so passing the same infos twice repeats their
        /// text.
        /// </summary>
        public void Update(IRCBasicStates deviceStates, IRCBasicStateInfos deviceStateInfo)
        {
            DeviceOverallStateEnum newState = MergeSingleStates(deviceStates);
            this.StateEnum = GetResultingState(this.StateEnum, newState);
            string newDescription = MergeSingleDescriptions(deviceStateInfo);
            this.StatusDescription = MergeDescriptions(this.StatusDescription, newDescription);
        }

        /// <summary>
        /// Returns whichever argument ranks higher in the fixed order Offline, Unknown, Error,
        /// Injecting, Running, Postrun, Prerun, NotReady, Standby, Idle. Example: Prerun and
        /// NotReady give Prerun, and Error and Unknown give Unknown. This ranking does not depend
        /// on the enum's numeric values, which CompareTo uses instead.
        /// </summary>
        private static DeviceOverallStateEnum GetResultingState(DeviceOverallStateEnum state1, DeviceOverallStateEnum state2)
        {
            // Equal inputs return unchanged, which also covers equal values that no check below
            // names.
            if (state1 == state2)
            {
                return state1;
            }
            if (state1 == DeviceOverallStateEnum.Offline || state2 == DeviceOverallStateEnum.Offline)
            {
                return DeviceOverallStateEnum.Offline;
            }
            if (state1 == DeviceOverallStateEnum.Unknown || state2 == DeviceOverallStateEnum.Unknown)
            {
                return DeviceOverallStateEnum.Unknown;
            }
            if (state1 == DeviceOverallStateEnum.Error || state2 == DeviceOverallStateEnum.Error)
            {
                return DeviceOverallStateEnum.Error;
            }
            if (state1 == DeviceOverallStateEnum.Injecting || state2 == DeviceOverallStateEnum.Injecting)
            {
                return DeviceOverallStateEnum.Injecting;
            }
            if (state1 == DeviceOverallStateEnum.Running || state2 == DeviceOverallStateEnum.Running)
            {
                return DeviceOverallStateEnum.Running;
            }
            if (state1 == DeviceOverallStateEnum.Postrun || state2 == DeviceOverallStateEnum.Postrun)
            {
                return DeviceOverallStateEnum.Postrun;
            }
            if (state1 == DeviceOverallStateEnum.Prerun || state2 == DeviceOverallStateEnum.Prerun)
            {
                return DeviceOverallStateEnum.Prerun;
            }
            if (state1 == DeviceOverallStateEnum.NotReady || state2 == DeviceOverallStateEnum.NotReady)
            {
                return DeviceOverallStateEnum.NotReady;
            }
            if (state1 == DeviceOverallStateEnum.Standby || state2 == DeviceOverallStateEnum.Standby)
            {
                return DeviceOverallStateEnum.Standby;
            }
            if (state1 == DeviceOverallStateEnum.Idle || state2 == DeviceOverallStateEnum.Idle)
            {
                return DeviceOverallStateEnum.Idle;
            }
            // Reached only when the two differ and neither is one of the values checked above.
            return DeviceOverallStateEnum.Unknown;
        }

        /// <summary>
        /// A null or empty side yields the other side unchanged, so two empty inputs return
        /// description2 as is. Otherwise the result is description1, a line break, then
        /// description2; for example "A" and "B" give "A" on one line and "B" on the next.
        /// </summary>
        private static string MergeDescriptions(string description1, string description2)
        {
            if (string.IsNullOrEmpty(description1))
            {
                return description2;
            }
            if (string.IsNullOrEmpty(description2))
            {
                return description1;
            }
            return string.Format("{0}{1}{2}", description1, Environment.NewLine, description2);
        }

        #endregion

        #region dependency properties

        /// <summary>
        /// Defaults to Unknown. The setter is private, but because the property field is public, a
        /// SetValue call from outside also reaches OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty StateEnumProperty =
            DependencyProperty.Register("StateEnum", typeof(DeviceOverallStateEnum), typeof(DeviceOverallState), new UIPropertyMetadata(DeviceOverallStateEnum.Unknown));
        public DeviceOverallStateEnum StateEnum
        {
            get { return (DeviceOverallStateEnum)GetValue(StateEnumProperty); }
            private set { SetValue(StateEnumProperty, value); }
        }

        public static readonly DependencyProperty StatusTextProperty =
            DependencyProperty.Register("StatusText", typeof(string), typeof(DeviceOverallState), new UIPropertyMetadata(string.Empty));
        public string StatusText
        {
            get { return (string)GetValue(StatusTextProperty); }
            private set { SetValue(StatusTextProperty, value); }
        }

        public static readonly DependencyProperty StatusDescriptionProperty =
            DependencyProperty.Register("StatusDescription", typeof(string), typeof(DeviceOverallState), new UIPropertyMetadata(string.Empty));
        public string StatusDescription
        {
            get { return (string)GetValue(StatusDescriptionProperty); }
            private set { SetValue(StatusDescriptionProperty, value); }
        }

        /// <summary>
        /// No default value is given, so the brush is null until OnStateEnumChanged first runs,
        /// which every constructor forces.
        /// </summary>
        public static readonly DependencyProperty StatusColorProperty =
            DependencyProperty.Register("StatusColor", typeof(Brush), typeof(DeviceOverallState), new UIPropertyMetadata());
        public Brush StatusColor
        {
            get { return (Brush)GetValue(StatusColorProperty); }
            private set { SetValue(StatusColorProperty, value); }
        }

        /// <summary>
        /// Keeps StatusText and StatusColor in step with StateEnum whenever its effective value
        /// changes, whatever set it. Base is called first so normal dependency property handling
        /// runs before the derived values update.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == StateEnumProperty)
            {
                this.OnStateEnumChanged();
            }
        }
        #endregion

        #region protected methods

        private void OnStateEnumChanged()
        {
            // Both derived values are recomputed from the current StateEnum, so repeated calls
            // give the same result.
            this.StatusText = GetDeviceOverallStateEnumString(this.StateEnum);
            this.StatusColor = GetDeviceOverallStateEnumBrush(this.StateEnum);
        }

        #endregion

        #region privat methods

        /// <summary>
        /// Merges one IDeviceStatus, compare: see Requirement 7
        /// </summary>
        /// <param name="deviceStates">Contains the status of a device.</param>
        /// <returns>The prioritized state.</returns>
        public static DeviceOverallStateEnum MergeSingleStates(IRCBasicStates deviceStates)
        {
            //requirement 7.1
            if (deviceStates.ConnectionState != Types.EDeviceConnectionStates.DEVICE_CONNECTION_STATE_CONNECTED)
                return DeviceOverallStateEnum.Offline;
            //requirement 7.2
            if (deviceStates.ErrorState == Types.EDeviceErrorStates.DEVICE_ERROR_STATE_ERROR)
                return DeviceOverallStateEnum.Error;
            //requirement 7.3
            switch (deviceStates.RunState)
            {
                // Active run phases are checked before readiness, so a connected, error-free
                // device that is running reports Running even when it is flagged not ready.
                case Types.EDeviceRunStates.DEVICE_RUN_STATE_INJECTING:
                    return DeviceOverallStateEnum.Injecting;

                case Types.EDeviceRunStates.DEVICE_RUN_STATE_RUNNING:
                    return DeviceOverallStateEnum.Running;

                case Types.EDeviceRunStates.DEVICE_RUN_STATE_POSTRUN:
                    return DeviceOverallStateEnum.Postrun;
            }
            //requirement 7.4
            if (deviceStates.ReadyState == Types.EDeviceReadyStates.DEVICE_READY_STATE_NOT_READY)
                return DeviceOverallStateEnum.NotReady;
            //requirement 7.5
            switch (deviceStates.RunState)
            {
                // Reached only for a connected, error-free device not flagged not ready; an
                // undefined run state then gives Unknown.
                case Types.EDeviceRunStates.DEVICE_RUN_STATE_UNDEFINED:
                    return DeviceOverallStateEnum.Unknown;

                case Types.EDeviceRunStates.DEVICE_RUN_STATE_STANDBY:
                    return DeviceOverallStateEnum.Standby;

                case Types.EDeviceRunStates.DEVICE_RUN_STATE_IDLE:
                    return DeviceOverallStateEnum.Idle;

                // Unlike Running, Prerun is checked after readiness, so a not-ready device in
                // prerun reports NotReady.
                case Types.EDeviceRunStates.DEVICE_RUN_STATE_PRERUN:
                    return DeviceOverallStateEnum.Prerun;
            }
            //requirement 7.6
            return DeviceOverallStateEnum.Unknown;
        }

        /// <summary>
        /// Merges the error, not ready and offline infos of a device into one description.
        /// </summary>
        /// <param name="deviceStateInfo">Contains the state infos of a device.</param>
        /// <returns>The resulting description.</returns>
        private static string MergeSingleDescriptions(IRCBasicStateInfos deviceStateInfo)
        {
            // Counts non-empty entries across all three info lists only to choose between the
            // labelled multi-line format and the bare single text below. Each collection is
            // therefore enumerated twice, once here and once while building.
            int availableConditions = 0;
            foreach (string info in deviceStateInfo.ErrorInfo)
            {
                if (!String.IsNullOrEmpty(info))
                {
                    availableConditions++;
                }
            }
            foreach (string info in deviceStateInfo.NotReadyInfo)
            {
                if (!String.IsNullOrEmpty(info))
                {
                    availableConditions++;
                }
            }
            foreach (string info in deviceStateInfo.OfflineInfo)
            {
                if (!String.IsNullOrEmpty(info))
                {
                    availableConditions++;
                }
            }
            bool moreThanOneConditionAvailable = availableConditions > 1;

            // Stays empty when no list holds a non-empty entry.
            string result = String.Empty;
            if (moreThanOneConditionAvailable)
            {
                // Each non-empty error info is added on its own line.
                foreach (string info in deviceStateInfo.ErrorInfo)
                {
                    if (!String.IsNullOrEmpty(info))
                    {
                        // Every entry is prefixed with its localized condition label; the line
                        // break is left out only for the first entry added.
                        result += String.Format("{0}{1}: {2}", String.IsNullOrEmpty(result) ? String.Empty : Environment.NewLine, Resources.Resources.ErrorCondition, info);
                    }
                }
                foreach (string info in deviceStateInfo.NotReadyInfo)
                {
                    if (!String.IsNullOrEmpty(info))
                    {
                        if (String.IsNullOrEmpty(result))
                        {
                            // Not-ready lines follow all error lines and use the same rule of no
                            // leading break for the first line.
                            result = String.Format("{0}: {1}", Resources.Resources.NotreadyCondition, info);
                        }
                        else
                        {
                            result += String.Format("{2}{0}: {1}", Resources.Resources.NotreadyCondition, info, Environment.NewLine);
                        }
                    }
                }
                // Offline lines come last, after the error and not-ready lines.
                foreach (string info in deviceStateInfo.OfflineInfo)
                {
                    if (!String.IsNullOrEmpty(info))
                    {
                        result += String.Format("{2}{0}: {1}", Resources.Resources.ConnectionCondition, info, Environment.NewLine);
                    }
                }
            }
            else
            {
                // With at most one non-empty entry in total, these loops leave result as that
                // entry without a label, or empty. Example: ErrorInfo holding an empty string and
                // "Pump leak", with the other lists empty, returns just "Pump leak".
                foreach (string info in deviceStateInfo.ErrorInfo)
                {
                    if (!String.IsNullOrEmpty(info))
                    {
                        result = info;
                    }
                }
                foreach (string info in deviceStateInfo.NotReadyInfo)
                {
                    if (!String.IsNullOrEmpty(info))
                    {
                        result = info;
                    }
                }
                foreach (string info in deviceStateInfo.OfflineInfo)
                {
                    if (!String.IsNullOrEmpty(info))
                    {
                        result = info;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return s a localized string for the passed state enum.
        /// </summary>
        /// <param name="moduleState">Enum to be translated.</param>
        /// <returns>The localized string.</returns>
        private static string GetDeviceOverallStateEnumString(DeviceOverallStateEnum moduleState)
        {
            // Unknown, and any value not listed, shares the Offline text, while the brush method
            // gives Unknown its own dark grey.
            switch (moduleState)
            {
                case DeviceOverallStateEnum.Offline:
                    return Resources.Resources.resOffline;
                case DeviceOverallStateEnum.Standby:
                    return Resources.Resources.resStandby;
                case DeviceOverallStateEnum.Error:
                    return Resources.Resources.resError;
                case DeviceOverallStateEnum.NotReady:
                    return Resources.Resources.resNotready;
                case DeviceOverallStateEnum.Prerun:
                    return Resources.Resources.resPrerun;
                case DeviceOverallStateEnum.Running:
                    return Resources.Resources.resRun;
                case DeviceOverallStateEnum.Injecting:
                    return Resources.Resources.resInjecting;
                case DeviceOverallStateEnum.Postrun:
                    return Resources.Resources.resPostrun;
                case DeviceOverallStateEnum.Idle:
                    return Resources.Resources.resIdle;
                case DeviceOverallStateEnum.Unknown:
                    return Resources.Resources.resOffline;
            }
            return Resources.Resources.resOffline;
        }

        /// <summary>
        /// Returns the color for the passed status enum.
        /// </summary>
        /// <param name="moduleState">Enum to be translated.</param>
        /// <returns>The brush.</returns>
        private static Brush GetDeviceOverallStateEnumBrush(DeviceOverallStateEnum moduleState)
        {
            // A new palette is created on each call and read by key, and each cast expects the
            // entry to be a SolidColorBrush. Injecting shares Running's blue and Postrun shares
            // Prerun's purple, so each pair differs only in text.
            AgilentColorPalette palette = new AgilentColorPalette();
            switch (moduleState)
            {
                case DeviceOverallStateEnum.Offline:
                    return (SolidColorBrush)palette["Agilent.SolidColorBrush.Status.Grey"];
                case DeviceOverallStateEnum.Standby:
                    return (SolidColorBrush)palette["Agilent.SolidColorBrush.MediumGrey"];
                case DeviceOverallStateEnum.Error:
                    return (SolidColorBrush)palette["Agilent.SolidColorBrush.Status.Red"];
                case DeviceOverallStateEnum.NotReady:
                    return (SolidColorBrush)palette["Agilent.SolidColorBrush.Status.Yellow"];
                case DeviceOverallStateEnum.Prerun:
                    return (SolidColorBrush)palette["Agilent.SolidColorBrush.Status.Purple"];
                case DeviceOverallStateEnum.Running:
                    return (SolidColorBrush)palette["Agilent.SolidColorBrush.Status.Blue"];
                case DeviceOverallStateEnum.Injecting:
                    return (SolidColorBrush)palette["Agilent.SolidColorBrush.Status.Blue"];
                case DeviceOverallStateEnum.Postrun:
                    return (SolidColorBrush)palette["Agilent.SolidColorBrush.Status.Purple"];
                case DeviceOverallStateEnum.Idle:
                    return (SolidColorBrush)palette["Agilent.SolidColorBrush.Status.Green"];
                case DeviceOverallStateEnum.Unknown:
                    return (SolidColorBrush)palette["Agilent.SolidColorBrush.DarkGrey"];
            }
            // Values not listed get the same grey as Offline.
            return (SolidColorBrush)palette["Agilent.SolidColorBrush.Status.Grey"];
        }

        #endregion

        #region IComparable<DeviceState> Members

        /// <summary>
        /// Enables to compare device overall states.
        /// </summary>
        /// <param name="other">Device state to compare to:</param>
        /// <returns>0 if If the instance and value are equal.
        /// -1 if the value is null.
        /// 1 if the instance is greater than the value.</returns>
        public int CompareTo(DeviceOverallState other)
        {
            // A null other returns -1 from the enum comparison before any property of other is
            // read. The description and text comparisons use string.Compare, which is
            // culture-sensitive and sorts null before any string.
            int result;

            // order of comparison is StateEnum then StatusDescription then StatusText
            result = CompareStateEnumTo(other);

            if (result != 0)
            {
                return result;
            }

            result = string.Compare(StatusDescription, other.StatusDescription);

            if (result != 0)
            {
                return result;
            }

            result = string.Compare(StatusText, other.StatusText);

            return result;
        }

        private int CompareStateEnumTo(DeviceOverallState other)
        {
            if (other == null)
            {
                return -1;
            }

            if (StateEnum == other.StateEnum)
            {
                return 0;
            }

            // Orders by the enum's underlying numeric values, not by the severity ranking in
            // GetResultingState.
            if (StateEnum > other.StateEnum)
            {
                return 1;
            }

            return -1;
        }

        #endregion
    }
}
