/*
 * Wraps the compliance and security COM services for the study submitter. Init reads whether
 * compliance is on, and that flag then gates every other call. With compliance off, Login, Logout
 * and LockApplication return true without touching security, and the getters hand back nulls. With
 * compliance on, Login creates the security object and receives the compliance object through a
 * ref argument. Privilege queries and GetComplianceObjects depend on that login having succeeded.
 */
using System;
using Agilent.MSAcquisition.Compliance;
using IAgtSecurity = Agilent.MSAcquisition.Compliance.ITallalorSecurity;
using IAgtCompliance = Agilent.MSAcquisition.Compliance.ITallalorCompliance;
using CAgtSecurity = Agilent.MSAcquisition.Compliance.CTallalorSecurity;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySubmitter
{
    public class AgtCompliance
    {
        #region Members

        IAgtSecurity m_objSecurity = null;
        IAgtCompliance m_objCompliance = null;
        /// <summary>
        /// Stays false until Init succeeds, so members called before Init all behave as if
        /// compliance were off.
        /// </summary>
        private bool m_IsComplianceOn = false;
        #endregion

        #region Construction and Destruction
        public AgtCompliance()
        {
            m_objSecurity = null;
            m_objCompliance = null;
            m_IsComplianceOn = false;
        }

        ~AgtCompliance()
        {
        }
        #endregion      
    
        #region Method
        /// <summary>
        /// This function is used to check if compliance is on or off.
        /// </summary>
        public void Init()
        {
            try
            {
                // Asks the system services COM utility for the current compliance setting. Any
                // failure is wrapped in a new Exception that keeps the original as its inner
                // exception.
                AGTPICSYSSERVICESLib.IUtility objUtility = new AGTPICSYSSERVICESLib.UtilityClass();
                m_IsComplianceOn = objUtility.IsComplianceOn();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to initialize compliance object. Error occured while checking if compliance is on/off.", ex);
            }
        }

        /// <summary>
        /// This method is to check if there is the compliance, Used to enable and disable create new or edit link.
        /// When compliance off the Study Submitter normal utility.
        /// </summary>
        public bool IsComplianceOn()
        {
            try
            {
                return m_IsComplianceOn;
            }
            catch
            {
                throw;
            }
        }

        public bool Login()
        {
            try
            {
                if (false == m_IsComplianceOn)
                {
                    return true;
                }
                // A new security object is created on each Login call, replacing any held from an
                // earlier call.
                m_objSecurity = new CAgtSecurity();
                // On success the call fills m_objCompliance through the ref argument. A true
                // result with no compliance object is turned into a NullReferenceException, so
                // callers can rely on a non-null compliance object whenever Login returns true.
                bool rt = m_objSecurity.Login("StudySystem",
                    ref m_objCompliance);
                if (true == rt)
                {
                    if(null == m_objCompliance)
                    {
                        throw new NullReferenceException("Login returned NULL Compliance object.");
                    }
                }
                return rt;
            }
            catch
            {
                throw;
            }
        }

        public bool Logout()
        {
            bool rt = true;
            try
            {
                if (false == m_IsComplianceOn)
                {
                    return rt;
                }
                // Without a prior Login the security object is null and logout reports success.
                if (null != m_objSecurity)
                {
                    rt = m_objSecurity.Logout();
                }
            }
            catch
            {
                throw;
            }
            return rt;
        }

        public bool LockApplication()
        {
            bool rt = true;
            try
            {
                if (false == m_IsComplianceOn)
                {
                    return rt;
                }
                if (null != m_objSecurity)
                {
                    rt = m_objSecurity.LockApplication();
                }
            }
            catch
            {
                throw;
            }
            return rt;
        }

        public void GetPrivilegesForUser(ref string[] privileges, ref bool[] assignedPrivilegs)
        {
            if (false == m_IsComplianceOn)
            {
                privileges = null;
                assignedPrivilegs = null;
                return;
            }
            // Precondition: Login must have returned true first, since m_objCompliance is only
            // assigned there. Both arrays are handed to the compliance service by ref.
            m_objCompliance.HasPrivileges(ref privileges, ref assignedPrivilegs);
        }

        public void GetComplianceObjects(
            out IAgtCompliance complianceObj,
            out IAgtSecurity securityObj)
        {
            // Both outputs start as null, so callers see nulls whenever compliance is off.
            complianceObj = null;
            securityObj = null;

            if (false == m_IsComplianceOn)
            {
                return;
            }
            complianceObj = m_objCompliance;
            securityObj = m_objSecurity;
        }
        #endregion
    }
}
