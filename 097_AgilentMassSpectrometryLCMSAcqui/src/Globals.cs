namespace Agilent.MassSpectrometry.LCMSAcquisition.VelmeVel
{
    /// <summary>
    /// Holds compile-time constants only; because they are const, their values are copied into any
    /// assembly that references them, so changing one requires rebuilding those callers too.
    /// </summary>
    internal class Globals
    {
        #region Trace Constants

        /// <summary>
        /// Constant representing DAMethod UI Debug key
        /// </summary>
        public const string TRACEKEY_METHODDAUI = "MethodDAUI";

        #endregion

        #region XPath Constants

        /// <summary>
        /// Constant representing DAOperations directory path
        /// </summary>
        public const string PATH_DAOPERATIONS = @"Configuration\DA_Operations";

        /// <summary>
        /// Constant representing bin directory path
        /// </summary>
        public const string PATH_BIN_DIRECOTRY = @"bin";
        #endregion

        #region XPath Constants

        /// <summary>
        /// Constant representing default locale.
        /// </summary>
        public const string DEFAULT_LOCALE = @"en-US";

        /// <summary>
        /// Constant representing MethodUI Xpath
        /// </summary>
        public const string XPATH_METHODUI = @"//DAOperation/MethodUI";

        /// <summary>
        /// Constant representing XPath for DAOP Name attribute
        /// </summary>
        public const string XPATH_DAOP_NAME = @"//DAOperation/Name";


        /// <summary>
        /// Constant representing XPath for DAOP DisplayName attribute
        /// </summary>
        public const string XPATH_DAOP_DISPNAME = @"//DAOperation/MethodUI/DisplayName";

        /// <summary>
        /// Constant representing XPath for AssemblyName attribute  
        /// </summary>
        public const string XPATH_DAOP_ASSEMBLYNAME = @"//DAOperation/MethodUI/AssemblyName";

        /// <summary>
        /// Constant representing XPath for ClassName attribute  
        /// </summary>
        public const string XPATH_DAOP_CLASSNAME = @"//DAOperation/MethodUI/ClassName";

        /// <summary>
        /// Constant representing enabled atribute
        /// </summary>
        public const string ATTRIB_ENABLED = @"Enabled";

        /// <summary>
        /// Constant representing ENABLED state is YES.
        /// </summary>
        public const string ENABLED_STATE_YES = @"Yes";

        #endregion

        #region Action Constants

        /// <summary>
        /// Command name for the action that turns on the data-analysis method screen. Handlers
        /// match it as an exact string, so renaming it breaks the link to every handler registered
        /// under the old name.
        /// </summary>
        public const string ENABLE_DAMETHODUI_CONTEXT_ACTION = "MethodPane.EnableDAMethodUI";

        #endregion
    }
}
