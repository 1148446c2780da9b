/*
 * Gathers the Y values of one signal as a series of arrays, together with its X start, X step and
 * naming labels. AddYArrayToList appends an array and adds its length to a running total.
 * GetAllYData uses that total to size a single array and copies the stored arrays into it in the
 * order they were added. ClearData resets the data and X values so the object can be filled again,
 * while names, labels and the save flag are kept.
 */
using System;
using System.Collections.Generic;






namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    //' Holds the single trace data and related variables
    public class TraceData
    {
        /// <summary>
        /// -1 marks an X start that has not been set, and ClearData puts it back to -1.
        /// </summary>
        protected double m_XStart = -1; // X start value
        protected double m_XDelta = -1; //  X axis interval
        protected List<double[]> m_YArrayList = null; //  YAxis values in the signal
        /// <summary>
        /// Sum of the lengths of all arrays in m_YArrayList. GetAllYData sizes its output from it,
        /// so it must change with every add and clear.
        /// </summary>
        protected int m_TotYData = 0;
        protected string m_SignalName = null; //  signal name ("UVVis 1", "UVVis 2", etc.)
        protected string m_SignalDescription = null; //  signal description ("Front 1", "Back 1", "Front 2", "Back 2", "Sig 1", "Sig 2")
        protected string m_YAxisLabel = null;//  Yaxis label e.g. mV_uV
        /// <summary>
        /// Not reset by ClearData; it changes only through DoneDataSave.
        /// </summary>
        protected bool m_DoneDataSave = false; // flag to indicate if the data save routine has been called for this structure.

        /// <summary>
        /// Reset to false by ClearData; otherwise it changes only through IsSignalDiscriptionSet.
        /// </summary>
        private bool m_isSignalDiscriptionSet = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public TraceData()
        {
            // The list is created here so the methods can use it without a null check.
            m_YArrayList = new List<double[]>();
        }

        public bool DoneDataSave
        {
            get
            {
                return m_DoneDataSave;
            }
            set
            {
                m_DoneDataSave = value;
            }
        }
        public double XStart
        {
            get
            {
                return m_XStart;
            }
            set
            {
                m_XStart = value;
            }
        }
        public double XDelta
        {
            get
            {
                return m_XDelta;
            }
            set
            {
                m_XDelta = value;
            }
        }

        public string SignalName
        {
            get
            {
                return m_SignalName;
            }
            set
            {
                m_SignalName = value;
            }
        }

        /// <summary>
        /// //  signal description ("Front 1", "Back 1", "Front 2", "Back 2", "Sig 1", "Sig 2")
        /// </summary>
        public string SignalDescription
        {
            get
            {
                return m_SignalDescription;
            }
            set
            {
                m_SignalDescription = value;
            }
        }
        /// <summary>
        ///  Yaxis label e.g. mV_uV
        /// </summary>
        public string YAxisLabel
        {
            get
            {
                return m_YAxisLabel;
            }
            set
            {
                m_YAxisLabel = value;
            }
        }
        /// <summary>
        /// //  flag to indicate if the signal description string has been set.
        /// </summary>
        public bool IsSignalDiscriptionSet
        {
            get
            {
                return m_isSignalDiscriptionSet;
            }
            set
            {
                m_isSignalDiscriptionSet = value;
            }
        }

        public void AddYArrayToList(double[] yArray)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.ModuleTracesDetail, "TraceData::AddYArrayToList");
                // Arrays are stored by reference, so later changes to the caller's array show up
                // in GetAllYData.
                m_YArrayList.Add(yArray);
                // For example, adding arrays of length 3 and then 2 leaves the total at 5.
                m_TotYData = m_TotYData + yArray.Length;

            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.ErrorTraceLevel, "TraceData::AddYArrayToList", ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.ModuleTracesDetail, "TraceData::AddYArrayToList");
            }
        }

        public void ClearData()
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.ModuleTracesDetail, "TraceData::ClearData");
                // An empty list has nothing to release. Capacity is set to 0 after Clear so the
                // list also drops its backing storage.
                if (m_YArrayList.Count > 0)
                {
                    m_YArrayList.Clear();
                    m_YArrayList.Capacity = 0;
                    m_TotYData = 0;
                }
                // Both X values go back to the -1 unset marker even when no data was held.
                m_XDelta = -1;
                m_XStart = -1;
                m_isSignalDiscriptionSet = false;
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.ErrorTraceLevel, "TraceData::ClearData", ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.ModuleTracesDetail, "TraceData::ClearData");
            }
        }

        public void GetAllYData(out double[] ydata)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.ModuleTracesDetail, "TraceData::ClearData");
                int tIdx = 0;
                int tCnt = m_YArrayList.Count;
                // The output length comes from the running total, so the copies below fill it
                // exactly. With arrays of length 3 and 2, ydata has 5 slots and the second array
                // starts at index 3. An empty list gives a zero-length array.
                ydata = new double[m_TotYData];
                for (int i = 0; i < tCnt; i++)
                {
                    m_YArrayList[i].CopyTo(ydata, tIdx);
                    tIdx = tIdx + m_YArrayList[i].Length;

                }
            }
            catch (Exception ex)
            {
                ydata = null;
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.ErrorTraceLevel, "TraceData::ClearData", ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.ModuleTracesDetail, "TraceData::ClearData");
            }
        }

    }
}
