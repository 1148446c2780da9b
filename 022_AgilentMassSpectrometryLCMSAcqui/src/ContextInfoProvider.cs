/*
 * Reads context definitions from XML files into one typed DSContextInfo dataset and turns each
 * Context row into a ContextInfo with its panes, actions and a private copy of its rows. When a
 * privilege set is present, each action is split into the allowed or the not-allowed list.
 * Afterwards the contexts are compared with each other, so that an action or pane found in one
 * context but absent from another is marked unavailable in that other one. When compliance is on,
 * InitPrivilegeActionsInfo must have run on the handler before GetAvailableContext is called.
 * DefaultContextID is filled in as a side effect of that call.
 */
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo.Properties;
using Agilent.MSAcquisition.Compliance;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo
{
    #region ContextInfoProvider Class

    /// <summary>
    /// ContextInfoProvider
    /// </summary>        
    public class ContextInfoProvider
    {
        #region Privates

        /// <summary>
        /// Rebuilt on every GetAvailableContext call, and receives the merged rows of all files
        /// read in that call.
        /// </summary>
        private DSContextInfo m_dsContextInfo;
        /// <summary>
        /// Assigned only when GetAvailableContext finishes without throwing.
        /// </summary>
        List<ContextInfo> m_availableContexts;
        /// <summary>
        /// Set only for a Context row whose IsDefault is true; if several rows are flagged, the
        /// last one wins, and a call with no flagged row leaves the earlier value in place.
        /// </summary>
        private string m_defaultContextID;
        private Privilege m_privilege;

        /// <summary>
        /// Gets the default context ID.
        /// </summary>
        /// <value>The default context ID.</value>
        public string DefaultContextID
        {
            get
            {
                return m_defaultContextID;
            }
        }


        #endregion privates

        public ContextInfoProvider()
        {
        }

        /// <summary>
        /// Get the Context Names
        /// </summary>
        /// <returns>IAgtVoyContextInfo</returns>
        public IAgtVoyContextInfo[] GetAvailableContext(string[] filePaths, ComplianceHandler complianceHandler)
        {

            // Returned even when no Context rows were read, in which case the caller gets an empty
            // array.
            List<ContextInfo> contexts = new List<ContextInfo>();
            string traceFormat = "ContextInfoProvider.GetAvailableContext";

            try
            {
                TraceMe.Entry(1, traceFormat);
                if (filePaths == null)
                {
                    TraceMe.TracePrint(1, traceFormat, Resources.InvalidFilePath);
                    throw new ArgumentNullException(Resources.InvalidFilePath);
                }

                if (complianceHandler == null)
                {
                    TraceMe.TracePrint(1, traceFormat, Resources.NullComplianceHandler);
                    throw new ArgumentNullException(Resources.NullComplianceHandler);
                }

                // The privilege set comes from InitPrivilegeActionsInfo, which throws unless a
                // compliance object is held from a login, so with compliance on a successful login
                // must come before this call.
                if (complianceHandler.IsComplianceOn() && complianceHandler.PrivilegeSet == null)
                {
                    TraceMe.TracePrint(1, traceFormat, Resources.InvalidPrivilegeSet);
                    throw new ArgumentNullException(Resources.InvalidPrivilegeSet);
                }

                // A single empty path rejects the whole call, while a null entry passes this check
                // and is skipped in the loop below.
                if (filePaths.Contains(string.Empty))
                {
                    TraceMe.TracePrint(1, traceFormat, Resources.InvalidFilePath);
                    throw new ArgumentNullException(Resources.InvalidFilePath);
                }

                m_dsContextInfo = new DSContextInfo();
                m_privilege = complianceHandler.PrivilegeSet;

                foreach (var currentFile in filePaths)
                {
                    // Each file has its own try, so a missing, unreadable or malformed file is
                    // only traced and the remaining files are still merged.
                    try
                    {
                        if (!string.IsNullOrEmpty(currentFile) && File.Exists(currentFile))
                        {
                            DataSet xmlDs = new DataSet();
                            DSContextInfo xmlContext = new DSContextInfo();

                            XmlReaderSettings readerSettings = new XmlReaderSettings();
                            // Prohibiting DTDs and clearing the resolver stops the reader from
                            // processing document type definitions or fetching external resources.
                            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                            readerSettings.XmlResolver = null;
                            using (XmlReader reader = XmlReader.Create(currentFile, readerSettings))
                            {
                                // The untyped DataSet infers its tables from the XML, and the
                                // merge below with MissingSchemaAction.Ignore drops any table or
                                // column that is not in the DSContextInfo schema.
                                xmlDs.ReadXml(reader);
                            }
                            xmlContext.Merge(xmlDs, false, MissingSchemaAction.Ignore);

                            m_dsContextInfo.Merge(xmlContext, false, MissingSchemaAction.Ignore);
                        }
                    }
                    catch (Exception exp)
                    {
                        TraceMe.TracePrint(1, traceFormat, "Exception : " + exp.Message);
                    }
                }

                if (m_dsContextInfo.Tables.Count > 0 && m_dsContextInfo.Context != null && m_dsContextInfo.Context.Count > 0)
                {
                    foreach (DSContextInfo.ContextRow records in m_dsContextInfo.Context)
                    {
                        ContextInfo con = new ContextInfo();

                        // Each context gets a dataset of its own rows, which
                        // ContextInfo.GetActionInfo searches later.
                        con.ContextInfoDetails = CreateContextDetails(records);

                        con.Name = records.ContextID;

                        con.DisplayName = records.DisplayName;

                        // Set the context default value
                        if (!records.IsIsDefaultNull() && records.IsDefault)
                        {
                            m_defaultContextID = records.ContextID;
                        }

                        con.SupportedPanes = records.GetSupportedPaneRows().Select(t => t.PaneID).ToArray<string>();

                        con.AllowedActionList = new Dictionary<string, bool>();

                        // An action whose IsAsynchronous is null counts as synchronous; for
                        // example, rows A(true) and B(null) give {A: true, B: false}. Two action
                        // rows with the same ActionID in one context make ToDictionary throw, and
                        // the outer catch rethrows that exception.
                        Dictionary<string, bool> dictActions = records.GetActionRows()
                       .ToDictionary(c => c.ActionID, cc => !cc.IsIsAsynchronousNull() && cc.IsAsynchronous ? true : false);

                        // complianceHandler is already known to be non-null here, so the branch
                        // depends on the privilege set; with compliance off this is usually null
                        // and the actions are used unfiltered.
                        if (complianceHandler != null && m_privilege != null)
                        {
                            foreach (KeyValuePair<string, bool> actionInfo in dictActions)
                            {
                                if (m_privilege.NotAllowedPrivilegedActions != null
                                && m_privilege.NotAllowedPrivilegedActions.Count > 0)
                                {
                                    // Actions listed as not allowed by the privilege set go only
                                    // to NotAllowedActionList, so IsAllowedAction returns false
                                    // for them and they are missing from AllowedAction.
                                    if (!m_privilege.NotAllowedPrivilegedActions.Contains(actionInfo.Key))
                                        con.AllowedActionList.Add(actionInfo.Key, actionInfo.Value);
                                    else
                                        con.NotAllowedActionList.Add(actionInfo.Key);
                                }
                                else
                                    con.AllowedActionList.Add(actionInfo.Key, actionInfo.Value);
                            }

                            // The handler is attached only in this branch, and
                            // ContextInfo.CanExecuteAction uses it to look up the privilege and
                            // ask for re-authentication.
                            con.ComplianceObject = complianceHandler;
                        }
                        else
                        {
                            con.AllowedActionList = dictActions;
                        }

                        contexts.Add(con);
                    }

                    // Initialize Common not Allowed  Actions and Panes in all contexts.
                    foreach (var cont in contexts)
                    {
                        // For every action allowed in one context, each other context that lacks
                        // it marks it as not allowed. For example, with X {a, b} and Y {a}, Y
                        // gains b in its not-allowed list and X gains nothing. Context names are
                        // compared ignoring case, but action keys are matched with the
                        // dictionary's default case-sensitive comparer.
                        foreach (var action in cont.AllowedActionList.Keys)
                        {
                            foreach (var tempContext in contexts)
                            {
                                if (!string.Equals(cont.Name, tempContext.Name, System.StringComparison.OrdinalIgnoreCase))
                                {
                                    if (!tempContext.AllowedActionList.ContainsKey(action))
                                    {
                                        if (!tempContext.NotAllowedActionList.Contains(action))
                                        {
                                            tempContext.NotAllowedActionList.Add(action);
                                        }
                                    }
                                }
                            }
                        }

                        foreach (var pane in cont.SupportedPanes)
                        {
                            foreach (var tempContext in contexts)
                            {
                                if (!string.Equals(cont.Name, tempContext.Name, System.StringComparison.OrdinalIgnoreCase))
                                {
                                    // Pane IDs are matched ignoring case when looking for a pane
                                    // in the other context, but the duplicate check on
                                    // NotSupportedPanesList is case-sensitive.
                                    if (tempContext.SupportedPanes
                                        .Where(p => string.Equals(p, pane, System.StringComparison.OrdinalIgnoreCase)).FirstOrDefault() == null)
                                    {
                                        if (!tempContext.NotSupportedPanesList.Contains(pane))
                                        {
                                            tempContext.NotSupportedPanesList.Add(pane);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }

                m_availableContexts = contexts;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(1, traceFormat, exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, traceFormat);
            }
            return contexts.ToArray();
        }


        /// <summary>
        /// Gets the content info details.
        /// </summary>
        /// <param name="contextRow">The context row.</param>
        private DSContextInfo CreateContextDetails(DSContextInfo.ContextRow contextRow)
        {
            DSContextInfo newContextInfo = null;

            try
            {
                TraceMe.Entry(1, "ContextInfoProvider.CreateContextDetails");

                // Clone copies only the schema of the typed dataset (tables, relations and
                // constraints), not its rows, so the result is an empty DSContextInfo.
                newContextInfo = (DSContextInfo)contextRow.Table.DataSet.Clone();

                // The parent Context row is imported before its pane and action rows, so the child
                // rows can refer to it in the new dataset.
                newContextInfo.Context.ImportRow(contextRow);


                foreach (DSContextInfo.SupportedPaneRow panRow in contextRow.GetSupportedPaneRows())
                {
                    newContextInfo.SupportedPane.ImportRow(panRow);
                }

                foreach (DSContextInfo.ActionRow act in contextRow.GetActionRows())
                {
                    newContextInfo.Action.ImportRow(act);
                }
            }
            catch (Exception error)
            {
                TraceMe.TracePrint(1, "ContextInfoProvider.CreateContextDetails", error.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "ContextInfoProvider.CreateContextDetails");
            }

            return newContextInfo;
        }

    }//End of ContextInfoProvider
    #endregion
}
