/*
 * Supplies the console's menu item for the instrument status report. Exactly one menu and
 * application pair gets a populated menu description; every other pair is traced and rejected with
 * an ArgumentException. Entry to and exit from each call are traced at Info level.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.WellaVel.Properties;


namespace Agilent.MassSpectrometry.LCMSAcquisition.WellaVel
{
    public class InstrumentStatusMenuManager : IVoyMenuInfoProvider
    {
        public IMenuInfo GetMenuInfo(string menuId, string applicationId)
        {
            const string MethodName = "InstrumentStatusMenuControl.GetMenuInfo";
            TraceMe.Entry(TraceLevel.Info, MethodName);

            try
            {
                // Both IDs compare case-insensitively, so "ispreport" with "CONSOLE" also matches.
                if (String.Equals(menuId, "ISPReport", StringComparison.OrdinalIgnoreCase) &&
                    String.Equals(applicationId, "Console", StringComparison.OrdinalIgnoreCase))
                {
                    IMenuInfo menuInfo = new MenuInfo("ISPReport", Resources.ReportMenuTitle);
                    menuInfo.Enabled = true; 
                    menuInfo.Name = "InstrStatusPane.GenerateReport";
                    menuInfo.ToolTip = Resources.Report_Menu_Tooltip;
                    return menuInfo;
                }
                else
                {
                    TraceMe.TraceException(TraceLevel.Info, MethodName, "Invalid arguments " + menuId + " & " + applicationId);
                    // The catch below traces this exception a second time and then rethrows it to
                    // the caller.
                    throw (new ArgumentException(Resources.InvalidArguments + menuId + " & " + applicationId));
                }      
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, MethodName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, MethodName);
            }
        }
    }

}
