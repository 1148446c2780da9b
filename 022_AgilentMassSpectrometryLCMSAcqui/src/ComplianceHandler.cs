using System;
using Agilent.MSAcquisition.Compliance;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo.Properties;
using IAgtSecurity = Agilent.MSAcquisition.Compliance.ITallalorSecurity;
using IAgtCompliance = Agilent.MSAcquisition.Compliance.ITallalorCompliance;
using CAgtSecurity = Agilent.MSAcquisition.Compliance.CTallalorSecurity;
using IAgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo
{
    /// <summary>
    /// Compliance Handler class for the acquisition application
    /// </summary>
    [ComVisible(true)]
    [Guid("94253B7F-7D95-48ef-BE82-EBC71AE1B672")]
    public class ComplianceHandler : IAgtCompliance, IAgtSecurity
    {

        /// <summary>
        /// Internal member variable, which refers to the system helper interface
        /// </summary>
        private IAgtVoySystemHelper m_systemHelper;


        /// <summary>
        /// Internal member variable, which refers to the IAgtSecurity interface
        /// </summary>
        private IAgtSecurity m_agtSecurity;

        /// <summary>
        /// Internal member variable, which refers to the IAgtCompliance interface
        /// </summary>
        private IAgtCompliance m_agtCompliance;

        /// <summary>
        /// Internal member variable to Privilege Set
        /// </summary>
        private Privilege m_privilegeSet;


        /// <summary>
        ///  Property to wrap the m_privilegeSet
        /// </summary>
        public Privilege PrivilegeSet
        {
            get
            {
                return m_privilegeSet;
            }
            protected internal set
            {
                m_privilegeSet = value;
            }
        }



        /// <summary>
        /// Default constructor for compliance handler.
        /// </summary>
        public ComplianceHandler()
        {
            // Tracing is opened before the try so that the finally block always has a matching
            // exit, even when the system helper or the security object fails to construct.
            TraceMe.Entry(3, "ComplianceHandler::ComplianceHandler()");
            try
            {
                //The reason to have a helper dll for compliance instancing is,
                //to obtain the exact info whether a compliance assembly is registered on system.
                //Because there is no other way to query the assembly information without instancing an object
                m_systemHelper = new PelriBex.PelriBex();
                // A security object is created only when compliance is on; every later wrapper
                // treats a null security object as "no compliance" and returns false instead of
                // throwing.
                if (IsComplianceOn())
                {
                    m_agtSecurity = new CAgtSecurity();
                }
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(3, "", exp.ToString());
                // The exception is rethrown after tracing, so a failing helper or security object
                // aborts construction rather than leaving a half-built handler.
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ComplianceHandler::ComplianceHandler()");
            }
        }

        /// <summary>
        /// Verifies whether the compliance is on
        /// </summary>
        /// <returns>Compliance is on/Off</returns>
        public bool IsComplianceOn()
        {
            TraceMe.Entry(3, "ComplianceHandler::IsComplianceOn()");
            TraceMe.Exit(3, "ComplianceHandler::IsComplianceOn()");
            // The value is read from the system helper on every call and not cached, so it follows
            // whatever the helper reports at that moment. A null helper here would throw.
            return m_systemHelper.IsComplianceOn();
        }

        /// <summary>
        /// Actual login implementation
        /// </summary>
        ///  <param name="appName">Application Name: Acquisition</param>
        /// <param name="pCompliance">Reference to locially stored compliance object</param>
        /// <returns>True on success, flase on failure</returns>
        public bool Login(string appName, ref IAgtCompliance pCompliance)
        {
            TraceMe.Entry(3, "ComplianceHandler::Login()");
            bool retStatus = true;
            try
            {
                if (m_agtSecurity != null)
                {
                    // The application name is always passed as "Acquisition", whatever appName
                    // holds. The compliance object comes back into the field first and is then
                    // copied to the caller, so this handler and the caller share the same
                    // reference.
                    retStatus = m_agtSecurity.Login("Acquisition", ref m_agtCompliance);
                    pCompliance = m_agtCompliance;
                }
                else
                {
                    // Without compliance, login reports failure and leaves pCompliance unchanged.
                    retStatus = false;
                }
                return retStatus;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(3, "Login()", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ComplianceHandler::Login()");
            }
        }

        /// <summary>
        /// Attempt to login to a Agilent MassHunter Abstraction application
        /// </summary>
        /// <param name="appName">Application Name: Acquisition</param>
        /// <param name="userName">User Name: to log in</param>
        /// <param name="encryptedPassword">Encrypted password of the user</param>
        /// <param name="domainName">Domain Name if any (Can be empty)</param>
        /// <param name="pCompliance">Reference to locially stored compliance object</param>
        /// <param name="errorMessage">Message facilitating customer why login failed</param>
        /// <returns>True on success, false on failure</returns>
        public bool LoginEx(string appName, string userName, string encryptedPassword, string domainName, ref IAgtCompliance pCompliance, out string errorMessage)
        {
            string traceFormat = "ComplianceHandler::LoginEx";

            int traceFlag = 1;
            TraceMe.Entry(traceFlag, traceFormat);
            try
            {
                // An out parameter must be assigned on every path, so it is cleared before
                // anything can throw or return.
                errorMessage = string.Empty;
                bool retStatus = true;
                if (m_agtSecurity != null)
                {
                    // As in Login, appName is ignored and "Acquisition" is sent. The security object
                    // sets errorMessage.
                    retStatus = m_agtSecurity.LoginEx("Acquisition", userName,
                              encryptedPassword, domainName, ref m_agtCompliance, out errorMessage);
                    pCompliance = m_agtCompliance;
                }
                else
                {
                    retStatus = false;
                }
                return retStatus;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(traceFlag, traceFormat, "Exception:- " + exp.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceFlag, traceFormat);
            }
        }

        /// <summary>
        /// Attempt to make user logged out from the system
        /// </summary>
        /// <returns>True on success, false on failure</returns>
        public bool Logout()
        {
            TraceMe.Entry(3, "ComplianceHandler::Logout()");
            bool retStatus = true;
            try
            {
                if (m_agtSecurity != null)
                {
                    // Logout leaves m_agtCompliance set, so GetLoggedInUser and the privilege
                    // checks still use the last compliance object afterwards.
                    retStatus = m_agtSecurity.Logout();
                }
                else
                {
                    retStatus = false;
                }
                return retStatus;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(3, "Logout()", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ComplianceHandler::Logout()");
            }
        }

        /// <summary>
        /// Locks the application from current user, to let other user interact with the application
        /// </summary>
        /// <returns>True on success, flase on failure</returns>
        public bool LockApplication()
        {
            TraceMe.Entry(3, "ComplianceHandler::LockApplication()");
            bool retStatus = true;
            try
            {
                if (m_agtSecurity != null)
                {
                    retStatus = m_agtSecurity.LockApplication();
                }
                else
                {
                    retStatus = false;
                }
                return retStatus;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(3, "LockApplication()", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ComplianceHandler::LockApplication()");
            }
        }

        /// <summary>
        /// Attempt to decrypt the log in password and send back
        /// </summary>
        /// <param name="encryptedPassword">Encrypted password to be decrypted</param>
        /// <returns>Original string on success, empty string on failure</returns>
        public string GetDecryptedPassword(string encryptedPassword)
        {
            string traceFormat = "ComplianceHandler::GetDecryptedPassword";
            int traceFlag = 1;
            TraceMe.Entry(traceFlag, traceFormat);
            try
            {
                // Unlike the other wrappers, this call has no null check on the security object,
                // so with compliance off it throws and the exception is rethrown.
                return m_agtSecurity.GetDecryptedPassword(encryptedPassword);
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(traceFlag, traceFormat, "Exception:- " + exp.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceFlag, traceFormat);
            }
        }

        /// <summary>
        /// Attempt to get back the encrypted user password
        /// </summary>
        /// <returns>Encrypted password on success, empty string on failure</returns>
        public string GetEncryptedPassword()
        {
            string traceFormat = "ComplianceHandler::GetEncryptedPassword";
            int traceFlag = 1;
            TraceMe.Entry(traceFlag, traceFormat);
            try
            {
                // There is no null check here either; with compliance off this throws instead of
                // returning an empty string.
                return m_agtSecurity.GetEncryptedPassword();
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(traceFlag, traceFormat, "Exception:- " + exp.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceFlag, traceFormat);
            }
        }

        /// <summary>
        /// Gets the name of the user which is logged in currently
        /// </summary>
        /// <returns>name of the user and empty string on failure</returns>
        public string GetLoggedInUser()
        {
            TraceMe.Entry(3, "ComplianceHandler::GetLoggedInUser()");
            string userName = string.Empty;
            try
            {
                // The compliance object exists only after a successful Login or LoginEx. Before
                // that, an empty user name is returned.
                if (m_agtCompliance != null)
                {
                    userName = m_agtCompliance.GetUserName();
                }
                else
                {
                    userName = string.Empty;
                }
                return userName;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(3, "GetLoggedInUser()", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ComplianceHandler::GetLoggedInUser()");
            }
        }

        /// <summary>
        /// Checks for the special privilege in the system, is this privilege assigned
        /// </summary>
        /// <param name="Privilege">Privilege corresponding to a special function</param>
        /// <returns>true if assigned / false if not</returns>
        public bool HasPrivilege(string Privilege)
        {
            TraceMe.Entry(3, "ComplianceHandler::HasPrivilege()");
            // The flag starts as true and is passed by ref, so the result depends on the
            // compliance object setting it. With no compliance object it is forced to false.
            bool hasPrivilege = true;
            try
            {
                if (m_agtCompliance != null)
                {
                    m_agtCompliance.HasPrivilege(Privilege, ref hasPrivilege);
                }
                else
                {
                    hasPrivilege = false;
                }
                return hasPrivilege;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(3, "HasPrivilege()", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ComplianceHandler::HasPrivilege()");
            }
        }

        /// <summary>
        /// Attempt to check the array of privileges assigned to the current user
        /// </summary>
        /// <param name="Privileges">Array of possible privileges corresponding to a special function</param>
        /// <param name="AssignedPrivileges">On return, array of boolean indicating if the privileges are assigned</param>
        public void HasPrivileges(ref string[] Privileges, ref bool[] AssignedPrivileges)
        {
            TraceMe.Entry(3, "ComplianceHandler::HasPrivileges()");
            try
            {
                // With no compliance object the caller's AssignedPrivileges array is left exactly
                // as passed in, so callers must initialise it themselves.
                if (m_agtCompliance != null)
                {
                    m_agtCompliance.HasPrivileges(ref Privileges, ref AssignedPrivileges);
                }
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(3, "HasPrivileges()", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ComplianceHandler::HasPrivileges()");
            }

        }

        /// <summary>
        /// Attempt to verify the credentials for the privilege
        /// </summary>
        /// <param name="Privilege">The privilege to be verified</param>
        /// <param name="Reason">Filled and returned if a privilege is requested that requires elevated privileges to obtain.
        /// Ruturns the appropriate message</param>
        /// <returns>True if authentication was valid, false otherwise </returns>
        public bool ReAuthenticate(string Privilege, ref string Reason)
        {
            TraceMe.Entry(3, "ComplianceHandler::ReAuthenticate()");
            // When no compliance object exists, re-authentication fails. ContextInfo only calls
            // this when a privilege set exists, and that set needs a compliance object.
            bool reAuth = true;
            try
            {
                if (m_agtCompliance != null)
                {
                    reAuth = m_agtCompliance.ReAuthenticate(Privilege, ref Reason);
                }
                else
                {
                    reAuth = false;
                }
                return reAuth;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(3, "ReAuthenticate()", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ComplianceHandler::ReAuthenticate()");
            }
        }


        /// <summary>
        /// Initializes the Privileged Actions info.
        /// </summary>
        public void InitPrivilegeActionsInfo()
        {
            TraceMe.Entry(3, "ComplianceHandler::InitPrivilegeActionsInfo()");
            try
            {
                // The privilege set is built from the logged-in compliance object, so this must
                // run after a successful login. ContextInfoProvider rejects a handler that has
                // compliance on but no privilege set.
                if (this.m_agtCompliance == null)
                {
                    throw new ArgumentNullException(Resources.NullComplianceObject);
                }
                // Calling this again replaces the privilege set. ContextInfo reads PrivilegeSet on
                // each check, so later checks use the new set.
                this.m_privilegeSet = new Privilege(this.m_agtCompliance);
                
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(3, "InitPrivilegeActionsInfo()", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ComplianceHandler::InitPrivilegeActionsInfo()");
            }
        }

        /// <summary>
        /// Method for getting the name of the currently logged in user.
        /// </summary>
        /// <returns>Current user name.</returns>
        public string GetUserName()
        {
            // These two members pass straight through with no null check or tracing, so they throw
            // if no compliance object exists yet.
            return this.m_agtCompliance.GetUserName();
        }

        /// <summary>
        /// Method for seeing whether the specified privilege is assigned to the current logged in user.
        /// </summary>
        /// <param name="Privilege">Privilege.</param>
        /// <param name="AssignedPrivilege">Assigned privilege..</param>
        public void HasPrivilege(string Privilege, ref bool AssignedPrivilege)
        {
            // AssignedPrivilege is passed by ref, so the compliance object decides what it ends up
            // holding.
            this.m_agtCompliance.HasPrivilege(Privilege, ref AssignedPrivilege);
        }

    }//end of ComplainceHandler
}
