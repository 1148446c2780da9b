/*
 * Loads the optimizer's tuning parameters from OptimizerConfig.xml under
 * VoyagerAdapter.optimatorConfigHome into public fields. Init picks the dwell-time element by
 * application mode and the maximum-scan-segment element by instrument model, then reads the
 * remaining values by element name. It also sets the shared Utilities.DO_PROFILE flag to the
 * opposite of UseEstimatedMZ. Any load or parse failure is traced and rethrown as an
 * OptimizerException, so these fields hold configured values only after Init has succeeded.
 */
using System;

using System.Xml;
using Agilent.MassSpectrometry.Optimator.Shared;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    /// <summary>
    /// Class containing optimizer parameters.
    /// These are read from the OptimizerConfig.xml file
    /// </summary>
    /// 
    [System.Reflection.ObfuscationAttribute(Feature = "renaming")]
    public class ConfigParams
    {
        /// <summary>
        /// Init reads this from DwellTimeForPeptide in PEPTIDE mode and from DwellTime otherwise.
        /// </summary>
        public int dwellTime;
        public int PIScanTime;
        public int PIScanNarrowTime;
        public int maxAdductIon;
        public float amuWindowPrecIon;
        public float amuWindowProductIon;
        public float PIScanHighMassDelta;
        public int PIScanMaxPeaks;
        public int numProductIons;
        public int numFineFragmentorSteps;
        public int numFineCESteps;
        public int interactiveRun;
        public float lowMassMargin;
        public float highMassMargin;
        public float narrowProfileLowMassWindow;
        public float narrowProfileHighMassWindow;

        /// <summary>
        /// Kept as the raw integer from RequireProductIonsGreaterThanPrecursor, not converted to a
        /// bool.
        /// </summary>
        public int requireProductIonGreaterThanPrecursor;
        /// <summary>
        /// True only when timeFilterEnable is exactly "1".
        /// </summary>
        public bool bTimeFilterEnable;
        public float timeFilterPeakWidth;
        public int maxFragmentorSteps;
        public int maxCESteps;
        public float PIScanStepSize;
        public int MRMStepSize;
        public int MRMStepSizeForKnownCE;
        /// <summary>
        /// Mirrors UseEstimatedMZ, and Init also sets Utilities.DO_PROFILE to its inverse.
        /// </summary>
        public bool bUseEstimatedMZ;
        public bool bPrintDetailedReport;
        public int averageSpectrumThreshold;
        public int productIonAbundThreshold;
        /// <summary>
        /// Read from MaxScanSegmentForG6410A when msModel equals that string ignoring case, and
        /// from MaxScanSegment otherwise.
        /// </summary>
        public int MaxScanGegmentAllowed;
        /// <summary>
        /// Optional. It stays at its current value when the element is missing or empty, and
        /// becomes 0 when the text does not parse.
        /// </summary>
        public float cellAccelVoltage;
        public float cellAccelVoltageForPeptide;
        /// <summary>
        /// Populates the object with values from 
        /// the optimizer configuration file parameter
        /// </summary>
        internal void Init(OPTIMIZER_APPMODE optimizerMode, string msModel)
        {
            string msgLabel = "ConfigParams.Init";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                XmlDocument doc = new XmlDocument();
                // A null XmlResolver stops Load from resolving external resources, such as DTDs or
                // entities, that the file refers to.
                doc.XmlResolver = null;
                // A missing or malformed file throws here, and the catch rethrows it as
                // OptimizerException.
                doc.Load(VoyagerAdapter.optimatorConfigHome + "\\OptimizerConfig.xml");
                XmlNode tmpNode;

                if (optimizerMode == OPTIMIZER_APPMODE.PEPTIDE)
                {
                    // Each //Name query returns the first element with that name anywhere in the
                    // document. A missing required element yields a null node, and the resulting
                    // NullReferenceException is reported as OptimizerException.
                    tmpNode = doc.SelectSingleNode("//DwellTimeForPeptide");
                    dwellTime = Convert.ToInt32(tmpNode.InnerText);
                }
                else
                {
                    tmpNode = doc.SelectSingleNode("//DwellTime");
                    dwellTime = Convert.ToInt32(tmpNode.InnerText);
                }
                tmpNode = doc.SelectSingleNode("//PIScanTime");
                PIScanTime = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//PIScanNarrowTime");
                PIScanNarrowTime = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//MaxAdductIons");
                maxAdductIon = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//amuWindowPrecursorIon");
                // Unlike CompoundInfo, these Convert calls use the current culture, so decimal
                // values in the file are read with the machine's decimal separator.
                amuWindowPrecIon = Convert.ToSingle(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//amuWindowProductIon");
                amuWindowProductIon = Convert.ToSingle(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//PIScanHighMassDelta");
                PIScanHighMassDelta = Convert.ToSingle(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//PIScanMaxPeaks");
                PIScanMaxPeaks = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//numProductIons");
                numProductIons = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//numFineFragmentorSteps");
                numFineFragmentorSteps = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//numFineCESteps");
                numFineCESteps = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//interactiveRun");
                interactiveRun = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//lowMassMargin");
                lowMassMargin = Convert.ToSingle(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//highMassMargin");
                highMassMargin = Convert.ToSingle(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//NarrowProfileLowMassWindow");
                narrowProfileLowMassWindow = Convert.ToSingle(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//NarrowProfileHighMassWindow");
                narrowProfileHighMassWindow = Convert.ToSingle(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//RequireProductIonsGreaterThanPrecursor");
                requireProductIonGreaterThanPrecursor = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//timeFilterEnable");
                // Flags are true only for the exact text "1". Text such as "true", "yes" or "1 "
                // with a trailing space reads as false.
                if (tmpNode.InnerText == "1")
                {
                    bTimeFilterEnable = true;
                }
                else
                {
                    bTimeFilterEnable = false;
                }
                tmpNode = doc.SelectSingleNode("//timeFilterPeakWidth");
                timeFilterPeakWidth = Convert.ToSingle(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//maxFragmentorSteps");
                maxFragmentorSteps = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//maxCESteps");
                maxCESteps = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//PIScanStepSize");
                PIScanStepSize = Convert.ToSingle(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//MRMStepSize");
                MRMStepSize = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//MRMStepSizeForKnownCE");
                MRMStepSizeForKnownCE = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//UseEstimatedMZ");
                if (tmpNode.InnerText == "1")
                {
                    bUseEstimatedMZ = true;
                    // DO_PROFILE is a static on Utilities, so this changes it for all code that
                    // reads it, not only for this instance.
                    Utilities.DO_PROFILE = false;
                }
                else
                {
                    bUseEstimatedMZ = false;
                    Utilities.DO_PROFILE = true;
                }
                tmpNode = doc.SelectSingleNode("//PrintDetailedReport");
                if (tmpNode.InnerText == "1")
                {
                    bPrintDetailedReport = true;
                }
                else
                {
                    bPrintDetailedReport = false;
                }
                tmpNode = doc.SelectSingleNode("//averageSpectrumThreshold");
                averageSpectrumThreshold = Convert.ToInt32(tmpNode.InnerText);
                tmpNode = doc.SelectSingleNode("//productIonAbundThreshold");
                productIonAbundThreshold = Convert.ToInt32(tmpNode.InnerText);
                // The comparison ignores case. A null msModel does not match and falls through to
                // MaxScanSegment.
                if (string.Compare(msModel, "G6410A", true) == 0)
                {
                    tmpNode = doc.SelectSingleNode("//MaxScanSegmentForG6410A");
                    MaxScanGegmentAllowed = Convert.ToInt32(tmpNode.InnerText);
                }
                else
                {
                    tmpNode = doc.SelectSingleNode("//MaxScanSegment");
                    MaxScanGegmentAllowed = Convert.ToInt32(tmpNode.InnerText);
                }

                tmpNode = doc.SelectSingleNode("//CellAccelVoltage");
                // These two voltages are the only optional entries. A missing or empty element
                // leaves the field unchanged.
                if (tmpNode != null && tmpNode.InnerText != string.Empty)
                {
                    // TryParse sets the field to 0 on failure instead of throwing.
                    float.TryParse(tmpNode.InnerText, out cellAccelVoltage);
                }
                tmpNode = doc.SelectSingleNode("//CellAccelVoltageForPeptide");
                if (tmpNode != null && tmpNode.InnerText != string.Empty)
                {
                    float.TryParse(tmpNode.InnerText, out cellAccelVoltageForPeptide);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel,
                    "Failed to read optimizer configuration parameter file");
                // Only the message text of the original exception is passed on, with the fixed
                // suffix appended.
                throw new OptimizerException(ex.Message + " Failed to read optimizer " +
                                             "configuration parameter file");
            }

            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }
    }
}
