using System;

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// This class centralizes all strings needed in the MS file system
    /// </summary>
    public sealed class SharedMSStrings
    {
        /// <summary>
        /// String for AcqData directory.
        /// </summary>
        public const string AcqData_Dir = "AcqData";
		
        /// <summary>
        /// String for Results directory.
        /// </summary>
        public const string Result_Dir = "Results";
		
        /// <summary>
        /// String for Reprocessing directory.
        /// </summary>
        public const string Reprocessing_Dir = "Reprocessing";
		
        /// <summary>
        /// String for MethodAcq directory.
        /// </summary>              
        public const string MethodAcq_Dir = "MethodAcq";

        /// <summary>
        /// String for MethodDA directory.
        /// </summary>
        public const string MethodDA_Dir = "MethodDA";

        /// <summary>
        /// String for AcqMethod directory.
        /// </summary>              
        public const string AcqMethod_Dir = "AcqMethod";

        /// <summary>
        /// String for DAMethod directory.
        /// </summary>        
        public const string DAMethod_Dir = "DaMethod";

        /// <summary>
        /// String for MSScan Binary File name.
        /// </summary>
        public const string MSScan_BinaryFileName = "MSScan.bin";

        /// <summary>
        /// String for MSScan Schema File name.
        /// </summary>
        public const string MSScan_SchemaFileName = "MSScan.xsd";

        /// <summary>
        /// String for MSProfile Profile File name.
        /// </summary>
        public const string MSProfile_DataFileName = "MSProfile.bin";

        /// <summary>
        /// String for MSPeak data File name.
        /// </summary>
        public const string MSPeak_DataFileName = "MSPeak.bin";

        /// <summary>
        /// String for MSCalibration File name.
        /// </summary>
        public const string MSCalibration_FileName = "MSMassCal.bin";

        /// <summary>
        /// String for DefaultCalib File name.
        /// </summary>
        public const string DefaultCalib_FileName = "DefaultMassCal.xml";

        /// <summary>
        /// String for DefaultCalib Schema File name.
        /// </summary>
        public const string DefaultCalib_SchemaFileName = "DefaultMassCal.xsd";

        /// <summary>
        /// String for MSTimeSegments File name.
        /// </summary>
        public const string MSTimeSegments_FileName = "MSTS.xml";

        /// <summary>
        /// String for MSTS Schema File name.
        /// </summary>
        public const string MSTimeSegments_SchemaFileName = "MSTS.xsd";

        /// <summary>
        /// String for MSActualsDefs Schema File name.
        /// </summary>
        public const string MSActualsDefinition_SchemaFileName = "MSActualDefs.xsd";

        /// <summary>
        /// String for MSActualsDefs File name.
        /// </summary>
        public const string MSActualsDefinition_FileName = "MSActualDefs.xml";

        /// <summary>
        /// String for MSPeriodicActuals File name.
        /// </summary>
        public const string MSPeriodicActuals_FileName = "MSPeriodicActuals.bin";

        /// <summary>
        /// String for MSScanActuals File name.
        /// </summary>
        public const string MSScanActuals_FileName = "MSScanActuals.bin";

        /// <summary>
        /// String for MethodParamDefinitions SchemaFile name.
        /// </summary>
        public const string MethodParamDefinition_SchemaFileName = "MethodParamDef.xsd";

        /// <summary>
        /// String for MethodParamDefinitions File name.
        /// </summary>
        public const string MethodParamDefinition_FileName = "MethodParamDef.xml";

        /// <summary>
        /// String for MethodParamChange File name.
        /// </summary>
        public const string MethodParamChange_FileName = "MethodParamChange.bin";

        /// <summary>
        /// String for Devices SchemaFile name.
        /// </summary>
        public const string Devices_SchemaFileName = "Devices.xsd";

        /// <summary>
        /// String for Devices File name.
        /// </summary>
        public const string Devices_FileName = "Devices.xml";

        /// <summary>
        /// String for MSScan Instrument Specific Info schema file name.
        /// </summary>
        public const String MSScan_XSpecific_SchemaFileName = "MSScan_XSpecific.xsd";

        /// <summary>
        /// String for MSScan Instrument Specific Info file name.
        /// </summary>
        public const String MSScan_XSpecific_FileName = "MSScan_XSpecific.bin";

        /// <summary>
        /// String for MSTS Instrument Specific Info schema file name.
        /// </summary>
        public const String MSTS_XSpecific_SchemaFileName = "MSTS_XSpecific.xsd";

        /// <summary>
        /// String for MSTS Instrument Specific Info file name.
        /// </summary>
        public const String MSTS_XSpecific_FileName = "MSTS_XSpecific.xml";

        /// <summary>
        /// String for Instrument log file name.
        /// </summary>
        public const string Method_LogName = "Method.log";
        
        /// <summary>
        /// Files name.
        /// </summary>
        public const string Worklist_FileName = "Worklist.xml";

        /// <summary>
        /// String for Contents Schema File name.
        /// </summary>
        public const string Contents_SchemaFileName = "Contents.xsd";

        /// <summary>
        /// String for Contents File name.
        /// </summary>
        public const string Contents_FileName = "Contents.xml";

        /// <summary>
        /// String for Device Config File name.
        /// </summary>
        public const string DeviceConfig_FileName = "device_config.xml";

        /// <summary>
        /// String for Calibration Mass List Schema File name.
        /// </summary>
        public const string Calibration_Masslist_SchemaFileName = "qtof_calibration_mass_list.xsd";

        /// <summary>
        /// String for QTOF Default Calibration Mass List File name.
        /// </summary>
        public const string QTOF_Default_Calibration_Masslist_FileName = "qtof_default_calibration_mass_list.xml";

        /// <summary>
        /// Subdirectory for qual applications.
        /// </summary>
        public const string Qual_Dir = "Qual";

        /// <summary>
        /// Subdirectory for quant applications.
        /// </summary>
        public const string Quant_Dir = "Quant";

        /// <summary>
        /// Subdirectory for MetID applications.
        /// </summary>
        public const string MetID_Dir = "MetID";

        /// <summary>
        /// Letter paper size.
        /// </summary>
        public const string Letter_Paper_Size = "Letter";

        /// <summary>
        /// A4 paper size.
        /// </summary>
        public const string A4_Paper_Size = "A4";

        /// <summary>
        /// Chromatogram directory file extension.
        /// </summary>
        public const string ChromDirectory_FileExtn = ".cd";

        /// <summary>
        /// Chromatogram file extension.
        /// </summary>
        public const string Chromatogram_FileExtn = ".cg";

        /// <summary>
        /// Spectrum directory file extension.
        /// </summary>
        public const string SpecDirectory_FileExtn = ".sd";

        /// <summary>
        /// Spectrum file extension.
        /// </summary>
        public const string Spectrum_FileExtn = ".sp";

        /// <summary>
        /// Metlin DataBase Extension.
        /// </summary>
        public const string MetlinDB_FileExtn = ".mtl";

        /// <summary>
        /// Personal Compound DataBase Extension.
        /// </summary>
        public const string Pcdl_FileExtn = ".cdb";

        /// <summary>
        /// Customer Home Registry Key
        /// </summary>
        public const string CustomerHome_RegKeyName = "CustomerHome";

        /// <summary>
        /// Customer Home registry location
        /// </summary>
        public const string CustomerHome_Location = "SOFTWARE\\Agilent\\MassHunter";

        /// <summary>
        /// Installation Home Key
        /// </summary>
        public const string InstallHome_RegKeyName = "Home";

        /// <summary>
        /// Installation Home registry location
        /// </summary>
        public const string InstallHome_Location = "SOFTWARE\\Agilent\\MassHunter\\Workstation";
        
        /// <summary>
        /// QTOF MassList Install Location
        /// </summary>
        public const string QTOF_MassLists_InstallLocation = "Tune\\QTOF\\MassLists";

        /// <summary>
        /// Directory names in the same set as the constants above.
        /// </summary>
        public const string Acquisition_DirName = "Acquisition";
        public const string ReportTemplates_DirName = "Report Templates";
        public const string ReportOutput_DirName = "Report Output";
        public const string Methods_Dir = "Methods";

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        private SharedMSStrings()
        {
        }
        #endregion
    }
}
