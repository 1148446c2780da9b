/*
 * Sorts the current user's privileges into assigned and unassigned name lists so that later checks
 * become list lookups. Init pulls the parallel name and flag arrays from an AgtCompliance object,
 * keeps the full name array and files each name by its flag. GetPrivilegeList hands back that full
 * array, and IsAssignedPrivilege searches both lists. Init must run before the queries: until then
 * the lists are null and every check answers false.
 */
using System;
using System.Collections.Generic;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MSAcquisition.AgtStudyManager.Properties;


namespace Agilent.MSAcquisition.AgtStudyManager
{
    class AgtPrivilege
    {

        #region Members
        /// <summary>
        /// Rebuilt by each Init; a name lands in both lists if the source array repeats it with
        /// different flags.
        /// </summary>
        private List<string> m_AssignedPrivilegeList;
        private List<string> m_NotAssignedPrivilegeList;
        /// <summary>
        /// Holds the same array object that GetPrivilegesForUser returned, not a copy, and
        /// GetPrivilegeList passes out that same reference.
        /// </summary>
        private string[] m_AllPrivileges;


        #endregion

        #region Constructor
        //*****************************************************
        //*  Constructor
        //*****************************************************
        public AgtPrivilege()
        {
            // Setup tracing
            TraceMe.TR_SET_MODULE("StudyMgr");

            TraceMe.Entry((int)TraceLevel.Func, "AgtPrivilege::AgtPrivilege()");

            try
            {
            }
            finally
            {
                TraceMe.Exit((int)TraceLevel.Func, "AgtPrivilege::AgtPrivilege()");
            }
        }
        #endregion

        public void Init(AgtCompliance complianceObj)
        {
            TraceMe.Entry((int)TraceLevel.Func, "AgtPrivilege::Init()");

            string[] privileges = null;
            bool[] isAssignedPrivilege = null;
            try
            {
                // The lists are recreated before anything else, so entries from an earlier Init
                // never survive a second call.
                m_AssignedPrivilegeList = new List<string>();
                m_NotAssignedPrivilegeList = new List<string>();

                if (complianceObj == null)
                {
                    throw new System.ArgumentNullException(AgtStudyManager.Properties.Resources.IDS_ERR_NULL_COMPLIANCE_OBJECT);
                }
                complianceObj.GetPrivilegesForUser(ref privileges, ref isAssignedPrivilege);
                // GetPrivilegesForUser returns null here when compliance is off, so Init always
                // fails in that mode.
                if (privileges == null)
                {
                    throw new System.ArgumentNullException(AgtStudyManager.Properties.Resources.IDS_ERR_EMPTY_PRIV_LIST);
                }

                if (isAssignedPrivilege == null)
                {
                    throw new System.ArgumentNullException(AgtStudyManager.Properties.Resources.IDS_ERR_EMPTY_ASSIGN_PRIV_LIST);
                }

                m_AllPrivileges = privileges;

                // The flag array is indexed by the name array's length, so a shorter flag array
                // throws IndexOutOfRangeException, which is traced and rethrown. Example: names
                // {A, B, C} with flags {true, false, true} give assigned {A, C} and not assigned
                // {B}.
                int length = privileges.GetLength(0);
                for (int index = 0; index < length; index++)
                {
                    bool isAssigned = isAssignedPrivilege[index];
                    if (isAssigned == true)
                    {
                        m_AssignedPrivilegeList.Add(privileges[index]);
                    }
                    else
                    {
                        m_NotAssignedPrivilegeList.Add(privileges[index]);
                    }
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint((int)TraceLevel.Func, "", "Exception: " + exc.ToString());
                throw;
            }
            finally
            {
                privileges = null;
                isAssignedPrivilege = null;

                TraceMe.Exit((int)TraceLevel.Func, "AgtPrivilege::Init()");
            }
        }

        /// <summary>
        /// Return the privilege list
        /// </summary>
        public void GetPrivilegeList(ref string[] privileges)
        {
            TraceMe.Entry((int)TraceLevel.Func, "AgtPrivilege::GetPrivilegeList()");

            try
            {
                // Returns the array stored by Init, which is null before Init has run.
                privileges = m_AllPrivileges;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevel.Func, "AgtPrivilege::GetPrivilegeList()");
            }
        }


        /// <summary>
        /// Determines if a specified privilege is assigned or not
        /// </summary>
        /// <param name="privilegeName">(in) Name of privilege to test</param>
        public bool IsAssignedPrivilege(string privilegeName)
        {
            TraceMe.Entry((int)TraceLevel.Func, "AgtPrivilege::IsAssignedPrivilege()");
            bool isAssigned = false;
            try
            {
                if (m_AssignedPrivilegeList == null || m_NotAssignedPrivilegeList == null)
                {
                    return false;
                }

                // The result is true only when the name is in the assigned list and absent from
                // the unassigned one, so a name flagged both ways answers false. With assigned {A,
                // C} and not assigned {B}, A gives true while B and D give false. Matching is the
                // case-sensitive string equality used by List.IndexOf.
                if (m_AssignedPrivilegeList.IndexOf(privilegeName) > -1 && m_NotAssignedPrivilegeList.IndexOf(privilegeName) == -1)
                {
                    isAssigned = true;
                }

                return isAssigned;
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint((int)TraceLevel.Func, "", "Exception: " + exc.ToString());
                // Any failure during the lookup is reported as not assigned instead of being
                // passed up.
                return false;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevel.Func, "AgtPrivilege::IsAssignedPrivilege()");
            }
        }
    }
}
