/*
 * Hosts an editor panel for a method's pre-run script, post-run script, description, path and
 * estimated sample runtime, all backed by one IDravoVia model in m_dravoVia. The host loads the
 * model with SetMethodInfo or SetMethodInfoEx, which copy it into the text boxes through
 * UpdatePropertiesUI, and reads it back with GetMethodInfo or GetMethodInfoEx. Typing a
 * description or picking a script writes to the model and raises three dirty flags, which the host
 * reads and clears through the IDravoViaUI accessors. Whether anything can be edited depends on a
 * permission read in ApplyContext, combined with the run state from NotifyRunState and the method
 * type from SetMethodType. Controls are also mapped to help topics from an XML resource.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using TallalorVoyErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaErrorProvider;
using Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo;
using ITallalorVoyScriptBrowser = Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo.IRalvoRo;
using TallalorVoyScriptBrowser = Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo.RalvoRo;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DravoVia
{
    [Guid("23CA98E2-6306-4aa3-9083-0E21317F45DD"), ComVisible(true)]
    public class DravoViaUI : UserControl, IDravoViaUI, ITallalorVoyContext
    {
        public DravoViaUI()
        {
            // The trace module name is set before the first Entry call, so every trace line from
            // this control carries it.
            TraceMe.TR_SET_MODULE("MethodInfo");
            TraceMe.Entry((uint)TraceLevel.ERROR, "DravoViaUI.DravoViaUI");

            try
            {
                // InitializeComponent must run first because every later step touches the text
                // boxes, buttons and group box it creates.
                InitializeComponent();
                // Clearing these boxes can raise their TextChanged handlers, which set the dirty
                // flags; the flags are reset below, after this point, so a new control never
                // starts out dirty.
                txtDescription.Text = "";
                txtPostRunScript.Text = "";
                txtPreRunScript.Text = "";

                // The model and both script infos are created here so that UpdatePropertiesUI and
                // the Select methods never find them null before a host supplies real values.
                m_dravoVia = new DravoVia();

                m_dravoVia.PostRunScriptInfo = new TallalorVoyScriptInfo();
                m_dravoVia.PreRunScriptInfo = new TallalorVoyScriptInfo();

                m_bIsRunning = false;
                m_bIsDirty = false;
                m_bIsApplyDirty = false;
                m_bIsSaveDirty = false;

                m_bEnableMethodPropertyTab = false;
                // Editing starts locked and stays locked until ApplyContext finds the
                // "MethodPane.EnablePropertiesUI" action allowed.
                EnableMethodPropertyTab(false);

                m_methodType = EnumMethodType.MU_MTYPE_ACQ;

                m_errorProvider = new TallalorVoyErrorProvider();

                m_errorProvider.ErrorScheme = ErrorSchemeType.UpdateScheme;

                m_SystemHelper = new TallalorVoySystemHelper();
                HelpEventHandler helpRequestedEventHandler = new HelpEventHandler(HelpRequestedEventHandler);

                // The help XML is parsed from a resource string, and a single control node is
                // selected from it; GetXMLElement returns null if parsing fails or nothing
                // matches.
                XmlElement HelpXMLElement = GetXMLElement(Resource.mthodInfoPane, Resource.IDS_STR_CONTROL_NODE);
                if (HelpXMLElement != null)
                {
                    // helpIDMappings is static, so this assignment replaces the map for every
                    // instance; if the element is missing, the map keeps whatever it held before.
                    helpIDMappings = m_SystemHelper.AssignHelpIds(this, HelpXMLElement, helpRequestedEventHandler);
                }

            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.ERROR, "DravoViaUI.DravoViaUI", err);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.ERROR, "DravoViaUI.DravoViaUI");
            }
        }

        private void DisableSharedToolbarButtons()
        {
        }

        /// <summary>
        /// Applies one lock state to the whole pane: disabling gpbMethod also disables every
        /// control inside it, and the description box is made read-only with a greyed background so
        /// the locked state is visible.
        /// </summary>
        private void EnableMethodPropertyTab(bool bEnable)
        {
            try
            {
                TraceMe.Entry((uint)TraceLevel.ERROR, "DravoViaUI::EnableMethodPropertyTab");

                gpbMethod.Enabled = bEnable;
                btnPreRunScript.Enabled = bEnable;
                btnPostRunScript.Enabled = bEnable;
                txtDescription.ReadOnly = !bEnable;

                if (!bEnable)
                {
                    txtDescription.BackColor = SystemColors.ScrollBar;
                }
                else
                {
                    txtDescription.BackColor = SystemColors.Window;
                }
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.ERROR, "DravoViaUI::EnableMethodPropertyTab", Resource.IDS_ERR_FAILEDTOINITIALZE + err.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.ERROR, "DravoViaUI::EnableMethodPropertyTab");
            }
        }

        /// <summary>
        /// Lets the user choose the pre-run script through a new script browser, stores the result
        /// in the model and shows its display string.
        /// </summary>
        private void SelectPreRunScript()
        {
            TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI.SelectPreRunScript");

            try
            {
                ITallalorVoyScriptBrowser iTallalorVoyScriptBrowser = new TallalorVoyScriptBrowser();

                ITallalorVoyScriptInfo preRunScriptInfo = m_dravoVia.PreRunScriptInfo;
                // The browser is always given a fully populated object, built with empty strings
                // when the model holds none.
                if (preRunScriptInfo == null)
                {
                    preRunScriptInfo = new TallalorVoyScriptInfo();
                    preRunScriptInfo.DisplayString = "";
                    preRunScriptInfo.EngineName = "";
                    preRunScriptInfo.InParameter = "";
                    preRunScriptInfo.ModuleName = "";
                    preRunScriptInfo.ProcedureName = "";
                    preRunScriptInfo.ProjectName = "";
                }

                // The browser may replace the reference it is given, including with null, so the
                // model and the text box are both updated from whatever comes back.
                iTallalorVoyScriptBrowser.GetScriptInfo(ref preRunScriptInfo);
                m_dravoVia.PreRunScriptInfo = preRunScriptInfo;

                if (preRunScriptInfo == null)
                {
                    txtPreRunScript.Text = String.Empty;
                }
                else
                {
                    // Writing the text raises txtPreRunScript_TextChanged, which marks the pane
                    // dirty, but only when the text actually differs from what was shown.
                    txtPreRunScript.Text = preRunScriptInfo.DisplayString ?? String.Empty;
                }
            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.ERROR, "DravoViaUI.SelectPreRunScript", err);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI.SelectPreRunScript");
            }
        }

        /// <summary>
        /// Mirrors SelectPreRunScript for the post-run script, with the same empty-string defaults
        /// and the same handling of a null result.
        /// </summary>
        private void SelectPostRunScript()
        {
            TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI.SelectPostRunScript");

            try
            {
                ITallalorVoyScriptBrowser iTallalorVoyScriptBrowser = new TallalorVoyScriptBrowser();

                ITallalorVoyScriptInfo postRunScriptInfo = m_dravoVia.PostRunScriptInfo;
                if (postRunScriptInfo == null)
                {
                    postRunScriptInfo = new TallalorVoyScriptInfo();
                    postRunScriptInfo.DisplayString = "";
                    postRunScriptInfo.EngineName = "";
                    postRunScriptInfo.InParameter = "";
                    postRunScriptInfo.ModuleName = "";
                    postRunScriptInfo.ProcedureName = "";
                    postRunScriptInfo.ProjectName = "";
                }

                iTallalorVoyScriptBrowser.GetScriptInfo(ref postRunScriptInfo);
                m_dravoVia.PostRunScriptInfo = postRunScriptInfo;
                if (postRunScriptInfo == null)
                {
                    txtPostRunScript.Text = String.Empty;
                }
                else
                {
                    txtPostRunScript.Text = postRunScriptInfo.DisplayString ?? String.Empty;
                }

            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.ERROR, "DravoViaUI.SelectPostRunScript", err);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI.SelectPostRunScript");
            }
        }

        /// <summary>
        /// Copies the model into the text boxes without changing the dirty state, because those
        /// writes fire the TextChanged handlers.
        /// </summary>
        private void UpdatePropertiesUI()
        {
            // When called off the UI thread, the update is posted with BeginInvoke and this call
            // returns at once, so the caller carries on before the boxes change.
            if (this.InvokeRequired)
            {
                OnUpdatePropertiesUI d = new OnUpdatePropertiesUI(UpdatePropertiesUI);
                this.BeginInvoke(d);
            }
            else
            {
                // save the flags
                bool bFlagIsDirty = m_bIsDirty;
                // For example, if all three flags are false, writing txtDescription sets them all
                // to true through its TextChanged handler, and the finally block puts them back to
                // false.
                bool bFlagSaveDirty = m_bIsSaveDirty;
                bool bFlagApplyDirty = m_bIsApplyDirty;

                try
                {
                    txtMethodPath.Text = m_dravoVia.MethodPath;
                    // Both script infos must be non-null here; SetMethodInfo checks this, and the
                    // constructor creates empty ones.
                    txtPreRunScript.Text = m_dravoVia.PreRunScriptInfo.DisplayString;
                    txtPostRunScript.Text = m_dravoVia.PostRunScriptInfo.DisplayString;
                    txtDescription.Text = m_dravoVia.MethodDescription;
                    // The runtime is shown with the default double formatting, so the 0.0 set by
                    // SetMethodInfo appears as "0".
                    txtEstSampleRuntime.Text = m_dravoVia.EstimateSampleRuntime.ToString();
                }
                finally
                {
                    // reset the dirty flags
                    m_bIsDirty = bFlagIsDirty;
                    m_bIsSaveDirty = bFlagSaveDirty;
                    m_bIsApplyDirty = bFlagApplyDirty;
                }
            }
        }

        /// <summary>
        /// Clears all three dirty flags and the run state; the model and the text boxes are left as
        /// they are.
        /// </summary>
        void IDravoViaUI.Init()
        {
            TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI.Init");

            try
            {
                m_bIsDirty = false;
                m_bIsApplyDirty = false;
                m_bIsSaveDirty = false;

                m_bIsRunning = false;
            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.ERROR, "DravoViaUI.Init", err);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.ERROR, "DravoViaUI.Init");
            }
        }

        /// <summary>
        /// m_bIsDirty is cleared by Init, SetMethodInfo and SetMethodInfoEx; the apply and save
        /// flags are cleared only by Init or by their setters below.
        /// </summary>
        bool IDravoViaUI.IsDirty()
        {
            bool bDirty = false;

            try
            {
                TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI::IsDirty");
                bDirty = m_bIsDirty;
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", "Exception:-" + err.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI::IsDirty");
            }

            return bDirty;
        }

        /// <summary>
        /// Editing is enabled only when the context allowed it and no run is active: allowed and
        /// running gives locked, allowed and idle gives unlocked, and not allowed is always locked.
        /// </summary>
        void IDravoViaUI.NotifyRunState(bool bRunState)
        {
            TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI.NotifyRunState");

            try
            {
                m_bIsRunning = bRunState;

                TraceMe.TraceInfo((uint)TraceLevel.INFORMATION, "DravoViaUI.NotifyRunState", "Run State: " + bRunState.ToString());

                if (m_bEnableMethodPropertyTab)
                {
                    EnableMethodPropertyTab(!bRunState);
                }
                else
                {
                    EnableMethodPropertyTab(false);
                }
            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.INFORMATION, "DravoViaUI.NotifyRunState", err);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI.NotifyRunState");
            }
        }

        /// <summary>
        /// Assigns the model's current script infos and description to the ref parameters; the
        /// method path is only traced, not returned.
        /// </summary>
        void IDravoViaUI.GetMethodInfo(ref ITallalorVoyScriptInfo preRunScriptInfo, ref ITallalorVoyScriptInfo postRunScriptInfo, ref string strDescription)
        {
            TraceMe.Entry((uint)TraceLevel.ERROR, "DravoViaUI.GetMethodInfo");

            try
            {
                preRunScriptInfo = m_dravoVia.PreRunScriptInfo;
                postRunScriptInfo = m_dravoVia.PostRunScriptInfo;
                strDescription = m_dravoVia.MethodDescription;

                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", m_dravoVia.MethodPath);
                // These trace lines read DisplayString directly, so they need both script infos to
                // be non-null.
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", m_dravoVia.PreRunScriptInfo.DisplayString);
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", m_dravoVia.PostRunScriptInfo.DisplayString);
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", m_dravoVia.MethodDescription);
            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.ERROR, "DravoViaUI.GetMethodInfo", err);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.ERROR, "DravoViaUI.GetMethodInfo");
            }
        }

        /// <summary>
        /// Every argument is ignored unless both script infos are non-null; in that case the model
        /// is not touched and the flags stay as they were.
        /// </summary>
        void IDravoViaUI.SetMethodInfo(ref String methodPath, ref ITallalorVoyScriptInfo preRunScriptInfo, ref ITallalorVoyScriptInfo postRunScriptInfo, String strDescription)
        {
            TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI.SetMethodInfo");

            try
            {
                if (preRunScriptInfo != null && postRunScriptInfo != null)
                {
                    m_dravoVia.PreRunScriptInfo = preRunScriptInfo;
                    m_dravoVia.PostRunScriptInfo = postRunScriptInfo;
                    m_dravoVia.MethodDescription = strDescription;
                    m_dravoVia.MethodPath = methodPath;
                    // The estimated runtime is not among the arguments and is reset to zero on
                    // every load.
                    m_dravoVia.EstimateSampleRuntime = 0.0;

                    TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", m_dravoVia.MethodPath);
                    TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", m_dravoVia.PreRunScriptInfo.DisplayString);
                    TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", m_dravoVia.PostRunScriptInfo.DisplayString);
                    TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", m_dravoVia.MethodDescription);

                    // Must run after the model is filled, because it reads the display strings
                    // back from m_dravoVia.
                    UpdatePropertiesUI();
                    // Only the general dirty flag is cleared here; the apply and save flags keep
                    // the values that UpdatePropertiesUI restored.
                    m_bIsDirty = false;
                }
            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.INFORMATION, "DravoViaUI.SetMethodInfo", err);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI.SetMethodInfo");
            }
        }

        /// <summary>
        /// Calls the toolbar helper inside the usual trace wrapper; any exception is traced with
        /// its message and rethrown to the host.
        /// </summary>
        void IDravoViaUI.Activate(bool IfActivate)
        {
            try
            {
                TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI::Activate");
                DisableSharedToolbarButtons();
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.ERROR, "", "Exception:-" + err.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI::Activate");
            }
        }

        /// <summary>
        /// Returns the same fixed topic id whatever control has focus; per-control topics go
        /// through HelpRequestedEventHandler instead.
        /// </summary>
        int IDravoViaUI.GetCurrentHelpTopicId()
        {
            int currentHelpTopicId;
            try
            {
                TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI::GetCurrentHelpTopicId");

                currentHelpTopicId = 56170;

                return currentHelpTopicId;
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", "Exception:-" + err.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI::GetCurrentHelpTopicId");
            }
        }

        /// <summary>
        /// Getter and setter for the apply flag: it is raised by edits in this pane and cleared by
        /// the host, for example after an apply.
        /// </summary>
        bool IDravoViaUI.ApplyDirty()
        {
            bool isDirty = false;
            try
            {
                TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI::Get_ApplyDirty");
                isDirty = m_bIsApplyDirty;
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", "Exception:-" + err.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI::Get_ApplyDirty");
            }

            return isDirty;
        }

        void IDravoViaUI.ApplyDirty(bool bApplyDirty)
        {
            try
            {
                TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI::Set_ApplyDirty");
                m_bIsApplyDirty = bApplyDirty;
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", "Exception:-" + err.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI::Set_ApplyDirty");
            }
        }

        /// <summary>
        /// Getter and setter for the save flag, which works like the apply flag but is read and
        /// cleared on its own, so the two can differ.
        /// </summary>
        bool IDravoViaUI.SaveDirty()
        {
            bool isDirty = false;
            try
            {
                TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI::SaveDirty");
                isDirty = m_bIsSaveDirty;
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", "Exception:-" + err.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI::SaveDirty");
            }

            return isDirty;
        }

        void IDravoViaUI.SaveDirty(bool bSaveDirty)
        {
            try
            {
                TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI::SaveDirty_overload");
                m_bIsSaveDirty = bSaveDirty;
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", "Exception:-" + err.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI::SaveDirty");
            }
        }

        /// <summary>
        /// The parameterless form defaults to the acquisition type; it calls through an IDravoViaUI
        /// reference because explicit interface members cannot be called on this directly.
        /// </summary>
        void IDravoViaUI.SetMethodType()
        {
            try
            {
                TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI::SetMethodType");

                IDravoViaUI uiMethodInfo = this;
                uiMethodInfo.SetMethodType(EnumMethodType.MU_MTYPE_ACQ);
                uiMethodInfo = null;
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", "Exception:-" + err.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI::SetMethodType");
            }
        }

        /// <summary>
        /// The type is always stored, but the buttons change only while editing is permitted; for
        /// the DA type both script buttons are disabled, and any other type enables them.
        /// </summary>
        void IDravoViaUI.SetMethodType(EnumMethodType methodType)
        {
            try
            {
                TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI::SetMethodType_overload");
                m_methodType = methodType;

                if (m_bEnableMethodPropertyTab)
                {
                    // A later EnableMethodPropertyTab call, from NotifyRunState or ApplyContext,
                    // sets both buttons again from its own argument, whatever type is stored here.
                    if (m_methodType == EnumMethodType.MU_MTYPE_DA)
                    {
                        btnPostRunScript.Enabled = false;
                        btnPreRunScript.Enabled = false;
                    }
                    else
                    {
                        btnPostRunScript.Enabled = true;
                        btnPreRunScript.Enabled = true;
                    }
                }
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", "Exception:-" + err.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "DravoViaUI::SetMethodType");
            }
        }

        /// <summary>
        /// Returns the live model object rather than a copy, so changes the caller makes to it are
        /// seen by this pane.
        /// </summary>
        IDravoVia IDravoViaUI.GetMethodInfoEx()
        {
            string svrFunc = "DravoViaUI::GetMethodInfoEx";
            TraceMe.Entry((uint)TraceLevel.ERROR, svrFunc);

            TraceMe.Exit((uint)TraceLevel.ERROR, svrFunc);

            return m_dravoVia;
        }

        /// <summary>
        /// Loads a whole model at once: it stores the object returned by Clone rather than
        /// methodInfo itself, refreshes the text boxes and clears only the general dirty flag.
        /// </summary>
        void IDravoViaUI.SetMethodInfoEx(IDravoVia methodInfo)
        {
            string svrFunc = "DravoViaUI.SetMethodInfoEx";
            TraceMe.Entry((uint)TraceLevel.ERROR, svrFunc);

            try
            {
                if (methodInfo == null)
                {
                    ITallalorVoyUserMessage userMessage = new TallalorVoyUserMessage(UserMessageType.Error, Resource.IDS_NULL_METHOD_PROPERTIES);
                    throw new TallalorVoyException(userMessage);
                }

                // methodInfo must also implement ICloneable, or this cast throws
                // InvalidCastException, which is traced and rethrown like the null case.
                m_dravoVia = ((ICloneable)methodInfo).Clone() as IDravoVia;

                UpdatePropertiesUI();
                m_bIsDirty = false;
            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.ERROR, svrFunc, err);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.ERROR, svrFunc);
            }
        }

        /// <summary>
        /// As a UI event handler, it shows failures from the script browser in a message box
        /// instead of rethrowing them.
        /// </summary>
        private void btnPreRunScript_Click(object sender, EventArgs e)
        {
            TraceMe.Entry((uint)TraceLevel.APPERR, "DravoViaUI.btnPreRunScript_Click");

            try
            {
                SelectPreRunScript();
            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.ERROR, "DravoViaUI.btnPreRunScript_Click", err);
                MessageBox.Show(this, err.Message, Resource.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.APPERR, "DravoViaUI.btnPreRunScript_Click");
            }
        }

        private void btnPostRunScript_Click(object sender, EventArgs e)
        {
            TraceMe.Entry((uint)TraceLevel.APPERR, "DravoViaUI.btnPostRunScript_Click");

            try
            {
                SelectPostRunScript();

                // Reads the model again after the selection; if the browser returned null, the
                // resulting exception is reported through the message box below.
                txtPostRunScript.Text = m_dravoVia.PostRunScriptInfo.DisplayString;
            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.ERROR, "DravoViaUI.btnPostRunScript_Click", err);
                MessageBox.Show(this, err.Message, Resource.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.APPERR, "DravoViaUI.btnPostRunScript_Click");
            }
        }

        /// <summary>
        /// The description is the only field the user types; each change goes straight into the
        /// model, so the host sees it without any separate apply step.
        /// </summary>
        private void txtDescription_TextChanged(object sender, System.EventArgs e)
        {
            TraceMe.Entry((uint)TraceLevel.APPERR, "DravoViaUI.txtDescription_TextChanged");

            try
            {
                m_dravoVia.MethodDescription = txtDescription.Text;

                m_bIsDirty = true;
                m_bIsApplyDirty = true;
                m_bIsSaveDirty = true;
            }
            catch (Exception err)
            {
                // Exceptions are traced and swallowed here, so a failing model write leaves the
                // flags unchanged and never reaches the user.
                TraceMe.TraceException((uint)TraceLevel.APPERR, "DravoViaUI.txtDescription_TextChanged", err);
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.APPERR, "DravoViaUI.txtDescription_TextChanged");
            }
        }

        /// <summary>
        /// The script text boxes are read-only and change only from code, so this handler and the
        /// pre-run one only raise flags; the model was already updated by the Select methods.
        /// </summary>
        private void txtPostRunScript_TextChanged(object sender, System.EventArgs e)
        {
            TraceMe.Entry((uint)TraceLevel.APPERR, "DravoViaUI.txtPostRunScript_TextChanged");

            try
            {
                m_bIsDirty = true;
                m_bIsApplyDirty = true;
                m_bIsSaveDirty = true;
            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.ERROR, "DravoViaUI.txtPostRunScript_TextChanged", err);
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.APPERR, "DravoViaUI::txtPostRunScript_TextChanged");
            }
        }

        private void txtPreRunScript_TextChanged(object sender, System.EventArgs e)
        {
            TraceMe.Entry((uint)TraceLevel.APPERR, "DravoViaUI.txtPreRunScript_TextChanged");

            try
            {
                m_bIsDirty = true;
                m_bIsApplyDirty = true;
                m_bIsSaveDirty = true;
            }
            catch (Exception err)
            {
                TraceMe.TraceException((uint)TraceLevel.ERROR, "DravoViaUI.txtPreRunScript_TextChanged", err);
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.APPERR, "DravoViaUI.txtPreRunScript_TextChanged");
            }
        }

        /// <summary>
        /// Looks up the help id assigned to the sender and opens the acquisition help file at that
        /// topic; a missing mapping, an empty id or a missing file each show the same "help
        /// unavailable" message.
        /// </summary>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            TraceMe.Entry((uint)TraceLevel.FUNCTION, "DravoViaUI::HelpRequestedEventHandler");

            try
            {
                String ControlHelpID;
                // If sender is not a Control, the null key makes TryGetValue throw
                // ArgumentNullException, which the catch only traces, and e.Handled is then not
                // set.
                if (helpIDMappings.TryGetValue(sender as Control, out ControlHelpID))
                {
                    if ((ControlHelpID != null) && (ControlHelpID != ""))
                    {
                        if (File.Exists(m_SystemHelper.GetAcqHelpFile()))
                        {
                            Help.ShowHelp(sender as Control, m_SystemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, ControlHelpID);
                        }
                        else
                        {
                            MessageBox.Show(this, Resource.IDS_STR_HELP_UNAVAILABLE, Resource.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, Resource.IDS_STR_HELP_UNAVAILABLE, Resource.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show(this, Resource.IDS_STR_HELP_UNAVAILABLE, Resource.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Marking the event handled stops the default help handling from also running
                // after this handler.
                e.Handled = true;
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.ERROR, "Exception:" + "DravoViaUI::HelpRequestedEventHandler", err.Message);
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.FUNCTION, "Exit" + ":DravoViaUI::HelpRequestedEventHandler");
            }
        }

        /// <summary>
        /// The first argument is parsed as XML text by LoadXml, not opened as a file; the method
        /// returns null when parsing fails or when the XPath node is missing or is not an element.
        /// </summary>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            XmlDocument pXmlDoc;
            XmlElement RetVal = null;
            TraceMe.Entry((uint)TraceLevel.FUNCTION, "DravoViaUI::GetXMLElement");

            try
            {
                pXmlDoc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced in the text are not
                // fetched while it is parsed.
                pXmlDoc.XmlResolver = null;

                pXmlDoc.LoadXml(HelpXMLPath);
                if (pXmlDoc != null)
                {
                    RetVal = pXmlDoc.SelectSingleNode(xPath) as XmlElement;
                }
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.ERROR, "Exception:" + "DravoViaUI::GetXMLElement", err.Message);
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.FUNCTION, "Exit" + ":DravoViaUI::GetXMLElement");
            }
            return RetVal;
        }

        /// <summary>
        /// Never blocks a context switch: it always reports ready, gives an empty reason and
        /// returns true.
        /// </summary>
        bool ITallalorVoyContext.ReadyToSwitch(ITallalorVoyContextInfo pNextContextInfo, out bool ready, out string reason)
        {
            ready = true;
            reason = string.Empty;

            TraceMe.Entry((uint)TraceLevel.ERROR, "DravoViaUI::ReadyToSwitch()");

            TraceMe.Exit((uint)TraceLevel.ERROR, "DravoViaUI::ReadyToSwitch()");

            return true;
        }

        /// <summary>
        /// Delegates to ApplyContext and traces the full exception text before rethrowing it.
        /// </summary>
        void ITallalorVoyContext.SetContext(ITallalorVoyContextInfo contextInfo)
        {
            string svrFunc = "DravoViaUI::SetContext";
            TraceMe.Entry((uint)TraceLevel.ERROR, svrFunc);

            try
            {
                ApplyContext(contextInfo);
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.ERROR, svrFunc, "Exception:- " + err.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.ERROR, svrFunc);
            }
        }

        private void ApplyContext(ITallalorVoyContextInfo contextInfo)
        {
            try
            {
                TraceMe.Entry((uint)TraceLevel.INFORMATION, "DravoViaUI::ApplyContext()");

                // A null context is rejected with a user message and a fixed error code instead of
                // leaving the previous permission in place.
                if (contextInfo == null)
                {
                    ITallalorVoyUserMessage userMessage = new TallalorVoyUserMessage(UserMessageType.Error, Resource.IDS_NULL_CONTEXT_OBJECT);
                    throw new TallalorVoyException(userMessage, unchecked((int)0x80040FA1));
                }

                // Permission is read again on every context. Editing is switched on when the action
                // is allowed and switched off again when a later context lacks it.
                if (contextInfo.IsAllowedAction("MethodPane.EnablePropertiesUI"))
                {
                    // The flag is set before the call because NotifyRunState and SetMethodType
                    // read it later to decide whether editing may be enabled.
                    m_bEnableMethodPropertyTab = true;
                    EnableMethodPropertyTab(true);
                }
                else
                {
                    m_bEnableMethodPropertyTab = false;
                    EnableMethodPropertyTab(false);
                }
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((uint)TraceLevel.INFORMATION, "", "Exception:-" + err.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TraceLevel.INFORMATION, "AcqMethodPane::ApplyContext()");
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base class release
        /// the control and its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the group box and its children, takes text and layout from the control's resource
        /// file, makes the path, runtime and script boxes read-only and out of the tab order, and
        /// wires the TextChanged and Click handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DravoViaUI));
            this.gpbMethod = new GroupBox();
            this.lblEstRunTime = new Label();
            this.txtEstSampleRuntime = new TextBox();
            this.lblDescription = new Label();
            this.lblPostRunScript = new Label();
            this.lblPreRunScript = new Label();
            this.txtDescription = new TextBox();
            this.btnPostRunScript = new Button();
            this.btnPreRunScript = new Button();
            this.txtPostRunScript = new TextBox();
            this.txtPreRunScript = new TextBox();
            this.lblPath = new Label();
            this.txtMethodPath = new TextBox();
            this.gpbMethod.SuspendLayout();
            this.SuspendLayout();
            //
            // gpbMethod
            //
            this.gpbMethod.Controls.Add(this.lblEstRunTime);
            this.gpbMethod.Controls.Add(this.txtEstSampleRuntime);
            this.gpbMethod.Controls.Add(this.lblDescription);
            this.gpbMethod.Controls.Add(this.lblPostRunScript);
            this.gpbMethod.Controls.Add(this.lblPreRunScript);
            this.gpbMethod.Controls.Add(this.txtDescription);
            this.gpbMethod.Controls.Add(this.btnPostRunScript);
            this.gpbMethod.Controls.Add(this.btnPreRunScript);
            this.gpbMethod.Controls.Add(this.txtPostRunScript);
            this.gpbMethod.Controls.Add(this.txtPreRunScript);
            this.gpbMethod.Controls.Add(this.lblPath);
            this.gpbMethod.Controls.Add(this.txtMethodPath);
            this.gpbMethod.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.gpbMethod, "gpbMethod");
            this.gpbMethod.Name = "gpbMethod";
            this.gpbMethod.TabStop = false;
            //
            // lblEstRunTime
            //
            resources.ApplyResources(this.lblEstRunTime, "lblEstRunTime");
            this.lblEstRunTime.FlatStyle = FlatStyle.System;
            this.lblEstRunTime.Name = "lblEstRunTime";
            //
            // txtEstSampleRuntime
            //
            this.txtEstSampleRuntime.BackColor = SystemColors.Control;
            resources.ApplyResources(this.txtEstSampleRuntime, "txtEstSampleRuntime");
            this.txtEstSampleRuntime.Name = "txtEstSampleRuntime";
            this.txtEstSampleRuntime.ReadOnly = true;
            this.txtEstSampleRuntime.TabStop = false;
            //
            // lblDescription
            //
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.FlatStyle = FlatStyle.System;
            this.lblDescription.Name = "lblDescription";
            //
            // lblPostRunScript
            //
            resources.ApplyResources(this.lblPostRunScript, "lblPostRunScript");
            this.lblPostRunScript.FlatStyle = FlatStyle.System;
            this.lblPostRunScript.Name = "lblPostRunScript";
            //
            // lblPreRunScript
            //
            resources.ApplyResources(this.lblPreRunScript, "lblPreRunScript");
            this.lblPreRunScript.FlatStyle = FlatStyle.System;
            this.lblPreRunScript.Name = "lblPreRunScript";
            //
            // txtDescription
            //
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.TextChanged += new EventHandler(this.txtDescription_TextChanged);
            //
            // btnPostRunScript
            //
            resources.ApplyResources(this.btnPostRunScript, "btnPostRunScript");
            this.btnPostRunScript.Name = "btnPostRunScript";
            this.btnPostRunScript.UseVisualStyleBackColor = true;
            this.btnPostRunScript.Click += new EventHandler(this.btnPostRunScript_Click);
            //
            // btnPreRunScript
            //
            resources.ApplyResources(this.btnPreRunScript, "btnPreRunScript");
            this.btnPreRunScript.Name = "btnPreRunScript";
            this.btnPreRunScript.UseVisualStyleBackColor = true;
            this.btnPreRunScript.Click += new EventHandler(this.btnPreRunScript_Click);
            //
            // txtPostRunScript
            //
            this.txtPostRunScript.BackColor = SystemColors.Control;
            resources.ApplyResources(this.txtPostRunScript, "txtPostRunScript");
            this.txtPostRunScript.Name = "txtPostRunScript";
            this.txtPostRunScript.ReadOnly = true;
            this.txtPostRunScript.TabStop = false;
            this.txtPostRunScript.TextChanged += new EventHandler(this.txtPostRunScript_TextChanged);
            //
            // txtPreRunScript
            //
            this.txtPreRunScript.BackColor = SystemColors.Control;
            resources.ApplyResources(this.txtPreRunScript, "txtPreRunScript");
            this.txtPreRunScript.Name = "txtPreRunScript";
            this.txtPreRunScript.ReadOnly = true;
            this.txtPreRunScript.TabStop = false;
            this.txtPreRunScript.TextChanged += new EventHandler(this.txtPreRunScript_TextChanged);
            //
            // lblPath
            //
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.FlatStyle = FlatStyle.System;
            this.lblPath.Name = "lblPath";
            //
            // txtMethodPath
            //
            this.txtMethodPath.BackColor = SystemColors.Control;
            resources.ApplyResources(this.txtMethodPath, "txtMethodPath");
            this.txtMethodPath.Name = "txtMethodPath";
            this.txtMethodPath.ReadOnly = true;
            this.txtMethodPath.TabStop = false;
            //
            // DravoViaUI
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gpbMethod);
            this.Name = "DravoViaUI";
            this.gpbMethod.ResumeLayout(false);
            this.gpbMethod.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region class members

        /// <summary>
        /// Three independent dirty flags: general, apply and save; edits raise all three together,
        /// but the host clears them separately.
        /// </summary>
        private bool m_bIsDirty;
        private bool m_bIsApplyDirty;
        private bool m_bIsSaveDirty;
        /// <summary>
        /// Holds the last run state passed to NotifyRunState; Init and the constructor reset it to
        /// false.
        /// </summary>
        private bool m_bIsRunning;

        /// <summary>
        /// Holds the permission last read by ApplyContext and decides whether run-state and
        /// method-type changes may re-enable editing.
        /// </summary>
        private bool m_bEnableMethodPropertyTab;

        /// <summary>
        /// The single model behind the pane; SetMethodInfoEx replaces it with a clone, while
        /// SetMethodInfo writes into the existing object.
        /// </summary>
        private IDravoVia m_dravoVia;

        private EnumMethodType m_methodType;

        /// <summary>
        /// Created in the constructor with the update error scheme; no other member shown here
        /// reads it.
        /// </summary>
        private ITallalorVoyErrorProvider m_errorProvider;
        private TallalorVoySystemHelper m_SystemHelper;

        private IContainer components;
        private GroupBox gpbMethod;
        private TextBox txtPreRunScript;
        private Label lblPath;
        private TextBox txtMethodPath;
        private Button btnPostRunScript;
        private Button btnPreRunScript;
        private TextBox txtPostRunScript;
        private Label lblPreRunScript;
        private TextBox txtDescription;
        private Label lblPostRunScript;
        private Label lblDescription;
        private Label lblEstRunTime;
        private TextBox txtEstSampleRuntime;

        /// <summary>
        /// Maps each control to its help topic id; it is static, so all instances of this pane
        /// share one map.
        /// </summary>
        private static Dictionary<Control, String> helpIDMappings = new Dictionary<Control, String>();

        /// <summary>
        /// Delegate used to post UpdatePropertiesUI back to the UI thread through BeginInvoke.
        /// </summary>
        private delegate void OnUpdatePropertiesUI();

        #endregion

    }
}
