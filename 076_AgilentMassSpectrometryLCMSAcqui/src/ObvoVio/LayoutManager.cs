/*
 * Hosts dockable panes on a form through one Infragistics UltraDockManager, and saves, restores
 * and repairs how they are arranged. The constructor builds the dock manager with one dock area
 * per location, AddPane puts new panes into those areas, and Init and LockPanes switch the default
 * pane permissions on or off. LoadLayout checks a saved XML layout against the version of the
 * loaded UltraWinDock assembly and, when the versions differ, rewrites the version into a
 * temporary copy. It then loads the layout and calls DockOrphanControls, which shows supported
 * panes and keeps unsupported ones hidden, with parent repainting off for the whole load.
 * UpdatePaneViewState shows or closes a single pane and reports the change through ShowMenu.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using System.IO;
using System.Text.RegularExpressions;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio
{
    /// <summary>
    /// Owns a single dock manager hosted on the parent form and the five dock areas it was built
    /// with; every operation works on that one manager instance, and most trace their entry and
    /// exit.
    /// </summary>
    public class LayoutManager
    {
        /// <summary>
        /// Win32 message that turns a window's redrawing off (wParam false) or back on (wParam
        /// true); only SuspendDrawing and ResumeDrawing send it.
        /// </summary>
        private const int WM_SETREDRAW = 11;

        /// <summary>
        /// Sends a window message synchronously to the handle; here it is only called with
        /// WM_SETREDRAW and a zero lParam.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, Int32 wMsg, bool wParam, Int32 lParam);

        /// <summary>
        /// Handler signature for ShowMenu: the pane key, and whether that pane was just shown
        /// (true) or closed (false).
        /// </summary>
        public delegate void delShowMenu(string paneId, bool bShow);
        /// <summary>
        /// This class raises it only from UpdatePaneViewState, after the pane has been shown or
        /// closed, so subscribers can bring a menu in line with the pane's new state.
        /// </summary>
        public event delShowMenu ShowMenu;

        /// <summary>
        /// Form that hosts the dock manager; it is also the window whose redrawing LoadLayout
        /// suspends.
        /// </summary>
        private Form m_Parent;
        /// <summary>
        /// The single dock manager for the parent form; it is created in the constructor and used
        /// by every layout operation.
        /// </summary>
        private UltraDockManager m_UltraDockManager;

        /// <summary>
        /// One dock area per docked location. AddPane picks the area that matches
        /// LayoutInfo.PaneDockedLocation, and DockOrphanControls scans all five for panes that have
        /// no matching control pane after a load.
        /// </summary>
        private DockAreaPane m_DockAreaPaneLeft;
        private DockAreaPane m_DockAreaPaneRight;
        private DockAreaPane m_DockAreaPaneBottom;
        private DockAreaPane m_DockAreaPaneTop;
        private DockAreaPane m_DockAreaPaneFloating;

        private TallalorVoySystemHelper m_systemHelper;
        /// <summary>
        /// Records the last state passed to LockLayout; it starts as true, and Init sets it to
        /// false through LockLayout(false).
        /// </summary>
        private bool m_IsLayoutLocked = true;

        /// <summary>
        /// Builds the dock manager and its areas. Any exception is traced and swallowed, so fields
        /// assigned after a failing step stay null and the object is still returned.
        /// </summary>
        public LayoutManager(Form ParentForm)
        {
            try
            {
                TraceMe.Entry(TraceCategories.GUI, "LayoutManager :: LayoutManager()");

                m_systemHelper = new TallalorVoySystemHelper();
                m_Parent = ParentForm;

                // Create dock manager and pane objects
                m_UltraDockManager = new UltraDockManager(m_Parent.Container);
                // Panes move and resize without animation.
                m_UltraDockManager.AnimationEnabled = false;
                // The area objects are created here but are attached to the dock manager only
                // after EndInit, through DockAreas.AddRange.
                m_DockAreaPaneLeft = new DockAreaPane(DockedLocation.DockedLeft);
                m_DockAreaPaneRight = new DockAreaPane(DockedLocation.DockedRight);
                m_DockAreaPaneBottom = new DockAreaPane(DockedLocation.DockedBottom);
                m_DockAreaPaneTop = new DockAreaPane(DockedLocation.DockedTop);
                m_DockAreaPaneFloating = new DockAreaPane(DockedLocation.Floating);

                // Suspend the layout to prevent individual collection operations from triggering
                // layout notifications which can cause controls in the workspace to extend
                // way beyond the boundaries of the dialog.
                m_Parent.SuspendLayout();


                ((System.ComponentModel.ISupportInitialize)(m_UltraDockManager)).BeginInit();

                m_UltraDockManager.DragWindowStyle = DragWindowStyle.OutlineAllWindows_NoBorder;

                // The dock areas are laid out inside the parent form.
                m_UltraDockManager.HostControl = m_Parent;

                m_UltraDockManager.LayoutStyle = DockAreaLayoutStyle.FillContainer;
                // The manager-level pin button is turned off here; LockLayout later changes only
                // DefaultPaneSettings.AllowPin and leaves this flag as it is.
                m_UltraDockManager.ShowPinButton = false;

                m_UltraDockManager.WindowStyle = WindowStyle.VisualStudio2005;

                ((System.ComponentModel.ISupportInitialize)(m_UltraDockManager)).EndInit();
                // Passing false resumes without forcing an immediate layout pass, so any pending
                // layout runs on the next layout event.
                m_Parent.ResumeLayout(false);

                // Add the DockAreaPane objects to the DockManager
                m_UltraDockManager.DockAreas.AddRange(new DockAreaPane[] { m_DockAreaPaneLeft,
					                                                       m_DockAreaPaneRight,
					                                                       m_DockAreaPaneBottom,
					                                                       m_DockAreaPaneTop,
					                                                       m_DockAreaPaneFloating});
            }
            catch (Exception e)
            {
                // Only the message is traced, not the stack trace, and the exception does not
                // reach the caller.
                TraceMe.TracePrint(TraceCategories.GUI, "", "Exception :- " + e.Message.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI, "LayoutManager :: LayoutManager()");
            }
        }

        /// <summary>
        /// Exposes the underlying dock manager so callers can work with its panes directly.
        /// </summary>
        public UltraDockManager DockManager
        {
            get
            {
                return m_UltraDockManager;
            }
        }

        #region DockManager Properties

        private bool m_ShowPinButon;
        /// <summary>
        /// A get reads the dock manager's current ShowPinButton, copies it into the backing field
        /// and returns it. A set writes only the backing field and leaves the dock manager
        /// unchanged, and the next get overwrites the field with the manager's value.
        /// </summary>
        public bool ShowPinButton
        {
            get
            {
                m_ShowPinButon = m_UltraDockManager.ShowPinButton;
                return m_ShowPinButon;
            }
            set
            {
                m_ShowPinButon = value;
            }
        }

        /// <summary>
        /// Uses the same read-through pattern as ShowPinButton; the maximize and minimize
        /// properties below follow it too.
        /// </summary>
        private bool m_ShowCloseButton;
        public bool ShowCloseButton
        {
            get
            {
                m_ShowCloseButton = m_UltraDockManager.ShowCloseButton;
                return m_ShowCloseButton;
            }
            set
            {
                m_ShowCloseButton = value;
            }
        }

        private bool m_ShowMaximizeButton;
        public bool ShowMaximizeButton
        {
            get
            {
                m_ShowMaximizeButton = m_UltraDockManager.ShowMaximizeButton;
                return m_ShowMaximizeButton;
            }
            set
            {
                m_ShowMaximizeButton = value;
            }
        }

        private bool m_ShowMinimizeButton;
        public bool ShowMinimizeButton
        {
            get
            {
                m_ShowMinimizeButton = m_UltraDockManager.ShowMinimizeButton;
                return m_ShowMinimizeButton;
            }
            set
            {
                m_ShowMinimizeButton = value;
            }
        }

        /// <summary>
        /// This is a DefaultableBoolean rather than a bool: Default leaves the choice to the dock
        /// manager, while True or False forces it; the read-through pattern is the same.
        /// </summary>
        private DefaultableBoolean m_ShowMenuButton;
        public DefaultableBoolean ShowMenuButton
        {
            get
            {
                m_ShowMenuButton = m_UltraDockManager.ShowMenuButton;
                return m_ShowMenuButton;
            }
            set
            {
                m_ShowMenuButton = value;
            }
        }

        #endregion DockManager Poperties

        /// <summary>
        /// Puts the layout into the unlocked state, so the default pane settings allow closing,
        /// dragging, floating, maximizing, minimizing and pinning.
        /// </summary>
        public void Init()
        {
            string strFunctionName = "LayoutManager::Init";
            TraceMe.Entry(TraceCategories.GUI_Detail, strFunctionName);
            try
            {
                LockLayout(false); //initial unlock all the panes.
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceCategories.GUI_Debug, strFunctionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Debug, strFunctionName);
            }
        }

        /// <summary>
        /// Restores a saved layout from FilePath and reconciles it with contextInfo's supported
        /// panes. Returns true only when the file passed validation and both the load and
        /// DockOrphanControls succeeded; returns false when validation rejected the file or
        /// anything threw.
        /// </summary>
        public bool LoadLayout(string FilePath, ITallalorVoyContextInfo contextInfo)
        {
            bool status = false;
            TraceMe.Entry(TraceCategories.GUI_Verbose, "LayoutManager.LoadLayout");
            DockableControlPanesCollection oldDockableControlPanes = null;
            try
            {
                // Redrawing of the parent stays off until the finally block, so the pane moves
                // made during the load and the reconciliation are not painted one by one.
                SuspendDrawing(m_Parent);
                // Backup dock manger's control panes before load the layout...
                oldDockableControlPanes = m_UltraDockManager.ControlPanes;
                // Handle Infragistrics layout loading issues. (runtime exception is thrown)
                bool isTemplateMigrated;
                // Set only when validation rewrote the file; it names the temporary copy that must
                // be loaded and then deleted.
                string tempXmlPath;
                // Validation can return true with isTemplateMigrated set, which means the version
                // saved in the file did not match the loaded assembly and a rewritten copy was
                // written to tempXmlPath.
                if (IsvalidLayoutXmlFile(FilePath, out isTemplateMigrated, out tempXmlPath))
                {
                    if (isTemplateMigrated)
                    {
                        // File path must update with migrated file path...
                        FilePath = tempXmlPath;
                    }

                    // Loads whichever file passed validation, either the original or the rewritten
                    // temporary copy.
                    m_UltraDockManager.LoadFromXML(FilePath);

                    if (isTemplateMigrated)
                    {
                        // The temporary copy is removed once it has been loaded;
                        // IsvalidLayoutXmlFile created it only for this call.
                        File.Delete(tempXmlPath);
                    }

                    // Loading replaces the pane arrangement with the one from the file, so panes
                    // that existed before the load but are missing or unsupported afterwards are
                    // put back or hidden here.
                    DockOrphanControls(oldDockableControlPanes, contextInfo);

                    status = true;
                }
                else
                {
                    // The file was rejected: the current layout is left as it was, and
                    // DockOrphanControls does not run.
                    status = false;
                }
            }
            catch (Exception ex)
            {
                // A failure during the load or the reconciliation is traced but not rethrown, so
                // the caller sees only the false return value.
                TraceMe.TraceError(TraceCategories.GUI_Detail, "LayoutManager.LoadLayout", 
                    "Load layout failed. #Exception: {0}", ex);

                // Attempt to put back all docked viewers on failure...
                try
                {
                    // The empty catch keeps a failure here from hiding the original error, and
                    // the method returns false.
                    DockOrphanControls(oldDockableControlPanes, contextInfo);
                }
                catch
                {
                }
            }
            finally
            {
                // Runs on every path, including the rejected-file path, so redrawing is turned
                // back on and the form is repainted.
                ResumeDrawing(m_Parent);
                TraceMe.Exit(TraceCategories.GUI_Verbose, "LayoutManager.LoadLayout");
            }

            return status;
        }

        /// <summary>
        /// Reconciles the dock manager's current panes with contextInfo's supported panes without
        /// loading any file. Errors are traced and not rethrown, and unlike LoadLayout this method
        /// does not suspend drawing around the work.
        /// </summary>
        public void LoadDefaultLayout(string  contextName, ITallalorVoyContextInfo contextInfo)
        {
            // Backup dock manger's control panes before load the layout...
            DockableControlPanesCollection oldDockableControlPanes = null;
            TraceMe.Entry(TraceCategories.GUI_Verbose, "LayoutManager.LoadDefaultLayout");
            try
            {
                oldDockableControlPanes = m_UltraDockManager.ControlPanes;

                var controlPanes = m_UltraDockManager.ControlPanes;
                // The current collection is passed as the old panes, so DockOrphanControls finds
                // every old pane again: unsupported panes are only hidden, none are re-added, and
                // only the cleanup of leftover area panes can add entries.
                DockOrphanControls(controlPanes, contextInfo);
            }
            catch (Exception ex)
            {
                TraceMe.TraceError(TraceCategories.GUI_Detail,
                    "LayoutManager.LoadDefaultLayout",
                    "Default load layout failed. #Exception: {0}", ex);

                // Attempt to put back all docked viewers on failure...
                try
                {
                    // Retries with the same backup; a second failure is ignored so that the error
                    // already traced stays the one reported.
                    DockOrphanControls(oldDockableControlPanes, contextInfo);
                }
                catch
                {
                }
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Verbose, "LayoutManager.LoadDefaultLayout");
            }
        }

        /// <summary>
        /// Writes the whole dock layout as XML to FilePath, which LoadLayout can read back after
        /// validating it. Errors are traced and rethrown.
        /// </summary>
        public void SaveLayout(string FilePath)
        {
            TraceMe.Entry(TraceCategories.GUI_Verbose, "LayoutManager.SaveLayout");
            try
            {
                // save the layout to an xml file for next time, use SaveAsXml.
                m_UltraDockManager.SaveAsXML(FilePath);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Detail, "LayoutManager.SaveLayout", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Verbose, "LayoutManager.SaveLayout");
            }
        }

        /// <summary>
        /// Wraps LayoutDetails.PaneControl in a new control pane keyed by PaneID and adds it to the
        /// dock area for PaneDockedLocation. A location value outside the five cases adds nothing
        /// and raises no error.
        /// </summary>
        public void AddPane (LayoutInfo LayoutDetails)
        {
            TraceMe.Entry(TraceCategories.GUI, "LayoutManager.AddPane");
            try
            {
                switch (LayoutDetails.PaneDockedLocation)
                {
                    case DockedLocation.DockedLeft:
                        {
                            DockableControlPane pane = new DockableControlPane(LayoutDetails.PaneID, LayoutDetails.PaneCaption, LayoutDetails.PaneControl);
                            m_DockAreaPaneLeft.Panes.Add(pane);
                            // Settings are applied after the pane is already in its area.
                            // SetPaneSettings swallows its own errors, so the pane stays added
                            // even if its image or tooltip could not be set.
                            SetPaneSettings(pane, LayoutDetails);
                            break;
                        }
                    case DockedLocation.DockedRight:
                        {
                            DockableControlPane pane = new DockableControlPane(LayoutDetails.PaneID, LayoutDetails.PaneCaption, LayoutDetails.PaneControl);
                            m_DockAreaPaneRight.Panes.Add(pane);
                            SetPaneSettings(pane, LayoutDetails);
                            break;
                        }
                    case DockedLocation.DockedTop:
                        {
                            DockableControlPane pane = new DockableControlPane(LayoutDetails.PaneID, LayoutDetails.PaneCaption, LayoutDetails.PaneControl);
                            m_DockAreaPaneTop.Panes.Add(pane);
                            SetPaneSettings(pane, LayoutDetails);
                            break;
                        }
                    case DockedLocation.DockedBottom:
                        {
                            DockableControlPane pane = new DockableControlPane(LayoutDetails.PaneID, LayoutDetails.PaneCaption, LayoutDetails.PaneControl);
                            m_DockAreaPaneBottom.Panes.Add(pane);
                            SetPaneSettings(pane, LayoutDetails);
                            break;
                        }
                    case DockedLocation.Floating:
                        {
                            DockableControlPane Pane = new DockableControlPane(LayoutDetails.PaneID, LayoutDetails.PaneCaption, LayoutDetails.PaneControl);
                            m_DockAreaPaneFloating.Panes.Add(Pane);
                            SetPaneSettings(Pane, LayoutDetails);
                            break;
                        }
                }

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Detail, "LayoutManager.AddPane", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI, "LayoutManager.AddPane");
            }
        }

        /// <summary>
        /// Public entry to LockLayout: true freezes the panes in place, and false lets the user
        /// rearrange them again.
        /// </summary>
        public void LockPanes(bool bLock)
        {
            string strFunctionName = "LayoutManager.LockPanes";
            TraceMe.Entry(TraceCategories.GUI_Detail, strFunctionName);
            try
            {
                LockLayout(bLock);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Detail, strFunctionName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Detail, strFunctionName);
            }
        }

        /// <summary>
        /// Shows or closes the control pane keyed by paneId and then raises ShowMenu with the same
        /// arguments. An unknown id returns quietly without raising the event.
        /// </summary>
        public void UpdatePaneViewState(string paneId, bool bShow)
        {
            string strFunctionName = "LayoutManager.UpdatePaneViewState";
            TraceMe.Entry(TraceCategories.GUI_Detail, strFunctionName);
            try
            {
                if (!m_UltraDockManager.ControlPanes.Exists(paneId))
                    return;
                DockableControlPane pane = m_UltraDockManager.ControlPanes[paneId];
                if (bShow == false)
                {
                    pane.Close();

                    // The event fires after the pane's state has changed, so handlers see the pane
                    // already closed.
                    RaiseShowTopPaneMenuEvent(paneId, bShow);
                }
                else
                {
                    pane.Show();
                    RaiseShowTopPaneMenuEvent(paneId, bShow);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Detail, strFunctionName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Debug, strFunctionName);
            }
        }


        /// <summary>
        /// Removes the caption bar and the close action from each pane currently in ControlPanes.
        /// Panes added afterwards are not affected unless this method is called again.
        /// </summary>
        public void HideCaptionBar()
        {
            string strFunctionName = "LayoutManager.HideCaptionBar";
            TraceMe.Entry(TraceCategories.GUI_Detail, strFunctionName);
            try
            {
                // Hide the caption and disallow closing on all panes.
                foreach (DockableControlPane dcPane in m_UltraDockManager.ControlPanes)
                {
                    // The False value is set on each pane's own settings rather than on
                    // DefaultPaneSettings.
                    dcPane.Settings.ShowCaption = Infragistics.Win.DefaultableBoolean.False;
                    dcPane.Settings.AllowClose = Infragistics.Win.DefaultableBoolean.False;

                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Detail, strFunctionName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Detail, strFunctionName);
            }
        }
        /// <summary>
        /// Reconciles the panes in the dock manager after a layout change with the panes that
        /// existed before it (oldCntrlPanes) and with the ids that contextInfo supports. Supported
        /// panes are made visible, and if one is missing it is re-added from the backup and
        /// floated. Unsupported panes are kept in the manager but hidden. Finally, each area pane
        /// that has no control-pane match and an unsupported key is re-registered hidden or closed.
        /// Key comparisons are case-insensitive throughout, and exceptions are traced and rethrown.
        /// </summary>
        private void DockOrphanControls(DockableControlPanesCollection oldCntrlPanes, ITallalorVoyContextInfo contextInfo)
        {
            TraceMe.Entry(TraceCategories.GUI_Verbose, "LayoutManager.DockOrphanControls");
            
            try
            {
                // First existing panes can be placed into layout...
                var cntrlPanes = m_UltraDockManager.ControlPanes;
                // The supported ids are turned into a list once, so the repeated Contains checks
                // below do not enumerate the context's sequence again.
                var supportedPanes = contextInfo.SupportedPanes.ToList();

                // Make supported panes visible in the layout...
                foreach (var paneId in supportedPanes)
                {
                    // Case-insensitive key search over all panes, so a stored key "Abc" matches a
                    // supported id "abc".
                    DockableControlPane pane = cntrlPanes.All.OfType<DockableControlPane>()
                        .FirstOrDefault(p => p != null && string.Equals(p.Key, paneId, StringComparison.OrdinalIgnoreCase));
                    if (pane == null)
                    {
                        // A supported id with no pane is only traced; nothing is created for it
                        // here.
                        TraceMe.TraceWarning(TraceCategories.GUI_Verbose, "LayoutManager.DockOrphanControls", "Pane '"
                            + paneId + "' does not found in Dock manager control panes list.");
                    }
                    else
                    {
                        // This branch is reached when the case-insensitive search found a pane but
                        // Exists with the exact id did not; the pane is then moved into a group.
                        if (!cntrlPanes.Exists(paneId))
                        {
                            bool isPositioned = false;

                            // Picks the first DockableGroupPane found at the top level of any dock
                            // area and appends the pane as its last child: the index is the
                            // current child count, so a group with 3 children gives index 3. If no
                            // area holds a group, the pane is not moved.
                            foreach (var area in m_UltraDockManager.DockAreas)
                            {
                                foreach (var root in area.Panes.All)
                                {
                                    if (root is DockableGroupPane)
                                    {
                                        var rootPane = root as DockableGroupPane;
                                        int index = rootPane.Panes.Count;
                                        pane.RepositionToGroup(rootPane, index);

                                        isPositioned = true;
                                        break;
                                    }
                                }

                                if (isPositioned)
                                    break;
                            }

                            // The control is made visible whether or not a group was found.
                            pane.Control.Visible = true;
                        }
                        else if (!pane.Control.Visible)
                        {
                            // The pane is already registered under the exact id but its control is
                            // hidden, so only the control's visibility is restored.
                            pane.Control.Visible = true;
                        }
                    }
                }   
                
                // Add unsupported panes to background...
                foreach (var item in oldCntrlPanes)
                {
                    // Old panes whose key is not in the supported list are kept in the manager but
                    // hidden; they are never removed.
                    if (!supportedPanes.Contains(item.Key, StringComparer.OrdinalIgnoreCase))
                    {
                        var pane = cntrlPanes.All.OfType<DockableControlPane>()
                                             .FirstOrDefault(p => p != null
                                                 && string.Equals(p.Key, item.Key, StringComparison.OrdinalIgnoreCase));

                        if (pane == null)
                        {
                            // The pane is not in the loaded layout, so the old control is
                            // registered again under its old key.
                            DockableControlPane addedPane = m_UltraDockManager.ControlPanes.Add(item.Key, item.Control);

                            // Marshall supported pane positions.
                            bool isPositioned = false;
                            foreach (var area in m_UltraDockManager.DockAreas)
                            {
                                foreach (var root in area.Panes.All)
                                {
                                    if (root is DockableGroupPane)
                                    {
                                        var rootPane = root as DockableGroupPane;
                                        int index = rootPane.Panes.Count;
                                        // Dock manager layout is suspended around the move, so the
                                        // repositioning is laid out once when ResumeLayout is
                                        // called.
                                        m_UltraDockManager.SuspendLayout();
                                        addedPane.RepositionToGroup(rootPane, index);
                                        m_UltraDockManager.ResumeLayout();
                                        isPositioned = true;
                                        break;
                                    }
                                }

                                if (isPositioned)
                                    break;
                            }

                            // Make it hidden by default...
                            addedPane.Control.Visible = false;
                        }
                        else
                        {
                            // The pane is already in the loaded layout, so only the old entry's
                            // control is hidden.
                            item.Control.Visible = false;
                        }
                    }
                    else
                    {
                        // Ensure supported panes are proper propagated from restored layout settings...
                        var pane = cntrlPanes.All.OfType<DockableControlPane>()
                                             .FirstOrDefault(p => p != null
                                                 && string.Equals(p.Key, item.Key, StringComparison.OrdinalIgnoreCase));

                        // A supported pane missing from the loaded layout is re-added from the
                        // backup and, if a group exists, floated instead of staying docked.
                        if (pane == null)
                        {
                            DockableControlPane addedPane = m_UltraDockManager.ControlPanes.Add(item.Key, item.Control);

                            // Marshall supported pane positions.
                            bool isPositioned = false;
                            foreach (var area in m_UltraDockManager.DockAreas)
                            {
                                foreach (var root in area.Panes.All)
                                {
                                    if (root is DockableGroupPane)
                                    {
                                        var rootPane = root as DockableGroupPane;
                                        int index = rootPane.Panes.Count;
                                        m_UltraDockManager.SuspendLayout();
                                        addedPane.RepositionToGroup(rootPane, index);
                                        // Floats the pane at location (100, 200) with width 1000
                                        // and height 600, since Rectangle takes x, y, width and
                                        // height; the pane is placed in the group first and then
                                        // floated from there.
                                        addedPane.Float(true, new Rectangle(100, 200, 1000, 600));
                                        m_UltraDockManager.ResumeLayout();
                                        isPositioned = true;
                                        break;
                                    }
                                }

                                if (isPositioned)
                                    break;
                            }

                            // The control is shown even when no group was found, in which case the
                            // pane was neither moved nor floated.
                            addedPane.Control.Visible = true;
                        }
                    }
                }

                // Collects each pane in the five dock areas created by the constructor, without
                // duplicates, and pairs it with its case-insensitive match in the control-pane
                // list. Only panes with no match and an unsupported key are kept.
                var panes = from c in (from p1 in m_DockAreaPaneLeft.Panes.All.OfType<DockablePaneBase>()
                                        .Union(m_DockAreaPaneFloating.Panes.All.OfType<DockablePaneBase>()
                                        .Union(m_DockAreaPaneBottom.Panes.All.OfType<DockablePaneBase>()
                                        .Union(m_DockAreaPaneRight.Panes.All.OfType<DockablePaneBase>()
                                        .Union(m_DockAreaPaneTop.Panes.All.OfType<DockablePaneBase>()))))
                                        .Distinct().ToArray()
                                        select new { p1, item = cntrlPanes.All.OfType<DockableControlPane>()
                                            .FirstOrDefault(p => p != null
                                                && string.Equals(p.Key, p1.Key, StringComparison.OrdinalIgnoreCase)
                                            )})
                                        where (c.item == null
                                            && !supportedPanes.Contains(c.p1.Key, StringComparer.OrdinalIgnoreCase))
                                        select c.p1;

                // ToArray runs the query to completion before the loop adds panes, so
                // ControlPanes.Add does not change the sequence being walked.
                foreach (var pane in panes.ToArray())
                {
                    DockableControlPane dcPane = pane as DockableControlPane;
                    // A control pane found only in a dock area is registered again under its key
                    // with its control hidden; any other pane kind, such as a group, has no single
                    // control to keep and is closed instead.
                    if (dcPane != null)
                    {
                        DockableControlPane dcPaneNew = m_UltraDockManager.ControlPanes.Add(pane.Key, dcPane.Control);
                        dcPaneNew.Control.Visible = false;
                    }
                    else
                        pane.Close(true); // close pane, whatever it is.
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Detail, "LayoutManager.DockOrphanControls", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Verbose, "LayoutManager.DockOrphanControls");
            }
        }

        /// <summary>
        /// Copies the pane's image and tooltip from LayoutDetails, using the same tooltip text for
        /// both the caption and the tab. Errors are traced and swallowed so that AddPane is not
        /// interrupted.
        /// </summary>
        private void SetPaneSettings(DockableControlPane Pane, LayoutInfo LayoutDetails)
        {
            // Set the Image and Caption/Tabs labels.
            try
            {
                TraceMe.Entry(TraceCategories.GUI_Verbose, "LayoutManager.SetPaneSettings");

                Pane.Settings.Appearance.Image = LayoutDetails.PaneImage;
                Pane.ToolTipCaption = LayoutDetails.ToolTip;
                Pane.ToolTipTab = LayoutDetails.ToolTip;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Detail, "LayoutManager.SetPaneSettings", ex);
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Verbose, "LayoutManager.SetPaneSettings");
            }
        }

        /// <summary>
        /// Switches the dock manager's default pane settings between locked and unlocked. Errors
        /// are traced and swallowed, and the flag is set first, so m_IsLayoutLocked holds the
        /// requested state even if a later assignment throws.
        /// </summary>
        private void LockLayout(bool bLock)
        {
            try
            {
                TraceMe.Entry(TraceCategories.GUI_Verbose, "LayoutManager.LockLayout");

                if (bLock == true)
                {
                    m_IsLayoutLocked = true;
                    // Locked: panes cannot be closed, dragged, floated, maximized, minimized,
                    // pinned or resized, and double-clicking a caption does nothing.
                    m_UltraDockManager.DefaultPaneSettings.AllowClose = DefaultableBoolean.False;
                    m_UltraDockManager.DefaultPaneSettings.AllowDragging = DefaultableBoolean.False;
                    m_UltraDockManager.DefaultPaneSettings.AllowDragging = DefaultableBoolean.False;
                    m_UltraDockManager.DefaultPaneSettings.AllowFloating = DefaultableBoolean.False;
                    m_UltraDockManager.DefaultPaneSettings.AllowMaximize = DefaultableBoolean.False;
                    m_UltraDockManager.DefaultPaneSettings.AllowMinimize = DefaultableBoolean.False;
                    m_UltraDockManager.DefaultPaneSettings.AllowPin = DefaultableBoolean.False;
                    m_UltraDockManager.DefaultPaneSettings.DoubleClickAction = PaneDoubleClickAction.None;
                    m_UltraDockManager.DefaultPaneSettings.AllowResize = DefaultableBoolean.False;
                    // Unpinned tab areas are forced visible while the layout is locked.
                    m_UltraDockManager.ShowUnpinnedTabAreas = DefaultableBoolean.True;
                }
                else
                {
                    m_IsLayoutLocked = false;
                    m_UltraDockManager.DefaultPaneSettings.AllowClose = DefaultableBoolean.True;
                    m_UltraDockManager.DefaultPaneSettings.AllowClose = DefaultableBoolean.True;
                    m_UltraDockManager.DefaultPaneSettings.AllowDragging = DefaultableBoolean.True;
                    m_UltraDockManager.DefaultPaneSettings.AllowFloating = DefaultableBoolean.True;
                    m_UltraDockManager.DefaultPaneSettings.AllowMaximize = DefaultableBoolean.True;
                    m_UltraDockManager.DefaultPaneSettings.AllowMinimize = DefaultableBoolean.True;
                    m_UltraDockManager.DefaultPaneSettings.AllowPin = DefaultableBoolean.True;
                    m_UltraDockManager.DefaultPaneSettings.DoubleClickAction = PaneDoubleClickAction.Default;

                    // Unlocking sets resizing and unpinned tab areas back to Default rather than
                    // True, which leaves them to the dock manager's own rules.
                    m_UltraDockManager.DefaultPaneSettings.AllowResize = DefaultableBoolean.Default;
                    m_UltraDockManager.ShowUnpinnedTabAreas = DefaultableBoolean.Default;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Detail, "LayoutManager.LockLayout", ex);
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Verbose, "LayoutManager.LockLayout");
            }
        }

        /// <summary>
        /// Invokes ShowMenu only when it has subscribers. An exception thrown by a handler is
        /// traced and rethrown, and UpdatePaneViewState passes it on to its caller.
        /// </summary>
        private void RaiseShowTopPaneMenuEvent(string paneId, bool bShow)
        {
            string strFunctionName = "LayoutManager.RaiseShowTopPaneMenuEvent";
            TraceMe.Entry(TraceCategories.GUI, strFunctionName);
            try
            {
                if (ShowMenu != null)
                    ShowMenu(paneId, bShow);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Detail, strFunctionName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI, strFunctionName);
            }
        }

        /// <summary>
        /// Determine XML file is valid and migrated if found corruptions.
        /// </summary>
        private static bool IsvalidLayoutXmlFile(string filePath, out bool isMigrated, out string newTempFilepath)
        {
            const string funcName = "LayoutManager.IsvalidLayoutXmlFile";
            TraceMe.Entry(TraceCategories.GUI_Debug, funcName);
            try
            {
                // The out values are set first, so every return leaves isMigrated false and the
                // path empty unless a rewrite actually happened.
                isMigrated = false;
                newTempFilepath = string.Empty;
                var xmlDoc = new XmlDocument();
                // With no resolver, external DTDs or entities that the file refers to are not
                // fetched while it is parsed.
                xmlDoc.XmlResolver = null;
                try
                {
                    // Parsing only checks that the file is well-formed XML; the document is not
                    // used afterwards, and the checks below work on the raw text.
                    xmlDoc.Load(filePath);
                }
                catch (XmlException)
                {
                    // Malformed XML or an unreadable file is reported as invalid rather than
                    // thrown; other exceptions reach the outer catch and are rethrown.
                    return false;
                }
                catch (IOException)
                {
                    return false;
                }

                // Validate the version supported in current DLL.
                string assmName = typeof (UltraDockManager).Assembly.GetName().Name;
                // The lookbehind keeps only the version that follows
                // "Infragistics2.Win.UltraWinDock.v" in the loaded assembly's simple name, so a
                // name ending in ".v<major>.<minor>" yields "<major>.<minor>".
                const string pattern = @"(?<=Infragistics2\.Win\.UltraWinDock\.v)\d+.\d+";
                Match theMatch = Regex.Match(assmName, pattern);
                // An assembly name without that prefix makes validation fail, so in that case no
                // layout file can be loaded.
                if (theMatch == null || !theMatch.Success)
                    return false;
                var extractedVersion = theMatch.Value;
                // Matches the xmlns:a1 attribute whose version is exactly the loaded one; the
                // lookbehind and the closing-quote lookahead limit the match to the version text.
                var ns1 =
                    string.Format(
                        @"(?<=xmlns:a1=""http://schemas\.microsoft\.com/clr/nsassem/Infragistics\.Win\.UltraWinDock/Infragistics2\.Win\.UltraWinDock\.v){0}(?="")", extractedVersion);
                var content = File.ReadAllText(filePath);
                var ns1Match = Regex.Match(content, ns1);
                // The file was already written for the loaded version, so it is loaded in place
                // without a temporary copy.
                if (ns1Match != null && ns1Match.Success)
                {
                    // Do nothing, layout pass.
                    return true;
                }
                else
                {
                    // Matches the same attribute with any major.minor version; it is used to
                    // detect, and then rewrite, files saved against another version.
                    const string targetNamespace =
                        @"(?<=xmlns:a1=""http://schemas\.microsoft\.com/clr/nsassem/Infragistics\.Win\.UltraWinDock/Infragistics2\.Win\.UltraWinDock\.v)\d+\.\d+(?="")";
                    var nsMatch = Regex.Match(content, targetNamespace, RegexOptions.Multiline | RegexOptions.Compiled);
                    if (nsMatch == null || !nsMatch.Success)
                    {
                        // Unsupported/corrupted XML layout file...
                        TraceMe.TraceError(TraceCategories.GUI_Detail, funcName, 
                            "Infragistrics laytout '{0}' appears to be corrupt or it is not supported.", filePath);
                        // The file has no such namespace at all, so it is treated as unsupported
                        // and the caller loads nothing.
                        return false;
                    }
                    else
                    {
                        // Cleanup layout file to pass InfraGsitic version verification...
                        content = Regex.Replace(content, targetNamespace, m =>
                        {
                            // Each matched version number is replaced by the loaded one; because
                            // the pattern matches only the digits, the rest of the namespace text
                            // is kept.
                            return extractedVersion;
                        });
                    }

                    // Tells LoadLayout to load from the temporary path and delete that file
                    // afterwards.
                    isMigrated = true;
                    
                    // Create temp file to process.
                    newTempFilepath = Path.GetTempFileName();
                    // GetTempFileName has already created an empty, uniquely named file, and the
                    // rewritten text overwrites it.
                    File.WriteAllText(newTempFilepath, content);
                }


                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Debug, funcName, ex);
                // LoadLayout's catch turns this rethrown exception into a false return.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Debug, funcName);
            }
        }

        /// <summary>
        /// Stops the parent window from repainting by sending WM_SETREDRAW with false; reading
        /// Handle creates the window handle if it does not exist yet. Errors are only traced.
        /// </summary>
        private static void SuspendDrawing(Control parent)
        {
            TraceMe.Entry(TraceCategories.GUI_Paint, "AppConsoleForm.SuspendDrawing");
            try
            {
                SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Detail, "AppConsoleForm.SuspendDrawing", ex);
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Paint, "AppConsoleForm.SuspendDrawing");
            }
        }

        /// <summary>
        /// Counterpart of SuspendDrawing; it must run after every suspend, or the parent stays
        /// unpainted. Errors are only traced.
        /// </summary>
        private static void ResumeDrawing(Control parent)
        {
            TraceMe.Entry(TraceCategories.GUI_Paint, "AppConsoleForm.ResumeDrawing");
            try
            {
                // Turning redraw back on does not repaint anything by itself, so Refresh
                // invalidates the control and its children and paints them immediately.
                SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
                parent.Refresh();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategories.GUI_Detail, "AppConsoleForm.ResumeDrawing", ex);
            }
            finally
            {
                TraceMe.Exit(TraceCategories.GUI_Paint, "AppConsoleForm.ResumeDrawing");
            }
        }
    }
}
