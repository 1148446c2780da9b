using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySystemNames;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    /// <summary>
    /// Hidden from COM; these constants are used only inside this assembly.
    /// </summary>
    [ComVisible(false)]
    internal static class Globals
    {
        #region Injector Definitions
        // Use Master Time "-1" defines how an injector will use the master signal.
        public const int INJECTOR_USEMASTERTIME_NOLIMIT = 0;
        public const int INJECTOR_USEMASTERTIME_ASPUMP = 1;
        public const int INJECTOR_USEMASTERTIME_SET = -1;

        // Injection Mode "-4" defines how an injector will accomplish the injection.
        // Injection Mode "-5" defines using wash needle than aspump time .
        public const int INJECTOR_STANDARDMODE = -4;
        public const int INJECTOR_WASHNEEDLE = -5;

        //Injection Mode "33" defines using injection program .
        public const int INJECTOR_INJPROGRAM = 33;

        //The Wash Needle Injection mode sets the pickup speed to 0. 
        //Then the injector calculates the NDR, which will be 0.
        public const double WASHNEEDLE_TIME = 0;
        /// <summary>
        /// Must stay equal to the NeedleWash function code to match injection program rows.
        /// </summary>
        public const int INJECTOR_FUNCCODE_NEEDLEWASH = (int)FuncCode.NeedleWash;

        #endregion

        #region TELBEZOPaL definitions
        /// <summary>
        /// Setpoint addresses are matched exactly as text, including letter case, by the code that
        /// reads them.
        /// </summary>
        public const string TELBEZO_LOWERDELAY = @"lower.ndr[Delay]";
        public const string TELBEZO_UPPERDELAY = @"upper.ndr[Delay]";
        public const string TELBEZO_SETPOINTDELAY = @"Setpoint.ndr[Delay]";
        #endregion

        #region Common methods

        public const string OVERLAP = @"Setpoint.ndr[Overlap]";
        public const string STOPTIME = @"Setpoint.ndr[Stoptime]";
        public const string POSTTIME = @"Setpoint.ndr[Posttime]";
        public const string WASHTIME = @"Setpoint.ndr[WashTime]";
        public const string WASHREPEAT = @"Setpoint.ndr[WashCycles]";
        public const string WASHLOCATION = @"setpoint.ndr[WashLocation]";
        public const string USEMASTERTIME = @"setpoint.ndr[UseMasterTime]";
        public const string INJPRMROWS = @"setpoint.ndr[InjProgram].tabhdr[NumberOfRows]";
        /// <summary>
        /// {0} is the zero-based row number, filled in with string.Format.
        /// </summary>
        public const string FUNCTIONCODE = @"setpoint.ndr[InjProgram].tabcell[{0},FunctionCode]";
        public const string INJPRMREPEAT = @"setpoint.ndr[InjProgram].tabcell[{0},Param1]";
        public const string INJPRMSPEED = @"setpoint.ndr[InjProgram].tabcell[{0},Param2]";
        public const string INJVOLUME = @"Setpoint.ndr[InjVolume]";
        public const string INJECTMODE = @"setpoint.ndr[Injectmode]";
        #endregion

        #region Other constants
        public const string OBJTYPE = @"ObjType";
        public const string VARIANT_TYPE = "VARIANT";
        public const string XML_EXTENTION = ".xml";
        public const char UNDERSCORE_CHAR = '_';
        #endregion

        #region Trace related constants
        /// <summary>
        /// Module name passed to TR_SET_MODULE to label this component's trace lines.
        /// </summary>
        public const string TRACE_KEY = "SampleRuntimeEstimator";
        #endregion

        #region Device names constants
        /// <summary>
        /// Device names used to identify the device kind; they must match the names the devices
        /// report.
        /// </summary>
        public const string RC_ALS = "ALS";
        public const string RC_WPS = "HiP-ALS";
        public const string RC_ISOPUMP = "IsoPump";
        public const string RC_BINPUMP = "BinPump";
        public const string RC_QUATPUMP = "QuatPump";
        #endregion
    }

    /// <summary>
    /// COM interface; its GUID and member order must stay fixed for existing clients.
    /// </summary>
    [ComVisible(true), System.Runtime.InteropServices.Guid("E11B9F18-D0C0-469e-B6DC-8DC69AD77E70")]
    public interface IAgtSampleRuntimeEstimator
    {
        /// <summary>
        /// Get the estimated method run time from local devices.
        /// </summary>
        double GetEstSampleRuntimeFromDevices();

        /// <summary>
        /// Get the estimated method run time from xml file.
        /// </summary>
        /// <param name="methodPath">method path</param>
        double GetEstSampleRuntimeFromMethod(string methodPath);

        /// <summary>
        /// Get the estimated method run time from setpoint list.
        /// </summary>
        double GetEstSampleRuntimeFromSetPoints(Object[] setPointList);

        /// <summary>
        /// Returns only a time; there is no no-limit flag here, unlike IWKTimeEstimator.
        /// </summary>
        double GetEstSampleRuntimeFromWorklist(string worklistPath);
    }
}
