/*
 * Splits the current user's privileges into granted and not-granted name lists, using the parallel
 * arrays returned by AgtCompliance.GetPrivilegesForUser. Init must run before the other members.
 * It throws when compliance is off, because the arrays then come back null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySubmitter
{
    class AgtPrivilege
    {
        #region Members
        private List<string> m_AssignedPrivilegeList = null;
        private List<string> m_NotAssignedPrivilegeList = null;
        private string[] m_AllPrivileges = null;
        #endregion

        #region Construction and Destruction
        public AgtPrivilege()
        {
        }

        ~AgtPrivilege()
        {
        }
        #endregion

        #region Methods
        public void Init(AgtCompliance complianceObj)
        {
            string[] privileges = null;
            bool[] assignedPrivileges = null;

            try
            {
                m_AssignedPrivilegeList = new List<string>();
                m_NotAssignedPrivilegeList = new List<string>();
                complianceObj.GetPrivilegesForUser(ref privileges, ref assignedPrivileges);
                // The full array is stored before the null check, so after a failed Init
                // GetPrivilegeList may return null.
                m_AllPrivileges = privileges;
                if (null == privileges || null == assignedPrivileges)
                {
                    throw new NullReferenceException("User does not have any previleges. Exiting!!!");
                }

                // The two arrays are read by the same index, so assignedPrivileges must be at
                // least as long as privileges. For example, names {A, B} with flags {true, false}
                // put A in the granted list and B in the other.
                int iCount = privileges.GetLength(0);
                for (int PrivilegeIndex = 0; 
                    PrivilegeIndex < iCount; PrivilegeIndex++)
                {
                    bool bGranted = assignedPrivileges[PrivilegeIndex];
                    if (true == bGranted)
                    {
                        m_AssignedPrivilegeList.Add(privileges[PrivilegeIndex]);
                    }
                    else
                    {
                        m_NotAssignedPrivilegeList.Add(privileges[PrivilegeIndex]);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                privileges = null;
                assignedPrivileges = null;
            }
        }

        public void GetPrivilegeList(ref string[] privileges)
        {
            // Hands back the stored array itself rather than a copy, so element changes made by
            // the caller show up here too.
            privileges = m_AllPrivileges;
        }

        public bool IsAssignedPrivilege(string privilegeName)
        {
            bool rt = false;
            try
            {
                // A name counts as granted only if it appears in the granted list and nowhere in
                // the other list. A name listed twice, once flagged true and once false, is
                // therefore treated as not granted.
                if (0 <= m_AssignedPrivilegeList.IndexOf(privilegeName) 
                    && -1 == m_NotAssignedPrivilegeList.IndexOf(privilegeName))
                {
                    rt = true;
                }
                return rt;
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
