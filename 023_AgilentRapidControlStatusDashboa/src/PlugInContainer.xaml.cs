/*
 * Hosts one dashboard plug-in in the layout grid and supplies it with placement and resources. A
 * resource dictionary a caller assigns is swapped into this control's merged dictionaries, so the
 * plug-in's markup can resolve its keys. Callers place the control by Row and Col, and assigning
 * Col is what marks the control as laid out. Each container owns its own DeviceOverallState
 * object.
 */
namespace Agilent.RapidControl.StatusDashboard
{
    using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
    using Agilent.Shared.CustomEnterpriseLogging;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PlugInContainer.xaml
    /// </summary>
    public partial class PlugInContainer : UserControl, IModuleLayout
    {
        #region Fields (3) 

        public static readonly DependencyProperty ExternalResourceDictionariesProperty = DependencyProperty.Register("ExternalResourceDictionaries", typeof(ResourceDictionary), typeof(PlugInContainer), new UIPropertyMetadata(null));
        /// <summary>
        /// Defaults to 1 when no weight is set.
        /// </summary>
        public static readonly DependencyProperty ColumnWeightProperty = DependencyProperty.Register("ColumnWeight", typeof(int), typeof(PlugInContainer), new UIPropertyMetadata(1));
        /// <summary>
        /// Created once per container and never replaced; internal code reaches it through the
        /// DeviceOverallState property.
        /// </summary>
        private readonly DeviceOverallState m_deviceOverallState = new DeviceOverallState();

        #endregion Fields 

        #region Constructors (1) 

        public PlugInContainer()
        {
            m_isLayouted = false;
            InitializeComponent();
        }

        #endregion Constructors 

        #region Properties (6) 

        public ResourceDictionary ExternalResourceDictionaries
        {
            get { return (ResourceDictionary)GetValue(ExternalResourceDictionariesProperty); }
            set { SetValue(ExternalResourceDictionariesProperty, value); }
        }

        internal DeviceOverallState DeviceOverallState
        {
            get { return m_deviceOverallState; }
        }

        public int ColumnWeight
        {
            get { return (int)GetValue(ColumnWeightProperty); }
            set { SetValue(ColumnWeightProperty, value); }
        }

        public int Row { get; set; }

        public int Col 
        {
            get { return m_col; }
            set 
            {
                // Any Col assignment, even of 0 or the current value, sets IsLayouted; assigning
                // Row does not.
                m_isLayouted = true;
                m_col = value; 
            }
        }

        /// <summary>
        /// Never reset: false from construction until the first Col assignment, true afterwards.
        /// </summary>
        public bool IsLayouted
        {
            get { return m_isLayouted; }
        }

        #endregion 

        #region Methods (1) 

        // Protected Methods (1) 

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Only changes to the external dictionary property are handled here; every other
            // property change goes only to the base class.
            if (e.Property == ExternalResourceDictionariesProperty)
            {
                ResourceDictionary res = Resources;
                // Each new value replaces the previous one among the merged dictionaries; a null
                // value only removes the previous one.
                if (e.OldValue is ResourceDictionary)
                    res.MergedDictionaries.Remove((ResourceDictionary)e.OldValue);
                if (ExternalResourceDictionaries != null)
                    res.MergedDictionaries.Add(ExternalResourceDictionaries);
            }
        }

        #endregion 

        private int m_col;

        private bool m_isLayouted;
    }
}
