/*
 * Holds string constants shared by the Quant method code: file names, relative paths under a
 * method folder, XPath prefixes and element names for info.xml and method.xml, temp script names,
 * and the "0"/"1" flag strings. Several paths are built from other constants at compile time, so
 * changing PATH_DAMETHOD_QUANT also moves the info.xml and method.xml paths. Paths use backslash
 * separators.
 */
using System.Linq;

namespace Agilent.MassSpectrometry.LCMSAcquisition.JalvoTec
{
    internal class Globals
    {
        // for tracing.
        public const string TRACEKEY_METHODDAQUANT = "MethodDAQuant";

        public const string FILENAME_INFO_XML = "info.xml";
        public const string FILENAME_METHOD_XML = "method.xml";
        public const string FILENAME_QUANTITATIVE_XML = "quantitative.quantmethod.xml";

        // Relative paths from method
        public const string PATH_DAMETHOD_QUANT = "DaMethod" + "\\" + "Quant";
        /// <summary>
        /// Concatenates to "DaMethod\Quant\info.xml"; MethodDAQuantRW passes it to Path.Combine
        /// with the method folder, so it must stay relative, since a rooted second argument makes
        /// Combine drop the folder.
        /// </summary>
        public const string PATH_QUANT_METH_INFO_XML = PATH_DAMETHOD_QUANT + "\\" + FILENAME_INFO_XML;
        public const string PATH_QUANT_METHOD_XML = PATH_DAMETHOD_QUANT + "\\" + FILENAME_METHOD_XML;

        // report templates
        public const string QUANT_RPTTEMPLATE_DIR = "Report Templates\\Quant\\";

        // Quant Easy Start Defines
        public const string AGTPIC_AGILENT_MASSHUNTER_QUANT = "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Quant";
        public const string AGTPIC_HOME = "Home";
        public const string STR_QUANT_BIN = "bin";
        public const string STR_QUANT_EXE = "QuantAnalysis.exe";

        // Info.Xml constants and nodes
        public const string XPATH_AUTOMATIONINFO = "//AutomationInfo/";
        /// <summary>
        /// The trailing slash lets callers append an element name directly, e.g.
        /// "//AutomationInfo/" + "Print" gives "//AutomationInfo/Print".
        /// </summary>
        public const string XPATH_METHODINFO = "//MethodInfo/";
        public const string NODE_CHANGETOMETHOD = "ChangeToMethod";
        public const string NODE_METHODMESSAGE = "MethodMessage";
        public const string NODE_METHODCOPIEDAT = "MethodCopiedAt";
        public const string NODE_METHODOPTION = "MethodOption";
        public const string NODE_WORKLISTAUTOMATION = "WorklistAutomation";
        public const string NODE_GENERATEREPORT = "GenerateReport";
        public const string NODE_TEMPLATEFILE = "TemplateFile";
        public const string NODE_PRINT = "Print";
        public const string NODE_PUBLISH = "Publish";
        public const string NODE_PUBLISHOPTION = "PublishOption";

        // Open/Create Method
        public const string QUANT_TEMP_SCRIPT_FOLDER = "QuantTempScripts";
        /// <summary>
        /// Default name of the open-method script; MethodDAQuantRW switches to numbered names
        /// ending in QUANT_SCRIPT_EXTENSION when this file already exists.
        /// </summary>
        public const string QUANT_OPENMETH_SCRIPT = "QuantOpenMethod.quant.script";
        public const string QUANT_SCRIPT_EXTENSION = ".quant.script"; // This is what QS expects
        public const string METHODOPTION_LINK = "Link";
        public const string METHODOPTION_COPY = "Copy";

        // Defaults
        public const string STR_FALSE_VAL = "0";
        public const string STR_TRUE_VAL = "1";
    }
}
