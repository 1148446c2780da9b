/*
 * Finds the available contexts from contexts.xml files under the acquisition home, chooses the
 * current one, and lists the layout files stored for a context. Init only stores the application
 * id and compliance handler and creates helpers. LoadContextInformation must run next to fill
 * ContextInfo, DefaultContextId and CurrentContext, which ConsoleSettingsManager.Init then reads.
 * CurrentContext, PreviousContext and CurrentContextLayout are plain settable state updated by
 * other code. GetLayoutFiles reads the disk on each call and keeps nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes
{
    internal class ContextManager
    {
        #region Member Variables

        #region Member Vars Set in AgtAcqNG Registry

        private string m_applicationId;
        private AgtVoySystemHelper m_systemHelper;
        private ContextInfoProvider m_contextInfoProvider;
        private ComplianceHandler m_complianceHandler;
        private IAgtVoyContextInfo[] m_contextInfo;

        /// <summary>
        /// Path of the technique-specific contexts file. It is set only when a technique name is
        /// returned and that file exists.
        /// </summary>
        private string m_msContextFile;
        private string m_coreContextFile;

        private string m_defaultContextId;
        /// <summary>
        /// Set by ConsoleSettingsManager.Init from its per-context layout map.
        /// </summary>
        private string m_currentContextLayout;

        private IAgtVoyContextInfo m_currentContext;
        private IAgtVoyContextInfo m_prevContext = null;

        private bool m_contextSupported;

        #endregion


        #endregion

        #region Callback Handlers

        #endregion

        #region Properties
        
        internal string CurrentContextLayout
        {
            get { return m_currentContextLayout; }
            set { m_currentContextLayout = value; }
        }

        internal IAgtVoyContextInfo CurrentContext
        {
            get { return m_currentContext; }
            set { m_currentContext = value; }
        }

        internal string DefaultContextId
        {
            get { return m_defaultContextId; }
        }

        internal IAgtVoyContextInfo[] ContextInfo
        {
            get { return m_contextInfo; }
        }

        public IAgtVoyContextInfo PreviousContext
        {
            get { return m_prevContext; }
            set { m_prevContext = value; }
        }  
        #endregion

        #region Methods

        #region Public
        /// <summary>
        /// Does no file work; ContextInfo and CurrentContext stay null until LoadContextInformation
        /// runs.
        /// </summary>
        internal void Init(string applicationId, ComplianceHandler complianceHandler)
        {
            string sFcnName = "ContextManager::Init";
            TraceMe.Entry(1, sFcnName); 

            try
            {
                m_applicationId = applicationId;
                m_complianceHandler = complianceHandler;
                m_systemHelper = new AgtVoySystemHelper();
                m_contextInfoProvider = new ContextInfoProvider();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(7, sFcnName, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(7, sFcnName);
            }
        }

        internal void LoadContextInformation()
        {
            string sFcnName = "ContextManager::LoadContextInformation";
            TraceMe.Entry(1, sFcnName); 

            try
            {
                string acqHome = m_systemHelper.GetAcqHome();
                // Context files live under AcqHome\Configuration\System, for example in its Core
                // and technique subfolders.
                string sysContextFolder = Path.Combine(acqHome, "Configuration\\System");

                string techFolder = m_systemHelper.GetMSTechnique();

                // The null-coalesce keeps Path.Combine from failing when no technique is returned.
                string contextFile = Path.Combine(sysContextFolder, Path.Combine(techFolder ?? string.Empty, "contexts.xml"));
                if (!string.IsNullOrEmpty(techFolder) && File.Exists(contextFile))
                {
                    m_msContextFile = contextFile;
                }
                contextFile = Path.Combine(sysContextFolder, Path.Combine("Core", "contexts.xml"));
                m_coreContextFile = contextFile;
                

                // The core file is always listed first. The technique file follows whenever the
                // technique name is non-empty.
                List<string> contextFiles = new List<string>();
                contextFiles.Add(m_coreContextFile);
                if (!string.IsNullOrEmpty(techFolder))
                    contextFiles.Add(m_msContextFile);

                m_contextInfo = m_contextInfoProvider.GetAvailableContext(contextFiles.ToArray(), m_complianceHandler);
                // DefaultContextID is read after GetAvailableContext, since the provider supplies
                // it alongside the context list.
                m_defaultContextId = m_contextInfoProvider.DefaultContextID;
                
                //Initialize currentContext to default
                m_currentContext = m_contextInfo.FirstOrDefault(s => s.Name == m_defaultContextId);
                // When no context's Name matches the default id, the first context is used. An
                // empty array leaves CurrentContext null.
                if (m_currentContext == null && m_contextInfo.Count() > 0)
                    m_currentContext = m_contextInfo[0];
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(7, sFcnName, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(7, sFcnName);
            }
        }

        /// <summary>
        /// Lists layout names for a context. User files from CustomerHome\Contexts\&lt;context&gt;
        /// come first; system files from AcqHome\Contexts\&lt;context&gt; are added only when
        /// bForLoad is true.
        /// </summary>
        public List<string> GetLayoutFiles(string contextName, bool bForLoad)
        {
            string sFcnName = "ContextManager::GetLayoutFiles";
            TraceMe.Entry(1, sFcnName);

            try
            {
                List<string> fileNames = new List<string>();
                string path = string.Empty;
                
                // sorted by user files first
                path = Path.Combine(m_systemHelper.GetCustomerHome(), Path.Combine("Contexts", contextName));
                if (Directory.Exists(path))
                {
                    foreach (string fileName in Directory.GetFiles(path))
                    {
                        // show only *.lyt
                        if (string.Equals(Path.GetExtension(fileName), ".lyt", StringComparison.OrdinalIgnoreCase))
                        {
                            // Only the bare file name is returned, so the caller must rebuild the
                            // full path from the context folder.
                            fileNames.Add(Path.GetFileName(fileName));
                        }
                    }
                }
                // add default files if loading - also for save lets give an option to user to save with same name as system context files, user will be warned while saving with yes no option.
                if (bForLoad)
                {
                    path = Path.Combine(m_systemHelper.GetAcqHome(), Path.Combine("Contexts", contextName));
                    if (Directory.Exists(path))
                    {
                        foreach (string fileName in Directory.GetFiles(path))
                        {
                            // show only *.lyt
                            if (string.Equals(Path.GetExtension(fileName), ".lyt", StringComparison.OrdinalIgnoreCase))
                            {
                                // System files are marked by inserting "(sys)" before the
                                // extension, so "Default.lyt" becomes "Default(sys).lyt" and stays
                                // distinct from a user file of the same name.
                                fileNames.Add(Path.GetFileNameWithoutExtension(fileName) + "(sys)" + Path.GetExtension(fileName));
                            }
                        }
                    }
                }

                // Missing folders add nothing, so the list may be empty. Within each folder, order
                // follows Directory.GetFiles.
                return fileNames;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(7, sFcnName, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(7, sFcnName);
            }
        }
        #endregion

        #endregion
    }
}
