/*
 * Answers privilege questions for one logged-in user by reading an XML command-role map, whose
 * location is built from an install directory stored in the local-machine registry. Init stores
 * the user, domain, application and roles, and it must run before any query: until then the role
 * array is null and the privilege methods throw UnauthorizedAccessException. HasPrivileges and
 * HasPrivilege both funnel into __HasPrivileges. That routine finds the application element by
 * case-insensitive name and grants a privilege when any of its roles matches any user role.
 * ReAuthenticate reads a privilege's validation and reason flags and shows the matching dialog.
 * The map file is loaded afresh on each call.
 */
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using Agilent.MSAcquisition.Compliance.Properties;
using System.Collections.Generic;
using System;

namespace Agilent.MSAcquisition.Compliance
{
    [ComVisible(true), Guid("B71A5545-81FF-4b33-A848-31F63686D587")]
    public class CTallalorCompliance : ITallalorCompliance
    {
        private string m_sUserName;
        private string m_sDomain;
        private string[] m_sRoles;
        private string m_sReserved;
        private string m_sAppName;
        readonly string m_sPrivilegeConfigFile;

        /// <summary>
        /// Builds the full map path once, and the readonly field keeps it fixed afterwards. If the
        /// registry key is missing, OpenSubKey returns null and the chained call throws, so
        /// construction fails.
        /// </summary>
        public CTallalorCompliance ()  // constructor
        {
            m_sUserName = null;
            m_sDomain   = null;
            m_sRoles    = null;
            m_sReserved = null;
            m_sAppName  = null;

            try
            {
                m_sPrivilegeConfigFile = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Globals.AGTPIC_AGILENT_ACQ).GetValue(Globals.AGTPIC_INSTALL_HOME).ToString();

                // The backslash separator constant doubles as the path separator here. Example: a
                // home value of D:\Acq gives
                // D:\Acq\configuration\system\default\CommandRoleMap.xml.
                if (!m_sPrivilegeConfigFile.EndsWith(Globals.DOMAINNAME_SEPARATOR_CHAR))
                {
                    m_sPrivilegeConfigFile += Globals.DOMAINNAME_SEPARATOR_CHAR;
                }

                m_sPrivilegeConfigFile += Globals.AGTPIC_SYS_DEFAULT_SYSTEM_CONFIG_DIR + Globals.AGTPIC_SYS_PRIVILEGE_CONFIG_FILE;
            }
            catch (System.SystemException )
            {
                throw;
            }
            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the user context used by every later query, and m_sReserved is reset each time.
        /// Null roles throw. The role array is copied, so later changes to the caller's array do
        /// not alter the stored roles.
        /// </summary>
        internal void Init (string sUserName, string sDomain, string sAppName, string[] sRoles)
        {
            m_sUserName = sUserName;
            m_sDomain   = sDomain;
            m_sRoles    = new string[sRoles.GetLength(0)];
            sRoles.CopyTo(m_sRoles, 0);
            m_sReserved = null;
            m_sAppName  = sAppName;
        }

        /// <summary>
        /// Accepts a null Privileges array, in which case it comes back filled with every privilege
        /// the application defines. The flags array is returned parallel to it.
        /// </summary>
        void ITallalorCompliance.HasPrivileges (ref string[] Privileges, ref bool[] AssignedPrivileges)
        {
            try
            {
                // A null role array means Init has not run, so no user is treated as logged in.
                if (null == m_sRoles)
                {
                    string sErrMsg = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_USER_NOT_LOGGED_IN + Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_NO_PRIVILEGES_RETURNED;
                    throw new System.UnauthorizedAccessException(sErrMsg);
                }

                __HasPrivileges(ref Privileges, ref AssignedPrivileges, m_sRoles);
            }
            catch (System.SystemException )
            {
                throw;
            }
            catch (System.Exception )
            {
                throw;
            }
        }

        void ITallalorCompliance.HasPrivilege (string Privilege, ref bool AssignedPrivilege)
        {
            try
            {
                // Null, empty and whitespace-only names are all rejected before the roles are
                // checked.
                if (null == Privilege || Privilege.Trim().Equals(""))
                {
                    throw new System.ArgumentNullException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_BLANK_PRIVILEGE);
                }

                if (null == m_sRoles)
                {
                    string sErrMsg = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_USER_NOT_LOGGED_IN + Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_NO_PRIVILEGES_RETURNED;
                    throw new System.UnauthorizedAccessException(sErrMsg);
                }

                // Wraps the single name in one-element arrays so the shared array routine does the
                // lookup. An unknown privilege leaves the flag false.
                string[] PrivilegeToCheck = new string[1] { Privilege };
                bool[]   PrivilegeAssigned = new bool[1] { false };
                
                __HasPrivileges(ref PrivilegeToCheck, ref PrivilegeAssigned, m_sRoles);

                AssignedPrivilege = PrivilegeAssigned[0];
            }
            catch (System.SystemException )
            {
                throw;
            }
            catch (System.Exception )
            {
                throw;
            }
        }
        
        /// <summary>
        /// Returns true when the action may proceed and sets Reason to any text the user entered.
        /// </summary>
        bool ITallalorCompliance.ReAuthenticate(string Privilege, ref string Reason)
        {
            // Cleared first so callers get an empty string on every path that shows no dialog or
            // is cancelled.
            Reason = string.Empty;
            try
            {
                bool bUserValidationRequired;
                bool bReasonRequired;
                string [] roles;

                // When the application or privilege is absent from the map, both flags stay false
                // and the method returns true without showing anything.
                CheckIfUserValidationAndReasonRequired( Privilege, out bUserValidationRequired, out bReasonRequired, out roles);

                if (bUserValidationRequired)
                {
                    // The re-authentication dialog is preset with the current user and domain, and
                    // it is offered only the roles mapped to this privilege.
                    LoginDialog m_loginDialogObj = new LoginDialog(m_sAppName);
                    m_loginDialogObj.SetListOfAllRoles( roles );
                    if (bReasonRequired)
                    {
                        m_loginDialogObj.ReasonRequired = true;
                    }
                    else
                    {
                        m_loginDialogObj.ReasonRequired = false;
                    }

                    m_loginDialogObj.UserName = m_sUserName;
                    m_loginDialogObj.Domain = m_sDomain;
                    m_loginDialogObj.CurrentDialogType = DialogType.REAUTHENTICATION;
                    // Only an OK result counts as success. Any other result returns false and
                    // leaves Reason empty.
                    if (System.Windows.Forms.DialogResult.OK == m_loginDialogObj.ShowDialog())
                    {
                        Reason = m_loginDialogObj.Reason;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (bReasonRequired)
                {
                    // Reason only, no credentials: a Cancel here falls through to the final return
                    // false.
                    ReasonDialog m_reasonDialogObj = new ReasonDialog();
                    if (System.Windows.Forms.DialogResult.OK == m_reasonDialogObj.ShowDialog())
                    {
                        Reason = m_reasonDialogObj.Reason;
                        return true;
                    }
                }
                else //bUserValidationRequired set to false and bReasonRequired set to false.
                {
                    return true;
                }
                return false;
            }
            catch
            {
                throw;
            }
        }

        string ITallalorCompliance.GetUserName()
        {
            try
            {
                // Both parts must be present. For example, domain LAB and user operator give
                // LAB\operator.
                if (string.IsNullOrEmpty(m_sUserName) || string.IsNullOrEmpty(m_sDomain))
                {
                    throw new System.UnauthorizedAccessException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_USER_NOT_LOGGED_IN);
                }
                return m_sDomain + Globals.DOMAINNAME_SEPARATOR_CHAR + m_sUserName;
            }
            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Fills the two flags and the privilege's role list from the map. When nothing matches
        /// they keep their defaults of false, false and null. Only the first matching application
        /// and the first matching privilege are used.
        /// </summary>
        void CheckIfUserValidationAndReasonRequired (string privName, out bool bUserValRequired, out bool bReasonRequired, out string[] roles )
        {
            XmlDocument m_xmlPrivilegeFile = null;
            XmlNode appInfoNode            = null;
            XmlNodeList privilegesListNode = null;
            bool bAppFound                 = false;

            bUserValRequired = false;
            bReasonRequired  = false;
            roles            = null;

            try
            {
                m_xmlPrivilegeFile = new XmlDocument();
                m_xmlPrivilegeFile.Load(m_sPrivilegeConfigFile);

                XmlNodeList appInfoNodes = m_xmlPrivilegeFile.SelectNodes(Globals.COMMANDROLEMAP + "/" + Globals.APPLICATIONS + "/" + Globals.APPLICATION);
                bAppFound = false;
       
                foreach (XmlNode node in appInfoNodes)
                {
                    // Names compare case-insensitively by upper-casing both sides, so the
                    // application name matches in any case.
                    if (node.Attributes[Globals.NAME].Value.ToUpper() == m_sAppName.ToUpper())
                    {
                        appInfoNode = node;
                        bAppFound = true;
                        break;
                    }
                }

                if (!bAppFound)
                {
                    // Returns with the defaults set above, which ReAuthenticate treats as no
                    // checks required.
                    return;
                }

                privilegesListNode = appInfoNode.SelectNodes(Globals.PRIVILEGES + "/" + Globals.PRIVILEGE);
                
                foreach (XmlNode privNode in privilegesListNode)
                {
                    if (privNode.Attributes[Globals.NAME].Value.ToUpper() == privName.ToUpper())
                    {
                        // bool.TryParse accepts true or false in any case, and any other text
                        // leaves the flag false. A missing attribute throws, because Attributes
                        // returns null for it.
                        bool.TryParse(privNode.Attributes[Globals.REQUIRE_USER_VALIDATION].Value, out bUserValRequired);
                        bool.TryParse (privNode.Attributes[Globals.REQUIRE_REASON].Value, out bReasonRequired);

                        XmlNode rolesNode = privNode.SelectSingleNode(Globals.ROLES);
       
                        // Collects the text of every child of the Roles element, whatever its
                        // element name, into the role list handed to the dialog.
                        XmlNodeList roleNodes = rolesNode.ChildNodes;
                        List<string> stringListRoles = new List<string>();
                        foreach (XmlNode roleNode in roleNodes)
                        {
                            stringListRoles.Add(roleNode.InnerText);
                        }

                        roles = stringListRoles.ToArray();
                        break;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Core lookup: fills AssignedPrivileges so that entry i is true when Privileges[i] is
        /// mapped to at least one of sRoles. Example: user roles {Operator} and request {Acquire,
        /// Delete}, with Acquire mapped to {Admin, Operator} and Delete to {Admin}, give the result
        /// {true, false}.
        /// </summary>
        void __HasPrivileges (ref string[] Privileges, ref bool[] AssignedPrivileges, string[] sRoles)
        {
            XmlDocument  m_xmlPrivilegeFile = null;
            XmlNode      appInfoNode        = null;
            XmlNodeList  privilegesListNode = null;
            bool         bAppFound          = false;

            try
            {
                m_xmlPrivilegeFile = new XmlDocument();
                m_xmlPrivilegeFile.Load(m_sPrivilegeConfigFile);

                XmlNode versionNode = m_xmlPrivilegeFile.SelectSingleNode(Globals.COMMANDROLEMAP + "/" + Globals.VERSION);

                XmlNodeList appInfoNodes = m_xmlPrivilegeFile.SelectNodes(Globals.COMMANDROLEMAP + "/" + Globals.APPLICATIONS + "/" + Globals.APPLICATION);
                bAppFound = false;
       
                foreach (XmlNode node in appInfoNodes)
                {
                    if (node.Attributes[Globals.NAME].Value.ToUpper() == m_sAppName.ToUpper())
                    {
                        appInfoNode = node;
                        bAppFound = true;
                        break;
                    }
                }

                // With no matching application every flag is cleared to false, and a null
                // Privileges array stays null.
                if (!bAppFound)
                {
                    if(null != AssignedPrivileges)
                        Array.Clear(AssignedPrivileges, 0, AssignedPrivileges.Length);
                    return;
                }

                privilegesListNode = appInfoNode.SelectNodes(Globals.PRIVILEGES + "/" + Globals.PRIVILEGE);

                // initialize the Privileges if the arguement Privileges is null
                if (null == Privileges)
                {
                    Privileges = new string [privilegesListNode.Count];
                    AssignedPrivileges = new bool   [privilegesListNode.Count];

                    int idx = 0;
                    foreach (XmlNode privNode in privilegesListNode)
                    {
                        Privileges[idx] = privNode.Attributes[Globals.NAME].Value;
                        AssignedPrivileges[idx] = false;
                        idx++;
                    }
                }
                else
                {
                    // A missing flags array is sized to the request. Any supplied array is
                    // cleared, so results from an earlier call never survive.
                    if(null == AssignedPrivileges)
                        AssignedPrivileges = new bool[Privileges.Length];
                    Array.Clear(AssignedPrivileges, 0, AssignedPrivileges.Length);
                }

                   
                // resultIndex tracks the position in Privileges, so flags stay parallel to names
                // even when a name is unknown.
                int resultIndex = 0;
                foreach (string priv in Privileges)
                {
                    foreach (XmlNode privNode in privilegesListNode)
                    {
                        // Privilege names also compare case-insensitively. Because of the break
                        // below, only the first matching Privilege element is examined.
                        if (privNode.Attributes[Globals.NAME].Value.ToUpper() == priv.ToString().ToUpper())
                        {
                            XmlNodeList rolesList = privNode.SelectNodes(Globals.ROLES + "/" + Globals.ROLE);

                            foreach (XmlNode role in rolesList)
                            {
                                // Role matching is case-insensitive too, and it stops at the first
                                // hit because one shared role is enough.
                                foreach (string userRole in sRoles)
                                {
                                    if (userRole.ToUpper() == role.InnerText.ToUpper())
                                    {
                                        AssignedPrivileges[resultIndex] = true;
                                        break;
                                    }
                                }
                                if (AssignedPrivileges[resultIndex])
                                {
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    resultIndex++;
                }
            }
            catch (SystemException )
            {
                throw;
            }
            catch (Exception )
            {
                throw;
            }
        }
        
    }
}
