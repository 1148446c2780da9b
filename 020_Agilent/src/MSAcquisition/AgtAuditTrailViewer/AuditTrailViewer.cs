/*
 * Shows acquisition method folders in a tree and, for the selected method, the version history
 * from its audit trail XML in a grid. Chosen pairs of versions go to an embedded comparison
 * viewer. The constructor reads the customer folder from the registry and builds the comparison
 * control and the help path. Load then fills the tree, binds the grid to the dataset table and
 * sorts it by version. m_MethodPath, kept in step with the folder text box, is combined with node
 * text by every handler that needs a method path. Comparing with another version takes two steps:
 * a menu click records one version and sets a flag, and the next grid row selection supplies the
 * other.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Diagnostics;
using Microsoft.Win32;
using Agilent.MSAcquisition.AgtMethodCompViewer;
using AGTPICSYSSERVICESLib;
using Agilent.MSAcquisition.AgtAuditTrailViewer.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MSAcquisition.AgtAuditTrailViewer.Properties;
using AgtVoyEngLauncherLib;
using Infragistics.Win.UltraWinGrid;


namespace Agilent.MSAcquisition.AgtAuditTrailViewer
{
    /// <summary>
    /// Handles all functionalities of Audit Trail Viewer
    /// </summary>
    public partial class AuditTrailViewer : Form
    {        
        #region Private Fields

        /// <summary>
        /// Instance of audit trail dataset class
        /// </summary>
        private AuditTrailDataSet m_DataSet = new AuditTrailDataSet();
        /// <summary>
        /// Holds customer home path
        /// </summary>
        private string m_CustHome;
        /// <summary>
        /// Holds current path of method
        /// </summary>
        private string m_MethodPath;
        /// <summary>
        /// Holds full path m_Method-1 for comparison.
        /// </summary>
        private string m_Method1_ForComp;
        /// <summary>
        /// Holds full path of method-2 for comparison.
        /// </summary>
        private string m_Method2_ForComp;
        /// <summary>
        /// Holds version of method-1 for comparison
        /// </summary>
        private string m_Version1_ForComp;
        /// <summary>
        /// Holds version of method-2 for comparison
        /// </summary>
        private string m_Version2_ForComp;
        /// <summary>
        /// Holds full path of selected method
        /// </summary>
        private string m_SelectedMethod;
        /// <summary>
        /// Flag for version comparison
        /// </summary>
        private bool m_CompareVersions;
        /// <summary>
        /// Flag for method comparison
        /// </summary>
        private bool m_CompareMethods;
        /// <summary>
        /// Flag to indicate whether to open Audit trail for 
        /// a single method
        /// </summary>
        private bool m_ViewSingleMethod;
        /// <summary>
        /// Holds Method comparison viewer dll interface
        /// </summary>
        private IMethodDiffViewer m_ifcMethCompViewer;
        /// <summary>
        /// Holds instance of method info RW class
        /// </summary>
        private IDravoViaRW m_MethodInfoRW;
        /// <summary>
        /// HOlds full path of HH installation directory.
        /// </summary>
        private string m_InstallHome = String.Empty; 
        /// <summary>
        /// Holds path of ACQ.chm., Help file path
        /// </summary>
        private string m_HelpFilePath = String.Empty;    

        #endregion Private Fields Ends Here

        #region Conditional Properties        
        
        #endregion Conditional Properties Ends Here
        
        #region Constructors

        /// <summary>
        /// Constructor for AuditTrailViewer
        /// </summary>        
        public AuditTrailViewer()
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.AuditTrailViewer");
            try
            {                
                // This must run first, because the tree node, the split container panels and the
                // grid used below exist only after it.
                InitializeComponent();
                // The methods root node comes from the form's resources; Mono's tree node deserialization keeps no node
                // name, so it is named here as the code looks it up.
                objectTreeView.Nodes[0].Name = Globals.METHODS_NODE_NAME;
                                
                 // Reads the customer folder from the local-machine registry. A missing key
                 // returns null, and Path.Combine on the next line then throws into the catch
                 // below, which skips every later step and leaves the comparison viewer and the
                 // method reader unset.
                 m_CustHome = GetValueFromRegistry("SOFTWARE\\Agilent\\MassHunter", "CustomerHome");
                 // Sets the default method root; a customer folder "D:\Data" gives
                 // "D:\Data\methods". Load and the folder text box may replace it later.
                 m_MethodPath = Path.Combine(m_CustHome, "methods");

                 // Adds the comparison control to the second panel of splitContainer2, beside the
                 // grid. If this throws, the catch below reports it.
                 CreateMethodCompViewer();

                 // This COM utility object is used only to read the install folder and is released
                 // right after that.
                 AGTPICSYSSERVICESLib.IUtility objUtil = new  AGTPICSYSSERVICESLib.UtilityClass();
                 m_InstallHome = objUtil.GetPicardHome();
                 // The help path is built in steps: install folder, "help\", the installed UI
                 // culture name, then "acq.chm". With culture "en-US" the result is
                 // "<install>\help\en-US\acq.chm".
                 m_HelpFilePath = Path.Combine(m_InstallHome, "help\\");
                 string culture = string.Empty;
                 culture = System.Globalization.CultureInfo.InstalledUICulture.Name;
                 m_HelpFilePath = Path.Combine(m_HelpFilePath, culture);
                 m_HelpFilePath = Path.Combine(m_HelpFilePath, "acq.chm");
                 
                 // Releases the COM reference at once instead of waiting for finalization. The
                 // IsComObject check keeps ReleaseComObject from throwing on a non-COM object.
                 if (objUtil != null && System.Runtime.InteropServices.Marshal.IsComObject(objUtil))
                 {
                     System.Runtime.InteropServices.Marshal.ReleaseComObject(objUtil);
                     objUtil = null;
                 }

                 // The method reader is created last. IsAcqMethodValid calls it, so FillMethods
                 // fails if construction stopped before this line.
                 m_MethodInfoRW = new DravoViaRW();
            }
            catch (Exception ex)
            {   
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.AuditTrailViewer", ex);
                // Errors are shown rather than rethrown, so the form still opens, possibly with
                // some fields left null.
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.AuditTrailViewer");
            }
        }

        #endregion Constructors Ends Here

        #region Non-Public Functions

        /// <summary>
        /// Instantiates the method comparison viewer
        /// </summary>
        private void CreateMethodCompViewer()
        {
            TraceMe.Entry(TraceMe.TL_Funnel, "AuditTrailViewer.CreateMethodCompViewer");
            
            try
            {
                // The control is docked to fill its panel and kept only through its
                // IMethodDiffViewer interface. The compare handlers and CheckIfAlreadyComparing
                // reach it through that interface.
                MethodCompViewer methodCompViewer = new MethodCompViewer();
              
                splitContainer2.Panel2.Controls.Add(methodCompViewer);
                methodCompViewer.Dock = DockStyle.Fill;

                m_ifcMethCompViewer = methodCompViewer;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Funnel, "AuditTrailViewer.CreateMethodCompViewer", ex);
                // Rethrows so that the constructor's catch traces and shows the error.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Funnel, "AuditTrailViewer.CreateMethodCompViewer");
            }
        }

        /// <summary>
        /// Fills methods Lists
        /// </summary>
        /// <param name="methodFolder">Folder name</param>
        private void FillMethods(string methodFolder)
        {
            TraceMe.Entry(TraceMe.TL_Funnel, "AuditTrailViewer.FillMethods");                        
            try
            {                
                // Clears the existing method nodes but keeps the root, so a new folder replaces
                // the list instead of adding to it.
                objectTreeView.Nodes["methodsNode"].Nodes.Clear();
                // Load sets m_ViewSingleMethod when a Method path was given, and GetFolderPath
                // clears it after a browse. In single mode methodFolder is not read at all.
                if (m_ViewSingleMethod)
                {
                    // An invalid single method throws with its path in the message. Load's catch
                    // shows it and the tree stays empty.
                    if (!IsAcqMethodValid(m_Method))
                    {
                        throw new Exception(string.Format(
                            Properties.Resources.Not_Valid_Acquisition_Method, m_Method));
                    }

                    // Only the last path segment becomes the node text: "D:\Data\methods\a.m"
                    // becomes "a.m". Either a backslash or the platform separator counts. Handlers
                    // rebuild the full path by combining m_MethodPath with this text.
                    AddMethodToTreeView(m_Method.Substring(m_Method.LastIndexOfAny(new[] { '\\', Path.DirectorySeparatorChar })+1));
                    numofMethodsStatusLabel.Text = 
                        string.Format(Properties.Resources.Number_of_Methods, 1);
                }
                else
                {
                    // Only directories named *.m directly under the folder are candidates;
                    // subfolders are not searched. If the folder does not exist, GetDirectories
                    // throws and the exception goes to the caller.
                    DirectoryInfo di = new DirectoryInfo(methodFolder);
                    DirectoryInfo[] diInfoList = di.GetDirectories("*.m", SearchOption.TopDirectoryOnly);

                    // Directories that fail validation get no node and raise no message.
                    foreach (DirectoryInfo fi in diInfoList)
                    {
                        //Validate the method directory
                        if (IsAcqMethodValid(fi.FullName))
                        {
                            AddMethodToTreeView(fi.Name);
                        }
                    }

                    numofMethodsStatusLabel.Text = 
                        string.Format(Properties.Resources.Number_of_Methods, diInfoList.GetLength(0));
                }             

                //Expand the tree view nodes
                objectTreeView.Nodes["methodsNode"].ExpandAll();
                
                objectTreeView.Nodes["methodsNode"].ExpandAll();

                //Set the first node as a selected node
                if (objectTreeView.Nodes["methodsNode"].Nodes.Count > 0)
                {
                    // Selecting the first child raises AfterSelect, which loads that method's
                    // versions into the dataset table. If no method was added, nothing is selected
                    // and the grid stays empty.
                    objectTreeView.SelectedNode = objectTreeView.Nodes["methodsNode"].Nodes[0];
                    // Gives the tree focus so the selection is shown highlighted.
                    objectTreeView.Select();
                }                
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Funnel, "AuditTrailViewer.FillMethods", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Funnel, "AuditTrailViewer.FillMethods");
            }
        }

        /// <summary>
        /// Add method to tree view
        /// </summary>
        private void AddMethodToTreeView(string method)
        {
            TraceMe.Entry(TraceMe.TL_Details, "AuditTrailViewer.AddMethodToTreeView");
            try
            {
                // Every method node gets the shared context menu. objectTreeView_MouseUp and
                // ultraGrid_MouseUp show or hide its items depending on where it opens.
                TreeNode tNode = new TreeNode(method);
                tNode.ContextMenuStrip = methodContextMenuStrip;

                //Set tag property to identify the method node.
                tNode.Tag = "MethodNode";
                // The "MethodNode" tag set above is the marker every handler checks before acting
                // on a node. The root node never gets it.
                objectTreeView.Nodes["methodsNode"].Nodes.Add(tNode);                
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(
                    TraceMe.TL_Details, "AuditTrailViewer.AddMethodToTreeView", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Details, "AuditTrailViewer.AddMethodToTreeView");
            }
        }

        /// <summary>
        /// Opens folder browse dialog and selects 
        /// directory.
        /// </summary>
        /// <param name="description">Dialog description</param>
        /// <param name="startLoc">Start location</param>
        private string GetFolderPath(string description, string startLoc)
        {
            TraceMe.Entry(TraceMe.TL_Funnel, "AuditTrailViewer.GetFolderPath");
            try
            {
                FolderBrowserDialog folderDlg = new FolderBrowserDialog();
                // The dialog opens at startLoc and offers no new-folder button.
                folderDlg.ShowNewFolderButton = false;

                //Set the dialog's description
                folderDlg.Description = description;
                folderDlg.SelectedPath = startLoc;

                //Open dialog and select the path if OK button is pressed.
                if (DialogResult.OK == folderDlg.ShowDialog())
                {
                    // A confirmed choice leaves single-method mode, so FillMethods lists the
                    // chosen folder instead of m_Method.
                    m_ViewSingleMethod = false;
                    return folderDlg.SelectedPath;
                }

                // Cancel returns an empty string, and btnBrowseRootFolder_Click does nothing for
                // it.
                return String.Empty;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(
                    TraceMe.TL_Funnel, "AuditTrailViewer.GetFolderPath", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Funnel, "AuditTrailViewer.GetFolderPath");
            }
        }

        /// <summary>
        /// Cancels compare version operation.
        /// </summary>
        private void CancelCompareVersionOperation()
        {
            TraceMe.Entry(TraceMe.TL_Funnel, "AuditTrailViewer.CancelCompareVersionOperation");
            try
            {
                // Ends the pick-a-second-version mode that
                // withAnotherVersionToolStripMenuItem1_Click starts, and restores both cursors
                // that handler changed.
                m_CompareVersions = false;
                this.Cursor = Cursors.Default;
                ultraGrid.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Funnel, "AuditTrailViewer.CancelCompareVersionOperation", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Funnel, "AuditTrailViewer.CancelCompareVersionOperation");
            }
        }

        /// <summary>
        /// Gets a value specified by its name from the registry. 
        /// </summary>
        /// <param name="registryKey">Registry key on localmachine</param>
        /// <param name="name">Name of the registry value like installhome</param>
        internal static string GetValueFromRegistry(string registryKey, string name)
        {
            TraceMe.Entry(TraceMe.TL_Funnel, "AuditTrailViewer.GetValueFromRegistry");

            RegistryKey localMachineKey = null;
            try
            {
                string ret = null;

                // Only LocalMachine is searched; registryKey is a path below it.
                localMachineKey = Registry.LocalMachine;
                // OpenSubKey returns null for a missing key, which makes the method return null.
                // If the key exists it must hold the named value, because GetValue's result has
                // ToString called on it directly.
                RegistryKey subkey = localMachineKey.OpenSubKey(registryKey);

                if (subkey != null)
                {
                    ret = subkey.GetValue(name).ToString();
                    subkey.Close();
                }

                return ret;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Funnel, "AuditTrailViewer.GetValueFromRegistry", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Funnel, "AuditTrailViewer.GetValueFromRegistry");
                // Closes the LocalMachine handle in finally, so it is closed on both success and
                // failure.
                if (localMachineKey != null)
                    localMachineKey.Close();
            }
        }

        /// <summary>
        ///  Fills versions grid
        /// </summary>
        /// <param name="methodName">Method Name</param>
        private void FillVersionsGrid(string methodName)
        {
            TraceMe.Entry(TraceMe.TL_Funnel, "AuditTrailViewer.FillVersionsGrid");
            try
            {   
                // The file location is built in three steps: m_MethodPath "D:\Data\methods" and
                // method "a.m" give "D:\Data\methods\a.m\Versions\AuditTrail.xml".
                string auditTrailPath = Path.Combine(m_MethodPath, methodName);
                auditTrailPath = Path.Combine(auditTrailPath, "Versions");
                auditTrailPath = Path.Combine(auditTrailPath, "AuditTrail.xml");

                // A method without this file gets no rows. The caller has already cleared the
                // table, so the grid shows empty.
                if (!File.Exists(auditTrailPath)) return;

                //Create an instance of XmlDocument
                XmlDocument xDoc = new XmlDocument();
                // A null resolver stops the load from fetching external DTDs or entities.
                xDoc.XmlResolver = null;

                //Load AuditTrail.xml file.
                xDoc.Load(auditTrailPath);

                // Each AuditTrail element under the MethodAuditTrail root becomes one row. Child
                // elements are looked up by the dataset column names, so the XML element names
                // must match those names exactly.
                XmlNodeList versionHistoriesList = xDoc.SelectNodes("//MethodAuditTrail/AuditTrail");
                foreach (XmlNode authorHistories in versionHistoriesList)
                {
                    // Rows are appended to the table bound to the grid. If a child element is
                    // missing, SelectSingleNode returns null and the InnerText access throws,
                    // which stops the loop after earlier rows were already added.
                    AuditTrailDataSet.AuditTrailRow versionRowObj = m_DataSet.AuditTrail.NewAuditTrailRow();
                    versionRowObj.Version = authorHistories.SelectSingleNode(m_DataSet.AuditTrail.VersionColumn.ColumnName).InnerText;
                    // Strips any domain prefix from the user and reformats the date for the
                    // current culture, so the table holds display text rather than the raw XML
                    // values.
                    versionRowObj.UserName = GetUserName(authorHistories.SelectSingleNode(m_DataSet.AuditTrail.UserNameColumn.ColumnName).InnerText);
                    versionRowObj.DateTime = GetDateFromString(authorHistories.SelectSingleNode(m_DataSet.AuditTrail.DateTimeColumn.ColumnName).InnerText);
                    versionRowObj.Reason = authorHistories.SelectSingleNode(m_DataSet.AuditTrail.ReasonColumn.ColumnName).InnerText;
                    m_DataSet.AuditTrail.AddAuditTrailRow(versionRowObj);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Funnel, "AuditTrailViewer.FillVersionsGrid", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Funnel, "AuditTrailViewer.FillVersionsGrid");
            }
        }

        /// <summary>
        /// Gets a data string from underlying input format YYYY-MM-DDTHH:MM:SSZ
        /// </summary>
        /// <param name="dateTime">DateTime string</param>
        private string GetDateFromString(string dateTime)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.GetDateFrom");

            try
            {
                CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
                // The text must match the pattern exactly, including the literal 'T' between date
                // and time and the trailing 'Z'. Anything else throws FormatException, which is
                // rethrown to FillVersionsGrid. The null provider means the current culture is
                // used for parsing.
                DateTime date = DateTime.ParseExact(
                dateTime, "yyyy-MM-ddTHH:mm:ssZ", null);
                // Returns the value as text in the current culture's default date and time
                // pattern, so sorting that column in the grid is textual.
                return date.ToString(ci);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.GetDateFrom", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.GetDateFrom");
            }
        }

        /// <summary>
        /// Extracts user name
        /// </summary>
        /// <param name="userName">Complete user name</param>
        /// <returns>Authors alone</returns>
        private string GetUserName(string userName)
        {
            TraceMe.Entry(TraceMe.TL_Details, "AuditTrailViewer.GetUserName");
            try
            {
                // Splits on backslashes and drops empty pieces. "DOMAIN\name" gives "name" and
                // "name" alone gives itself. A value with three pieces returns the first, and an
                // empty or all-backslash value returns "".
                string[] splitedData = userName.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                if (splitedData != null && splitedData.Length > 0)
                {
                    if (splitedData.Length == 2)
                        return splitedData[1];
                    else
                        return splitedData[0];
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Details, "AuditTrailViewer.GetUserName", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Details, "AuditTrailViewer.GetUserName");
            }
        }

        /// <summary>
        /// View method by launching method editor using
        /// process start.
        /// </summary>
        /// <param name="acqMethod">Acquisition method</param>
        private void ViewMethod(string acqMethod)
        {
            TraceMe.Entry(TraceMe.TL_Funnel, "AuditTrailViewer.ViewMethod");
            ProcessStartInfo startInfo = null;
            Process process = null;
            try
            {
                startInfo = new ProcessStartInfo();
                // Only a file name is given, so the process start lookup finds the executable
                // rather than a fixed path.
                startInfo.FileName = "AgtMassHunterAcquisition.exe";
                // The path is quoted so that one with spaces stays a single argument, e.g.
                // OfflineMethodEditor /Method="D:\My Methods\a.m" /ReadOnly, which opens the
                // editor read-only.
                string arguments = "OfflineMethodEditor /Method=\"" + acqMethod + "\" /ReadOnly";
                startInfo.Arguments = arguments;

                process = new Process();
                process.StartInfo = startInfo;
                // Start returns without waiting for the editor to exit, so the viewer stays usable
                // while it runs.
                process.Start();                
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Funnel, "AuditTrailViewer.ViewMethod", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Funnel, "AuditTrailViewer.ViewMethod");
            }
        }

        /// <summary>
        /// This method is used to validate the acquisition methods.
        /// </summary>
        /// <param name="methodPath">Acquisition method path.</param>
        /// <returns>true or false.</returns>
        private bool IsAcqMethodValid(string methodPath)
        {
            TraceMe.Entry(TraceMe.TL_Details, "AuditTrailViewer.IsAcqMethodValid");
            
            try
            {
                // Asks the method reader whether the path is a valid method of the acquisition
                // type. m_MethodInfoRW must have been created by the constructor.
                return m_MethodInfoRW.IsMethodValid(
                    methodPath, EnumMethodType.MU_MTYPE_ACQ);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Details, "AuditTrailViewer.IsAcqMethodValid", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Details, "AuditTrailViewer.IsAcqMethodValid");
            }
        }

        /// <summary>
        /// Selects latest version of method
        /// </summary>
        private void SelectLastVersionRow()
        {
            TraceMe.Entry(TraceMe.TL_Funnel, "AuditTrailViewer.SelectLastVersionRow");
            try
            {
                // Rows are scanned in display order. The first row whose version text equals the
                // checked-out name exactly, case included, is selected and made active. If no row
                // matches, the current selection is left as it was.
                foreach (UltraGridRow rowObj in ultraGrid.Rows)
                {
                    if (String.Equals(
                        rowObj.Cells[m_DataSet.AuditTrail.VersionColumn.ColumnName].Text,
                            Properties.Resources.Checked_Out_Version_Name))
                    {
                        // Clearing first leaves exactly one selected row, which the view and
                        // compare handlers read as Selected.Rows[0].
                        ultraGrid.Selected.Rows.Clear();
                        ultraGrid.Selected.Rows.Add(rowObj);
                        rowObj.Activate();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Funnel, "AuditTrailViewer.SelectLastVersionRow", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Funnel, "AuditTrailViewer.SelectLastVersionRow");
            }
        }

        /// <summary>
        /// Verifies the current state of audit trail viewer
        /// </summary>
        /// <returns>True if launched in Running mode else False</returns>        
        private bool GetAuditTrailMode()
        {
            TraceMe.Entry(TraceMe.TL_Details, "AuditTrailViewer.GetAuditTrailMode");

            // Starts as running; only an engine reported as stopped turns the result false. An
            // empty state list therefore counts as running.
            bool running = true;
            Array enginecmdStatus = null;
            Array enginestatus = null;

            IAgtVoyEngLauncher Agt = null;

            try
            {
                Agt = new AgtVoyEngLauncherClass();
                // The launcher returns two arrays. Only the second is examined, and each element
                // is compared by its string form.
                Agt.GetEngineStates(out enginecmdStatus, out enginestatus);

                foreach (object currentState in enginestatus)
                {
                    // One stopped engine is enough: any list that contains "ENG_STOPPED" gives
                    // false, whatever the other entries say.
                    if (currentState.ToString().Equals("ENG_STOPPED") )
                    {
                        running = false;
                        break;
                    }
                }

                // Both comparison handlers pass this flag as the mode argument of
                // CompareMethodVersions.
                return running;                   
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Details, "AuditTrailViewer.GetAuditTrailMode", ex);
                throw;
            }
            finally
            {
                // Releases the launcher COM object in finally, so it is freed whether the state
                // query succeeds or throws.
                if (Agt != null && System.Runtime.InteropServices.Marshal.IsComObject(Agt))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(Agt);
                Agt = null;
                TraceMe.Exit(TraceMe.TL_Details, "AuditTrailViewer.GetAuditTrailMode");
            }
        }

        /// <summary>
        /// View method from specified version
        /// </summary>
        /// <param name="method">Method to view</param>
        /// <param name="version">Version to view</param>
        private void ViewVersion(string method, string version)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.ViewVersion");
            try
            {
                MethodPane methodPaneForm = null;
                
                try
                {                    
                    // The pane gets the method path, then Init, then the version to load, in that
                    // order. Its title is filled from a format resource with the method path.
                    methodPaneForm = new MethodPane();
                    methodPaneForm.AcqMethod = method;
                    methodPaneForm.Init();
                    methodPaneForm.LoadMethodFromVersion(version);

                    methodPaneForm.Text = String.Format(
                        Properties.Resources.Method_Editor_Title, method);

                    // Opens modal with this form as owner, so the viewer waits until the pane
                    // closes. The pane's COM objects are released once ShowDialog returns.
                    methodPaneForm.ShowDialog(this);
                    methodPaneForm.ReleaseComObjects();
                }
                finally
                {
                    if (methodPaneForm != null)
                    {
                        methodPaneForm = null;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.ViewVersion", ex);                
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.ViewVersion");
            }
        }

        /// <summary>
        /// Checks if some other comparison is in progress
        /// </summary>
        private bool CheckIfAlreadyComparing()
        {
            TraceMe.Entry(TraceMe.TL_Details, "AuditTrailViewer.CheckIfAlreadyComparing");
            try
            {
                // IsComparing comes from the embedded viewer. When it is true the user is told,
                // and the callers drop their request instead of starting a second comparison.
                if (m_ifcMethCompViewer.IsComparing)
                {
                    AgtMessageBox.Show(this, Properties.Resources.Another_Comp_In_Progress, 
                        MessageBoxIcon.Information);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(
                    TraceMe.TL_Details, "AuditTrailViewer.CheckIfAlreadyComparing", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Details, "AuditTrailViewer.CheckIfAlreadyComparing");
            }
        }

        /// <summary>
        /// Process Command key specific to the form, Currently overidden to handle 
        /// the F1 press, to display help.
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="keyData">key pressed</param>
        /// <returns>Whether key pressed is valid or not.</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.ProcessCmdKey");
            try
            {
                // Only F1 is handled here. Every other key, and F1 when an exception occurs, goes
                // to the base handling at the end.
                if (keyData == Keys.F1)
                {
                    string HelpID = string.Empty;
                    // A missing help file gets a message instead of the help call. Returning true
                    // still marks the key as handled.
                    if (!File.Exists(m_HelpFilePath))
                    {
                        MessageBox.Show(Properties.Resources.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                        return true;
                    }
                    
                    // Opens the same fixed topic id as the Help menu item, using TopicId
                    // navigation inside the help file.
                    HelpID = 57120L.ToString();
                    Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, HelpID);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only traced, with no message box, and execution goes on to the
                // base call.
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.ProcessCmdKey", ex);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.ProcessCmdKey");
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Obtains the versions in a sequential manner
        /// </summary>
        /// <param name="ver1">first version to compare</param>
        /// <param name="ver2">second version to compare</param>
        /// <param name="newVer">newer version</param>
        /// <param name="oldVer">older version</param>
        private static void GetVersionsInComparisonOrder(string ver1, string ver2,
                                            out string newVer, out string oldVer)
        {
            TraceMe.Entry(TraceMe.TL_Details, "AuditTrailViewer.GetVersionsInComparisonOrder");
            try
            {
                newVer = null;
                oldVer = null;

                // The checked-out entry always counts as newest, compared without case. ("3",
                // checked-out) gives new = checked-out and old = "3". If both are checked-out, the
                // first is taken as newer.
                if (string.Equals(ver1, Resources.Checked_Out_Version_Name, StringComparison.OrdinalIgnoreCase))
                {
                    newVer = ver1;
                    oldVer = ver2;
                    return;
                }

                if (string.Equals(ver2, Resources.Checked_Out_Version_Name, StringComparison.OrdinalIgnoreCase))
                {
                    newVer = ver2;
                    oldVer = ver1;
                    return;
                }

                int iVer1;
                // Other versions must parse as integers. A non-numeric one throws
                // InvalidDataException, which the calling handler shows.
                bool success = Int32.TryParse(ver1, out iVer1);
                if (!success)
                {
                    throw new System.IO.InvalidDataException(Properties.Resources.Invalid_Version);
                }

                int iVer2;
                success = Int32.TryParse(ver2, out iVer2);
                if (!success)
                {
                    throw new System.IO.InvalidDataException(Properties.Resources.Invalid_Version);
                }

                // Compares as numbers, not text. ("3","12") gives new "12" and old "3", where a
                // text comparison would rank "3" higher. Equal numbers make ver2 the newer one.
                if (iVer1 > iVer2)
                {
                    newVer = ver1;
                    oldVer = ver2;
                }
                else
                {
                    newVer = ver2;
                    oldVer = ver1;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Details, "AuditTrailViewer.GetVersionsInComparisonOrder", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Details, "AuditTrailViewer.GetVersionsInComparisonOrder");
            }
        }

        /// <summary>
        /// Orders version cells by number, with the checked-out entry last.
        /// </summary>
        private class VersionSortComparer : System.Collections.IComparer
        {
            /// <summary>
            /// The grid calls this as the Version column's sort comparer, so both arguments are
            /// cells and they are compared by their displayed text.
            /// </summary>
            public int Compare(object x, object y)
            {
                string textX = ((UltraGridCell)x).Text;
                string textY = ((UltraGridCell)y).Text;
                bool outX = string.Equals(textX, Resources.Checked_Out_Version_Name, StringComparison.OrdinalIgnoreCase);
                bool outY = string.Equals(textY, Resources.Checked_Out_Version_Name, StringComparison.OrdinalIgnoreCase);
                // If either cell is checked-out, bool ordering decides. true sorts after false, so
                // the checked-out cell goes last, and two checked-out cells compare equal.
                if (outX || outY) return outX.CompareTo(outY);
                int verX;
                int verY;
                // When both parse, they sort numerically, so "9" comes before "10". Otherwise an
                // ordinal text comparison is used.
                if (Int32.TryParse(textX, out verX) && Int32.TryParse(textY, out verY))
                    return verX.CompareTo(verY);
                return string.Compare(textX, textY, StringComparison.Ordinal);
            }
        }

        #endregion Non-Public Functions Ends Here

        #region Control Events

        /// <summary>
        /// Event handler for exit toolstrip menu item.
        /// Exits the application.
        /// </summary>
        /// <param name="sender">Object sender who generates event</param>
        /// <param name="e">EventArgs object</param>
        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.exitToolStripMenuItem_Click");
            // Closes the form through the normal closing path; the designer's Dispose then
            // releases the components container.
            Close();
            TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.exitToolStripMenuItem_Click");
        }

        private void objectTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.objectTreeView_AfterSelect");
            try
            {
                // The table is cleared on every selection. Picking the root, or picking the second
                // method of a method comparison, therefore leaves the grid empty.
                m_DataSet.AuditTrail.Rows.Clear();

                //Step 1: Function exits by checking the node's parent. 
                //        Root Node's parent will be always null.
                if (e.Node.Parent == null) return;

                // Kept as the method path that both version comparisons pass to the viewer. It is
                // rebuilt from the current m_MethodPath and the node text.
                m_SelectedMethod = Path.Combine(m_MethodPath, e.Node.Text);

                //Step 2: If methods compare, set m_Method2_ForComp
                //        and function can exit.
                if (m_CompareMethods)
                {                    
                    // When toolStripMenuItem3_Click has started a method comparison, this
                    // selection becomes the second method and the flag is cleared. No versions are
                    // loaded for it.
                    m_Method2_ForComp = m_SelectedMethod;
                    m_CompareMethods = false;
                    return;
                }

                //Step 3: If Tag is method node then fill the versions grid.
                //case of current selection is method.
                switch (e.Node.Tag.ToString())
                {
                    // Only method nodes load versions. The tag must be non-null here, or ToString
                    // throws and the catch shows the error.
                    case "MethodNode":
                        FillVersionsGrid(e.Node.Text);
                        // After the table is filled, the checked-out row is preselected if one
                        // exists.
                        SelectLastVersionRow();
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.objectTreeView_AfterSelect", ex);
                // Errors from reading the file (bad XML, missing elements, unparseable dates) land
                // here and are shown. Rows added before the failure stay in the table.
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.objectTreeView_AfterSelect");
            }
        }

        /// <summary>
        /// Event helper function for Form load
        /// </summary>
        private void AuditTrailViewer_Load(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.AuditTrailViewer_Load");
            try
            {                
                //if only one method name is specified.
                if (!String.IsNullOrEmpty(m_Method))
                {
                    //Tell bool.
                    m_ViewSingleMethod = true;
                    //Display method's path
                    txtRootFolder.Text = m_Method.Substring(0, m_Method.LastIndexOfAny(new[] { '\\', Path.DirectorySeparatorChar }));
                }
                else
                {
                    // Outside single mode the box shows the customer methods folder. In single
                    // mode m_Method must contain a separator, or the Substring above gets -1 and
                    // throws.
                    txtRootFolder.Text = Path.Combine(m_CustHome, "methods");
                }
                // Receives m_MethodPath, which txtRootFolder_TextChanged has just copied from the
                // box if its text changed. With Method "D:\Data\x\a.m", box and path become
                // "D:\Data\x", so node paths rebuild as "D:\Data\x\a.m".
                FillMethods(m_MethodPath);

                // The grid is bound after FillMethods, whose first-node selection has already
                // filled the table. The grid shows those rows once bound.
                ultraGrid.DataSource = m_DataSet.AuditTrail;
                // The Version column sorts with VersionSortComparer and ascending, so versions run
                // upward numerically with the checked-out entry at the bottom.
                // withPreviousVersionToolStripMenuItem1_Click relies on this order to find the
                // previous row.
                ultraGrid.DisplayLayout.Bands[0].Columns[m_DataSet.AuditTrail.VersionColumn.ColumnName].SortComparer =
                    new VersionSortComparer();
                ultraGrid.DisplayLayout.Bands[0].SortedColumns.Add(
                    m_DataSet.AuditTrail.VersionColumn.ColumnName, descending: false);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.AuditTrailViewer_Load", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.AuditTrailViewer_Load");
            }
        }

        private void btnBrowseRootFolder_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.btnBrowseRootFolder_Click");
            try
            {
                // The dialog opens at the current method folder.
                string rootFolder = GetFolderPath(
                    Properties.Resources.Select_Method_File_Location, 
                    m_MethodPath);

                if (String.IsNullOrEmpty(rootFolder)) return;

                // The text is set before FillMethods because TextChanged updates m_MethodPath.
                // AfterSelect uses that field when FillMethods selects the first node.
                txtRootFolder.Text = rootFolder;
                FillMethods(rootFolder);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.btnBrowseRootFolder_Click", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.btnBrowseRootFolder_Click");
            }
        }

         /// <summary>
         /// Event handler to for method Text Change
         /// </summary>
        private void txtRootFolder_TextChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.txtRootFolder_TextChanged");
            try
            {
                // An empty box leaves the previous m_MethodPath in place. Typing a path changes
                // the field at once but does not refill the tree; only Load and browsing do that.
                if (String.IsNullOrEmpty(txtRootFolder.Text)) return;

                //Set value to MethodPath as well so that user will not have to 
                //browse method file location text box.
                m_MethodPath = txtRootFolder.Text;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.txtRootFolder_TextChanged", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.txtRootFolder_TextChanged");
            }
        }

        /// <summary>
        /// Event handler to view method
        /// </summary>
        private void viewMethodToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.viewMethodToolStripMenuItem_Click");

            // Saves the current cursor so the finally block can restore it, even when the editor
            // fails to launch.
            Cursor ucurOrg = this.Cursor;
            try
            {
                if (objectTreeView.SelectedNode == null)
                    {
                        AgtMessageBox.Show(this, Properties.Resources.Select_Method_To_View, 
                                                    MessageBoxIcon.Information);
                        return;
                    }  
                
                // Only method nodes launch the editor. The root node does nothing and shows no
                // message.
                if (objectTreeView.SelectedNode.Tag.ToString() == "MethodNode")
                {                        
                    this.Cursor = Cursors.WaitCursor;
                    ViewMethod(Path.Combine(m_MethodPath, objectTreeView.SelectedNode.Text));                   
                }                
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.viewMethodToolStripMenuItem_Click", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = ucurOrg;
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.viewMethodToolStripMenuItem_Click");
            }
        }

        /// <summary>
        /// The context menu is shared with the grid, so all three items are hidden first and only
        /// the view item is shown again for method nodes. The compare items appear only when the
        /// menu is opened from the grid.
        /// </summary>
        private void objectTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.objectTreeView_MouseUp");
            try
            {
                //IF there is no selection return.
                if (objectTreeView.SelectedNode == null) return;

                //default option
                viewMethodContextMenuItem.Visible = false;
                cmpWithAnotherVerContextMenuItem.Visible = false;
                cmpWithPrevVerContextMenuItem.Visible = false;

                if (objectTreeView.SelectedNode.Tag.ToString() == "MethodNode")
                {                    
                    viewMethodContextMenuItem.Visible = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.objectTreeView_MouseUp", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.objectTreeView_MouseUp");
            }
        }

        /// <summary>
        /// Builds backslash-joined paths for the selected method and the node above it. PrevNode is
        /// null for the first method, and the resulting exception is shown by the catch.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.toolStripMenuItem2_Click");
            try
            {   
                //if there is no selected node or selected node is root return.
                if (objectTreeView.SelectedNode == null) return;

                switch (objectTreeView.SelectedNode.Tag.ToString())
                {
                    case "MethodNode":

                        string methodPath = m_MethodPath + "\\" + objectTreeView.SelectedNode.Text;
                                                
                        string methodPath1 = m_MethodPath + "\\" + objectTreeView.SelectedNode.PrevNode.Text;
                                                
                        break;                    
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.toolStripMenuItem2_Click", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.toolStripMenuItem2_Click");
            }
        }

        /// <summary>
        /// Starts a method-to-method comparison. The selected method becomes the first path, and
        /// m_CompareMethods makes objectTreeView_AfterSelect record the next selected node as the
        /// second. Folder "D:\M" and node "a.m" give "D:\M\a.m".
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.toolStripMenuItem3_Click");
            try
            {
                //if there is no selected node or selected node is root return.
                if (objectTreeView.SelectedNode == null) return;

                switch (objectTreeView.SelectedNode.Tag.ToString())
                {
                    case "MethodNode":
                        m_Method1_ForComp = m_MethodPath + "\\" + objectTreeView.SelectedNode.Text;
                        m_CompareMethods = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.toolStripMenuItem3_Click", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.toolStripMenuItem3_Click");
            }
        }

        private void ultraGrid_MouseUp(object sender, MouseEventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.ultraGrid_MouseUp");
            try
            {
                // Only a right-button release opens the menu.
                if (e.Button != System.Windows.Forms.MouseButtons.Right) return;

                // From the grid, the shared menu hides the view item and shows both compare items.
                viewMethodContextMenuItem.Visible = false;
                cmpWithPrevVerContextMenuItem.Visible = true;
                cmpWithAnotherVerContextMenuItem.Visible = true;

                // The items are only switched on here, and only with at least two rows, the
                // minimum for a pair. With fewer rows they keep their current Enabled state.
                if (ultraGrid.Rows.Count > 1)
                {
                    cmpWithPrevVerContextMenuItem.Enabled = true;
                    cmpWithAnotherVerContextMenuItem.Enabled = true;
                }
                
                Point pt = new Point(e.X, e.Y);
                // Hit-tests the release point. The menu opens only over a selectable element that
                // belongs to a row, so headers and empty space open nothing.
                Infragistics.Win.UIElement uiElement = ((UltraGrid)sender).DisplayLayout.UIElement.ElementFromPoint(pt);

                if (uiElement == null) return;
                if (uiElement.SelectableItem == null || !(uiElement.SelectableItem.IsSelectable)) return;
                
                UltraGridRow row = (uiElement.GetContext(typeof(UltraGridRow))) as UltraGridRow;

                if (row != null)
                {
                    // The menu opens at the click point, and that row becomes selected and active,
                    // so the compare handlers read it as Selected.Rows[0].
                    methodContextMenuStrip.Show(ultraGrid, pt);
                    row.Selected = true;
                    row.Activate();
                }
            }
            catch (Exception ex)
            {                
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.ultraGrid_MouseUp", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.ultraGrid_MouseUp");
            }
        }

        /// <summary>
        /// Event handler for view version tool strip menu
        /// item.
        /// </summary>
        private void viewVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.viewVersionToolStripMenuItem_Click");
            Cursor ucurOrg = this.Cursor;
            try
            {
                if (objectTreeView.SelectedNode == null)
                    {
                        AgtMessageBox.Show(this, Properties.Resources.Select_Method_Version_To_View, 
                                                    MessageBoxIcon.Information);
                        return;
                    }

                if (ultraGrid.Selected.Rows == null || ultraGrid.Selected.Rows.Count <= 0)
                    {
                        AgtMessageBox.Show(this, Properties.Resources.Select_Method_Version_To_View, 
                                                    MessageBoxIcon.Information);
                        return;
                    }
                    
                // The version comes from the first selected row and the method from the selected
                // tree node. The pane then loads that version of that method.
                string version = ultraGrid.Selected.Rows[0].Cells[m_DataSet.AuditTrail.VersionColumn.ColumnName].Text;
                    
                string method = Path.Combine(m_MethodPath, objectTreeView.SelectedNode.Text);
                    		
                this.Cursor = Cursors.WaitCursor;                                
                ViewVersion(method, version);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.viewVersionToolStripMenuItem_Click", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = ucurOrg;
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.viewVersionToolStripMenuItem_Click");
            }
        }

        private void withPreviousVersionToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.withPreviousVersionToolStripMenuItem1_Click");
            try
            {			
                if (ultraGrid.Selected.Rows == null || ultraGrid.Selected.Rows.Count <= 0)
                    {
                        AgtMessageBox.Show(this, Properties.Resources.Select_Method_Version_To_Compare, 
                                                    MessageBoxIcon.Information);
                        return;
                    }

                //if someother comparison is going on, return
                if (CheckIfAlreadyComparing()) return;

                UltraGridRow row = ultraGrid.Selected.Rows[0];
                // The index is the row's position in the sorted display, so index - 1 is the
                // version listed just above. The first row, index 0, has no predecessor and the
                // click does nothing.
                int index = ultraGrid.Rows.IndexOf(row);

                if (index <= 0) return;

                UltraGridRow previousVersionRow = ultraGrid.Rows[index - 1];
                string currVer = row.Cells[m_DataSet.AuditTrail.VersionColumn.ColumnName].Text;
                string prevVer = previousVersionRow.Cells[m_DataSet.AuditTrail.VersionColumn.ColumnName].Text;
               
                string newVer;
                string oldVer;
                // The engine mode is read before the versions are ordered. A failure in either
                // step ends the handler through the catch.
                bool mode = GetAuditTrailMode();
                
                // The order comes from the version values, not their display positions. Selecting
                // the checked-out row with "4" above it gives old "4" and new checked-out.
                GetVersionsInComparisonOrder(currVer, prevVer, out newVer, out oldVer);

                // The viewer always receives the older version first, then the newer.
                m_ifcMethCompViewer.CompareMethodVersions(
                    mode, m_SelectedMethod, oldVer, newVer);

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.withPreviousVersionToolStripMenuItem1_Click", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.withPreviousVersionToolStripMenuItem1_Click");
            }
        }

        private void withAnotherVersionToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.withAnotherVersionToolStripMenuItem1_Click");
            try
            {
                if (ultraGrid.Selected.Rows == null || ultraGrid.Selected.Rows.Count <= 0)
                    {
                        AgtMessageBox.Show(this, Properties.Resources.Select_Method_Version_To_Compare, 
                                                    MessageBoxIcon.Information);
                        return;
                    }

                //set cursor to indicate that compare version can be done 
                this.Cursor = Cursors.No;
                // The changed cursors mark pick mode. CancelCompareVersionOperation or the next
                // row selection restores them.
                ultraGrid.Cursor = Cursors.PanEast;
                
                UltraGridRow selectedRow = ultraGrid.Selected.Rows[0];

                // Stores the first version of the pair. ultraGrid_AfterSelectChange supplies the
                // second when m_CompareVersions is set.
                m_Version1_ForComp = selectedRow.Cells[m_DataSet.AuditTrail.VersionColumn.ColumnName].Text;                
                m_CompareVersions = true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.withAnotherVersionToolStripMenuItem1_Click", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer::withAnotherVersionToolStripMenuItem1_Click");
            }
        }

        /// <summary>
        /// Event handler for comparing two versions
        /// </summary>
        private void ultraGrid_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.ultraGrid_AfterSelectChange");
            try
            {
                // Only row selection changes complete the pick. Cell or column selections leave
                // the flag set.
                if (e.Type == typeof(Infragistics.Win.UltraWinGrid.UltraGridRow) && m_CompareVersions)
                {
                    // The flag and cursors are reset before anything can fail, so pick mode ends
                    // even if the comparison is refused or throws.
                    m_CompareVersions = false;
                    this.Cursor = Cursors.Default;
                    ultraGrid.Cursor = Cursors.Default;

                    //if someother comparison is going on, return
                    if (CheckIfAlreadyComparing()) return;

                    // The newly selected row gives the second version. Picking the same row again
                    // would pass the same version twice.
                    UltraGridRow selectedRow = ultraGrid.Selected.Rows[0];
                    
                    m_Version2_ForComp = selectedRow.Cells[m_DataSet.AuditTrail.VersionColumn.ColumnName].Text;
                    bool mode = GetAuditTrailMode();                    

                    string newVer;
                    string oldVer;
                    // Orders the pair the same way as the previous-version handler, so the viewer
                    // gets older then newer.
                    GetVersionsInComparisonOrder(m_Version1_ForComp, m_Version2_ForComp, out newVer, out oldVer);

                    m_ifcMethCompViewer.CompareMethodVersions(
                         mode, m_SelectedMethod, oldVer, newVer);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.ultraGrid_AfterSelectChange", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.ultraGrid_AfterSelectChange");
            }
        }

        /// <summary>
        /// Clicking the tree ends any pending version pick.
        /// </summary>
        private void objectTreeView_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.objectTreeView_Click");
            try
            {
                // Ends any pending version pick; if this throws, the catch below shows the error.
                CancelCompareVersionOperation();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.objectTreeView_Click", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.objectTreeView_Click");
            }
        }

        /// <summary>
        /// Performs the same cancellation as the tree and grid clicks.
        /// </summary>
        private void textBox1_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.textBox1_Click");
            try
            {
                CancelCompareVersionOperation();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.extBox1_Click", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.textBox1_Click");
            }
        }

        /// <summary>
        /// Clicking the grid calls CancelCompareVersionOperation, which clears the same flag that
        /// ultraGrid_AfterSelectChange checks.
        /// </summary>
        private void ultraGrid_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.ultraGrid_Click");
            try
            {
                CancelCompareVersionOperation();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.ultraGrid_Click", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.ultraGrid_Click");
            }
        }

        private void toolsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_Calls, "AuditTrailViewer.toolsToolStripMenuItem_DropDownOpening");
            try
            {
                // Both compare items start disabled and are enabled only when the grid has at
                // least two rows, the minimum for a pair.
                cmpWithPrevVerMenuItem.Enabled = false;
                cmpWithAnotherVerMenuItem.Enabled = false;

                if (ultraGrid.Rows.Count > 1)
                {
                    cmpWithPrevVerMenuItem.Enabled = true;
                    cmpWithAnotherVerMenuItem.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TL_Calls, "AuditTrailViewer.toolsToolStripMenuItem_DropDownOpening", ex);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_Calls, "AuditTrailViewer.toolsToolStripMenuItem_DropDownOpening");
            }
        }		

        /// <summary>
        /// Event handler to launch help file.
        /// </summary>
        /// <param name="sender">Object sender who generates event</param>
        /// <param name="e">EventArgs object</param>
        private void helpToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            TraceMe.Entry(TraceMe.TL_All, "AuditTrailViewer.helpToolStripMenuItem_Click");
            try
            {
                string HelpID = String.Empty;

                // A missing help file gets a message box titled with the form's name, and help is
                // not opened.
                if (!File.Exists(m_HelpFilePath))
                {
                    MessageBox.Show(Properties.Resources.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                    return;
                }

               
                // Uses the same fixed topic id as the F1 key.
                HelpID = 57120L.ToString();
                //ShowHelp object is set to indicate the context ID to launch.
                Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, HelpID);
            }
            catch (Exception ex)
            {
                // Errors while opening help are only traced; nothing is shown to the user.
                TraceMe.TraceException(TraceMe.TL_All, "AuditTrailViewer.helpToolStripMenuItem_Click", ex);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TL_All, "AuditTrailViewer.helpToolStripMenuItem_Click");
            }
        }
        #endregion Control Events Ends Here
        
    }
}
