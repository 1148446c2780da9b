namespace Agilent.MSAcquisition.CustomizeFolderUtility
{
    internal class Globals
    {
        /// <summary>
        /// The registry value CustomerHome is read under this key, and "Data" is appended with no
        /// separator, so the stored value must end with a backslash.
        /// </summary>
        public const string AGTPIC_CUST_HOME_REGISTRY_SUBKEY = @"SOFTWARE\Agilent\MassHunter\";
        public const string SWITCH_LOCALDRIVESEARCH = "/all";
        public const string SWITCH_FOLDERPATH = "/f";
        public const string SWITCH_HELP = "/?";
        
        public const string DATAFILE_EXTENSION = ".d";
        
        public const string LOG_FILE = "CustomizeFolderUtilityLog.txt";

        /// <summary>
        /// Switch flags are bits so parsing can tell whether any switch was already seen; only one
        /// switch may be given per run.
        /// </summary>
        public const int ARG_HELP = 0x0001;
        public const int ARG_LOCALDRIVE_SEARCH = 0x0002;
        public const int ARG_FOLDERPATH = 0x0004;
    }
}
