/*
 * Names the folders, files, extensions, registry locations and paper sizes shared across mass
 * spectrometry code, as constants grouped by kind. The class is sealed and its only constructor is
 * private, so it cannot be instanced or extended and is used only through its constants. Being
 * const, each value is compiled into the callers that use it, so any change needs those callers
 * rebuilt.
 */
namespace Agilent.MassSpectrometry
{
	public sealed class SharedMSStrings
	{
		// Do not use these strings directly for National Language Support

		public const string	AcqData_Dir			= "AcqData";
		/// <summary>
		/// These are plain folder names with no separators. MethodAcq_Dir and AcqMethod_Dir use the
		/// same words in a different order, as do MethodDA_Dir and DAMethod_Dir; each pair holds
		/// distinct values that must not be swapped.
		/// </summary>
		public const string Result_Dir			= "Results";
		public const string Reprocessing_Dir	= "Reprocessing";
		public const string MethodAcq_Dir		= "MethodAcq";
		public const string MethodDA_Dir		= "MethodDA";
		public const string AcqMethod_Dir		= "AcqMethod";
		public const string DAMethod_Dir		= "DaMethod";


		/// <summary>
		/// Binary data file names end in .bin. XML files that have a schema come as name pairs
		/// sharing a stem, such as MSTS.xml with MSTS.xsd.
		/// </summary>
		public const string MSScan_BinaryFileName				= "MSScan.bin";
		public const string MSScan_SchemaFileName				= "MSScan.xsd";		
		public const string MSProfile_DataFileName				= "MSProfile.bin";
		public const string MSPeak_DataFileName					= "MSPeak.bin";
		public const string MSCalibration_FileName				= "MSMassCal.bin";
		public const string DefaultCalib_FileName				= "DefaultMassCal.xml";
		public const string DefaultCalib_SchemaFileName			= "DefaultMassCal.xsd";
	
		public const string MSTimeSegments_FileName				= "MSTS.xml";	
		public const string MSTimeSegments_SchemaFileName		= "MSTS.xsd";	
		public const string MSActualsDefinition_SchemaFileName	= "MSActualDefs.xsd";
		public const string MSActualsDefinition_FileName		= "MSActualDefs.xml";

		public const string MSPeriodicActuals_FileName			= "MSPeriodicActuals.bin";
		public const string MSScanActuals_FileName				= "MSScanActuals.bin";

		public const string MethodParamDefinition_SchemaFileName	= "MethodParamDef.xsd";
		public const string MethodParamDefinition_FileName			= "MethodParamDef.xml";

		public const string MethodParamChange_FileName				= "MethodParamChange.bin";

		public const string Devices_SchemaFileName				= "Devices.xsd";
		public const string Devices_FileName					= "Devices.xml";

		public const string MSScan_XSpecific_SchemaFileName				= "MSScan_XSpecific.xsd";
		public const string MSScan_XSpecific_FileName					= "MSScan_XSpecific.bin";
		public const string MSTS_XSpecific_SchemaFileName				= "MSTS_XSpecific.xsd";		
		public const string MSTS_XSpecific_FileName						= "MSTS_XSpecific.xml";


		public const string Method_LogName						= "Method.log";
		public const string Worklist_FileName					= "Worklist.xml";

		public const string Contents_SchemaFileName				= "Contents.xsd";
		public const string Contents_FileName					= "Contents.xml";

		public const string DeviceConfig_FileName = "device_config.xml";

		public const string Calibration_Masslist_SchemaFileName = "qtof_calibration_mass_list.xsd";
		public const string QTOF_Default_Calibration_Masslist_FileName = "qtof_default_calibration_mass_list.xml";

		public const string Qual_Dir							= "Qual";
		public const string Quant_Dir							= "Quant";
		public const string MetID_Dir							= "MetID";

		public const string Letter_Paper_Size					= "Letter";
		public const string A4_Paper_Size						= "A4";

		/// <summary>
		/// Extensions include the leading dot, so they are appended to a base name as they are.
		/// </summary>
		public const string ChromDirectory_FileExtn				= ".cd";
		public const string Chromatogram_FileExtn				= ".cg";
		public const string SpecDirectory_FileExtn				= ".sd";
		public const string Spectrum_FileExtn					= ".sp";
		public const string MetlinDB_FileExtn                   = ".mtl";
		public const string Pcdl_FileExtn						= ".cdb";


		// Install home related reg keys and locations
		public const string CustomerHome_RegKeyName				= @"CustomerHome";
		/// <summary>
		/// These are verbatim strings, so each backslash is single. InstallHome_Location is
		/// CustomerHome_Location with \Workstation appended, and these values match
		/// AGTPIC_AGILENT_MASSHUNTER, AGTPIC_CUSTOMER_HOME and AGTPIC_HOME in GlobalConstants.
		/// </summary>
		public const string CustomerHome_Location				= @"SOFTWARE\Agilent\MassHunter";
		public const string InstallHome_RegKeyName				= @"Home";
		public const string InstallHome_Location				= @"SOFTWARE\Agilent\MassHunter\Workstation";

		// QTOF TOF Calibration defaults install locations
		public const string QTOF_MassLists_InstallLocation		= @"Tune\QTOF\MassLists";

		// Dir names under CustomerHome directory
		public const string Acquisition_DirName					= @"Acquisition";
		/// <summary>
		/// These directory names contain spaces and have no trailing separator, unlike the
		/// GlobalConstants fragments, so a separator must be added when joining them to a path.
		/// </summary>
		public const string ReportTemplates_DirName				= @"Report Templates";
		public const string ReportOutput_DirName				= @"Report Output";
        public const string Methods_Dir                         = @"Methods";

		private SharedMSStrings()
		{

		}
	}
}
