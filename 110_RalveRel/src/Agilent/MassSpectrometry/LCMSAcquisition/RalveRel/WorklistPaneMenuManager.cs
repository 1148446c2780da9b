/*
 * Builds the menu entry for the worklist report, but only when the console application asks for
 * the "WorklistReport" menu. Any other menu and application pair raises an exception. Entry and
 * exit of each call are traced, and a failure is traced before it is rethrown.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveRel
{
    public class WorklistPaneMenuManager : IVoyMenuInfoProvider
    {
        #region IMenuInfoProvider Members

        public IMenuInfo GetMenuInfo(string menuId, string applicationId)
        {
            string methodName = "WorklistPaneControl.GetMenuInfo";

            TraceMe.Entry(TraceLevels.Method, methodName);
            try
            {
                // Both ids are compared ordinally and ignore case, so "worklistreport" with
                // "CONSOLE" also matches.
                if (string.Equals(menuId, "WorklistReport", StringComparison.OrdinalIgnoreCase) && string.Equals(applicationId, "Console", StringComparison.OrdinalIgnoreCase))
                {
                    IMenuInfo worklistMenuInfo = new MenuInfo("WorklistReport", Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties.Resources.WorklistReportTitle);
                    worklistMenuInfo.Enabled = true;
                    worklistMenuInfo.Name = "WorklistPane.GenerateReport";
                    worklistMenuInfo.ToolTip = Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties.Resources.Worklist_Report_Tooltip;

                    return worklistMenuInfo;
                }

                // Unmatched ids produce a plain Exception rather than a null result, so the caller
                // gets that exception after the catch below traces it.
                throw new Exception();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Method, methodName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                // Runs both on a normal return and when an exception propagates.
                TraceMe.Exit(TraceLevels.Method, methodName);
            }
        }

        #endregion
    }
}
