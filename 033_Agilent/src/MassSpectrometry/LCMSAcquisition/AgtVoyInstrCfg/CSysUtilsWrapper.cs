/*
 * Forwards device-driver, instrument and installation queries to one COM utility object and wraps
 * each call in entry and exit tracing. Most methods catch failures and turn them into an empty
 * string, false, null or an error-message out parameter, so callers must check those values rather
 * than expect exceptions. VoySaveIMO is the only method that rethrows. For the TOF_DD and QTOF_DD
 * types the driver object is created directly by COM ProgID through COMCreateObject instead of
 * through the utility object.
 */
using System;
using AGTPICSYSSERVICESLib;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg
{
    /// <summary>
    /// This wrapper class will prevent dependency of Voy Instr cfg on Voy system helper dll.
    /// </summary>
    class CSysUtilsWrapper
    {
        const string INSTR_CONFIG_TRACEKEY = "InstrCfg";
        /// <summary>
        /// Created together with the wrapper and shared by every delegating method, so each wrapper
        /// instance owns its own utility object.
        /// </summary>
        private UtilityClass m_objSysUtils = new UtilityClass();
        public CSysUtilsWrapper()
        {
            TraceMe.TR_SET_MODULE(INSTR_CONFIG_TRACEKEY);
        }

 
        /// <summary>
        /// Both out parameters are assigned on every path, as C# requires. ExceptionStr starts
        /// empty, and on failure it holds the exception message while pDeviceDriverIMO is set to
        /// null. The two TOF types share one ProgID, and every other type_id is resolved by the
        /// utility object.
        /// </summary>
        public void VoyGetDeviceDriverIMO(string instrName, int type_id, string objID, IMO_ACCESS_MODE_ENUM mode, out string ExceptionStr, out object pDeviceDriverIMO)
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::VoyGetDeviceDriverIMO");
            try
            {
                ExceptionStr = "";

                if (type_id == imo_type_id.TOF_DD)
                {
                    // COMCreateObject returns null without throwing when the ProgID is not
                    // registered. ExceptionStr can therefore be empty while pDeviceDriverIMO is
                    // null, so callers need to test the object as well.
                    pDeviceDriverIMO = COMCreateObject("Agtqtofdrv.AgtQTofDrv");
                }
                else if (type_id == imo_type_id.QTOF_DD)
                {
                    pDeviceDriverIMO = COMCreateObject("Agtqtofdrv.AgtQTofDrv");
                }
                else
                {
                m_objSysUtils.VoyGetDeviceDriverIMO(instrName, type_id,
                                                     objID, mode,
                                                     out pDeviceDriverIMO);
                }

            }
            catch (Exception ex)
            {
                pDeviceDriverIMO = null;
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Exception:- " + ex.Message);
                ExceptionStr = ex.Message;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::VoyGetDeviceDriverIMO");
            }
        }

        /// <summary>
        /// A null pIMO is skipped. Any failure in the release is traced and swallowed, so callers
        /// get no sign that it failed.
        /// </summary>
        public void ReleaseIMO(Object pIMO)
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::ReleaseIMO");
            try
            {
                if (pIMO != null)
                {
                    m_objSysUtils.ReleaseIMO(pIMO);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Exception:- " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::ReleaseIMO");
            }
        }

        /// <summary>
        /// Saves under an empty name. Failures are traced and rethrown to the caller.
        /// </summary>
        public void VoySaveIMO(Object pIMO)
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::VoySaveIMO");
            try
            {
                // A null pIMO makes this a no-op that reports no error.
                if (pIMO != null)
                {
                    m_objSysUtils.VoySaveDeviceDriverIMO("", pIMO);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "CSysUtilsWrapper::VoySaveIMO Exception:- " + ex.Message);
                // The bare throw passes the original exception on with its stack trace intact.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::VoySaveIMO");
            }
        }

        /// <summary>
        /// On failure pInstrIMO is null and ExceptionStr carries the message, so no exception
        /// leaves this method.
        /// </summary>
        public void GetInstrIMO(string instrName, IMO_ACCESS_MODE_ENUM mode, out string ExceptionStr, out Object pInstrIMO)
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::GetInstrIMO");

            try
            {
                ExceptionStr = "";
                m_objSysUtils.GetInstrIMO(instrName, mode, out pInstrIMO);
            }
            catch (Exception ex)
            {
                pInstrIMO = null;
                ExceptionStr = ex.Message;
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "CSysUtilsWrapper::GetInstrIMO");
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::GetInstrIMO");
            }
        }

        /// <summary>
        /// This getter and the ones that follow return "" (false for IsComplianceOn) on any
        /// failure, so an empty result cannot be told apart from a failed call.
        /// </summary>
        public string GetPicardCustomerHome()
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::GetPicardCustomerHome");
            try
            {
                return m_objSysUtils.GetPicardCustomerHome();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Exception:- " + ex.Message);
                return "";
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::GetPicardCustomerHome");
            }
        }

        public string GetPicardHelpFile()
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::GetPicardHelpFile");
            try
            {
                return m_objSysUtils.GetPicardHelpFile();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Exception:- " + ex.Message);
                return "";
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::GetPicardHelpFile");
            }
        }

        public string GetPicardHome()
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::GetPicardHome");
            try
            {
                return m_objSysUtils.GetPicardHome();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Exception:- " + ex.Message);
                return "";
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::GetPicardHelpFile");
            }
        }

        public bool IsComplianceOn()
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::IsComplianceOn");
            try
            {
                return m_objSysUtils.IsComplianceOn();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Exception:- " + ex.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::IsComplianceOn");
            }

        }

        /// <summary>
        /// Type.GetTypeFromProgID returns null for an unregistered ProgID, and this method turns
        /// that into a null result. Exceptions from Activator.CreateInstance are not caught here.
        /// They pass to the caller's catch block after the exit trace has already been written.
        /// </summary>
        private object COMCreateObject(string sProgID)
        {
            TraceMe.Entry(1, "CSysUtilsWrapper::IsComplianceOn");
            // Create an instance of the object referenced by the
            // specified ProgID and return it.  If there is an error,
            // just return NULL.

            // First, retrieve the Type instance referring to the
            // specified ProgID.
            Type objType = Type.GetTypeFromProgID(sProgID);
            if (objType != null)
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "GetTypeFromProgID(...) Success");
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::IsComplianceOn");
                // Create an instance of the object and return it
                // if it succeeded.
                return
                Activator.CreateInstance(objType);
            }
            else
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "GetTypeFromProgID(...) Failed");
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CSysUtilsWrapper::IsComplianceOn");
                // Could not instantiate the type, so just return
                // a NULL object.
                return
                null;
            }
        }
    }
}
