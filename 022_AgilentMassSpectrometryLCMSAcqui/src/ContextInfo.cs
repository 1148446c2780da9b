using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo
{
    #region ContextInfo Class


    /// <summary>
    /// Provides the available context list
    /// </summary>
    [ComVisible(true)]
    [Guid("02EBA7E6-B837-4bcd-8760-9AA07E95DF96")]
    public class ContextInfo : IAgtVoyContextInfo
    {
        #region private members

        /// <summary>
        /// Holds the data set fields, object for context info.
        /// </summary>
        private DSContextInfo m_contextInfoDetails;

        /// <summary>
        /// Name of the context (ID)
        /// </summary>
        private string m_name;

        /// <summary>
        /// Display Name of the context.
        /// </summary>
        private string m_displayName;

        /// <summary>
        /// Contains the list of allowed Action and the Asynchronous value
        /// </summary>
        private Dictionary<string, bool> m_allowedActionList;

        /// <summary>
        /// List of supported panes
        /// </summary>
        private string[] m_panesList;

        /// <summary>
        /// Instance of compliance handler object.
        /// </summary>
        private ComplianceHandler m_complianceHandler;

        /// <summary>
        /// Not allowed Privilege
        /// </summary>
        private Privilege m_privilege;

        #endregion

        #region Internal members



        /// <summary>
        /// Gets or sets the context info details.
        /// </summary>
        /// <value>The context info details.</value>
        internal DSContextInfo ContextInfoDetails
        {
            get
            {
                return m_contextInfoDetails;
            }
            set
            {
                m_contextInfoDetails = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of Allowed Actions
        /// </summary>
        internal Dictionary<string, bool> AllowedActionList
        {
            get { return m_allowedActionList; }
            set { m_allowedActionList = value; }
        }

        /// <summary>
        /// Contains the list of not allowed Actions
        /// </summary>
        private List<string> m_notAllowedActionList = new List<string>();

        /// <summary>
        /// Gets the list of not allowed Actions. ReadOnly
        /// </summary>
        internal List<string> NotAllowedActionList
        {
            get { return m_notAllowedActionList; }
        }

        /// <summary>
        /// Contains the list of not supported panesfor the current context
        /// </summary>
        private List<string> m_NotSupportedPanesList = new List<string>();

        /// <summary>
        /// Gets the not supported panes list. read only
        /// </summary>
        internal List<string> NotSupportedPanesList
        {
            get { return m_NotSupportedPanesList; }
        }

        /// <summary>
        /// Gets or sets compliance handler.
        /// </summary>
        /// <value>The compliance handler.</value>
        internal ComplianceHandler ComplianceHandler
        {
            get { return m_complianceHandler; }
            set { m_complianceHandler = value; }
        }

        /// <summary>
        /// Gets or sets the compliance object.
        /// </summary>
        /// <value>The compliance handler.</value>
        public object ComplianceObject
        {
            get { return m_complianceHandler; }
            // The "as" cast turns any object that is not a ComplianceHandler into null, which
            // disables the privilege checks in CanExecuteAction.
            set { m_complianceHandler = value as ComplianceHandler; }
        }

        /// <summary>
        /// Gets or sets the security object.
        /// </summary>
        /// <value>The compliance handler.</value>
        public object SecurityObject
        {
            get { return m_complianceHandler; }
            // This shares the same field as ComplianceObject, so setting either property replaces
            // the handler used by both.
            set { m_complianceHandler = value as ComplianceHandler; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextInfo"/> class.
        /// </summary>
        internal ContextInfo()
        {
        }

        #endregion

        #region IAgtContextInfo members

        /// <summary>
        /// Gets or sets the name of the Context name (The xml ContextID value).
        /// This value is later stored against the data file and used to determine current context when opened.
        /// </summary>
        /// <value>The data.</value>
        public String Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// Gets or sets the display name of the Context name (The xml ContextDisplayName value).
        /// Contains the name that is displayed in the user interface. 
        /// </summary>
        /// <value>The data name.</value>
        public string DisplayName
        {
            get
            {
                return m_displayName;
            }
            set
            {
                m_displayName = value;
            }
        }

        /// <summary>
        /// Gets the allowed Action list
        /// </summary>
        public string[] AllowedAction
        {
            get
            {
                // This throws if AllowedActionList was never assigned. The provider always assigns
                // it before handing the context out.
                return m_allowedActionList.Keys.ToArray();
            }
        }
        /// <summary>
        /// Gets/Sets the list of panes supported in the current context
        /// </summary>
        public string[] SupportedPanes
        {
            get { return m_panesList; }
            set { m_panesList = value; }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Can this method executed?
        /// </summary>
        /// <param name="actionName">Name of the action.</param>
        public bool CanExecuteAction(string actionName, out string strReason)
        {
            TraceMe.Entry(3, "ContextInfo::CanExecuteAction()");
            bool isAllowed = true;
            string privilege = string.Empty;
            strReason = string.Empty;
            try
            {
                // The privilege set is re-read from the handler on each call, so it reflects a
                // reload made by InitPrivilegeActionsInfo. If the handler is null, the previously
                // cached set is used.
                if (m_complianceHandler != null)
                {
                    m_privilege = m_complianceHandler.PrivilegeSet;
                }
                if (m_privilege != null)
                {
                    privilege = m_privilege.GetPrivilegeForAction(actionName);

                    // Actions that map to no privilege (null or empty) are allowed without
                    // prompting. Only mapped actions go to re-authentication.
                    if (!string.IsNullOrEmpty(privilege) && m_complianceHandler != null)
                    {
                        isAllowed = m_complianceHandler.ReAuthenticate(privilege, ref strReason);
                    }

                }
                return isAllowed;
            }
            catch
            {
                // Any failure, including one inside re-authentication, denies the action rather
                // than propagating. strReason may be left empty in that case.
                return false;
            }
            finally
            {
                TraceMe.Exit(3, "ContextInfo::CanExecuteAction()");
            }

        }
        /// <summary>
        /// Checks for an Asynchronous Action
        /// </summary>
        /// <param name="actionID">Action ID</param>
        /// <returns>True if Asynchronous flase otherwise</returns>
        public bool IsActionAsnc(String actionID)
        {
            bool isAsynchronous = false;
            if (!string.IsNullOrEmpty(actionID))
                isAsynchronous = this.AllowedActionList.Where(t => t.Key.Equals(actionID))
                         .Select(y => y.Value).FirstOrDefault();
            return isAsynchronous;

        }

        /// <summary>
        /// Retrieves the action info from the context info
        /// </summary>
        /// <param name="actionID">Unique action ID</param>
        /// <returns>ContextActionInfo object</returns>
        public IContextActionInfo GetActionInfo(string actionID)
        {
            ContextActionInfo returnActionInfo = null;
            if (!string.IsNullOrEmpty(actionID) && m_contextInfoDetails != null
                && m_contextInfoDetails.Action != null)
            {
                // Only the first matching row is used. A null or missing IsAsynchronous column
                // value reads as false.
                var actionInfo = m_contextInfoDetails.Action.Where(p => p.ActionID.Equals(actionID))
                    .Select(p => new ContextActionInfo
                    {
                        ActionID = p.ActionID,
                        OwnerID = p.OwnerID,
                        ContextID = p.ContextID,
                        IsASynchronous = !p.IsIsAsynchronousNull() && p.IsAsynchronous ? true : false
                    }).FirstOrDefault();

                if (actionInfo != null && actionInfo != null)
                    returnActionInfo = actionInfo;

            }

            return returnActionInfo;

        }

        /// <summary>
        /// Indicated whether the specified action is allowed to execute with respect to the current context.
        /// </summary>
        /// <param name="actionId">unique action id</param>
        /// <returns>true if action allowed else false</returns>
        public bool IsAllowedAction(string actionId)
        {
            // This only checks the deny list; an action that appears in no context's XML is
            // reported as allowed. The check is case-sensitive, while the provider builds the list
            // using the names of the contexts.
            if(m_notAllowedActionList.Contains(actionId))
                return false;

            return true;
        }

        /// <summary>
        /// Indicated whether the specified pane is allowed to execute with respect to the current context.
        /// </summary>
        /// <param name="paneId">unique pane id</param>
        /// <returns>true if action allowed else false</returns>
        public bool IsAllowedPane(string paneId)
        {
            // As with actions, a pane is allowed unless some other context listed it and this one
            // did not.
            if (m_NotSupportedPanesList.Contains(paneId))
                return false;

            return true;
        }

        #endregion IAgtContextInfo members 

    }//End of ContextInfo
    #endregion
}
