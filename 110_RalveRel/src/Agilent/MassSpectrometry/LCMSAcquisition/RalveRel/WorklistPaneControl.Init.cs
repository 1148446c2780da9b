using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using IAgtVoyInitOptions = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyInitOptions;

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveRel
{
    /// <summary>
    /// The pane's start: the console creates the control, then calls Init before it hands over the context.
    /// </summary>
    public partial class WorklistPaneControl
    {
        /// <summary>
        /// Creates the worklist editor control (by its registered ProgID), gets the worklist and acquisition engines
        /// from the launcher, reads the recent worklists, builds the pane menu and opens the default template.
        /// </summary>
        void IAgtVoyConsolePane.Init(IAgtVoyInitOptions initOptions)
        {
            string sModule = "WorklistPaneControl.IAgtVoyConsolePane.Init";
            TraceMe.Entry(1, sModule);
            m_isInInit = true;
            try
            {
                m_initOptions = initOptions;
                m_readOnlyMode = initOptions.IsReadOnly;
                m_SysHelper = m_SystemHelper;
                m_CustomerHome = m_SysHelper.GetCustomerHome();

                // The ProgID's class as COM registers it (HKEY_CLASSES_ROOT holds the machine's SOFTWARE\Classes).
                string clsid;
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\" + Globals.AGTPIC_WORKLISTUI_PROGID + @"\CLSID"))
                {
                    if (key == null)
                        throw new COMException("Class not registered: " + Globals.AGTPIC_WORKLISTUI_PROGID, unchecked((int)0x80040154));
                    clsid = (string)key.GetValue(null);
                }
                m_WorklistCtrl = new AxControl(clsid);
                m_WorklistCtrl.BeginInit();
                m_WorklistCtrl.Dock = DockStyle.Fill;
                m_WorklistCtrl.Parent = panel1;
                m_WorklistCtrl.EndInit();
                object ocx = m_WorklistCtrl.GetOcx();
                m_WklUI = (AGTPICWORKLISTUILib.IAgtPicWorklistUI)ocx;
                m_Context = (AGTPICAPPPLUGINIFCLib.IAgtPicContext)ocx;
                m_Layout = ocx as AgtPicLayout.IAgtPicLayout;

                m_pLauncher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
                object engine = null;
                m_pLauncher.GetEngine("WklsEng", ref engine);
                m_WklsEng = (AgtVoyWklsEngLib.AgtVoyWklsEng)engine;
                engine = null;
                m_pLauncher.GetEngine("AcqEng", ref engine);
                m_AcqEng = (AgtVoyAcgEngLib.AgtVoyAcqEng)engine;
                m_WklsEng.OnRunStart += m_WklsEng_OnRunStart;
                m_WklsEng.OnJobRunStart += m_WklsEng_OnJobRunStart;
                m_WklsEng.OnExecutionComplete += m_WklsEng_OnExecutionComplete;
                m_WklsEng.NotifyChange += m_WklsEng_NotifyChange;
                // The console's worklist is the one the worklist engine holds.
                m_WDM = (AGTPICWORKLISTLib.AgtPicWklDataManager)GetWDM();
                if (initOptions.InstrumentMode != FenroMex.InstrumentMode.Online)
                {
                    m_WklUI.OfflineInit(m_AcqEng);
                }

                InitWorklistMenuItems();
                InitGlobalWorklistSettings();
                UpdateMRUWorklistsCombobox();
                InitializeWorklistPaneMenu();
                UpdateWorklistMenuItems(WorklistMenuItemStates.Initialize);
                LoadTemplate();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, sModule, ex);
                throw;
            }
            finally
            {
                m_isInInit = false;
                TraceMe.Exit(1, sModule);
            }
        }

        /// <summary>
        /// Lets go of the engines: their events are unhooked; the engines themselves belong to the launcher and keep running.
        /// </summary>
        private void ShutEng()
        {
            if (m_WklsEng != null)
            {
                m_WklsEng.OnRunStart -= m_WklsEng_OnRunStart;
                m_WklsEng.OnJobRunStart -= m_WklsEng_OnJobRunStart;
                m_WklsEng.OnExecutionComplete -= m_WklsEng_OnExecutionComplete;
                m_WklsEng.NotifyChange -= m_WklsEng_NotifyChange;
                ReleaseComObject(m_WklsEng);
                m_WklsEng = null;
            }
            ReleaseComObject(m_AcqEng);
            m_AcqEng = null;
            ReleaseComObject(m_pLauncher);
            m_pLauncher = null;
        }
    }
}
