using System.Windows;
using System.Windows.Controls;
using AGTQQQSHAREDTYPESLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MSControlLib
{
    /// <summary>
    /// Interaction logic for LCStreamCtrl.xaml
    /// </summary>
    public partial class LCStreamCtrl : UserControl
    {
        #region Public properties

        #region Dependency properties

        #region WasteControlTemplate

        /// <summary>
        /// Gets or sets the a control's template for Waste state.
        /// </summary>
        public ControlTemplate WasteControlTemplate
        {
            // Template shown for the Waste state. It stays null until set.
            get { return (ControlTemplate)GetValue(WasteControlTemplateProperty); }
            set { SetValue(WasteControlTemplateProperty, value); }
        }

        /// <summary>
        /// Dependency property for a control's template for Waste state.
        /// </summary>
        public static readonly DependencyProperty WasteControlTemplateProperty =
          DependencyProperty.Register("WasteControlTemplate", typeof(ControlTemplate),
              typeof(LCStreamCtrl),
              new UIPropertyMetadata(null));

        #endregion

        #region MSControlTemplate

        /// <summary>
        /// Gets or sets the a control's template for MS state.
        /// </summary>
        public ControlTemplate MSControlTemplate
        {
            // Template shown for the MS state. It stays null until set.
            get { return (ControlTemplate)GetValue(MSControlTemplateProperty); }
            set { SetValue(MSControlTemplateProperty, value); }
        }

        /// <summary>
        /// Dependency property for a control's template for MS state.
        /// </summary>
        public static readonly DependencyProperty MSControlTemplateProperty =
          DependencyProperty.Register("MSControlTemplate", typeof(ControlTemplate),
              typeof(LCStreamCtrl),
              new UIPropertyMetadata(null));

        #endregion

        #region LCStreamState

        /// <summary>
        /// Gets or sets the a control's LC stream state.
        /// </summary>
        public DiverterValveState LCStreamState
        {
            // Defaults to DiverterValveState.MS, so the control shows the MS state until a value
            // is set or bound.
            get { return (DiverterValveState)GetValue(LCStreamStateProperty);  }
            set { SetValue(LCStreamStateProperty, value); }
        }

        /// <summary>
        /// Dependency property for a control's LCStreamState.
        /// </summary>
        public static readonly DependencyProperty LCStreamStateProperty =
          DependencyProperty.Register("LCStreamState", typeof(DiverterValveState),
              typeof(LCStreamCtrl),
              new UIPropertyMetadata(DiverterValveState.MS));

        #endregion

        #endregion

        #endregion

        #region Constructor...

        /// <summary>
        /// LCStreamCtrl constructor
        /// </summary>
        public LCStreamCtrl()
        {
            // Builds the control from LCStreamCtrl.xaml. Templates and state come from the
            // dependency properties above.
            InitializeComponent();
        }

        #endregion

    }
}
