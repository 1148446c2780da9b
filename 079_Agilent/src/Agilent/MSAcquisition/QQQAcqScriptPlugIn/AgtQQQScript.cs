/*
 * Provides the script steps a worklist can run through IAgtScript.RunScript, which checks each
 * step name and its argument array and dispatches to a private SCP_ method. The constructor must
 * succeed first: it starts the engines through the launcher, keeps the "AcqEng" object, and opens
 * a reader over the default instrument configuration XML. The valve, calibrant and pump steps walk
 * the configured modules from that reader, build a control-action string with the device image
 * parser, and send it to matching modules through the engine's DoDirectCommand. The wait step
 * shows a modal Yes/No dialog on the calling thread while a one-second System.Timers.Timer,
 * sharing the counter, limit and owner-form fields, closes it when the time is up. Helpers
 * assemble ExecutionInfo and SampleInfo XML from Field elements.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using AGTPICAPPPLUGINIFCLib;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using AgtVoyEvents = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.TallalorVoyEvents;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using System.Timers;

#endregion


namespace Agilent.MSAcquisition.QQQAcqScriptPlugIn
{
    public partial class AgtQQQScript : IAgtScript
    {

        #region Direct commands
        /// <summary>
        /// Node-type selectors for CreateXmlNode: only NODETYPE_SAMPLEINFO adds DisplayName,
        /// DataType, Units and FieldType; any other value yields just Name and Value.
        /// </summary>
        private const int NODETYPE_SAMPLEINFO = 1;
        private const int NODETYPE_EXECUTIONINFO = 2;
        private const int NODETYPE_DAEXECINFO = 3;

        #endregion

        #region Fields

        /// <summary>
        /// Engine that receives every direct command; set once in the constructor, which throws if
        /// it cannot be obtained, so later methods use it without a null check.
        /// </summary>
        private AgtVoyAcgEngLib.AgtVoyAcqEng m_AcqEngine;
        private DeviceImageConfigXMLParser m_DevImgConfigXmlParser;

        /// <summary>
        /// Source of the customer home folder for the conditioning data-file path, and also handed
        /// to the quant script runner.
        /// </summary>
        private AgtVoySystemHelper m_SystemHelper;
        /// <summary>
        /// Reader over the instrument configuration XML; the direct-command steps enumerate its
        /// configured modules and IsLCAndMSConfigured enumerates its devices.
        /// </summary>
        private IFensaVanRW m_InstrConfigRW;
        
        private Boolean m_IsLCConfigured;
        private Boolean m_IsMSConfigured;
        /// <summary>
        /// Set to true by mAcqEngine_NotifyMsgChanges once a study-complete event in the completed
        /// state arrives.
        /// </summary>
        private Boolean m_IsExecutionComplete;

        /// <summary>
        /// Wait state shared by ShowWaitDialog and waitTimer_Elapsed; the handler reads and writes
        /// these from the timer's thread while ShowWaitDialog is blocked in the dialog loop.
        /// </summary>
        private int timerCounter;
        private int totalMinutes;
        private System.Timers.Timer waitTimer;
        private Form waitParent;

        #endregion

 #region Constructor

        /// <summary>
        /// Any failure below, whether the engine cannot be obtained or the default configuration
        /// file is missing, is traced with its own message and replaced by one generic exception,
        /// so callers see only the plugin-failed resource text.
        /// </summary>
        public AgtQQQScript()
        {
            TraceMe.TR_SET_MODULE("QQQScript");
            TraceMe.Entry(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Enter: AgtQQQScript::AgtQQQScript");

            try
            {
                //define class-level variables..
                m_SystemHelper = new AgtVoySystemHelper();
                m_DevImgConfigXmlParser = new DeviceImageConfigXMLParser();

                // The engines have to be started before GetEngine can return the acquisition
                // engine by its "AcqEng" name.
                AgtVoyEngLauncherLib.AgtVoyEngLauncher engLauncher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
                engLauncher.StartupEngines();

                object objEngine = null;
                engLauncher.GetEngine("AcqEng", ref objEngine);

                // The launcher COM object is released as soon as the engine reference has been
                // taken from it; the engine itself stays in m_AcqEngine.
                if (engLauncher != null && Marshal.IsComObject(engLauncher))
                    Marshal.FinalReleaseComObject(engLauncher);

                // The "as" cast gives null rather than throwing when the returned object is not
                // the expected engine type, which the check below turns into a user-message
                // exception.
                m_AcqEngine = objEngine as AgtVoyAcgEngLib.AgtVoyAcqEng;
                if (m_AcqEngine == null)
                {
                    throw new AgtVoyException(
                        new AgtVoyUserMessage(UserMessageType.Error,
                        QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_FAILED_TO_GET_ACQUISITION));
                }

                //If the instrument is not configured and there is no instrument configxml file, then
                //use default configuration until active configuration is chosen by the  user in applications
                string instrumentConfigurationFile = ConfigHelper.GetDefaultInstrConfigXml();

                // The configuration reader needs a real file, so a missing default configuration
                // stops construction here.
                if (!System.IO.File.Exists(instrumentConfigurationFile))
                {
                    TraceMe.TraceError(TraceMe.TR_FLOW_TRACE, "AgtQQQScript", "File not found - Default instrument connfiguration Xml");
                    throw new FileNotFoundException(QQQAcqScriptPlugIn.Properties.Resources.IDS_INSTRCONFIG_FILENOTFOUND);
                }


                // From here on every direct-command step depends on this reader; it is created
                // only after the engine has been obtained.
                m_InstrConfigRW = new FensaVanRW(instrumentConfigurationFile);

            }
            catch (Exception ex)
            {
                // Only the trace keeps the original message; the exception thrown next carries
                // just the resource text.
                TraceMe.TracePrint(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "", "ERROR: " + ex.Message);
                throw new Exception(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_QQQSCRIPTPLUGINFAILED);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Exit: AgtQQQScript::AgtQQQScript"); 
            }
        }

        #endregion Constructor

        #region private Event handlers
        /// <summary>
        /// Notify message changes
        /// </summary>
        /// <param name="sSourceID">source Id</param>
        /// <param name="sMsgXML">message xml</param>
        private void mAcqEngine_NotifyMsgChanges(string sSourceID, string sMsgXML)
        {
            TraceMe.Entry(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::mAcqEngine_NotifyMsgChanges");

            try
            {
                // The engine notification arrives as XML and is turned into an event object so its
                // type and state can be compared with the enumeration values.
                AgtVoyEvents evtMessage = new AgtVoyEvents();
                evtMessage = evtMessage.Deserialize(sMsgXML);

                TraceMe.TraceInfo(TraceMe.TR_FLOW_TRACE, "AcqEngine_NotifyMsgChanges()",
                    "Event Type = " + evtMessage.EventType.ToString() + " Event State = " + evtMessage.EventState);

                // Both conditions must hold: a study-complete event in any other state, or a
                // completed event of another type, leaves the flag unchanged.
                if (evtMessage.EventType == (int)AgtVoyEvents.EventTypes.evnType_StudyComplete &&
                    (int)AgtVoyEvents.EventStates.evnStateCompleted == evtMessage.EventState)
                {
                    m_IsExecutionComplete = true;
                }
            }
            catch (Exception ex)
            {
                // Errors in parsing the message are traced and swallowed, so a bad notification
                // never propagates back into the engine's callback.
                TraceMe.TraceException(TraceMe.TR_FLOW_TRACE, "mAcqEngine_NotifyMsgChanges", ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::mAcqEngine_NotifyMsgChanges");
            }
        }
        #endregion private Event handlers
        #region Direct Commands for AcqScript

        /// <summary>
        /// Sends the diverter-to-MS control action to each configured module named exactly "MSQQQ"
        /// (ordinal, case-sensitive); when no module matches, nothing is sent and no error is
        /// raised.
        /// </summary>
        private void SCP_MSDiverterValveToMS()
        {
            TraceMe.Entry(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Enter: AgtQQQScript::SCP_MSDiverterValveToMS"); 

            try
            {
                if (null != m_InstrConfigRW)
                {
                    foreach (IVoyModule item in m_InstrConfigRW.GetConfiguredModule())
                    {
                        if (item.DevName == "MSQQQ")
                        {
                            //Create the string..
                            SortedList ctrlActionList = new SortedList();
                            // The control action is the SortedList key; the "DUMMY" value is what
                            // is passed with it to BuildControlActionString.
                            ctrlActionList.Add("DiverterValveState_MS", "DUMMY");

                            // The command string is rebuilt for each matching module and sent to
                            // that module's DevID.
                            string directCommand = m_DevImgConfigXmlParser.BuildControlActionString(ctrlActionList);

                            // call AgtAcqEngine_DoDirectCommand(item.DevID, xmlstr)
                            m_AcqEngine.DoDirectCommand(item.DevID, directCommand);
                        }
                    }
                }
                else
                {
                    TraceMe.TraceError(TraceMe.TR_FLOW_TRACE, "SCP_MSDiverterValveToMS(...)", "mInstrConfigRW is null.");
                    // This exception, like any raised by the engine, is caught below and replaced
                    // by the step-specific failure message.
                    throw new NullReferenceException(QQQAcqScriptPlugIn.Properties.Resources.IDS_OBJECT_NOT_INITIALIZED);
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "", "ERROR: " + ex.Message);
                throw new Exception(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_MSDIVERTERVALVETOMSFAILED);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Exit: AgtQQQScript::SCP_MSDiverterValveToMS"); 
            }
        }


        /// <summary>
        /// Same pattern as SCP_MSDiverterValveToMS but with the waste action key; errors are
        /// likewise traced and replaced by this step's own failure message.
        /// </summary>
        private void SCP_MSDiverterValveToWaste()
        {
            TraceMe.Entry(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Enter: AgtQQQScript::SCP_MSDiverterValveToWaste"); 

            try
            {
                if (null != m_InstrConfigRW)
                {
                    foreach (IVoyModule item in m_InstrConfigRW.GetConfiguredModule())
                    {
                        if (item.DevName == "MSQQQ")
                        {
                            //Create the string..
                            SortedList ctrlActionList = new SortedList();
                            ctrlActionList.Add("DiverterValveState_Waste", "DUMMY");

                            string directCommand = m_DevImgConfigXmlParser.BuildControlActionString(ctrlActionList);

                            // call AgtAcqEngine_DoDirectCommand(item.DevID, xmlstr)
                            m_AcqEngine.DoDirectCommand(item.DevID, directCommand);
                        }
                    }
                }
                else
                {
                    TraceMe.TraceError(TraceMe.TR_FLOW_TRACE, "SCP_MSDiverterValveToWaste(...)", "mInstrConfigRW is null.");
                    throw new NullReferenceException(QQQAcqScriptPlugIn.Properties.Resources.IDS_OBJECT_NOT_INITIALIZED);
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "", "ERROR: " + ex.Message);
                throw new Exception(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_MSDIVERTERVALVETOWASTEFAILED);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Exit: AgtQQQScript::SCP_MSDiverterValveToWaste"); 
            }
        }

        private void SCP_MSCalibValveOff()
        {
            SCP_Calibrant(false);

        }

        private void SCP_MSCalibValveOn()
        {
            SCP_Calibrant(true);
        }

        /// <summary>
        /// Shared body of the calibrant on and off steps: isOn only picks the control-action key,
        /// and unlike the diverter steps a failure is rethrown unchanged after tracing.
        /// </summary>
        private void SCP_Calibrant(Boolean isOn)
        {
            TraceMe.Entry(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::SCP_Calibrant(...)");

            try
            {
                if (null != m_InstrConfigRW)
                {
                     foreach (IVoyModule item in m_InstrConfigRW.GetConfiguredModule())
                     {
                         if ("MSQQQ" == item.DevName)
                         {
                         
                            //Create the string..
                            SortedList ctrlActionList = new SortedList();
                            // Only one key goes into the list per call, so the command carries
                            // either the on action or the off action, never both.
                            if (isOn)
                            {

                            TraceMe.TracePrint(TraceMe.TR_FLOW_TRACE, "SCP_Calibrant(...)", "Calibrant On"); 
                                
                            ctrlActionList.Add("MSCalibValveOn", "DUMMY");
                            }
                            else
                            {
                            TraceMe.TracePrint(TraceMe.TR_FLOW_TRACE, "SCP_Calibrant(...)", "Calibrant Off"); 
                                
                            ctrlActionList.Add("MSCalibValveOff", "DUMMY");
                            }

                            string directCommand = m_DevImgConfigXmlParser.BuildControlActionString(ctrlActionList);
                                
                             // call AgtAcqEngine_DoDirectCommand(item.DevID, xmlstr)
                             m_AcqEngine.DoDirectCommand(item.DevID, directCommand);
                         }

                     }//for each (IVoyModule item in ...)
                }
                else
                {
                    TraceMe.TracePrint(TraceMe.TR_FLOW_TRACE, "SCP_Calibrant(...)", "Failed: mInstrConfigRW is null.");
                    throw new NullReferenceException(QQQAcqScriptPlugIn.Properties.Resources.IDS_OBJECT_NOT_INITIALIZED);
                }
            }
            catch (Exception ex)
            {
                // "throw;" keeps the original exception and its stack trace for RunScript's
                // caller.
                TraceMe.TraceException(TraceMe.TR_FLOW_TRACE, "SCP_Calibrant(...)", ex.Message); 
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::SCP_Calibrant(...)"); 
            }
        }

        /// <summary>
        /// Sends two different commands in one pass over the modules: the calibrant-off action to
        /// the "MSQQQ" module and the standby action to every pump module.
        /// </summary>
        private void SCP_PumpsAllAndMSCalibValveOff()
        {
            TraceMe.Entry(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Enter: AgtQQQScript::SCP_PumpsAllAndMSCalibValveOff"); 

            try
            {
                if (null != m_InstrConfigRW)
                {
                    // Both command strings are built once before the loop and reused for each
                    // matching module.
                    SortedList ctrlActionList = new SortedList();
                    ctrlActionList.Add("Standby", "DUMMY");

                    //Create the string..
                    string standbyCommand = m_DevImgConfigXmlParser.BuildControlActionString(ctrlActionList);

                    // Clearing the list is safe because the standby command has already been
                    // turned into a string; the same list then holds only the calibrant-off key.
                    ctrlActionList.Clear();
                    ctrlActionList.Add("MSCalibValveOff", "DUMMY");
                    string calibValveOffCommand = m_DevImgConfigXmlParser.BuildControlActionString(ctrlActionList);
                    // The "MSQQQ" test is an exact, case-sensitive match, while the four pump
                    // names are matched ignoring case, so "binpump" gets standby but "msqqq" gets
                    // nothing.
                    foreach (IVoyModule item in m_InstrConfigRW.GetConfiguredModule())
                    {
                        if ("MSQQQ" == item.DevName)
                        {
                            m_AcqEngine.DoDirectCommand(item.DevID, calibValveOffCommand);
                        } 
                        else if (string.Equals(item.DevName, "BINPUMP", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(item.DevName, "ISOPUMP", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(item.DevName, "QUATPUMP", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(item.DevName, "CAPPUMP", StringComparison.OrdinalIgnoreCase))
                        {
                            m_AcqEngine.DoDirectCommand(item.DevID, standbyCommand);
                        }
                    }
                }
                else
                {
                    TraceMe.TracePrint(TraceMe.TR_FLOW_TRACE, "SCP_PumpsAllAndMSCalibValveOff(...)", "Failed: mInstrConfigRW is null.");
                    throw new NullReferenceException(QQQAcqScriptPlugIn.Properties.Resources.IDS_OBJECT_NOT_INITIALIZED);
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "", "ERROR: " + ex.Message); 
                // "throw ex" rethrows the same exception object, with its stack trace restarting
                // at this line.
                throw ex;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Exit: AgtQQQScript::SCP_PumpsAllAndMSCalibValveOff"); 
            }
        }
         
        /// <summary>
        /// Blocks the calling script step until the user answers the dialog or the timer reaches
        /// iMinutes. Either way the wait ends and the script continues with the next step.
        /// </summary>
        private void ShowWaitDialog(int iMinutes)
        {
            // Use the Elapsed event as a rough timer with error being plus or minus 1 second. 

            timerCounter = 0;
            // A new timer is created on each call and its Elapsed handler raises ticks on a
            // thread-pool thread, not on this one.
            waitTimer = new System.Timers.Timer();
            waitTimer.Interval = 1000;
            waitTimer.Elapsed += new ElapsedEventHandler(waitTimer_Elapsed);
            waitTimer.Start();

            // Minutes are split into hours and minutes only to compute the end time in the
            // message; for example 90 gives hoursToWait 1 and minsToWait 30, so the end shown is
            // start plus 1:30.
            totalMinutes = iMinutes;

            // Get the current time...

            DateTime startWaitTime = DateTime.Now;
            int startHour = startWaitTime.Hour;
            int startMin = startWaitTime.Minute;

            // With a value below 1 neither branch runs, so both stay 0 and the end time shown
            // equals the start time.
            int hoursToWait = 0;
            int minsToWait = 0;

            // First, hours
            if (iMinutes >= 60)
            {
                hoursToWait = (int)System.Math.Floor(totalMinutes / 60d);
                minsToWait = totalMinutes - (hoursToWait * 60);
            }
            else if (iMinutes < 60 && iMinutes >= 1)
            {
                minsToWait = totalMinutes;
            }

            // Build the 'start' string.
            string sWaitStart = startWaitTime.ToString();

            // Build the 'end' string.
            DateTime sWaitEnd = startWaitTime.Add(new TimeSpan(hoursToWait, minsToWait, 0));
            // Both times are formatted with DateTime.ToString, so they follow the current
            // culture's date and time format.
            string sEndWait = sWaitEnd.ToString();

            // Build the message...
            string warningMessage = string.Format("Click No to stop waiting and proceed to the next step.\r\n\r\n" +
                "If you do not wish to proceed to the next step, first stop the Study or worklist, then click No to stop waiting." +
                "\r\n\r\nWaiting started at {0}.\r\nWaiting will stop at {1}.", sWaitStart, sEndWait);

            // Starting at Yes makes the loop below show the dialog at least once.
            DialogResult response = DialogResult.Yes;

            // An invisible 1x1 top-most form owns the message box so the dialog stays in front,
            // and its reference is published in waitParent so the timer handler can close it from
            // its own thread.
            Form parent = new Form();
            parent.Size = new System.Drawing.Size(1, 1);
            parent.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            parent.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            parent.BringToFront();
            parent.TopMost = true;
            parent.Focus();
            waitParent = parent;

            // ..and show the dialog.
            while (response == DialogResult.Yes)
            {
                // Clicking Yes shows the same dialog again; only a result other than Yes, from the
                // user or from the dialog being closed, leaves the loop.
                response = MessageBox.Show(parent, warningMessage, "Waiting on Worklist...", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
            }
            // Disposed here on the calling thread after the loop, whichever way the dialog ended.
            parent.Dispose();

            // When the user answered No the timer is still running and is stopped here; when the
            // timer closed the dialog, the handler has already stopped it.
            if (DialogResult.No == response)
            {
                waitTimer.Stop();
                // Answering No ends the wait, so the script goes on to the next step.
                return;
            }

        }

        /// <summary>
        /// Runs on a thread-pool thread about once per second while a wait is in progress.
        /// </summary>
        private void waitTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            // Only ticks from the current wait timer are counted; ShowWaitDialog replaces the
            // field and resets timerCounter on each call.
            if (sender == waitTimer)
            {
                timerCounter++;
                // The timer ticks once per second, so the limit is minutes times 60; for example a
                // 90 minute wait stops after 5400 ticks. When the count is reached the dialog
                // is closed and the wait ends.
                if (timerCounter >= totalMinutes * 60)
                {
                   // The form is read into a local once, so the null and handle checks and the
                   // invoke all use the same reference.
                   Form parent = waitParent;
                   // If the owner form is missing or has no window handle, the timer is not
                   // stopped and the same check is retried on each later tick.
                   if (parent != null && parent.IsHandleCreated)
                   {
                       // Stopping first keeps further ticks from queuing more close requests while
                       // the one below is pending.
                       waitTimer.Stop(); 
                       // The dialog is closed with its owner (an owned form where the dialog is one).
                       parent.BeginInvoke(new MethodInvoker(delegate
                       {
                           foreach (Form owned in parent.OwnedForms)
                               owned.Close();
                           parent.Close();
                       }));
                   }
                }          
            }
        }

        /// <summary>
        /// Expects the wait length in minutes as the first array element; an empty array throws
        /// from the index and the exception passes to RunScript unchanged.
        /// </summary>
        private void SCP_Wait(string[] arrParams)
        {
            double timeOutVal = 0;
            DateTime funcStart = DateTime.Now;

            TraceMe.Entry(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::SCP_Wait(...)");
            try
            {
                
                // Parsing uses the current culture, so the decimal separator accepted depends on
                // the machine's settings.
                string strVal = arrParams[0].ToString();
                if (double.TryParse(strVal, out timeOutVal))
                {
                    double iVal = double.Parse(strVal);
                    TraceMe.TraceInfo(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::SCP_Wait for ", strVal + "minites.");
                    // The cast truncates toward zero: "2.7" waits 2 minutes and "0.5" waits 0,
                    // which ends the wait on the first timer tick since 1 >= 0.
                    ShowWaitDialog((int)iVal);
                }
                else
                {
                    // Any text that does not parse as a number, such as "ten", is rejected with
                    // this message before a dialog is shown.
                    throw new Exception("Invalid timeout value.");
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::SCP_Wait(...)");
            }
        }

        /// <summary>
        /// Runs the quant script against the data folder given as the first argument, which must
        /// already exist.
        /// </summary>
        private void SCP_QuantScript(string[] arrParams)
        {
            string strFilePath = string.Empty;
            string strMethName = string.Empty;
            string output = string.Empty;

            TraceMe.Entry(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::SCP_Quant(...)");

            // This index is read before the try block, so an empty array throws before the try and
            // its finally, and no Exit trace is written.
            string dataFolder = arrParams[0].ToString();
            try
            {
                if (!System.IO.Directory.Exists(dataFolder))
                {
                    throw new Exception("Data file folder not found at " + dataFolder);
                }

                // The system helper and the checked folder path are the only inputs passed to the
                // quant script runner.
                QuantScript q = new QuantScript();
                q.RunQuantScript(m_SystemHelper, dataFolder);
            }
            catch (Exception ex)
            {
                // Report and re-throw..
                throw new Exception(ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::SCP_Quant(...)");
            }
        }

        /// <summary>
        /// Reports through the two ref flags whether a configured device named "MSQQQ" (exact case)
        /// and one named "LC" (any case) exist among the instrument devices.
        /// </summary>
        private void IsLCAndMSConfigured(ref bool isLCConfigured, ref bool isMSConfigured)
        {
            TraceMe.Entry(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::IsLCAndMSConfigured");

            // Both flags are cleared first, so a device that is absent or not configured leaves
            // its flag false rather than keeping the caller's value.
            isLCConfigured = false;
            isMSConfigured = false;

            try
            {
                // If m_InstrConfigRW is null this dereference throws, and the exception is traced
                // and rethrown below.
                foreach (IVoyInstrDevice device in m_InstrConfigRW.GetInstrDevices())
                {
                    // The "else if" means a device can raise at most one flag, and several
                    // matching devices simply set the same flag again.
                    if (device.DevName == "MSQQQ" && device.Configured)
                    {
                        isMSConfigured = true;
                    }
                    else if (string.Equals(device.DevName, "LC", StringComparison.OrdinalIgnoreCase) && device.Configured)
                    {
                        isLCConfigured = true;
                    }
                }

            }
            catch (Exception Ex)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW_TRACE, "IsLCAndMSConfigured", Ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::IsLCAndMSConfigured");
            }
        }

       /// <summary>
       /// Produces no DA execution parameters: it sets the ref string to empty and returns true.
       /// </summary>
       private bool InitializeDAExecParams(ref string daExecParams)
        {
            TraceMe.Entry(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::InitializeDAExecParams(...)");
            bool returnStatus = false;
            try
            {
                daExecParams = string.Empty;
                returnStatus = true;

                return returnStatus;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW_TRACE, "InitializeDAExecParams(...)", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::InitializeDAExecParams(...)");
            }
        }

        /// <summary>
        /// Builds one Field element from positional values: index 0 is Name and index 2 is Value
        /// for every node type, and for the sample-info type index 1 is DisplayName and indexes 3
        /// to 5 are DataType, Units and FieldType.
        /// </summary>
        private XmlNode CreateXmlNode(ref XmlDocument xmlDoc, int nodeType, params string[] varParams)
        {
            TraceMe.Entry(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::CreateXmlNode(...)");
            try
            {
                // The element is created by xmlDoc but not attached to it; the caller appends it
                // wherever it belongs.
                XmlNode fieldNode = xmlDoc.CreateNode(XmlNodeType.Element, "Field", null);

                //Create Name Node and append it to Field Node
                fieldNode.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "Name", null)).InnerText = varParams[0];
                // For the sample-info type fewer than six values throws IndexOutOfRangeException,
                // and other types need at least three; the exception is traced and rethrown.
                if (NODETYPE_SAMPLEINFO == nodeType)
                    fieldNode.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "DisplayName", null)).InnerText = varParams[1];

                //Create Value Node and append it to Field Node
                fieldNode.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "Value", null)).InnerText = varParams[2];

                // The extra children follow Value, so a sample-info Field's child order is Name,
                // DisplayName, Value, DataType, Units, FieldType.
                if (NODETYPE_SAMPLEINFO == nodeType)
                {
                    fieldNode.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "DataType", null)).InnerText = varParams[3];
                    fieldNode.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "Units", null)).InnerText = varParams[4];
                    fieldNode.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "FieldType", null)).InnerText = varParams[5];
                }

                return fieldNode;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW_TRACE, "CreateXmlNode(...)", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::CreateXmlNode(...)");
            }
        }

        private bool InitializeExecParams(ref string execParams)
        {
            TraceMe.Entry(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::InitializeExecParams(...)");

            bool returnStatus = false;
            // The document only acts as the node factory; the ExecutionInfo element is never added
            // to it, and only its OuterXml leaves the method.
            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                //Create ParameterInfo Node
                XmlNode execInfoNode = xmlDoc.CreateNode(XmlNodeType.Element, "ExecutionInfo", null);

                //Create Parameter Nodes and the child Name and Value and append them to ParameterInfo Node
                execInfoNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_EXECUTIONINFO, "OperatorName", null, null));

                // Each Field gets only a Name and a Value; the second argument sits in the unused
                // DisplayName slot, so the value is the third.
                execInfoNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_EXECUTIONINFO, "RunType", null, "0"));
                execInfoNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_EXECUTIONINFO, "ReadyTimeOut", null, "10"));
                execInfoNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_EXECUTIONINFO, "AutoIncr", null, "False"));
                execInfoNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_EXECUTIONINFO, "OverWriteDataFile", null, "False"));

                // The method returns true when it completes; on failure the exception is rethrown,
                // so false never reaches the caller.
                execParams = execInfoNode.OuterXml;

                returnStatus = true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW_TRACE, "InitializeExecParams(...)", ex.Message);

                returnStatus = false;
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::InitializeExecParams(...)");
            }

            return returnStatus;
        }

        /// <summary>
        /// Builds a SampleInfo element of 19 Field entries, each with its display name equal to its
        /// name, data type "8", no units and field type "SYSTEM", and returns it as an XML string.
        /// </summary>
        private bool InitializeSampleInfo(ref string sampleInfo)
        {
            TraceMe.Entry(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::InitializeSampleInfo(...)");
            bool returnStatus = false;
            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                //Create the root node SampleInfo of Sampleinfo XML Document 
                XmlNode fieldsNode = xmlDoc.CreateNode(XmlNodeType.Element, "SampleInfo", null);

                //Create Nodes with the help of helper function and appent them to the root node
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Sample ID", "Sample ID", null, "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Sample Name", "Sample Name", null, "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Rack Code", "Rack Code", null, "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Rack Position", "Rack Position", null, "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Plate Code", "Plate Code", null, "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Plate Position", "Plate Position", null, "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Sample Position", "Sample Position", "No Injection", "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Method", "Method", null, "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Override DA Method", "Override DA Method", null, "8", null, "SYSTEM"));

                // The data file is placed under a "Temp" folder in the customer home folder, with
                // LCConditioning.d as its final path segment.
                string LCDataFile = Path.Combine(Path.Combine(m_SystemHelper.GetCustomerHome(), "Temp"), "LCConditioning.d");
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Data File", "Data File", LCDataFile, "8", null, "SYSTEM"));

                // Several fields carry fixed values such as "Sample", "Acquisition Only", "No
                // Override" and "0"; the fields left null get an empty Value unless set later.
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Sample Type", "Sample Type", "Sample", "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Method Type", "Method Type", "Acquisition Only", "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Balance Override", "Balance Override", "No Override", "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Inj Vol (µl)", "Inj Vol (µl)", "0", "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Equilib Time (min)", "Equilib Time (min)", "0", "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Dilution", "Dilution", "0", "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Wt/Vol", "Wt/Vol", "0", "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Comment", "Comment", null, "8", null, "SYSTEM"));
                fieldsNode.AppendChild(CreateXmlNode(ref xmlDoc, NODETYPE_SAMPLEINFO, "Barcode", "Barcode", null, "8", null, "SYSTEM"));

                // As in InitializeExecParams, only the element's OuterXml is returned and the
                // XmlDocument is discarded.
                sampleInfo = fieldsNode.OuterXml;

                returnStatus = true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW_TRACE, "InitializeSampleInfo(...)", ex.Message);
                returnStatus = false;
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_TRACE, "AgtQQQScript::InitializeSampleInfo(...)");
            }
            return returnStatus;
        }

        #endregion Private Methods

        #region IAgtScript interface methods

        /// <summary>
        /// Steps with no arguments must be called with a null Parameters array, and steps that take
        /// arguments must be given a string array. Every exception raised while dispatching or
        /// running a step is traced and then passed on to the caller.
        /// </summary>
        void IAgtScript.RunScript(string SelectedScript, ref System.Array Parameters, ref System.Array ArrSampleInfo)
        {
            TraceMe.Entry(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Enter: AgtQQQScript::RunScript"); 

            try
            {
                // The "as" cast yields null both when Parameters is null and when it is an array
                // of another element type, such as object[]; such an array is then accepted by the
                // no-argument steps and rejected by the steps that need arguments.
                string[] params1 = Parameters as string[];

                switch (SelectedScript)
                {
                    case "SCP_MSDiverterValveToMS":
                        // A string array passed to a no-argument step is rejected even when it is
                        // empty.
                        if (params1 != null)
                            throw new ArgumentException(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_INVALIDARGS);

                        SCP_MSDiverterValveToMS();
                        break;

                    case "SCP_MSDiverterValveToWaste":
                        if (params1 != null)
                            throw new ArgumentException(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_INVALIDARGS);
                        SCP_MSDiverterValveToWaste();
                        break;

                    case "SCP_MSCalibValveOff":
                        if (params1 != null)
                            throw new ArgumentException(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_INVALIDARGS);
                        SCP_MSCalibValveOff();
                        break;

                    case "SCP_MSCalibValveOn":
                        if (params1 != null)
                            throw new ArgumentException(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_INVALIDARGS);
                        SCP_MSCalibValveOn();
                        break;

                    // Only the null check is made here; the count and contents of the array are
                    // left to the step method.
                    case "SCP_LCCondition":
                        if (params1 == null)
                            throw new ArgumentException(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_INVALIDARGS);
                        SCP_LCCondition(params1);
                        break;

                    case "SCP_PumpsAllAndMSCalibValveOff":
                        if (params1 != null)
                            throw new ArgumentException(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_INVALIDARGS);
                        SCP_PumpsAllAndMSCalibValveOff();
                        break;

                    // The step names used in worklists differ from the method names:
                    // "SCP_Opt_Wait" runs SCP_Wait and "SCP_Opt_Quant" runs SCP_QuantScript.
                    case "SCP_Opt_Wait":
                        if (params1 == null)
                            throw new ArgumentException(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_INVALIDARGS);
                        SCP_Wait(params1);
                        break;

                    case "SCP_Opt_Quant":
                        if (params1 == null)
                            throw new ArgumentException(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_INVALIDARGS);
                        SCP_QuantScript(params1);
                        break;

                    // A step name that matches no case exactly, including one that differs only in
                    // letter case, is rejected with the same invalid-arguments message.
                    default:
                        throw new ArgumentException(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_INVALIDARGS);
                }

            }
            catch (Exception )
            {
                // Only a generic error line is traced here; the step methods have already traced
                // details, and the exception is passed on unchanged.
                TraceMe.TracePrint(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "", "Error: AgtQQQScript::RunScript"); 
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Exit: AgtQQQScript::RunScript"); 
            }
        }

        #endregion IAgtScript interface methods
    }
}
