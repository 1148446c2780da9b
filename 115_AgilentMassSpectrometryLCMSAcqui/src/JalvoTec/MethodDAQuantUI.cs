/*
 * Edits the quant automation settings of an acquisition method in a WinForms panel: whether
 * automation is on, which quant method file is linked or copied into the method folder, and the
 * report template, printing and publish settings. The host must call Init first, because it
 * creates the error provider and the field read/writer that later calls use. LoadMethodInfo,
 * NewMethodInfo and Reset fill the controls through InfoRWToMethodUIFields with m_bLoadingMethod
 * raised, so the change handlers stay quiet. SaveMethodInfo copies or deletes the file under
 * DaMethod\Quant and then writes the controls back through UIFieldsToInfoRW. The event handlers
 * keep m_bSaveDirty, the error icons and the View button in step.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Xml.Xsl;
using System.Linq;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using TallalorVoyErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaErrorProvider;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions;
using Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;
using ITallalorFileSelectionDialog = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.IBrilaVia;
#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.JalvoTec
{
    /// <summary>
    /// Description: UI for the Method Instrument data Analyse Quant 
    /// </summary>
    public partial class MethodDAQuantUI : UserControl, ITallalorMethodDAUI
    {
        #region Constants
        // help topic of the quantitative panel
        private const long HELP_ID_QUANT = 53001;
        // help topic of the quant method / report template selection dialogs
        private const long HELP_ID_QUANT_BROWSE = 53821;

        // location of the copied quant method inside the acquisition method
        private const string QUANTMETHODDIR = "DaMethod\\Quant";
        /// <summary>
        /// Joined below QUANTMETHODDIR and a method folder. For example, folder X gives
        /// X\DaMethod\Quant\quantitative.quantmethod.xml. Reset, load, save, view and the
        /// copy-option prompt all build this same path.
        /// </summary>
        private const string QUANTMETHODFILENAME = "quantitative.quantmethod.xml";

        // method info field names
        private const string STR_REPORTING_CHANGETOMETHOD = "ChangeToMethod";
        /// <summary>
        /// Stores only the message text. In copy mode the copy time is appended when the message is
        /// displayed, and it is kept in its own field.
        /// </summary>
        private const string STR_REPORTING_METHODMESSAGE = "MethodMessage";
        /// <summary>
        /// Holds the copy time as SaveMethodInfo writes it, a UTC DateTime in text form. Loading
        /// parses it back and shows it in local time.
        /// </summary>
        private const string STR_REPORTING_METHODCOPIEDAT = "MethodCopiedAt";
        /// <summary>
        /// Holds "Link" or "Copy". On load, any value other than "Link" selects the copy option.
        /// </summary>
        private const string STR_REPORTING_METHODOPTIONS = "MethodOption";
        /// <summary>
        /// Key under which the Quant Automation checkbox is stored. Its text differs from the
        /// control name, so both the read and the write side must use this constant.
        /// </summary>
        private const string STR_REPORTING_QUANTAUTOMATION = "WorklistAutomation";
        private const string STR_REPORTING_GENERATEREPORT = "GenerateReport";
        /// <summary>
        /// Holds the template path exactly as it appears in the box. Whether the file exists is
        /// checked only by validation, never at save.
        /// </summary>
        private const string STR_REPORTING_TEMPLATEFILE = "TemplateFile";
        /// <summary>
        /// Key for the "Print to default printer" checkbox.
        /// </summary>
        private const string STR_REPORTING_PRINT = "Print";
        private const string STR_REPORTING_PUBLISH = "Publish";
        /// <summary>
        /// Holds the publish combo text, for example "PDF". It is written even when publishing is
        /// off.
        /// </summary>
        private const string STR_REPORTING_PUBLISHOPTION = "PublishOption";

        // method info field values
        private const string STR_REPORTING_ON = "1";
        /// <summary>
        /// On load, only this value turns a checkbox off. Any other stored value, compared ignoring
        /// case, leaves the box checked.
        /// </summary>
        private const string STR_REPORTING_OFF = "0";
        /// <summary>
        /// Compared ignoring case on load to choose the link option.
        /// </summary>
        private const string STR_REPORTING_METHODLINK = "Link";
        /// <summary>
        /// Written on save whenever the link option is not checked. The loader never compares
        /// against it.
        /// </summary>
        private const string STR_REPORTING_METHODCOPY = "Copy";
        #endregion

        #region Private Member Variables
        /// <summary>
        /// Customer home directory, fetched from the system helper in Init. It is the base of the
        /// default folders for both browse dialogs, home\methods\ and home\Report Templates\Quant\.
        /// </summary>
        string m_CustomerHome = string.Empty;
       
        //boolean variable that defines if save operation from the UI is dirty or not
        bool m_bSaveDirty;
        //boolean variable that defines if the method information is currently being loaded or not
        bool m_bLoadingMethod = false;

        /// <summary>
        /// True when a copied quant method file is known to sit in the method folder. Reset or load
        /// sets it after finding the file, and SaveMethodInfo sets it after making the copy. It
        /// lets copy mode accept an empty path box and keeps the View button enabled.
        /// </summary>
        bool m_bCopyOperationDone = false;

        /// <summary>
        /// Copy time as a UTC string, taken from SaveMethodInfo or from the loaded field. It is
        /// emptied in link mode and when no method is selected.
        /// </summary>
        string m_MethodCopiedAt = string.Empty;
        /// <summary>
        /// Message text saved with the method and shown in lblMethodMessage. SaveMethodInfo formats
        /// it from resources, and InfoRWToMethodUIFields restores it on load.
        /// </summary>
        string m_MethodMessage = string.Empty;

        //error provide for Quant Method DA
        ITallalorVoyErrorProvider m_pErrorProvide = null;

        //help file path for Report Generated DA
        string m_HelpFilePath = string.Empty;

        // Read Write object of quantmethod xml file
        ITallalorMethodDARW m_pQuantInfoRW = null;

        /// <summary>
        /// Folder of the method last loaded or saved, and empty after NewMethodInfo. In copy mode,
        /// View and a save-as copy take the quant file from below this path, and the copy-option
        /// prompt looks for the file there.
        /// </summary>
        string m_MethodPath = string.Empty;

        #endregion
        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public MethodDAQuantUI()
        {
            TraceMe.TR_SET_MODULE("MethodDAQuant");


            // Builds the controls and wires their events. The handlers use m_pErrorProvide, which
            // stays null until Init runs.
            InitializeComponent();
        }
        #endregion
        #region Implementation of ITallalorMethodDAUI
        /// <summary>
        /// Activate/deactivate the parent UI
        /// </summary>
        /// <param name="bActivate">TRUE/FALSE </param>
        void ITallalorMethodDAUI.Activate(bool bActivate)
        {
            // This panel does not support Activate, ApplyDirty, GetMethodInfo or SetMethodInfo.
            // Its settings pass through LoadMethodInfo and SaveMethodInfo, so callers must not use
            // these members here.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Both accessors throw. The dirty state is exposed through IsDirty and SaveDirty.
        /// </summary>
        bool ITallalorMethodDAUI.ApplyDirty
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// returns current help section id
        /// </summary>
        /// <returns>help section id</returns>
        /// <remarks>
        /// This function is required to get context sensitive
        /// help on this screen.
        /// </remarks>
        int ITallalorMethodDAUI.GetCurrentHelpTopicId()
        {
            string strFunction = "MethodDAQualUI::GetCurrentHelpTopicId";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);

            TraceMe.Exit(TraceMe.TM.RUN, strFunction);

            // Returns the quant panel topic, the same one that MethodDAQuantUI_HelpRequested shows
            // on F1. The long constant is narrowed to int.
            return (int)HELP_ID_QUANT;
        }

        /// <summary>
        /// returns info to be saved in the Method
        /// </summary>
        /// <returns>the method info</returns>
        string ITallalorMethodDAUI.GetMethodInfo()
        {
            throw new NotSupportedException();
        }
        // <summary>
        /// readyies the panel to load info from Method
        /// </summary>
        void ITallalorMethodDAUI.Init()
        {
            string strFunction = "MethodDAQuantUI::ITallalorMethodDAUI.Init";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);

            try
            {
                // Clears the state flags so the panel starts clean before any method is loaded.
                m_bSaveDirty = false;
                m_bLoadingMethod = false;

                m_bCopyOperationDone = false;

                // Sets the publish format to the first list entry as a default. A PublishOption
                // field loaded later overrides it.
                cboPublish.Text = cboPublish.Items[0].ToString();

                // creation of PoErrorProvider object
                m_pErrorProvide = new TallalorVoyErrorProvider();

                // creation of info read writer
                m_pQuantInfoRW = new MethodDAQuantRW();

                // The helper is needed only for the two lookups here and is dropped straight
                // after.
                ITallalorVoySystemHelper pSystemHelper = new TallalorVoySystemHelper();
                // get the customer home directory
                m_CustomerHome = pSystemHelper.GetCustomerHome();               

                // This help file serves both F1 help and the two browse dialogs.
                m_HelpFilePath = pSystemHelper.GetAcqHelpFile();
                pSystemHelper = null;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
                // Rethrown after tracing, so the host learns that the panel could not start.
                throw;
            }
            finally        
            {
                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
        }

        /// <summary>
        /// determines if the settings in the User Interface have chsnged
        /// </summary>
        /// <returns>TRUE/FALSE</returns>
        bool ITallalorMethodDAUI.IsDirty()
        {
            string strFunction = "MethodDAQuantUI::ITallalorMethodDAUI.IsDirty";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);
            try
            {
                // The flag is set by the handlers and cleared after load, reset and save.
                // NewMethodInfo leaves it set.
                return m_bSaveDirty;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
        }

        /// <summary>
        /// called when Cancel is pressed from the OK/Cancel dialog
        /// </summary>
        void ITallalorMethodDAUI.Reset()
        {
            string strFunction = "MethodDAQuantUI.ITallalorMethodDAUI.Reset";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);

            try
            {
                // Raising the loading flag stops the TextChanged and copy-option handlers from
                // setting icons or prompting while fields are pushed in.
                m_bLoadingMethod = true;
                // Reads what the read/writer holds: the last loaded method, or the fields written
                // by the last save. Cancel therefore returns the controls to that state.
                InfoRWToMethodUIFields();
                m_bLoadingMethod = false;

                // The copy status is worked out again from disk instead of being kept from before.
                m_bCopyOperationDone = false;

                // Only copy mode looks for the copied file. In link mode, ValidateUI sets the View
                // button from the linked path.
                if (rdbCopyOption.Checked == true)
                {
                    if (string.IsNullOrEmpty(m_MethodPath))
                    {
                        m_bCopyOperationDone = false;
                        btnViewMethod.Enabled = false;
                    }
                    else
                    {
                        // Uses m_MethodPath, the last loaded or saved method, because Reset has no
                        // path argument.
                        string strQuantMethodFilePath = System.IO.Path.Combine(System.IO.Path.Combine(m_MethodPath, QUANTMETHODDIR),
                                                            QUANTMETHODFILENAME);
                        if (File.Exists(strQuantMethodFilePath) == true)
                        {
                            m_bCopyOperationDone = true;
                            btnViewMethod.Enabled = true;
                        }
                    }
                }
                // Refreshes the icons and the View button once the flags have settled.
                ValidateUI();

                // Cleared last, because setting the controls above fires handlers that mark the
                // panel dirty.
                m_bSaveDirty = false;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                // Lowered again in finally, so a failure inside InfoRWToMethodUIFields does not
                // leave the handlers muted.
                m_bLoadingMethod = false;

                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
        }

        /// <summary>
        /// loads all info from the provided method
        /// </summary>
        /// <param name="methodPath">the method path</param>
        void ITallalorMethodDAUI.LoadMethodInfo(string methodPath)
        {
            string strFunction;
            strFunction = "MethodDAQuantUI.ITallalorMethodDAUI.LoadMethodInfo()";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);
            try
            {
                // The read/writer loads on the calling thread. Only the control updates move to
                // the UI thread.
                m_pQuantInfoRW.LoadMethodInfo(methodPath);
                // Controls may only be touched on their creating thread, so an off-thread call is
                // queued with BeginInvoke. This method then returns before the helper runs, and
                // the controls and m_MethodPath change later.
                if (this.InvokeRequired)
                {
                    System.Action dummyDelegate = () => { LoadMethodInfoHelper(methodPath); };

                    this.BeginInvoke(dummyDelegate);

                }
                else
                {
                    LoadMethodInfoHelper(methodPath);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TM.RUN, strFunction, ex.ToString());
                throw;
            }
            finally
            {
                // In the queued case this runs before the helper. The helper raises and lowers the
                // flag itself.
                m_bLoadingMethod = false;

                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
        }

        /// <summary>
        /// Same steps as Reset, but uses the newly loaded path. It pushes the loaded fields into
        /// the controls, checks whether a copied quant file exists under methodPath, and refreshes
        /// validation. Then it clears the dirty flag and records methodPath.
        /// </summary>
        private void LoadMethodInfoHelper(string methodPath)
        {
            string strFunction;
            strFunction = "MethodDAQuantUI.LoadMethodInfoHelper()";
            TraceMe.Entry(TraceMe.TM.DATA, strFunction);
            try
            {
                m_bLoadingMethod = true;
                InfoRWToMethodUIFields();
                m_bLoadingMethod = false;

                m_bCopyOperationDone = false;

                if (rdbCopyOption.Checked == true)
                {
                    // An empty path means no method folder, so no copy can exist.
                    if (string.IsNullOrEmpty(methodPath))
                    {
                        m_bCopyOperationDone = false;
                        btnViewMethod.Enabled = false;
                    }
                    else
                    {
                        string strQuantMethodFilePath = System.IO.Path.Combine(System.IO.Path.Combine(methodPath, QUANTMETHODDIR),
                                                            QUANTMETHODFILENAME);
                        // Checks the file on disk, not a stored field. If the copied file has been
                        // removed, the panel shows copy mode and ValidateUI turns View off.
                        if (File.Exists(strQuantMethodFilePath) == true)
                        {
                            m_bCopyOperationDone = true;
                            btnViewMethod.Enabled = true;
                        }
                    }
                }
                ValidateUI();

                // The handlers fired by the field updates marked the panel dirty, but a
                // just-loaded method counts as clean.
                m_bSaveDirty = false;
                // Recorded only when every step above has succeeded.
                m_MethodPath = methodPath;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TM.DATA, strFunction, ex.ToString());
                throw;
            }
            finally
            {
                m_bLoadingMethod = false;

                TraceMe.Exit(TraceMe.TM.DATA, strFunction);
            }
        }

        /// <summary>
        /// initializes to load GUI after new
        /// </summary>
        void ITallalorMethodDAUI.NewMethodInfo()
        {
            string strFunction = "MethodDAQuantUI::ITallalorMethodDAUI.NewMethodInfo";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);

            try
            {
                // Loads with an empty path. The field values that result depend on the
                // read/writer.
                m_pQuantInfoRW.LoadMethodInfo(string.Empty);

                m_bLoadingMethod = true;
                InfoRWToMethodUIFields();
                m_bLoadingMethod = false;

                // A new method has no folder yet, so no copy can exist.
                m_bCopyOperationDone = false;

                ValidateUI();

                // A new method counts as changed, so the host sees it as unsaved.
                m_bSaveDirty = true;

                // With no folder, Reset skips its file check and the copy-option prompt stays
                // silent.
                m_MethodPath = string.Empty;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                m_bLoadingMethod = false;

                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
        }

        /// <summary>
        /// the parent UI is notified of the run state of the system
        /// </summary>
        /// <param name="runState">TRUE/FALSE</param>
        void ITallalorMethodDAUI.NotifyRunState(bool runState)
        {
            string strFunction = "MethodDAQuantUI::ITallalorMethodDAUI.NotifyRunState";
            int TM_ID = TraceMe.TM.RUN;

            TraceMe.Entry(TM_ID, strFunction);

            try
            {
                // While a run is active, the whole group is disabled, including the automation
                // checkbox, so settings cannot change mid-run.
                if (runState == true)
                {
                    chkQuantAutomation.Enabled = false;
                    gbQuantAutomation.Enabled = false;
                }
                else
                {
                    chkQuantAutomation.Enabled = true;
                    gbQuantAutomation.Enabled = true;

                    // Enabling the outer group again does not restore the browse buttons. They are
                    // therefore set from the checkboxes they depend on.
                    btnBrowseMethod.Enabled = chkQuantAutomation.Checked;
                    btnBrowseTemplate.Enabled = chkGenerateReport.Checked;
                    ValidateUI();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TM_ID, strFunction, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TM_ID, strFunction);
            }
        }

        /// <summary>
        /// property to access the dirty flag
        /// </summary>
        bool ITallalorMethodDAUI.SaveDirty
        {
            get
            {
                return m_bSaveDirty;
            }
            set
            {
                m_bSaveDirty = value;
            }
        }
        /// <summary>
        /// save all info into the submitted method
        /// </summary>
        /// <param name="methodPath">method path</param>
        void ITallalorMethodDAUI.SaveMethodInfo(string methodPath)
        {
            string strFunction = "MethodDAQuantUI::ITallalorMethodDAUI.SaveMethodInfo";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);

            try
            {
                // With automation off, no file is copied or deleted, but the current field values
                // are still written below.
                if (chkQuantAutomation.Checked)
                {
                    #region Copy option

                     // Copy mode places a copy of the chosen quant method at
                     // methodPath\DaMethod\Quant\quantitative.quantmethod.xml.
                     if (rdbCopyOption.Checked)
                    {
                        //create method directory
                        if (!Directory.Exists(methodPath))
                        {
                            // Directory.CreateDirectory also creates missing parent folders, so
                            // either level may be absent.
                            Directory.CreateDirectory(methodPath);
                        }

                        //copy quant xml file.
                        string strMethodFolder = System.IO.Path.Combine(methodPath, QUANTMETHODDIR);
                        if (!Directory.Exists(strMethodFolder))
                        {
                            Directory.CreateDirectory(strMethodFolder);
                        }
                        // From here on, strMethodFolder holds the destination file path, not a
                        // folder.
                        strMethodFolder = System.IO.Path.Combine(strMethodFolder, QUANTMETHODFILENAME);
                        // A path in the box means the user picked a file to copy since the last
                        // save.
                        if (!string.IsNullOrEmpty(txtMethodPath.Text))
                        {

                            //Make the destination file as normal and writable so that copy would be successful
                            if (File.Exists(strMethodFolder))
                            {
                                // Resetting the attributes of an existing copy clears ReadOnly, so
                                // File.Copy can overwrite it.
                                FileInfo copyFileInfo = new FileInfo(strMethodFolder);
                                copyFileInfo.Attributes = FileAttributes.Normal;
                            }

                            // Skips copying a file onto itself when the box already names the
                            // destination, compared ignoring case. The time and message are still
                            // updated below.
                            if (!strMethodFolder.Equals(txtMethodPath.Text, StringComparison.OrdinalIgnoreCase))
                            {
                                File.Copy(txtMethodPath.Text, strMethodFolder, true);
                                m_bCopyOperationDone = true;
                                btnViewMethod.Enabled = true;
                            }
                            // Stored as UTC text. The display code below and the loader parse it
                            // with TryParse and convert it to local time.
                            m_MethodCopiedAt = DateTime.Now.ToUniversalTime().ToString();
                            m_MethodMessage = String.Format(Resource.IDS_MSG_METHCOPIED, txtMethodPath.Text);                                    
                        }
                        else
                        {
                            // no method to be copied ,if copying operation was already done
                            // so copy it from that location.
                            // otherwise , please ask the user to browse a method
                            if (m_bCopyOperationDone == true && string.IsNullOrEmpty(m_MethodPath) == false)
                            {
                                // Save-as with no new pick: the earlier copy inside m_MethodPath
                                // is carried to the new folder. If the two folders match, ignoring
                                // case, the copy is already in place and nothing happens.
                                if (m_MethodPath.Equals(methodPath, StringComparison.OrdinalIgnoreCase) == false)
                                {
                                    // Source file of the carried copy, inside the previously
                                    // loaded or saved method.
                                    string strCopyQuantMethodFile = System.IO.Path.Combine(System.IO.Path.Combine(m_MethodPath, QUANTMETHODDIR), QUANTMETHODFILENAME);
                                    if (File.Exists(strMethodFolder))
                                    {
                                        FileInfo copyFileInfo = new FileInfo(strMethodFolder);
                                        copyFileInfo.Attributes = FileAttributes.Normal;
                                    }
                                    if (strMethodFolder.Equals(strCopyQuantMethodFile, StringComparison.OrdinalIgnoreCase) == false)
                                    {
                                        // Overwrites any existing destination. The message and
                                        // time keep their old values, so the saved record still
                                        // names the original source and copy time.
                                        File.Copy(strCopyQuantMethodFile, strMethodFolder, true);
                                        m_bCopyOperationDone = true;
                                        btnViewMethod.Enabled = true;
                                    }
                                }
                            }
                            else if (File.Exists(strMethodFolder) == false)
                            {
                                // Nothing picked and nothing copied: the saved message asks the
                                // user to select a method. If a destination file already exists,
                                // the message is left as it was.
                                m_MethodMessage = Resource.IDS_MSG_SELECTMETH;
                                m_MethodCopiedAt = string.Empty ;
                            }
                        }

                        //Update message about method copied
                        string strDateTime = string.Empty;
                        // Shows the copy time in local time. Text that does not parse is shown as
                        // it is.
                        if (string.IsNullOrEmpty(m_MethodCopiedAt) == false)
                        {
                            DateTime dtCopiedAt;
                            if (DateTime.TryParse(m_MethodCopiedAt, out dtCopiedAt))
                                strDateTime = dtCopiedAt.ToLocalTime().ToString();
                            else
                                strDateTime = m_MethodCopiedAt;
                        }
                              
                        // The message and time are shown joined together. When a copy exists, the
                        // box is then emptied; this fires txtMethodPath_TextChanged, which marks
                        // the panel dirty until the flag is cleared at the end of this method.
                        lblMethodMessage.Text = m_MethodMessage + strDateTime.ToString();

                        // need to empty the methodpath after copying
                        if (m_bCopyOperationDone == true)
                            txtMethodPath.Text = string.Empty;
                        
                     }

                    #endregion Copy option

                     #region Link option

                    else if (rdbLinkOption.Checked)
                    {
                        // Link mode keeps no copy, so any copied quant file under the target
                        // method folder is deleted.
                        string strQuantFilePath = System.IO.Path.Combine(System.IO.Path.Combine(methodPath, QUANTMETHODDIR),
                                                        QUANTMETHODFILENAME);
                        try
                        {
                            // delete the possibly existing copy method
                            if (File.Exists(strQuantFilePath))
                            {
                                FileInfo copyFileInfo = new FileInfo(strQuantFilePath);
                                // A read-only copy would make File.Delete fail, so its attributes
                                // are reset first.
                                copyFileInfo.Attributes = FileAttributes.Normal;

                                File.Delete(strQuantFilePath);
                                m_bCopyOperationDone = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failed to delete the file existing quant methodfile;
                            TraceMe.TraceException(TraceMe.TM.RUN, strFunction, "Failed to delete existing copied method. Error: " + ex.ToString());
                            string strDeleteMethod = string.Format(Resource.IDS_ERR_METH_DELETE, ex.Message);
                            // A failed delete becomes one exception carrying a resource message
                            // and the cause. The outer catch traces it and rethrows, so no fields
                            // are saved.
                            throw new Exception(strDeleteMethod);
                        }

                        // check if linked file existing for linked mode
                        if (string.IsNullOrEmpty(txtMethodPath.Text) == false)
                        {
                            // A linked method has no copy time.
                            m_MethodCopiedAt = string.Empty;
                            m_MethodMessage = String.Format(Resource.IDS_MSG_METHLINKED, (txtMethodPath.Text));
                        }
                        else
                        {
                            // ask user to select a method
                            m_MethodMessage = Resource.IDS_MSG_SELECTMETH;
                            m_MethodCopiedAt = string.Empty;
                        }
                        // Link mode shows only the message, without a time.
                        lblMethodMessage.Text = m_MethodMessage;
                    }

                    #endregion Link option
                }
                // Must come after the file steps, because it writes m_MethodMessage and
                // m_MethodCopiedAt as set above, and the path box that the copy branch may have
                // emptied.
                UIFieldsToInfoRW();
                m_pQuantInfoRW.SaveMethodInfo(methodPath);

                // Cleared after the write, so the dirty mark from emptying the path box does not
                // survive a successful save.
                m_bSaveDirty = false;
                // Becomes the source for a later save-as copy, for View in copy mode, and for
                // Reset.
                m_MethodPath = methodPath;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
        }

        /// <summary>
        /// set info to be saved in the Method
        /// </summary>
        /// <param name="methodInfo">method info</param>
        void ITallalorMethodDAUI.SetMethodInfo(string methodInfo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// relinquishes control of the panel
        /// </summary>
        void ITallalorMethodDAUI.Shutdown()
        {
            // Only the error provider reference is dropped. The read/writer is kept.
            m_pErrorProvide = null;
        }
        /// <summary>
        /// Is the panel state consistent
        /// </summary>
        /// <returns></returns>
        bool ITallalorMethodDAUI.IsConsistent()
        {
            // Starts true and only ever turns false. With automation off, every setting is
            // accepted.
            bool bIsConsistent = true;

            if (chkQuantAutomation.Checked == true)
            {
                #region Quantitative Method Selection


                // Link mode needs a path in the box that names an existing file.
                if (rdbLinkOption.Checked)
                {
                    // check if linked file existing for linked mode
                    if (string.IsNullOrEmpty(txtMethodPath.Text))
                    {
                        bIsConsistent = false;
                    }
                    else 
                    {
                        if(File.Exists(txtMethodPath.Text)== false)
                            bIsConsistent = false;
                    }
                }
                else if (rdbCopyOption.Checked)
                {
                    // In copy mode with an existing copy, an empty box is fine, but any path typed
                    // there must exist. Without a copy, an existing path is required.
                    if (m_bCopyOperationDone == true)
                    {
                        // method contain already copied.
                        //if user selects another file
                        if (string.IsNullOrEmpty(txtMethodPath.Text) == false)
                        {
                            // validate to avoid, if user ,not existing file name
                            if (File.Exists(txtMethodPath.Text) == false)
                                bIsConsistent = false;
                        }
                    }
                    else
                    {
                        // method file not existing for copy mode
                        if (string.IsNullOrEmpty(txtMethodPath.Text))
                        {
                            bIsConsistent = false;
                        }
                        else
                        {
                            if (File.Exists(txtMethodPath.Text) == false)
                                bIsConsistent = false;
                        }
                    }
                }
                else
                {
                    // If neither radio button is checked, the panel is never consistent.
                    bIsConsistent = false;
                }

                #endregion Quantitative Method Selection



                // Report generation needs an existing template file. When publishing is on, the
                // format text must not be empty.
                if (chkGenerateReport.Checked)
                {
                    if (string.IsNullOrEmpty(txtTemplateFile.Text))
                    {
                        bIsConsistent = false;
                    }
                    else
                    {
                        if (File.Exists(txtTemplateFile.Text) == false)
                        {
                            bIsConsistent = false;
                        }
                    }
                    if (chkPublish.Checked == true)
                    {
                        if (string.IsNullOrEmpty(cboPublish.Text) == true)
                            bIsConsistent = false;
                    }
                }
            }

            return bIsConsistent;
        }

        /// <summary>
        /// Show the field which is not consistent
        /// </summary>
        void ITallalorMethodDAUI.ShowInConsistentField()
        {
            // Puts error icons on failing fields, using the same rules as IsConsistent. Fields
            // that pass get their icons cleared.
            if (chkQuantAutomation.Checked == true)
            {
                #region Quantitative Method Selection


                if (rdbLinkOption.Checked)
                {
                    // check if linked file existing for linked mode
                    if (string.IsNullOrEmpty(txtMethodPath.Text))
                    {
                        m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_SPECIFY_QUANTMETH);
                    }
                    else
                    {
                        if (File.Exists(txtMethodPath.Text) == false)
                            m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_QUANT_METH_NOT_EXIST);
                        else
                            m_pErrorProvide.ClearIcons(txtMethodPath);
                    }
                }
                else if (rdbCopyOption.Checked)
                {
                    // With a copy in place and an empty box, the method icon is left untouched
                    // here.
                    if (m_bCopyOperationDone == true)
                    {
                        // method contain already copied.
                        //if user selects another file
                        if (string.IsNullOrEmpty(txtMethodPath.Text) == false)
                        {
                            // validate to avoid, if user ,not existing file name
                            if (File.Exists(txtMethodPath.Text) == false)
                                m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_QUANT_METH_NOT_EXIST);
                            else
                                m_pErrorProvide.ClearIcons(txtMethodPath);
                        }
                    }
                    else
                    {
                        // method file not existing for copy mode
                        if (string.IsNullOrEmpty(txtMethodPath.Text))
                        {
                            m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_SPECIFY_QUANTMETH);
                        }
                        else
                        {
                            if (File.Exists(txtMethodPath.Text) == false)
                            {
                                m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_QUANT_METH_NOT_EXIST);
                            }
                            else
                                m_pErrorProvide.ClearIcons(txtMethodPath);

                        }
                    }
                }
                else
                    m_pErrorProvide.ClearIcons(txtMethodPath);

                #endregion Quantitative Method Selection

                if (chkGenerateReport.Checked == true)
                {
                    if (string.IsNullOrEmpty(txtTemplateFile.Text))
                    {
                        m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtTemplateFile, Resource.IDS_ERR_SPECIFY_RPTTEMPLATE);
                        return;
                    }
                    if (File.Exists(txtTemplateFile.Text) == false)
                    {
                        m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtTemplateFile, Resource.IDS_ERR_RPTTEMPLATE_NOT_EXIST);
                        return;
                    }
                    else
                        m_pErrorProvide.ClearIcons(txtTemplateFile);


                }
            }
            else
            {
                // With automation off, both path fields lose their icons.
                m_pErrorProvide.ClearIcons(txtMethodPath);
                m_pErrorProvide.ClearIcons(txtTemplateFile);
            }
        }
        #endregion Implementation of ITallalorMethodDAUI

        #region Event Handlers
        /// <summary>
        /// Opens the shared file dialog on quant method files, starting in the folder from
        /// GetQuantMethodInitDir. A confirmed pick goes into the path box, whose TextChanged
        /// handler validates it and marks the panel dirty.
        /// </summary>
        private void btnBrowseMethod_Click(object sender, EventArgs e)
        {
            string strFunction = "MethodDAQuantUI::btnBrowseMethod_Click";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);
            try
            {
                ITallalorFileSelectionDialog fileSelectionDialog = null;
                fileSelectionDialog = new TallalorDialog();

                FileFilter fileFilter = new FileFilter();
                // The resource filter string limits the dialog to quant method files.
                fileFilter.FilterString = Resource.IDS_STR_QUANTMETH_EXTENSION;
                fileSelectionDialog.AppPlugIn = fileFilter;

                // get the initial directory
                fileSelectionDialog.InitialDirectory = GetQuantMethodInitDir();

                fileSelectionDialog.ShowSampleInformation = false;
                fileSelectionDialog.DialogTitle = Resource.IDS_DLG_TITLE_QUANTMETHOD_OPEN;
                fileSelectionDialog.AllowMultiSelect = false;
                fileSelectionDialog.HelpFile = m_HelpFilePath;
                // The browse dialog gets its own help topic, separate from the panel's topic.
                fileSelectionDialog.HelpId = HELP_ID_QUANT_BROWSE.ToString();
                fileSelectionDialog.Initialize(DialogMode.Open);
                
                

                bool bFetchData = fileSelectionDialog.ShowDialog();
                if (bFetchData == true)
                {
                    // Multi-select is off, so only the first selected path is used.
                    txtMethodPath.Text = fileSelectionDialog.SelectedFilePaths[0];
                }
                fileSelectionDialog = null;
            }
            catch (Exception ex)
            {
                // Errors are only traced and not rethrown, and the box keeps its old text.
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
        }
        /// <summary>
        /// Same flow as the method browse, but for the report template: it starts in the folder
        /// from GetTemplateInitDir and puts the pick into txtTemplateFile.
        /// </summary>
        private void btnBrowseTemplate_Click(object sender, EventArgs e)
        {
            string strFunction = "MethodDAQuantUI::btnBrowseTemplate_Click";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);
            try
            {
                ITallalorFileSelectionDialog fileSelectionDialog = null;
                fileSelectionDialog = new TallalorDialog();

                FileFilter fileFilter = new FileFilter();
                fileFilter.FilterString = Resource.IDS_STR_RPTTEMPLATE_EXTENSION;
                fileSelectionDialog.AppPlugIn = fileFilter;

                // get the initial directory
                fileSelectionDialog.InitialDirectory = GetTemplateInitDir();

                fileSelectionDialog.ShowSampleInformation = false;
                fileSelectionDialog.DialogTitle = Resource.IDS_DLG_TITLE_RPTTEMPLATE_OPEN;
                fileSelectionDialog.AllowMultiSelect = false;
                fileSelectionDialog.HelpFile = m_HelpFilePath;
                fileSelectionDialog.HelpId = HELP_ID_QUANT_BROWSE.ToString();
                fileSelectionDialog.Initialize(DialogMode.Open);
                

                bool bFetchData = fileSelectionDialog.ShowDialog();
                if (bFetchData == true)
                {
                    txtTemplateFile.Text = fileSelectionDialog.SelectedFilePaths[0];
                }
                fileSelectionDialog = null;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
        }
        private void chkGenerateReport_CheckedChanged(object sender, EventArgs e)
        {
            string strFunction = "MethodDAQuantUI::chkGenerateReport_CheckedChanged";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);
            try
            {
                bool bActivate = chkGenerateReport.Checked;
                // Enables or disables the template, printer and publish controls to match the
                // checkbox.
                ActivateGenerateReportSection(bActivate);

                // Turning reports off removes a stale template error icon.
                if (chkGenerateReport.Checked == false)
                    m_pErrorProvide.ClearIcons(txtTemplateFile);

                // Marks the panel dirty even while loading. Callers clear the flag afterwards.
                m_bSaveDirty = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
        }
        private void chkPublish_CheckedChanged(object sender, EventArgs e)
        {
            // The format list can be used only while Publish is checked.
            cboPublish.Enabled = chkPublish.Checked;

            m_bSaveDirty = true;
        }
        /// <summary>
        /// Enables the method and report groups together with the automation checkbox and works out
        /// the View button again. Link mode needs text in the box, and copy mode needs an existing
        /// copy.
        /// </summary>
        private void chkQuantAutomation_CheckedChanged(object sender, EventArgs e)
        {
            string strFunction = "MethodDAQuantUI::chkQuantAutomation_CheckedChanged";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);
            try
            {
                bool bActivate = chkQuantAutomation.Checked;
                gbQuantAnalysisMethod.Enabled = bActivate;                                
                btnBrowseMethod.Enabled = chkQuantAutomation.Checked;
                if(rdbLinkOption.Checked)
                {
                    if(string.IsNullOrEmpty(txtMethodPath.Text)==false)
                        btnViewMethod.Enabled = true ;
                    else
                        btnViewMethod.Enabled = false ;
                }
                else if (m_bCopyOperationDone == true)
                {
                    btnViewMethod.Enabled = true;
                }
                else
                {
                    btnViewMethod.Enabled = false ;
                }

                gbGenerateReport.Enabled = bActivate;
                bool bGenerate = chkGenerateReport.Checked;
                // The controls inside the report group follow the Generate Report box, not
                // automation alone.
                ActivateGenerateReportSection(bGenerate);
               
                btnBrowseTemplate.Enabled = chkGenerateReport.Checked;
                if (chkQuantAutomation.Checked == false)
                {
                    // With automation off, both icons are cleared so no error shows on disabled
                    // fields.
                    m_pErrorProvide.ClearIcons(txtMethodPath);
                    m_pErrorProvide.ClearIcons(txtTemplateFile);
                }

                // Also fires while fields load. The loading callers clear the flag afterwards.
                m_bSaveDirty = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());

            }
            finally
            {
                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
        }
        private void btnViewMethod_Click(object sender, EventArgs e)
        {
            string strFunction = "MethodDAQuantUI::btnViewMethod_Click";
            TraceMe.Entry(TraceMe.TM.RUN, strFunction);
            try
            {
                string strQuantMethodFilePath = string.Empty;
                //open the method in the analysis software
                if (rdbLinkOption.Checked == true)
                {
                    // Link mode opens the file named in the box.
                    strQuantMethodFilePath = txtMethodPath.Text;
                }
                else
                {
                    // Copy mode opens the copy under m_MethodPath, the last loaded or saved
                    // method. A file just picked but not yet saved is not opened.
                    strQuantMethodFilePath = System.IO.Path.Combine(System.IO.Path.Combine(m_MethodPath, QUANTMETHODDIR),
                                                    QUANTMETHODFILENAME);
                }

                // The read/writer hands the file to the analysis software.
                m_pQuantInfoRW.OpenMethodInAnalysisSoftware(strQuantMethodFilePath);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
                // Failures are shown to the user in a message box as well as traced.
                MessageBox.Show(ex.Message, Resource.IDS_STR_DIALOG_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }

        }
        private void txtMethodPath_TextChanged(object sender, EventArgs e)
        {
            // Ignored while loading. Otherwise it validates the path for the current mode, sets
            // the View button, and marks the panel dirty.
            if (m_bLoadingMethod == false)
            {
                if (chkQuantAutomation.Checked == true)
                {
                    if (rdbLinkOption.Checked)
                    {
                        // check if linked file existing for linked mode
                        if (string.IsNullOrEmpty(txtMethodPath.Text) == false)
                        {
                            if (File.Exists(txtMethodPath.Text) == false)
                            {
                                m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_QUANT_METH_NOT_EXIST);
                                btnViewMethod.Enabled = false ;
                            }
                            else
                            {    
                                btnViewMethod.Enabled = true;
                                m_pErrorProvide.ClearIcons(txtMethodPath);
                            }
                        }
                        else
                        {
                            m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_SPECIFY_QUANTMETH);
                            btnViewMethod.Enabled = false;
                        }
                    }
                    else if (m_bCopyOperationDone == true)
                    {
                        // method contain already copied.
                        //if user selects another file
                        if (string.IsNullOrEmpty(txtMethodPath.Text) == false)
                        {
                            // validate to avoid, if user ,not existing file name
                            if (File.Exists(txtMethodPath.Text) == false)
                                m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_QUANT_METH_NOT_EXIST);
                            else
                                m_pErrorProvide.ClearIcons(txtMethodPath);
                        }
                        else
                        {
                            m_pErrorProvide.ClearIcons(txtMethodPath);
                        }

                        
                        // With a copy in place, View stays available whatever the box holds,
                        // because it opens the copy.
                        btnViewMethod.Enabled = true;                        
                    }
                    else
                    {
                        // method file not existing for copy mode
                        if (string.IsNullOrEmpty(txtMethodPath.Text) == false)
                        {
                            if (File.Exists(txtMethodPath.Text) == false)
                            {
                                m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_QUANT_METH_NOT_EXIST);
                            }
                            else
                            {
                                m_pErrorProvide.ClearIcons(txtMethodPath);
                               
                            }
                        }
                        else
                        {
                            m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_SPECIFY_QUANTMETH);
                        }
                        // Without a copy there is nothing to view yet, even when a valid file has
                        // been picked.
                        btnViewMethod.Enabled = false;
                    }
                }
                else
                {
                    m_pErrorProvide.ClearIcons(txtMethodPath);
                }

                // Every change counts, including the clear made at the end of a copy save.
                m_bSaveDirty = true;
            }
        }
        private void rdbLinkOption_CheckedChanged(object sender, EventArgs e)
        {
            // View follows the path box in link mode and the copy flag otherwise.
            if (rdbLinkOption.Checked)
            {
                // asking user to select linked methodfile

                if (string.IsNullOrEmpty(txtMethodPath.Text) == false)
                    btnViewMethod.Enabled = true;
                else
                    btnViewMethod.Enabled = false;

            }
            else if (m_bCopyOperationDone == true)
            {
                btnViewMethod.Enabled = true;
            }
            else
            {
                btnViewMethod.Enabled = false;
            }
            m_bSaveDirty = true;
        }
        /// <summary>
        /// Fires both when Copy is checked and when it is unchecked.
        /// </summary>
        private void rdbCopyOption_CheckedChanged(object sender, EventArgs e)
        {
            string strFunction = "MethodDAQuantUI::rdbCopyOption_CheckedChanged";
            int TM_ID = 4;
            TraceMe.Entry(TM_ID, strFunction);
            try
            {
                #region warning the user,for deleting copied methodfile
                // Prompts only when the user switches away from Copy on a method that has a
                // folder. Loading, a new method and switching to Copy skip the prompt.
                if (m_bLoadingMethod == false &&
                    rdbCopyOption.Checked == false &&
                    string.IsNullOrEmpty(m_MethodPath) == false)
                {
                    string strQuantMethodFile = System.IO.Path.Combine(m_MethodPath, QUANTMETHODDIR);
                    strQuantMethodFile = System.IO.Path.Combine(strQuantMethodFile, QUANTMETHODFILENAME);

                    // Asks only if a copied file is actually there, because the next link-mode
                    // save deletes it.
                    if (File.Exists(strQuantMethodFile) == true)
                    {
                        DialogResult result = MessageBox.Show(Resource.IDS_MSG_METH_DELETE_CONFIRM,
                                                     Resource.IDS_STR_DIALOG_TITLE,
                                                     MessageBoxButtons.YesNo,
                                                     MessageBoxIcon.Question);
                        // Answering No checks Copy again, which unchecks Link and re-enters this
                        // handler with Copy checked, so no second prompt appears. Answering Yes
                        // keeps Link, and the file is deleted on the next save.
                        if (result != DialogResult.Yes)
                        {
                            if (result == DialogResult.No)
                                rdbCopyOption.Checked = true;
                        }
                    }
                }
                #endregion warning the user,for deleting copied methodfile
                m_bSaveDirty = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TM_ID, strFunction, "Exception:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TM_ID, strFunction);
            }
        }
        private void txtTemplateFile_TextChanged(object sender, EventArgs e)
        {
            // Ignored while loading. The template is validated only when both automation and
            // reports are on. With automation on but reports off, the icon is left as it is.
            if (m_bLoadingMethod == false)
            {
                if (chkQuantAutomation.Checked == true)
                {
                    if (chkGenerateReport.Checked == true)
                    {
                        if (string.IsNullOrEmpty(txtTemplateFile.Text) == false)
                        {
                            if (File.Exists(txtTemplateFile.Text) == false)
                            {
                                m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtTemplateFile, Resource.IDS_ERR_RPTTEMPLATE_NOT_EXIST);
                            }
                            else
                            {
                                m_pErrorProvide.ClearIcons(txtTemplateFile);
                            }
                        }
                        else
                        {
                            m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtTemplateFile, Resource.IDS_ERR_SPECIFY_RPTTEMPLATE);
                        }
                    }
                }
                else
                {
                    // With automation off, the template icon is cleared.
                    m_pErrorProvide.ClearIcons(txtTemplateFile);
                }
                // Marks the panel dirty even when no validation ran.
                m_bSaveDirty = true;
            }
        }
        /// <summary>
        /// The printer checkbox and the publish list only mark the panel dirty. Their values are
        /// read when saving.
        /// </summary>
        private void chkDefaultPrinter_CheckedChanged(object sender, EventArgs e)
        {
            m_bSaveDirty = true;
        }
        private void cboPublish_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_bSaveDirty = true;
        }
        #endregion Event Handlers

        #region Private Methods
        /// <summary>
        /// Information read from the Config file
        /// Put into it on the screen
        /// </summary>
        private void InfoRWToMethodUIFields()
        {
            string strFunction = "MethodDAQuantUI::InfoRWToMethodUIFields";
            int TM_ID = TraceMe.TM.DATA;

            TraceMe.Entry(TM_ID, strFunction);
            try
            {
                // Each field is read through GetMethodInfoField into these locals before any
                // control is touched.
                string strChangeMethodPath = string.Empty;
                string strMethodMessage = string.Empty;
                string strCopiedAt = string.Empty;
                string strMethodOption = string.Empty;
                string strAutomationOn = string.Empty;
                string strGenerateReport = string.Empty;
                string strTemplateFile = string.Empty;
                string strDefaultPrinter = string.Empty;
                string strOn = string.Empty;
                string strPublishOptionFMT = string.Empty;

                m_pQuantInfoRW.GetMethodInfoField(STR_REPORTING_CHANGETOMETHOD, out strChangeMethodPath);
                m_pQuantInfoRW.GetMethodInfoField(STR_REPORTING_METHODMESSAGE, out strMethodMessage);
                m_pQuantInfoRW.GetMethodInfoField(STR_REPORTING_METHODCOPIEDAT, out strCopiedAt);
                m_pQuantInfoRW.GetMethodInfoField(STR_REPORTING_METHODOPTIONS, out strMethodOption);
                m_pQuantInfoRW.GetMethodInfoField(STR_REPORTING_QUANTAUTOMATION, out strAutomationOn);
                m_pQuantInfoRW.GetMethodInfoField(STR_REPORTING_GENERATEREPORT, out strGenerateReport);
                m_pQuantInfoRW.GetMethodInfoField(STR_REPORTING_TEMPLATEFILE, out strTemplateFile);
                m_pQuantInfoRW.GetMethodInfoField(STR_REPORTING_PRINT, out strDefaultPrinter);
                m_pQuantInfoRW.GetMethodInfoField(STR_REPORTING_PUBLISH, out strOn);
                m_pQuantInfoRW.GetMethodInfoField(STR_REPORTING_PUBLISHOPTION, out strPublishOptionFMT);
                // The stored publish format, such as "CSV", is applied as the combo text.
                cboPublish.Text = strPublishOptionFMT;

                // Each checkbox is on unless its field equals "0", ignoring case. For example,
                // "1", or any other text, checks it.
                if (strOn.Equals(STR_REPORTING_OFF, StringComparison.OrdinalIgnoreCase))
                {
                    chkPublish.Checked = false;
                    
                }
                else
                {
                    chkPublish.Checked = true;
                }
                if (strDefaultPrinter.Equals(STR_REPORTING_OFF, StringComparison.OrdinalIgnoreCase))
                {
                    chkDefaultPrinter.Checked = false;
                   
                }
                else
                {
                    chkDefaultPrinter.Checked = true;
                }

                // Set while the loading flag mutes txtTemplateFile_TextChanged, so no icon or
                // dirty mark comes from this assignment.
                txtTemplateFile.Text = strTemplateFile;
                if (strGenerateReport.Equals(STR_REPORTING_OFF, StringComparison.OrdinalIgnoreCase))
                {
                    chkGenerateReport.Checked = false;
                }
                else
                {
                    chkGenerateReport.Checked = true;
                }

                // "Link" restores the linked path and the plain message. Any other option selects
                // Copy with an empty box, since the copy lives in the method folder, and shows the
                // message followed by the copy time.
                if (strMethodOption.Equals(STR_REPORTING_METHODLINK, StringComparison.OrdinalIgnoreCase))
                {
                    txtMethodPath.Text = strChangeMethodPath;
                    rdbLinkOption.Checked = true;
                    
                    lblMethodMessage.Text = strMethodMessage;
                }
                else
                {
                    txtMethodPath.Text = string.Empty ;
                    rdbCopyOption.Checked = true;

                    string strDateTime = string.Empty;
                    if (string.IsNullOrEmpty(strCopiedAt) == false)
                    {
                        DateTime dtCopiedAt;
                        // A stored UTC time string parses and is shown in local time. Text that
                        // does not parse is appended as it is.
                        if (DateTime.TryParse(strCopiedAt, out dtCopiedAt))
                            strDateTime = dtCopiedAt.ToLocalTime().ToString();
                        else
                            strDateTime = strCopiedAt;
                    }
                                        
                    lblMethodMessage.Text = strMethodMessage + strDateTime.ToString();
                }

                // Kept so that a later save which copies nothing rewrites the same message and
                // time.
                m_MethodCopiedAt = strCopiedAt;
                m_MethodMessage = strMethodMessage;

                // Automation is set last. When its value changes, its handler sets up the groups
                // and the View button from the values already set above.
                if (strAutomationOn.Equals(STR_REPORTING_OFF, StringComparison.OrdinalIgnoreCase))
                {
                    chkQuantAutomation.Checked = false ;
                   
                }
                else
                {
                    chkQuantAutomation.Checked = true;
                }

                

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TM_ID, strFunction, "Exception:- " + ex.ToString());
                // Rethrown so load, reset and new can report the failure.
                throw;
            }
            finally
            {
                TraceMe.Exit(TM_ID, strFunction);
            }
        }

        /// <summary>
        ///Put into info writer
        ///Get from UI
        /// </summary>
        private void UIFieldsToInfoRW()
        {
            string strFunction = "MethodDAQuantUI::UIFieldsToInfoRW";
            int TM_ID = TraceMe.TM.DATA;

            TraceMe.Entry(TM_ID, strFunction);
            try
            {
                string strChangeMethodPath = string.Empty;
                string strMethodOption = string.Empty;
                string strAutomationOn = string.Empty;
                string strGenerateReport = string.Empty;
                string strTemplateFile = string.Empty;
                string strDefaultPrinter = string.Empty;
                string strOn = string.Empty;
                string strPublishOptionFMT = string.Empty;

               

                // Saved as it stands, even when publishing is off.
                strPublishOptionFMT = cboPublish.Text;

               
                // Checkboxes are saved as "1" or "0", the values the loader compares against.
                if (chkPublish.Checked)
                {
                    strOn = STR_REPORTING_ON;
                }
                else
                {
                    strOn = STR_REPORTING_OFF;
                }


                // default printer
                if (chkDefaultPrinter.Checked)
                {
                    strDefaultPrinter = STR_REPORTING_ON;
                }
                else
                {
                    strDefaultPrinter = STR_REPORTING_OFF;
                }

                // template file
                strTemplateFile = txtTemplateFile.Text;

                // generate report


                if (chkGenerateReport.Checked)
                {
                    strGenerateReport = STR_REPORTING_ON;
                }
                else
                {
                    strGenerateReport = STR_REPORTING_OFF;
                }

                // link or copy the method to datafile
                strChangeMethodPath = txtMethodPath.Text;

                // After a copy, SaveMethodInfo empties the path box before this runs, so
                // ChangeToMethod is then saved empty.
                if (rdbLinkOption.Checked == true)
                {
                    strMethodOption = STR_REPORTING_METHODLINK;
                }
                else
                {
                    strMethodOption = STR_REPORTING_METHODCOPY;
                }



                // settings for quant automation
                if (!chkQuantAutomation.Checked)
                {

                    strAutomationOn = STR_REPORTING_OFF;
                }
                else
                {
                    strAutomationOn = STR_REPORTING_ON;
                }

               

                // MethodMessage and MethodCopiedAt come from the member fields set by
                // SaveMethodInfo or the last load, not from controls.
                m_pQuantInfoRW.UpdateMethodInfoField(STR_REPORTING_CHANGETOMETHOD, strChangeMethodPath);
                m_pQuantInfoRW.UpdateMethodInfoField(STR_REPORTING_METHODMESSAGE, m_MethodMessage);
                m_pQuantInfoRW.UpdateMethodInfoField(STR_REPORTING_METHODCOPIEDAT, m_MethodCopiedAt);
                m_pQuantInfoRW.UpdateMethodInfoField(STR_REPORTING_METHODOPTIONS, strMethodOption);
                m_pQuantInfoRW.UpdateMethodInfoField(STR_REPORTING_QUANTAUTOMATION, strAutomationOn);
                m_pQuantInfoRW.UpdateMethodInfoField(STR_REPORTING_GENERATEREPORT, strGenerateReport);
                m_pQuantInfoRW.UpdateMethodInfoField(STR_REPORTING_TEMPLATEFILE, strTemplateFile);
                m_pQuantInfoRW.UpdateMethodInfoField(STR_REPORTING_PRINT, strDefaultPrinter);
                m_pQuantInfoRW.UpdateMethodInfoField(STR_REPORTING_PUBLISH, strOn);
                m_pQuantInfoRW.UpdateMethodInfoField(STR_REPORTING_PUBLISHOPTION, strPublishOptionFMT);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TM_ID, strFunction, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TM_ID, strFunction);
            }
        }
        /// <summary>
        /// Enable/disable Generate Report controls
        /// </summary>
        /// <param name="bActivate">TRUE/FALSE</param>
        private void ActivateGenerateReportSection(bool bActivate)
        {
            string strFunction = "MethodDAQuantUI::ActivateGenerateReportSection";
            TraceMe.Entry(4, strFunction);
            try
            {
                // Turns the whole report section on or off together. The publish combo is enabled
                // only when both the section and Publish are on.
                lblTemplateFile.Enabled = bActivate;
                txtTemplateFile.Enabled = bActivate;
                btnBrowseTemplate.Enabled = bActivate;
                chkDefaultPrinter.Enabled = bActivate;


                chkPublish.Enabled = bActivate;

                if (chkPublish.Checked && bActivate != false)
                    cboPublish.Enabled = true;
                else
                    cboPublish.Enabled = false;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
        }
        
        /// <summary>
        /// get the inital directory for the quant method selection
        /// </summary>
        /// <returns>
        /// Customer Home\methods\ OR Last selected Quant Method 
        /// </returns>
        private string GetQuantMethodInitDir()
        {
            string strInitDir = string.Empty;
            string strFunction = "MethodDAQuantUI::GetQuantMethodInitDir";
            TraceMe.Entry(TraceMe.TM.DATA, strFunction);
            try
            {
                // The default is customer home\methods\; for example, home C:\H gives
                // C:\H\methods\.
                if (string.IsNullOrEmpty(m_CustomerHome) == false)
                {
                    strInitDir = System.IO.Path.Combine(m_CustomerHome, "methods\\");
                }

                // A path already in the box wins if its folder exists, so the dialog reopens where
                // the last pick was; for example, D:\Q\a.xml gives D:\Q. If both are empty, the
                // result is an empty string.
                if (string.IsNullOrEmpty(txtMethodPath.Text) == false)
                {
                    string strMethodPath = System.IO.Path.GetDirectoryName(txtMethodPath.Text);
                    if (Directory.Exists(strMethodPath) == true)
                    {
                        strInitDir = strMethodPath;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
            return strInitDir;
        }

        /// <summary>
        /// get the inital directory for the template selection
        /// </summary>
        /// <returns>
        /// CustomerHome\Report Templates\Quant\
        /// or
        /// Last selected template file    
        /// </returns>
        private string GetTemplateInitDir()
        {
            string strInitDir = string.Empty;
            string strFunction = "MethodDAQuantUI::GetTemplateInitDir";
            TraceMe.Entry(TraceMe.TM.DATA, strFunction);
            try
            {

                // Same rule as GetQuantMethodInitDir. The default is home\Report Templates\Quant\,
                // and the template box overrides it.
                if (string.IsNullOrEmpty(m_CustomerHome) == false)
                {
                    strInitDir = System.IO.Path.Combine(m_CustomerHome, "Report Templates\\Quant\\");
                }

                if (string.IsNullOrEmpty(txtTemplateFile.Text) == false)
                {
                    string strMethodPath = System.IO.Path.GetDirectoryName(txtTemplateFile.Text);
                    if (Directory.Exists(strMethodPath) == true)
                    {
                        strInitDir = strMethodPath;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TM.RUN, strFunction, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TM.RUN, strFunction);
            }
            return strInitDir;
        }

        /// <summary>
        /// ValidateUI
        /// </summary>
        private void ValidateUI()
        {
            // Sets the error icons and the View button for the current mode without marking the
            // panel dirty. It runs after load, reset and new, and when a run ends.
            if (chkQuantAutomation.Checked == true)
            {
                #region Quantitative Method Selection

                if (rdbLinkOption.Checked)
                {
                    // check if linked file existing for linked mode
                    if (string.IsNullOrEmpty(txtMethodPath.Text) == false)
                    {
                        if (File.Exists(txtMethodPath.Text) == false)
                        {
                            m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_QUANT_METH_NOT_EXIST);
                            btnViewMethod.Enabled = false;
                        }
                        else
                        {
                            btnViewMethod.Enabled = true;
                            m_pErrorProvide.ClearIcons(txtMethodPath);
                        }
                    }
                    else
                    {
                        m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_SPECIFY_QUANTMETH);
                        btnViewMethod.Enabled = false;
                    }
                }
                else if (rdbCopyOption.Checked)
                {
                    // A copy exists, so View is on, and an empty box is acceptable.
                    if (m_bCopyOperationDone == true)
                    {
                        // method contain already copied.
                        //if user selects another file
                        btnViewMethod.Enabled = true;

                        if (string.IsNullOrEmpty(txtMethodPath.Text) == false)
                        {
                            // validate to avoid, if user ,not existing file name
                            if (File.Exists(txtMethodPath.Text) == false)
                                m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_QUANT_METH_NOT_EXIST);
                            else
                                m_pErrorProvide.ClearIcons(txtMethodPath);
                        }
                        else
                        {
                            m_pErrorProvide.ClearIcons(txtMethodPath);
                        }
                    }
                    else
                    {
                        // No copy yet, so View is off and an existing path is required.
                        btnViewMethod.Enabled = false;

                        // method file not existing for copy mode
                        if (string.IsNullOrEmpty(txtMethodPath.Text) == false)
                        {
                            if (File.Exists(txtMethodPath.Text) == false)
                            {
                                m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_QUANT_METH_NOT_EXIST);
                            }
                            else
                                m_pErrorProvide.ClearIcons(txtMethodPath);

                        }
                        else
                        {
                            m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_SPECIFY_QUANTMETH);
                        }
                    }
                }

                #endregion Quantitative Method Selection

                // Template checks return at the first problem, leaving that icon set.
                if (chkGenerateReport.Checked == true)
                {
                    if (string.IsNullOrEmpty(txtTemplateFile.Text))
                    {
                        m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtTemplateFile, Resource.IDS_ERR_SPECIFY_RPTTEMPLATE);
                        return;
                    }

                    if (File.Exists(txtTemplateFile.Text) == false)
                    {
                        m_pErrorProvide.SetErrorIcon(NotificationType.Error, txtTemplateFile, Resource.IDS_ERR_RPTTEMPLATE_NOT_EXIST);
                        return;
                    }
                    else
                        m_pErrorProvide.ClearIcons(txtTemplateFile);
                }
            }
            else
            {
                m_pErrorProvide.ClearIcons(txtMethodPath);
                m_pErrorProvide.ClearIcons(txtTemplateFile);
            }
        }
        /// <summary>
        /// Display Help for selected page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void MethodDAQuantUI_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            string strFunction = "MethodDAQuantUI::MethodDAQuantUI_HelpRequested";
            int TM_ID = TraceMe.TM.RUN;
            TraceMe.Entry(TM_ID, strFunction);
            try
            {
                string helpTopicID = string.Empty;

                // A missing help file is reported, but ShowHelp is still attempted. Its errors are
                // only traced.
                if (File.Exists(m_HelpFilePath) == false)
                {
                    MessageBox.Show(Resource.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                }

                helpTopicID = HELP_ID_QUANT.ToString();

                Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, helpTopicID);
                // Marks the help event as handled so it does not pass on to the parent. This is
                // reached only when ShowHelp did not throw.
                hlpevent.Handled = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TM_ID, strFunction, "Exception:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TM_ID, strFunction);
            }
        }
        #endregion
    }
}
