/*
 * Holds the string constants shared by the reader, the runner and the entry point: node names
 * matched in the run information, the file and folder names that build the shared.xml path, the
 * result template and the plugin key.
 */
namespace Agilent.MSAcquisition.AcqScripts
{
    internal class Globals
    {
        /// <summary>
        /// Compared with column 0 of the run-information table.
        /// </summary>
        public const string NODE_SCRIPTTORUN = "ScriptToRun";
        public const string NODE_PARAMETERS = "Parameters";
        public const string RESULTFILE = "SCP_Results.xml";
        public const string SHAREDXMLFILE = "shared.xml";
        public const string SCRIPTEXEFOLDER = "MH_Acq_Scripts";
        public const string CONFIGFOLDER = "config";

        public const string BACK_SLASH = "\\";
        public const string FRWD_SLASH = "//";

        public const string NODE_SCRIPT_NAME = @"Script/Name";
        public const string NODE_STATUS = "Status";
        public const string NODE_ERRORMSG = "ErrorMessage";

        public const string ERROR = "Error";
        public const string SUCCESS = "Success";

        /// <summary>
        /// Status starts as Success; Main overwrites it only when an exception reaches it.
        /// </summary>
        public const string RESULTSTRING = "<ScriptResults><Status>Success</Status><ErrorMessage></ErrorMessage></ScriptResults>";

        /// <summary>
        /// Key passed to GetPlugInInfo to find the non-shared script plugin.
        /// </summary>
        public const string SCRIPT_PLUGIN = "MSAcqScript";
    }

    
}
