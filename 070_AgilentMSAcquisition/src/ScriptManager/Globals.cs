using System.Linq;
using Agilent.MSAcquisition;

namespace Agilent.MSAcquisition.ScriptManager
{
    /// <summary>
    /// Globals construct related to the Script Manager.
    /// </summary>
    class Globals
    {
        /// <summary>
        /// Defines the ScriptToRun key.
        /// </summary>
        public const string STR_SCRIPTTORUN = "ScriptToRun";
        /// <summary>
        /// Defines the Parameters key.
        /// </summary>
        public const string STR_PARAMETERS = "Parameters";
        /// <summary>
        /// Defines the Backslash char.
        /// </summary>
        public const string STR_BCK_SLASH = @"\";
        /// <summary>
        /// Defines the forward slash (doubled by its callers into the XPath "//").
        /// </summary>
        public const string STR_FRWD_SLASH = @"/";
        /// <summary>
        /// Defines the Scripts folder.
        /// </summary>
        public const string STR_SCRIPTS = "Scripts";

        /// <summary>
        /// Defines the Value returned by the script upon unsuccessful execution.
        /// </summary>
        public const string  ERROR = "Error";

        /// <summary>
        /// Defines the Shared scripts configuration file name.
        /// </summary>
        public const string SHAREDXMLFILE = "shared.xml";

        /// <summary>
        /// Defines the MS scripts configuration file name.
        /// </summary>
        public const string MSXMLFILE = "ms.xml";

        /// <summary>
        /// Defines the Picard Configuration folder.
        /// </summary>
        public const string CONFIGURATIONFOLDER = "configuration";

        /// <summary>
        /// Defines the system folder present under the Configuration folder.
        /// </summary>
        public const string SYSTEMFOLDER = "system";

        /// <summary>
        /// Defines the default folder present as a subfolder under the system folder.
        /// </summary>
        public const string DEFAULTFOLDER = "default";

        /// <summary>
        /// Defines the "config" folder.
        /// </summary>
        public const string CONFIGFOLDER = "config";

        //XML TAGS

        /// <summary>
        /// Denotes the Script node element.
        /// </summary>
        public const string NODE_SCRIPT = "Script";

        /// <summary>
        /// /Script/Name
        /// </summary>
        public const string NODE_SCRIPT_NAME = "Script/Name";

        /// <summary>
        /// The script file node
        /// </summary>
        public const string NODE_SCRIPT_FILE_TIMEOUT = "ScriptConfigInfo/Timeout";

        /// <summary>
        /// Node timeout
        /// </summary>
        public const string TIMEOUT = "Timeout";

        /// <summary>
        /// The XML extension
        /// </summary>
        public const string XMLEXT = ".xml";

        /// <summary>
        ///Node
        /// </summary>
        public const string NODE_SCRIPTCONFIGINFO = "ScriptConfigInfo";

        public const string NODE_SCRIPTLIST = @"ScriptList";

        /// <summary>
        /// Defines the "ErrorOnTimeOut" tag.
        /// </summary>
        public const string STR_ERRORONTIMEOUT = "ErrorOnTimeOut";

        /// <summary>
        /// gets the error on timeout configuration from the script file config file
        /// </summary>
        public const string NODE_SCRIPT_FILE_ERRORONTIMEOUT = "ScriptConfigInfo/ErrorOnTimeOut";

        /// <summary>
        /// HRESULT reported when a script timeout is an error.
        /// </summary>
        public const string E_SCRIPT_ERROR = "0x800403F8";
        /// <summary>
        /// HRESULT reported when a script timeout is a warning.
        /// </summary>
        public const string E_SCRIPT_WARNING = "0x800403F9";
    }
}
