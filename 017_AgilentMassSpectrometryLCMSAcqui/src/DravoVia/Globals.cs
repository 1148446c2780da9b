/*
 * Holds the constants for method information handling: file extensions, method folder names, XML
 * element names and XPath expressions, script and engine file names, and one integer constant.
 * None of these values is computed here; callers join them into paths and queries.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.DravoVia
{
    using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySystemNames;
    using System;

    internal static class Globals
    {
        public const string ACQ_ENG_SYSTEM = "AcqEngSystem.mac";
        /// <summary>
        /// ACQ_EXTN and DA_EXTN hold the extension without its dot, unlike UNIFIED_EXTN, so code
        /// that joins them to a file name must add the dot itself.
        /// </summary>
        public const string ACQ_EXTN = "m";
        public const string ACQ_METHOD_DIR = "AcqMethod";
        public const string BACKSLASH = "\\";
        public const string DA_EXTN = "m";
        public const string DA_METHOD_DIR = "DaMethod";
        public const string DA_OPERATION = "DAOperation";
        public const string DA_OPERATIONS = "DAOperations";
        public const string DESCRIPTION = "Description";
        /// <summary>
        /// Each *_NODE value is the element name prefixed with //, an XPath that matches that
        /// element at any depth; for example, //Description finds a Description element wherever it
        /// sits in the document.
        /// </summary>
        public const string DESCRIPTION_NODE = "//Description";
        public const string DISPLAY_STRING = "DisplayString";
        public const string ENGINE_NAME = "EngineName";
        public const double EST_SAMPLE_RUNTIME_DEFVALUE = 0.0;
        public const string EST_SAMPLE_RUNTIME_XPATH = "//EstimatedRunTime";
        public const string ESTIMATED_RUNTIME = "EstimatedRunTime";
        public const int HLP_METHODINFO = 0xdb6a;
        public const string IN_PARAMETER = "InParameter";
        public const string MH_ACQ_SCRIPTS = "MH_Acq_Scripts.exe";
        public const string MODULE_NAME = "ModuleName";
        public const string POST_RUN_SCRIPT = "PostRunScript";
        public const string POST_RUN_SCRIPT_NODE = "//PostRunScript";
        public const string PRE_RUN_SCRIPT = "PreRunScript";
        public const string PRE_RUN_SCRIPT_NODE = "//PreRunScript";
        public const string PROCEDURE_NAME = "ProcedureName";
        public const string PROJECT_NAME = "ProjectName";
        public const string PROPERTIES = "Properties";
        public const string PROPERTIES_NODE = "//Properties";
        public const string TRACEKEY_METHODINFO = "MethodInfo";
        public const string UNIFIED_EXTN = ".m";
        /// <summary>
        /// Holds a relative file path, not a folder, despite the DIR suffix, and its value equals
        /// GlobalConstants.AGTVOY_SYS_DEFAULT_METHOD.
        /// </summary>
        public const string UNIFIED_METHOD_DEFAULT_DIR = "methods\\default.m";
        public const string VERSION = "Version";
        public const string VERSION_NODE = "//Version";
        public const string VERSION_VALUE = "B.05.00";
        public const string WKLST_ENG_SYSTEM = "WkLstEngSystem.mac";
        public const string XML_DOC_COMMENT = "Voyager Method XML file";
        /// <summary>
        /// XML_DOC_TARGET and XML_DOC_DATA hold the target and the data of an XML declaration,
        /// which together read xml version="1.0".
        /// </summary>
        public const string XML_DOC_DATA = "version=\"1.0\"";
        public const string XML_DOC_TARGET = "xml";
    }
}
