/*
 * Holds the script utility's shared string constants: a trace key, two XML file names, element
 * names, starting documents for the run-info and results files, and the keys that name each sample
 * field. The class is static and internal, so only this assembly can reach these values. Being
 * const, they are compiled into each place that uses them.
 */
namespace Agilent.MSAcquisition.ScriptUtility
{
    static class Globals
    {
        public const string TraceKey            = "ScriptUtility";
        public const string RUNINFOFILE         = "SCP_RunInfo.xml";
        public const string RESULTFILE          = "SCP_Results.xml";
        public const string BACK_SLASH          = @"\";
        public const string FRWD_SLASH          = "//";
        public const string NODE_RUNINFO        = "RunInfo";
        public const string NODE_SCRIPTRUNINFO  = "ScriptInfo";
        public const string NODE_STATUS         = "Status";
        public const string NODE_ERROR_MESSAGE  = "ErrorMessage";
        public const string NODE_SAMPLEINFO     = "SampleInfo";
        
        
		/// <summary>
		/// Default results document. Its Status element already holds the same text as SUCCESS and
		/// its ErrorMessage element is empty. Both element names match NODE_STATUS and
		/// NODE_ERROR_MESSAGE, so editing one of these means editing the others.
		/// </summary>
		public const string RESULTINFOSTRING    = "<ScriptResults><Status>Success</Status><ErrorMessage></ErrorMessage></ScriptResults>";
        /// <summary>
        /// Empty document whose root element name matches NODE_RUNINFO.
        /// </summary>
        public const string RUNINFOSTRING       = "<RunInfo></RunInfo>";

        public const string SUCCESS             = "Success";

        /// <summary>
        /// Keys for sample fields. Each value is the plain field name, and only SamplePosition
        /// keeps the Sample prefix in its value.
        /// </summary>
        public const string SampleIdentifier = @"Identifier";
        public const string SampleName = @"Name";
        public const string SampleRackCode = @"RackCode";
        public const string SampleRackPosition = @"RackPosition";
        public const string SamplePlateCode = @"PlateCode";
        public const string SamplePlatePosition = @"PlatePosition";
        public const string SamplePosition = @"SamplePosition";
        public const string SampleAcqMethod = @"AcqMethod";
        public const string SampleDAMethod = @"DAMethod";
		public const string DataFileName = @"DataFileName";
        public const string SampleType = @"SampleType";
        public const string MethodExecutionType = @"MethodExecutionType";
        public const string BalanceType = @"BalanceType";
        public const string InjectionVolume = @"InjectionVolume";
        public const string EquilibrationTime = @"EquilibrationTime";
        public const string DilutionFactor = @"DilutionFactor";
        public const string WeightPerVolume = @"WeightPerVolume";
        public const string Description = @"Description";
        public const string Barcode = @"Barcode";
        public const string CalibLevelName = @"CalibLevelName";
        public const string SampleGroup = @"SampleGroup";
        public const string SampleInformation = @"SampleInformation";

    }
}
