/*
 * Collects the string constants the viewer shares: registry and file names for method audit
 * trails, the engine name used to look up the acquisition engine, help file locations, and the
 * pieces of the command line that starts the offline method editor.
 */
namespace Agilent.MSAcquisition.AgtAuditTrailViewer
{
    static class Globals
    {
        // IUtil functions
        public const string CUSTOMERHOMEKEY = @"SOFTWARE\Agilent\MassHunter";
        public const string CUSTOMERHOME = "CustomerHome";
        public const string METHODS = "methods";
        public const string AUDIT_TRAIL_PATH = "//MethodAuditTrail/AuditTrail";
        public const string AUDIT_TRAIL_FILE_NAME = "AuditTrail.xml";
        public const string VERSIONS = "Versions";
        public const string VERSION = "Version";
        public const string METHOD_NODE = "MethodNode";
        public const string METHODS_NODE = "MethodsNode";
        public const string METHODS_NODE_NAME = "methodsNode";
        public const string ACQENG_NAME = "AcqEng";
        public const string INSTRUMENTMGR = "InstrumentMgr";
        public const string DOUBLE_BACK_SLASH = "\\";
        public const string METHOD_EXT = "*.m";
        public const string TRACE_KEY = "AuditTrailViewer";

        public const string METHOD_EDITOR_PROGID = "picard_method_editor.method_editor";
        // LCMS Method Viewer
        public const string ACQUISITION = "Acquisition";

        public const string ACQ_HELP_FILE = "acq.chm";
        /// <summary>
        /// Ends in a backslash, so combining with the install home and then the culture name yields
        /// H\help\en-US\acq.chm for home H.
        /// </summary>
        public const string AGTPIC_SYS_HELP_DIR = "help\\";

        /// <summary>
        /// Init joins OFFLINE_METHOD_EDITOR, WHITE_SPACE and METHOD_ARG with a file name to form
        /// this executable's arguments.
        /// </summary>
        public const string MASSHUNTER_ACQ_EXE = "AgtMassHunterAcquisition.exe";
        public const string OFFLINE_METHOD_EDITOR = "OfflineMethodEditor";
        public const string METHOD_ARG = "/Method=";
        public const string WHITE_SPACE=" ";
        public const string READONLY_ARG = "/ReadOnly";
        public const string DOUBLE_QUOTE = "\"";
    };
}
