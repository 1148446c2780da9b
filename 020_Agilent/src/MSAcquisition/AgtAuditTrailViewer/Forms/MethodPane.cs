/*
 * Hosts a method-editor form for the audit-trail viewer. The constructor builds the localized help
 * file path that ProcessCmdKey opens on F1. Init starts the acquisition program's offline method
 * editor as a separate process. LoadMethod hands the path stored through AcqMethod to the
 * method-editor interface, and ReleaseComObjects closes that editor and drops the COM references.
 * GetInstrManager reaches the acquisition engine through the engine launcher, and Context supplies
 * the action and privilege lists an application-context consumer asks for.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.MSAcquisition.AgtAuditTrailViewer;
using AgtPicMethodEditorLib;
using AGTPICAPPPLUGINIFCLib;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MSAcquisition.AgtAuditTrailViewer.Properties;

#endregion

namespace Agilent.MSAcquisition.AgtAuditTrailViewer.Forms
{
    public partial class MethodPane : System.Windows.Forms.Form
    {

        #region Fields (5) 

        /// <summary>
        /// Instrument-manager COM object; ReleaseComObjects releases it and sets it back to null
        /// only when it is non-null.
        /// </summary>
        object m_InstrMgr = null;
        /// <summary>
        /// Method path set through AcqMethod and passed unchanged to the editor's LoadMethod; null
        /// until it is set.
        /// </summary>
        string m_AcqMethod;
        string m_InstallHome = string.Empty;
        /// <summary>
        /// Full path of the localized help file, built in the constructor and checked for existence
        /// on every F1 press.
        /// </summary>
        string m_HelpFilePath = string.Empty;
        /// <summary>
        /// Method-editor interface that LoadMethod drives and ReleaseComObjects closes and then
        /// clears to null.
        /// </summary>
        private IAgtPicMethodEditor m_pMethodEditor;
        private IAgtPicContext m_pMethodEditorContext;
        AxControl m_MethodControl = null;
        #endregion Fields (5) 

        #region Properties (1) 

        /// <summary>
        /// Write-only; the stored value is read only by LoadMethod.
        /// </summary>
        public string AcqMethod
        {
            set { m_AcqMethod = value; }
        }

        #endregion Properties (1) 

        /// <summary>
        /// Any failure while building the help path is traced and shown in a message box but not
        /// rethrown, so the form is still created, and F1 then reports that help is not installed.
        /// </summary>
        public MethodPane()
        {
            try
            {
                TraceMe.Entry(1, "MethodPane::MethodPane");
                InitializeComponent();
                // Application-wide setting: visual styles apply to window frames only, not to the
                // client area of any window in the process.
                System.Windows.Forms.Application.VisualStyleState = System.Windows.Forms.VisualStyles.VisualStyleState.NonClientAreaEnabled;

                // The system-services utility is created only to read the install home and is
                // released as soon as the help path is built.
                AGTPICSYSSERVICESLib.IUtility iUtil = new AGTPICSYSSERVICESLib.UtilityClass();
                m_InstallHome = iUtil.GetPicardHome();

                m_HelpFilePath = System.IO.Path.Combine(m_InstallHome, Globals.AGTPIC_SYS_HELP_DIR);
                string cultureName = string.Empty;

                // InstalledUICulture is the operating system's install language, so the help
                // folder does not follow a per-user UI language change.
                cultureName = System.Globalization.CultureInfo.InstalledUICulture.Name; //to get the installed culture name instead of Current culture name.

                // Example: a home folder H and culture en-US give H\help\en-US\acq.chm, because
                // the help directory constant already ends in a backslash.
                m_HelpFilePath = System.IO.Path.Combine(m_HelpFilePath, cultureName);
                m_HelpFilePath = System.IO.Path.Combine(m_HelpFilePath, Globals.ACQ_HELP_FILE);
                // IsComObject guards ReleaseComObject, which accepts only runtime-callable
                // wrappers.
                if (iUtil != null && System.Runtime.InteropServices.Marshal.IsComObject(iUtil))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(iUtil);
                    iUtil = null;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MethodPane::MethodPane", "Error: " + ex.Message);
                AgtMessageBox.Show(this, ex, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "MethodPane::MethodPane");
            }
        }

        /// <summary>
        /// Opens the offline method editor in a separate process, always on Default.m, and returns
        /// without waiting for it to exit; a failure to start is traced and rethrown to the caller.
        /// </summary>
        public void Init()
        {
            try
            {
                TraceMe.Entry(1, "MethodPane::Init");
                // The argument string built here is OfflineMethodEditor /Method=Default.m.
                System.Diagnostics.Process.Start(Globals.MASSHUNTER_ACQ_EXE, Globals.OFFLINE_METHOD_EDITOR + Globals.WHITE_SPACE + Globals.METHOD_ARG + "Default.m");
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MethodPane::Init", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "MethodPane::Init");
            }
        }

        /// <summary>
        /// The method is loaded first, and only then is the editor sent the noMethodRunning run
        /// state.
        /// </summary>
        public void LoadMethod()
        {
            m_pMethodEditor.LoadMethod(m_AcqMethod);
            m_pMethodEditor.NotifyRunState((int)RunState.noMethodRunning);
        }

        public void LoadMethodFromVersion(string version)
        {
        }

        /// <summary>
        /// Release any interface pointers.  In particular the hardware manager
        /// pointer can cause problems if not released properly.
        /// </summary>
        public void ReleaseComObjects()
        {
            try
            {
                TraceMe.Entry(1, "MethodPane::ReleaseComObjects");
                // The editor's method is closed before any reference is dropped; if this throws,
                // the exception is traced and rethrown and the instrument manager and editor
                // references stay as they were.
                m_pMethodEditor.CloseMethod();

                // The instrument manager is released only when one is held.
                if (m_InstrMgr != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_InstrMgr);
                    m_InstrMgr = null;
                }
                m_pMethodEditor = null;
                m_pMethodEditorContext = null;
                if (m_MethodControl != null)
                {
                    m_MethodControl = null;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MethodPane::ReleaseComObjects", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "MethodPane::ReleaseComObjects");
            }

        }

        /// <summary>
        /// Connects to the acquisition engine, starting the engines if needed.
        /// </summary>
        /// <returns></returns>
        private object GetInstrManager()
        {
            object engine = null;
            AgtVoyEngLauncherLib.IAgtVoyEngLauncher launcher = null;

            try
            {
                TraceMe.Entry(5, "MethodPane::GetInstrManager");

                // The launcher is released in the finally block whether or not an engine was
                // obtained.
                launcher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
                // connect to the acquisition engine if it is there,
                // otherwise start the engines and connect then
                try
                {
                    // The first attempt assumes the engine is already running; any exception is
                    // taken to mean it is not, so the engines are started and the lookup is tried
                    // once more. A failure on that retry reaches the outer catch, where it is
                    // traced and rethrown.
                    launcher.GetEngine(Globals.ACQENG_NAME, ref engine);
                }
                catch
                {
                    launcher.StartupEngines();
                    launcher.GetEngine(Globals.ACQENG_NAME, ref engine);
                }

                return null;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "MethodPane::GetInstrManager", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MethodPane::GetInstrManager");
                System.Runtime.InteropServices.Marshal.ReleaseComObject(launcher);
                launcher = null;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(engine);
                engine = null;
            }
        }

        /// <summary>
        /// F1 is caught here, before the focused child control sees the key, so help opens
        /// whichever control has focus; returning true marks the key as consumed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                TraceMe.Entry(1, "MethodPane::ProcessCmdKey");
                if (keyData == Keys.F1)
                {
                    string sOut = String.Empty;

                    // A missing help file produces a message box titled with the form's Name and
                    // still consumes the key.
                    if (!System.IO.File.Exists(m_HelpFilePath))
                    {
                        MessageBox.Show(Resources.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                        return true;
                    }
                    // Topic 57121 is passed as a string with HelpNavigator.TopicId to open that
                    // topic in the compiled help file.
                    sOut = AuditTrailViewerHelpID.METHOD_VIEWER.ToString();
                    Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, sOut);
                    return true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MethodPane::ProcessCmdKey", "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MethodPane::ProcessCmdKey");
            }
            // Keys other than F1, and an F1 press whose help call throws, fall through to the base
            // handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    /// <summary>
    /// AxHost is abstract, so this subclass exists only to host an ActiveX control given its CLSID
    /// string.
    /// </summary>
    public class AxControl : AxHost
    {
        #region .ctor

        public AxControl(string strCLSID)
            : base(strCLSID)
        {
        }

        #endregion .ctor
    }

    /// <summary>
    /// Context
    /// </summary>
    class Context : IApplicationContextInfo
    {
        #region Fields(3)

        /// <summary>
        /// Action names returned by both AllowedActions and GetAllowedActionsAndPrivileges.
        /// </summary>
        string[] m_strAllowedActions;
        string[] m_strAllowedPrivs;
        long m_lActions = 0;
        #endregion Fields(3)

        #region Constructor(1)
        public Context()
        {
            Initialize();
        }
        #endregion Constructor(1)

        #region Method(2)
        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize()
        {
            try
            {
                TraceMe.Entry(3, "Context::Initialize");
                // This count sizes the array below; adding an action means raising it too, or the
                // extra index assignment throws IndexOutOfRangeException.
                m_lActions = 9;
                m_strAllowedActions = new string[m_lActions];
                m_strAllowedActions[0] = "MEP.EnablePropOCX";
                m_strAllowedActions[1] = "MEP.ENABLEMSSPUI";
                m_strAllowedActions[2] = "MEP.Reset";
                m_strAllowedActions[3] = "MEP.Cut";
                m_strAllowedActions[4] = "MEP.Copy";
                m_strAllowedActions[5] = "MEP.Paste";
                m_strAllowedActions[6] = "MEP.Delete";
                m_strAllowedActions[7] = "MEP.Apply";
                m_strAllowedActions[8] = "MEP.ENABLELCSPUI";

                // Three privileges, returned together with the actions by
                // GetAllowedActionsAndPrivileges.
                m_strAllowedPrivs = new string[3];
                m_strAllowedPrivs[0] = "Modify_LC_Method";
                m_strAllowedPrivs[1] = "Modify_MS_Method";
                m_strAllowedPrivs[2] = "Save_Method";
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "Context::Initialize", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "Context::Initialize");
            }
        }

        #region IApplicationContextInfo Members

        /// <summary>
        /// IApplicationContextInfo.AllowedActions
        /// </summary>
        Array IApplicationContextInfo.AllowedActions
        {
            get
            {
                TraceMe.Entry(1, "Context::IApplicationContextInfo.AllowedActions");
                // Returns the field's own array, not a copy, so a caller that writes into it
                // changes what every later caller sees.
                return m_strAllowedActions;
            }
        }

        /// <summary>
        /// IApplicationContextInfo.ComplianceObject
        /// </summary>
        object IApplicationContextInfo.ComplianceObject
        {
            get
            {
                TraceMe.Entry(1, "Context::IApplicationContextInfo.ComplianceObject");
                // No compliance object is supplied; SupportedPanes likewise returns null.
                return null;
            }
        }

        /// <summary>
        /// IApplicationContextInfo.DisplayName
        /// </summary>
        string IApplicationContextInfo.DisplayName
        {
            get
            {
                TraceMe.Entry(1, "Context::IApplicationContextInfo.DisplayName");
                // DisplayName and Name both return the same Acquisition constant.
                return Globals.ACQUISITION;
            }
        }

        /// <summary>
        /// IApplicationContextInfo.GetAllowedActionsAndPrivileges
        /// </summary>
        /// <param name="pActionList"></param>
        /// <param name="pPrivilegeList"></param>
        void IApplicationContextInfo.GetAllowedActionsAndPrivileges(ref Array pActionList, ref Array pPrivilegeList)
        {
            TraceMe.Entry(1, "Context::IApplicationContextInfo.GetAllowedActionsAndPrivileges");
            // Both ref parameters are replaced with this object's arrays; whatever arrays the
            // caller passed in are discarded.
            pActionList = m_strAllowedActions;
            pPrivilegeList = m_strAllowedPrivs;
            TraceMe.Exit(1, "Context::IApplicationContextInfo.GetAllowedActionsAndPrivileges");
        }

        /// <summary>
        /// IApplicationContextInfo.Name
        /// </summary>
        string IApplicationContextInfo.Name
        {
            get
            {
                TraceMe.Entry(1, "Context::IApplicationContextInfo.Name");
                return Globals.ACQUISITION;
            }
        }

        /// <summary>
        /// IApplicationContextInfo.SupportedPanes
        /// </summary>
        object IApplicationContextInfo.SupportedPanes
        {
            get
            {
                TraceMe.Entry(1, "Context::IApplicationContextInfo.SupportedPanes");
                return null;
            }
        }
        #endregion
        #endregion Method(2)
    }
}
