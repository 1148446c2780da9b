/*
 * Gathers the namespace's shared constants: relative configuration paths and file names, a trace
 * key, XML and field names for plate records, value-type names, resource names, and path patterns
 * into a Wellplates table that carry a {0} slot.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
	/// <summary>
    /// Strings used within the API
	/// </summary>
	internal static class Globals
	{
        /// <summary>
        /// Ends with a backslash so a file name can follow directly: joined with
        /// PLATE_CONFIG_FILENAME it reads Configuration\System\PlateInfoConfig.xml.
        /// </summary>
        public const string INSTALL_HOME_CONFIG_SYSTEM_DIR = @"Configuration\System\";
        public const string PLATE_CONFIG_FILENAME = "PlateInfoConfig.xml";
        /// <summary>
        /// Relative path that sits one level below INSTALL_HOME_CONFIG_SYSTEM_DIR, in its Core
        /// subfolder.
        /// </summary>
        public const string SAMPLE_CONTAINER_INFO_XML = @"Configuration\System\Core\SampleContainerInfo.xml";
        /// <summary>
        /// Same text as the module name in the AgtPlateAssignMgr constructor, which passes a
        /// literal instead of this constant, so changing one leaves the other as it was.
        /// </summary>
        public const string TRACE_KEY = "AgtPlateAssignment";
        /// <summary>
        /// Holds the same value as CTCPAL_SAMPLE_CONTAINER_NAME.
        /// </summary>
        public const string TELBEZO_PAL_DD = "CTCPAL";
        public const string OBJTYPE = "ObjType";
        public const string VARIANT = "VARIANT";
        /// <summary>
        /// The group of field names starting at PLATE_NUMBER has eight entries, the same count as
        /// this value.
        /// </summary>
        public const int NUMBER_OF_PLATE_INFO_COLUMN = 8;          
        /// <summary>
        /// Prepended to a number such as 2, it gives "P2".
        /// </summary>
        public const string PLATE_NUMBER_PREFIX = "P";
        public const string VALUE_TYPE_STRING = "string";
        public const string VALUE_TYPE_DOUBLE = "double";
        public const string VALUE_TYPE_BOOL = "bool";
        public const string VALUE_TYPE_INT = "int";

        public const string PLATE_NUMBER = "PlateNumber";
        public const string PLATE_NAME = "PlateName";
        public const string TRAY_TYPE = "TrayType";
        public const string ROWS = "Rows";
        public const string COLUMNS = "Columns";
        public const string AVAILABLE = "Available";
        public const string ISVIAL = "IsVial";
        /// <summary>
        /// Unlike the other names in this group, this value contains a space.
        /// </summary>
        public const string INUSE = "In Use";

        public const string PLATE_INFO = "PlateInfo";
        public const string UNKNOWN = "Unknown";
        public const string SHAPE = "Shape";
        public const string CONTAINER_NAME = "ContainerName";
        public const string LOCATION = "Location";
        public const string CONTAINER_GROUP_NAME = "ContainerGroupName";
        public const string CONTAINER_GROUP_TYPE = "ContainerGroupType";
        public const string CONTAINER_GROUP_NUMBER = "ContainerGroupNumber";
        public const string TRAY_NUMBER = "TrayNumber";
        public const string VIAL_TRAY_1 = "VialTray1";

		//Types of resources added to the resource conversion xml for PlateInfo
		public static string[] RC_NET_RESOURCE_STRINGS_FOR_PLATE_INFO = new string[] {"Tray_Type","Tray_Wellplate_Identifier","Tray_Wellplate_NumberOfRows","Tray_Wellplate_NumberOfColumns","Tray_Wellplate_WellVolume","Tray_Wellplate2_Identifier","Tray_Wellplate2_NumberOfRows","Tray_Wellplate2_NumberOfColumns","Tray_Wellplate2_WellVolume","Tray2_Type","Tray2_Wellplate_Identifier","Tray2_Wellplate_NumberOfRows","Tray2_Wellplate_NumberOfColumns","Tray2_Wellplate_WellVolume","Tray3_Type"};
		//These strings should match the default system and config XML files
		public const string NUMBER_OF_ROWS_LOC_STRING = "configuration.ndr[Wellplates].tabhdr[NumberOfRows]";
		/// <summary>
		/// Composite format pattern with one slot: string.Format(TRAY_LOC_STRING, 3) yields
		/// configuration.ndr[Wellplates].tabcell[3, Tray]. The patterns through TRAYTYPE_LOC_STRING
		/// differ only in the column name after the comma.
		/// </summary>
		public const string TRAY_LOC_STRING = "configuration.ndr[Wellplates].tabcell[{0}, Tray]";
		public const string UNIT_LOC_STRING = "configuration.ndr[Wellplates].tabcell[{0}, Unit]";
		public const string UNITID_LOC_STRING = "configuration.ndr[Wellplates].tabcell[{0}, UnitId]";
		public const string VOLUME_LOC_STRING = "configuration.ndr[Wellplates].tabcell[{0}, Volume]";
		public const string NUMROWS_LOC_STRING = "configuration.ndr[Wellplates].tabcell[{0}, NumRows]";
		public const string NUMCOLS_LOC_STRING = "configuration.ndr[Wellplates].tabcell[{0}, NumCols]";
		public const string STACK_LOC_STRING = "configuration.ndr[Wellplates].tabcell[{0}, Stack]";
		public const string PLATE_LOC_STRING = "configuration.ndr[Wellplates].tabcell[{0}, Plate]";
        public const string TRAYTYPE_LOC_STRING = "configuration.ndr[Wellplates].tabcell[{0}, TrayType]";
        public const string DEFAULT_INSTR_NAME = "Instrument 1";
        public const string CTCPAL_SAMPLE_CONTAINER_NAME = "CTCPAL";
		#region Resource
        public const string CE_SAMPLER = "CE";
		#endregion Resource
	}
}
