using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// Specific implementation of a progress bar to track the progress of a long running operation
    /// on a device.
    /// </summary>
    public class RuntimeProgressBar : ProgressBar, INotifyPropertyChanged
    {
        /// <summary>
        /// Defines the determinate and indeterminate mode for the progress bar
        /// </summary>
        public TimeToCompleteModeEnum RuntimeMode
        {
            // RuntimeMode is a dependency property so it can be bound or styled. Its default is
            // the enum member with value zero.
            get { return (TimeToCompleteModeEnum)GetValue(RuntimeModeProperty); }
            set { SetValue(RuntimeModeProperty, value); }
        }
        public static readonly DependencyProperty RuntimeModeProperty =
            DependencyProperty.Register("RuntimeMode", typeof(TimeToCompleteModeEnum), typeof(RuntimeProgressBar), new UIPropertyMetadata(default(TimeToCompleteModeEnum)));

        /// <summary>
        /// Visibility defaults to Visible, which matches the ProgressBar defaults of Value 0 and
        /// Maximum 100.
        /// </summary>
        private Visibility m_indicatorVisibility;
        /// <summary>
        /// Gets or sets the indicator visibility.
        /// </summary>
        /// <value>The indicator visibility.</value>
        public Visibility IndicatorVisibility
        {
            get
            {
                return m_indicatorVisibility;
            }
            private set
            {
                // This is a plain CLR property that raises INotifyPropertyChanged, so templates
                // must bind to it through RelativeSource or the element, not as a dependency
                // property.
                if (m_indicatorVisibility != value)
                {
                    m_indicatorVisibility = value;
                    OnPropertyChanged("IndicatorVisibility");
                }
            }
        }

        /// <summary>
        /// When property changes, will update all logic.
        /// </summary>
        /// <param name="oldValue">Old number value</param>
        /// <param name="newValue">New number value</param>
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            // Recomputed on Value and Maximum changes only. A Minimum change does not update the
            // indicator.
            IndicatorVisibility = GetIndicatorVisibility();
        }

        /// <summary>
        /// When property changes, will update all logic.
        /// </summary>
        /// <param name="oldMaximum">Old Maximum value</param>
        /// <param name="newMaximum">New Maximum value</param>
        protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
            base.OnMaximumChanged(oldMaximum, newMaximum);
            IndicatorVisibility = GetIndicatorVisibility();
        }

        /// <summary>
        /// Evaluates number values and returns a <see cref="Visibility"/> value according to the
        /// contract.
        /// </summary>
        /// <returns><see cref="Visibility"/> value</returns>
        private Visibility GetIndicatorVisibility()
        {
            // Exact double equality. Value 100 with Maximum 100 hides the indicator; 99.9 keeps it
            // visible. Because ProgressBar clamps Value to Maximum, a value set above the maximum
            // also hides it.
            if (Value == Maximum)
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Base behavior for &lt;see cref="ProgressBar"/&gt; that helps UI info 
        /// display to respect the contract.
        /// </summary>
        /// <param name="propertyName">Property name that changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler first means a listener removed between the check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
