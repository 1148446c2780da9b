/*
 * A WPF user control for the collision gas that exposes a normal template, a grayed template and a
 * ControlState as dependency properties, letting markup bind or style them. Its CLR properties
 * only forward to GetValue and SetValue, and the constructor just loads the companion XAML.
 */
using System.Windows;
using System.Windows.Controls;
using AGTQQQSHAREDTYPESLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MSControlLib
{
    public partial class CollisionGasControl : UserControl
    {
        #region -- Dependency properties --
        /// <summary>
        /// Null until set; this class supplies no fallback template.
        /// </summary>
        public static readonly DependencyProperty CollisionGasControlTemplateProperty =
            DependencyProperty.Register("CollisionGasControlTemplate", typeof(ControlTemplate), typeof(CollisionGasControl), new UIPropertyMetadata(null));

        public static readonly DependencyProperty CollisionGasGrayedControlTemplateProperty =
            DependencyProperty.Register("CollisionGasGrayedControlTemplate", typeof(ControlTemplate), typeof(CollisionGasControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Starts at ControlState.Ready when no value is set or bound.
        /// </summary>
        public static readonly DependencyProperty CollisionGasStateProperty =
            DependencyProperty.Register("CollisionGasState", typeof(ControlState), typeof(CollisionGasControl), new UIPropertyMetadata(ControlState.Ready));
        #endregion

        #region -- Constructor --
        public CollisionGasControl()
        {
            // Must run before anything named in the markup is accessed, since it creates those
            // elements.
            InitializeComponent();
        }
        #endregion

        #region -- Properties --
        public ControlTemplate CollisionGasControlTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(CollisionGasControlTemplateProperty);
            }
            set
            {
                SetValue(CollisionGasControlTemplateProperty, value);
            }
        }

        public ControlTemplate CollisionGasGrayedControlTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(CollisionGasGrayedControlTemplateProperty);
            }
            set
            {
                SetValue(CollisionGasGrayedControlTemplateProperty, value);
            }
        }

        public ControlState CollisionGasState
        {
            get
            {
                return (ControlState)GetValue(CollisionGasStateProperty);
            }
            set
            {
                // Bindings and styles bypass this setter, so any extra logic would belong in
                // property metadata callbacks rather than here.
                SetValue(CollisionGasStateProperty, value);
            }
        }
        #endregion
    }
}
