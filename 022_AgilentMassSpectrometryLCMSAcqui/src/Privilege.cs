using System.Collections.Generic;
using IAgtCompliance = Agilent.MSAcquisition.Compliance.ITallalorCompliance;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo
{
    /// <summary>
    /// Action to privilege map of the logged-in user. Each privilege the application's role map lists
    /// guards the action of the same name; the actions whose privilege the user lacks are not allowed.
    /// </summary>
    public class Privilege
    {
        /// <summary>
        /// Privilege of each privileged action.
        /// </summary>
        private Dictionary<string, string> m_actionPrivileges = new Dictionary<string, string>();

        /// <summary>
        /// Actions whose privilege is not assigned to the user.
        /// </summary>
        private List<string> m_notAllowedPrivilegedActions = new List<string>();

        /// <summary>
        /// Builds the map from all privileges of the application and the user's assignments.
        /// </summary>
        /// <param name="compliance">Compliance object of the logged-in user.</param>
        public Privilege(IAgtCompliance compliance)
        {
            string[] privileges = null;
            bool[] assigned = null;
            compliance.HasPrivileges(ref privileges, ref assigned);
            for (int i = 0; privileges != null && i < privileges.Length; i++)
            {
                m_actionPrivileges[privileges[i]] = privileges[i];
                if (!assigned[i])
                {
                    m_notAllowedPrivilegedActions.Add(privileges[i]);
                }
            }
        }

        /// <summary>
        /// Gets the privileged actions the user may not execute.
        /// </summary>
        public List<string> NotAllowedPrivilegedActions
        {
            get { return m_notAllowedPrivilegedActions; }
        }

        /// <summary>
        /// Gets the privilege that guards an action.
        /// </summary>
        /// <param name="actionName">Action ID.</param>
        /// <returns>The privilege name, or null when the action needs none.</returns>
        public string GetPrivilegeForAction(string actionName)
        {
            string privilege = null;
            if (actionName != null)
            {
                m_actionPrivileges.TryGetValue(actionName, out privilege);
            }
            return privilege;
        }
    }
}
