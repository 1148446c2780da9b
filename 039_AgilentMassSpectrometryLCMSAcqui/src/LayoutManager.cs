using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane;
using System.ComponentModel;
using Infragistics.Win;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane
{
    /// <summary>
    /// LayoutManager class handles the pane view manager events
    /// </summary>
    internal class LayoutManager
    {
        #region Private Data Member

        /// <summary>
        /// Member variable for Main Wrapper for UltraDockmanger
        /// </summary>
        private Control m_Parent;

        /// <summary>
        /// Ultradockmanger member variable
        /// </summary>
        private UltraDockManager m_UltraDockManager;

        /// <summary>
        /// Member variable for Left Dockable group
        /// </summary>
        private DockAreaPane m_DockAreaPaneLeft;

        /// <summary>
        /// Member variable for Right dockable group
        /// </summary>
        private DockAreaPane m_DockAreaPaneRight;

        /// <summary>
        /// Member variable for Bottom dockable group
        /// </summary>
        private DockAreaPane m_DockAreaPaneBottom;

        /// <summary>
        /// Member variable for Top dockable group
        /// </summary>
        private DockAreaPane m_DockAreaPaneTop;

        /// <summary>
        /// Member variable for Floating dockable group
        /// </summary>
        private DockAreaPane m_DockAreaPaneFloating;
        
        /// <summary>
        /// Member for ShowPinButton
        /// </summary>
        private bool m_ShowPinButon;

        /// <summary>
        /// Member for ShowCloseButton
        /// </summary>
        private bool m_ShowCloseButton;

        /// <summary>
        /// Member for ShowMaximizeButton
        /// </summary>
        private bool m_ShowMaximizeButton;

        /// <summary>
        /// Member for ShowMinimizeButton
        /// </summary>
        private bool m_ShowMinimizeButton;

        /// <summary>
        /// Member for ShowMenuButton
        /// </summary>
        private DefaultableBoolean m_ShowMenuButton;

        #endregion // Private Data Member

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ParentDockManger">Parent Dock Manager</param>
        public LayoutManager(UltraDockManager ParentDockManger)
        {
            try
            {
                TraceMe.Entry(3, "LayoutManager :: LayoutManager()");

                // HostControl is read before anything else, so a null dock manager throws here,
                // and the catch logs and rethrows it.
                this.m_Parent = ParentDockManger.HostControl;
                this.m_UltraDockManager = ParentDockManger;

                /// This is a workaround for a Win Control Bug.
                this.m_UltraDockManager.AnimationEnabled = false;

                //Defines the Dockable group fixed for each location.
                this.m_DockAreaPaneLeft = new DockAreaPane(DockedLocation.DockedLeft);
                // One area per location is made up front and kept for the life of this object, so
                // AddPane always adds to these same five areas and never makes new ones.
                this.m_DockAreaPaneRight = new DockAreaPane(DockedLocation.DockedRight);
                this.m_DockAreaPaneBottom = new DockAreaPane(DockedLocation.DockedBottom);
                this.m_DockAreaPaneTop = new DockAreaPane(DockedLocation.DockedTop);
                this.m_DockAreaPaneFloating = new DockAreaPane(DockedLocation.Floating);

                //
                // workaround for suspended controls, based on size setting
                // 
                m_Parent.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.m_UltraDockManager)).BeginInit();

                // These settings are made between BeginInit and EndInit while the host's layout is
                // suspended, so the dock manager takes them as one batch and does not lay out
                // after each one.
                this.m_UltraDockManager.DragWindowStyle = DragWindowStyle.LayeredWindowWithIndicators;
                this.m_UltraDockManager.LayoutStyle = DockAreaLayoutStyle.FillContainer;
                // Panes start without a pin button; ShowPinButton can turn it back on later.
                this.m_UltraDockManager.ShowPinButton = false;
                this.m_UltraDockManager.WindowStyle = WindowStyle.Office2003;  

                ((System.ComponentModel.ISupportInitialize)(this.m_UltraDockManager)).EndInit();
                // Passing false resumes layout without forcing an immediate pass, so no layout
                // runs before the areas are added below.
                m_Parent.ResumeLayout(false);

                // The areas are added after EndInit, so they join a manager that is already set
                // up; a layout loaded later through LoadLayout can then rearrange these areas and
                // panes.
                this.m_UltraDockManager.DockAreas.AddRange(new DockAreaPane[] { m_DockAreaPaneLeft, 
                                                                                m_DockAreaPaneRight, 
                                                                                m_DockAreaPaneBottom, 
                                                                                m_DockAreaPaneTop, 
                                                                                m_DockAreaPaneFloating});

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception :- " + ex.Message);
                // The rethrow keeps the original stack trace, so callers see the real failure, and
                // the finally block still logs the exit.
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "LayoutManager :: LayoutManager()");
            }
        }

        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Gets the ultra dock manager that hosts the panes.
        /// </summary>
        public UltraDockManager DockManager
        {
            get
            {
                return m_UltraDockManager;
            }
        }

        /// <summary>
        /// This property allow to display a pin button in its dockable panes. 
        /// when the button is pressed it will hide the associated pane. 
        /// The button is a toggle button. It will  dock back the pane when pressed
        /// </summary>
        public bool ShowPinButton
        {
            get
            {
                // The getter reads the dock manager each time and refreshes the field from it, so
                // a change made on the manager directly is still reported; the field itself never
                // decides the value.
                this.m_ShowPinButon = m_UltraDockManager.ShowPinButton;
                return this.m_ShowPinButon;
            }
            set
            {
                this.m_ShowPinButon = value;
                this.m_UltraDockManager.ShowPinButton = this.m_ShowPinButon;
            }
        }

        /// <summary>
        /// This property to enable or disable a close button 
        /// in its dockable panes. Clicking the button will close the pane
        /// </summary>
        public bool ShowCloseButton
        {
            get
            {
                // The field is refreshed from the manager, so the manager's current setting is
                // always what comes back.
                this.m_ShowCloseButton = m_UltraDockManager.ShowCloseButton;
                return this.m_ShowCloseButton;
            }
            set
            {
                this.m_ShowCloseButton = value;
                this.m_UltraDockManager.ShowCloseButton = this.m_ShowCloseButton;
            }
        }

        /// <summary>
        /// This property to enable or disable the maximize button on the pane caption buttons. 
        /// This property also provides a quick way to enable or disable all of the buttons on a pane (if button.display_style supports buttons).
        /// </summary>
        public bool ShowMaximizeButton
        {
            get
            {
                // The manager's setting always wins, because the field is overwritten from it
                // before it is returned.
                this.m_ShowMaximizeButton = m_UltraDockManager.ShowMaximizeButton;
                return this.m_ShowMaximizeButton;
            }
            set
            {
                this.m_ShowMaximizeButton = value;
                this.m_UltraDockManager.ShowMaximizeButton = this.m_ShowMaximizeButton;
            }
        }

        /// <summary>
        /// This property to enable or disable the minimize button on the pane caption buttons. 
        /// This property also provides a quick way to enable or disable all of the buttons on a pane (if button.display_style supports buttons).
        /// </summary>
        public bool ShowMinimizeButton
        {
            get
            {
                // Reads the live value from the manager, so the cached field never goes stale in
                // what this returns.
                this.m_ShowMinimizeButton = m_UltraDockManager.ShowMinimizeButton;
                return this.m_ShowMinimizeButton;
            }
            set
            {
                this.m_ShowMinimizeButton = value;
                this.m_UltraDockManager.ShowMinimizeButton = this.m_ShowMinimizeButton;
            }
        }

        /// <summary>
        /// This property to enable or disable the menu button on the pane caption buttons. 
        /// This property also provides a quick way to enable or disable all of the buttons on a pane (if button.display_style supports buttons).
        /// </summary>
        public DefaultableBoolean ShowMenuButton
        {
            get
            {
                // Unlike the other caption settings this one is a DefaultableBoolean, so Default
                // leaves the choice to the dock manager instead of forcing true or false.
                this.m_ShowMenuButton = m_UltraDockManager.ShowMenuButton;
                return this.m_ShowMenuButton;
            }
            set
            {
                this.m_ShowMenuButton = value;
                this.m_UltraDockManager.ShowMenuButton = this.m_ShowMenuButton;
            }
        }


        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Restores the ultra Dock Manager pane layout
        /// </summary>
        /// <param name="xmlLayout"></param>
        public void LoadLayout(Stream xmlLayout)
        {
            try
            {
                TraceMe.Entry(5, "LayoutManager :: LoadLayout()");

                // The stream is neither rewound nor closed here, so the caller must place it at
                // the start of the XML and dispose of it afterwards.
                m_UltraDockManager.LoadFromXML(xmlLayout);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "LayoutManager :: LoadLayout()");
            }
        }

        /// <summary>
        /// Saves the ultra Dock Manager pane layout
        /// </summary>
        /// <param name="xmlStream"></param>
        public void SaveLayout(Stream xmlStream)
        {
            try
            {
                TraceMe.Entry(5, "LayoutManager :: SaveLayout()");

                // Writes from the stream's current position and leaves the stream open; the caller
                // owns it.
                m_UltraDockManager.SaveAsXML(xmlStream);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "LayoutManager :: SaveLayout()");
            }
        }
        /// <summary>
        /// This function add the pane to its respective dock location.
        /// </summary>
        /// <param name="LayoutDetails">LayoutInfo</param>
        public void AddPane(LayoutInfo LayoutDetails)
        {
            try
            {
                TraceMe.Entry(3, "LayoutManager :: AddPane()");

                // A location with no case adds no pane and raises no error, so the control is
                // silently left out.
                switch (LayoutDetails.PlotDockedLocation)
                {
                    case DockedLocation.DockedLeft:
                        // ControlIndex is used as the pane key, so each pane should get a
                        // different value; the caption and control come straight from
                        // LayoutDetails.
                        DockableControlPane DockLeftPanel = new DockableControlPane(LayoutDetails.ControlIndex,
                                                LayoutDetails.ControlCaption, LayoutDetails.SpecControl);
                        // The pane is added to its area before its settings are applied, so the
                        // settings below act on a pane the manager already holds.
                        this.m_DockAreaPaneLeft.Panes.Add(DockLeftPanel);
                        SetPaneSettings(DockLeftPanel, LayoutDetails);
                        break;
                    case DockedLocation.DockedRight:
                        DockableControlPane DockRightPanel = new DockableControlPane(LayoutDetails.ControlIndex,
                                                LayoutDetails.ControlCaption, LayoutDetails.SpecControl);
                        this.m_DockAreaPaneRight.Panes.Add(DockRightPanel);
                        SetPaneSettings(DockRightPanel, LayoutDetails);
                        break;
                    case DockedLocation.DockedTop:
                        DockableControlPane DockTopPanel = new DockableControlPane(LayoutDetails.ControlIndex,
                                                LayoutDetails.ControlCaption, LayoutDetails.SpecControl);
                        this.m_DockAreaPaneTop.Panes.Add(DockTopPanel);
                        SetPaneSettings(DockTopPanel, LayoutDetails);
                        break;
                    case DockedLocation.DockedBottom:
                        DockableControlPane DockBottomPanel = new DockableControlPane(LayoutDetails.ControlIndex,
                                                LayoutDetails.ControlCaption, LayoutDetails.SpecControl);
                        this.m_DockAreaPaneBottom.Panes.Add(DockBottomPanel);
                        SetPaneSettings(DockBottomPanel, LayoutDetails);
                        break;
                    case DockedLocation.Floating:
                        DockableControlPane DockFloatingPanel = new DockableControlPane(LayoutDetails.ControlIndex,
                                                LayoutDetails.ControlCaption, LayoutDetails.SpecControl);
                        this.m_DockAreaPaneFloating.Panes.Add(DockFloatingPanel);
                        SetPaneSettings(DockFloatingPanel, LayoutDetails);
                        break;
 
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "LayoutManager :: AddPane()");
            }
        }

        /// <summary>
        /// Sets the pane settings based on user selection.
        /// </summary>
        /// <param name="Pane">DockableControlPane</param>
        /// <param name="LayoutDetails">LayoutInfo</param>
        private void SetPaneSettings(DockableControlPane Pane, LayoutInfo LayoutDetails)
        {
            try
            {
                TraceMe.Entry(5, "LayoutManager :: SetPaneSettings()");

                // The same text serves as the caption tooltip and the tab tooltip, so a pane shows
                // one tooltip wherever the user hovers.
                Pane.ToolTipCaption = LayoutDetails.ToolTip;
                Pane.ToolTipTab = LayoutDetails.ToolTip;
                // Close and floating are turned off on each pane, so users can move panes between
                // docked sides but cannot close them or pull them out.
                Pane.Settings.AllowClose                = DefaultableBoolean.False; // Disable the pane close
                Pane.Settings.AllowFloating             = DefaultableBoolean.False; // Disable the pane floating
                Pane.Settings.DoubleClickAction         = PaneDoubleClickAction.None; // Disable the pane double click
                // Hiding the caption also hides the caption buttons, so the Show*Button settings
                // have no visible effect on these panes.
                Pane.Settings.ShowCaption               = DefaultableBoolean.False;  // Disable show the pane caption
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "LayoutManager :: SetPaneSettings()");
            }
        }

        #endregion // Public Methods

    } // Class LayoutManager


} // namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane
