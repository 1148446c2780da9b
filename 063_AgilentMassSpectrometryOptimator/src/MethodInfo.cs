/*
 * Holds one optimizer method's descriptive fields, read from an XML node, and builds QQQ
 * acquisition methods for it through a factory. The shared run data object passed at construction
 * supplies the template method path, the run directory, the data path and the project name.
 * CreateQQQMethod first settles on a run directory, either the one in the run data or a generated
 * time-stamped one, and creates it on disk. It then asks the factory for the requested method
 * type, using a methods subfolder of that directory, and both stores the result in the field for
 * that type and returns it.
 */
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System;
using System.Reflection;

using Agilent.MassSpectrometry.LCMSAcquisition;
using TraceMe = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    internal class MethodInfo
    {
        /// <summary>
        /// Filled by SetMethodInfo; the Method getter returns the result of Copy() on this value,
        /// while the setter stores the given value itself.
        /// </summary>
        private METHOD_INFO m_Method;
        private string m_Ph1MethodName = string.Empty;
        private string m_Ph2MethodName = string.Empty;
        private string m_Ph3MethodName = string.Empty;
        List<string> m_CompoundIDs = new List<string>();
        private int m_ActiveCompIndex;
        private OptimatorRunData m_pOptRunData;
        /// <summary>
        /// Set as a side effect of CreateQQQMethod; the generator method declares a local with the
        /// same name that shadows it.
        /// </summary>
        private string optRunDir = "";
        /// <summary>
        /// Created with the object, so Compounds returns the same instance on every call.
        /// </summary>
        private CompoundInfoList m_CompoundInfoList = new CompoundInfoList();

        /// <summary>
        /// One field per built method type; each CreateQQQMethod call overwrites only the field
        /// matching the requested type.
        /// </summary>
        private QQQMRMMethod m_QQQMRMMethod;
        private QQQMS2FullScanMethod m_QQQMS2FullScanMethod;
        private QQQMS2SIMMethod m_QQQMS2SIMMethod;
        private QQQPIScanMethod m_QQQPIScanMethod;
        private QQQPIScanNarrowMethod m_QQQPIScanNarrowMethod;
        private QQQDynamicMRMMethod m_QQQDynamicMRMMethod;

        public MethodInfo(OptimatorRunData pOptRunData)
        {
            m_pOptRunData = pOptRunData;
        }
        /// <summary>
        /// SetMethodInfo does not read the run data, so filling the method fields before storing it
        /// has no effect on the result.
        /// </summary>
        public MethodInfo(OptimatorRunData pOptRunData, XmlNode xmlnodeMethod)
        {
            SetMethodInfo(xmlnodeMethod);
            m_pOptRunData = pOptRunData;
        }

        public CompoundInfoList Compounds
        {
            get
            {
                return m_CompoundInfoList;
            }
        }
        public METHOD_INFO Method
        {
            get
            {
                return m_Method.Copy();
            }

            set
            {
                m_Method = value;
            }
        }

        /// <summary>
        /// Reads six child elements by name. SelectSingleNode returns null for a missing element,
        /// so reading its InnerText throws; the exception is traced and rethrown, and any fields
        /// read before it stay set.
        /// </summary>
        public void SetMethodInfo(XmlNode xmlnodeMethod)
        {
            const string FXN = "MethodInfo.SetMethodInfo";
            TraceMe.Entry(TraceMe.TRACE_LEVEL_2, FXN);

            try
            {
                XmlNode xnodeTemp = null;
                xnodeTemp = xmlnodeMethod.SelectSingleNode("ProjectMethodID");
                m_Method.methodID = xnodeTemp.InnerText;
                xnodeTemp = xmlnodeMethod.SelectSingleNode("MethodName");
                m_Method.methodName = xnodeTemp.InnerText;
                xnodeTemp = xmlnodeMethod.SelectSingleNode("Polarity");
                m_Method.polarity = xnodeTemp.InnerText;
                xnodeTemp = xmlnodeMethod.SelectSingleNode("IonMode");
                m_Method.ionMode = xnodeTemp.InnerText;
                xnodeTemp = xmlnodeMethod.SelectSingleNode("IonSource");
                m_Method.ionSource = xnodeTemp.InnerText;
                xnodeTemp = xmlnodeMethod.SelectSingleNode("Comments");
                m_Method.comments = xnodeTemp.InnerText;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACE_LEVEL_2, FXN, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_LEVEL_2, FXN);
            }
        }

        public QQQMethod CreateQQQMethod(QQQMethodType methodType)
        {
            const string FXN = "MethodInfo.CreateQQQMethod";
            TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

            try
            {
                QQQMethodFactory methFactory = new QQQMethodFactory();
                string optTemplatepath = m_pOptRunData.OptimatorMethod;

                optRunDir = m_pOptRunData.OptimatorRunDataDirectory;
                // A null or empty directory in the run data leads to a generated, time-stamped
                // path under the data path.
                if (string.IsNullOrEmpty(optRunDir))
                {
                    optRunDir = GenerateOptRunDirectoryPath();

                }
                // CreateDirectory does nothing if the folder already exists; the methods subfolder
                // is only named here and handed to the factory.
                System.IO.Directory.CreateDirectory(optRunDir);
                string optMethFolder = Path.Combine(optRunDir, "methods");

                Compounds.GetActiveCompoundInfo();

                switch (methodType)
                {
                    case QQQMethodType.MS2SIM:
                        // The as cast yields null if the factory returns some other type, so in
                        // that case both the stored field and the return value are null.
                        m_QQQMS2SIMMethod = methFactory.CreateMethod(QQQMethodType.MS2SIM, m_pOptRunData, optTemplatepath, optMethFolder) as QQQMS2SIMMethod;
                        return m_QQQMS2SIMMethod;
                    case QQQMethodType.PISCAN:
                        m_QQQPIScanMethod = methFactory.CreateMethod(QQQMethodType.PISCAN, m_pOptRunData, optTemplatepath, optMethFolder) as QQQPIScanMethod;
                        return m_QQQPIScanMethod;
                    case QQQMethodType.MRM:
                        m_QQQMRMMethod = methFactory.CreateMethod(QQQMethodType.MRM, m_pOptRunData, optTemplatepath, optMethFolder) as QQQMRMMethod;
                        return m_QQQMRMMethod;
                    case QQQMethodType.DYNAMICMRM:
                        m_QQQDynamicMRMMethod = methFactory.CreateMethod(QQQMethodType.DYNAMICMRM, m_pOptRunData, optTemplatepath, optMethFolder) as QQQDynamicMRMMethod;
                        return m_QQQDynamicMRMMethod;
                    case QQQMethodType.PISCAN_NARROW:
                        m_QQQPIScanNarrowMethod = methFactory.CreateMethod(QQQMethodType.PISCAN_NARROW, m_pOptRunData, optTemplatepath, optMethFolder) as QQQPIScanNarrowMethod;
                        return m_QQQPIScanNarrowMethod;
                    // A method type with no case here builds nothing and returns null.
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_LEVEL_1, FXN);
            }
        }
        
        private string GenerateOptRunDirectoryPath()
        {
            const string FXN = "MethodInfo.GenerateOPtRunDirectoryPath";
            TraceMe.Entry(TraceMe.TRACE_LEVEL_2, FXN);

            try
            {
                string optRunDir = "";
                DateTime dt = System.DateTime.Now;
                // Gives a two-digit day, abbreviated month name, four-digit year, then 12-hour
                // hours, minutes and seconds, followed by the AM/PM designator, which hh alone
                // would not show.
                String optDataDir = dt.ToString("ddMMMyyyy_hhmmss_tt");
                // Only spaces are replaced, so a project named "Test Run 1" yields "Test_Run_1_"
                // followed by the time stamp.
                string projName = m_pOptRunData.ProjectName.Replace(" ", "_");
                optRunDir = projName + "_" + optDataDir;
                optRunDir = m_pOptRunData.OptimatorDataPath + "\\" + optRunDir;
                return optRunDir;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACE_LEVEL_2, FXN, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_LEVEL_2, FXN);
            }
        }
    }
}
