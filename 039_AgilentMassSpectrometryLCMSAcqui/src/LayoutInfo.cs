using System;
using Infragistics.Win.UltraWinDock;
using System.Windows.Forms;
using Infragistics.Win;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane
{
    /// <summary>
    /// Layout info class with a collection of settings like, controlID, caption, contol values, and docked location. 
    /// </summary>
    internal class LayoutInfo
    {
        #region Private Member

        /// <summary>
        /// Member for ControlID.
        /// </summary>
        private string m_ControlID;

        /// <summary>
        /// Member for ControlCaption.
        /// </summary>
        private string m_ControlCaption;

        /// <summary>
        /// Member for SpecControl.
        /// </summary>
        private Control m_SpecControl;

        /// <summary>
        /// Member for PlotDockedLocation.
        /// </summary>
        private DockedLocation m_PlotDockedLocation;

        /// <summary>
        /// String to hold ToolTip info.
        /// </summary>
        private string m_ToolTip;

        #endregion // Private Member

        #region Public Member

        /// <summary>
        /// Get/Set the Group Control ID.
        /// </summary>
        public string ControlIndex
        {
            // Holds the pane key as a string, unlike the plot's int ControlIndex; converting
            // between the two is left to the caller.
            get
            {
                return this.m_ControlID;
            }
            set
            {
                this.m_ControlID = value;
            }
        }

        /// <summary>
        /// Get/Set the Group ControlCaption.
        /// </summary>
        public string ControlCaption
        {
            get
            {
                return this.m_ControlCaption;
            }
            set
            {
                this.m_ControlCaption = value;
            }
        }

        /// <summary>
        /// Get/Set the Group SpecControl.
        /// </summary>
        public Control SpecControl
        {
            // Any Control can go here; AddPane hosts it inside the pane as given and does not
            // check it for null.
            get
            {
                return this.m_SpecControl;
            }
            set
            {
                this.m_SpecControl = value;
            }
        }

        /// <summary>
        /// Get/Set the Group PlotDockedLocation.
        /// </summary>
        public DockedLocation PlotDockedLocation
        {
            // Defaults to the enum's first value until set, so an unset entry still goes to
            // whatever location that value maps to.
            get
            {
                return this.m_PlotDockedLocation;
            }
            set
            {
                this.m_PlotDockedLocation = value;
            }
        }

        /// <summary>
        /// Get/Set the Group ToolTip.
        /// </summary>
        public string ToolTip
        {
            // A null or empty tooltip is passed through unchanged to both tooltips of the pane.
            get
            {
                return this.m_ToolTip;
            }
            set
            {
                this.m_ToolTip = value;
            }
        }

        #endregion // Public Member

    }
}
