/*
 * Supplies menu information for a single menu: the method report entry of the console application.
 * A matching request gets a new, enabled MenuInfo with a fixed name, a title and a tooltip; any
 * other pair of identifiers is traced and rejected with an ArgumentException.
 */
using System;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    public class MethodPaneMenuManager : IVoyMenuInfoProvider
    {
        /// <summary>
        /// Both identifiers are compared case-insensitively, so "methodreport" with "CONSOLE"
        /// matches; a null in either one fails the match and leads to the exception.
        /// </summary>
        public IMenuInfo GetMenuInfo(string menuId, string applicationId)
        {
            string methodName = "MethodPaneMenuControl.GetMenuInfo";

            TraceMe.Entry(
                        LCLCTDetails.nTraceFlag,
                        methodName);
            try
            {
                if (string.Equals(menuId, "MethodReport", StringComparison.OrdinalIgnoreCase)
                    &&
                    string.Equals(applicationId, "Console", StringComparison.OrdinalIgnoreCase))
                {
                    IMenuInfo menuInfo = new MenuInfo(
                                                       "MethodReport",
                                                       Resource1.MethodReportTitle);
                    menuInfo.Enabled = true;
                    menuInfo.Name = "MethodPane.GenerateReport";
                    menuInfo.ToolTip = Resource1.Method_Report_Tooltip;
                    return menuInfo;


                }

                // The throw below passes through the catch block, so a rejected request is traced
                // twice: once here and once with the full exception text.
                TraceMe.TraceException(LCLCTDetails.nTraceFlag, methodName, "Invalid arguments " + menuId + " & " + applicationId);
                throw new ArgumentException(Resource1.Invalid_Argument + menuId + " & " + applicationId);
                
                
            }
            catch (Exception excp)
            {
                TraceMe.TraceException(
                                        LCLCTDetails.nTraceFlag,
                                        methodName,
                                        "Exception:- " + excp.ToString());
             
                
                throw;
            }
            finally
            {
                TraceMe.Exit(
                            LCLCTDetails.nTraceFlag,
                            methodName);
            }
        }
        

    }
}
