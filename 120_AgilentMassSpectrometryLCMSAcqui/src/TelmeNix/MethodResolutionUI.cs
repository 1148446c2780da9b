/*
 * Hosts a fixed-size dialog that shows one tab for each device whose method or pretreatment
 * setting is inconsistent, so the user can edit and resolve it. A caller first passes parallel
 * per-device arrays to SetDeviceInconsistencies and then calls Initialize. Initialize loads each
 * inconsistent device's UI component from the assembly and type named by its module type, gives it
 * the device configuration XML and its stored setting, and wraps it in a MethodResolutionControl
 * tab. On Accept, every loaded UI is validated, the resolved settings are written back into the
 * shared settings array by index, and the dialog closes with OK. GetMethodSettings then returns
 * those arrays.
 */
using TallalorVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using static Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum;
using Agilent.RapidControl.UI.MethodInterfaces;
using Agilent.RapidControl.UI.PretreatInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.UserControls;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    internal partial class MethodResolutionUI : Form
    {
        /// <summary>
        /// Global variables
        /// </summary>
        private Dictionary<string, object> m_MethodUIs = new Dictionary<string, object>();
        /// <summary>
        /// Pretreatment UIs keyed by device ID. Like the method UI map above it, this map is filled
        /// in Initialize and walked in btnAcceptChanges_Click, which calls validation on every
        /// entry.
        /// </summary>
        private Dictionary<string, object> m_PTMethodUIs = new Dictionary<string, object>();
        /// <summary>
        /// The next five arrays are parallel: index i in each one refers to the same device, in the
        /// order the caller of SetDeviceInconsistencies supplied.
        /// </summary>
        private string[] m_DeviceIDs;
        private string[] m_MethodSettings;
        private string[] m_Insconsistencies;
        /// <summary>
        /// Only entries equal to INCONSISTENT get a tab and have their setting rewritten on accept;
        /// an UnSupported entry makes Initialize throw.
        /// </summary>
        private EConsistentMethod[] m_ConsistentRes;
        private MethodType[] m_MethodTypes;
        private ConfigHelper m_ConfigHelper;
        /// <summary>
        /// Used only to fill the dialog title in Initialize.
        /// </summary>
        private string m_MethodPath;

        /// <summary>
        /// Constructor for MethodResolutionUI
        /// </summary>
        /// <param name="configHelper"></param>
        public MethodResolutionUI(ConfigHelper configHelper)
        {
            TraceMe.TR_SET_MODULE("MethodPane");
            TraceMe.Entry(1, "MethodResolutionUI::MethodResolutionUI");

            // Failures here are traced but not rethrown, so construction succeeds even if the
            // designer code throws part way through.
            try
            {
                m_ConfigHelper = configHelper;
                InitializeComponent();
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(1, "MethodResolutionUI::MethodResolutionUI", exception.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MethodResolutionUI::MethodResolutionUI");
            }

        }

        /// <summary>
        /// Set Device inconsistencies for MethodResolution.
        /// </summary>
        /// <param name="methodPath"></param>
        /// <param name="deviceIDs"></param>
        /// <param name="settingType"></param>
        /// <param name="inconsistencyRes"></param>
        /// <param name="methodSettings"></param>
        /// <param name="inconsistencies"></param>
        internal void SetDeviceInconsistencies(string methodPath,
                                           Array deviceIDs,
                                           Array settingType,
                                           Array inconsistencyRes,
                                           Array methodSettings,
                                           Array inconsistencies)
        {
            TraceMe.Entry(1, "MethodResolutionUI::SetDeviceInconsistencies");
            m_MethodPath = methodPath;
            // Must run before Initialize, which reads all five arrays. Each Array is copied into a
            // typed array; a null or mistyped argument throws from the converters below.
            m_DeviceIDs = Convert2StringArray(deviceIDs);
            m_Insconsistencies = Convert2StringArray(inconsistencies);
            m_ConsistentRes = Convert2EConsistentMethodArray(inconsistencyRes);
            m_MethodSettings = Convert2StringArray(methodSettings);
            m_MethodTypes = Convert2MethodTypeArray(settingType);
            TraceMe.Exit(1, "MethodResolutionUI::SetDeviceInconsistencies");
        }

        /// <summary>
        /// Adds tabs to display all inconsistent devices with MethodInconsistencyDetails
        /// 
        /// </summary>
        internal void Initialize()
        {
            TraceMe.Entry(1, "MethodResolutionUI::Initialize");
            try
            {
                // The resource string is a format whose placeholder receives the method path.
                this.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Resource1.IDS_RESOLVE_METHOD, m_MethodPath);
                // Tracks the position in every parallel array while foreach walks m_ConsistentRes.
                // It must be advanced on every path, including the early continue below.
                int iDeviceIndex = 0;
                {
                foreach (EConsistentMethod consistency in m_ConsistentRes)
                {
                    switch (consistency)
                    {
                        case EConsistentMethod.INCONSISTENT:
                            // The module type supplies the UI assembly and type names and the tab
                            // caption for this device ID.
                            IVoyRCModuleType moduleType = m_ConfigHelper.GetModuleType(m_DeviceIDs[iDeviceIndex]) as IVoyRCModuleType;
                            if (moduleType == null)
                            {
                                TraceMe.TracePrint(2, "MethodXmlProvider.CreateRCDevicesReportXml", "#WARNING: Failed to get IVoyRCModuleType from ConfigHelper(InstrConfigRW) for DeviceID- '" + m_DeviceIDs[iDeviceIndex] + "'.");
                                // Advanced here because continue skips the increment at the end of
                                // the loop body. For example, if device 1 of 3 fails this lookup,
                                // the index becomes 2, so the next pass still reads device 2's own
                                // ID, type and setting.
                                iDeviceIndex++;
                                continue;
                            }
                            string deviceXml;
                            m_ConfigHelper.ConfigInstance.GetRCConfigXML(m_DeviceIDs[iDeviceIndex], out deviceXml);

                            // An empty configuration XML is only logged; it is still handed to the
                            // device UI below.
                            if (string.IsNullOrEmpty(deviceXml))
                            {
                                TraceMe.TracePrint(1, "MethodResolutionControl::btnSetDefaults_Click", "#Info: DeviceId:" + m_DeviceIDs[iDeviceIndex] + "- Obtained Device configuration XML is null or empty.  Attemting to continue.");
                            }

                            string tabName = null;
                            if (moduleType != null)
                            {
                                // Falls back to the description when the display name is empty:
                                // DisplayName "" and Description "A" give the tab name "A".
                                tabName = string.IsNullOrEmpty(moduleType.DisplayName) ? moduleType.Description : moduleType.DisplayName;
                            }
                            // A missing name is only logged; the tab is still added under that
                            // name.
                            if (string.IsNullOrEmpty(tabName))
                            {
                                TraceMe.TracePrint(1, "MethodResolutionUI::Initialize", "#WARNING: Device module displayname returned by InstrConfigRW is null or empty.");
                            }

                            // Stays null when the pretreatment cast fails or the type matches
                            // neither case, and a null value skips adding a tab below.
                            MethodResolutionControl pnlResControl = null;
                            switch (m_MethodTypes[iDeviceIndex])
                            {
                                case MethodType.eMethod:
                                    // Creates the device's method UI from the assembly and type
                                    // names in its module type. Dictionary.Add throws on a
                                    // duplicate device ID, and that exception is traced and
                                    // rethrown by the outer catch.
                                    object methodUIObj = Globals.CreateInstanceFrom(moduleType.MethodUIAsm, moduleType.MethodUIObj);

                                    m_MethodUIs.Add(m_DeviceIDs[iDeviceIndex], methodUIObj);

                                    // The same instance is used through IRCUIMethodBase, to
                                    // receive the configuration XML and then this device's stored
                                    // setting, and as a UserControl to host it in the tab.
                                    IRCUIMethodBase curTraceMethodUI = methodUIObj as IRCUIMethodBase;
                                    curTraceMethodUI.SetConfigSettings(deviceXml);
                                    curTraceMethodUI.SetMethodSettings(m_MethodSettings[iDeviceIndex]);

                                    UserControl curTraceMethodUIControl = methodUIObj as UserControl;
                                    pnlResControl = new MethodResolutionControl(m_DeviceIDs[iDeviceIndex], curTraceMethodUIControl, m_MethodTypes[iDeviceIndex], m_ConfigHelper);
                                    break;

                                case MethodType.ePretreatment:
                                    object pretreatInstance = Globals.CreateInstanceFrom(moduleType.PretreatmentUIAsm, moduleType.PretreatmentUIObj);
                                    // The pretreatment UI is added to the dictionary and removed
                                    // again if the cast below fails, so Accept validates only
                                    // usable entries.
                                    m_PTMethodUIs.Add(m_DeviceIDs[iDeviceIndex], pretreatInstance);

                                    IRCUIPretreatBase curPretreatUI = pretreatInstance as IRCUIPretreatBase;
                                    if (null == curPretreatUI)
                                    {
                                        TraceMe.TracePrint(1, "MethodResolutionUI::Initialize", "#Error: DeviceId:" + m_DeviceIDs[iDeviceIndex] + "- Failed to obtain IRCUIPretreatBase, typecast failed. Attemting to continue.");
                                        m_PTMethodUIs.Remove(m_DeviceIDs[iDeviceIndex]);
                                    }
                                    else
                                    {
                                        // If tabName is null, C# concatenation treats it as empty,
                                        // so the caption becomes " Pretreatment".
                                        tabName += " Pretreatment";
                                        curPretreatUI.SetConfigSettings(deviceXml);
                                        curPretreatUI.SetPretreatSettings(m_MethodSettings[iDeviceIndex]);
                                        // This variable is declared in the eMethod section. All
                                        // sections of a switch share one scope in C#, so it can be
                                        // assigned and reused here.
                                        curTraceMethodUIControl = pretreatInstance as UserControl;

                                        pnlResControl = new MethodResolutionControl(m_DeviceIDs[iDeviceIndex], curTraceMethodUIControl, m_MethodTypes[iDeviceIndex], m_ConfigHelper);
                                    }
                                    break;
                            }

                            if (pnlResControl != null)
                            {
                                string inconsistencies = m_Insconsistencies[iDeviceIndex];
                                // Turns bare line feeds into the platform newline so the control
                                // shows separate lines; on Windows "a\nb" becomes "a\r\nb".
                                pnlResControl.InconsistencyString = inconsistencies.Replace("\n", System.Environment.NewLine);

                                // The tab's key and caption are both tabName.
                                Infragistics.Win.UltraWinTabControl.UltraTab tab = this.methodResTabControl.Tabs.Add(tabName, tabName);
                                tab.TabPage.Controls.Add(pnlResControl);
                                // Lets the tab page scroll when the hosted control is larger than
                                // the page.
                                tab.TabPage.AutoScroll = true;
                            }
                            break;
                            
                        case EConsistentMethod.UnSupported:
                            // Caught below, traced and rethrown. A single UnSupported device
                            // aborts Initialize for the whole dialog, and tabs already added for
                            // earlier devices remain.
                            throw new Exception(Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Resource1.IDS_METHOD_CANNOT_BE_RESOLVED);
                        default:
                            // CONSISTENT and any other value get no tab, but the index still
                            // advances.
                            break;

                    }
                    // Keeps iDeviceIndex in step with the foreach position for the next device.
                    iDeviceIndex++;
                }
            	}
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(1, "MethodResolutionUI::Initialize", exception.Message);
                // Rethrown so the caller learns that the dialog could not be filled.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "MethodResolutionUI::Initialize");
            }
        }

        /// <summary>
        /// return the device count, methodtypes and method setting
        /// </summary>
        /// <param name="deviceIDs"></param>
        /// <param name="methodTypes"></param>
        /// <param name="methodSettings"></param>
        internal void GetMethodSettings(out string[] deviceIDs,
                                        out MethodType[] methodTypes,
                                        out string[] methodSettings)
        {
            TraceMe.Entry(1, "MethodResolutionUI::GetMethodSettings");
            // Returns the same array instances, not copies. After a successful accept,
            // m_MethodSettings holds resolved settings at INCONSISTENT indices and the originally
            // passed strings at all other indices, including pretreatment devices that got no UI.
            // Before SetDeviceInconsistencies has run, all three outputs are null.
            deviceIDs = m_DeviceIDs;
            methodTypes = m_MethodTypes;
            methodSettings = m_MethodSettings;
            TraceMe.Exit(1, "MethodResolutionUI::GetMethodSettings");
        }

        #region Convert to arrays from Array
        private MethodType[] Convert2MethodTypeArray(Array settingType)
        {
            TraceMe.Entry(5, "MethodResolutionUI::Convert2MethodTypeArray");
            try
            {
                // Sized by the first dimension. foreach casts each element to MethodType, so an
                // element that cannot be unboxed to it throws; that exception is traced and
                // rethrown.
                MethodType[] resMethodTypes = new MethodType[settingType.GetLength(0)];
                int iMethodIndex = 0;
                foreach (MethodType type in settingType)
                {
                    resMethodTypes[iMethodIndex++] = type;
                }
                return resMethodTypes;
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(5, "MethodResolutionUI::Convert2MethodTypeArray", exception.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MethodResolutionUI::Convert2MethodTypeArray");
            }
        }

        private EConsistentMethod[] Convert2EConsistentMethodArray(Array inconsistencyRes)
        {
            TraceMe.Entry(5, "MethodResolutionUI::Convert2EConsistentMethodArray");
            try
            {
                // Same copy pattern as the MethodType converter, applied to the per-device
                // consistency states.
                EConsistentMethod[] resMethods = new EConsistentMethod[inconsistencyRes.GetLength(0)];
                int iMethodIndex = 0;
                foreach (EConsistentMethod method in inconsistencyRes)
                {
                    resMethods[iMethodIndex++] = method;
                }
                return resMethods;
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(5, "MethodResolutionUI::Convert2EConsistentMethodArray", exception.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MethodResolutionUI::Convert2EConsistentMethodArray");
            }
        }
        private string[] Convert2StringArray(Array deviceIDs)
        {
            TraceMe.Entry(5, "MethodResolutionUI::Convert2StringArray");
            try
            {
                // Null elements are copied as null. A non-string element throws
                // InvalidCastException, and a null Array throws at GetLength; both are traced and
                // rethrown.
                string[] resDeviceIDs = new string[deviceIDs.GetLength(0)];
                int iDevIdIndex = 0;
                foreach (string deviceId in deviceIDs)
                {
                    resDeviceIDs[iDevIdIndex++] = deviceId;
                }
                return resDeviceIDs;
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(5, "MethodResolutionUI::Convert2StringArray", exception.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MethodResolutionUI::Convert2StringArray");
            }
        }
        #endregion

        private void btnAcceptChanges_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MethodResolutionUI::btnAcceptChanges_Click");
            try
            {
               
                //Validate methodsettings for each device
                bool methodSetteingsValidation = true;
                {
                    // Every method UI loaded in Initialize is asked to validate its current
                    // settings.
                    foreach (string deviceID in m_MethodUIs.Keys)
                    {
                        Object tempMethodUI;
                        m_MethodUIs.TryGetValue(deviceID, out tempMethodUI);
                        IRCUIMethodBase tempMethodUIBase = tempMethodUI as IRCUIMethodBase;
                        // Stops at the first UI that rejects its settings, so later UIs are not
                        // validated on this click.
                        methodSetteingsValidation = tempMethodUIBase.ValidateMethodSettings();
                        if (!methodSetteingsValidation)
                        {
                            break;
                        }
                    }
                }

                //validate pretreatment settings per device
                bool pretreatSetteingsValidation = true;
                {
                    foreach (string deviceID in m_PTMethodUIs.Keys)
                    {
                        Object tempPretreatUI;
                        m_PTMethodUIs.TryGetValue(deviceID, out tempPretreatUI);
                        IRCUIPretreatBase tempPTUIBase = tempPretreatUI as IRCUIPretreatBase;
                        // Same first-failure rule for pretreatment UIs; these are checked even if
                        // a method UI already failed.
                        pretreatSetteingsValidation = tempPTUIBase.ValidatePretreatSettings();
                        if (!pretreatSetteingsValidation)
                        {
                            break;
                        }
                    }
                }

                //If method or pretreatment settings are not validated properly, return to current UI
                if (!methodSetteingsValidation || !pretreatSetteingsValidation)
                {
                    // Either failure leaves the dialog open with no setting changed.
                    return;
                }
                //else continue

                {
                    // Follows m_DeviceIDs in step with the other parallel arrays; only
                    // INCONSISTENT entries are touched.
                    int iCount = 0;
                    foreach (string deviceID in m_DeviceIDs)
                    {
                        if (EConsistentMethod.INCONSISTENT == m_ConsistentRes[iCount])
                        {
                            switch (m_MethodTypes[iCount])
                            {
                                case MethodType.eMethod:
                                    {
                                        Object tempMethodUI;
                                        m_MethodUIs.TryGetValue(deviceID, out tempMethodUI);
                                        IRCUIMethodBase curMethodUI = tempMethodUI as IRCUIMethodBase;
                                        string newMethSetting;
                                        // Reads the setting the user edited in this device's UI.
                                        curMethodUI.GetMethodSettings(out newMethSetting);

                                        string consistentMethodSetting;
                                        // Checks the edited setting again and, if it is still not
                                        // consistent, may prompt the user and produce a resolved
                                        // value.
                                        bool retMethod = CheckIfStillInConsistentAndResolve(deviceID, newMethSetting, out consistentMethodSetting);
                                        if (!retMethod)
                                        {
                                            // The dialog stays open. Settings already written for
                                            // earlier devices in this pass stay written, and a
                                            // later click resolves again from the UIs.
                                            return;
                                        }
                                        // Overwrites the shared array slot that GetMethodSettings
                                        // later returns.
                                        m_MethodSettings[iCount] = consistentMethodSetting;
                                        break;
                                    }

                                case MethodType.ePretreatment:
                                    {
                                        Object tempPtMethodUI;
                                        m_PTMethodUIs.TryGetValue(deviceID, out tempPtMethodUI);
                                        IRCUIPretreatBase curPtMethodUI = tempPtMethodUI as IRCUIPretreatBase;
                                        // No UI means the cast failed in Initialize, so the
                                        // originally passed setting is kept.
                                        if (null == curPtMethodUI)
                                        {
                                            break;
                                        }
                                        string ptSetting;
                                        curPtMethodUI.GetPretreatSettings(out ptSetting);

                                        //Call the consistency resolution in PT control
                                        IRCUIPretreatResolution pretreatResolution = tempPtMethodUI as IRCUIPretreatResolution;
                                        // The pretreatment UI resolves its current settings
                                        // itself. The resolved result is then read back through
                                        // the resolution interface, overwriting ptSetting.
                                        pretreatResolution.ResolvePretreat(ptSetting);

                                        pretreatResolution.GetPretreatSettings(out ptSetting);
                                        m_MethodSettings[iCount] = ptSetting;
                                        break;
                                    }
                            }
                        }
                        iCount++;
                    }
                    // Reached only when every inconsistent device was resolved or skipped; the
                    // caller reads the results through GetMethodSettings.
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(1, "MethodResolutionUI::btnAcceptChanges_Click", exception.Message);
                // Any failure is shown to the user in an error dialog, and the form stays open.
                TallalorVoyDisplayErrorMessage.Show(this, Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Resource1.IDS_STR_TITLE, exception);
            }
            finally
            {
                TraceMe.Exit(1, "MethodResolutionUI::btnAcceptChanges_Click");
            }
        }
        /// <summary>
        /// Check if the resolved Method Setting is still inconsistent
        /// If consistent store it in the method settings
        /// If inconsistent ask for prompt (setting has been modified do you want to resolve ?)
        ///       Yes - Call resolution in respective module.
        ///       No  - cancel the resolution by returning false
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="methSetting"></param>
        /// <param name="newMethodSetting"></param>
        private bool CheckIfStillInConsistentAndResolve(string deviceID, string methSetting, out string newMethodSetting)
        {
            // Set first so every false return leaves the out value null.
            newMethodSetting = null;
            TraceMe.Entry(1, "MethodResolutionUI::CheckIfStillInConsistentAndResolve");
            try
            {
                // Without a module type there are no process-interface names, so resolution fails
                // for this device.
                IVoyRCModuleType modType = m_ConfigHelper.GetModuleType(deviceID) as IVoyRCModuleType;
                if (modType == null)
                {
                    TraceMe.TracePrint(1, "MethodResolutionUI::CheckIfStillInConsistentAndResolve", "#WARNING: Failed to obtain IVoyRCModuleType instance from ConfigHelper (InstrConfigRW) for deviceID '" + deviceID + "'.");
                    return false;
                }

                // A new process-interface instance is created on each call from the module's
                // assembly and type names. It is given the device configuration XML before any
                // consistency check.
                Object tempProcIf = Globals.CreateInstanceFrom(modType.ProcessIFAsm, modType.ProcessIFObj);
                IRCProcessIFMethod ProcMethod = tempProcIf as IRCProcessIFMethod;

                string deviceXml;
                m_ConfigHelper.ConfigInstance.GetRCConfigXML(deviceID, out deviceXml);
                ProcMethod.SetConfigSettings(deviceXml);

                IRCProcessIFMethodResolution ProcResolution = tempProcIf as IRCProcessIFMethodResolution;
                if (null == ProcResolution)
                {
                    TraceMe.TracePrint(1, "MethodResolutionUI::CheckIfStillInConsistentAndResolve", "#WARNING: DeviceId:" + deviceID + "- Failed to obtain IRCProcessIFMethodResolution instance (ProcessIFAsm) from ConfigHelper (InstrConfigRW). Typecasting failed.  ProcessIFAsm: " + modType.ProcessIFAsm + " ProcessIFObj: " + modType.ProcessIFObj);
                    return false;
                }

                string strReason;
                // The edited setting is checked again; strReason is not used afterwards.
                EConsistentMethod res = ProcResolution.IsConsistentMethod(methSetting, out strReason);
                string strMsgBoxMessage = string.Empty;
                // Each non-consistent state picks its own resource message, formatted with the
                // device ID.
                switch (res)
                {
                    case EConsistentMethod.MIXED:
                        strMsgBoxMessage = String.Format(System.Globalization.CultureInfo.CurrentCulture, Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Resource1.IDS_RES_MSG1, deviceID);
                        break;
                    case EConsistentMethod.INCOMPLETE:
                        strMsgBoxMessage = String.Format(System.Globalization.CultureInfo.CurrentCulture, Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Resource1.IDS_RES_MSG2, deviceID);
                        break;
                    case EConsistentMethod.INCONSISTENT:
                        strMsgBoxMessage = String.Format(System.Globalization.CultureInfo.CurrentCulture, Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Resource1.IDS_RES_MSG3, deviceID);
                        break;
                    case EConsistentMethod.UnSupported:
                        strMsgBoxMessage = String.Format(System.Globalization.CultureInfo.CurrentCulture, Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Resource1.IDS_RES_MSG4, deviceID);
                        break;
                    case EConsistentMethod.CONSISTENT:
                        // A consistent setting is accepted as is, with no prompt.
                        newMethodSetting = methSetting;
                        return true;
                }

                // A state not listed in the switch still reaches this prompt, with an empty
                // message.
                DialogResult dlgRes = MessageBox.Show(this, strMsgBoxMessage, Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Resource1.IDS_METHOD_RESOLUTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DialogResult.Yes == dlgRes)
                {
                    // An unsupported setting is replaced by the module's default settings; other
                    // states are handed to the module's automatic resolution.
                    if (EConsistentMethod.UnSupported == res)
                    {
                        ProcMethod.GetDefaultMethodSettings(out newMethodSetting);
                    }
                    else
                    {
                        ProcResolution.AutomaticallyResolveMethod(methSetting, out newMethodSetting);
                    }
                }
                else
                {
                    // Declining cancels resolution for this device; the caller then returns and
                    // leaves the dialog open.
                    return false;
                }
                return true;
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(1, "MethodResolutionUI::CheckIfStillInConsistentAndResolve", exception.Message);
                // Rethrown so that btnAcceptChanges_Click shows the error.
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MethodResolutionUI::CheckIfStillInConsistentAndResolve");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MethodResolutionUI::btnCancel_Click");
            // Closes with Cancel without validating or resolving anything.
            DialogResult = DialogResult.Cancel;
            this.Close();
            TraceMe.Exit(1, "MethodResolutionUI::btnCancel_Click");
        }
    }
}
