/*
 * Gathers the folder names, file names, file extensions and registry key paths that
 * MassSpectrometry code shares when it builds paths to acquisition data, methods, calibration
 * files and reports. Each value is a public const, so its text is copied into every calling
 * assembly at compile time, and a changed value reaches a caller only after that caller is
 * rebuilt. The class is sealed and its only constructor is private, so it has no instances or
 * subclasses, and members are read by type name.
 */
using System;

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// Shared Strings for MassSpectrometry solution.
    /// </summary>
    public sealed class SharedMSStrings
    {
        // Folders

        public const String AcqData_Dir =
            "AcqData";

        public const String Result_Dir =
            "Results";
        public const String Reprocessing_Dir =
            "Reprocessing";

        /// <summary>
        /// MethodAcq_Dir and AcqMethod_Dir are different folders whose names use the same two words
        /// in swapped order, so choose between them by value, not by how alike the names look.
        /// </summary>
        public const String MethodAcq_Dir =
            "MethodAcq";
        public const String MethodDA_Dir =
            "MethodDA";
        public const String AcqMethod_Dir =
            "AcqMethod";
        /// <summary>
        /// The value is spelled "DaMethod" with a lowercase a, so an ordinal string comparison
        /// against "DAMethod" fails even though Windows paths ignore case by default.
        /// </summary>
        public const String DAMethod_Dir =
            "DaMethod";


        /// <summary>
        /// These are bare file names with no folder, so a caller joins them to a data directory.
        /// Most come in pairs that share a base name, one .bin or .xml data file and one .xsd
        /// schema, such as MSScan.bin with MSScan.xsd.
        /// </summary>
        public const String MSScan_BinaryFileName =
            "MSScan.bin";
        public const String MSScan_SchemaFileName =
            "MSScan.xsd";

        public const String MSProfile_DataFileName =
            "MSProfile.bin";

        public const String MSPeak_DataFileName =
            "MSPeak.bin";

        /// <summary>
        /// Its base name, MSMassCal, differs from DefaultMassCal below, so the two calibration
        /// files cannot be paired by swapping the extension.
        /// </summary>
        public const String MSCalibration_FileName =
            "MSMassCal.bin";

        public const String DefaultCalib_FileName =
            "DefaultMassCal.xml";

        public const String DefaultCalib_SchemaFileName =
            "DefaultMassCal.xsd";

        public const String MSTimeSegments_FileName =
            "MSTS.xml";

        public const String MSTimeSegments_SchemaFileName =
            "MSTS.xsd";

        public const String MSActualsDefinition_SchemaFileName =
            "MSActualDefs.xsd";
        public const String MSActualsDefinition_FileName =
            "MSActualDefs.xml";
        public const String MSPeriodicActuals_FileName =
            "MSPeriodicActuals.bin";
        public const String MSScanActuals_FileName =
            "MSScanActuals.bin";

        public const String MethodParamDefinition_SchemaFileName =
            "MethodParamDef.xsd";
        public const String MethodParamDefinition_FileName =
            "MethodParamDef.xml";
        public const String MethodParamChange_FileName =
            "MethodParamChange.bin";

        public const String Devices_SchemaFileName =
            "Devices.xsd";
        public const String Devices_FileName =
            "Devices.xml";

        public const String MSScan_XSpecific_SchemaFileName =
            "MSScan_XSpecific.xsd";

        public const String MSScan_XSpecific_FileName =
            "MSScan_XSpecific.bin";

        public const String MSTS_XSpecific_SchemaFileName =
            "MSTS_XSpecific.xsd";

        public const String MSTS_XSpecific_FileName =
            "MSTS_XSpecific.xml";

        public const String Method_LogName =
            "Method.log";

        public const String Worklist_FileName =
            "Worklist.xml";

        public const String Contents_SchemaFileName =
            "Contents.xsd";

        public const String Contents_FileName =
            "Contents.xml";

        public const String DeviceConfig_FileName =
            "device_config.xml";

        public const String Calibration_Masslist_SchemaFileName =
            "qtof_calibration_mass_list.xsd";

        public const String QTOF_Default_Calibration_Masslist_FileName =
            "qtof_default_calibration_mass_list.xml";

        // Class names.

        public const String Qual_Dir =
            "Qual";

        public const String Quant_Dir =
            "Quant";

        public const String MetID_Dir =
            "MetID";

        public const String Letter_Paper_Size =
            "Letter";

        public const String A4_Paper_Size =
            "A4";

        /// <summary>
        /// Extensions keep their leading dot, the same form Path.GetExtension returns, so "x.cd"
        /// yields ".cd" and compares equal directly.
        /// </summary>
        public const String ChromDirectory_FileExtn =
            ".cd";

        public const String Chromatogram_FileExtn =
            ".cg";

        public const String SpecDirectory_FileExtn =
            ".sd";
        public const String Spectrum_FileExtn =
            ".sp";

        public const String MetlinDB_FileExtn =
            ".mtl";

        public const String Pcdl_FileExtn =
            ".cdb";


        // Registry Root key name for Customer Home entry.
        public const String CustomerHome_RegKeyName =
            "CustomerHome";

        // Registry Root key location for Customer Home entry.
        public const String CustomerHome_Location =
            "SOFTWARE\\Agilent\\MassHunter";

        // Registry Root key name for Install Home entry.
        public const String InstallHome_RegKeyName =
            "Home";

        // Registry Root key location for Install Home entry.
        public const String InstallHome_Location =
            "SOFTWARE\\Agilent\\MassHunter\\Workstation";

        /// <summary>
        /// This is a relative path with no trailing backslash, so it needs Path.Combine or an added
        /// separator before a file name can follow.
        /// </summary>
        public const String QTOF_MassLists_InstallLocation =
            "Tune\\QTOF\\MassLists";

        // Constant for Acquisition sub-dir within CustomerHome dir.
        public const String Acquisition_DirName =
            "Acquisition";

        // Constant for Report Templates sub-dir within CustomerHome dir.
        public const String ReportTemplates_DirName =
            "Report Templates";

        // Constant for Sample Reporter Output sub-dir within CustomerHome dir.
        public const String ReportOutput_DirName =
            "Report Output";

        public const String Methods_Dir =
            "Methods";

        private SharedMSStrings()
        {
        }
    }
}
