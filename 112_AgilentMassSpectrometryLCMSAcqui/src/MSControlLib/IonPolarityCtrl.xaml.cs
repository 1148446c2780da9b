/*
 * A WPF user control for ion polarity that carries four templates, named for the positive,
 * negative, positive-negative and negative-positive cases, plus the current MSPolarityFlags value,
 * all as dependency properties. Nothing in this code-behind picks a template from the state; it
 * only stores the values so markup or callers can bind to them. Each CLR wrapper forwards straight
 * to GetValue or SetValue.
 */
using System.Windows;
using System.Windows.Controls;
using AGTQQQSHAREDTYPESLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MSControlLib
{
    public partial class IonPolarityCtrl : UserControl
    {
        #region -- Dependency properties --
        /// <summary>
        /// All four template properties share the same shape: type ControlTemplate, default null
        /// and no change callback.
        /// </summary>
        public static readonly DependencyProperty PositiveControlTemplateProperty =
            DependencyProperty.Register("PositiveControlTemplate", typeof(ControlTemplate), typeof(IonPolarityCtrl), new UIPropertyMetadata(null));

        public static readonly DependencyProperty NegativeControlTemplateProperty =
            DependencyProperty.Register("NegativeControlTemplate", typeof(ControlTemplate), typeof(IonPolarityCtrl), new UIPropertyMetadata(null));

        public static readonly DependencyProperty PositiveNegativeControlTemplateProperty =
            DependencyProperty.Register("PositiveNegativeControlTemplate", typeof(ControlTemplate), typeof(IonPolarityCtrl), new UIPropertyMetadata(null));

        public static readonly DependencyProperty NegativePositiveControlTemplateProperty =
            DependencyProperty.Register("NegativePositiveControlTemplate", typeof(ControlTemplate), typeof(IonPolarityCtrl), new UIPropertyMetadata(null));

        /// <summary>
        /// Registered as MSPolarityFlags with MS_POLARITY_POSITIVE as the default; SetValue refuses
        /// values of any other type.
        /// </summary>
        public static readonly DependencyProperty IonPolarityStateProperty =
            DependencyProperty.Register("IonPolarityState", typeof(MSPolarityFlags), typeof(IonPolarityCtrl), new UIPropertyMetadata(MSPolarityFlags.MS_POLARITY_POSITIVE));
        #endregion

        #region -- Constructors ---
        public IonPolarityCtrl()
        {
            // Loads the companion XAML; the registered defaults already apply from construction,
            // before any value is set.
            InitializeComponent();
        }
        #endregion

        #region -- Properties --
        public ControlTemplate PositiveControlTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(PositiveControlTemplateProperty);
            }
            set
            {
                SetValue(PositiveControlTemplateProperty, value);
            }
        }

        public ControlTemplate NegativeControlTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(NegativeControlTemplateProperty);
            }
            set
            {
                SetValue(NegativeControlTemplateProperty, value);
            }
        }

        public ControlTemplate PositiveNegativeControlTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(PositiveNegativeControlTemplateProperty);
            }
            set
            {
                SetValue(PositiveNegativeControlTemplateProperty, value);
            }
        }

        public ControlTemplate NegativePositiveControlTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(NegativePositiveControlTemplateProperty);
            }
            set
            {
                SetValue(NegativePositiveControlTemplateProperty, value);
            }
        }

        public MSPolarityFlags IonPolarityState
        {
            get
            {
                // Returns the local, bound or styled value, or MS_POLARITY_POSITIVE if none is in
                // effect.
                return (MSPolarityFlags)GetValue(IonPolarityStateProperty);
            }
            set
            {
                // Writes a local value through the property system; bindings declared in markup do
                // not pass through this setter.
                SetValue(IonPolarityStateProperty, value);
            }
        }
        #endregion
    }
}
