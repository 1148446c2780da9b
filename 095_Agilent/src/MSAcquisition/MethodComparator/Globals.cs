/*
 * Collects the fixed strings the method comparator shares. These are XPath expressions and element
 * names for reading method XML and its configuration, audit-trail names, file patterns and folder
 * names, path separators, and names specific to LCMSQ methods. The class is static and holds only
 * constants, so it needs no instance or setup, and each use has the value compiled in.
 */
namespace Agilent.MSAcquisition.MethodComparator
{
    internal static class Globals
    {
        // parameter definitions

        #region Public Fields

        public const string   DeviceNameXpath    = "//MethodXmlInfo/DeviceNameMap"              ;
        /// <summary>
        /// Starts with //, so it matches a DeviceList under an AcqMethod at any depth of the loaded
        /// document, not only at the root.
        /// </summary>
        public const string   DeviceListXpath    = "//AcqMethod/DeviceList"                     ;
        /// <summary>
        /// These two end in a slash, so they are prefixes meant to have a child path appended; for
        /// example, MethodInfoXpath + NodeName gives //MethodXmlInfo/NodeName.
        /// </summary>
        public const string   MethodInfoXpath    = "//MethodXmlInfo/"                           ;
        public const string   AcqMethodXpath     = "//AcqMethod/"                               ;
        /// <summary>
        /// Has no leading slash, so it is evaluated against the current node rather than the
        /// document root; RefNodeXpath and RefNode hold the same text.
        /// </summary>
        public const string   RefNodeXpath       = "RefNode"                                     ;
        /// <summary>
        /// Two-step relative paths that select every Column or ChildTable element below the current
        /// node's Columns or ChildTables child.
        /// </summary>
        public const string   ColumnXPath        = "Columns/Column"                             ;
        public const string   ChildTableXPath    = "ChildTables/ChildTable"                     ;
        /// <summary>
        /// Bare names with no path syntax. As XPaths they act as single-step relative paths.
        /// </summary>
        public const string   NodeName           = "NodeName"                                   ;
        public const string   DisplayName        = "DisplayName"                                ;
        public const string   RefNode            = "RefNode"                                    ;
        public const string   NodeInfo           = "NodeInfo"                                   ;
        public const string   NodeType           = "NodeType"                                   ;
        public const string   TableID            = "TableID"                                    ;
        public const string   Table              = "Table"                                      ;
        public const string   XPath              = "XPath"                                      ;
        public const string   ParentID           = "ParentID"                                   ;
        public const string   Identity           = "Identity"                                   ;
        /// <summary>
        /// Audit-trail names. ArrayOfAuditTrailEntryTypeXPath further down is the absolute,
        /// slash-terminated prefix form of the first one.
        /// </summary>
        public const string   ArrayOfAuditTrailEntryType = "ArrayOfAuditTrailEntryType"        ;
        public const string   AuditTrailEntryType= "AuditTrailEntryType"                       ;
        public const string   Operation          = "Operation"                                  ;
        public const string   AuditTrailText     = "AuditTrailText"                             ;
        public const string   DeviceList         = "DeviceList"                                 ;
        /// <summary>
        /// Names for the three device groupings: devices only in the first method, devices only in
        /// the second, and devices present in both with differences.
        /// </summary>
        public const string   OnlyInFirstMethod  = "OnlyInFirstMethod"                          ;
        public const string   OnlyInSecondMethod = "OnlyInSecondMethod"                         ;
        public const string   DevicesWithDiff    = "DevicesWithDiff"                            ;
        public const string   ArrayOfAuditTrailEntryTypeXPath = "//ArrayOfAuditTrailEntryType/" ;
        /// <summary>
        /// File-name wildcard patterns that match any name ending in .stg or .xml.
        /// </summary>
        public const string   StarDotStg         = "*.stg"                                      ;
        public const string   StarDotXml         = "*.xml"                                      ;
        /// <summary>
        /// A relative folder path written with escaped backslashes, so its runtime text is
        /// Configuration\system\default.
        /// </summary>
        public const string   Default_Folder     = "Configuration\\system\\default"             ;
        public const string   MethodCompare_ConfigFile = "MethodXmlConfig.xml"                  ;
        public const string   ACQENG_NAME        = "AcqEng"                                     ;
        public const string   INSTRUMENTMGR      = "InstrumentMgr"                              ;
        public const string   TempFolder         = "Temp"                                       ;
        public const string   Xml_Extention      = ".xml"                                       ;
        public const string   Versions            = "Versions"                                  ;
        public const string   Current            = "Current"                                    ;
        /// <summary>
        /// BackSlash is one backslash character once unescaped. FrwdSlash holds two slashes, the
        /// XPath descendant step, not a single path separator.
        /// </summary>
        public const string   BackSlash          = "\\"                                         ;
        public const string   FrwdSlash          = "//"                                         ;
        public const string   FullStop           = "."                                          ;
        /// <summary>
        /// True is kept as the text -1 rather than as a bool, so a comparison against it is a
        /// string comparison.
        /// </summary>
        public const string   TrueValue          = "-1"                                         ;
        public const string   TraceKey           = "MethodComparator"                           ; 

        // Parameters specific to LCMSQ methods //

        public const string   Pretreatment           = "_Pretreatment"                          ;
        public const string   QQQXMLFile             = "192_"                                   ;

        public const string   MethodMetaData         = "_MethodMetaData"                        ;
        public const string   MethodMetaDataNode     = "MethodMetaData"                         ;
        public const string   PretreatmentSetting    = "PretreatmentSetting"                    ;
        public const string   Pretreatment_Name      = "Name"                                   ;
        public const string   Pretreatment_Value     = "Value"                                  ;

        /// <summary>
        /// Relative XPaths with no leading slash, resolved from the current node.
        /// </summary>
        public const string   SourceParameterXPath   = "sourceParameter"                        ;
        public const string   NegValueXPath          = "negPolarityValue"                       ;

        public const string   IDXPath                = "id"                                     ;
        public const string   VCap                   = "VCap"                                   ;
        public const string   VCharging              = "VCharging"                              ;

        /// <summary>
        /// MethodInfo_EstRunTime contains a space and a full stop. It cannot be an XML element
        /// name, so it is only usable as a key or display string.
        /// </summary>
        public const string   MethodInfo_Properties         = "Properties"                      ;
        public const string   MethodInfo_PreRunScript        = "PreRunScript"                   ;
        public const string   MethodInfo_PostRunScript       = "PostRunScript"                  ;
        public const string   MethodInfo_Description         = "Description"                    ;
        public const string   MethodInfo_EstRunTime          = "Est. Run Time"                  ;

        #endregion
    }
}
