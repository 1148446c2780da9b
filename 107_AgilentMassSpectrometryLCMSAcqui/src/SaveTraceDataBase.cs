/*
 * Buffers trace data for one device, one slot per signal, and writes it out through an
 * ILCDataWriter. The base class creates the slots, works out signal names (from a shared reorder
 * file when the device is listed there, else letters), scales and appends Y data, and stores X
 * start and spacing once per slot. The two subclasses differ in their writer call: aux traces
 * become chromatograms, chrom traces become signals. Both convert X from seconds to minutes and
 * clear the buffers after a device block is written. Call order is constructor, AddSignalInfo and
 * AddXData, then AddYArrayToList any number of times, then SaveToDataFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Agilent.MassSpectrometry.Acquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    public class SaveTraceDataBase
    {
        protected string m_DeviceName;
        protected string m_ModelNumber;
        protected int m_OrdinalNumber;
        protected string m_SerialNumber;
        protected int m_DeviceTypeID;

        /// <summary>
        /// One TraceData per signal; a signal index is a position in this list, so valid indices
        /// run from 0 to totSignal - 1.
        /// </summary>
        protected List<TraceData> m_TraceDataList;
        /// <summary>
        /// Static, so the reorder file is parsed by the first instance only, and every later device
        /// reuses that parser.
        /// </summary>
        protected static IDalvoZo m_reOrderFileParser;

        /// <summary>
        /// Set only in FindOutNeedChangeDataSignalNameOrNot and never cleared afterwards; it
        /// selects the naming branch in AddSignalInfo.
        /// </summary>
        protected bool m_needToChangeSignalName;
        /// <summary>
        /// Only checked for null before trace messages; nothing in this class writes to the stream.
        /// </summary>
        protected StreamWriter m_LogFile;

        public string DeviceName
        {
            get { return m_DeviceName; }
            set { m_DeviceName = value; } 
        }


        /// <summary>
        /// With totSignal 0 or less the list stays empty, and every index-checked method then
        /// ignores its input. Failures, such as a missing reorder file, are traced and rethrown
        /// from the constructor.
        /// </summary>
        public SaveTraceDataBase(string deviceName,string modelNumber,int ordialNumber,string serialNumber,
           int deviceTypeID ,int totSignal,StreamWriter logFile)
        {        
            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "SaveTraceDataBase::SaveTraceDataBase");
                m_DeviceName = deviceName;
                m_ModelNumber = modelNumber;
                m_OrdinalNumber = ordialNumber;
                m_SerialNumber = serialNumber;
                m_DeviceTypeID = deviceTypeID;
                m_LogFile = logFile;

                m_TraceDataList = new List<TraceData>();
                for (int i = 0; i < totSignal; i++)
                {
                    TraceData td = new TraceData();
                    m_TraceDataList.Add(td);
                }

                FindOutNeedChangeDataSignalNameOrNot();
            }
            catch (Exception Error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "SaveTraceDataBase::SaveTraceDataBase", Error.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "SaveTraceDataBase::SaveTraceDataBase");
            }
        }

        //If the device is listed in the signal reorder file, its data signals are renamed from that file.
        //otherwise, names like A,B,C... will be assigned to data signals.
        public void FindOutNeedChangeDataSignalNameOrNot()
        {
            try
            {
                // The file is loaded only while the shared parser is null, so a failed load leaves
                // it null and the next instance tries again.
                if (m_reOrderFileParser == null)
                {
                    System.Xml.XmlDocument reorderXmlDoc = new System.Xml.XmlDocument();
                    Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex sysHelper = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex();
                    string acqHome = sysHelper.GetAcqHome();
                    // The path is built by appending a relative path to the acquisition home
                    // string as it is, so that string must end with a separator.
                    string fileFullPath = string.Format("{0}Configuration\\system\\LI\\DataSignalReOrder.xml", acqHome);
                    reorderXmlDoc.Load(fileFullPath);
                    string configString = reorderXmlDoc.InnerXml;
                    m_reOrderFileParser = new DalvoZoBase();
                    m_reOrderFileParser.SetSchemaPath("");
                    m_reOrderFileParser.SetNameValueXMLString(configString);
                }

                String[] groups = null;
                m_reOrderFileParser.GroupEnumerator(out groups);
                for (int groupIdx = 0; groupIdx < groups.Length; groupIdx++)
                {
                    // Device names match group names exactly, with case, using string.Equals.
                    if (m_DeviceName.Equals(groups[groupIdx]))
                    {
                        m_needToChangeSignalName = true;
                        break;
                    }                                        
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void ClearData()
        {
            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "SaveTraceDataBase::ClearData");
                for (int i = 0; i < m_TraceDataList.Count; i++)
                {
                    m_TraceDataList[i].ClearData();
                }
            }
            catch (Exception error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "SaveTraceDataBase::ClearData", error.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "SaveTraceDataBase::ClearData");
            }
        }

        /// <summary>
        /// Sets the display name, description and Y-axis label of one slot. Indices at or past the
        /// slot count are ignored without error.
        /// </summary>
        public void AddSignalInfo(int signalIdx,string signalName,string signalDescription, string yAxisLabel)
        {
            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "SaveTraceDataBase::AddSignalInfo");
                if ((m_TraceDataList != null) && (signalIdx < m_TraceDataList.Count))
                {
                    string newName = signalName;
                    
                    if (m_needToChangeSignalName)
                    {
                        ITallalorVoyNameValueItem nameValueItmReorder = null;
                        // The device name is the group and the incoming signal name is the key; if
                        // no item is found, the original signal name is kept.
                        m_reOrderFileParser.GetNameValueItem(m_DeviceName, signalName, out nameValueItmReorder);
                        if (nameValueItmReorder != null)
                        {
                            newName = nameValueItmReorder.Value;
                        }
                    }
                    else
                    {
                        // Letter names count up from 'A' by index: signalIdx 0 gives "A" and 2
                        // gives "C".
                        char ch = 'A';
                        int ich = Convert.ToInt32(ch);
                        ich += signalIdx;
                        char converted = Convert.ToChar(ich);
                        newName = String.Format("{0}", converted);
                    }
                    char[] charSeparators = new char[] { ':' };
                    // The description is the last colon-separated part of the original name,
                    // whichever naming branch ran: "DAD1:Sig A" gives "Sig A", and a name with no
                    // colon is used whole.
                    string[] result = signalName.Split(charSeparators);
                    int  iResult = result.Length;
                    m_TraceDataList[signalIdx].SignalDescription = result[iResult-1];
                    m_TraceDataList[signalIdx].SignalName = newName;
                    m_TraceDataList[signalIdx].YAxisLabel = yAxisLabel;
                    
                    string strToPrint = string.Empty;
                    strToPrint = string.Format("signalIdx: {0} SignalDescription:{1},SignalName:{2},yAxisLabel:{3}\n", signalIdx, 
                        m_TraceDataList[signalIdx].SignalDescription,
                        m_TraceDataList[signalIdx].SignalName,                         
                        m_TraceDataList[signalIdx].YAxisLabel);
                    TraceMe.TracePrint((int)TraceLevels.FuncArgs, "SaveTraceDataBase::AddSignalInfo", strToPrint);
                }
            }
            catch (Exception error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "SaveTraceDataBase::AddSignalInfo", error.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "SaveTraceDataBase::AddSignalInfo");
            }
        }

        /// <summary>
        /// Scales the caller's array in place before storing it, so the caller sees the changed
        /// values: [1.5, 2] with multiplier 1000 becomes [1500, 2000].
        /// </summary>
        public void AddYArrayToList(int signalIdx, double[] yArray, double YAxisMultiplier)
        {
            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "SaveTraceDataBase::AddYArrayToList");
                if ((m_TraceDataList != null) && (signalIdx < m_TraceDataList.Count))
                {
                    for (int i = 0; i < yArray.Length; i++)
                    {
                        yArray[i] = yArray[i] * YAxisMultiplier;
                    }
                    m_TraceDataList[signalIdx].AddYArrayToList(yArray);
                    // The check is only on the log file reference; the message itself goes through
                    // TraceMe.
                    if (m_LogFile != null)
                    {
                        string outputString = string.Format("SaveTraceDataBase::AddYArrayToList: for signalIdx {0}, device {1}\n", signalIdx, m_DeviceName);
                        TraceMe.TracePrint((int)TraceLevels.FuncArgs, "SaveTraceDataBase::AddYArrayToList", outputString);
                    }
                }
            }
            catch (Exception error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "SaveTraceDataBase::AddYArrayToList", error.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "SaveTraceDataBase::AddYArrayToList");
            }
        }

        /// <summary>
        /// Stores X start and spacing for one slot only while both stored values are still -1, so
        /// the first call for a slot wins and later calls change nothing.
        /// </summary>
        public void AddXData(int signalIdx, double XStart, double XDelta)
        {
             try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "SaveTraceDataBase::AddXData");
                if ((m_TraceDataList != null) && (signalIdx < m_TraceDataList.Count) && (m_TraceDataList[signalIdx].XDelta == -1) && (m_TraceDataList[signalIdx].XStart == -1))
                //it had been retrived and the same traceDataList is working currently, don't need to get each time
                {
                    m_TraceDataList[signalIdx].XDelta = XDelta;
                    m_TraceDataList[signalIdx].XStart = XStart;
                    if (m_LogFile != null)
                    {
                        string outputString = string.Format("SaveTraceDataBase::AddXArrayToList: for signalIdx {0}, device {1}\n", signalIdx, m_DeviceName);
                        outputString = string.Format("{0} XStart:{1}, XDelta:{2}\n", outputString, XStart, XDelta);
                        TraceMe.TracePrint((int)TraceLevels.FuncArgs, "SaveTraceDataBase::AddXData", outputString);
                    }
                }
            }
            catch (Exception error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "SaveTraceDataBase::AddXData", error.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "SaveTraceDataBase::AddXData");
            }
        }

        /// <summary>
        /// Replaces a slot's description with the trace info's SignalID, but only when the slot
        /// says no description was set. Out-of-range indices return early, and the finally block
        /// still traces the exit.
        /// </summary>
        public void UpdateSignalInfo(int signalId, IRCTraceInfoEx traceInfo)
        {
            string curFuncName = "SaveTraceDataBase.AddXData";
            TraceMe.Entry((int)TraceLevels.FuncArgs, curFuncName);

            try
            {
                if ((m_TraceDataList == null) || (signalId >= m_TraceDataList.Count))
                {
                    TraceMe.TraceInfo((int)TraceLevels.FuncArgs, curFuncName, "m_TraceDataList is null or Signal index is greater than signal count.");
                    return;
                }
                if (!m_TraceDataList[signalId].IsSignalDiscriptionSet)
                {
                    TraceMe.TraceInfo((int)TraceLevels.FuncArgs, curFuncName, "Old Signal Description for signal id " + signalId + " is " + m_TraceDataList[signalId].SignalDescription);
                    m_TraceDataList[signalId].SignalDescription = traceInfo.SignalID;
                    TraceMe.TraceInfo((int)TraceLevels.FuncArgs, curFuncName, "Updated Signal description for signal id " + signalId + "New Signal Description = " + m_TraceDataList[signalId].SignalDescription);
                }
            }
            catch (Exception Error)
            {
                TraceMe.TraceException((int)TraceLevels.FuncArgs, curFuncName, Error);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, curFuncName);
            }
        }
    }

    /// <summary>
    /// contains all the AuxTraces related functionality
    /// </summary>
    class SaveAuxTraceData : SaveTraceDataBase
    {
        public SaveAuxTraceData(string deviceName, string modelNumber, int ordialNumber, string serialNumber,
           int deviceTypeID, int totSignal, StreamWriter logFileObj)
            : base(deviceName, modelNumber, ordialNumber, serialNumber, deviceTypeID, totSignal, logFileObj)
        { }

        /// <summary>
        /// Writes every slot that has Y data as a chromatogram inside one device block, then clears
        /// the buffers. It returns true whenever it does not throw, and exceptions are rethrown.
        /// </summary>
        public bool SaveToDataFile(ILCDataWriter lcwriter)
        {
            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "SaveAuxTraceData::SaveAuxTraceData");

                // With no slots at all, the writer is never touched.
                if (m_TraceDataList.Count <= 0)
                    return true;

                bool isbegin = false;
                for (int i = 0; i < m_TraceDataList.Count; i++)
                {
                    double[] yDataArray = null;
                    m_TraceDataList[i].GetAllYData(out yDataArray);

                    // Empty slots are skipped, and the device block is opened only for the first
                    // non-empty one, so a device with no data writes no block.
                    if (yDataArray.Length <= 0)
                        continue;

                    if (!isbegin)
                    {
                        lcwriter.StartRCDevice(m_DeviceName, m_ModelNumber, m_OrdinalNumber, m_SerialNumber);
                        isbegin = true;
                    }

                    //convert x axis from second to minute
                    lcwriter.AddChromatogram(m_TraceDataList[i].SignalName, m_TraceDataList[i].SignalDescription,
                        m_TraceDataList[i].XStart / 60, m_TraceDataList[i].XDelta / 60,
                        m_TraceDataList[i].YAxisLabel, yDataArray);

                }
                // ClearData runs only after the block is closed; if a writer call throws first,
                // the buffered data stays in the list.
                if (isbegin)
                {
                    lcwriter.EndRCDevice();
                    ClearData();
                }

                return true;
            }
            catch (Exception error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "SaveAuxTraceData::SaveAuxTraceData", error.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "SaveAuxTraceData::SaveAuxTraceData");
            }
        }
    }

    /// <summary>
    /// contains all the chroTraces related functionality
    /// </summary>
    class SaveChromTraceData : SaveTraceDataBase
    {
        public SaveChromTraceData(string deviceName, string modelNumber, int ordialNumber, string serialNumber,
           int deviceTypeID, int totSignal, StreamWriter logFileObj)
            : base(deviceName, modelNumber, ordialNumber, serialNumber, deviceTypeID, totSignal, logFileObj)
        { }

        /// <summary>
        /// Same flow as the aux version, including the seconds-to-minutes conversion (XStart 30
        /// becomes 0.5), but each slot is written with AddSignal instead of AddChromatogram.
        /// </summary>
        public bool SaveToDataFile(ILCDataWriter lcwriter)
        {
            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "SaveChromTraceData::SaveChromTraceData");

                if (m_TraceDataList.Count <= 0)
                    return true;

                bool isbegin = false;
                for (int i = 0; i < m_TraceDataList.Count; i++)
                {
                    double[] yDataArray = null;
                    m_TraceDataList[i].GetAllYData(out yDataArray);

                    if (yDataArray.Length <= 0)
                        continue;

                    if (!isbegin)
                    {
                        lcwriter.StartRCDevice(m_DeviceName, m_ModelNumber, m_OrdinalNumber, m_SerialNumber);
                        isbegin = true;
                    }
                    //convert from second to minute
                    lcwriter.AddSignal(m_TraceDataList[i].SignalName, m_TraceDataList[i].SignalDescription,
                        m_TraceDataList[i].XStart / 60, m_TraceDataList[i].XDelta / 60,
                        m_TraceDataList[i].YAxisLabel, yDataArray);
                }
                // Closing and clearing happen only when at least one slot was written.
                if (isbegin)
                {
                    lcwriter.EndRCDevice();
                    ClearData();
                }

                return true;
            }
            catch (Exception error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "SaveChromTraceData::SaveChromTraceData", error.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "SaveChromTraceData::SaveChromTraceData");
            }
        }
    }

}
