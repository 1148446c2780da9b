/*
 * String constants for the method comparison viewer: file extensions, audit trail XML file and
 * element names, an XPath, a trace key name, a help file name and relative folder names.
 */
namespace Agilent.MSAcquisition.AgtMethodCompViewer
{
    static class Globals
    {
        // Common
        public const string DefaultExt = ".txt";
        public const string RFT = ".RTF";
        public const string Versions = "Versions";
        public const string AuditTrail_File = "AuditTrail.xml";
        public const string DateTime = "DateTime";
        public const string ArrayOfAuditTrailEntryType = "ArrayOfAuditTrailEntryType";
        public const string DeviceList = "DeviceList";
        public const string OnlyInFirstMethod = "OnlyInFirstMethod";
        public const string OnlyInSecondMethod = "OnlyInSecondMethod";
        public const string DevicesWithDiff = "DevicesWithDiff";
        public const string AuditTrailEntryType = "AuditTrailEntryType";
        public const string AuditTrailText = "AuditTrailText";
        /// <summary>
        /// Read from the document node, this selects every Version element that is a child of
        /// AuditTrail under a root element named MethodAuditTrail.
        /// </summary>
        public const string VersionXPath = "MethodAuditTrail/AuditTrail/Version";
        /// <summary>
        /// Load agtmethodcompviewer modulekey.
        /// </summary>
        public const string TraceKey = "MethodCompViewer";
        public const string ACQ_HELP_FILE = "acq.chm";

        /// <summary>
        /// Help directory
        /// </summary>
        public const string AGTPIC_SYS_HELP_DIR = "help\\";
        public const string Temp = "Temp";
        public const string MethodComparison = "MethodComparison";
        /// <summary>
        /// Same value as AGTVOY_SYS_METHODS_DIR in GlobalConstants; the trailing backslash lets a
        /// method name be appended directly.
        /// </summary>
        public const string AGTVOY_SYS_METHODS_DIR = "methods\\";
    }
}
