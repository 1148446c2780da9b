/*
 * String constants shared by the script utility and the browser class. They cover XPath queries
 * for SelectSingleNode and SelectNodes, child element names for the XmlNode indexer, pieces for
 * building config file paths, and the module name registered with the trace library at
 * construction.
 */
#region

using System.Resources;

#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo
{ 
    internal class Globals
    {
        /// <summary>
        /// The leading // makes each query match at any depth in the document, and SelectSingleNode
        /// takes the first match in document order.
        /// </summary>
        public const string SUPPORTED_EXTNS_NODE = "//SupportedExtensions";
        public const string SCRIPTNAMENODE = "//Script/Name";
        public const string MODULETOOLTIPNODE = "//ModuleToolTip";
        public const string SCRIPTNODE = "//Script";
        public const string NAMENODE = "//Name";
        public const string TOOLTIPNODE = "//Tooltip";
        public const string TIMEOUTNODE = "//Timeout";

        /// <summary>
        /// These are plain element names, not XPath. They index the direct children of a Script
        /// node.
        /// </summary>
        public const string NAMENODELABEL = "Name";
        public const string TOOLTIPNODELABEL = "Tooltip";

        public const char EXTNS_SEPARATOR = ',';
        
        
        public const string BACKSLASH = "\\";
        public const string STAR = "*";
        public const string DOT = ".";
        public const string XMLEXT = ".xml";
        public const string MSCONFIGFILE = "ms.xml";
        public const string SHAREDCONFIGFILE = "shared.xml";

        public const string TRACEKEY = "ScriptBrowser";
    }
}
