/*
 * Edits and saves a method's qualitative-automation settings: a checkbox enables automation, and a
 * method folder is either linked by path or copied as DaMethod\Qual\qualitative.xml into the saved
 * method's folder. Init must run first; LoadMethodInfo, NewMethodInfo and Reset then fill the
 * controls from the m_pQualInfoRW field store via InfoRWToUIFields, and SaveMethodInfo copies or
 * deletes the file, writes the controls back via UIFieldsToInfoRW and saves the store.
 * m_bLoadingMethod quiets the text and Copy handlers while controls are filled,
 * m_bCopyOperationDone tracks whether a copied file exists, and m_bSaveDirty reports unsaved
 * edits. Four methods repeat the same path checks, so a rule change must touch each.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.IO;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using TallalorVoyErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaErrorProvider;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;
using ITallalorFileSelectionDialog = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.IBrilaVia;
using Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveZo
{
    /// <summary>
    /// The host drives the control only through the explicitly implemented ITallalorMethodDAUI
    /// members, so those members are reachable only through an interface reference; the private
    /// handlers react to the user between those calls.
    /// </summary>
    public class MethodDAQualUI : System.Windows.Forms.UserControl, ITallalorMethodDAUI
    {
        /// <summary>
        /// Unsaved-edit flag read by IsDirty and the SaveDirty property. Every user handler sets
        /// it, and loading, resetting and saving set it back to false once the controls are
        /// settled.
        /// </summary>
        private bool m_bSaveDirty;
        /// <summary>
        /// Raised only while InfoRWToUIFields fills the controls, so txtMethodPath_TextChanged
        /// skips validation and rdbCopyOption_CheckedChanged skips the delete prompt for values
        /// that come from the store rather than from the user.
        /// </summary>
        private bool m_bLoadingMethod;
        /// <summary>
        /// True when a copied qualitative.xml is known to exist under the current method folder. In
        /// Copy mode it decides whether the View button stays enabled and whether an empty path box
        /// still counts as consistent.
        /// </summary>
        private bool m_bCopyOperationDone;
        /// <summary>
        /// Customer home folder read in Init; GetDAMethodInitDir appends methods\ to it to get the
        /// browse dialog's start folder.
        /// </summary>
        private string m_CustomerHome = string.Empty;
        /// <summary>
        /// Copy time as UTC text produced by DateTime.ToString in the current culture; it is shown
        /// converted to local time and stored back unchanged through the MethodCopiedAt field.
        /// </summary>
        private string m_MethodCopiedAt = string.Empty;
        /// <summary>
        /// Status text shown in lblMethodMessage and stored in the MethodMessage field; in Copy
        /// mode the converted copy time is appended when it is shown.
        /// </summary>
        private string m_MethodMessage = string.Empty;
        /// <summary>
        /// Created in Init and set to null in Shutdown; every validation path puts its icon or
        /// message on txtMethodPath through it.
        /// </summary>
        private ITallalorVoyErrorProvider m_pErrorProvider;
        /// <summary>
        /// Named-field store behind the control. Fields are read with GetMethodInfoField and
        /// written with UpdateMethodInfoField under the names ChangeToMethod, MethodMessage,
        /// MethodCopiedAt, MethodOption and WorklistAutomation.
        /// </summary>
        private ITallalorMethodDARW m_pQualInfoRW;
        /// <summary>
        /// Help file path read in Init, used by the browse dialog and the F1 handler.
        /// </summary>
        string m_HelpFilePath = string.Empty;
        /// <summary>
        /// Folder of the method last loaded or saved, empty for a new method. Reset, the View
        /// button in Copy mode, the Copy-to-Link prompt and a Save As to a new folder all look for
        /// the copied file under it.
        /// </summary>
        string m_MethodPath = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbQualAutomation;
        private System.Windows.Forms.CheckBox chkQualAutomation;
        private System.Windows.Forms.GroupBox gbQualAnalysisMethod;
        private System.Windows.Forms.RadioButton rdbCopyOption;
        private System.Windows.Forms.RadioButton rdbLinkOption;
        private System.Windows.Forms.Button btnViewMethod;
        private System.Windows.Forms.Button btnBrowseMethod;
        private System.Windows.Forms.TextBox txtMethodPath;
        private System.Windows.Forms.Label lblChangeToMethod;
        private System.Windows.Forms.TextBox lblMethodMessage;

        /// <summary>
        /// Constructor
        /// </summary>
        public MethodDAQualUI()
        {
            TraceMe.TR_SET_MODULE("MethodDAQual");

            // The designer code sets rdbLinkOption.Checked before it attaches that CheckedChanged
            // handler, so no handler runs during construction while m_pErrorProvider is still
            // null.
            InitializeComponent();
        }

        /// <summary>
        /// Throws NotSupportedException on every call; the catch traces it and rethrows, and the
        /// finally still traces the exit.
        /// </summary>
        void ITallalorMethodDAUI.Activate(bool bActivate)
        {
            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.Activate";
            
            TraceMe.Entry(1, strMethod);
            try
            {
                throw new NotSupportedException();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethod);
            }
        }

        /// <summary>
        /// Both accessors throw NotSupportedException; SaveDirty is the property this control backs
        /// with m_bSaveDirty.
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

        int ITallalorMethodDAUI.GetCurrentHelpTopicId()
        {
            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.GetCurrentHelpTopicId";
            TraceMe.Entry(1, strMethod);
            TraceMe.Exit(1, strMethod);

            // Same topic id that MethodDAQualUI_HelpRequested passes to Help.ShowHelp, so
            // host-driven help and F1 land on the same page.
            return 53000;
        }

        /// <summary>
        /// Throws NotSupportedException on every call after tracing; the state is exchanged only
        /// through Load/Save and the field store.
        /// </summary>
        string ITallalorMethodDAUI.GetMethodInfo()
        {
            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.GetMethodInfo";
            
            TraceMe.Entry(1, strMethod);
            try
            {
                throw new NotSupportedException();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethod);
            }
        }
        /// <summary>
        /// Must run before any member that touches m_pErrorProvider or m_pQualInfoRW, because both
        /// stay null until here. The flags are cleared so that a repeated Init starts from a clean
        /// state.
        /// </summary>
        void ITallalorMethodDAUI.Init()
        {
            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.Init";
            TraceMe.Entry(1, strMethod);

            try
            {
                m_bSaveDirty = false;
                m_bLoadingMethod = false;
                m_bCopyOperationDone = false;

                m_pErrorProvider = new TallalorVoyErrorProvider();
                m_pQualInfoRW = new MethodDAQualRW();

                // The system helper is used only to read the customer home and the help file path;
                // the reference is dropped right after.
                ITallalorVoySystemHelper pTallalorVoySysHelper = new TallalorVoySystemHelper();
                m_CustomerHome = pTallalorVoySysHelper.GetCustomerHome();
                m_HelpFilePath = pTallalorVoySysHelper.GetAcqHelpFile();
                pTallalorVoySysHelper = null;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethod);
            }
        }

        /// <summary>
        /// Returns the same flag that the SaveDirty property exposes; no check against the stored
        /// fields is made.
        /// </summary>
        bool ITallalorMethodDAUI.IsDirty()
        {
            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.IsDirty";
            TraceMe.Entry(1, strMethod);

            try
            {
                return m_bSaveDirty;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethod);
            }
        }
        /// <summary>
        /// Redisplays whatever m_pQualInfoRW currently holds without calling its LoadMethodInfo,
        /// then recomputes the copy state from m_MethodPath, the folder last loaded or saved.
        /// </summary>
        void ITallalorMethodDAUI.Reset()
        {
            string strMethod = "MethodDAQualUI.ITallalorMethodDAUI.Reset";
            TraceMe.Entry(1, strMethod);

            try
            {
                // The flag brackets the fill so that assigning txtMethodPath.Text and the radio
                // buttons does not trigger validation or the delete prompt from their handlers.
                m_bLoadingMethod = true;
                InfoRWToUIFields();
                m_bLoadingMethod = false;

                m_bCopyOperationDone = false;

                // Only Copy mode depends on a copied file. Example: m_MethodPath "C:\M\A.m" is
                // checked for "C:\M\A.m\DaMethod\Qual\qualitative.xml"; if that file is missing,
                // both the flag and the View button keep their earlier values and ValidateUI sets
                // them next.
                if (rdbCopyOption.Checked)
                {
                    if (string.IsNullOrEmpty(m_MethodPath))
                    {
                        m_bCopyOperationDone = false;
                        btnViewMethod.Enabled = false;
                    }
                    else
                    {
                        string Qlfile = Path.Combine(m_MethodPath, @"DaMethod\Qual\qualitative.xml");
                        if (File.Exists(Qlfile))
                        {
                            m_bCopyOperationDone = true;
                            btnViewMethod.Enabled = true;
                        }
                    }
                }

                // ValidateUI sets the icons and the View button from the restored state. The dirty
                // flag is cleared afterwards because rdbLinkOption_CheckedChanged and
                // chkQualAutomation_CheckedChanged have no loading guard and mark the control
                // dirty while it is being filled.
                ValidateUI();
                m_bSaveDirty = false;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                // Cleared again here so that an exception thrown inside InfoRWToUIFields cannot
                // leave the handlers muted.
                m_bLoadingMethod = false;
                TraceMe.Exit(1, strMethod);
            }
        }
        /// <summary>
        /// The store is read on the calling thread. The control update runs on the UI thread,
        /// either directly or queued with BeginInvoke when the caller is on another thread.
        /// </summary>
        void ITallalorMethodDAUI.LoadMethodInfo(string methodPath)
        {
            string strMethod;
            Action loadMethodInfoDelegate = null;
            strMethod = "MethodDAQualUI.ITallalorMethodDAUI.LoadMethodInfo()";
            TraceMe.Entry(1, strMethod);
            try
            {                
				// A load failure here is traced and rethrown to the host before any control
				// changes.
				m_pQualInfoRW.LoadMethodInfo(methodPath);
                // Controls may only be touched on the thread that created them; BeginInvoke queues
                // LoadMethodInfoHelper and returns at once, so the host can get back control
                // before the fields are shown.
                if (this.InvokeRequired)
                {
                    if (null == loadMethodInfoDelegate)
                    {
                        loadMethodInfoDelegate = new Action(delegate
                        {
                            LoadMethodInfoHelper(methodPath);
                            
                        });

                    }
                    this.BeginInvoke(loadMethodInfoDelegate);
                }
                else
                {
                    LoadMethodInfoHelper(methodPath);
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, strMethod, e.ToString());
                throw;
            }
            finally
            {
                // This runs when LoadMethodInfo returns, which can be before a queued
                // LoadMethodInfoHelper has run; the helper raises and lowers the flag itself.
                m_bLoadingMethod = false;
                TraceMe.Exit(1, strMethod);                
            }
        }


        //A method helps in loading method info async
        private void LoadMethodInfoHelper(string methodPath)
        {
            // Fills the controls from the loaded store and sets the copy state from the methodPath
            // argument. Exceptions are traced and not rethrown, because when the call was queued
            // through BeginInvoke no caller is waiting to catch them.
            string strMethod;
            strMethod = "MethodDAQualUI.LoadMethodInfoHelper()";
            TraceMe.Entry(2, strMethod);
            try
            {
                // Brackets the fill so that the text and Copy handlers treat the assignments as
                // loaded values, not user edits.
                m_bLoadingMethod = true;
                InfoRWToUIFields();
                m_bLoadingMethod = false;

                m_bCopyOperationDone = false;

                // Same copy check as Reset but against the path being loaded, because m_MethodPath
                // still holds the previous method at this point.
                if (rdbCopyOption.Checked)
                {
                    if (string.IsNullOrEmpty(methodPath))
                    {
                        m_bCopyOperationDone = false;
                        btnViewMethod.Enabled = false;
                    }
                    else
                    {
                        string Qlfile = Path.Combine(methodPath, @"DaMethod\Qual\qualitative.xml");
                        if (File.Exists(Qlfile))
                        {
                            m_bCopyOperationDone = true;
                            btnViewMethod.Enabled = true;
                        }
                    }
                }

                // Dirty is cleared after ValidateUI because the unguarded checkbox and Link
                // handlers set it during the fill.
                ValidateUI();
                m_bSaveDirty = false;
                // Set last, so a failure earlier in the helper keeps the previous method folder as
                // the reference for copies and the View button.
                m_MethodPath = methodPath;

            }
            catch (Exception e)
            {
                // The finally below does not touch the flag, so it is lowered here to keep a
                // failed fill from muting the handlers.
                m_bLoadingMethod = false;
                TraceMe.TraceException(2, strMethod, e.ToString());
            }
            finally
            {
                TraceMe.Exit(2, strMethod); 
            }
        }
        /// <summary>
        /// Loads the store with an empty path and shows its contents as a new, unsaved method with
        /// no folder and no copied file.
        /// </summary>
        void ITallalorMethodDAUI.NewMethodInfo()
        {
            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.NewMethodInfo";
            TraceMe.Entry(1, strMethod);

            try
            {
                // Done before the fill so that InfoRWToUIFields reads the fields for an empty
                // path, not those of the previous method.
                m_pQualInfoRW.LoadMethodInfo(string.Empty);

                m_bLoadingMethod = true;
                InfoRWToUIFields();
                m_bLoadingMethod = false;

                m_bCopyOperationDone = false;
                ValidateUI();
                // Unlike Load and Reset, a new method starts dirty so that the host treats it as
                // needing a save.
                m_bSaveDirty = true;
                // Clearing the folder means the View button in Copy mode, the delete prompt and
                // the Save As copy all have no earlier method to refer to.
                m_MethodPath = string.Empty;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                m_bLoadingMethod = false;
                TraceMe.Exit(1, strMethod);
            }
        }

        /// <summary>
        /// runState true locks both the checkbox and its group box; false unlocks them and
        /// re-derives the Browse button and the icons from the current controls.
        /// </summary>
        void ITallalorMethodDAUI.NotifyRunState(bool runState)
        {
            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.NotifyRunState";
            TraceMe.Entry(1, strMethod);

            try
            {
                if (runState)
                {
                    // While the worklist is running, prevent any changes from occuring
                    chkQualAutomation.Enabled = false;
                    gbQualAutomation.Enabled = false;
                }
                else
                {
                    chkQualAutomation.Enabled = true;
                    gbQualAutomation.Enabled = true;
                    // Unlocking the outer group does not change gbQualAnalysisMethod's own Enabled
                    // value, which chkQualAutomation_CheckedChanged keeps equal to the checkbox;
                    // the Browse button is set the same way here.
                    btnBrowseMethod.Enabled = chkQualAutomation.Checked;
                    ValidateUI();
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethod);
            }
        }

        /// <summary>
        /// The host can read or force the unsaved-edit flag directly; IsDirty returns the same
        /// value.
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
        /// File work happens only when automation is checked: Copy places qualitative.xml under
        /// methodPath, Link removes an earlier copy. The fields are then written to the store and
        /// saved for every case, and m_MethodPath becomes the saved folder.
        /// </summary>
        void ITallalorMethodDAUI.SaveMethodInfo(string methodPath)
        {
            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.SaveMethodInfo";
            TraceMe.Entry(1, strMethod);

            try
            {
                if (chkQualAutomation.Checked == true)
                {
                    // The source is either the path in the text box or, when the box was cleared
                    // by an earlier copy, the copy kept under the previous m_MethodPath. Example:
                    // source "C:\Q\X.m" and save to "C:\M\A.m" copies
                    // "C:\Q\X.m\DaMethod\Qual\qualitative.xml" to
                    // "C:\M\A.m\DaMethod\Qual\qualitative.xml".
                    if (rdbCopyOption.Checked)
                    {
                        // Both folder levels are created before the copy, because File.Copy does
                        // not create missing folders in the target path.
                        if (!Directory.Exists(methodPath))
                        {
                            Directory.CreateDirectory(methodPath);
                        }
                        // duplicate the Qual method into the batch directory and override the source
                        string targetPath = Path.Combine(methodPath, @"DaMethod\Qual");

                        if (!Directory.Exists(targetPath))
                        {
                            Directory.CreateDirectory(targetPath);
                        }
                        targetPath = Path.Combine(targetPath, "qualitative.xml");

                        if (!string.IsNullOrEmpty(txtMethodPath.Text))
                        {
                            string sourcePath = Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml");

                            // Attributes are reset first, because File.Copy with overwrite set to
                            // true throws on a read-only target file.
                            if (File.Exists(targetPath))
                            {
                                FileInfo fileInfo = new FileInfo(targetPath);
                                fileInfo.Attributes = FileAttributes.Normal;
                            }

                            // don't overwrite files copy in the same directory.
                            if (targetPath.Equals(sourcePath, StringComparison.OrdinalIgnoreCase) == false)
                            {
                                File.Copy(sourcePath, targetPath, true);
                                m_bCopyOperationDone = true;
                                btnViewMethod.Enabled = true;
                            }

                            // Stored as UTC text; the display code below and InfoRWToUIFields
                            // convert it back to local time.
                            m_MethodCopiedAt = DateTime.Now.ToUniversalTime().ToString();
                            m_MethodMessage = string.Format(Resource.IDS_STR_METHMSG_METHCOPIED, txtMethodPath.Text);
                        }
                        else if (m_bCopyOperationDone && !string.IsNullOrEmpty(m_MethodPath))
                        {
                            if (m_MethodPath.Equals(methodPath, StringComparison.OrdinalIgnoreCase) == false)
                            {
                                // copy the source to the destination as well.
                                string sourcePath = Path.Combine(m_MethodPath, @"DaMethod\Qual\qualitative.xml");

                                if (File.Exists(targetPath))
                                {
                                    FileInfo fileInfo = new FileInfo(targetPath);
                                    fileInfo.Attributes = FileAttributes.Normal;
                                }

                                if (targetPath.Equals(sourcePath, StringComparison.OrdinalIgnoreCase) == false)
                                {
                                    File.Copy(sourcePath, targetPath, true);
                                    m_bCopyOperationDone = true;
                                    btnViewMethod.Enabled = true;
                                }
                            }
                        }
                        // if the copy operation is not done and there is still no method.
                        else if(!File.Exists(targetPath))
                        {
                            m_MethodMessage = Resource.IDS_STR_METHMSG_SELECTMETHOD;
                            m_MethodCopiedAt = string.Empty;
                        }
                        

                        string methodCopiedAt = string.Empty;

                        if (!string.IsNullOrEmpty(m_MethodCopiedAt))
                        {
                            // The stored text is read in the current culture. Text written in
                            // another culture that does not parse is shown as stored.
                            DateTime dt;
                            // TryParse gives a DateTime of Unspecified kind, and ToLocalTime
                            // treats that as UTC, so the stored UTC text is shifted by the local
                            // offset; for example, it appears two hours later at UTC+2.
                            if (DateTime.TryParse(m_MethodCopiedAt, out dt))
                                methodCopiedAt = dt.ToLocalTime().ToString();
                            else
                                methodCopiedAt = m_MethodCopiedAt;
                        }

                        lblMethodMessage.Text = m_MethodMessage + methodCopiedAt.ToString();

                        // even if it is copied, we dont know the source path. Make it empty.
                        if (m_bCopyOperationDone)
                        {
                            txtMethodPath.Text = string.Empty;
                        }
                    }
                    else if (rdbLinkOption.Checked)
                    {
                        // Delete the existing copied method.                        
                        string targetPath = Path.Combine(methodPath, @"DaMethod\Qual\qualitative.xml");

                        try
                        {
                            if (File.Exists(targetPath))
                            {
                                FileInfo fileInfo = new FileInfo(targetPath);
                                // Read-only files cannot be deleted, so the attributes are reset
                                // before File.Delete.
                                fileInfo.Attributes = FileAttributes.Normal;
                                File.Delete(targetPath);
                                m_bCopyOperationDone = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceMe.TraceException(1, strMethod, "Failed to delete existing copied method. Error: " + ex.ToString());
                            // The full exception goes to the trace, and the host gets a new
                            // exception whose text is the resource message formatted with only
                            // ex.Message.
                            string strFormattedMessage = string.Format(Resource.IDS_ERR_METH_DELETE, ex.Message);
                            throw new Exception(strFormattedMessage);
                        }
                        // In Link mode no time is kept, so the label shows only the message; an
                        // empty path gives the select-method message.
                        if (!string.IsNullOrEmpty(txtMethodPath.Text))
                        {
                            m_MethodCopiedAt = string.Empty;
                            m_MethodMessage = String.Format(Resource.IDS_STR_METHMSG_METHLINKED, txtMethodPath.Text);
                        }
                        else
                        {
                            m_MethodMessage = Resource.IDS_STR_METHMSG_SELECTMETHOD;
                            m_MethodCopiedAt = string.Empty;
                        }
                        lblMethodMessage.Text = m_MethodMessage;
                    }
                }

                // Write the info to RW
                UIFieldsToInfoRW();
                m_pQualInfoRW.SaveMethodInfo(methodPath);
                m_bSaveDirty = false;
                m_MethodPath = methodPath;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethod);
            }
        }

        /// <summary>
        /// Throws NotSupportedException on every call after tracing.
        /// </summary>
        void ITallalorMethodDAUI.SetMethodInfo(string methodInfo)
        {
            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.SetMethodInfo";
            TraceMe.Entry(1, strMethod);

            try
            {
                throw new NotSupportedException();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethod);
            }

        }

        /// <summary>
        /// Only the error provider is dropped; any later validation or handler call that uses it
        /// would fail with a null reference.
        /// </summary>
        void ITallalorMethodDAUI.Shutdown()
        {
            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.Shutdown";
            TraceMe.Entry(1, strMethod);

            try
            {
                m_pErrorProvider = null;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethod);
            }
        }

        #region ITallalorMethodDAUI Members

        /// <summary>
        /// Automation off counts as consistent whatever the path. Link needs a non-empty path whose
        /// folder and DaMethod\Qual\qualitative.xml exist. Copy with a finished copy checks the
        /// path only when one is typed, Copy without a copy needs the same three conditions as
        /// Link, and having neither radio checked is inconsistent.
        /// </summary>
        bool ITallalorMethodDAUI.IsConsistent()
        {
            bool bConsistent = true;

            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.IsConsistent";
            TraceMe.Entry(1, strMethod);
            try
            {
                if (chkQualAutomation.Checked)
                {
                    if (rdbLinkOption.Checked)
                    {
                        if (string.IsNullOrEmpty(txtMethodPath.Text))
                        {
                            bConsistent = false;
                        }
                        else if (!Directory.Exists(txtMethodPath.Text))
                        {
                            bConsistent = false;
                        }
                        else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                        {
                            bConsistent = false;
                        }
                    }
                    else if (rdbCopyOption.Checked)
                    {
                        // After a copy the box is normally empty and the copied file is used, so
                        // an empty path is accepted; a typed path must still exist together with
                        // its qualitative.xml.
                        if (m_bCopyOperationDone)
                        {
                            //A provision for consistency as checking this though phere 
                            //doesnt make sense can only protect agsinst the
                            // main folder being not existing.
                            if (!string.IsNullOrEmpty(txtMethodPath.Text))
                            {
                                if (!Directory.Exists(txtMethodPath.Text))
                                {
                                    bConsistent = false;
                                }
                                else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                                {
                                    bConsistent = false;
                                }
                            }                          
                        }
                        else if (string.IsNullOrEmpty(txtMethodPath.Text))
                        {
                            bConsistent = false;
                        }
                        else if (!Directory.Exists(txtMethodPath.Text))
                        {
                            bConsistent = false;
                        }
                        else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                        {
                            bConsistent = false;
                        }
                    }
                    else
                    {
                        bConsistent = false;
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethod);
            }
            return bConsistent;
        }

        /// <summary>
        /// Puts on txtMethodPath the icon for the first failing check, in the same order
        /// IsConsistent tests them: empty, then missing folder, then missing qualitative.xml. When
        /// all checks pass, or automation is off, the icon is cleared.
        /// </summary>
        void ITallalorMethodDAUI.ShowInConsistentField()
        {
            string strMethod = "MethodDAQualUI::ITallalorMethodDAUI.ShowInConsistentField";
            TraceMe.Entry(1, strMethod);
            try
            {
                if (chkQualAutomation.Checked)
                {
                    if (rdbLinkOption.Checked)
                    {
                        if (string.IsNullOrEmpty(txtMethodPath.Text))
                        {
                            m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_EMPTY);
                        }
                        else if (!Directory.Exists(txtMethodPath.Text))
                        {
                            m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_NOT_EXIST);
                        }
                        else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                        {
                            m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_XML_NOT_EXIST);
                        }
                        else
                        {
                            m_pErrorProvider.ClearIcons(txtMethodPath);
                        }
                    }
                    else if (rdbCopyOption.Checked)
                    {
                        if (m_bCopyOperationDone)
                        {//A provision for consistency as checking this though phere 
                            //doesnt make sense can only protect agsinst the
                            // main folder being not existing.
                            if (!string.IsNullOrEmpty(txtMethodPath.Text))
                            {
                                if (!Directory.Exists(txtMethodPath.Text))
                                {
                                    m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_NOT_EXIST);
                                }
                                else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                                {
                                    m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_XML_NOT_EXIST);
                                }
                                else
                                {
                                    m_pErrorProvider.ClearIcons(txtMethodPath);
                                }
                            }                                                      
                        }
                        else if (string.IsNullOrEmpty(txtMethodPath.Text))
                        {
                            m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_EMPTY);
                        }
                        else if (!Directory.Exists(txtMethodPath.Text))
                        {
                            m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_NOT_EXIST);
                        }
                        else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                        {
                            m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_XML_NOT_EXIST);
                        }
                        else
                        {
                            m_pErrorProvider.ClearIcons(txtMethodPath);
                        }
                    }
                    else
                    {
                        m_pErrorProvider.ClearIcons(txtMethodPath);
                    }
                }
                else
                {
                    m_pErrorProvider.ClearIcons(txtMethodPath);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethod);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// 	Reads the values from RW and updates UI controls
        /// </summary>
        private void InfoRWToUIFields()
        {
            // Reads the five named fields and sets the path box, radio buttons, message box and
            // checkbox from them, then mirrors the message and copy time into the fields that
            // SaveMethodInfo and UIFieldsToInfoRW reuse.
            string methodPath = string.Empty;
            string methodMessage = string.Empty;
            string methodCopiedAt = string.Empty;
            string methodOption = string.Empty;
            string worklistAutomation = string.Empty;

            string strMethod = "MethodDAQualUI::InfoRWToUIFields";
            TraceMe.Entry(2, strMethod);
            try
            {
                m_pQualInfoRW.GetMethodInfoField("ChangeToMethod", out methodPath);
                m_pQualInfoRW.GetMethodInfoField("MethodMessage", out methodMessage);
                m_pQualInfoRW.GetMethodInfoField("MethodCopiedAt", out methodCopiedAt);
                m_pQualInfoRW.GetMethodInfoField("MethodOption", out methodOption);
                m_pQualInfoRW.GetMethodInfoField("WorklistAutomation", out worklistAutomation);

                // Only "Link", in any letter case, selects Link mode; any other value, including
                // an empty one, selects Copy.
                if (methodOption.Equals("Link", StringComparison.OrdinalIgnoreCase))
                {
                    txtMethodPath.Text = methodPath;
                    rdbLinkOption.Checked = true;
                    lblMethodMessage.Text = methodMessage;
                }
                else
                {
                    // In Copy mode the box is left empty and the stored path is not shown; the
                    // copy itself lives under the method folder.
                    txtMethodPath.Text = string.Empty;
                    rdbCopyOption.Checked = true;

                    string methodCopiedAt2 = string.Empty;

                    if (!string.IsNullOrEmpty(methodCopiedAt))
                    {
                         DateTime dt;
                         // Same UTC-to-local conversion as in SaveMethodInfo; text that does not
                         // parse in the current culture is shown as stored.
                         if (DateTime.TryParse(methodCopiedAt, out dt))
                             methodCopiedAt2 = dt.ToLocalTime().ToString();
                         else
                             methodCopiedAt2 = methodCopiedAt;
                    }


                    lblMethodMessage.Text = methodMessage + methodCopiedAt2.ToString();
                }
                // The raw UTC text is kept, not the local display text, so that a save writes back
                // the same value it read.
                m_MethodCopiedAt = methodCopiedAt;
                m_MethodMessage = methodMessage;

                // Only the text "0" clears the checkbox; any other value, including an empty
                // field, checks it.
                if (worklistAutomation.Equals("0", StringComparison.OrdinalIgnoreCase))
                {
                    chkQualAutomation.Checked = false;
                }
                else
                {
                    chkQualAutomation.Checked = true;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(2, strMethod);
            }
        }

        /// <summary>
        /// Reads the values from UI and updates RW
        /// </summary>
        private void UIFieldsToInfoRW()
        {
            // Writes the control state back to the store as text: the path box as ChangeToMethod,
            // the message and UTC time from the fields, "Link" or "Copy", and "1" or "0" for
            // automation. Nothing is saved to disk here.
            string methodPath = string.Empty;
            string methodOption = string.Empty;
            string worklistAutomation = string.Empty;

            string strMethod = "MethodDAQualUI::UIFieldsToInfoRW";
            int nTraceId = 2;
            TraceMe.Entry(nTraceId, strMethod);
            try
            {
                methodPath = txtMethodPath.Text;

                if (rdbLinkOption.Checked)
                {
                    methodOption = "Link";
                }
                else
                {
                    methodOption = "Copy";
                }

                if (chkQualAutomation.Checked == false)
                {
                    worklistAutomation = "0";
                }
                else
                {
                    worklistAutomation = "1";
                }

                // The names must match those read in InfoRWToUIFields, or a saved value will not
                // come back on load.
                m_pQualInfoRW.UpdateMethodInfoField("ChangeToMethod", methodPath);
                m_pQualInfoRW.UpdateMethodInfoField("MethodMessage", m_MethodMessage);
                m_pQualInfoRW.UpdateMethodInfoField("MethodCopiedAt", m_MethodCopiedAt);
                m_pQualInfoRW.UpdateMethodInfoField("MethodOption", methodOption);
                m_pQualInfoRW.UpdateMethodInfoField("WorklistAutomation", worklistAutomation);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(nTraceId, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(nTraceId, strMethod);
            }
        }

        /// <summary>
        /// Returns the start folder for the browse dialog: customer home plus methods\ by default,
        /// replaced by the parent of the current path when that folder exists, and empty when
        /// neither applies.
        /// </summary>
        private string GetDAMethodInitDir()
        {
            string methodInitDir = string.Empty;

            string strMethod = "MethodDAQualUI::GetDAMethodInitDir";
            TraceMe.Entry(3, strMethod);
            try
            {
                // determine the start directory for the open file dialog.
                if (!string.IsNullOrEmpty(m_CustomerHome))
                {
                    methodInitDir = Path.Combine(m_CustomerHome, @"methods\");
                }
                if (!string.IsNullOrEmpty(txtMethodPath.Text))
                {
                    // Example: "C:\Q\X.m" gives "C:\Q". For a root such as "C:\", GetDirectoryName
                    // returns null, Directory.Exists(null) is false, and the default is kept.
                    string tempDir = Path.GetDirectoryName(txtMethodPath.Text);
                    if (Directory.Exists(tempDir))
                    {
                        methodInitDir = tempDir;
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(3, strMethod);
            }
            return methodInitDir;
        }

        /// <summary>
        /// <para>Validates the DA Method path which is provided by the user.</para>
        /// </summary>
        private void ValidateUI()
        {
            // Sets the error icon and the View button from the checkbox, the mode,
            // m_bCopyOperationDone and the path. Unlike IsConsistent, it also flags an empty path
            // in Copy mode only when no copy has been made.
            string strMethod = "MethodDAQualUI::ValidateUI";
            int nTraceId = 4;
            TraceMe.Entry(nTraceId, strMethod);
            try
            {
                if (chkQualAutomation.Checked)
                {
                    if (rdbLinkOption.Checked)
                    {
                        if (!string.IsNullOrEmpty(txtMethodPath.Text))
                        {
                            if (!Directory.Exists(txtMethodPath.Text))
                            {
                                m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_NOT_EXIST);
                                btnViewMethod.Enabled = false;
                            }
                            else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                            {
                                m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_XML_NOT_EXIST);
                                btnViewMethod.Enabled = false;
                            }
                            else
                            {
                                btnViewMethod.Enabled = true;
                                m_pErrorProvider.ClearIcons(txtMethodPath);
                            }
                        }
                        else
                        {
                            m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_EMPTY);
                            btnViewMethod.Enabled = false;
                        }
                    }
                    else if (rdbCopyOption.Checked)
                    {
                        // With a copy in place the View button opens the copy under m_MethodPath,
                        // so it stays enabled even if a typed path fails its checks.
                        if (m_bCopyOperationDone)
                        {
                            btnViewMethod.Enabled = true;
                            // A provision for consistency as checking this though phere 
                            //doesnt make sense can only protect agsinst the
                            // main folder being not existing.
                            if (!string.IsNullOrEmpty(txtMethodPath.Text))
                            {
                                if (!Directory.Exists(txtMethodPath.Text))
                                {
                                    m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_NOT_EXIST);
                                }
                                else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                                {
                                    m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_XML_NOT_EXIST);
                                }
                                else
                                {
                                    m_pErrorProvider.ClearIcons(txtMethodPath);
                                }
                            }
                            else
                            {
                                m_pErrorProvider.ClearIcons(txtMethodPath);
                            }
                        }
                        else
                        {
                            // Without a copy there is nothing to view yet, so the button is off
                            // whatever the path state is; the icon only reports why the path
                            // cannot be copied.
                            btnViewMethod.Enabled = false;

                            if (!string.IsNullOrEmpty(txtMethodPath.Text))
                            {
                                if (!Directory.Exists(txtMethodPath.Text))
                                {
                                    m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_NOT_EXIST);
                                }
                                else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                                {
                                    m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_XML_NOT_EXIST);
                                }
                                else
                                {
                                    m_pErrorProvider.ClearIcons(txtMethodPath);
                                }
                            }
                            else
                            {
                                m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_EMPTY);
                            }
                        }
                    }
                }
                else
                {
                    m_pErrorProvider.ClearIcons(txtMethodPath);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(nTraceId, strMethod, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(nTraceId, strMethod);                            
            }
        }        
        #endregion Internal Methods

        #region KeyboardAndMouseEvents
        /// <summary>
        /// When clicked on CheckBox this event will be called.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkQualAutomation_CheckedChanged(object sender, EventArgs e)
        {
            // Has no loading guard, so filling the checkbox from the store also runs it and sets
            // the dirty flag; the loaders clear it again afterwards.
            string strMethod = "MethodDAQualUI::chkQualAutomation_CheckedChanged";
            int nTraceId = 1;
            TraceMe.Entry(nTraceId, strMethod);
            try
            {
                gbQualAnalysisMethod.Enabled = chkQualAutomation.Checked;
                btnBrowseMethod.Enabled = chkQualAutomation.Checked;

                // In Link mode the button follows only whether a path is present; the folder and
                // file checks are left to ValidateUI and the text handler.
                if (rdbLinkOption.Checked)
                {
                    if (!string.IsNullOrEmpty(txtMethodPath.Text))
                    {
                        btnViewMethod.Enabled = true;
                    }
                    else
                    {
                        btnViewMethod.Enabled = false;
                    }
                }
                else
                {
                    if (m_bCopyOperationDone)
                    {
                        btnViewMethod.Enabled = true;
                    }
                    else
                    {
                        btnViewMethod.Enabled = false;
                    }
                }

                // Unchecking hides the path rules, so any icon left on the box is cleared;
                // checking leaves the icon until the next validation.
                if (chkQualAutomation.Checked == false)
                {
                    m_pErrorProvider.ClearIcons(txtMethodPath);
                }
                
                m_bSaveDirty = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(nTraceId, strMethod, "Exception:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(nTraceId, strMethod);
            }
        }

        /// <summary>
        /// Called when the View Method button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnViewMethod_Click(object sender, EventArgs e)
        {
            // Link opens the chosen source folder, while Copy opens the method folder that holds
            // the copy. A failure is shown to the user in a message box instead of being thrown
            // out of the click event.
            string strMethod = "MethodDAQualUI::btnViewMethod_Click";
            TraceMe.Entry(1, strMethod);

            try
            {
                string methodPath = string.Empty;

                if (rdbLinkOption.Checked)
                {
                    methodPath = txtMethodPath.Text;
                }
                else
                {
                    // m_MethodPath is empty for a new, unsaved method; the button is normally
                    // disabled then, because no copy exists yet.
                    methodPath = m_MethodPath;
                }

                m_pQualInfoRW.OpenMethodInAnalysisSoftware(methodPath);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + ex.ToString());

                MessageBox.Show(ex.Message, Resource.IDS_STR_DIALOG_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, strMethod);
            }
        }

        /// <summary>
        /// When the method path changes then validate.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtMethodPath_TextChanged(object sender, EventArgs e)
        {
            // Validates each user change to the path, which arrives only through the Browse button
            // or SaveMethodInfo clearing it, since the box is read-only. Values set while
            // m_bLoadingMethod is true are neither validated nor marked dirty.
            string strMethod = "MethodDAQualUI::txtMethodPath_TextChanged";
            int nTraceId = 1;
            TraceMe.Entry(nTraceId, strMethod);
            try
            {
                if(!m_bLoadingMethod)
                {
                    if (chkQualAutomation.Checked)
                    {
                        if (rdbLinkOption.Checked)
                        {
                            if (!string.IsNullOrEmpty(txtMethodPath.Text))
                            {
                                if (!Directory.Exists(txtMethodPath.Text))
                                {
                                    m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_NOT_EXIST);
                                    btnViewMethod.Enabled = false;

                                }
                                else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                                {
                                    m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_XML_NOT_EXIST);
                                    btnViewMethod.Enabled = false;

                                }
                                else
                                {
                                    btnViewMethod.Enabled = true;
                                    m_pErrorProvider.ClearIcons(txtMethodPath);
                                }
                            }
                            else
                            {
                                m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_EMPTY);
                                btnViewMethod.Enabled = false;

                            }
                        }
                        else
                        {
                            // In Copy mode with an existing copy, an empty box is normal, so it
                            // clears the icon instead of flagging it, and the View button stays on
                            // for the copy.
                            if (m_bCopyOperationDone)
                            {
                                if (string.IsNullOrEmpty(txtMethodPath.Text))
                                {
                                    m_pErrorProvider.ClearIcons(txtMethodPath);
                                }
                                else if (!Directory.Exists(txtMethodPath.Text))
                                {
                                    m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_NOT_EXIST);
                                }
                                else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                                {
                                    m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_XML_NOT_EXIST);

                                }
                                else
                                {
                                    m_pErrorProvider.ClearIcons(txtMethodPath);
                                }
                                btnViewMethod.Enabled = true;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(txtMethodPath.Text))
                                {
                                    if (!Directory.Exists(txtMethodPath.Text))
                                    {
                                        m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_NOT_EXIST);
                                    }
                                    else if (!File.Exists(Path.Combine(txtMethodPath.Text, @"DaMethod\Qual\qualitative.xml")))
                                    {
                                        m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_XML_NOT_EXIST);
                                    }
                                    else
                                    {
                                        m_pErrorProvider.ClearIcons(txtMethodPath);
                                    }
                                }
                                else
                                {
                                    m_pErrorProvider.SetErrorIcon(NotificationType.Error, txtMethodPath, Resource.IDS_ERR_MSG_QUAL_METH_EMPTY);
                                }
                                btnViewMethod.Enabled = false;
                            }
                        }
                    }
                    else
                    {
                        m_pErrorProvider.ClearIcons(txtMethodPath);
                    }
                    m_bSaveDirty = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(nTraceId, strMethod, "Exception:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(nTraceId, strMethod);    
            }
        }

        /// <summary>
        /// When the link option is selected make the view method button enabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbLinkOption_CheckedChanged(object sender, EventArgs e)
        {            
            // A radio pair raises CheckedChanged on both buttons, so this runs for check and
            // uncheck alike. It has no loading guard, so it also marks the control dirty while it
            // is being filled.
            if (rdbLinkOption.Checked)
            {
                if (!string.IsNullOrEmpty(txtMethodPath.Text))
                {
                    btnViewMethod.Enabled = true;
                }
                else
                {
                    btnViewMethod.Enabled = false;
                }
            }
            else
            {
                if (m_bCopyOperationDone)
                {                    
                    btnViewMethod.Enabled = true;
                }
                else
                {                    
                    btnViewMethod.Enabled = false;
                }
            }

            m_bSaveDirty = true;
        }

        /// <summary>
        /// When the copy option is changed this will be called.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbCopyOption_CheckedChanged(object sender, EventArgs e)
        {
            // Fires both when Copy is chosen and when it is left. On leaving, with a copy under
            // the current method folder, the user confirms; the deletion itself happens only in
            // SaveMethodInfo's Link branch.
            string strMethod = "MethodDAQualUI::rdbCopyOption_CheckedChanged";
            int nTraceId = 4;
            TraceMe.Entry(nTraceId, strMethod);
            try
            {                
                // Filling the radio buttons from the store must not raise the delete prompt.
                if (!m_bLoadingMethod)
                {
                    if (!rdbCopyOption.Checked)
                    {
                        // this is the case of user going back from copy option to Link.
                        // Which means the copied method file needs to be deleted.
                        if (!string.IsNullOrEmpty(m_MethodPath))
                        {
                            string methodFile = Path.Combine(m_MethodPath, @"DaMethod\Qual\qualitative.xml");
                            if (File.Exists(methodFile))
                            {
                                DialogResult res = MessageBox.Show(Resource.IDS_MSG_METH_DELETE_CONFIRM, Resource.IDS_STR_DIALOG_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (res == DialogResult.Yes)
                                {
                                    //do nothing. File will get deleted in save.
                                }
                                else if (res == DialogResult.No)
                                {
                                    // Re-checking Copy fires both radio handlers again; this time
                                    // Copy is checked, so no second prompt appears, and the View
                                    // button is reset from m_bCopyOperationDone.
                                    rdbCopyOption.Checked = true;
                                }
                            }
                        }
                    }

                    m_bSaveDirty = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(nTraceId, strMethod, "Exception:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(nTraceId, strMethod);
            }
            
        }

        /// <summary>
        /// 	Browse for method to excute
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowseMethod_Click(object sender, EventArgs e)
        {
            // Opens the method selection dialog, filtered by DAMethodFilter and started at
            // GetDAMethodInitDir. The first selected path goes into the box, which runs the text
            // handler's validation and marks the control dirty. Errors are traced only.
            string strMethod = "MethodDAQualUI::btnBrowseMethod_Click";
            TraceMe.Entry(1, strMethod);

            ITallalorFileSelectionDialog fileSelectionDialog = null;

            try
            {
                // instantiate a file selection dialog object
                fileSelectionDialog = new TallalorDialog();

                // set file selection dialog properties
                DAMethodFilter methodFilter = new DAMethodFilter();

                fileSelectionDialog.AppPlugIn = methodFilter;
                fileSelectionDialog.InitialDirectory = GetDAMethodInitDir();
                fileSelectionDialog.ShowSampleInformation = false;
                fileSelectionDialog.DialogTitle = Resource.IDS_DLG_TITLE_DAMETHOD_OPEN;
                fileSelectionDialog.AllowMultiSelect = false;
                fileSelectionDialog.HelpFile = m_HelpFilePath;
                fileSelectionDialog.HelpId = 53821L.ToString();

                fileSelectionDialog.Initialize(DialogMode.Open);

                // invoke ShowDialog
                bool bResult = fileSelectionDialog.ShowDialog();

                // show the selected method path
                if (bResult)
                {
                    // Multi-select is off, so only the first entry of SelectedFilePaths is taken.
                    txtMethodPath.Text = fileSelectionDialog.SelectedFilePaths[0];
                }
            }
            catch (Exception e1)
            {
                TraceMe.TracePrint(1, strMethod, "Exception:- " + e1.ToString());
            }
            finally
            {
                fileSelectionDialog = null;
                TraceMe.Exit(1, strMethod);
            }
        }

        /// <summary>
        /// Help Requested handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void MethodDAQualUI_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // When the help file is missing the user is told so through a message box. Handled is
            // set so that the event does not also reach the parent controls, and any exception is
            // only traced.
            string strMethod = "MethodDAQualUI::MethodDAQualUI_HelpRequested";
            int nTraceId = 1;
            TraceMe.Entry(nTraceId, strMethod);
            try
            {
                string target = string.Empty;
                if (!File.Exists(m_HelpFilePath))
                {
                    MessageBox.Show(Resource.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                }

                target = 53000L.ToString();
                Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, target);
                hlpevent.Handled = true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(nTraceId, strMethod, "Exception:- " + e.ToString());
            }
            finally
            {
                TraceMe.Exit(nTraceId, strMethod);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is not assigned anywhere in the class, so this normally falls through to
            // the base Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the inner method group starts disabled until the automation checkbox
        /// turns it on, Link starts checked, the path box is read-only so that only Browse or code
        /// can change it, and the message area is a read-only multiline TextBox rather than a
        /// Label.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbQualAutomation = new System.Windows.Forms.GroupBox();
            this.gbQualAnalysisMethod = new System.Windows.Forms.GroupBox();
            this.lblMethodMessage = new System.Windows.Forms.TextBox();
            this.btnViewMethod = new System.Windows.Forms.Button();
            this.btnBrowseMethod = new System.Windows.Forms.Button();
            this.txtMethodPath = new System.Windows.Forms.TextBox();
            this.lblChangeToMethod = new System.Windows.Forms.Label();
            this.rdbCopyOption = new System.Windows.Forms.RadioButton();
            this.rdbLinkOption = new System.Windows.Forms.RadioButton();
            this.chkQualAutomation = new System.Windows.Forms.CheckBox();
            this.gbQualAutomation.SuspendLayout();
            this.gbQualAnalysisMethod.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbQualAutomation
            // 
            this.gbQualAutomation.Controls.Add(this.gbQualAnalysisMethod);
            this.gbQualAutomation.Controls.Add(this.chkQualAutomation);
            this.gbQualAutomation.Location = new System.Drawing.Point(11, 7);
            this.gbQualAutomation.Name = "gbQualAutomation";
            this.gbQualAutomation.Size = new System.Drawing.Size(589, 185);
            this.gbQualAutomation.TabIndex = 0;
            this.gbQualAutomation.TabStop = false;
            // 
            // gbQualAnalysisMethod
            // 
            this.gbQualAnalysisMethod.Controls.Add(this.lblMethodMessage);
            this.gbQualAnalysisMethod.Controls.Add(this.btnViewMethod);
            this.gbQualAnalysisMethod.Controls.Add(this.btnBrowseMethod);
            this.gbQualAnalysisMethod.Controls.Add(this.txtMethodPath);
            this.gbQualAnalysisMethod.Controls.Add(this.lblChangeToMethod);
            this.gbQualAnalysisMethod.Controls.Add(this.rdbCopyOption);
            this.gbQualAnalysisMethod.Controls.Add(this.rdbLinkOption);
            this.gbQualAnalysisMethod.Enabled = false;
            this.gbQualAnalysisMethod.Location = new System.Drawing.Point(25, 23);
            this.gbQualAnalysisMethod.Name = "gbQualAnalysisMethod";
            this.gbQualAnalysisMethod.Size = new System.Drawing.Size(546, 154);
            this.gbQualAnalysisMethod.TabIndex = 1;
            this.gbQualAnalysisMethod.TabStop = false;
            this.gbQualAnalysisMethod.Text = "Qualitative Analysis Method";
            // 
            // lblMethodMessage
            // 
            this.lblMethodMessage.Location = new System.Drawing.Point(38, 19);
            this.lblMethodMessage.Multiline = true;
            this.lblMethodMessage.Name = "lblMethodMessage";
            this.lblMethodMessage.ReadOnly = true;
            this.lblMethodMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.lblMethodMessage.Size = new System.Drawing.Size(502, 36);
            this.lblMethodMessage.TabIndex = 6;
            this.lblMethodMessage.TabStop = false;
            this.lblMethodMessage.Text = "Select a method";
            // 
            // btnViewMethod
            // 
            this.btnViewMethod.Location = new System.Drawing.Point(38, 124);
            this.btnViewMethod.Name = "btnViewMethod";
            this.btnViewMethod.Size = new System.Drawing.Size(95, 23);
            this.btnViewMethod.TabIndex = 5;
            this.btnViewMethod.Text = "View Method";
            this.btnViewMethod.UseVisualStyleBackColor = true;
            this.btnViewMethod.Click += new System.EventHandler(this.btnViewMethod_Click);
            // 
            // btnBrowseMethod
            // 
            this.btnBrowseMethod.Location = new System.Drawing.Point(514, 91);
            this.btnBrowseMethod.Name = "btnBrowseMethod";
            this.btnBrowseMethod.Size = new System.Drawing.Size(26, 20);
            this.btnBrowseMethod.TabIndex = 4;
            this.btnBrowseMethod.Text = "...";
            this.btnBrowseMethod.UseVisualStyleBackColor = true;
            this.btnBrowseMethod.Click += new System.EventHandler(this.btnBrowseMethod_Click);
            // 
            // txtMethodPath
            // 
            this.txtMethodPath.Location = new System.Drawing.Point(135, 91);
            this.txtMethodPath.Name = "txtMethodPath";
            this.txtMethodPath.ReadOnly = true;
            this.txtMethodPath.Size = new System.Drawing.Size(361, 20);
            this.txtMethodPath.TabIndex = 3;
            this.txtMethodPath.TabStop = false;
            this.txtMethodPath.TextChanged += new System.EventHandler(this.txtMethodPath_TextChanged);
            // 
            // lblChangeToMethod
            // 
            this.lblChangeToMethod.AutoSize = true;
            this.lblChangeToMethod.Location = new System.Drawing.Point(35, 94);
            this.lblChangeToMethod.Name = "lblChangeToMethod";
            this.lblChangeToMethod.Size = new System.Drawing.Size(98, 13);
            this.lblChangeToMethod.TabIndex = 3;
            this.lblChangeToMethod.Text = "Change to Method:";
            // 
            // rdbCopyOption
            // 
            this.rdbCopyOption.AutoSize = true;
            this.rdbCopyOption.Location = new System.Drawing.Point(135, 61);
            this.rdbCopyOption.Name = "rdbCopyOption";
            this.rdbCopyOption.Size = new System.Drawing.Size(49, 17);
            this.rdbCopyOption.TabIndex = 2;
            this.rdbCopyOption.TabStop = true;
            this.rdbCopyOption.Text = "Copy";
            this.rdbCopyOption.UseVisualStyleBackColor = true;
            this.rdbCopyOption.CheckedChanged += new System.EventHandler(this.rdbCopyOption_CheckedChanged);
            // 
            // rdbLinkOption
            // 
            this.rdbLinkOption.AutoSize = true;
            this.rdbLinkOption.Checked = true;
            this.rdbLinkOption.Location = new System.Drawing.Point(57, 61);
            this.rdbLinkOption.Name = "rdbLinkOption";
            this.rdbLinkOption.Size = new System.Drawing.Size(45, 17);
            this.rdbLinkOption.TabIndex = 1;
            this.rdbLinkOption.TabStop = true;
            this.rdbLinkOption.Text = "Link";
            this.rdbLinkOption.UseVisualStyleBackColor = true;
            this.rdbLinkOption.CheckedChanged += new System.EventHandler(this.rdbLinkOption_CheckedChanged);
            // 
            // chkQualAutomation
            // 
            this.chkQualAutomation.AutoSize = true;
            this.chkQualAutomation.Location = new System.Drawing.Point(15, 0);
            this.chkQualAutomation.Name = "chkQualAutomation";
            this.chkQualAutomation.Size = new System.Drawing.Size(104, 17);
            this.chkQualAutomation.TabIndex = 0;
            this.chkQualAutomation.Text = "Qual Automation";
            this.chkQualAutomation.UseVisualStyleBackColor = true;
            this.chkQualAutomation.CheckedChanged += new System.EventHandler(this.chkQualAutomation_CheckedChanged);
            // 
            // MethodDAQualUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.gbQualAutomation);
            this.Name = "MethodDAQualUI";
            this.Size = new System.Drawing.Size(611, 200);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MethodDAQualUI_HelpRequested);
            this.gbQualAutomation.ResumeLayout(false);
            this.gbQualAutomation.PerformLayout();
            this.gbQualAnalysisMethod.ResumeLayout(false);
            this.gbQualAnalysisMethod.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
