using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;
using System.Xml;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex
{
    // This file contains the following:
    // FileFilter class : This shows the option in the surrounding filter combobox of the TallalorFileDialog.
    // Logic used : Returns all files in the folder that match any of the '|' separated patterns of the filter string (default "*.*").

    public class FileFilter : IFileFilter
    {
        private string m_Filter = "*.*";

        public FileFilter()
        {
            // The trace module is set in every constructor, so calls are attributed to this
            // plug-in whichever filter the dialog creates first.
            TraceMe.TR_SET_MODULE("FileDialogPlugin");
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "FileFilter::FileFilter");
            TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "FileFilter::FileFilter");
        }

        public string FilterString
        {
            get { return m_Filter; }
            set { m_Filter = value; }
        }

        public string[] GetFilteredFiles(string baseDirPath)
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "FileFilter::GetFilteredFiles)");

            try
            {
                // Create a list of all the matching files in a folder and return it.
                var filteredDataFiles = new List<string>();
                // Each '|' separated pattern is searched on its own and the results are appended
                // in pattern order. A file matching two patterns is listed twice; for example
                // "*.txt|*.*" returns a.txt twice. A null filter throws, and the exception is
                // traced and rethrown.
                string[] splitFilter = m_Filter.Split('|');

                foreach (string filterString in splitFilter)
                {
                    // Only the top level of baseDirPath is searched; subfolders are not descended.
                    string[] dataFiles = Directory.GetFiles(baseDirPath, filterString);

                    foreach (string dataFile in dataFiles)
                    {
                        filteredDataFiles.Add(dataFile);
                    }
                }

                return filteredDataFiles.ToArray();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + ex.Message);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
            finally
            {
                TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "FileFilter.GetFilteredFiles");
            }
        }

        public string DefaultExtension
        {
            // This returns the whole filter string, including any '|' separators, not a single
            // extension.
            get { return m_Filter; }
        }
    }

    // This file contains the following:
    // DataFileFilter class : This shows the option in the surrounding filter combobox of the TallalorFileDialog.
    // Logic used : 1. The Data File (.d file) option in the combobox only displays the valid data files (.d files) in the currently opened folder - i.e. a data file with Data (internally named ACQDATA) folder and Contents.xml file in it.
    //              2. This returns a list of all such data files @1 in a folder.

    [Guid("3A44E592-FBD8-4b0c-8D83-DAE32C378DEB")]
    [ComDefaultInterface(typeof(IFileFilter))]
    [ComVisible(true)]
    public class DataFileFilter : IFileFilter
    {
        public DataFileFilter()
        {
            TraceMe.TR_SET_MODULE("FileDialogPlugin");
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "DataFileFilter..ctor");
            TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "DataFileFilter..ctor");
        }
        public string FilterString
        {
            get
            {
                return Resources.OpenDataFileFilterString;

            }
        }

        public string[] GetFilteredFiles(string baseDirPath)
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "DataFileFilter.GetFilteredFiles)");

            try
            {
                // Create a list of all the Data files in a folder and return it.
                var filteredDataFiles = new List<string>();
                // Data files are folders on disk, so directories are listed, not files. Each
                // candidate is then kept only if it holds the Contents.xml marker.
                string[] dataFiles = Directory.GetDirectories(baseDirPath, "*.d");

                foreach (string dataFile in dataFiles)
                {
                    if (IsValidDataFile(dataFile))
                    {
                        filteredDataFiles.Add(dataFile);
                    }
                }

                return filteredDataFiles.ToArray();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)VoySystemHelper.KIT_ACQ.KIT, "DataFileFilter.GetFilteredFiles", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "DataFileFilter.GetFilteredFiles");
            }
        }

        public string DefaultExtension
        {
            get { return ".d"; }
        }

        private bool IsValidDataFile(string fileOrFolderPath)
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "DataFileFilter.IsValidDataFile)");

            try
            {
                // Check for presence of file ACQDATA\Contents.xml inside the given folder path
                string outMostXmlFilePath = fileOrFolderPath + Path.DirectorySeparatorChar + Resources.DAMethodAcqDataInDataFile + Path.DirectorySeparatorChar + "Contents.xml";

                return File.Exists(outMostXmlFilePath);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)VoySystemHelper.KIT_ACQ.KIT, "DataFileFilter.IsValidDataFile", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "DataFileFilter.IsValidDataFile");
            }
        }
    }

    // This file contains the following:
    // DAMethodFilter class : This shows the option in the surrounding filter combobox of the TallalorFileDialog.
    // Logic used : 1. The DA Method (.m file) option in the combobox only displays the valid DA methods folder (.m file) in the currently opened folder - 
    //                 i.e. a method file with DA_METHOD folder in it.
    //              2. This returns a list of all such DA methods @1 in a folder.

    [Guid("0A1B596F-43D5-4f0c-9E15-DD21E29618C9")]
    [ComDefaultInterface(typeof(IFileFilter))]
    [ComVisible(true)]
    public class DAMethodFilter : IFileFilter
    {
        public DAMethodFilter()
        {
            TraceMe.TR_SET_MODULE("FileDialogPlugin");
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "DAMethodFilter..ctor");
            TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "DAMethodFilter..ctor");
        }
        public string FilterString
        {
            get
            {
                return Resources.DAMethodFilterString;

            }
        }

        public string[] GetFilteredFiles(string baseDirPath)
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "DAMethodFiltercs.GetFilteredFiles)");

            try
            {
                // Create a list of all the DA Methods folders in a path and return it.
                var filteredDAMethods = new List<string>();
                // Both .m and .d folders are candidates. The .m results come first, then the .d
                // results, each kept only if HasDAMethod accepts it.
                var dataFolders = Directory.GetDirectories(baseDirPath, "*.m");
                var daMethodFolders = Directory.GetDirectories(baseDirPath, "*.d");

                var combinedList = dataFolders.Concat(daMethodFolders);

                foreach (string method in combinedList)
                {
                    if (HasDAMethod(method))
                    {
                        filteredDAMethods.Add(method);
                    }
                }

                return filteredDAMethods.ToArray();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)VoySystemHelper.KIT_ACQ.KIT, "DAMethodFiltercs.GetFilteredFiles", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "DAMethodFiltercs.GetFilteredFiles");
            }
        }

        public string DefaultExtension
        {
            get { return ".m"; }
        }

        private bool HasDAMethod(string fileOrFolderName)
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "DAMethodFiltercs.HasDAMethod");
            try
            {
                // A null or empty name counts as no method rather than an error.
                if (string.IsNullOrEmpty(fileOrFolderName))
                    return false;

                bool ret = false;

                // The extension test ignores case, so "X.M" qualifies as well as "x.m". The folder
                // must then contain a subdirectory named by DAMethodName.
                if (fileOrFolderName.EndsWith(Resources.MethodFileExtension, StringComparison.OrdinalIgnoreCase))
                {
                    if (Directory.Exists(Path.Combine(fileOrFolderName, Resources.DAMethodName)))
                    {
                        ret = true;
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)VoySystemHelper.KIT_ACQ.KIT, "DAMethodFiltercs.HasDAMethod", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "DAMethodFiltercs.HasDAMethod");
            }
        }
    }

    // This file contains the following:
    // MethodInfoUC class : This shows the option in the surrounding filter combobox of the TallalorFileDialog as well as shows the extra information in
    //                      tne control UI on click of it.
    // Logic used : 1. The Method Info (.m file) option in the combobox only displays the valid MethodInfo folder (.m file) in the currently opened folder - i.e. a .m file & an Info.xml file.
    //              2. This also asks the TallalorFileDialog to show the control UI, if there is a valid item selected in the filter box. The control UI in turn displays the pre-post run script & descriptor fields of the selected .m item.
    //              3. This returns a list of all such MethodInfo @1 in a folder.

    [Guid("B6976DBC-53A7-4d69-B946-FD0E31D36BD4")]
    [ComDefaultInterface(typeof(IFileFilter))]
    [ComVisible(true)]
    public partial class MethodInfoUC : UserControl, IFileFilter, IDisplayOptions, IOptionsControl
    {
        private const string ControlNodeXPath = "//Pane/Control";
        private Dictionary<Control, string> _helpIDMappings = new System.Collections.Generic.Dictionary<Control, string>();

        private string m_OptionsFilePath;

        private TallalorVoySystemHelper.PelriBex _systemHelper;
        /// <summary>
        /// Tracing wraps the whole setup. A failure in InitializeComponent, in the help XML
        /// parsing, or in help ID assignment is logged and rethrown, so the control is never
        /// returned half built.
        /// </summary>
        public MethodInfoUC()
        {
            TraceMe.TR_SET_MODULE("FileDialogPlugin");
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC..ctor");
            try
            {
            InitializeComponent();

            _systemHelper = new TallalorVoySystemHelper.PelriBex();
            HelpEventHandler helpRequestEventHandler = new HelpEventHandler(HelpRequestedEventHandler);

            // The MethodInformation resource holds the XML markup itself, not a file path.
            // GetXMLElement parses it with LoadXml.
            XmlElement element = GetXMLElement(Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex.Resources.MethodInformation, ControlNodeXPath);
            if (element != null)
            {
                // The mappings are replaced only when the Control node is found. Otherwise the
                // dictionary stays empty, and every F1 press shows the help-unavailable message.
                _helpIDMappings = _systemHelper.AssignHelpIds(this, element, helpRequestEventHandler);
            }
        }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC..ctor", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC..ctor");
            }
        }

        /// <summary>
        /// A method counts as an acquisition method only if its name ends in the method extension
        /// (ignoring case) and it directly contains the Info.xml file. A null FilePath throws; the
        /// exception is traced and rethrown.
        /// </summary>
        private bool HasACQMethod(string FilePath)
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.HasACQMethod");
            bool ret = false;
            try
            {
                string xmlFileName = Resources.InfoXmlFileName;
                if (FilePath.EndsWith(Resources.MethodFileExtension, StringComparison.OrdinalIgnoreCase))
                {
                    if (File.Exists(FilePath + Path.DirectorySeparatorChar + xmlFileName))
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.HasACQMethod", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.HasACQMethod");
            }
            return ret;
        }

        private void ShowACQMethodInformation(string path)
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.ShowACQMethodInformation");
            try
            {
                // All three fields are cleared before any lookup. A method with no Info.xml, or
                // missing nodes, must not keep the text of the previous selection.
                txtPrerunScript.Text = string.Empty;
                txtPostrunScript.Text = string.Empty;
                txtMethodDescription.Text = string.Empty;

                // Only a non-null path ending in the method extension is read. This EndsWith is
                // case-sensitive, while HasACQMethod ignores case, so a folder it accepts can
                // still show empty fields here.
                if (path != null && path.EndsWith(Resources.MethodFileExtension))
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, loading Info.xml does not fetch external DTDs or entities
                    // that the file names.
                    document.XmlResolver = null;
                    string xmlPath = null;

                    if (path.EndsWith(Resources.MethodFileExtension))
                    {
                        xmlPath = path + Path.DirectorySeparatorChar + Resources.InfoXmlFileName;
                    }

                    // xmlPath is always set here, because the outer check already proved the
                    // extension. File.Exists returns false for a missing file instead of throwing,
                    // so the fields then stay empty.
                    if (File.Exists(xmlPath))
                    {
                        document.Load(xmlPath);
                        // Each node is optional. A missing node leaves its field empty rather than
                        // failing the whole panel.
                        XmlNode node = document.SelectSingleNode(Resources.InfoXmlPrerunDisplayStringNode);
                        if (node != null)
                        {
                            txtPrerunScript.Text = node.InnerText;
                        }
                        node = document.SelectSingleNode(Resources.InfoXmlPostrunDisplayStringNode);
                        if (node != null)
                        {
                            txtPostrunScript.Text = node.InnerText;
                        }
                        node = document.SelectSingleNode(Resources.InfoXmlDescriptionNode);
                        if (node != null)
                        {
                            txtMethodDescription.Text = node.InnerText;
                        }

                        node = null;
                        document = null;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.ShowACQMethodInformation", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.ShowACQMethodInformation");
            }
        }

        #region IOptionsControl Members

        /// <summary>
        /// These members only trace. The control keeps no options of its own to initialize, load or
        /// save.
        /// </summary>
        public void Initialize()
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.Initialize");
            TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.Initialize");
        }

        public void Load()
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.Load");
            TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.Load");
        }

        public void LoadFileOptions(string[] selectedFilePath)
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.LoadFileOptions");
            try
            {
                if (selectedFilePath != null)
                {
                    if (selectedFilePath.Length > 0)
                    {
                        // Only the first selected path is shown. An empty array leaves the fields
                        // as they were, unlike null, which clears them.
                        ShowACQMethodInformation(selectedFilePath[0]);
                    }
                }
                else
                {
                    txtPrerunScript.Text = string.Empty;
                    txtPostrunScript.Text = string.Empty;
                    txtMethodDescription.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.LoadFileOptions", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.LoadFileOptions");
            }
        }

        public string OptionsFilePath
        {
            get { return m_OptionsFilePath; }
        }

       
        public void Save()
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.Save");
            TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.Save");

        }

        public string FilterString
        {
            get
            {
                return Resources.OpenAcqMethodFilterString;
            }
        }

        public string[] GetFilteredFiles(string baseDirPath)
        {
            TraceMe.Entry((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.GetFilteredFiles");
            try
            {
                // Create a list of all the Method Info in a folder and return it.
                var filteredInfo = new List<string>();
                // Only top-level folders matching *.m are candidates. Each one is then checked for
                // Info.xml before it is listed.
                string[] methods = Directory.GetDirectories(baseDirPath, "*.m");
                List<string> lsMethods = new List<string>(methods);
                foreach (string method in lsMethods)
                {
                    if (HasACQMethod(method))
                    {
                        filteredInfo.Add(method);
                    }
                }

                return filteredInfo.ToArray();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.GetFilteredFiles", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)VoySystemHelper.KIT_ACQ.KIT, "MethodInfoUC.GetFilteredFiles");
            }
        }

        public string DefaultExtension
        {
            get { return ".m"; }
        }

        #endregion IOptionsControl Members

        #region IDisplayOptions Members

        public string Title
        {
            get { return Resources.Method_Information_Title; }
        }

        #endregion IDisplayOptions Members

        #region Help Id Handlers

        /// <summary>
        /// This method handles the Control.HelpRequested event, which is raised when help was requested
        /// for the control, usually when the user pressed F1. It shows the help topic mapped to the
        /// control, or a message when no help is available.
        /// </summary>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            TraceMe.Entry(2, "MethodInfoUC.HelpRequestedEventHandler");
            try
            {
                string id;
                // The help file is checked on every request, so help starts working once the file
                // is installed, without restarting. If sender is not a Control, the lookup key is
                // null, and TryGetValue throws ArgumentNullException, which the catch below
                // absorbs.
                if (_helpIDMappings.TryGetValue(sender as Control, out id) && !string.IsNullOrEmpty(id) && File.Exists(_systemHelper.GetAcqHelpFile()))
                {
                    Help.ShowHelp(sender as Control, _systemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, id);
                }
                else
                {
                    MessageBox.Show(this, Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex.Resources.HelpUnavailable, Resources.Method_Information_Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Marking the event handled stops HelpRequested from bubbling up to parent
                // controls and the host dialog.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                // Unlike the other members, this handler logs and swallows exceptions, so a failed
                // F1 press never propagates out of the event.
                TraceMe.TracePrint(2, "Exception:MethodInfoUC.HelpRequestedEventHandler", ex.Message);
            }
            finally 
            {
                TraceMe.Exit(2, "Exit:MethodInfoUC.HelpRequestedEventHandler");
            }
        }

        private System.Xml.XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            TraceMe.Entry(2, "MethodInfoUC.GetXMLElement");
            XmlDocument helpXmlDoc;
            XmlElement element = null;

            try
            {
                helpXmlDoc = new XmlDocument();
                // LoadXml parses the argument as XML text, so malformed markup throws
                // XmlException. That exception is traced and rethrown, which aborts the
                // constructor.
                helpXmlDoc.LoadXml(HelpXMLPath);

                // The as cast gives null both when nothing matches and when the match is not an
                // element. The constructor treats either case as no help mappings.
                element = helpXmlDoc.SelectSingleNode(xPath) as XmlElement;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, "MethodInfoUC.GetXMLElement", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, "MethodInfoUC.GetXMLElement");
            }
            return element;
        }

        #endregion Help Id Handlers
    }
}
