/*
 * Drives the text, tooltips, colour and visibility of named items on a status ToolStrip: free disk
 * space, the loaded method and worklist paths, and the NUM, CAPS and SCROLL lock indicators.
 * InitializeStatusBar must run first. It hooks the disk label's double-click, loads the saved
 * drive and threshold through LoadDiskSettings, and asks the acquisition and worklist engines for
 * their loaded names. Afterwards callers push changes through UpdateMethodNameField,
 * UpdateWorklistNameField, UpdateFreeDiskSpace and UpdateKeys. The drive root in m_diskInfo and
 * the threshold in m_diskThreshold are shared by the load, dialog, refresh and save paths. Every
 * disk refresh goes through GetFreeDiskSpaceInfo, which also recolours the label via
 * CheckThreshold, while GetTrimmedPath shortens long paths for display and the full path goes into
 * the tooltip.
 */
using System;
using System.Text;
using AgtVoyAcgEngLib;
using AgtVoyWklsEngLib;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Xml;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties;

using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes
{
    /// <summary>
    /// Class that encapsulates & manages activities related to status bar
    /// </summary>
    class StatusBarManager
    {
        #region External Methods
        /// <summary>
        /// GetKeyState returns the state of one virtual key, and its low-order bit is the toggle
        /// state. UpdateNUMLock, UpdateCAPSLock and UpdateScrollLock isolate that bit to show or
        /// hide their indicator labels.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetKeyState(int nVirtKey);

        [DllImport("kernel32", SetLastError = true)]
        static extern int FindNextChangeNotification(int hChangeHandle);

        [DllImport("kernel32", SetLastError = true)]
        static extern int FindFirstChangeNotification(
            string lpPathName,
            int bWatchSubtree,
            int dwNotifyFilter);


        [DllImport("kernel32", SetLastError = true)]
        static extern int FindCloseChangeNotification(int hChangeHandle);

        [DllImport("kernel32", SetLastError = true)]
        static extern int WaitForSingleObject(int hHandle, int dwMilliseconds);


        #endregion


        #region Class Data

        /// <summary>
        /// Function pointer required for Synchronous invoking of UpdateDriveInfo() method
        /// </summary>
        delegate void DriveInfoChange_Callback();

        /// <summary>
        /// Minimum free space in gigabytes; CheckThreshold paints the disk label red when free
        /// space drops below it. With the default of 0 the label never turns red, because free
        /// space cannot be negative.
        /// </summary>
        private int m_diskThreshold = 0;
        /// <summary>
        /// Drive root whose free space is shown, such as "C:\". It stays empty until
        /// LoadDiskSettings, the settings dialog or UpdateFreeDiskSpace fills it, and
        /// UpdateFreeDiskSpace and SaveDiskSettings fall back to the root of the customer home
        /// folder while it is empty.
        /// </summary>
        private string m_diskInfo = string.Empty;
        /// <summary>
        /// Full path of the method last reported by the acquisition engine or by
        /// UpdateMethodNameField; LoadedMethod exposes it untrimmed.
        /// </summary>
        private string m_method = string.Empty;
        /// <summary>
        /// Full path of the worklist last reported by the worklist engine or by
        /// UpdateWorklistNameField, which may set it to null or empty.
        /// </summary>
        private string m_worklist = string.Empty;

        /// <summary>
        /// Supplies the customer home folder, which locates DiskSettings.xml and gives the default
        /// drive.
        /// </summary>
        private AgtVoySystemHelper m_systemHelper;
        /// <summary>
        /// Engines are queried only in InitializeStatusBar; either may be null, in which case its
        /// status field is left untouched there.
        /// </summary>
        private AgtVoyAcqEng m_AcqEng = null;
        private AgtVoyWklsEng m_WklsEng = null;
        /// <summary>
        /// Items are looked up by name ("lblDiskInfo", "lblMethodInfo", "lblWorklistInfo",
        /// "lblNUM", "lblCAPS", "lblSCROLL"); a missing item makes the lookup return null and the
        /// following member access throw.
        /// </summary>
        private ToolStrip m_statusToolStrip;


        #endregion

        #region Class Properties

        public string LoadedMethod { get { return m_method; } }
        public string LoadedWorklist { get { return m_worklist; } }

        #endregion

        #region Constructor
        /// <summary>
        /// A constructor that initializes  the status bar manager
        /// </summary>
        internal StatusBarManager(ToolStrip statusToolStrip, AgtVoyAcqEng acqEng, AgtVoyWklsEng wklsEng)
        {
            string FUNC_NAME = "StatusBarManager::StatusBarManager";
            TraceMe.Entry(Trace.Scope.MainApp, FUNC_NAME);

            // Only stores references; nothing on the status bar changes until InitializeStatusBar
            // runs.
            try
            {
                m_statusToolStrip = statusToolStrip;
                m_AcqEng = acqEng;
                m_WklsEng = wklsEng;

                // Create AgtVoySystemHelper object
                m_systemHelper = new AgtVoySystemHelper();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace.Scope.StatusBar,
                                    FUNC_NAME,
                                    "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Trace.Scope.StatusBar, FUNC_NAME);
            }

        }

        #endregion

        #region Methods

        #region Method: InitializeStatusBar

        /// <summary>
        /// Method that initialized the status bar for each of the fields. Also, updates the state of Keyboard keys.
        /// </summary>
        internal void InitializeStatusBar()
        {
            TraceMe.Entry(Trace.Scope.MainApp, "StatusBarManager.InitializeStatusBar");
            // Each call adds another DoubleClick handler to the disk label, so this is meant to
            // run once; a second call would open the settings dialog once per subscription.
            try
            {

                (m_statusToolStrip.Items["lblDiskInfo"] as ToolStripLabel).DoubleClick += new EventHandler(lblDiskInfo_DoubleClick);
                // LoadDiskSettings traces and swallows its own errors, so a missing or malformed
                // DiskSettings.xml does not stop the method and worklist fields from being filled.
                LoadDiskSettings();

                // Update the Method name field.
                if (m_AcqEng != null)
                {
                    try
                    {
                        // The engine fills m_method through the ref parameter. If it throws, the
                        // failure is only traced and m_method keeps its earlier value (empty on
                        // first use), which the check below then shows as no method loaded.
                        m_AcqEng.GetMethodNameLoaded(ref m_method);
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceException(Trace.Scope.MainApp, "StatusBarManager.InitializeStatusBar", ex);
                        // do nothing
                    }

                    if (m_method != string.Empty && m_method != null)
                    {
                        string strMethodName = GetTrimmedPath(m_method);
                        m_statusToolStrip.Items["lblMethodInfo"].Text = strMethodName;
                        // Set the whole method name path as the tooltip
                        m_statusToolStrip.Items["lblMethodInfo"].ToolTipText = m_method;
                    }
                    else
                    {
                        m_statusToolStrip.Items["lblMethodInfo"].Text = Resources.IDS_STR_NO_METHOD_LOADED;
                        m_statusToolStrip.Items["lblMethodInfo"].ToolTipText = Resources.IDS_STR_NO_METHOD_LOADED;
                    }
                } // if (m_AcqEng != null)

                // Update the Worklist name field.
                if (m_WklsEng != null)
                {
                    try
                    {
                        // Same pattern as for the method: an engine failure is traced, and
                        // m_worklist keeps its previous value for the empty/non-empty check below.
                        m_worklist = m_WklsEng.GetWorklistNameLoaded();
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceException(Trace.Scope.MainApp, "StatusBarManager.InitializeStatusBar", ex);
                        // do nothing
                    }

                    if (m_worklist != string.Empty && m_worklist != null)
                    {
                        string strWorklistName = GetTrimmedPath(m_worklist);
                        m_statusToolStrip.Items["lblWorklistInfo"].Text = strWorklistName;
                        // Set the whole worklist name path as the tooltip
                        m_statusToolStrip.Items["lblWorklistInfo"].ToolTipText = m_worklist;
                    }
                    else
                    {
                        m_statusToolStrip.Items["lblWorklistInfo"].Text = Resources.IDS_STR_NO_WORKLIST_LOADED;
                        m_statusToolStrip.Items["lblWorklistInfo"].ToolTipText = Resources.IDS_STR_NO_WORKLIST_LOADED;
                    }
                } // if (m_WklsEng != null)
            } // try
            catch (Exception ex)
            {
                TraceMe.TraceException(Trace.Scope.MainApp,
                                        "StatusBarManager.InitializeStatusBar",
                                        ex);
                throw; // re-throw the specified exception.
            } // catch(Exception ex)
            finally
            {
                TraceMe.Exit(Trace.Scope.MainApp, "StatusBarManager.InitializeStatusBar");
            }
        } // InitializeStatusBar

        #endregion

        #region Method: GetTrimmedPath

        /// <summary>
        /// A method that appends ... in the middle of the path and returns the whole string, so as to fit in the status bar
        /// </summary>
        private string GetTrimmedPath(string completePath)
        {
            TraceMe.Entry(Trace.Scope.CustomMenu, "StatusBarManager::GetTrimmedPath()");
            StringBuilder sb = new StringBuilder(55);
            string strMethodName = string.Empty;

            try
            {
                string strTemp = completePath;

                int iLastIndexOfSlash, iFirstIndexOfSlash, iThirdIndexOfSlash;
                // Paths of 25 characters or fewer come back unchanged. For a longer path,
                // everything between the second backslash and the last one becomes "...", keeping
                // the drive, the first folder and the file name. For
                // "D:\MassHunter\methods\sub\Default.m" (35 characters), the first slash is at 2,
                // the one after "MassHunter" at 13 and the last at 25, so "methods\sub" is
                // replaced and "D:\MassHunter\...\Default.m" is returned.
                if (strTemp.Length > 25)
                {
                    sb.Append(completePath);
                    iLastIndexOfSlash = completePath.LastIndexOf("\\"); // Location of last slash
                    iFirstIndexOfSlash = completePath.IndexOf("\\"); // Location of first slash
                    strMethodName = completePath.Substring(iFirstIndexOfSlash + 1); // Get the name after first slash
                    iThirdIndexOfSlash = strMethodName.IndexOf("\\"); // Location of 2nd slash in the name
                    // IndexOf ran on the substring that starts after the first slash, so its
                    // result is shifted by that slash's index plus one to index into completePath.
                    // If there is no further slash, the -1 becomes the first slash's own index.
                    iThirdIndexOfSlash = iThirdIndexOfSlash + iFirstIndexOfSlash + 1; // 1st slash + 1 + next i.e. 3rd

                    // Replace the whole middle secion of path with ...
                    if (iLastIndexOfSlash > iThirdIndexOfSlash + 1)
                    {
                        sb.Replace(completePath.Substring(iThirdIndexOfSlash + 1, iLastIndexOfSlash - iThirdIndexOfSlash - 1),
                                    "...");
                    }
                    // Get the trimmed path to be displayed on field
                    completePath = sb.ToString();
                } // if (strTemp.Length > 25)
                return completePath;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace.Scope.CustomMenu, "", "Exception :- " + ex.Message.ToString());
                // A null path fails at the Length check and lands here, so callers receive an
                // empty string instead of an exception; UpdateWorklistNameField relies on this to
                // show its no-worklist text.
                return "";
            }
            finally
            {
                TraceMe.Exit(Trace.Scope.CustomMenu, "StatusBarManager::GetTrimmedPath()");
            }
        }


        #endregion

        #region Method: UpdateFreeDiskSpace

        /// <summary>
        /// It updates the disk drive info
        /// </summary>
        internal void UpdateFreeDiskSpace()
        {
            TraceMe.Entry(Trace.Scope.Timer, "StatusBarManager.UpdateFreeDiskSpace");

            try
            {
                // When called from a thread other than the one owning the ToolStrip, the method
                // posts itself to the UI thread with BeginInvoke and returns at once. The posted
                // call then takes the else branch, and any exception it throws is raised on the UI
                // thread, not in the original caller.
                if (m_statusToolStrip.InvokeRequired)
                {
                    DriveInfoChange_Callback d = new DriveInfoChange_Callback(UpdateFreeDiskSpace);
                    m_statusToolStrip.BeginInvoke(d);
                }
                else
                {

                    // Lazily defaults the drive to the root of the customer home folder when no
                    // settings were loaded yet.
                    if (string.IsNullOrEmpty(m_diskInfo))
                    {
                        m_diskInfo = Path.GetPathRoot(m_systemHelper.GetCustomerHome());
                    }

                    // GetFreeDiskSpaceInfo also recolours the label; if it fails it returns null,
                    // and the label text is then set to null.
                    string diskInfo = GetFreeDiskSpaceInfo(m_diskInfo);

                    (m_statusToolStrip.Items["lblDiskInfo"] as ToolStripLabel).Text = diskInfo;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace.Scope.Timer,
                                    "StatusBarManager.UpdateFreeDiskSpace",
                                    ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Trace.Scope.Timer, "StatusBarManager.UpdateFreeDiskSpace");
            }
        }


        #endregion

        #region Method: SaveDiskSettings

        /// <summary>
        /// Save settings
        /// </summary>
        internal void SaveDiskSettings()
        {
            TraceMe.Entry(Trace.Scope.CustomMenu, "StatusBarManager::SaveDiskSettings()");
            try
            {
                // Settings live in appstore\_default\Console under the customer home, the same
                // place LoadDiskSettings reads, and the folder is created on the first save.
                string customerHome = Path.Combine(m_systemHelper.GetCustomerHome(),
                                                    "appstore\\_default\\Console\\");
                if (!Directory.Exists(customerHome))
                {
                    Directory.CreateDirectory(customerHome);
                }

                // create the xml document containing the disk settings
                string strFileName = Path.Combine(customerHome, "DiskSettings.xml");
                XmlDocument xmlDoc = new XmlDocument();
                // A missing file is seeded with a skeleton holding empty OnlineSettings and
                // OfflineSettings. An existing file is loaded instead, so content outside
                // OnlineSettings, such as OfflineSettings, is written back unchanged.
                if (!File.Exists(strFileName))
                {
                    xmlDoc.LoadXml("<ApplicationSettings><Version>1.0</Version><OnlineSettings/><OfflineSettings/></ApplicationSettings>");
                }
                else
                {
                    // Open file if there
                    xmlDoc.Load(strFileName);
                }
                // Add new higher order nodes
                XmlElement XmlElemNode1 = xmlDoc.CreateElement("Setting");
                // Builds <Setting Key="DiskName"><Value>drive</Value></Setting>, the shape
                // LoadDiskSettings reads back through the Key attribute and the text of the first
                // child.
                XmlAttribute attrKey = xmlDoc.CreateAttribute("Key");
                attrKey.Value = "DiskName";
                XmlElemNode1.Attributes.Append(attrKey);

                // Add drive name
                XmlElement XmlElemNode2 = xmlDoc.CreateElement("Value");
                // Ensures a drive name is written even if nothing was loaded or chosen yet.
                if (m_diskInfo == string.Empty)
                {
                    m_diskInfo = Path.GetPathRoot(m_systemHelper.GetCustomerHome());
                }
                XmlText XmlTextVal2 = xmlDoc.CreateTextNode(m_diskInfo);
                XmlElemNode2.AppendChild(XmlTextVal2);
                XmlElemNode1.AppendChild(XmlElemNode2);

                // Add  new higher order node
                XmlElement XmlElemNode3 = xmlDoc.CreateElement("Setting");
                attrKey = xmlDoc.CreateAttribute("Key");
                attrKey.Value = "Threshold";
                XmlElemNode3.Attributes.Append(attrKey);

                // Add disk threshold                    
                XmlElemNode2 = xmlDoc.CreateElement("Value");
                // The threshold is written as the integer's ToString, which LoadDiskSettings
                // parses back with Convert.ToInt32.
                XmlTextVal2 = xmlDoc.CreateTextNode(m_diskThreshold.ToString());
                XmlElemNode2.AppendChild(XmlTextVal2);
                XmlElemNode3.AppendChild(XmlElemNode2);

                // Attach the nodes to the parent node - Online node
                XmlNode onlineNode = xmlDoc.SelectSingleNode("//ApplicationSettings/OnlineSettings");
                if (onlineNode.ChildNodes.Count > 0)
                {
                    // RemoveAll clears the old entries, and any attributes on OnlineSettings, so
                    // each save leaves exactly one DiskName and one Threshold setting.
                    onlineNode.RemoveAll();
                }
                onlineNode.AppendChild(XmlElemNode1);

                onlineNode.AppendChild(XmlElemNode3);
                xmlDoc.Save(strFileName);
                xmlDoc = null;
            }
            catch (Exception ex)
            {
                // Failures are traced and not rethrown, so callers get no signal that the save did
                // not happen.
                TraceMe.TracePrint(Trace.Scope.CustomMenu, "", "Exception :- " + ex.Message.ToString());
            }
            finally
            {
                TraceMe.Exit(Trace.Scope.CustomMenu, "StatusBarManager::SaveDiskSettings()");
            }
        } // SaveDiskSettings

        #endregion

        #region Method: LoadDiskSettings

        /// <summary>
        /// Load drive settings
        /// </summary>
        private void LoadDiskSettings()
        {
            TraceMe.Entry(Trace.Scope.Timer, "StatusBarManager.LoadDiskSettings");

            XmlDocument xmlDoc = null;
            string driveName = string.Empty;

            try
            {
                // check if the file exist on the same folder or not
                string customerHome = Path.Combine(m_systemHelper.GetCustomerHome(),
                                                    "appstore\\_default\\Console\\");
                string strFileName = Path.Combine(customerHome, "DiskSettings.xml");
                // Without the file, the threshold keeps its current value and the drive falls back
                // to the default below.
                if (File.Exists(strFileName))
                {
                    xmlDoc = new XmlDocument();
                    // Open file if there
                    xmlDoc.Load(strFileName);

                    // Get the xml node to access online settings
                    XmlNode xmlNode = xmlDoc.SelectSingleNode("//ApplicationSettings/OnlineSettings");
                    if (xmlNode != null)
                    {
                        // Get all the child nodes and check for various parameters - threshold, disk name
                        foreach (XmlNode childNode in xmlNode.ChildNodes)
                        {
                            // Each Setting is matched on its Key attribute, and its value is the
                            // text of its first child element; other keys are ignored. A
                            // non-numeric Threshold makes Convert.ToInt32 throw, which skips the
                            // rest of the method, so the disk label keeps its previous text.
                            XmlAttribute attr = childNode.Attributes["Key"];
                            if (attr != null)
                            {
                                if (attr.Value == "DiskName")
                                {
                                    driveName = childNode.ChildNodes[0].InnerText;
                                }
                                else if (attr.Value == "Threshold")
                                {
                                    m_diskThreshold = Convert.ToInt32(childNode.ChildNodes[0].InnerText);
                                }
                            }
                        }
                    } // if (xmlNode != null)
                    xmlDoc = null;
                    xmlNode = null;
                } // if (File.Exists(strFileName))

                // An empty or absent DiskName falls back to the root of the customer home, e.g.
                // "C:\" for a home folder on drive C.
                if (driveName == string.Empty)
                {
                    driveName = m_systemHelper.GetCustomerHome();
                    driveName = Path.GetPathRoot(driveName);
                }

                // The stored copy is upper-cased, while the query below uses driveName as read
                // from the file.
                m_diskInfo = driveName.ToUpper();

                // Update the drive info to status bar.
                string diskInfo = GetFreeDiskSpaceInfo(driveName);
                (m_statusToolStrip.Items["lblDiskInfo"] as ToolStripLabel).Text = diskInfo;
                (m_statusToolStrip.Items["lblDiskInfo"] as ToolStripLabel).ToolTipText = diskInfo;

            }
            catch (Exception ex)
            {
                // Errors are traced and swallowed so that InitializeStatusBar can go on to the
                // method and worklist fields.
                TraceMe.TraceException(Trace.Scope.Timer,
                                        "StatusBarManager.LoadDiskSettings",
                                        ex);
            }
            finally
            {
                TraceMe.Exit(Trace.Scope.Timer, "StatusBarManager.LoadDiskSettings");
            }
        } // LoadDiskSettings

        #endregion

        #region GetFreeDiskSpaceInfo

        /// <summary>
        /// get the free disk space of the drive in GB
        /// </summary>
        /// <returns>free disk space in GB</returns>
        private string GetFreeDiskSpaceInfo(string driveName)
        {
            try
            {
                TraceMe.Entry(Trace.Scope.Timer, "StatusBarManager.GetFreeDiskSpaceInfo");
                long TotalFreeSpace = 0;
                double FreeSpaceInGigaBytes;
                string info = string.Empty;

                // DriveInfo accepts a drive letter or root such as "C" or "C:\". An invalid name
                // throws, and the method then returns null.
                DriveInfo p = new DriveInfo(driveName);
                // AvailableFreeSpace counts the bytes free to the current user. The next step
                // divides it by 1 << 30 (1,073,741,824), so 53,687,091,200 bytes gives 50.0 GB.
                TotalFreeSpace = p.AvailableFreeSpace;

                //Convert the values in bytes to GB
                FreeSpaceInGigaBytes = ((double)TotalFreeSpace) / (1 << 30);

                // The drive's root name, such as "C:\", is prefixed to the formatted resource
                // text, which receives the gigabyte value as its only argument.
                info = p.Name + String.Format(Resources.IDS_STR_FREE_DISK_SPACE, FreeSpaceInGigaBytes);

                // Checking here means every path that refreshes the disk text recolours the label:
                // loading, UpdateFreeDiskSpace and the settings dialog.
                CheckThreshold(FreeSpaceInGigaBytes);

                return info;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(Trace.Scope.Timer, "StatusBarManager.GetFreeDiskSpaceInfo", ex.ToString());
                return null;
            }
            finally
            {
                TraceMe.Exit(Trace.Scope.Timer, "StatusBarManager.GetFreeDiskSpaceInfo");
            }
        }

        #endregion

        #region CheckThreshold

        /// <summary>
        /// It checks the threshold of the disk space in GB and changes the color of the status field if less
        /// </summary>
        private void CheckThreshold(double freeSpaceInGB)
        {
            try
            {
                TraceMe.Entry(Trace.Scope.Timer, "StatusBarManager::CheckThreshold()");
                // Compares fractional gigabytes with the whole-number threshold: with a threshold
                // of 10, 9.5 GB turns the label red, while exactly 10.0 GB restores the normal
                // text colour.
                if (freeSpaceInGB < m_diskThreshold)
                {
                    m_statusToolStrip.Items["lblDiskInfo"].ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    m_statusToolStrip.Items["lblDiskInfo"].ForeColor = System.Drawing.SystemColors.ControlText;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace.Scope.Timer, "", "Exception :- " + ex.Message.ToString());
            }
            finally
            {
                TraceMe.Exit(Trace.Scope.Timer, "StatusBarManager::CheckThreshold()");
            }
        }

        #endregion        

        /// <summary>
        /// Hooked to the disk label by InitializeStatusBar. Opens DiskSettings prefilled with the
        /// current drive and threshold; on OK the new values are applied and shown at once, but
        /// they reach DiskSettings.xml only when SaveDiskSettings is called.
        /// </summary>
        void lblDiskInfo_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(Trace.Scope.CustomMenu, "StatusBarManager::lblDiskInfo_DoubleClick()");
                DiskSettings diskSettings = new DiskSettings();
                diskSettings.SelectedDriveName = m_diskInfo;
                diskSettings.Threshold = m_diskThreshold;

                if (diskSettings.ShowDialog() == DialogResult.OK)
                {
                    m_diskThreshold = diskSettings.Threshold;
                    m_diskInfo = diskSettings.SelectedDriveName;
                    string diskInfo = GetFreeDiskSpaceInfo(m_diskInfo);
                    m_statusToolStrip.Items["lblDiskInfo"].Text = diskInfo;
                    m_statusToolStrip.Items["lblDiskInfo"].ToolTipText = diskInfo;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace.Scope.CustomMenu, "StatusBarManager::lblDiskInfo_DoubleClick()", "Exception :- " + ex.Message.ToString());
            }
            finally
            {
                TraceMe.Exit(Trace.Scope.CustomMenu, "StatusBarManager::lblDiskInfo_DoubleClick()");
            }
        }

        /// <summary>
        /// this method updates the keyboard keys on the statusbar based on their current state
        /// </summary>
        internal void UpdateKeys()
        {
            const string FUNC_NAME = "StatusBarManager::UpdateKeys";
            TraceMe.Entry(Trace.Scope.MainApp, FUNC_NAME);
            try
            {
                // Each updater swallows its own exceptions, so a failing indicator does not stop
                // the others from being refreshed.
                UpdateNUMLock();
                UpdateCAPSLock();
                UpdateScrollLock();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(Trace.Scope.StatusBar,
                    FUNC_NAME,
                    "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(Trace.Scope.StatusBar, FUNC_NAME);
            }
        }

        /// <summary>
        /// this method finds whether the num lock key is on or off and changes display on status bar accordingly
        /// </summary>
        internal void UpdateNUMLock()
        {
            // Any failure, such as a missing label, is ignored and leaves the indicator as it was.
            try
            {

                int keyState;

                keyState = GetKeyState(0x90);//for NUM lock key

                //To mask off the high-order bit
                keyState &= 1;
                // After masking, 1 means the lock is toggled on, so the label is visible only
                // while the lock is active; the CAPS and SCROLL methods below follow the same
                // rule.
                if (keyState == 1)
                {
                    m_statusToolStrip.Items["lblNUM"].Visible = true;
                }
                else
                {
                    m_statusToolStrip.Items["lblNUM"].Visible = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// this method finds whether the caps lock key is on or off and changes display on status bar accordingly
        /// </summary>
        internal void UpdateCAPSLock()
        {
            try
            {

                int keyState;

                keyState = GetKeyState(0x14);//for CAPS lock key

                //To mask off the high-order bit
                keyState &= 1;
                if (keyState == 1)
                {
                    m_statusToolStrip.Items["lblCAPS"].Visible = true;
                }
                else
                {
                    m_statusToolStrip.Items["lblCAPS"].Visible = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// this method finds whether the Scroll lock key is on or off and changes display on status bar accordingly
        /// </summary>
        internal void UpdateScrollLock()
        {
            try
            {
                int keyState;

                keyState = GetKeyState(0x91);//for SCROLL lock key

                //To mask off the high-order bit
                keyState &= 1;
                if (keyState == 1)
                {
                    m_statusToolStrip.Items["lblSCROLL"].Visible = true;
                }
                else
                {
                    m_statusToolStrip.Items["lblSCROLL"].Visible = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Null or empty input shows the no-method text but leaves m_method unchanged, so
        /// LoadedMethod still returns the previous path. Otherwise the path is stored, shown
        /// trimmed, and set in full as the tooltip.
        /// </summary>
        internal void UpdateMethodNameField(string method)
        {
            const string FUNC_NAME = "StatusBarManager.UpdateMethodNameField";
            TraceMe.Entry(Trace.Scope.MainApp, FUNC_NAME);

            try
            {
                if (string.IsNullOrEmpty(method))
                {
                    TraceMe.TraceWarning(Trace.Scope.Timer, FUNC_NAME, "Statusbar: method is null or empty");
                    m_statusToolStrip.Items["lblMethodInfo"].Text = Resources.IDS_STR_NO_METHOD_LOADED;
                    m_statusToolStrip.Items["lblMethodInfo"].ToolTipText = Resources.IDS_STR_NO_METHOD_LOADED;
                    return;
                }
                m_method = method;
                string strMethodName = GetTrimmedPath(m_method);
                m_statusToolStrip.Items["lblMethodInfo"].Text = strMethodName;
                // Set the whole method name path as the tooltip
                m_statusToolStrip.Items["lblMethodInfo"].ToolTipText = m_method;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(Trace.Scope.MainApp, FUNC_NAME, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(Trace.Scope.MainApp, FUNC_NAME);
            }
        } // UpdateMethodNameField

        /// <summary>
        /// Unlike the method field, m_worklist is always overwritten, even with null or empty. Such
        /// input yields an empty trimmed name (a null path goes through GetTrimmedPath's catch), so
        /// the no-worklist text is shown while the tooltip is set to the input itself.
        /// </summary>
        internal void UpdateWorklistNameField(string worklist)
        {
            const string FUNC_NAME = "StatusBarManager.UpdateWorklistNameField";
            TraceMe.Entry(Trace.Scope.MainApp, FUNC_NAME);

            try
            {
                m_worklist = worklist;

                string strWorklistName = GetTrimmedPath(worklist);
                if (string.IsNullOrEmpty(strWorklistName)) // if no worklist then empty worklist name is empty returned
                {
                    strWorklistName = Resources.IDS_STR_NO_WORKLIST_LOADED;
                }
                m_statusToolStrip.Items["lblWorklistInfo"].Text = strWorklistName;
                // Set the whole worklist name path as the tooltip
                m_statusToolStrip.Items["lblWorklistInfo"].ToolTipText = worklist;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(Trace.Scope.MainApp, FUNC_NAME, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(Trace.Scope.MainApp, FUNC_NAME);
            }
        } // UpdateWorklistNameField

        #endregion Methods

    }// class
} // namespace
