/*
 * Defines the fixed names and numeric codes shared across the mass-spectrometry code: folder and
 * file names for the on-disk data layout, registry key paths, integer codes for compression,
 * units, value types, devices, file types, ionization, polarity, scan types and other enumerated
 * properties, and the labels and option text used in worklists. There are no methods, fields with
 * state or call order; every member is a compile-time constant. Because C# copies const values
 * into each compiled caller, changing any value here only takes effect in other assemblies after
 * they are rebuilt.
 */
using System;
using System.IO;

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// Key to file name references.
    /// </summary>
    public sealed class SharedMSStrings
    {
        /// <summary>
        /// These hold bare folder names with no separator characters, so a full path needs a parent
        /// path joined onto them.
        /// </summary>
        public const string AcqData_Dir = "AcqData";
        public const string Result_Dir = "Results";
        public const string Reprocessing_Dir = "Reprocessing";
        public const string MethodAcq_Dir = "MethodAcq";
        public const string MethodDA_Dir = "MethodDA";
        public const string AcqMethod_Dir = "AcqMethod";
        /// <summary>
        /// DaMethod differs from MethodDA only in word order and letter case, so the two names are
        /// not interchangeable.
        /// </summary>
        public const string DAMethod_Dir = "DaMethod";

        /// <summary>
        /// Most data entries pair a data file with a schema file of the same base name, for example
        /// MSScan.bin with MSScan.xsd and MSTS.xml with MSTS.xsd.
        /// </summary>
        public const string MSScan_BinaryFileName = "MSScan.bin";
        public const string MSScan_SchemaFileName = "MSScan.xsd";
        /// <summary>
        /// The profile and peak data file names have no matching schema constant in this class.
        /// </summary>
        public const string MSProfile_DataFileName = "MSProfile.bin";
        public const string MSPeak_DataFileName = "MSPeak.bin";
        public const string MSCalibration_FileName = "MSMassCal.bin";
        /// <summary>
        /// The default calibration is an XML file with its own schema, while MSCalibration_FileName
        /// above names a binary file.
        /// </summary>
        public const string DefaultCalib_FileName = "DefaultMassCal.xml";
        public const string DefaultCalib_SchemaFileName = "DefaultMassCal.xsd";
        public const string MSTimeSegments_FileName = "MSTS.xml";
        public const string MSTimeSegments_SchemaFileName = "MSTS.xsd";
        /// <summary>
        /// The actuals definitions are an XML and schema pair, while the periodic and scan actuals
        /// they go with are binary files.
        /// </summary>
        public const string MSActualsDefinition_SchemaFileName = "MSActualDefs.xsd";
        public const string MSActualsDefinition_FileName = "MSActualDefs.xml";
        public const string MSPeriodicActuals_FileName = "MSPeriodicActuals.bin";
        public const string MSScanActuals_FileName = "MSScanActuals.bin";

        /// <summary>
        /// The parameter definition is an XML and schema pair; the change record below is binary
        /// and has no schema constant.
        /// </summary>
        public const string MethodParamDefinition_SchemaFileName = "MethodParamDef.xsd";
        public const string MethodParamDefinition_FileName = "MethodParamDef.xml";
        public const string MethodParamChange_FileName = "MethodParamChange.bin";

        public const string Devices_SchemaFileName = "Devices.xsd";
        public const string Devices_FileName = "Devices.xml";

        /// <summary>
        /// The scan-specific data is binary, while the time-segment-specific data two entries below
        /// is XML, each with its own schema.
        /// </summary>
        public const string MSScan_XSpecific_SchemaFileName = "MSScan_XSpecific.xsd";
        public const string MSScan_XSpecific_FileName = "MSScan_XSpecific.bin";

        public const string MSTS_XSpecific_SchemaFileName = "MSTS_XSpecific.xsd";
        public const string MSTS_XSpecific_FileName = "MSTS_XSpecific.xml";

        public const string Method_LogName = "Method.log";  // Method changes to be rolled to batch log
        public const string Worklist_FileName = "Worklist.xml";
        public const string Contents_SchemaFileName = "Contents.xsd";
        public const string Contents_FileName = "Contents.xml";

        /// <summary>
        /// These three names use lower-case, underscore-separated text unlike the names above, and
        /// any lookup by these constants uses exactly this spelling.
        /// </summary>
        public const string DeviceConfig_FileName = "device_config.xml";
        public const string Calibration_Masslist_SchemaFileName = "qtof_calibration_mass_list.xsd";
        public const string QTOF_Default_Calibration_Masslist_FileName = "qtof_default_calibration_mass_list.xml";

        /// <summary>
        /// Further bare folder names, with the same joining rule as the folder names at the top of
        /// the class.
        /// </summary>
        public const string Qual_Dir = "Qual";
        public const string Quant_Dir = "Quant";
        public const string MetID_Dir = "MetID";

        /// <summary>
        /// Paper size identifiers held as plain text.
        /// </summary>
        public const string Letter_Paper_Size = "Letter";
        public const string A4_Paper_Size = "A4";

        /// <summary>
        /// Each extension includes its leading dot, so it is appended straight to a base name:
        /// "run1" + ".cd" gives "run1.cd".
        /// </summary>
        public const string ChromDirectory_FileExtn = ".cd";
        public const string Chromatogram_FileExtn = ".cg";
        public const string SpecDirectory_FileExtn = ".sd";
        public const string Spectrum_FileExtn = ".sp";

        /// <summary>
        /// Same leading-dot form as the extensions above.
        /// </summary>
        public const string MetlinDB_FileExtn = ".mtl";
        public const string Pcdl_FileExtn = ".cdb";

        /// <summary>
        /// The doubled backslashes are C# escapes, so the stored path has single backslash
        /// separators; the location is a subkey path with no hive prefix.
        /// </summary>
        public const string CustomerHome_RegKeyName = "CustomerHome";
        public const string CustomerHome_Location = "SOFTWARE\\Agilent\\MassHunter";

        /// <summary>
        /// The install location is the customer location path with one more subkey appended, so it
        /// names a child of that key.
        /// </summary>
        public const string InstallHome_RegKeyName = "Home";
        public const string InstallHome_Location = "SOFTWARE\\Agilent\\MassHunter\\Workstation";

        /// <summary>
        /// A relative path with backslash separators, so it needs a base folder joined in front of
        /// it.
        /// </summary>
        public const string QTOF_MassLists_InstallLocation = "Tune\\QTOF\\MassLists";

        public const string Acquisition_DirName = "Acquisition";
        /// <summary>
        /// These two folder names contain spaces.
        /// </summary>
        public const string ReportTemplates_DirName = "Report Templates";
        public const string ReportOutput_DirName = "Report Output";
        public const string Methods_Dir = "Methods";

        /// <summary>
        /// With the class sealed and this constructor private, the class can be neither
        /// instantiated nor derived from; its members are reached through the type name.
        /// </summary>
        private SharedMSStrings()
        {
        }
    }

    /// <summary>
    /// Provides values for basic properties of mass spectral measurements.  These constants are used on MassSpecAcq data structure definitions, and can be used for other mass spectral interfaces.
    /// </summary>
    internal class SharedMSConstants
    {
        #region Compression Values

        /// <summary>
        /// Each non-zero code is a single bit from 1 to 512, so values OR-ed together stay
        /// separable: 64 | 128 gives 192, and 192 &amp; 128 is non-zero. None is 0, so a
        /// zero-initialized field reads as None.
        /// </summary>
        public const int Compression_None = 0;
        public const int Compression_DataRange = 1;
        public const int Compression_Threshold = 2;
        public const int Compression_Wiff = 4;
        public const int Compression_PackedFloat = 8;
        public const int Compression_LPC = 16; // Old bad name, replaced by OneDataRange
        public const int Compression_TOF_None = 32;
        public const int Compression_OneDataRange = 64; // Q-TOF compression format
        public const int Compression_DeflateStream = 128; // .NET 2.0 Deflate compression method.
        public const int Compression_GZipStream = 256; // .NET 2.0 GZip compression method. PCDL.
        public const int Compression_LZF = 512;

        #endregion

        #region Data Units

        /// <summary>
        /// Units are plain codes, not bits, and are listed out of numeric order: 9 | 2 gives 11,
        /// which is AbsorbanceUnits, so compare them only for equality. Code 19 is not assigned.
        /// </summary>
        public const int DataUnit_Unspecified = 0;
        public const int DataUnit_Mixed = 1;
        public const int DataUnit_AbsorbanceUnits = 11;
        public const int DataUnit_Abundance = 12;
        public const int DataUnit_Counts = 16;
        public const int DataUnit_Daltons = 9;
        public const int DataUnit_Microseconds = 6;
        public const int DataUnit_Microvolts = 15;
        public const int DataUnit_MilliDaltons = 17;
        public const int DataUnit_Milliseconds = 5;
        public const int DataUnit_Millivolts = 14;
        public const int DataUnit_Minutes = 3;
        public const int DataUnit_Nanometers = 8;
        public const int DataUnit_Nanoseconds = 7;
        public const int DataUnit_PartsPerMillion = 18;
        public const int DataUnit_ScanNumber = 2;
        public const int DataUnit_Seconds = 4;
        public const int DataUnit_Thompsons = 10;
        public const int DataUnit_Volts = 13;
        /// <summary>
        /// AbsorptionUnits (20) and AbundanceUnits (21) are separate codes from AbsorbanceUnits
        /// (11) and Abundance (12).
        /// </summary>
        public const int DataUnit_AbsorptionUnits = 20;
        public const int DataUnit_AbundanceUnits = 21;
        public const int DataUnit_CountsPerSecond = 22;
        public const int DataUnit_Centigrade = 23;
        public const int DataUnit_Liter = 24;
        public const int DataUnit_MicroLiter = 25;
        public const int DataUnit_MilliAbsorbanceUnits = 26;
        public const int DataUnit_MilliLiter = 27;
        public const int DataUnit_MilliThompsons = 28;
        public const int DataUnit_NanoLiter = 29;
        public const int DataUnit_NoUnits = 30;
        public const int DataUnit_Percent = 31;
        public const int DataUnit_ResponseUnits = 32;
        public const int DataUnit_Unit = 33;
        public const int DataUnit_UnitCharge = 34;
        public const int DataUnit_VoltageUnits = 35;
        public const int DataUnit_Centimeters = 36;
        public const int DataUnit_Meters = 37;

        #endregion

        #region Data Value Types

        /// <summary>
        /// Sequential codes from 0 to 15 and then 19 to 43; 16 through 18 are not assigned.
        /// </summary>
        public const int DataValueType_Unspecified = 0;
        public const int DataValueType_Mixed = 1;
        public const int DataValueType_AcqTime = 2;
        public const int DataValueType_ScanNumber = 3;
        public const int DataValueType_Wavelength = 4;
        public const int DataValueType_MassToCharge = 5;
        public const int DataValueType_Mass = 6;
        public const int DataValueType_FlightTime = 7;
        public const int DataValueType_Response = 8;
        public const int DataValueType_OpticalEmission = 9;
        public const int DataValueType_OpticalAbsorption = 10;
        public const int DataValueType_RefractiveIndex = 11;
        public const int DataValueType_Conductivity = 12;
        public const int DataValueType_Current = 13;
        public const int DataValueType_Voltage = 14;
        public const int DataValueType_IonAbundance = 15;
        /// <summary>
        /// Codes from 19 upward sit after the unassigned 16 to 18, so checking for a value up to 15
        /// does not cover them.
        /// </summary>
        public const int DataValueType_AccumulationTime = 19;
        public const int DataValueType_AcqTimeDifference = 20;
        public const int DataValueType_AcqTimeResolution = 21;
        public const int DataValueType_DoubleBondEquivalent = 22;
        public const int DataValueType_CorrelationCoefficient = 23;
        public const int DataValueType_DeconvolutedMass = 24;
        public const int DataValueType_MassDifference = 25;
        public const int DataValueType_MatchScore = 26;
        public const int DataValueType_MaxMergeHeight = 27;
        public const int DataValueType_MzDifference = 28;
        public const int DataValueType_MzResolution = 29;
        public const int DataValueType_PeakArea = 30;
        public const int DataValueType_PeakAreaRatio = 31;
        public const int DataValueType_PeakHeight = 32;
        public const int DataValueType_PeakHeightRatio = 33;
        public const int DataValueType_PeakSymmetry = 34;
        public const int DataValueType_PeakVolume = 35;
        public const int DataValueType_PeakVolumeRatio = 36;
        public const int DataValueType_PhysicalVolume = 37;
        public const int DataValueType_RelativeDifference = 38;
        public const int DataValueType_SignalToNoise = 39;
        public const int DataValueType_Analog = 40;
        public const int DataValueType_Pulse = 41;
        public const int DataValueType_AnalogToPulse = 42;
        public const int DataValueType_PulseToAnalogFactor = 43;

        #endregion

        #region Device Types

        /// <summary>
        /// Device codes are grouped by tens: 0 to 6, 10 to 23, 30 to 35, 40 to 44, then 50 and 60,
        /// with the numbers between groups unassigned.
        /// </summary>
        public const int DeviceType_Unknown = 0;
        public const int DeviceType_Mixed = 1;
        public const int DeviceType_Quadrupole = 2;
        public const int DeviceType_IonTrap = 3;
        public const int DeviceType_TimeOfFlight = 4;
        public const int DeviceType_TandemQuadrupole = 5;
        public const int DeviceType_QuadrupoleTimeOfFlight = 6;

        public const int DeviceType_FlameIonizationDetector = 10;
        public const int DeviceType_ThermalConductivityDetector = 11;
        public const int DeviceType_RefractiveIndexDetector = 12;
        public const int DeviceType_MultiWavelengthDetector = 13;
        public const int DeviceType_DiodeArrayDetector = 14;
        public const int DeviceType_VariableWavelengthDetector = 15;
        public const int DeviceType_AnalogDigitalConverter = 16;
        public const int DeviceType_ElectronCaptureDetector = 17;
        public const int DeviceType_FluorescenceDetector = 18;
        public const int DeviceType_EvaporativeLightScatteringDetector = 19;
        public const int DeviceType_ALS = 20;
        public const int DeviceType_WellPlateSampler = 21;
        public const int DeviceType_MicroWellPlateSampler = 22;
        public const int DeviceType_TELBEZO = 23;

        public const int DeviceType_IsocraticPump = 30;
        public const int DeviceType_BinaryPump = 31;
        public const int DeviceType_QuaternaryPump = 32;
        public const int DeviceType_CapillaryPump = 33;
        public const int DeviceType_NanoPump = 34;
        public const int DeviceType_LowflowPump = 35;

        public const int DeviceType_ThermostattedColumnCompartment = 40;
        public const int DeviceType_ChipCube = 41;
        public const int DeviceType_CANValves = 42;
        public const int DeviceType_UIB2 = 43;
        public const int DeviceType_FlexCube = 44;

        public const int DeviceType_GCDetector = 50;
        public const int DeviceType_CE = 60;

        #endregion

        #region File Types

        /// <summary>
        /// Codes 256 to 275 fall in the 0x100 block and 512 to 515 in the 0x200 block; 266 to 271
        /// are not assigned.
        /// </summary>
        public const int FileType_MSScanSchema = 256;
        public const int FileType_MSScanBinary = 257;
        public const int FileType_MSProfileBinary = 258;
        public const int FileType_MSPeakBinary = 259;
        public const int FileType_MSMassCalBinary = 260;
        public const int FileType_MSDefaultMassCal = 261;
        public const int FileType_MSTimeSegment = 262;
        public const int FileType_Contents = 263;
        public const int FileType_ScanActuals = 264;
        public const int FileType_PeriodicActuals = 265;

        /// <summary>
        /// Numbering picks up at 272 after the unassigned 266 to 271.
        /// </summary>
        public const int FileType_MethodParamChange = 272;

        public const int FileType_MSUserCalIndex = 273;
        public const int FileType_MSUserCal = 274;
        public const int FileType_MSScan_XSpecific = 275;

        /// <summary>
        /// The chromatogram and spectrum file type codes correspond one-to-one, in the same order,
        /// with the four file extensions in SharedMSStrings.
        /// </summary>
        public const int FileType_ChromDirectoryBinary = 512;
        public const int FileType_ChromatogramBinary = 513;
        public const int FileType_SpecDirectoryBinary = 514;
        public const int FileType_SpectrumBinary = 515;

        #endregion

        #region IonizationMode Values

        /// <summary>
        /// Each value except Unspecified is a single bit, with Mixed on the lowest one; 256 is not
        /// assigned. EI | Esi gives 2 | 64 = 66, and 66 &amp; 64 recovers Esi.
        /// </summary>
        public const int IonizationMode_Unspecified = 0;
        public const int IonizationMode_Mixed = 1;
        public const int IonizationMode_EI = 2;
        public const int IonizationMode_CI = 4;
        public const int IonizationMode_Maldi = 8;
        public const int IonizationMode_Appi = 16;
        public const int IonizationMode_Apci = 32;
        public const int IonizationMode_Esi = 64;
        public const int IonizationMode_NanoEsi = 128;
        public const int IonizationMode_MSChip = 512;
        public const int IonizationMode_ICP = 1024;
        public const int IonizationMode_JetStream = 2048;

        #endregion

        #region IonPolarity Values

        /// <summary>
        /// Polarity codes are sequential rather than bits, and Positive is 0, so a zero-initialized
        /// field reads as Positive rather than Unassigned.
        /// </summary>
        public const int IonPolarity_Positive = 0;
        public const int IonPolarity_Negative = 1;
        public const int IonPolarity_Unassigned = 2;
        public const int IonPolarity_Mixed = 3;

        #endregion

        #region MSScanType Values

        /// <summary>
        /// The single-bit scan types fall into two groups: 0x001 to 0x008 in the low byte and 0x100
        /// to 0x1000 above it, which is what the three masks below collect.
        /// </summary>
        public const int MSScanType_Scan = 0x001;
        public const int MSScanType_SelectedIon = 0x002;
        public const int MSScanType_HighResolutionScan = 0x004;
        public const int MSScanType_TotalIon = 0x008;
        public const int MSScanType_MultipleReaction = 0x100;
        public const int MSScanType_ProductIon = 0x200;
        public const int MSScanType_PrecursorIon = 0x400;
        public const int MSScanType_NeutralLoss = 0x800;
        public const int MSScanType_NeutralGain = 0x1000;
        /// <summary>
        /// Unspecified has no bits set, so AND-ing it with any mask gives zero and it never tests
        /// as belonging to a group.
        /// </summary>
        public const int MSScanType_Unspecified = 0x00000000;
        /// <summary>
        /// All is AllMS | AllMSN: 0x000F | 0x1F00 = 0x1F0F. ProductIon (0x200) &amp; AllMSN is
        /// 0x200 and &amp; AllMS is 0, placing it in the second group.
        /// </summary>
        public const int MSScanType_All = 0x00001F0F;
        public const int MSScanType_AllMS = 0x0000000F;
        /// <summary>
        /// AllMSN is 0x100 + 0x200 + 0x400 + 0x800 + 0x1000 = 0x1F00, the five higher scan-type
        /// bits.
        /// </summary>
        public const int MSScanType_AllMSN = 0x00001F00;

        #endregion

        #region MSStorageMode Values

        /// <summary>
        /// Storage modes are sequential codes, with Unspecified and Mixed taking 0 and 1 ahead of
        /// the two real modes.
        /// </summary>
        public const int MSStorageMode_Unspecified = 0;
        public const int MSStorageMode_Mixed = 1;
        public const int MSStorageMode_ProfileSpectrum = 2;
        public const int MSStorageMode_PeakDetectedSpectrum = 3;

        #endregion

        #region PointValueStorageScheme Values

        /// <summary>
        /// Same 0 Unspecified, 1 Mixed layout as the storage modes, followed by the two schemes.
        /// </summary>
        public const int PointValueStorageScheme_Unspecified = 0;
        public const int PointValueStorageScheme_Mixed = 1;
        public const int PointValueStorageScheme_Series = 2;
        public const int PointValueStorageScheme_StartAndDelta = 3;

        #endregion

        #region TofCalibrationFormula Values

        /// <summary>
        /// Formula codes follow the same Unspecified, Mixed, then real-values layout.
        /// </summary>
        public const int TofCalibrationFormula_Unspecified = 0;
        public const int TofCalibrationFormula_Mixed = 1;
        public const int TofCalibrationFormula_Traditional = 2;
        public const int TofCalibrationFormula_FourTerm = 3;
        public const int TofCalibrationFormula_Polynomial = 4;

        #endregion

        #region TofCalibrationTechnique

        /// <summary>
        /// Technique codes follow that same layout.
        /// </summary>
        public const int TofCalibrationTechnique_Unspecified = 0;
        public const int TofCalibrationTechnique_Mixed = 1;
        public const int TofCalibrationTechnique_ExternalReference = 2;
        public const int TofCalibrationTechnique_InternalReference = 3;

        #endregion

        #region XSampling Types

        public const int XSamplingType_Unspecified = 0; // Default enum value.
        /// <summary>
        /// Apart from Unspecified, each sampling type is a single bit from 1 to 32, so values OR-ed
        /// together stay separable.
        /// </summary>
        public const int XSamplingType_Stepped = 1;
        public const int XSamplingType_SparseStepped = 2;
        public const int XSamplingType_Discontinuous = 4;

        public const int XSamplingType_Irregular = 8;
        public const int XSamplingType_Continuous = 16;
        public const int XSamplingType_BoundedRegions = 32;

        #endregion

        #region AcqStatus Values

        /// <summary>
        /// Status codes run from 0 to 3 in order, and a zero-initialized field reads as Init.
        /// </summary>
        public const int AcqStatus_Init = 0;
        public const int AcqStatus_Start = 1;
        public const int AcqStatus_End = 2;
        public const int AcqStatus_Stop = 3;

        #endregion

        #region MSLevels

        /// <summary>
        /// All is 0 rather than the union of the other levels: MS | MSMS gives 3, which is not All.
        /// </summary>
        public const int MSLevel_All = 0;
        public const int MSLevel_MS = 1;
        public const int MSLevel_MSMS = 2;

        #endregion

        #region Datafile Value Data Types

        /// <summary>
        /// The codes are not byte widths: Int32 is code 3 while its values take 4 bytes, and
        /// Float32 is code 5 with 4 bytes.
        /// </summary>
        public const int DataFileValueDataType_Unspecified = 0;

        public const int DataFileValueDataType_Byte = 1;       // Unsigned 8-bit integer
        public const int DataFileValueDataType_Int16 = 2;      // Signed 16-bit integer
        public const int DataFileValueDataType_Int32 = 3;      // Signed 32-bit integer
        public const int DataFileValueDataType_Int64 = 4;      // Signed 64-bit integer
        public const int DataFileValueDataType_Float32 = 5;    // 32-bit floating point
        public const int DataFileValueDataType_Float64 = 6;    // 64-bit floating point

        #endregion

        #region DisplayPrecisionType

        /// <summary>
        /// A zero-initialized field reads as DigitsAfterDecimal.
        /// </summary>
        public const int DisplayPrecisionType_DigitsAfterDecimal = 0;
        public const int DisplayPrecisionType_Exponential = 1;

        #endregion

        #region Actuals Type

        /// <summary>
        /// The two actuals types match the periodic and scan actuals file names in SharedMSStrings.
        /// </summary>
        public const int ActualType_PeriodicActuals = 0;
        public const int ActualType_ScanActuals = 1;

        #endregion

        #region DisplayEffect

        /// <summary>
        /// Normal is 0, with Hidden and Bold on separate bits.
        /// </summary>
        public const int DisplayEffect_Normal = 0;
        public const int DisplayEffect_Hidden = 1;
        public const int DisplayEffect_Bold = 2;

        #endregion


        #region StoredDataTypes

        /// <summary>
        /// The four non-zero types are separate bits, and All is their union: 1 | 2 | 4 | 8 = 15.
        /// </summary>
        public const int StoredDataType_Unspecified = 0;
        public const int StoredDataType_Chromatograms = 1;
        public const int StoredDataType_InstrumentCurves = 2;
        public const int StoredDataType_Spectra = 4;
        public const int StoredDataType_MassSpectra = 8;
        public const int StoredDataType_All = 15;

        #endregion

        #region ChromatogramType Values

        /// <summary>
        /// Chromatogram types are sequential codes from 0 to 12, not bits, so compare them only for
        /// equality.
        /// </summary>
        public const int ChromType_Unspecified = 0;
        public const int ChromType_Signal = 1;
        public const int ChromType_InstrumentParameter = 2;
        public const int ChromType_TotalWavelength = 3;
        public const int ChromType_ExtractedWavelength = 4;
        public const int ChromType_TotalIon = 5;
        public const int ChromType_BasePeak = 6;
        public const int ChromType_ExtractedIon = 7;
        public const int ChromType_ExtractedCompound = 8;
        public const int ChromType_NeutralLoss = 9;
        public const int ChromType_MultipleReactionMode = 10;
        public const int ChromType_SelectedIonMonitoring = 11;
        public const int ChromType_TotalCompound = 12;

        #endregion

        #region FragmentationMode Values

        /// <summary>
        /// Fragmentation mode codes are sequential, with Unspecified at 0.
        /// </summary>
        public const int FragmentationMode_Unspecified = 0;
        public const int FragmentationMode_CID = 1;
        public const int FragmentationMode_ETD = 2;

        #endregion

        #region IonDetectorMode Values

        /// <summary>
        /// Error is 240, far outside the 0 to 2 range of the other modes, so a check for values 0
        /// to 2 does not accept it.
        /// </summary>
        public const int IonDetectorMode_Unspecified = 0;
        public const int IonDetectorMode_Pulse = 1;
        public const int IonDetectorMode_Analog = 2;
        public const int IonDetectorMode_Error = 240;

        #endregion

        #region MeasurementType Values

        /// <summary>
        /// Measurement type codes are sequential, with Unknown at 0.
        /// </summary>
        public const int MeasurementType_Unknown = 0;
        public const int MeasurementType_Infusion = 1;
        public const int MeasurementType_Chromatographic = 2;

        #endregion

        #region SeparationTechnique Values

        /// <summary>
        /// None (1) is a separate code from Unspecified (0), so a zero-initialized field does not
        /// read as None.
        /// </summary>
        public const int SeparationTechnique_Unspecified = 0;
        public const int SeparationTechnique_None = 1;
        public const int SeparationTechnique_GC = 2;
        public const int SeparationTechnique_LC = 3;
        public const int SeparationTechnique_CE = 4;

        #endregion

        #region ISTDResponseMonitorStatus

        /// <summary>
        /// The status codes are ordered by how many ions were missed: none, some, then all.
        /// </summary>
        public const int IRMStatus_Success = 0;
        public const int IRMStatus_SomeIonsMissed = 1;
        public const int IRMStatus_AllIonsMissed = 2;

        #endregion

        #region DeviceVendor Values

        /// <summary>
        /// Other is 0, so a zero-initialized field reads as Other.
        /// </summary>
        public const int DeviceVendor_Other = 0;
        public const int DeviceVendor_Agilent = 1;

        #endregion

        /// <summary>
        /// The private constructor blocks instantiation, and although the class is not sealed, it
        /// also blocks derivation by any type outside this class's own body.
        /// </summary>
        private SharedMSConstants()
        {
        }
    }
}

/// <summary>
/// Declared outside any namespace, so it sits in the global namespace and is referenced without a
/// using directive.
/// </summary>
public sealed class SharedWorklistStrings
{
    /// <summary>
    /// These labels are display-style text with spaces and capitals, and the constant names often
    /// differ from the text they hold.
    /// </summary>
    public const string SampleID = "Sample ID";
    public const string SampleName = "Sample Name";
    public const string RackCode = "Rack Code";
    public const string RackPosition = "Rack Position";
    public const string PlateCode = "Plate Code";
    public const string PlatePosition = "Plate Position";
    public const string SamplePosition = "Sample Position";
    /// <summary>
    /// The AcqMethod constant holds "Method" and DAMethod holds "Override DA Method", so search by
    /// constant name rather than by label text.
    /// </summary>
    public const string AcqMethod = "Method";
    public const string DAMethod = "Override DA Method";
    public const string DataFileName = "Data File";
    public const string SampleType = "Sample Type";
    public const string MethodExecutionType = "Method Type";
    public const string BalanceType = "Balance Override"; // Obsolete attribute
    /// <summary>
    /// The label contains a non-ASCII micro sign, so it matches stored text only when that
    /// character is written and read with the same encoding.
    /// </summary>
    public const string InjectionVolume = "Inj Vol (µl)";
    public const string EquilibrationTime = "Equilib Time (min)";
    public const string DilutionFactor = "Dilution";
    public const string WeightPerVolume = "Wt/Vol";
    public const string Description = "Comment";
    public const string Barcode = "Barcode";
    /// <summary>
    /// Each reserved label's text is identical to its constant name.
    /// </summary>
    public const string Reserved1 = "Reserved1";
    public const string Reserved2 = "Reserved2";
    public const string Reserved3 = "Reserved3";
    public const string Reserved4 = "Reserved4";
    public const string Reserved5 = "Reserved5";
    public const string Reserved6 = "Reserved6";
    public const string CalibLevelName = "Level Name"; // (Used only for calirrations)
    public const string UserName = "User Name";
    public const string SampleInformation = "Info.";
    public const string SampleGroup = "Sample Group";
    public const string SampleAmount = "Sample Amount";
    public const string ExpectedBarcode = "Expected Barcode";
    public const string ISTDDilution = "ISTD Dilution";
    public const string SamplingDateTime = "Sampling Date Time";
    public const string TotalSampleAmount = "Total Sample Amount";
    public const string UserDefined = "User Defined";
    /// <summary>
    /// From here the labels are single tokens without spaces, unlike the display-style labels
    /// above.
    /// </summary>
    public const string AcqTime = "AcqTime";
    public const string SampleLockedRunMode = "SampleLockedRunMode";
    public const string RunCompletedFlag = "RunCompletedFlag";

    /// <summary>
    /// Sample type for a single vial sample
    /// </summary>
    public const string strSample = "Sample";

    /// <summary>
    /// Sample type for a calibration sample
    /// </summary>
    public const string strCalibration = "Calibration";

    /// <summary>
    /// Sample type for a QC sample
    /// </summary>
    public const string strQC = "QC";

    /// <summary>
    /// Sample type for a blank sample
    /// </summary>
    public const string strBlank = "Blank";

    /// <summary>
    /// Sample type for a double blank sample
    /// </summary>
    public const string strDoubleBlank = "DoubleBlank";

    /// <summary>
    /// Sample type for a matrix sample
    /// </summary>
    public const string strMatrix = "Matrix";

    /// <summary>
    /// Sample type for a matrix duplicate sample
    /// </summary>
    public const string strMatrixDup = "MatrixDup";

    /// <summary>
    /// Sample type for a matrix blank sample
    /// </summary>
    public const string strMatrixBlank = "MatrixBlank";

    /// <summary>
    /// Sample type for a concentration calibration sample
    /// </summary>
    public const string strConCal = "ConCal";

    /// <summary>
    /// Sample type for a tune check sample
    /// </summary>
    public const string strTuneCheck = "TuneCheck";
    
    /// <summary>
    /// Sample type for a response check sample
    /// </summary>
    public const string strResponseCheck = "ResponseCheck";


    // Worklist sample Run Types
    public const string OperatorName = "OperatorName";
    /// <summary>
    /// These keys use joined, capitalized words with no spaces, unlike the sample column labels.
    /// </summary>
    public const string RunType = "RunType";
    public const string ReadyTimeOut = "ReadyTimeOut";
    public const string AutoIncr = "AutoIncr";
    public const string OverWriteDataFile = "OverWriteDataFile";
    public const string InstrumentName = "InstrumentName";
    public const string CombinedReportOutputFile = "CombinedExportOutputFile";

    // Acquisition method override options.
    public const string RunAcqOnlyMethod = "Acquisition Only";
    /// <summary>
    /// The override option texts are display phrases and include spaces.
    /// </summary>
    public const string RunDAOnlyMethod = "DA Only";
    public const string RunAcqAndDAMethod = "Both Acquisition and DA";
    public const string MethodNoOverride = "Method No Override";

    // Possible RunType values.
    public const string RuntypeStandardRun = "Standard Run";
    /// <summary>
    /// Each run type text is a phrase ending in "Run".
    /// </summary>
    public const string RuntypeManualRun = "Manual Run";
    public const string RuntypeExternalRun = "External Run";
    public const string RuntypeLCOnlyRun = "LC Only Run";

    /// <summary>
    /// The constructor is public, so instances can be created, but they hold no state, and C# does
    /// not allow const members to be accessed through an instance, so every member is still reached
    /// through the type name.
    /// </summary>
    public SharedWorklistStrings()
    {
    }
}
