/*
 * Keeps one process-wide instance that starts the acquisition, worklist and study engines through
 * the launcher, then obtains and initializes the worklist data manager from the worklist engine.
 * Both steps run in the private constructor, called by the static field initializer. Callers reach
 * the engines only through GetEngineManager and the getters, which return null for any engine the
 * launcher did not supply as the expected type. GetInstrumentModel reads the configured modules
 * from the default instrument configuration on each call.
 */
using System;
using System.Runtime.InteropServices;
using AGTPICWORKLISTLib;
using AgtVoyEngLauncherLib;
using TelriVio;
using AgtStudyEng = TelriVio.TallalorStudyEng;
using AgtVoyWklsEngLib;
using AgtVoyAcgEngLib;

using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace WinFormGrid
{
    internal class VoyEngineManager
    {
        /// <summary>
        /// Created by the static initializer, which runs the constructor. An exception there
        /// surfaces as a TypeInitializationException on first use of the class, and every later use
        /// fails the same way.
        /// </summary>
        private static readonly VoyEngineManager _instance = new VoyEngineManager();
        private AgtVoyWklsEng m_WklsEng = null;
        private AgtStudyEng m_studyEng = null;
        private AgtVoyAcqEng m_AcqEng = null;
        private AgtPicWklDataManager m_WDM = null;

            /// <summary>
            /// The order matters: the data manager comes from the worklist engine, so LaunchEngines
            /// must run first. If no worklist engine was obtained, SetWorklistWDM does nothing and
            /// GetWkWDM returns null.
            /// </summary>
            private VoyEngineManager()
            {
                LaunchEngines();
                SetWorklistWDM();
            }

        private void LaunchEngines()
        {
            try
            {
                TraceMe.Entry(7, "VoyEngineManager::LaunchEngines");

                AgtVoyEngLauncherLib.IAgtVoyEngLauncher pLauncher = null;             
                pLauncher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
                pLauncher.StartupEngines();

                object pEngObject = null;
                // The same pEngObject variable is passed by ref for all three engines. Each 'as'
                // cast yields null when the returned object is not of the expected type.
                pLauncher.GetEngine("AcqEng", ref pEngObject);
                m_AcqEng = pEngObject as AgtVoyAcqEng;

                pLauncher.GetEngine("WklsEng", ref pEngObject);
                m_WklsEng = pEngObject as AgtVoyWklsEng;

                pLauncher.GetEngine("StudyEng", ref pEngObject);
                m_studyEng = pEngObject as AgtStudyEng;

                // The launcher may be a plain managed object (as its stand-in is), which has no COM reference to release.
                if (pLauncher != null && Marshal.IsComObject(pLauncher))
                {
                    Marshal.ReleaseComObject(pLauncher);
                    pLauncher = null;
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception whose message is "LaunchEngines: "
                // followed by the original message.
                throw new Exception("LaunchEngines: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(7, "VoyEngineManager::LaunchEngines");
            }
        }

        private void SetWorklistWDM()
        {
            if (m_WklsEng!= null)
            {
                TraceMe.Entry(7, "VoyEngineManager::SetWorklistWDM");
                try
                {
                    // If the returned object is not the expected data manager type, m_WDM is null
                    // and Initialize throws; that exception is rethrown with the SetWorklistWDM
                    // prefix.
                    m_WDM = m_WklsEng.GetWorklistDataManager() as AGTPICWORKLISTLib.AgtPicWklDataManager;
                    m_WDM.Initialize();
                }
                catch (Exception e)
                {
                    throw new Exception("SetWorklistWDM: "+e.Message);
                }                
                TraceMe.Exit(7, "VoyEngineManager::SetWorklistWDM");
            }
        }

        public static VoyEngineManager GetEngineManager()
        {
            return _instance;
        }

        public AgtVoyWklsEng GetVoyWKEngine()
        {
            return m_WklsEng;
        }

        public AgtStudyEng GetStudyEngine()
        {
            return m_studyEng;
        }
        public AgtVoyAcqEng GetVoyAcqEngine()
        {
            return m_AcqEng;
        }
               

        public AgtPicWklDataManager GetWkWDM()
        {
            return m_WDM;
        }

        /// <summary>
        /// Returns the model number of the first configured module whose DevName is exactly "MSQQQ"
        /// and whose model number is not empty. It returns an empty string when no module matches
        /// or the acquisition engine is absent.
        /// </summary>
        public string GetInstrumentModel()
        {
            string sModel = string.Empty;
            if (m_AcqEng != null)
            {
                TraceMe.Entry(7, "VoyEngineManager::GetInstrumentModel");

                Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.IFensaVanRW _pInstrConfig = null;
                _pInstrConfig = new Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.FensaVanRW(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetDefaultInstrConfigXml());
                IVoyModule[] modules = _pInstrConfig.GetConfiguredModule();
                for (int i = 0; i < modules.Length; i++)
                {
                    if (modules[i].DevName.Equals("MSQQQ") && !string.IsNullOrEmpty(modules[i].ModelNumber))
                    {
                        sModel = modules[i].ModelNumber;
                        break;
                    }
                }
                
                TraceMe.Exit(7, "VoyEngineManager::GetInstrumentModel");
            }
            return sModel; 
        }
    }
}
