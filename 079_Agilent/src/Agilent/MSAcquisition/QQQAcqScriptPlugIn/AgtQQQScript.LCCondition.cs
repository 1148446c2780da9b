using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;

namespace Agilent.MSAcquisition.QQQAcqScriptPlugIn
{
    /// <summary>
    /// The LC conditioning step (the half of the class that the script dispatch calls and the first
    /// commit lacks): runs one sample without injection with the given method and waits until the
    /// acquisition engine reports the run complete.
    /// </summary>
    public partial class AgtQQQScript
    {
        /// <param name="arrParams">arrParams[0]: the conditioning method, a full path or a name under the
        /// customer home's methods folder.</param>
        private void SCP_LCCondition(string[] arrParams)
        {
            TraceMe.Entry(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Enter: AgtQQQScript::SCP_LCCondition");

            try
            {
                if (null == m_InstrConfigRW)
                    throw new NullReferenceException(QQQAcqScriptPlugIn.Properties.Resources.IDS_OBJECT_NOT_INITIALIZED);

                IsLCAndMSConfigured(ref m_IsLCConfigured, ref m_IsMSConfigured);
                if (!m_IsLCConfigured)
                    throw new InvalidOperationException(QQQAcqScriptPlugIn.Properties.Resources.IDS_LC_NOT_CONFIGURED_LCCONDITION_FAILED);

                string method = arrParams[0].Trim();
                if (!Path.IsPathRooted(method))
                    method = Path.Combine(m_SystemHelper.GetCustomerHome(), Globals.METHODSFOLDER + method);

                string sampleInfo = null, execParams = null, daExecParams = null;
                InitializeSampleInfo(ref sampleInfo);
                InitializeExecParams(ref execParams);
                InitializeDAExecParams(ref daExecParams);

                // The sample info names the conditioning method.
                XmlDocument sampleDoc = new XmlDocument();
                sampleDoc.LoadXml(sampleInfo);
                sampleDoc.SelectSingleNode("SampleInfo/Field[Name='Method']/Value").InnerText = method;

                SortedList ctrlActionList = new SortedList();
                ctrlActionList.Add(DeviceImageConfigXMLParser.KEY_EXTENDED_CMD_RUN_SINGLE_SAMPLE,
                    new ArrayList { sampleDoc.DocumentElement.OuterXml, execParams, daExecParams });
                string directCommand = m_DevImgConfigXmlParser.BuildControlActionString(ctrlActionList);

                m_IsExecutionComplete = false;
                m_AcqEngine.NotifyMsgChanges += mAcqEngine_NotifyMsgChanges;
                try
                {
                    m_AcqEngine.DoDirectCommand(string.Empty, directCommand);
                    while (!m_IsExecutionComplete)
                        Thread.Sleep(500);
                }
                finally
                {
                    m_AcqEngine.NotifyMsgChanges -= mAcqEngine_NotifyMsgChanges;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "", "ERROR: " + ex.Message);
                throw new Exception(QQQAcqScriptPlugIn.Properties.Resources.IDS_ERR_LCCONDITION, ex);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW_PLUGIN_API_CALLS, "Exit: AgtQQQScript::SCP_LCCondition");
            }
        }
    }
}
