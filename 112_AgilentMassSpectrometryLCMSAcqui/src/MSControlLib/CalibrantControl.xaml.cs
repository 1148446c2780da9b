/*
 * A WPF user control for the calibrant valve that carries a normal control template, a grayed
 * control template and the current CDSValveState, all as registered dependency properties so
 * markup can set, bind or style them. The code-behind holds no logic of its own: each CLR property
 * is a plain wrapper over GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;
using AGTQQQSHAREDTYPESLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MSControlLib
{
    public partial class CalibrantControl : UserControl
    {
        #region -- Dependency properties --
        /// <summary>
        /// Both template properties default to null, so neither template is available from these
        /// properties until markup or code sets it.
        /// </summary>
        public static readonly DependencyProperty CalibrantControlTemplateProperty =
            DependencyProperty.Register("CalibrantControlTemplate", typeof(ControlTemplate), typeof(CalibrantControl), new UIPropertyMetadata(null));

        public static readonly DependencyProperty CalibrantGrayedControlTemplateProperty =
            DependencyProperty.Register("CalibrantGrayedControlTemplate", typeof(ControlTemplate), typeof(CalibrantControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Defaults to CDS_INLET_LC when nothing sets or binds the state.
        /// </summary>
        public static readonly DependencyProperty CalibrantStateProperty =
            DependencyProperty.Register("CalibrantState", typeof(CDSValveState), typeof(CalibrantControl), new UIPropertyMetadata(CDSValveState.CDS_INLET_LC));
        #endregion

        #region -- Constructor --
        public CalibrantControl()
        {
            InitializeComponent();
        }
        #endregion

        #region -- Properties --
        /// <summary>
        /// Calibrant  control template property
        /// </summary>
        public ControlTemplate CalibrantControlTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(CalibrantControlTemplateProperty);
            }
            set
            {
                SetValue(CalibrantControlTemplateProperty, value);
            }
        }

        /// <summary>
        /// Calibrant grayed control template property
        /// </summary>
        public ControlTemplate CalibrantGrayedControlTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(CalibrantGrayedControlTemplateProperty);
            }
            set
            {
                SetValue(CalibrantGrayedControlTemplateProperty, value);
            }
        }

        /// <summary>
        /// Calibrant state property
        /// </summary>
        public CDSValveState CalibrantState
        {
            get
            {
                // The cast holds because registration fixes the type to CDSValveState, and the
                // property system refuses values of any other type.
                return (CDSValveState)GetValue(CalibrantStateProperty);
            }
            set
            {
                // Keep this setter to SetValue alone: bindings, styles and animations write
                // through the property system without calling it, so added logic here would be
                // skipped.
                SetValue(CalibrantStateProperty, value);
            }
        }
        #endregion
    }
}
