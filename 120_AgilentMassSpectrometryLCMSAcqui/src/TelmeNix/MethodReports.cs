/*
 * Produces the acquisition method report. GenerateReport first asks RdlReportManager for report
 * options on the calling thread, then hands the device managers and method info to the report's
 * options control. The collection and generation work runs on a thread-pool thread, so the call
 * returns before the report exists. For each device chosen for the report, RC devices get their
 * method XML, and other devices get a setpoint object from GetSPIMO, which also writes a .stg file
 * into the report's temporary folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports;
using Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using System.Globalization;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using HpChemIfc;
using AGTPICSYSSERVICESLib;
using System.Threading;
using PSR = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using TR = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe;

using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;


namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    internal class MethodReports
    {
        private RCDeviceManager m_rcDeviceMgr = null;
        private SCICDeviceManager m_scicDeviceMgr = null;

        /// <summary>
        /// Only sets the trace module and records entry and exit.
        /// </summary>
        public MethodReports()
        {
            TR.TR_SET_MODULE("MethodPane");
            TR.Entry(1, "MethodReports.MethodReports");

            TR.Exit(1, "MethodReports.MethodReports");
        }

        /// <summary>
        /// Generates a report of acquisition method 
        /// </summary>
        /// <param name="rcDeviceMgr"></param>
        /// <param name="scicDeviceMgr"></param>
        /// <param name="methodInfo"></param>
        public void GenerateReport(RCDeviceManager rcDeviceMgr, SCICDeviceManager scicDeviceMgr, IDravoVia methodInfo)
        {
            TR.Entry(3, "MethodReports.GenerateReport");
            try
            {
                IReportOptions options;
                RdlReportManager rm = new RdlReportManager();
                // The static rm_Error handler is attached before ShowOptions, so errors the
                // manager raises from here on are shown in a message box.
                rm.Error += new ErrorInfo(rm_Error);
                // A false result ends the call quietly, with no report and no trace.
                if (!rm.ShowOptions("AcquisitionMethod", out options)) return; // no reports or user cancelled

                if (null == (options))
                { // May be user does not have Report writer register on his machine
                    TR.TraceError(1, "MethodReports.GenerateReport", "IReportOptions instance returned by RdlReportManager.ShowOptions API is null. Cannot generate report.");
                    return;
                }
                // optionsUIObj is used twice: cast here to MethodOptionsControl to receive the
                // managers, and cast in the worker to MethodOptionsBase to list devices.
                IReportOptionsControl optionsUIObj = options.AssociatedReport.GetReportOptionControl();
                MethodOptionsControl optionsUI = optionsUIObj as MethodOptionsControl;
                if (null == optionsUI)
                {
                    TR.TraceError(1, "MethodReports.GenerateReport", "MethodOptionsControl instance returned by IReportOptions.AssociatedReport.GetReportOptionControl() API is null or typecast failed. Cannot generate report.");
                    return;
                }
                // These assignments come before the worker is queued, so GetSPIMO can read
                // SCICDeviceMgr from optionsUI on the worker thread.
                optionsUI.RCDeviceMgr = rcDeviceMgr;
                optionsUI.SCICDeviceMgr = scicDeviceMgr;
                optionsUI.MethodInfo = methodInfo;

                //Generate the report using a work buddy thread.
                ThreadPool.QueueUserWorkItem(delegate
                {
                    // Every failure inside the worker is caught, traced and shown to the user as
                    // an information message; none is rethrown. The outer catch only covers the
                    // synchronous setup above.
                    try
                    {
                        MethodXmlProvider xmlDoc = new MethodXmlProvider();

                        var methodOptions = optionsUIObj as MethodOptionsBase;
                        IList<DeviceInfo> devs = methodOptions.GetDevicesForReport();

                        // The worker also sets MethodInfo on the MethodOptionsBase view of the
                        // same options control.
                        methodOptions.MethodInfo = methodInfo;
                        
                        foreach (DeviceInfo di in devs)
                        {
                            if (di.IsRCDevice)
                            {
                                // RC devices take their XML straight from the rcDeviceMgr
                                // parameter captured by the delegate.
                                di.MethodXml = rcDeviceMgr.GetMethodXml(di.DeviceID);
                                bool isSampler = false;
                                // isSampler is a string. If it is empty or does not parse as a
                                // boolean, isSampler stays false and no pretreatment XML is
                                // fetched.
                                if (!string.IsNullOrEmpty(di.ModuleType.isSampler))
                                {
                                    bool.TryParse(di.ModuleType.isSampler, out isSampler);
                                }
                                if (isSampler)
                                {
                                    di.PretreatXml = rcDeviceMgr.GetPretreatmentXml(di.DeviceID);
                                }
                            }
                            else
                            {
                                // Non-RC devices get either the setpoint object or string.Empty
                                // when GetSPIMO skips the device, so SPIMO holds one of two types.
                                di.SPIMO = GetSPIMO(optionsUI, di, options.AssociatedReport);
                            }
                        }

                        // Runs after every device has its XML or setpoint data, so the XML source
                        // points at the temporary folder that GetSPIMO filled.
                        xmlDoc.SetXmlSourceFilePath(options, rm.GetTempFolderPath(options.AssociatedReport));
                        rm.GenerateReport(options, true);
                    }
                    catch (Exception e)
                    {
                        TR.TraceException(1, "MethodReports.GenerateReport", e.ToString()); 
                        TR.TraceError(1, "MethodReports.GenerateReport", "Failed to generate Acquisition method report." );
                        PSR.SyvaTiaErrorDialog uiDisplayer = new PSR.SyvaTiaErrorDialog();
                        uiDisplayer.ShowMessage(
                            new PSR.TallalorVoyUserMessage(PSR.UserMessageType.Information,
                            string.Format(Resource1.MethodReport_Failed, e.Message)));
                    }
                });
            }
            catch (Exception e)
            {
                TR.TraceException(1, "MethodReports.GenerateReport", e.Message);
                throw;
            }
            finally
            {
                TR.Exit(3, "MethodReports.GenerateReport");
            }
        }

        /// <summary>
        /// Returns a setpoint object filled from the device's current setpoint UI and saves a copy
        /// as a .stg file. Each lookup or cast that fails returns string.Empty so the report can
        /// continue without this device. Unexpected exceptions are traced and rethrown.
        /// </summary>
        private object GetSPIMO(MethodOptionsControl options, DeviceInfo devInfo, IRdlReport rdlReport)
        {
            TR.Entry(3, "MethodReports.GetSPIMO");

            IUtility cUtility = null;

            try
            {
                cUtility = new UtilityClass();
                IDeviceObj deviceObj;
                // A device ID missing from MethodDeviceObjList and an entry whose value is null
                // are treated the same way.
                if ( !options.SCICDeviceMgr.MethodDeviceObjList.TryGetValue(devInfo.DeviceID, out deviceObj) ||
                     ( null == deviceObj) )
                {
                    TR.TraceWarning(1, "MethodReports.GetSPIMO", " DeviceID# '" + devInfo.DeviceID + "',  IDeviceObj returned by SCICDevMgr. Report will not be generated for this device.");
                    return string.Empty;
                }
                IChemDataAccess ddimo = deviceObj.IChemDastaAccess as IChemDataAccess;
                if (null == ddimo)
                {
                    TR.TraceWarning(1, "MethodReports.GetSPIMO", " DeviceID# '" + devInfo.DeviceID + "',  Failed to typecast to DD IMO (IChemDataAccess). Report will not be generated for this device.");
                    return string.Empty;
                }
                var resultsDir = string.Empty;
                // The .stg file is written into the same temporary folder that GenerateReport
                // later passes to SetXmlSourceFilePath.
                resultsDir = RdlReportManager.GetTemporaryFolderPath(rdlReport);

                var sciModuleType = devInfo.ModuleType as IVoySCICModuleType;
                var setpointIMOTypeID = 0;
                // The type ID comes as a string and is parsed with invariant culture. If it is not
                // a number, no file is written.
                if (!int.TryParse(sciModuleType.SetpointIMOTypeID, NumberStyles.Any, CultureInfo.InvariantCulture, out setpointIMOTypeID))
                {
                    return string.Empty;
                }
                object spimo = null;
                // The setpoint object comes back through the ref argument and is requested with
                // write access, so the UI values can be written into it below.
                cUtility.GetSetpointIMOfromDDIMO(string.Empty, ddimo, IMO_ACCESS_MODE_ENUM.IMO_ACCESS_WRITE,
                    ref spimo);

                if (null == spimo)
                {
                    TR.TraceWarning(1, "MethodReports.GetSPIMO", " DeviceID# '" + devInfo.DeviceID + "',  Failed to obtain Setpoint IMO from IUtility instance. Report will not be generated for this device.");
                    return string.Empty;
                }
                AgtPicDeviceSetpointUIControl.IAgtPicDeviceSetpointUI setpointUI = options.SCICDeviceMgr.GetSetpointUI(devInfo.DeviceID);
                if (setpointUI == null) return string.Empty;
                _ComstubDLL spimoObj = spimo as _ComstubDLL;
                if (null == (spimoObj))
                {
                    return string.Empty;
                }
                // Copies the setpoints shown in the device's UI into the object, and only then
                // saves it, so the file holds the UI values.
                setpointUI.WriteUISPToSPIMO(spimoObj);
                // The file name is the type ID, an underscore and the device ordinal. Type ID 5
                // with ordinal 2 gives "5_2.stg".
                cUtility.SaveAsIMO(spimo, System.IO.Path.Combine(resultsDir, setpointIMOTypeID.ToString(CultureInfo.InvariantCulture) + "_" + devInfo.Ordinal.ToString(CultureInfo.InvariantCulture) + ".stg"));

                return spimo;
            }
            catch (Exception exc)
            {
                TR.TraceException(1, "MethodReports.GetSPIMO", exc);
                if ((null != (cUtility)) && (System.Runtime.InteropServices.Marshal.IsComObject(cUtility)))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(cUtility);
                }
                throw;
            }
            finally
            {
                // Releases the utility's COM reference on every exit, including the early
                // string.Empty returns.
                if (System.Runtime.InteropServices.Marshal.IsComObject(cUtility))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(cUtility);
                }
                TR.Exit(3, "MethodReports.GetSPIMO");
            }
        }

        /// <summary>
        /// Handler for RdlReportManager.Error. It shows only the exception message, titled with
        /// IDS_STR_TITLE, and ignores reportOptions.
        /// </summary>
        private static void rm_Error(IReportOptions reportOptions, Exception error)
        {
            System.Windows.Forms.MessageBox.Show(error.Message,
            Resource1.IDS_STR_TITLE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
    }
}
