/*
 * Declares a COM-visible interface made only of get/set properties. It carries the acquisition and
 * DA method names and paths, the parts used to name data files and samples, the injection volume,
 * and the sample and replicate counts.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TorroVo
{
    [ComVisible(true), Guid("9A286E65-0BE6-48c4-9D6A-EA48723DE4E2")]
    public interface ITallalorVoyMultipleSamplesInfo
    {
        string AcqMethod
        {
            get;
            set;
        }

        string AcqMethodPath
        {
            get;
            set;
        }

        string DaMethod
        {
            get;
            set;
        }

        string DaMethodPath
        {
            get;
            set;
        }

        /// <summary>
        /// Data file naming is split into prefix, path, whether a counter is appended, its digit
        /// count, its start value and its step. The interface holds no rule for combining them.
        /// </summary>
        bool DataFileAppendCounter
        {
            get;
            set;
        }

        int DataFileNoOfDigits
        {
            get;
            set;
        }

        string DataFilePath
        {
            get;
            set;
        }

        string DataFilePrefix
        {
            get;
            set;
        }

        int DataFileStartValue
        {
            get;
            set;
        }

        int DataFileStep
        {
            get;
            set;
        }

        /// <summary>
        /// Injection volume is a double, while every count and counter setting here is an int.
        /// </summary>
        double InjectionVolume
        {
            get;
            set;
        }

        int NumberofReplicates
        {
            get;
            set;
        }

        int NumberofSamples
        {
            get;
            set;
        }

        /// <summary>
        /// Sample names use the same scheme as data files: prefix, append flag, digit count, start
        /// value and step.
        /// </summary>
        bool SampleAppendCounter
        {
            get;
            set;
        }

        int SampleNameNoofDigits
        {
            get;
            set;
        }

        string SampleNamePrefix
        {
            get;
            set;
        }

        int SampleNameStartValue
        {
            get;
            set;
        }

        int SampleNameStep
        {
            get;
            set;
        }

    }
}
