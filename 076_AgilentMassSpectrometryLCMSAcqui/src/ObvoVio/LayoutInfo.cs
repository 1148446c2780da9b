using System.Drawing;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.DataSets;
using Infragistics.Win.UltraWinDock;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio
{
    /// <summary>
    /// Layout Information required for docking a pane to dockarea.
    /// </summary>
    public class LayoutInfo
    {
        /// <summary>
        /// GUID of the Pane
        /// </summary>
        private string m_PaneID;

        /// <summary>
        /// Caption of the pane - Language independent string
        /// </summary>
        private string m_PaneCaption;

        /// <summary>
        /// User Control Hosted by the pane.
        /// </summary>
        private Control m_PaneControl;

        /// <summary>
        /// Docking location.
        /// </summary>
        private DockedLocation m_PaneDockedLocation;

        /// <summary>
        /// Image for the caption part.
        /// </summary>
        private Image m_PaneImage;

        /// <summary>
        /// Tool Tip
        /// </summary>
        private string m_ToolTip;

        /// <summary>
        /// PaneID - Gets or Sets
        /// </summary>
        public string PaneID
        {
            // No check is made on the value, so a null or empty ID is stored as given.
            get
            {
                return m_PaneID;
            }
            set
            {
                m_PaneID = value;
            }
        }

        /// <summary>
        /// Pane Caption - Gets or Sets
        /// </summary>
        public string PaneCaption
        {
            get
            {
                return m_PaneCaption;
            }

            set
            {
                m_PaneCaption = value;
            }
        }

        /// <summary>
        /// Pane User Control - Gets or Sets
        /// </summary>
        public Control PaneControl
        {
            get
            {
                return m_PaneControl;
            }
            // The control is stored by reference and is not disposed or re-parented here.
            set
            {
                m_PaneControl = value;
            }
        }

        /// <summary>
        /// Pane Dock Location - Gets or Sets
        /// </summary>
        public DockedLocation PaneDockedLocation
        {
            get
            {
                return m_PaneDockedLocation;
            }
            // The default is the first member of DockedLocation until a location is assigned.
            set
            {
                m_PaneDockedLocation = value;
            }
        }

        /// <summary>
        /// Image for Pane Title Bar
        /// </summary>
        public Image PaneImage
        {
            get
            {
                return m_PaneImage;
            }
            // The image is kept by reference, so disposing it elsewhere also affects the pane
            // title bar.
            set
            {
                m_PaneImage = value;
            }
        }

        /// <summary>
        /// Tool Tip
        /// </summary>
        public string ToolTip
        {
            get
            {
                return m_ToolTip;
            }
            set
            {
                m_ToolTip = value;
            }
        }

    }

    /// <summary>
    /// Pane Description class
    /// </summary>
    internal class PaneInfo
    {
        /// <summary>
        /// Pane GUID
        /// </summary>
        private string m_paneId;

        /// <summary>
        /// Display Name Resource ID
        /// </summary>
        private string m_displayName;

        /// <summary>
        /// Pane Assembly Name
        /// </summary>
        private string m_assembly;

        /// <summary>
        /// Pane Class Name
        /// </summary>
        private string m_className;

        /// <summary>
        /// Dynamic Menu Item Name
        /// </summary>
        private string m_dynamicMenuName;

        /// <summary>
        /// Tooltip
        /// </summary>
        private string m_tooltip;

        #region Internal Properties

        /// <summary>
        /// Pane GUID
        /// </summary>
        internal string PaneId
        {
            // PaneId, Assembly and ClassName have no setters and are fixed by the constructor for
            // the object's lifetime.
            get { return m_paneId; }
        }

        /// <summary>
        /// Display Name Resource ID
        /// </summary>
        internal string DisplayName
        {
            // DisplayName, DynamicMenuName and ToolTip stay writable so they can be changed after
            // construction.
            get { return m_displayName; }
            set { m_displayName = value; }
        }

        /// <summary>
        /// Pane Assembly Name
        /// </summary>
        internal string Assembly
        {
            get { return m_assembly; }
        }

        /// <summary>
        /// Pane Class Name
        /// </summary>
        internal string ClassName
        {
            get { return m_className; }
        }

        /// <summary>
        /// Dynamic Menu Item Name
        /// </summary>
        internal string DynamicMenuName
        {
            // The constructor never sets this, so it stays null until assigned.
            get { return m_dynamicMenuName; }
            set { m_dynamicMenuName = value; }
        }

        /// <summary>
        /// Tool tip
        /// </summary>
        internal string ToolTip
        {
            get { return m_tooltip; }
            set { m_tooltip = value; }
        }

        /// <summary>
        /// Data Row
        /// </summary>
        internal PaneList.PaneRow Row { get; set; }

        #endregion
       
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="paneId">Pane GUID</param>
        /// <param name="displayName">Display Name Resource ID</param>
        /// <param name="assembly">Pane Assembly Name</param>
        /// <param name="className">Pane Class Name</param>
        /// <param name="tooltip">Tool tip</param>
        internal PaneInfo(string paneId, string displayName, string assembly,
            string className, string tooltip)
        {
            // No argument is validated, so null or empty strings are stored as passed.
            m_paneId = paneId;
            m_displayName = displayName;
            m_assembly = assembly;
            m_className = className;
            m_tooltip = tooltip;
        }

        #endregion
    }
}
