/*
 * Shows a device status as an LED-style label and exposes that status to UI automation. Dependency
 * properties carry the status object, the LED size, an overall-status flag and a text switch for
 * the markup to bind to. The automation peer gives StateLabel as its class name, answers the
 * read-only Value pattern itself and reports the text of the status color as the value.
 */
namespace Agilent.RapidControl.StatusDashboard
{
    using System;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StateLabel.xaml
    /// </summary>
    public partial class StateLabel : UserControl
    {
        #region Fields (5) 

        /// <summary>
        /// Defaults to null, so a label shows no status until one is bound or set; the CLR wrapper
        /// is internal, but bindings work through the dependency property itself.
        /// </summary>
        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(DeviceOverallState), 
             typeof(StateLabel),
                new UIPropertyMetadata(null));

        /// <summary>
        /// The default LED size is 40 by 12 device-independent units.
        /// </summary>
        public static readonly DependencyProperty LEDWidthProperty = DependencyProperty.Register("LEDWidth", typeof(double), typeof(StateLabel), new UIPropertyMetadata(40D));
        public static readonly DependencyProperty LEDHeightProperty = DependencyProperty.Register("LEDHeight", typeof(double), typeof(StateLabel), new UIPropertyMetadata(12D));

        /// <summary>
        /// Defaults to false; ShowText below defaults to true, so the text shows unless it is
        /// turned off.
        /// </summary>
        public static readonly DependencyProperty IsOverallStatusProperty = DependencyProperty.Register("IsOverallStatus", typeof(bool), typeof(StateLabel), 
                                                                        new UIPropertyMetadata(false));

        public static readonly DependencyProperty ShowTextProperty = DependencyProperty.Register("ShowText", typeof(bool), typeof(StateLabel),
                                                                            new UIPropertyMetadata(true));

        #endregion Fields 

        #region Constructors (1) 

        public StateLabel()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Properties (6) 

        internal DeviceOverallState Status
        {
            get { return (DeviceOverallState)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        public double LEDWidth
        {
            get { return (double)GetValue(LEDWidthProperty); }
            set { SetValue(LEDWidthProperty, value); }
        }

        public double LEDHeight
        {
            get { return (double)GetValue(LEDHeightProperty); }
            set { SetValue(LEDHeightProperty, value); }
        }

        public bool IsOverallStatus
        {
            get { return (bool)GetValue(IsOverallStatusProperty); }
            set { SetValue(IsOverallStatusProperty, value); }
        }

        public bool ShowText
        {
            get { return (bool)GetValue(ShowTextProperty); }
            set { SetValue(ShowTextProperty, value); }
        }

        #endregion Properties 

        #region Methods (1) 

        // Protected Methods (1) 

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Replaces the default peer so automation clients can read the label's status value.
            return new StateLabelControlAutomationPeer(this);
        }

        #endregion Methods 
    }

    public class StateLabelControlAutomationPeer : FrameworkElementAutomationPeer, System.Windows.Automation.Provider.IValueProvider
    {
        #region Constructors (1) 

        public StateLabelControlAutomationPeer(UserControl owner)
            : base(owner)
        { }

        #endregion Constructors 

        #region Properties (1) 

        private StateLabel StateLabelControl
        {
            // Valid because OnCreateAutomationPeer passes a StateLabel as the owner; any other
            // owner would make this cast throw.
            get { return (StateLabel)Owner; }
        }

        #endregion Properties 

        #region Methods (2) 

        // Protected Methods (1) 

        protected override string GetClassNameCore()
        {
            return "StateLabel";
        }

        // Public Methods (1) 

        public override object GetPattern(PatternInterface patternInterface)
        {
            // Answers the Value pattern itself and leaves every other pattern to the base class.
            if (patternInterface == PatternInterface.Value)
                return this;
            return base.GetPattern(patternInterface);
        }

        #endregion 

        #region IValueProvider Members

        public bool IsReadOnly
        {
            get { return true; }
        }

        public void SetValue(string value)
        {
            // Writing through automation is rejected, in line with IsReadOnly returning true.
            throw new InvalidOperationException();
        }

        public string Value
        {
            // Gives the ToString text of the current status color; nothing is cached, so the value
            // follows each change of Status.
            get { return StateLabelControl.Status.StatusColor.ToString(); }
        }

        #endregion
    }
}
