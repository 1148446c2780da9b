/*
 * Holds the settings of one trace: a numeric ID, detector and trace names, a Y axis title and
 * multiplier, a collect flag and a run-complete flag. The constructors and properties only store
 * and return these values; nothing here checks them or derives new values from them.
 */
using System;

using Agilent.LCDrivers.RapidControl.DataHelper;
using Agilent.RapidControl.DataInterfaces;



namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    public class TraceInfo
    {
        protected int m_uniqueTraceID;
        protected string m_strDetectorName = "";
        protected string m_strTraceName = "";
        protected string m_strYAxisTitle = "";
        /// <summary>
        /// The float literal converts to exactly 1.0 as a double, so the parameterless constructor
        /// leaves a multiplier of 1.0.
        /// </summary>
        protected double m_dYAxisMultiplier = 1.0f;
        protected bool m_bCollect = false;
        /// <summary>
        /// Starts true and no constructor sets it, so every new instance reports a complete run
        /// until RunComplete is set to false.
        /// </summary>
        protected bool m_runComplete = true;

        /// <summary>
        /// Sets every field except the run-complete flag, storing the values as given with no null
        /// or range check.
        /// </summary>
        public TraceInfo(int uniqueTraceID, string strDetectorName,
            string strTraceName, string strYAxisTitle,
            double dYAxisMultiplier, bool bCollect)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.ModuleTracesDetail, "TraceInfo::TraceInfo");
                m_uniqueTraceID = uniqueTraceID;
                m_strDetectorName = strDetectorName;
                m_strTraceName = strTraceName;
                m_strYAxisTitle = strYAxisTitle;
                m_dYAxisMultiplier = dYAxisMultiplier;
                m_bCollect = bCollect;
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.ErrorTraceLevel, "TraceInfo::TraceInfo", ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.ModuleTracesDetail, "TraceInfo::TraceInfo");
            }
        }

        /// <summary>
        /// Works like the first constructor but takes no detector name, which stays the empty
        /// string.
        /// </summary>
        public TraceInfo(int uniqueTraceID, string strTraceName, string strYAxisTitle,
                double dYAxisMultiplier, bool bCollect)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.ModuleTracesDetail, "TraceInfo::TraceInfo");
                m_uniqueTraceID = uniqueTraceID;
                m_strTraceName = strTraceName;
                m_strYAxisTitle = strYAxisTitle;
                m_dYAxisMultiplier = dYAxisMultiplier;
                m_bCollect = bCollect;
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(TallalorVoyTrace.ErrorTraceLevel, "TraceInfo::TraceInfo", ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.ModuleTracesDetail, "TraceInfo::TraceInfo");
            }
        }
        /// <summary>
        /// Leaves every field at its initial value: ID 0, empty strings, multiplier 1.0, collect
        /// false and run complete true.
        /// </summary>
        public TraceInfo()
        {

        }

        /// <summary>
        /// The setter accepts any value; nothing in this class makes the ID unique.
        /// </summary>
        public int UniqueTraceID
        {
            get
            {
                return m_uniqueTraceID;
            }
            set
            {
                m_uniqueTraceID = value;
            }
        }

        public bool RunComplete
        {
            get
            {
                return m_runComplete;
            }
            set
            {
                m_runComplete = value;
            }
        }

        public string DetectorName
        {
            get
            {
                return m_strDetectorName;
            }
            set
            {
                m_strDetectorName = value;
            }
        }

        public string TraceName
        {
            get
            {
                return m_strTraceName;
            }
            set
            {
                m_strTraceName = value;
            }
        }

        public string YAxisTitle
        {
            get
            {
                return m_strYAxisTitle;
            }
            set
            {
                m_strYAxisTitle = value;
            }
        }

        /// <summary>
        /// Only stored here; this class applies no scaling with it.
        /// </summary>
        public double YAxisMultiplier
        {
            get
            {
                return m_dYAxisMultiplier;
            }
            set
            {
                m_dYAxisMultiplier = value;
            }
        }
        /// <summary>
        /// False unless set by the first two constructors or by this setter.
        /// </summary>
        public bool Collect
        {
            get
            {
                return m_bCollect;
            }
            set
            {
                m_bCollect = value;
            }
        }
    }
}
