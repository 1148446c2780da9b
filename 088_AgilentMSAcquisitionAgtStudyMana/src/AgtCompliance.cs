/*
 * Wraps the security and compliance objects that put the study manager behind a user login. Init
 * must run first: it asks the system utility whether compliance is on and caches the answer, and
 * every later call branches on that flag. Login then creates the security object and gets the
 * compliance object back through a ref argument. GetPrivilegesForUser and GetLoggedInUserName read
 * from that compliance object, so they depend on a successful Login. With compliance off, Login
 * reports success without creating either object.
 */
using System;
using Agilent.MSAcquisition.Compliance;
using IAgtSecurity = Agilent.MSAcquisition.Compliance.ITallalorSecurity;
using IAgtCompliance = Agilent.MSAcquisition.Compliance.ITallalorCompliance;
using CAgtSecurity = Agilent.MSAcquisition.Compliance.CTallalorSecurity;
using Agilent.MSAcquisition.AgtStudyManager.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MSAcquisition.AgtStudyManager
{
    /// <summary>
    /// Encapsulates all compliance functionality
    /// </summary>
    class AgtCompliance
    {
        // Members
        private IAgtSecurity       m_objSecurity;
        /// <summary>
        /// Filled only by a successful Login with compliance on and null otherwise;
        /// GetLoggedInUserName and the compliance branch of GetPrivilegesForUser both dereference
        /// it.
        /// </summary>
        private IAgtCompliance     m_objComplinace;
        /// <summary>
        /// Cached by Init and read by every other method; it stays false until Init succeeds, so
        /// calls made before Init behave as if compliance were off.
        /// </summary>
        private bool               m_IsComplianceOn; 

        /// <summary>
        /// Return the Compliance object
        /// </summary>
        public IAgtCompliance ComplianceObject
        {
            get { return m_objComplinace; } 
        }

        /// <summary>
        /// Return the Security object
        /// </summary>
        public IAgtSecurity SecurityObject
        {
            get { return m_objSecurity; }
        }
         

        
        //*****************************************************
        //*  Constructor
        //*****************************************************
        public AgtCompliance()
        {
            // Setup tracing
            TraceMe.TR_SET_MODULE("StudyMgr");

            TraceMe.Entry((int)TraceLevel.Func, "AgtCompliance::AgtCompliance()");

            try
            {
                m_objSecurity    = null;
                m_objComplinace  = null;
                m_IsComplianceOn = false;
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint((int)TraceLevel.Func, "", "Exception: " + exc.Message);
            }
            finally
            {
                TraceMe.Exit((int)TraceLevel.Func, "AgtCompliance::AgtCompliance()");
            }
        }


        //*****************************************************
        //* Initialize()
        //*****************************************************
        public void Init()
        {
            TraceMe.Entry((int)TraceLevel.Func, "AgtCompliance::Init()");

            try
            {
                AGTPICSYSSERVICESLib.IUtility objUtil = new AGTPICSYSSERVICESLib.UtilityClass();
                if (objUtil == null)
                { 
                    throw new System.ArgumentNullException(AgtStudyManager.Properties.Resources.IDS_ERR_SYSSERVICES_INSTANCE_CREATION_FAILED);
                }

                m_IsComplianceOn = objUtil.IsComplianceOn();
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint((int)TraceLevel.Func, "", "Exception: " + exc.Message);
                // Any Init failure is wrapped in the resource init-failed message, with the
                // original kept as the inner exception, so callers see one exception shape for
                // every Init error.
                throw new System.Exception(AgtStudyManager.Properties.Resources.IDS_INIT_FAILED, exc);
            }
            finally
            {
                TraceMe.Exit((int)TraceLevel.Func, "AgtCompliance::Init()");
            }
        }



        /// <summary>
        /// Determines if compliance is activated or not
        /// </summary>
        public bool IsComplianceOn()
        {
            TraceMe.Entry((int)TraceLevel.Func, "AgtCompliance::IsComplianceOn()");

            try
            {
                return m_IsComplianceOn;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevel.Func, "AgtCompliance::IsComplianceOn()");
            }
        }


        //*****************************************************
        //*  Login() - 
        //*****************************************************
        public bool Login()
        {
            TraceMe.Entry((int)TraceLevel.Func, "AgtCompliance::Login()");

            try
            {
                // With compliance off no login is required, so the caller is told login succeeded
                // and neither the security nor the compliance object is created.
                if (!m_IsComplianceOn)
                {
                    return true;
                }

                m_objSecurity = new CAgtSecurity();

                if( m_objSecurity == null)
                {
                    return false;
                }

                // The fixed name identifies this application to the security layer; on success the
                // call fills m_objComplinace through the ref argument.
                bool bLoggedIn = m_objSecurity.Login("StudySystem", ref m_objComplinace);
                // A reported success without a compliance object would leave the privilege and
                // user-name calls nothing to query, so it becomes an exception instead of a true
                // result.
                if (bLoggedIn && m_objComplinace == null)
                { 
                    throw new ArgumentNullException(AgtStudyManager.Properties.Resources.IDS_NULL_COMPLIANCE_FROM_LOGIN);
                }

                return bLoggedIn;
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint((int)TraceLevel.Func, "", "Exception: " + exc.Message);
                // This will preserve the original call stack when the catch-handler throws the exception up the stack
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevel.Func, "AgtCompliance::Login()");
            }
        }

 

        /// <summary>
        /// Validate the application lock
        /// </summary>
        public bool LockApplication()
        {
            TraceMe.Entry((int)TraceLevel.Func, "AgtCompliance::LockApplication()");

            bool lockApplication = true;
            try
            {
                if (!m_IsComplianceOn)
                {
                    lockApplication = false;
                }

                if (m_objSecurity != null) {
                    // The security object decides the lock. Without one the result is false, and
                    // that is always the case when Login has not run with compliance on.
                    lockApplication = m_objSecurity.LockApplication();
                } 
                else {
                    lockApplication = false;
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint((int)TraceLevel.Func, "", "Exception: " + exc.Message);
                // This will preserve the original call stack when the catch-handler throws the exception up the stack
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevel.Func, "AgtCompliance::LockApplication()");
            }

            return lockApplication;
        }


        //*****************************************************
        //*  GetPrivilegesForUser() - 
        //*****************************************************
        public void GetPrivilegesForUser(ref string[] privileges, ref bool[] assignedPrivilegs)
        {
            TraceMe.Entry((int)TraceLevel.Func, "AgtCompliance::GetPrivilegesForUser()");
            try
            {

                // With compliance off both arrays come back null; AgtPrivilege.Init treats null as
                // an error, so privilege lists can only be built with compliance on.
                if (!m_IsComplianceOn)
                {
                    privileges = null;
                    assignedPrivilegs = null;
                }
                else
                {
                    // Fills both arrays through ref; callers pair them by index, so each name has
                    // its assigned flag at the same position.
                    m_objComplinace.HasPrivileges(ref privileges, ref assignedPrivilegs);
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint((int)TraceLevel.Func, "", "Exception: " + exc.Message);
                // The outputs are nulled before rethrowing, so a caller that catches the exception
                // sees null rather than whatever the call left in them.
                privileges = null;
                assignedPrivilegs = null;
                // This will preserve the original call stack when the catch-handler throws the exception up the stack
                throw;  
            }
            finally
            {
                TraceMe.Exit((int)TraceLevel.Func, "AgtCompliance::GetPrivilegesForUser()");
            }
        }

 
        /// <summary>
        /// Get currently logged in user name
        /// </summary>
        public string GetLoggedInUserName()
        {
            TraceMe.Entry((int)TraceLevel.Func, "AgtCompliance::GetLoggedInUserName()");
            try
            {
                // Needs a prior successful Login with compliance on; otherwise the compliance
                // object is null and this throws NullReferenceException.
                return m_objComplinace.GetUserName();
            }
            finally
            {
                TraceMe.Exit((int)TraceLevel.Func, "AgtCompliance::GetLoggedInUserName()");
            }
        }
    }
}
