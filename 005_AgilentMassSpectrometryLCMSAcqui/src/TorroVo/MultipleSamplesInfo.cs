/*
 * Stores one fixed set of values for adding several samples, in a class that COM clients can
 * create. The values are sample-name settings, data-file settings with a path, method names and
 * their folders, an injection volume, and sample and replicate counts. Each property is a plain
 * read/write pass-through to its own backing field. Nothing is validated, converted or announced
 * on change, so any value a caller sets is stored and returned exactly as given, including null,
 * zero or a negative number.
 */
using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TorroVo
{
    /// <summary>
    /// ComVisible with a fixed Guid lets COM clients create and call this class through a stable
    /// class identifier. Changing the Guid would break clients registered against the current one.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible (true)]
    [System.Runtime.InteropServices.Guid ("671B8B4C-62BD-49fa-B2A9-D1B230D73760")]
    public class MultipleSamplesInfo : ITallalorVoyMultipleSamplesInfo
    {
        /// <summary>
        /// Sample-name fields. No constructor or initialiser assigns any field, so an unset string
        /// stays null and an unset number stays 0 or false.
        /// </summary>
        private string m_sampleNamePrefix;
        private int m_sampleNameNoofDigits;
        private int m_sampleNameStartValue;
        private int m_sampleNameStep;
        private bool m_sampleAppendCounter;

        /// <summary>
        /// Data-file fields are kept apart from the sample-name fields, so the two counters can
        /// have their own start value, step and digit count.
        /// </summary>
        private int m_dataFileNoOfDigits;
        private int m_dataFileStartValue;
        private int m_dataFileStep;
        private string m_dataFilePrefix;
        private string m_dataFilePath;
        private bool m_dataFileAppendCounter;

        /// <summary>
        /// Method names and their folders are held as separate strings, and nothing here joins a
        /// folder and a name into one path.
        /// </summary>
        private string m_acqMethodPath;
        private string m_daMethodPath;
        private string m_acqMethod;
        private string m_daMethod;
        /// <summary>
        /// Stays 0.0 until a caller sets it.
        /// </summary>
        private double m_injectionVolume;

        /// <summary>
        /// Both counts are stored as given. Nothing here checks that they are positive or derives
        /// one from the other.
        /// </summary>
        private int m_numberofSamples;
        private int m_numberofReplicates;

        #region ITallalorVoyMultipleSamplesInfo Members

        /// <summary>
        /// Each getter in this region returns exactly the last value its setter stored.
        /// </summary>
        public string SampleNamePrefix
        {
            get
            {
                return m_sampleNamePrefix;
            }
            set
            {
                m_sampleNamePrefix = value;
            }
        }

        /// <summary>
        /// There is no clamp, so a digit count of 0 or a negative value is kept as is.
        /// </summary>
        public int SampleNameNoofDigits
        {
            get
            {
                return m_sampleNameNoofDigits;
            }
            set
            {
                m_sampleNameNoofDigits = value;
            }
        }

        public int SampleNameStartValue
        {
            get
            {
                return m_sampleNameStartValue;
            }
            set
            {
                m_sampleNameStartValue = value;
            }
        }

        /// <summary>
        /// A step of 0 or a negative step is accepted unchanged, as are the other numeric settings.
        /// </summary>
        public int SampleNameStep
        {
            get
            {
                return m_sampleNameStep;
            }
            set
            {
                m_sampleNameStep = value;
            }
        }

        public bool SampleAppendCounter
        {
            get
            {
                return m_sampleAppendCounter;
            }
            set
            {
                m_sampleAppendCounter = value;
            }
        }

        public int DataFileNoOfDigits
        {
            get
            {
                return m_dataFileNoOfDigits;
            }
            set
            {
                m_dataFileNoOfDigits = value;
            }
        }

        public int DataFileStartValue
        {
            get
            {
                return m_dataFileStartValue;
            }
            set
            {
                m_dataFileStartValue = value;
            }
        }

        public int DataFileStep
        {
            get
            {
                return m_dataFileStep;
            }
            set
            {
                m_dataFileStep = value;
            }
        }

        public string DataFilePrefix
        {
            get
            {
                return m_dataFilePrefix;
            }
            set
            {
                m_dataFilePrefix = value;
            }
        }

        public string DataFilePath
        {
            get
            {
                return m_dataFilePath;
            }
            set
            {
                m_dataFilePath = value;
            }
        }

        public bool DataFileAppendCounter
        {
            get
            {
                return m_dataFileAppendCounter;
            }
            set
            {
                m_dataFileAppendCounter = value;
            }
        }

        public string AcqMethodPath
        {
            get
            {
                return m_acqMethodPath;
            }
            set
            {
                m_acqMethodPath = value;
            }
        }

        public string DaMethodPath
        {
            get
            {
                return m_daMethodPath;
            }
            set
            {
                m_daMethodPath = value;
            }
        }

        public string AcqMethod
        {
            get
            {
                return m_acqMethod;
            }
            set
            {
                m_acqMethod = value;
            }
        }

        public string DaMethod
        {
            get
            {
                return m_daMethod;
            }
            set
            {
                m_daMethod = value;
            }
        }

        /// <summary>
        /// Stored as a double with no unit conversion or rounding.
        /// </summary>
        public double InjectionVolume
        {
            get
            {
                return m_injectionVolume;
            }
            set
            {
                m_injectionVolume = value;
            }
        }

        public int NumberofSamples
        {
            get
            {
                return m_numberofSamples;
            }
            set
            {
                m_numberofSamples = value;
            }
        }

        public int NumberofReplicates
        {
            get
            {
                return m_numberofReplicates;
            }
            set
            {
                m_numberofReplicates = value;
            }
        }

        #endregion
    }
}
